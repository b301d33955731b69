/*
 * Tapping quits the application, then runs the base tap action.
 */
using UnityEngine;

public class Exit : TappedElement 
{
	public override void Action ()
	{
		Application.Quit ();
		base.Action ();
	}
}
