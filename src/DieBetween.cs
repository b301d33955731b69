/*
 * Counts game overs where the bottle's x lies between M and N inclusive; for example, with M = 50
 * and N = 100 it counts 75 but not 40 or 120.
 */
using UnityEngine;

public class DieBetween : DailyQuestPattern {


	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (StaticVariables.bottle.position.x >= M)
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
		}
		else 
			set = false;
		
		base.Update ();
	}
}
