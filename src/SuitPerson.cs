/*
 * Cycles a five-part suit through the unlocked entries of ThingLoader.suits on each tap and saves
 * the chosen name in DQLoader.Suit.
 */
using UnityEngine;
using System;
using System.Linq;

public class SuitPerson : TappedElement {

	[SerializeField]
	private SpriteRenderer
	s0,
	s1,
	sbody,
	s3,
	s4;
	private int cursor = 0;

	protected override void Awake ()
	{
		base.Awake ();
	}
	
	protected override void Start ()
	{
		string thingName = DQLoader.Suit;
		
		for(int i =0 ; i < ThingLoader.suits.Count ; i ++)
		{
			if(thingName == ThingLoader.suits[i].name)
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
			if(cursor >= ThingLoader.suits.Count)
			{
				cursor = 0;
			}
			
		}while(!ThingLoader.suits[cursor].open);
		Change();
		DQLoader.Suit = ThingLoader.suits[cursor].name;
		base.Action ();
	}
	/// <summary>
	/// Shows a given suit without moving cursor; like Change, it reads sprite indices 0 to 2.
	/// </summary>
	public void OpenThing(ThingSerializable t)
	{
		if(t.type == TypeThing.Suit)
		{
			s0.sprite = t.sprite[0];
			s1.sprite = t.sprite[1];
			sbody.sprite = t.sprite[2];
			s4.sprite = t.sprite[1];
			s3.sprite = t.sprite[0];
			DQLoader.Suit = t.name;
		}
	}
	/// <summary>
	/// Paired renderers share art: s0 and s3 take sprite 0, s1 and s4 take sprite 1, and sbody
	/// takes sprite 2. An empty array leaves the current sprites, and a non-empty one needs at
	/// least three entries.
	/// </summary>
	private void Change()
	{
		if(ThingLoader.suits[cursor].sprite.Length>0)
		{
			s0.sprite =  ThingLoader.suits[cursor].sprite[0];
			s1.sprite =  ThingLoader.suits[cursor].sprite[1];
			sbody.sprite =  ThingLoader.suits[cursor].sprite[2];
			s4.sprite =  ThingLoader.suits[cursor].sprite[1];
			s3.sprite =  ThingLoader.suits[cursor].sprite[0];
		}
	}
}
