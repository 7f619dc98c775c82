/*
 * Keeps enemy cars spawned ahead of the camera. While the game is in Normal mode, Update steps a
 * stack of nested enumerators whose root comes from SpawnerGenerator. Yielded enumerators are
 * pushed, yielded ITrackSpawner objects are started from the Y of the furthest car, and null
 * yields are skipped. This repeats until the furthest car lies beyond the camera top plus three
 * decision distances. SpawnCar picks the prefab from progress up the track and announces each
 * prefab change on the tour sign. OnReset clears the stack and disables the component until
 * StartSpawning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyCarGenerator : MonoSingleton<EnemyCarGenerator> {

    private const int CARS_RANDOMIZE_COUNT = 32;

    public EnemyCar[] m_enemyCarPrefabs;
    [SerializeField]
    private int m_carDistancePixels;
    [SerializeField]
    private Shadow m_shadowPrefab;
    public TourSign tourSign;

    /// <summary>
    /// OnReset fills these 32 entries; GetCarRandomizedPrefabIndex cycles through them.
    /// </summary>
    private int[] m_enemyCarPrefabIndexes = new int[CARS_RANDOMIZE_COUNT];
    private int playerPrefabPreviousIndex = 0;
    private int m_enemyCarLastIndex;
    private PoolCollection m_enemyCarsCollection;
    private float m_decisionDistanceMeters;
    private float m_carSizeMeters;
    private float m_spawnForwardDistance;

    private Stack<IEnumerator> m_generatorsStack = new Stack<IEnumerator>(16);

    private int GetCarRandomizedPrefabIndex()
    {
        // The cursor advances before it is read and wraps to 0 after the last entry.
        m_enemyCarLastIndex++;
        if (m_enemyCarLastIndex >= m_enemyCarPrefabIndexes.Length)
        {
            m_enemyCarLastIndex = 0;
        }
        return m_enemyCarPrefabIndexes[m_enemyCarLastIndex];
    }

    private int GetPlayerPrefabIndex()
    {
        int maxDifficulty = m_enemyCarPrefabs.Length - 1;
        // The step is one prefab per 70 units the camera top has climbed above the level start,
        // capped at the last prefab. Example: 150 units gives index 2.
        int currentDifficulty = (int)((MonoSingleton<GameCameraInfo>.Instance.topY - MonoSingleton<PlayerCar>.Instance.levelStartPos_y) / 70f);
        if (currentDifficulty > maxDifficulty)
        {
            return maxDifficulty;
        }
        return currentDifficulty;
    }

    private SpawnerGenerator m_spawnerGenerator;

    private void OnEnemyChange(int prefabIndex) {
        // The prefab index is also used as the game stage shown on the sign.
        tourSign.GenerateTourInfo((TeamsManager.EGames)prefabIndex);

        tourSign.PlaceOnField();

        MonoSingleton<AudioPlayer>.Instance.PlayOvationsSfx();
    }

    public float decisionDistance {     get { return m_decisionDistanceMeters;  }    }

    public float GetRandomizedDecisionDistance() {
        // For example, a 3-unit decision distance yields between 2.7 and 3.6.
        return UnityEngine.Random.Range(0.9f, 1.2f) * m_decisionDistanceMeters;
    }

    /// <summary>
    /// Randomised again on every read, giving 0.3 to 0.4 of the decision distance.
    /// </summary>
    public float endingDistance { get { return GetRandomizedDecisionDistance() / 3.0f;  } }

    public float carSize {    get { return m_carSizeMeters;   }   }

    /// <summary>
    /// With no car spawned yet, measuring starts from the level start Y.
    /// </summary>
    private float lastCarY {     get {         return m_lastCar == null ? MonoSingleton<PlayerCar>.Instance.levelStartPos_y : m_lastCar.cachedTransform.position.y;       }    }

    public override void Init() {
        base.Init();
        
        m_enemyCarsCollection = PoolManager.poolCollections["Cars"];

        m_carSizeMeters = 0;
        for (int i=0; i<m_enemyCarPrefabs.Length; i++) {
            float currentSize = m_enemyCarPrefabs[i].GetSpriteSizeMeters();
            
            if (currentSize > m_carSizeMeters) {
                m_carSizeMeters = currentSize;
            }
        }
        // With every prefab at 0.31, carSize is 0.465.
        m_carSizeMeters *= 1.5f; //hardcoded for big sprites and rotation

        m_decisionDistanceMeters = MonoSingleton<GameCameraInfo>.Instance.PixelsToMeters(m_carDistancePixels);
        
        m_spawnForwardDistance = m_decisionDistanceMeters * 3.0f;

        for (int i=0; i<m_enemyCarPrefabs.Length; i++) {
            m_enemyCarsCollection.AddPool(m_enemyCarPrefabs[i], 30);
        }

        // Runs after all pools are filled, so every pooled car gets its own shadow.
        var allCars = m_enemyCarsCollection.GetAllObjects();

        foreach (var car in allCars) {
            var enemyCar = car.GetComponent<EnemyCar>();
            var shadow = (Shadow)Instantiate(m_shadowPrefab);
            shadow.AttachAndInit(enemyCar.m_transform);
            enemyCar.m_shadow = shadow;
        }
        
        OnReset();
    }

    internal void OnReset() {
        m_generatorsStack.Clear();
        m_lastCar = null;

        // Each of the 32 entries must differ, by prefab reference, from the entries up to Length/2
        // places before it. Example: with 5 prefabs the limit is 2, so entry i differs from
        // entries i-1 and i-2. With a single prefab the limit is 0 and any pick is accepted.
        int usedCountLimit = m_enemyCarPrefabs.Length / 2;
        for (int i=0; i<m_enemyCarPrefabIndexes.Length; i++) {
            int randomIndex;
            while (true) {
                bool shouldContinue = false;
                randomIndex = UnityEngine.Random.Range(0, m_enemyCarPrefabs.Length);
                EnemyCar selected = m_enemyCarPrefabs[randomIndex];
                for (int j = 1; j <= usedCountLimit; j++) {
                    int prevAddIndex = i - j;
                    if (prevAddIndex >= 0) {
                        int prevRandomIndex = m_enemyCarPrefabIndexes[prevAddIndex];
                        if (m_enemyCarPrefabs[prevRandomIndex]  == selected) {
                            shouldContinue = true;
                            break;
                        }
                    }
                }

                if (shouldContinue) {
                    continue;
                }

                break;
            }
            m_enemyCarPrefabIndexes[i] = randomIndex;
        }

        // Starting from 0 means the first announcement comes when the difficulty rises to 1.
        playerPrefabPreviousIndex = 0;
        tourSign.OnReset();
        // Disabling stops Update until StartSpawning pushes a new root generator.
        enabled = false;
    }

    EnemyCar m_lastCar;
    
    public void SpawnCar(int lane, float y) {
        int prefabIndex = GetPlayerPrefabIndex();
        EnemyCar prefab = m_enemyCarPrefabs[prefabIndex];
        if (prefabIndex != playerPrefabPreviousIndex) {
            OnEnemyChange(prefabIndex);
            playerPrefabPreviousIndex = prefabIndex;
        }

        float xOffset = MonoSingleton<LevelSettings>.Instance.LaneOffset(lane);
        Vector3 pos = new Vector3(xOffset, y, prefab.transform.position.z);
        EnemyCar enemy = m_enemyCarsCollection.Spawn(prefab, pos);
        // m_lastCar changes only when the new car is higher, so patterns may spawn their cars in
        // any order.
        if (enemy.cachedTransform.position.y > lastCarY) {
            m_lastCar = enemy;
        }
    }

    /// <summary>
    /// Returns -1 for an empty range. SpawnOneOrMoreYRange also treats a spawned Y below zero as no
    /// spawn.
    /// </summary>
    public float SpawnCarYRange(int lane, float minY, float maxY) {
        if (minY > maxY) {
            return -1;
        }
        float spawnY = UnityEngine.Random.Range(minY, maxY);
        SpawnCar(lane, spawnY);

        return spawnY;
    }

    public void SpawnOneOrMoreYRange(int lane, float minY, float maxY) {
        if (minY > maxY) {
            return;
        }
        // The first car goes in the lower half and the second starts carSize above it. Example:
        // with a range of 10 to 12 and carSize 0.465, a first car at 10.8 leaves 11.265 to 12 for
        // the second. A first car above 11.535 leaves an empty range, so only one car spawns.
        float spawnedFirstCarY = SpawnCarYRange(lane, minY, (minY + maxY) / 2.0f);
        if (spawnedFirstCarY >= 0) {
            minY = spawnedFirstCarY + carSize;
        }
        SpawnCarYRange(lane, minY, maxY);
    }

    internal void StartSpawning() {
        m_spawnerGenerator = new SpawnerGenerator();
        m_generatorsStack.Push(m_spawnerGenerator.Generate());
        enabled = true;
    }

    protected void Update() {
        if (MonoSingleton<GameController>.Instance.mode == GameController.Mode.Normal)
        {
            float decisionMaxY = MonoSingleton<GameCameraInfo>.Instance.topY + m_spawnForwardDistance;

            // Each spawner raises lastCarY through SpawnCar, which eventually ends this loop.
            while (lastCarY <= decisionMaxY)
            {
                // An exhausted enumerator is popped, so the next pass resumes its parent.
                if (!m_generatorsStack.Peek().MoveNext())
                {
                    m_generatorsStack.Pop();
                }
                else
                {
                    object curPattern = m_generatorsStack.Peek().Current;

                    if (curPattern is IEnumerator)
                    {
                        m_generatorsStack.Push((IEnumerator)curPattern);
                    }
                    else if (curPattern is ITrackSpawner)
                    {
                        float startY = lastCarY;
                        // A pattern never starts below the visible top. The log fires only when
                        // existing cars have fallen behind it.
                        if (startY < MonoSingleton<GameCameraInfo>.Instance.topY)
                        {
                            if (m_lastCar != null)
                            {
                                Debug.Log("Too late!");
                            }
                            startY = MonoSingleton<GameCameraInfo>.Instance.topY;
                        }
                        m_generatorsStack.Push(((ITrackSpawner)curPattern).GenerateLevel(startY));
                    }
                    else if (curPattern == null)
                    {
                    }
                    else
                    {
                        // Any other yielded type is a contract error and stops spawning with an
                        // exception.
                        throw new ApplicationException(string.Format("enumerator returned value '{0}' of unexpected type '{1}'", curPattern, curPattern.GetType()));
                    }
                }
            }
        }
	}
}
