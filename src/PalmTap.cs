/*
 * Chooses tap animations by how many times EnableCkick has run: below 10 only Click, 10 to 12 also
 * broke1, 13 to 15 broke2, and past 15 none.
 */
using UnityEngine;

public class PalmTap : TappedElement {

	private int click = 0;
	private Animator _anim;

	protected override void Awake ()
	{
		_anim = GetComponent<Animator>();
		base.Awake ();
	}
	
	public override void Action ()
	{
		if(click < 10)
		{
			_anim.SetBool("Click",true);
		}
		else if(click >= 10 && click <= 12)
		{
			_anim.SetBool("Click",true);
			_anim.SetBool("broke1",true);
		}
		else if(click > 12 && click<= 15)
		{
			_anim.SetBool("broke2",true);
			_anim.SetBool("Click",true);
		}
		base.Action ();
	}

	public void EnableCkick()
	{
		click ++;
		_anim.SetBool("Click",false);
	}
}
