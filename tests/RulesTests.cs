/*
 * Exercises standalone helpers on objects built inside each test: a volume fade on an AudioSource,
 * the init guard of ResettableObject, the number, distance and time text formats, the zoom-explode
 * UI effect and moving a point between cameras. The timed tests set Time.timeScale to 0 and
 * advance with EngineHost.Frame, so the fade and the explode only pass if they run on unscaled
 * time. Tests that change time scale or culture restore it in a finally block.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules of the helpers and effects, on objects built here.
/// </summary>
public class RulesTests
{
	/// <summary>
	/// One simulated frame of 0.06 s; against a 0.2 s fade that is 0.3 of the fade per frame.
	/// </summary>
	private const float FRAME = 0.06f;

	[Fact]
	public void VolumeFadesLinearlyOnRealTimeAndStops()
	{
		AudioSource source = new GameObject("Fade").AddComponent<AudioSource>();
		// A looping one-second clip keeps isPlaying true for the whole fade.
		source.clip = AudioClip.Create("Loop", 44100, 1, 44100, false);
		source.loop = true;
		// The volume set before the fade becomes the level it rises to, while the asserts show the
		// rise starting from zero.
		source.volume = 0.8f;
		VolumeTween fade = source.gameObject.AddComponent<VolumeTween>();
		// Scaled time stands still at 0, so the volume only moves if the fade reads real time.
		Time.timeScale = 0f;
		try
		{
			// m_time 0.2 s: 0.8 / 0.2 s, so 0.24 a frame of 0.06 s, and full at the fourth.
			fade.TransitionPlay();
			Assert.True(source.isPlaying);
			EngineHost.Frame(FRAME);
			Assert.Equal(0.24f, source.volume, 0.01f);
			EngineHost.Frame(FRAME);
			Assert.Equal(0.48f, source.volume, 0.01f);
			EngineHost.Frame(FRAME);
			EngineHost.Frame(FRAME);
			// The third frame gives 0.72 and the fourth would give 0.96, so the exact 0.8 shows
			// clamping, after which the component switches itself off.
			Assert.Equal(0.8f, source.volume);
			Assert.False(fade.enabled);

			fade.TransitionMute();
			EngineHost.Frame(FRAME);
			// Muting falls at the same rate: 0.8 − 0.24 = 0.56, then 0.32 and 0.08, and the fourth
			// frame clamps at 0.
			Assert.Equal(0.56f, source.volume, 0.01f);
			for (int i = 0; i < 3; i++)
			{
				EngineHost.Frame(FRAME);
			}
			Assert.Equal(0f, source.volume);
			Assert.False(fade.enabled);
		}
		finally
		{
			Time.timeScale = 1f;
			UnityEngine.Object.Destroy(source.gameObject);
		}
	}

	[Fact]
	public void ResettableObjectRefusesUseBeforeInit()
	{
		GameObject resettable = new GameObject("Resettable");
		ResettableObject component = resettable.AddComponent<ResettableObject>();
		// Each entry point checks init before doing anything and throws the same message.
		Assert.Equal("Not inited!", Assert.Throws<ApplicationException>(() => component.ProcessReset()).Message);
		Assert.Equal("Not inited!", Assert.Throws<ApplicationException>(() => component.DisableObject()).Message);
		Assert.Equal("Not inited!", Assert.Throws<ApplicationException>(() => ResettableObject.DisableObject(resettable)).Message);
		// The failed static call leaves the object active.
		Assert.True(resettable.activeSelf);
		// An object without ResettableObject also throws from the static DisableObject.
		Assert.Throws<ApplicationException>(() => ResettableObject.DisableObject(new GameObject("Plain")));
	}

	[Fact]
	public void BigNumbersShortenAtTenThousandAndAMillion()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Invariant culture fixes the comma group separator, so the expected strings hold on any
		// machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		try
		{
			Assert.Equal("9,999", TextFormatting.FormatBigIntValueToText(9999));
			Assert.Equal("10K", TextFormatting.FormatBigIntValueToText(10000));
			Assert.Equal("12K", TextFormatting.FormatBigIntValueToText(12500));
			// 999999 is still below a million, so it takes the K form: 999.999 rounds up to 1,000K
			// instead of switching to M.
			Assert.Equal("1,000K", TextFormatting.FormatBigIntValueToText(999999));
			Assert.Equal("1M", TextFormatting.FormatBigIntValueToText(1000000));
			// 12500 → 12K, 1500000 → 2M and 2500000 → 2M all agree with halves rounding to the
			// even number.
			Assert.Equal("2M", TextFormatting.FormatBigIntValueToText(1500000));
			Assert.Equal("2M", TextFormatting.FormatBigIntValueToText(2500000));

			Assert.Equal("99,999 m", TextFormatting.FormatDistanceValueToText(99999));
			// Distance switches to km at 100000 m and time switches to minutes at 60 s; 125 s is
			// 2.08 min, shown as 2 min.
			Assert.Equal("100 km", TextFormatting.FormatDistanceValueToText(100000));
			Assert.Equal("123 km", TextFormatting.FormatDistanceValueToText(123456));
			Assert.Equal("59 sec", TextFormatting.FormatTimeValueToText(59));
			Assert.Equal("1 min", TextFormatting.FormatTimeValueToText(60));
			Assert.Equal("2 min", TextFormatting.FormatTimeValueToText(125));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ZoomExplodeBurstsACopyAndLeavesTheSource()
	{
		Transform panel = new GameObject("Panel").transform;
		panel.position = new Vector3(3f, 4f, 0f);
		GameObject source = new GameObject("Best");
		source.transform.parent = panel;
		source.transform.localPosition = new Vector3(1f, 2f, 0f);
		// A source scale of 2 makes the copy's growth measurable: x is expected at 3 partway
		// through.
		source.transform.localScale = new Vector3(2f, 2f, 1f);
		source.AddComponent<Label>();
		// The nested Label checks that the copy carries child labels and that the fade reaches
		// them.
		new GameObject("Digits").AddComponent<Label>().transform.parent = source.transform;
		Time.timeScale = 0f;
		try
		{
			UIEffectZoomExplode.RunFor(source);
			// RunFor places the effect on a copy under the same parent and at the same local
			// position, not on the source.
			Transform copy = panel.GetComponentsInChildren<UIEffectZoomExplode>()[0].transform;
			Assert.NotSame(source.transform, copy);
			Assert.Same(panel, copy.parent);
			Assert.Equal(source.transform.localPosition, copy.localPosition);

			EngineHost.Frame(0.01f);
			EngineHost.Frame(0.125f);
			// After 0.135 s of real time the copy has grown in x from 2 to 3 and its labels are
			// half faded.
			Assert.Equal(3f, copy.localScale.x, 0.01f);
			foreach (Label label in copy.GetComponentsInChildren<Label>())
			{
				Assert.Equal(0.5f, label.alpha, 0.01f);
			}
			Assert.Equal(2, copy.GetComponentsInChildren<Label>().Length);

			EngineHost.Frame(0.15f);
			// After a further 0.15 s the copy is gone.
			Assert.True(copy == null);
			// The source keeps its scale, gains no effect component and keeps full alpha on every
			// label.
			Assert.Equal(new Vector3(2f, 2f, 1f), source.transform.localScale);
			Assert.Null(source.GetComponent<UIEffectZoomExplode>());
			foreach (Label label in source.GetComponentsInChildren<Label>())
			{
				Assert.Equal(1f, label.alpha);
			}
		}
		finally
		{
			Time.timeScale = 1f;
			UnityEngine.Object.Destroy(panel.gameObject);
		}
	}

	[Fact]
	public void APointKeepsItsScreenPlaceInAnotherCamera()
	{
		Camera from = new GameObject("From").AddComponent<Camera>();
		from.transform.position = new Vector3(0f, 0f, -10f);
		from.orthographicSize = 1.2f;
		Camera to = new GameObject("To").AddComponent<Camera>();
		to.transform.position = new Vector3(5f, 3f, -20f);
		to.orthographicSize = 2.4f;
		// The second view is twice as big: offsets from the centre double; the depth is kept.
		Vector3 moved = new Vector3(0.3f, -0.4f, 0f).ToAnotherCamera(from, to);
		// Size 1.2 to 2.4 is a factor of 2: the offset (0.3, −0.4) from (0, 0) becomes (0.6, −0.8)
		// around (5, 3), giving (5.6, 2.2), while z stays at −10.
		Assert.Equal(5.6f, moved.x, 4);
		Assert.Equal(2.2f, moved.y, 4);
		Assert.Equal(-10f, moved.z, 4);
		UnityEngine.Object.Destroy(from.gameObject);
		UnityEngine.Object.Destroy(to.gameObject);
	}
}
