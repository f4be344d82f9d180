/*
 * Releases chicks on a System.Timers clock. The timer's Elapsed only raises OnTime, and the next
 * Update consumes that flag. When the game is running and CoopChickList is empty, Update
 * instantiates EggCount copies of Chick at the coop and raises STATICS.ACTIVEEGGCOUNT once per
 * copy. Every Update also publishes whether the list holds any chicks as STATICS._COOPISOPEN.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

/// <summary>
/// Releases EggCount chicks every MyPeriod seconds while the game is running and none of its
/// chicks is still out.
/// </summary>
public class Coops : MonoBehaviour
{
    public Timer CoopTimer = null;
    public float MyPeriod = 10;
    public int EggCount = 3;
    public GameObject Chick;
    public List<GameObject> CoopChickList;
    private bool OnTime = false;

    private void Awake()
    {
        CoopChickList = new List<GameObject>();

        CoopTimer = new System.Timers.Timer();
        // MyPeriod is read only here: a value of 2 gives a 2000 ms interval.
        CoopTimer.Interval = 1000 * MyPeriod;
        CoopTimer.Elapsed += new ElapsedEventHandler(CoopTimer_Elapsed);
        CoopTimer.Start();
    }

    private void Update()
    {
        if (OnTime == true)
        {
            OnTime = false;

            if (STATICS.STARTGAME && CoopChickList.Count == 0)
            {
                for (int i = 0; i < EggCount; i++)
                {
                    CoopChickList.Add(Instantiate(Chick, transform.position, Quaternion.identity));
                    STATICS.ACTIVEEGGCOUNT++;
                }
            }
        }

        STATICS._COOPISOPEN = CoopChickList.Count > 0;
    }

    private void CoopTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        OnTime = true;
    }

    private void OnDisable()
    {
        CoopTimer.Elapsed -= new ElapsedEventHandler(CoopTimer_Elapsed);
        CoopTimer.Dispose();
    }
}
