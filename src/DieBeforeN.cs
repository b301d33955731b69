/*
 * Daily quest counting game overs where the bottle stopped at x of N or less, once per visit to
 * the game-over screen.
 */
using UnityEngine;

public class DieBeforeN : DailyQuestPattern {


	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{ 

			if (StaticVariables.bottle.position.x <= N && ! set)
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
