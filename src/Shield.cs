/*
 * Runs a timed shield around the chicken. EnableShield starts a System.Timers.Timer for Timeout
 * seconds, and Update grows the shield while it is up. Once the timer fires, Update shrinks the
 * shield and then calls DisableShield. The timer callback only sets flags, because it runs on a
 * thread-pool thread and the Unity calls happen in Update. Sounds and theme pitch come from the
 * Chicken component on the object tagged Chicken.
 */
using System.Timers;
using UnityEngine;

public class Shield : MonoBehaviour
{
    public GameObject ShieldMesh;
    public System.Timers.Timer ShieldTimer = null;

    /// <summary>
    /// OnTime means the timeout has passed and the shield is shrinking. IsActive means the shield
    /// is up and growing toward full size.
    /// </summary>
    private bool OnTime = false;
    private bool IsActive = false;

    public GameObject ChickenOriginalMesh;
    private GameObject ChickenObj;
    // 10 sn
    public float Timeout = 10;

    // Use this for initialization
    private void Start()
    {
    }

    private void ShieldTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        OnTime = true;
        IsActive = true;
    }

    private void OnDisable()
    {
        // Detaches and disposes the timer whenever the object is disabled, including when
        // DisableShield disables it.
        ShieldTimer.Elapsed -= new ElapsedEventHandler(ShieldTimer_Elapsed);
        ShieldTimer.Dispose();
    }

    private void Update()
    {
        if (OnTime == true)
        {
            // Each frame takes 0.0125 off every axis, so going from scale 1 to 0.5 takes 40 frames
            // before the shield is turned off. The descent sound restarts only when it is not
            // already playing.
            if (transform.localScale.x >= 0.5f)
            {
                transform.localScale -= new Vector3(0.0125f, 0.0125f, 0.0125f);

                if (STATICS._SFXVOLUME > 0)
                {
                    if(ChickenObj.GetComponent<Chicken>().SoundDescent.isPlaying == false)
                    {
                        ChickenObj.GetComponent<Chicken>().SoundDescent.Play();
                    }
                }

                if (transform.localScale.x <= 0.5f)
                {
                    OnTime = false;
                    DisableShield();
                }
            }
        }
        else if (IsActive)
        {
            // Growth stops only once x is above 1, so the scale can end slightly over, such as
            // 1.0125.
            if (transform.localScale.x <= 1f)
            {
                transform.localScale += new Vector3(0.0125f, 0.0125f, 0.0125f);
            }
        }
    }

    public void EnableShield()
    {
        ShieldTimer = new System.Timers.Timer();
        // The interval is in milliseconds: a Timeout of 10 gives 10000.
        ShieldTimer.Interval = 1000 * Timeout;
        ShieldTimer.Elapsed += new ElapsedEventHandler(ShieldTimer_Elapsed);
        ShieldTimer.Start();

        gameObject.SetActive(true);

        ChickenObj = GameObject.FindGameObjectWithTag("Chicken");

        if (STATICS._SFXVOLUME > 0)
        {
            ChickenObj.GetComponent<Chicken>().SoundAscent.Play();
        }

        IsActive = true;
    }

    private void DisableShield()
    {
        // Stops the timer, hides the shield and restores the chicken's normal mesh. It also resets
        // the theme pitch that ShieldItem raised to 1.2.
        ShieldTimer.Stop();
        gameObject.SetActive(false);
        ChickenOriginalMesh.SetActive(true);
        ShieldTimer.Elapsed -= new ElapsedEventHandler(ShieldTimer_Elapsed);
        ShieldTimer.Dispose();

        ChickenObj = GameObject.FindGameObjectWithTag("Chicken");
        ChickenObj.GetComponent<Chicken>().SoundMainTheme.pitch = 1f;
        

        IsActive = false;
    }
}
