/*
 * Sends a sleigh across the field at intervals and drops random items from it. A
 * System.Timers.Timer fires every TimePeriod seconds and only sets OnTime. Update then moves the
 * sleigh along z, keeps one random drop point per enemy counted by the Enemies component, and
 * spawns an ItemsArray entry as the sleigh passes each point. When the game is not running or the
 * sleigh reaches z 300, it is sent back to z -105, its sounds stop and its drop points are
 * cleared. Dropped enemies and eggs are added to the shared counts in STATICS.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class Sleigh : MonoBehaviour
{
    public GameObject Stag1;
    public GameObject Stag2;
    public GameObject Stag3;
    public GameObject Stag4;
    public AudioSource SantaLaugh;
    public AudioSource Bells;
    public GameObject[] ItemsArray;
    public GameObject EnemiesObject;
    public float Speed = 0.1f;
    public Transform DropStartPoint;
    public Transform DropEndPoint;
    /// <summary>
    /// Seconds between passes; multiplied by 1000 for the timer's millisecond interval.
    /// </summary>
    public float TimePeriod = 50; // Varsayilan 50sn
    public List<float> RandomPoints;
    private DeerMovement DeerMovement;
    private bool OnTime = false;

    public System.Timers.Timer SleighTimer = null;

    private Transform StartPosition;

    // Use this for initialization
    private void Start()
    {
        SleighTimer = new System.Timers.Timer();
        SleighTimer.Interval = 1000 * TimePeriod;
        SleighTimer.Elapsed += new ElapsedEventHandler(SleighTimer_Elapsed);
        SleighTimer.Start();
        StartPosition = gameObject.transform;
    }

    private void OnDisable()
    {
        SleighTimer.Elapsed -= new ElapsedEventHandler(SleighTimer_Elapsed);
        SleighTimer.Dispose();
    }

    private void SleighTimer_Elapsed(object sender, ElapsedEventArgs e)
    {
        OnTime = true;
    }

    // Update is called once per frame
    private void Update()
    {
        // This reset repeats every frame while the game is stopped, keeping the sleigh parked.
        // During play the timer is restarted each frame so it keeps running after a reset.
        if (STATICS.STARTGAME == false || transform.position.z >= 300f)
        {
            SleighTimer.Stop();

            SantaLaugh.Stop();
            Bells.Stop();

            gameObject.transform.position = new Vector3(StartPosition.position.x,
                                                        StartPosition.position.y,
                                                        -105f);

            OnTime = false;
            RandomPoints.Clear();
        }
        else
        {
            SleighTimer.Start();
        }

        // At a Speed of 0.1 per frame, one pass covers the 405 units from -105 to 300 in 4050
        // frames, so its length in time depends on frame rate.
        if (OnTime)
        {
            if (STATICS.STARTGAME && !STATICS.PAUSEGAME)
            {
                if (STATICS._SFXVOLUME > 0)
                {
                    // Santa Laugh
                    SantaLaugh.loop = true;

                    if (SantaLaugh.isPlaying == false)
                    {
                        SantaLaugh.Play();
                    }

                    // Bells Start
                    Bells.loop = true;

                    if (Bells.isPlaying == false)
                    {
                        Bells.Play();
                    }
                }

                // Teker Hareketi.
                gameObject.transform.position = new Vector3(transform.position.x,
                                                            transform.position.y,
                                                            transform.position.z + Speed);

                // Drop points are drawn once a run, one per enemy count, and a drop happens in the
                // frame in which the sleigh passes a point.
                for (int i = RandomPoints.Count; i < EnemiesObject.GetComponent<Enemies>().EnemyCount; i++)
                {
                    // Points are drawn between the two drop markers' z positions. They are added
                    // only up to the current enemy count, so earlier points keep their positions.
                    RandomPoints.Add(Random.Range(DropStartPoint.position.z, DropEndPoint.position.z));
                }

                for (int i = 0; i < RandomPoints.Count; i++)
                {
                    // Several points passed in one frame spawn several items at once.
                    if (gameObject.transform.position.z - Speed < RandomPoints[i] && RandomPoints[i] <= gameObject.transform.position.z)
                    {
                        // The int overload of Random.Range excludes its upper bound, so any entry
                        // can be picked. The item appears at height 1 under the sleigh.
                        GameObject randomObject = ItemsArray[Random.Range(0, ItemsArray.Length)];

                        Instantiate(randomObject, new Vector3(gameObject.transform.position.x, 1f, gameObject.transform.position.z), Quaternion.identity);

                        if (randomObject.tag == "Enemy")
                        {
                            STATICS.ACTIVEENEMYCOUNT = STATICS.ACTIVEENEMYCOUNT + 1;
                        }

                        if (randomObject.tag == "Egg")
                        {
                            STATICS.ACTIVEEGGCOUNT = STATICS.ACTIVEEGGCOUNT + 1;
                        }
                    }
                }
            }

            // The deer are set to run whenever a pass is under way, including while paused.
            Stag1.GetComponent<Deer>().MoveAction = global::DeerMovement.Run;
            Stag2.GetComponent<Deer>().MoveAction = global::DeerMovement.Run;
            Stag3.GetComponent<Deer>().MoveAction = global::DeerMovement.Run;
            Stag4.GetComponent<Deer>().MoveAction = global::DeerMovement.Run;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any enemy touching the sleigh is marked dead.
        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().IsAlive = false;
        }
    }
}
