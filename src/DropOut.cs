/*
 * Counts level runs on which StaticVariables.dropOut becomes true. set is cleared whenever dropOut
 * is false, so a later drop-out in the same level counts again.
 */
using UnityEngine;

public class DropOut : DailyQuestPattern {

	public override void Start () 
	{
	
		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.Level && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (StaticVariables.dropOut)
			{
				if (!set)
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
		}
			else 
			set = false;
			
			base.Update ();
	}

}
