/*
 * Random.Range(0,100) yields 0 to 99, so about one tap in ten opens the animation. Further opens
 * wait until Enable resets the flag.
 */
using UnityEngine;

public class SamFisherLogic : TappedElement {

	private Animator _anim;
	private bool click = true;

	protected override void Start ()
	{
		_anim = GetComponent<Animator>();
		base.Start ();
	}

	public override void Action ()
	{
		int percent = Random.Range(0,100);
		if(percent >= 90 && click)
		{
			click = false;
			_anim.SetBool("Open",true);
     
				}
		base.Action ();
	} 

	public void Enable()
	{
		_anim.SetBool("Open",false);
		click = true;
	}
}
