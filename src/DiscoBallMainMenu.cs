/*
 * Plays the particle system in bursts: it starts after time seconds, then stops after a further
 * timeActive seconds and the clock restarts. The default values give a 3-second burst every 33
 * seconds.
 */
using UnityEngine;

public class DiscoBallMainMenu : MonoBehaviour 
{
	[SerializeField]
	private float time = 30f, timeActive = 3f;

	private ParticleSystem _ps;

	private float _time;

	private bool trigger = false;
	// Use this for initialization
	void Start () 
	{
		_ps = GetComponent<ParticleSystem>();
		_ps.Stop();
	}
	
	// Update is called once per frame
	void Update () 
	{
		_time += Time.deltaTime;
		if (_time > time)
		{
			// trigger keeps Play from restarting the system on every frame of the active window.
			if (! trigger)
			{
				_ps.Play ();
				trigger = true;
			}

			if (_time > time + timeActive && trigger)
			{
				_time = 0;
				_ps.Stop();
				trigger = false;
			}
		}
	}
}
