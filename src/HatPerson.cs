/*
 * Cycles the person's hat through the unlocked entries of ThingLoader.hats on each tap and saves
 * the chosen name in DQLoader.Hat. On two fixed calendar days, Start looks up the Zombie entry
 * instead of the saved one.
 */
using UnityEngine;
using System;

public class HatPerson : TappedElement {

	private SpriteRenderer _sr;
	[SerializeField]
	private int cursor = 0;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override void Start ()
	{
		_sr = GetComponent<SpriteRenderer>();
		string thingName = DQLoader.Hat;
		if(DateTime.Now.Month == 10 && DateTime.Now.Day == 31 || DateTime.Now.Month == 11 && DateTime.Now.Day == 1)
		{ 
			thingName = "Zombie";
		}
		for(int i =0 ; i < ThingLoader.hats.Count ; i ++)
		{
			if(thingName == ThingLoader.hats[i].name)
			{
				cursor = i;
				break;
			}
		}
		Change ();
		base.Start ();
	}

	public override void Action ()
	{
		do
		{
		cursor ++;
		if(cursor >= ThingLoader.hats.Count)
		{
			cursor = 0;
		}

		}while(!ThingLoader.hats[cursor].open);
		Debug.Log(cursor);
		Change();
		DQLoader.Hat = ThingLoader.hats[cursor].name;
		base.Action ();
	}
	/// <summary>
	/// Shows a given hat directly without moving cursor, so the next tap steps on from the earlier
	/// index.
	/// </summary>
	public void OpenThing(ThingSerializable t)
	{
		if(t.type == TypeThing.Hat)
		{
			_sr.sprite = t.main;
			DQLoader.Hat = t.name;
		}
	}
	private void Change()
	{
		_sr.sprite =  ThingLoader.hats[cursor].main;
	}
}
