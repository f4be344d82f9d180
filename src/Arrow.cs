/*
 * Shows Quad and turns this object toward Target while STATICS.STARTGAME and STATICS._COOPISOPEN
 * both hold, and hides Quad otherwise; a repeating 100 ms timer sets OnTime.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;

public class Arrow : MonoBehaviour
{
	public Transform Target = null;
	public GameObject Quad = null;
	Timer ArrowTimer;
	bool OnTime = false;

    // Use this for initialization
    void Start()
    {
		ArrowTimer = new Timer();
		ArrowTimer.Interval = 100;
		ArrowTimer.Elapsed += ArrowTimer_Elapsed;
		ArrowTimer.Start();
    }

    // Update is called once per frame
    void Update()
    {
		if (STATICS.STARTGAME && STATICS._COOPISOPEN)
		{
			Quad.SetActive(true);

			// Keeping this object's own height makes LookAt turn it only around the vertical axis.
			Vector3 Destination = new Vector3(Target.position.x, this.transform.position.y, Target.position.z);
			this.transform.LookAt(Destination);	
		}
		else
			Quad.SetActive(false);
    }

	private void OnDisable()
	{
		ArrowTimer.Elapsed -= ArrowTimer_Elapsed;
		ArrowTimer.Dispose();
	}

	/// <summary>
	/// System.Timers raises this on a thread-pool thread, not Unity's main thread.
	/// </summary>
	private void ArrowTimer_Elapsed(object sender, ElapsedEventArgs e)
	{
		OnTime = true;
	}
}
