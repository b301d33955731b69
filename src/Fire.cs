/*
 * Tapping toggles the child particle system on and off. Awake, Start and Update are overridden
 * without calling the base versions.
 */
using UnityEngine;

public class Fire : TappedElement 
{
	private ParticleSystem _ps;

	private bool trigger = false;
	
	protected override void Awake ()
	{
		_ps = GetComponentInChildren<ParticleSystem>();
	}

	protected override void Start ()
	{
		_ps.Stop(true);
	}

	protected override void Update ()
	{
	
	}

	public override void Action()
	{
		if (!trigger)
		{
			trigger = true;
			_ps.Play (true);
		}
		else
		if (trigger)
		{
			trigger = false;
			_ps.Stop (true);
		}

		base.Action ();
	}
}
