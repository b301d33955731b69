/*
 * Lets the player drag the sun or moon vertically: a tap grabs the body, and dragging moves it and
 * its partner in opposite directions within shared limits. Each frame, its height sets the sun's
 * tint or the moon's mask color and draw order.
 */
using UnityEngine;

public enum TypeBody { Sun, Moon }


public class SunMoonController : TappedElement {
	
	private bool target = false;
	[SerializeField]
	private Vector3 edgeDown;
	[SerializeField]
	private Vector3 edgeUp;
	[SerializeField]
	private TypeBody type;

	[SerializeField]
	private Color max,min,dayMask,nightMask;


	private Transform _tr;
	private SpriteRenderer _sr;
	private Camera _cam;
	public SpriteRenderer mask;

	private Vector3 startMousePos;

	private Transform myFriend;

	protected override void Awake ()
	{
		_tr = GetComponent<Transform>();
		_sr = GetComponent<SpriteRenderer>();
		// The sun starts at the top limit and the moon at the bottom, and each holds the other's
		// transform, found by its scene object name.
		_cam = GameObject.Find("Main Camera").GetComponent<Camera>();
		if(type == TypeBody.Sun)
		{
			_tr.position = new Vector3(_tr.position.x,edgeUp.y,_tr.position.z);
			myFriend = GameObject.Find("MOON").GetComponent<Transform>();
		
		}
		else
		{
			_tr.position = new Vector3(_tr.position.x,edgeDown.y,_tr.position.z);
			myFriend = GameObject.Find("SUN").GetComponent<Transform>();
		}


		base.Awake ();
	}

	protected override void Start ()
	{
		base.Start ();
	}

	protected override void Update ()
	{
		if(target)
		{
			MoveMouse();
		}
		MyLight();
		base.Update ();
	}

	private void MyLight()
	{
		// Maps height to a blend factor: with edgeUp.y 3, a body at 0.5 gives 2.5 / 5 = 0.5, and
		// Color.Lerp clamps the factor to 0..1.
		float modLight =( _tr.position.y + 2) / (edgeUp.y + 2 );

		if(type == TypeBody.Sun)
		{
			_sr.color = Color.Lerp(min,max,modLight);
		}
		else
		{
			mask.color = Color.Lerp(dayMask,nightMask,modLight);
			if(_tr.position.y > -0.44f)
			{
				_sr.sortingOrder = 26;
			}
			else
			{
				_sr.sortingOrder = -16;
			}
		}
	}

	private void MoveMouse()
	{
		if(Input.GetMouseButton(0))
		{
			// The target y is the body's y at grab time plus how far the pointer has moved since;
			// startMousePos holds the grab point relative to the body.
			float mouse = 	_cam.ScreenToWorldPoint(Input.mousePosition).y  - startMousePos.y;
			float start = _tr.position.y;
			
			_tr.position = Vector3.Lerp(_tr.position,new Vector3(_tr.position.x,mouse,_tr.position.z),Time.deltaTime * 3);
			// start now holds how far this body moved down this frame, so the partner moves up by
			// the same amount.
			start -= _tr.position.y;

			myFriend.position = new Vector3(myFriend.position.x,myFriend.position.y + start, myFriend.position.z); 
						ClampPos (_tr,edgeUp,edgeDown);
			ClampPos (myFriend,edgeUp,edgeDown);

		}
		else
		{
			// Releasing the button ends the drag until the next tap calls Action.
			target = false;
		}
	}


	private void MoveTouch()
	{
	}

	private void ClampPos(Transform tr,Vector3 up,Vector3 down)
	{
		if(tr.position.y > up.y)
		{
			tr.position = new Vector3(tr.position.x,up.y,tr.position.z);
		}
		
		if(tr.position.y < down.y)
		{
			tr.position =new Vector3(tr.position.x,down.y,tr.position.z);
		}
	}


	public override void Action ()
	{
		target = true;
		startMousePos = _cam.ScreenToWorldPoint(Input.mousePosition) - _tr.position;
		base.Action ();
	}
}
