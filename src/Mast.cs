/*
 * Counts taps down from count and plays a click animation on each one, setting the open flag once
 * the count reaches zero; DisableClick clears the click flag.
 */
using UnityEngine;

public class Mast : TappedElement {

	private Animator _anim;
	[SerializeField]
	private int count = 5;

	protected override void Awake ()
	{
		_anim = GetComponent<Animator>();
		base.Awake ();
	}

	public override void Action ()
	{
		count --;
		_anim.SetBool("click",true);
		if(count <= 0)
		{
			_anim.SetBool ("open",true);
		}
		base.Action ();
	}

	public void DisableClick()
	{
		_anim.SetBool ("click",false);
	}
}
