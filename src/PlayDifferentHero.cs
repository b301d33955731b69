/*
 * Counts game overs played with a player type this quest instance has not seen before. Start fills
 * the N slots of played with Player.empty, and oneTest limits the check to one per visit to the
 * game-over screen.
 */
using UnityEngine;

public class PlayDifferentHero : DailyQuestPattern {

	private bool oneTest = false;

	private Player[] played;

	private int cursor = 0;

	public override void Start () 
	{

		played = new Player[N];
		for (int i = 0; i < played.Length; i++)
			played[i] = Player.empty;

		base.Start ();
	}
	
	public override void Update ()
	{

		if (StaticVariables.screen == Screen.GameOver && Application.loadedLevel >= LevelLoader.NoLevelScene && !passed)
		{
			if (! oneTest)
			{ 
				oneTest = true;
				if (! set)
				{
					if (NewPerson(StaticVariables.player))
					{
						set = true;
						current++;
						if (current >= need)
							passed = true;
						DQLoader.Save(true);
					}
				}
			}
		}

			else
			{
				// Leaving the game-over screen resets both latches for the next run.
				set = false;
				oneTest = false;
			}

		base.Update ();
	}

	/// <summary>
	/// Returns true and records the player if it is not in played yet; Player.empty fills unused
	/// slots.
	/// </summary>
	private bool NewPerson(Player player)
	{

		Debug.Log ("NewPerson");
		// Player.empty never counts as new, because unused slots hold that value.
		for (int i = 0;	i < played.Length; i++)
			if (player == played[i])
				return false;

		played[cursor] = player;
		cursor++;

		return true;
	}
}
