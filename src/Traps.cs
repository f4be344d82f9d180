/*
 * Places a fresh batch of traps every MyPeriod seconds while the game runs. The
 * System.Timers.Timer callback only sets OnTime because it runs off the main thread, and Update
 * clears the flag and calls GenerateTraps. Spawn bounds come from three scene objects found by
 * name in Awake, so those objects must exist. RemoveAllTraps clears every trap and shield pickup
 * in the scene.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class Traps : MonoBehaviour
{
    public Timer TrapsTimer = null;
    public float MyPeriod = 30;
    public int TrapCount = 0;
    public List<GameObject> TrapList;
    private bool OnTime = false;
    private Transform PlaneXStart;
    private Transform PlaneZStart;
    private Transform PlaneXEnd;

    private GameObject[] ActiveTraps;
    private GameObject[] ActiveShields;

    private void Awake()
    {
        PlaneXStart = GameObject.Find("PlaneXStart").GetComponent<Transform>();
        PlaneZStart = GameObject.Find("PlaneZStart").GetComponent<Transform>();
        PlaneXEnd = GameObject.Find("PlaneXEnd").GetComponent<Transform>();

        TrapsTimer = new System.Timers.Timer();
        TrapsTimer.Interval = 1000 * MyPeriod;
        TrapsTimer.Elapsed += new ElapsedEventHandler(TrapsTimer_Elapsed);
        TrapsTimer.Start();
    }

    private void Update()
    {
        if (OnTime == true)
        {
            // The flag is cleared before STARTGAME is checked, so a tick while the game is stopped
            // is dropped, not kept.
            OnTime = false;

            if (STATICS.STARTGAME)
            {
                GenerateTraps();
            }
        }
    }

    private void TrapsTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        OnTime = true;    
    }

    private void OnDisable()
    {
        TrapsTimer.Elapsed -= new ElapsedEventHandler(TrapsTimer_Elapsed);
        TrapsTimer.Dispose();
    }

    private void GenerateTraps()
    {
        // TrapCount only works as an on switch here; the number placed comes from the enemy count.
        if(TrapList.Count > 0 && TrapCount > 0)
        {
            ActiveTraps = GameObject.FindGameObjectsWithTag("Trap");
            ActiveShields = GameObject.FindGameObjectsWithTag("ShieldItem");

            // A batch is placed only when no trap and no shield pickup remain and at least one
            // enemy is active. It holds one more item than there are active enemies, so 3 enemies
            // give 4 items.
            if (ActiveTraps != null && ActiveTraps.Length + ActiveShields.Length < 1)
            {
                if (STATICS.ACTIVEENEMYCOUNT > 0)
                {
                    for (int i = 0; i < STATICS.ACTIVEENEMYCOUNT + 1; i++)
                    {

                        // X spans PlaneXStart to PlaneXEnd and Z spans PlaneXStart to PlaneZStart,
                        // at height 0. Each item is a random TrapList entry.
                        float X = Random.Range(PlaneXStart.position.x, PlaneXEnd.position.x);
                        float Z = Random.Range(PlaneXStart.position.z, PlaneZStart.position.z);

                        int Index = Random.Range(0, TrapList.Count);

                        GameObject item = TrapList[Index];

                        Instantiate(item, new Vector3(X, 0f, Z), Quaternion.identity);
                    }
                }
            }
        }
    }

    public void RemoveAllTraps()
    {
        // Destroys every object tagged Trap or ShieldItem; Destroy takes effect at the end of the
        // frame.
        ActiveTraps = GameObject.FindGameObjectsWithTag("Trap");
        ActiveShields = GameObject.FindGameObjectsWithTag("ShieldItem");

        if (ActiveTraps != null && ActiveTraps.Length > 0)
        {
            for (int i = 0; i < ActiveTraps.Length; i++)
            {
                Destroy(ActiveTraps[i]);
            }
        }

        if (ActiveShields != null && ActiveShields.Length > 0)
        {
            for (int i = 0; i < ActiveShields.Length; i++)
            {
                Destroy(ActiveShields[i]);
            }
        }
    }
}
