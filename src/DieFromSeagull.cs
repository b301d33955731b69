/*
 * Counts game overs for which StaticVariables.killWithSeagull is set, once per visit to the
 * game-over screen.
 */
using UnityEngine;

public class DieFromSeagull : DailyQuestPattern {


	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (! set && StaticVariables.killWithSeagull)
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
