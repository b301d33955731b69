/*
 * Works like the crossing-N quest, but a run counts only when StaticVariables.player equals the
 * player field.
 */
using UnityEngine;

public class CrossNmetersSpecHero : DailyQuestPattern {

	public Player player;

	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.Level && !passed && Application.loadedLevel >= LevelLoader.NoLevelScene)
		{
			if (StaticVariables.bottle.position.x >= N && ! set && player == StaticVariables.player)
			{
				set = true;
				current++;
				if (current >= need)
					passed = true;

				DQLoader.Save(true);
			}
		}

		else 
			set = false;

		base.Update ();
	}
}
