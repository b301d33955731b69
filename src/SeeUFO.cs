/*
 * Counts game overs reached while the selected player is Player.DiscoBall, once per visit to the
 * game-over screen.
 */
using UnityEngine;

public class SeeUFO : DailyQuestPattern {

	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (StaticVariables.player == Player.DiscoBall)
			{
				if (! set)
				{
					set = true;
					current++;
					if (current >= need)
						passed = true;
					
					DQLoader.Save(true);
				}
			}
		}
		else 
			set = false;
		
		base.Update ();
	}
}
