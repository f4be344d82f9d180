/*
 * Spawns waves of enemies on a System.Timers clock. Elapsed only raises OnTime, and the next
 * Update consumes it. While STATICS.STARTGAME holds, Update instantiates EnemyCount templates
 * picked at random from EnemyList at spawn points picked at random, raising
 * STATICS.ACTIVEENEMYCOUNT once per enemy. It then reloads the timer's interval from TimePeriod.
 * OnDisable unhooks the handler and disposes the timer.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

/// <summary>
/// Sends a wave of EnemyCount enemies from the spawn points every TimePeriod seconds while the
/// game is running.
/// </summary>
public class Enemies : MonoBehaviour
{
    public Timer EnemiesTimer = null;
    public int EnemyStartCount = 1;
    public int EnemyCount = 1;
    public float TimeStartPeriod = 10;
    public float TimePeriod = 10;
    public List<GameObject> EnemyList;
    private bool OnTime = false;
    private GameObject[] SpawnPoints;

    private void Awake()
    {
        // Spawn points are gathered only once, so only objects tagged SpawnPoint that are active
        // during Awake are ever used.
        SpawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");

        EnemiesTimer = new System.Timers.Timer();
        EnemiesTimer.Interval = 1000 * TimePeriod;
        EnemiesTimer.Elapsed += new ElapsedEventHandler(EnemiesTimer_Elapsed);
        EnemiesTimer.Start();
    }

    private void Update()
    {
        if (OnTime == true)
        {
            OnTime = false;

            if (STATICS.STARTGAME)
            {
                for (int i = 0; i < EnemyCount; i++)
                {
                    // Random.Range with ints leaves the upper bound out, so with two templates the
                    // index is 0 or 1.
                    GameObject enemy = EnemyList[Random.Range(0, EnemyList.Count)];
                    Transform spawnPoint = SpawnPoints[Random.Range(0, SpawnPoints.Length)].transform;

                    Instantiate(enemy, spawnPoint.position, Quaternion.identity);
                    STATICS.ACTIVEENEMYCOUNT++;
                }

                // FeedBoxScript shortens TimePeriod as chicks come in, so the next wave comes sooner.
                EnemiesTimer.Interval = 1000 * TimePeriod;
            }
        }
    }

    private void EnemiesTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        OnTime = true;
    }

    private void OnDisable()
    {
        EnemiesTimer.Elapsed -= new ElapsedEventHandler(EnemiesTimer_Elapsed);
        EnemiesTimer.Dispose();
    }
}
