using UnityEngine;

/// <summary>
/// Which screen the game shows. Level is the run itself, the same screen as Play.
/// </summary>
public enum Screen { MainMenu, Magazine, Play, GameOver, Level = Play }

/// <summary>
/// Every bottle a player can play; empty stands for the boat, which is no bottle.
/// </summary>
public enum Player { empty, Standart, Long, Big, Coconut, Mine, Duck, Volleyball, DiscoBall, Radio, Acorn, OldOldWine, Fridge, BeachBall, TV, iceNote, battery, barrel, cola, sprite, minecraft, cubelove, cubestandart, fire, cup, pumpkin }

/// <summary>
/// State shared between scenes and scripts.
/// </summary>
public static class StaticVariables
{
	// Water lines and level sizes, copied from EditorStaticVariables.
	public static float quietArea, ro, waterLevel, upLine, downLine, sizeMapX, sizeGenerateObjectX;

	public static Screen screen;

	public static Transform bottle;

	public static Player player;

	public static bool killWithSeagull, dropOut;

	public static Transform myCase;

	/// <summary>
	/// Set when a case or the store unlocks newObject; the island shows it on the next visit.
	/// </summary>
	public static bool openNewObject;

	public static Player newObject;

	public static GoogleAnalyticsV3 gaV3;

	public static int distance;

	public static float positionPB;

	public static float timeRemainingUntilTheNewCase;

	public static float cooldownCase = 60;

	public static int lowerBoundProbability = 10, upperBoundProbability = 30;

	public static int tryWitoutCase;

	public static bool mute;

	/// <summary>
	/// Starts a run with the current player: the level chosen on the journal's map, else a random
	/// level of the pool.
	/// </summary>
	public static void LoadLevel()
	{
		if (MagazineController.playOnMap)
			Application.LoadLevel(MagazineController.level);
		else
			MainMenuLogic.Click();
	}
}
