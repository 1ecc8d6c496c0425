/*
 * Spawns enemy waves. startWave arms spawning. Each expired timer picks a random enemy type with a
 * remaining count, spawns it on the right edge of the LevelManager's spawn area and decrements
 * that count. Spawned enemies are tracked, and each one found at zero health is dropped before
 * EndWave is tried. EndWave moves to the next wave only once all counts are zero and none are left
 * alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class enemyManager : BaseClass
{
    [System.Serializable]
    private struct SWave
    {
        public int iSpawnAlbatrosss ;
        public int iSpawnClams      ;
        public int iSpawnCrabs      ;
        public int iSpawnStarfish   ;
        public float fSpawnDelay;
    }

    /// <summary>
    /// The enum order must match m_prefabEnemy, because SpawnEnemy indexes the prefabs by the
    /// enum's int value.
    /// </summary>
    private enum EEnemyType { EEnemyType_Albatross, EEnemyType_Clam, EEnemyType_Crab, EEnemyType_Starfish, EEnemyType_Size };

    [SerializeField]
    private SWave[]             m_asWaves;
    [SerializeField]
    private BaseEnemyScript[]   m_prefabEnemy;

    private int             m_iWaveIndex;
    private bool            m_bInProgress;
    private float           m_fSpawnTimerCurrent;

    private float m_fSpawnYMax, m_fSpawnYMin, m_fSpawnXMin, m_fSpawnXMax;
    private List<BaseEnemyScript> m_aEnemiesSpawned = new List<BaseEnemyScript>();

    private resourceController resCon;

    public void startWave()
    {
        m_bInProgress = true;
        // The first spawn comes after one second; later spawns wait for the wave's fSpawnDelay.
        m_fSpawnTimerCurrent = 1.0f;
    }

    protected override void Start()
    {
        base.Start();

        m_bInProgress = false;

        resCon = FindObjectOfType<resourceController>();

        Rect rEnemySpawn = FindObjectOfType<LevelManager>().GetAreaEnemySpawn();
        // XMin and XMax are both the right edge, so spawn X is fixed. For example, x 10 and width
        // 2 give 12, while Y varies over the area's height.
        m_fSpawnXMin = m_fSpawnXMax = rEnemySpawn.x + rEnemySpawn.width;
        m_fSpawnYMax = rEnemySpawn.y + rEnemySpawn.height;
        m_fSpawnYMin = rEnemySpawn.y;

        m_iWaveIndex = 0;
    }

    protected override void Update()
    {
        base.Update();
        if (m_bInProgress)
        {
            if (m_fSpawnTimerCurrent <= 0.0f)
            {
                // The delay is reset before spawning, so it counts from this spawn.
                m_fSpawnTimerCurrent = m_asWaves[m_iWaveIndex].fSpawnDelay;
                List<EEnemyType> aeThingsToSpawn = new List<EEnemyType>();

                if (m_asWaves[m_iWaveIndex].iSpawnAlbatrosss > 0)
                    aeThingsToSpawn.Add(EEnemyType.EEnemyType_Albatross);
                if (m_asWaves[m_iWaveIndex].iSpawnClams > 0)
                    aeThingsToSpawn.Add(EEnemyType.EEnemyType_Clam);
                if (m_asWaves[m_iWaveIndex].iSpawnCrabs > 0)
                    aeThingsToSpawn.Add(EEnemyType.EEnemyType_Crab);
                if (m_asWaves[m_iWaveIndex].iSpawnStarfish > 0)
                    aeThingsToSpawn.Add(EEnemyType.EEnemyType_Starfish);

                if (aeThingsToSpawn.Count > 0)
                {
                    // Every type with any count left has an equal chance regardless of count. With
                    // 5 crabs and 1 clam left, the clam still has a 50% chance.
                    EEnemyType eTypeToUse = aeThingsToSpawn[Random.Range(0, aeThingsToSpawn.Count)];

                    SpawnEnemy(eTypeToUse);

                    switch (eTypeToUse)
                    {    
                        case EEnemyType.EEnemyType_Albatross:
                            // Decrementing through the array index changes the stored struct, so
                            // counts are used up in m_asWaves itself.
                            --m_asWaves[m_iWaveIndex].iSpawnAlbatrosss;
                            break;
                        case EEnemyType.EEnemyType_Clam:
                            --m_asWaves[m_iWaveIndex].iSpawnClams;
                            break;
                        case EEnemyType.EEnemyType_Crab:
                            --m_asWaves[m_iWaveIndex].iSpawnCrabs;
                            break;
                        case EEnemyType.EEnemyType_Starfish:
                            --m_asWaves[m_iWaveIndex].iSpawnStarfish;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
                m_fSpawnTimerCurrent -= Time.deltaTime;

            for (int i = 0; i < m_aEnemiesSpawned.Count; i++)
            {
                // i-- offsets the shift caused by Remove, so the next enemy is not skipped.
                if (m_aEnemiesSpawned[i].m_fEnemyHealth <= 0.0F)
                {
                    m_aEnemiesSpawned.Remove(m_aEnemiesSpawned[i]);
                    i--;
                    EndWave();
                }
            }
            
        }
    }

    private void SpawnEnemy(EEnemyType eEnemyType)
    {
        float fSpawnY = Random.Range(m_fSpawnYMin, m_fSpawnYMax);
        float fSpawnX = Random.Range(m_fSpawnXMin, m_fSpawnXMax);
        // Instantiate enemy
        var rInstantiatedEnemy = Instantiate(m_prefabEnemy[(int)eEnemyType], new Vector3(fSpawnX, fSpawnY, 0.0F), Quaternion.identity);
        m_aEnemiesSpawned.Add(rInstantiatedEnemy);
    }

    private void EndWave()
    {
        // The wave ends only after spawning has finished and every spawned enemy has died.
        if (m_aEnemiesSpawned.Count > 0 || m_asWaves[m_iWaveIndex].iSpawnAlbatrosss + m_asWaves[m_iWaveIndex].iSpawnClams
            + m_asWaves[m_iWaveIndex].iSpawnCrabs + m_asWaves[m_iWaveIndex].iSpawnStarfish > 0)
            return;

        GetLevelManager.EndWave();

        // Increment wave
        m_iWaveIndex++;
        m_bInProgress = false;
        if (m_iWaveIndex >= m_asWaves.Length)
        {
            // Plays this object's AudioSource once the final wave has ended.
            GetComponent<AudioSource>().Play();
        }
        
    }
}
