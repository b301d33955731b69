/*
 * Cycles the penguin's hat through the unlocked entries of ThingLoader.penguenHats on each tap,
 * shows its main sprite and stores the chosen name in DQLoader.Penguin. On two fixed calendar
 * days, Start looks up the HatHP entry instead of the saved one.
 */
using UnityEngine;
using System;

public class HatPenguin : TappedElement {

	private SpriteRenderer _sr;
	private int cursor = 0;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override void Start ()
	{
		_sr = GetComponent<SpriteRenderer>();
		string thingName = DQLoader.Penguin;
		if(DateTime.Now.Month == 10 && DateTime.Now.Day == 31 || DateTime.Now.Month == 11 && DateTime.Now.Day == 1)
		{ 
			thingName = "HatHP";
		}


		// If no entry matches, cursor stays 0 and the first hat is shown.
		for(int i =0 ; i < ThingLoader.penguenHats.Count ; i++)
		{
			if(thingName == ThingLoader.penguenHats[i].name)
			{
				cursor = i;
				break;
			}
		}
		_sr.sprite = ThingLoader.penguenHats[cursor].main;
		base.Start ();
	}

	public override void Action ()
	{
		do
		{
		cursor ++;
		if(cursor >= ThingLoader.penguenHats.Count)
		{
			cursor = 0;
		}
		
		}while(!ThingLoader.penguenHats[cursor].open);
		_sr.sprite =  ThingLoader.penguenHats[cursor].main;
		DQLoader.Penguin = ThingLoader.penguenHats[cursor].name;
		base.Action ();
	}	

	public void OpenThing(ThingSerializable t)
	{
		if(t.type == TypeThing.HatPenguin)
		{
			_sr.sprite = t.main;
			DQLoader.Penguin = t.name;
		}
	}
}
