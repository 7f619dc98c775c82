/*
 * Plays a short zoom-and-fade on a copy of a UI object. RunFor clones the source under the same
 * parent with the same local position, rotation and scale, then attaches this component. Over a
 * quarter second the component scales the copy up to twice its size and fades its labels and
 * sprites to zero alpha, then destroys the copy.
 */
using UnityEngine;

public class UIEffectZoomExplode : MonoBehaviour
{
	const float m_explodeTime = 0.25f;
	const float m_explodeScale = 2.0f;

	Transform m_cachedTransform;
	float m_endTime;
	Vector3 m_originalScale;
	Label[] m_labels;
	tk2dBaseSprite[] m_sprites;

	void Awake()
	{
		m_cachedTransform = transform;
		m_originalScale = m_cachedTransform.localScale;
		m_labels = GetComponentsInChildren<Label>();
		m_sprites = GetComponentsInChildren<tk2dBaseSprite>();
	}
	void Start()
	{
		m_endTime = Time.realtimeSinceStartup + m_explodeTime;
	}
	void Update()
	{
		// Elapsed real time since Start. For example, 0.1 s after Start this gives 0.1, so
		// timePercent is 0.4, the scale factor is 1.4 and alpha is 0.6.
		var time = m_explodeTime - (m_endTime - Time.realtimeSinceStartup);
		var timePercent = time / m_explodeTime;

		// Scale
		m_cachedTransform.localScale = m_originalScale * Mathf.Lerp(1.0f, m_explodeScale, timePercent);

		// Alpha
		var alpha = 1.0f - timePercent;
		for (var i = 0; i < m_labels.Length; ++i) {
			m_labels[i].alpha = alpha;
		}
		for (var i = 0; i < m_sprites.Length; ++i) {
			m_sprites[i].color = m_sprites[i].color.NewAlpha(alpha);
		}

		// Destroy
		if (time >= m_explodeTime) {
			Destroy(gameObject);
		}
	}

	public static void RunFor(GameObject source)
	{
		// Instantiate
		var sourceCopyObj = (GameObject)Instantiate(source);
		var sourceCopyTransform = sourceCopyObj.transform;
		var sourceTransform = source.transform;
		sourceCopyTransform.parent = sourceTransform.parent;
		sourceCopyTransform.localPosition = sourceTransform.localPosition;
		sourceCopyTransform.localRotation = sourceTransform.localRotation;
		sourceCopyTransform.localScale = sourceTransform.localScale;
		sourceCopyObj.AddComponent<UIEffectZoomExplode>();
	}
}
