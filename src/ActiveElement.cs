/*
 * Drives one selectable Player type's object: Start hides the whole object, or only its sprites
 * and collider when iAmSold is set, while ProgressLoader reports the type as not unlocked.
 * Otherwise TestOnOpen plays the open animation when StaticVariables names this type as the newly
 * opened object. Tapping stores the type in StaticVariables.player and loads a level.
 */
using UnityEngine;

public class ActiveElement : TappedElement
{
	[SerializeField]
	private Player myType;

	private Animator _anim;
	[SerializeField]
	private bool iAmSold;

	private SpriteRenderer _sr;
	[SerializeField]
	private SpriteRenderer _sr2;
	private CircleCollider2D _coll;

	protected override void Awake ()
	{
		_anim = GetComponent<Animator>();
		// The Animator is looked up on this object first, then on its parents, then on its
		// children.
		if (_anim == null)
			_anim = GetComponentInParent<Animator>();
		if (_anim == null)
			_anim = GetComponentInChildren<Animator>();
		_sr = GetComponent<SpriteRenderer>();
		_coll = GetComponent<CircleCollider2D>();
		base.Awake ();
	}

	protected override void Start ()
	{

		if (!ProgressLoader.GetBottle (myType))
		{
			if (!iAmSold)
				gameObject.SetActive(false);
			else
			{
				_sr.enabled = false;
				_coll.enabled = false;

				if (_sr2 != null)
				 	_sr2.enabled = false;
			}
		}
		else
		{
			TestOnOpen();
		}
		
		base.Start ();
	}

	private void TestOnOpen()
	{
		if (StaticVariables.openNewObject && StaticVariables.newObject == myType)
		{
			// Clearing the shared flag here makes only the first matching element react to one
			// unlock.
			StaticVariables.openNewObject = false;
			_anim.SetBool("open", true);
			_sr.enabled = true;
			_coll.enabled = true;
			
			if (_sr2 != null)
				_sr2.enabled = true;
		}
	}

	protected override void Update ()
	{

		// Sold elements keep checking every frame, so they reappear once StaticVariables flags
		// this type as the new object.
		if (iAmSold)
			TestOnOpen();
		base.Update ();
	}
	
	public override void Action ()
	{
		StaticVariables.player = myType;
		StaticVariables.LoadLevel ();
	}
}
