/*
 * Daily quest that adds one to current each time the bottle reaches x of N or more on a level
 * scene; set blocks recounting until the screen leaves Level.
 */
using UnityEngine;

public class CrossNmeters : DailyQuestPattern {
	


	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.Level && !passed && Application.loadedLevel >= LevelLoader.NoLevelScene)
		{
			if (StaticVariables.bottle.position.x >= N && ! set)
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
