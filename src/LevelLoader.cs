using UnityEngine;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// Keeps one distance record per level scene; array index = scene index - noLevelScene.
/// </summary>
public static class LevelLoader 
{
	private static LevelSerializable[] Lvls;

	/// <summary>
	/// These serializer attributes sit on ints that are never serialized, so they have no effect.
	/// </summary>
	[XmlArray("Levels")]
	[XmlArrayItem("Level", typeof(LevelSerializable))]
	private static int noLevelScene = 3, noLevelSceneDown, easyLevels = 3;

	/// <summary>
	/// Gets the no level scene.
	/// </summary>
	/// <value>The no level scene.</value>
	public static int NoLevelScene {get {return noLevelScene;}}

	/// <summary>
	/// Gets the no level scene.
	/// </summary>
	/// <value>The no level scene down.</value>
	public static int NoLevelSceneDown {get {return noLevelSceneDown;}}

	/// <summary>
	/// Gets the easy levels.
	/// </summary>
	/// <value>The easy levels.</value>
	public static int EasyLevels {get {return easyLevels;}}

	/// <summary>
	/// Загрузка рекордов .
	/// загрузка .
	/// </summary>
	public static bool download = false;

	/// <summary>
	/// Download this instance.
	/// </summary>
	public static void Download()
	{

		Debug.Log (Application.persistentDataPath + "/Levels");
		if (!File.Exists (Application.persistentDataPath + "/Levels.dat"))
		{
			FirstInitial();
			Save();
			Lvls = new LevelSerializable[1];
		}

		download = DownloadLvls ();

		if (download)
		{

			// Level scene count; e.g. 10 scenes - 3 - 0 = 7 records.
			int counts = Application.levelCount - noLevelScene - noLevelSceneDown;
			if (counts > Lvls.Length)
			{
				// Old records are copied into the new longer array, so existing distances stay.
				LevelSerializable[] lvl = Lvls;
				
				FirstInitial();
				
				for (int i = 0; i < lvl.Length; i++)
					Lvls[i] = lvl[i];
				
				Save();
				
				download = DownloadLvls();
			}
		}

	}

	/// <summary>
	/// Copies the Levels resource to disk.
	/// </summary>
	private static void SaveLoader()
	{
		TextAsset asset = Resources.Load("Levels") as TextAsset;
		Debug.Log(asset.text);
		File.WriteAllBytes(Application.persistentDataPath + "/Levels.dat", asset.bytes);
	}

	// Инициализация рекордов на первом запуске.
	private static void FirstInitial()
	{
		int counts = Application.levelCount - noLevelScene - noLevelSceneDown;

		Lvls = new LevelSerializable[counts];
		
		for (int i = 0; i < counts; i++)
		{
			Lvls[i] = new LevelSerializable();
		}	
	}

	/// <summary>
	/// Сохранение файла .
	/// </summary>
	/// <returns><c>true</c>, if save was successful, <c>false</c> otherwise.</returns>
	public static bool Save()
	{
		if (Lvls != null)
		{
			XmlSerializer xml = new XmlSerializer(typeof(LevelSerializable[]));
			Stream fs = new FileStream(Application.persistentDataPath + "/Levels.dat", FileMode.Create);
			xml.Serialize(fs, Lvls);
			fs.Close();
			return true;
		}
		else
			return false;

	}
	
	/// <summary>
	/// скачка .
	/// </summary>
	/// <returns><c>true</c>, if lvls wasL downloaded, <c>false</c> otherwise.</returns>
	private static bool DownloadLvls()
	{
		XmlSerializer xml = new XmlSerializer(typeof(LevelSerializable[]));
		using TextReader tr = new StreamReader(Application.persistentDataPath + "/Levels.dat");
		Lvls = xml.Deserialize(tr) as LevelSerializable[];		
		tr.Close();
		if (Lvls != null)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Records this instance.
	/// </summary>
	/// <returns>The distance.</returns>
	public static int RecordDistance ()
	{
		// Valid only on a level scene; on menu scenes the index is negative and throws.
		return Lvls[Application.loadedLevel - noLevelScene].record;
	}

	/// <summary>
	/// Records the distance.
	/// </summary>
	/// <returns>The distance.</returns>
	/// <param name="map">Map.</param>
	public static int RecordDistance (int map)
	{
		// map is a scene index, not a zero-based level number.
		return Lvls[map - noLevelScene].record;
	}

	/// <summary>
	/// Records the bottle.
	/// </summary>
	/// <returns>The bottle.</returns>
	public static Player RecordBottle ()
	{
		return Lvls[Application.loadedLevel - noLevelScene].bottle;
	}

	/// <summary>
	/// Новый рекорд .
	/// </summary>
	/// <param name="record">Record.</param>
	/// <param name="bottle">Bottle.</param>
	public static void NewRecord(int record, Player bottle)
	{
		Lvls[Application.loadedLevel - noLevelScene].record = record;
		Lvls[Application.loadedLevel - noLevelScene].bottle  = bottle;
		Save ();
	}

	/// <summary>
	/// Maxes this instance.
	/// </summary>
	/// <returns>The record.</returns>
	public static int MaxRecord ()
	{
		int r = 0;
		for (int i = 0; i < Lvls.Length; i++)
			if (r < Lvls[i].record)
				r = Lvls[i].record;
		return r;
	}
}

/// <summary>
/// One level's best distance and the player that reached it, stored as XML attributes.
/// </summary>
public class LevelSerializable
{
	[XmlAttribute("record")]
	public int record;
	[XmlAttribute("bottle")]
	public Player bottle;
}
