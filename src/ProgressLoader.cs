using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System;

/// <summary>
/// Unlock and tutorial flags stored in progress.dat; most members assume Download already ran.
/// </summary>
public static class ProgressLoader 
{
	private static ProgressSeriazible progress = null;

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ProgressLoader"/> open boat.
	/// </summary>
	/// <value><c>true</c> if open boat; otherwise, <c>false</c>.</value>
	public static bool OpenBoat 
	{
		// Loads lazily on first read.
		get
		{ 
			if (!download)
				Download();
		   return progress.openBoat;
		}
		// The setter does not load first, so it throws if progress is still null.
		set
		{
			progress.openBoat = value;
			Save();
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="ProgressLoader"/> open map.
	/// </summary>
	/// <value><c>true</c> if open map; otherwise, <c>false</c>.</value>
	public static bool OpenMap 
	{
		get
		{ 
			if (!download)
				Download();
			return progress.openMap;
		}
		set
		{
			progress.openMap = value;
			Save();
		}
	}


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
		
		Debug.Log (Application.persistentDataPath + "/Progress");
		if (!File.Exists (Application.persistentDataPath + "/progress.dat"))
		{
			progress = new ProgressSeriazible();
			Save ();
		}
		
		download = DownloadXML ();
		
	}
	
	/// <summary>
	/// Сохранение файла .
	/// </summary>
	/// <returns><c>true</c>, if save was successful, <c>false</c> otherwise.</returns>
	public static bool Save()
	{
		if (progress != null)
		{
			XmlSerializer xml = new XmlSerializer(typeof(ProgressSeriazible));
			Stream fs = new FileStream(Application.persistentDataPath + "/progress.dat", FileMode.Create);
			xml.Serialize(fs, progress);
			fs.Close();
			return true;
		}
		else
			return false;
		
	}
	
	/// <summary>
	/// скачка .
	/// </summary>
	/// <returns><c>true</c>, if lvls was L downloaded, <c>false</c> otherwise.</returns>
	private static bool DownloadXML()
	{
		XmlSerializer xml = new XmlSerializer(typeof(ProgressSeriazible));
		using TextReader tr = new StreamReader(Application.persistentDataPath + "/progress.dat");
		progress = xml.Deserialize(tr) as ProgressSeriazible;		
		tr.Close();
		if (progress != null)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="ProgressLoader"/> get bottle.
	/// </summary>
	/// <value><c>true</c> if get bottle; otherwise, <c>false</c>.</value>
	public static bool GetBottle(Player p)
	{
		// Loads on first use, then calls itself again.
		if (download)//проверка
		{
			switch (p) 
			{
			case Player.Standart:
				return progress.Standart;
			case Player.Long:
				return progress.Long;
			case Player.Big:
				return progress.Big;
			case Player.Coconut:
				return progress.Coconut;
			case Player.Mine:
				return progress.Mine;
			case Player.Duck:
				return progress.Duck;
			case Player.Volleyball:
				return progress.Volleyball;
			case Player.DiscoBall:
				return progress.DiscoBall;
			case Player.Radio:
				return progress.Radio;
			case Player.Acorn:
				return progress.Acorn;
			case Player.OldOldWine:
				return progress.OldOldWine;
			case Player.Fridge:
				return progress.Fridge;
			case Player.BeachBall:
				return progress.BeachBall;
			case Player.TV:
				return progress.TV;
			case Player.iceNote:
				return progress.iceNote;
			case Player.battery:
				return progress.battery;
			case Player.barrel:
				return progress.barrel;
			case Player.cola:
				return progress.cola;
			case Player.sprite:
				return progress.sprite;
			case Player.minecraft:
				return progress.minecraft;
			case Player.cubestandart:
				return progress.cubestandart;
			case Player.cubelove:
				return progress.cubelove;
			case Player.fire:
				return progress.fire;
			case Player.cup:
				return progress.cup;
			case Player.pumpkin:
				return progress.pumpkin;
			// Unknown players such as Player.empty count as locked.
			default:
				return false;

			}
			
		}
		else
		{
			Download();
			return GetBottle(p);
		}
	}

	/// <summary>
	/// Buys the bottle.
	/// </summary>
	/// <param name="p">P.</param>
	public static void SetOpenBottle(Player p)
	{
		switch (p) 
		{
		case Player.Standart:
			progress.Standart = true;
			break;
		case Player.Long:
			progress.Long = true;
			break;
		case Player.Big:
			progress.Big = true;
			break;
		case Player.Coconut:
			progress.Coconut = true;
			break;
		case Player.Mine:
			progress.Mine = true;
			break;
		case Player.Duck:
			progress.Duck = true;
			break;
		case Player.Volleyball:
			progress.Volleyball = true;
			break;
		case Player.DiscoBall:
			progress.DiscoBall = true;
			break;
		case Player.Radio:
			progress.Radio = true;
			break;
		case Player.Acorn:
			progress.Acorn = true;
			break;
		case Player.Fridge:
			progress.Fridge = true;
			break;
		case Player.OldOldWine:
			progress.OldOldWine = true;
		break;
		case Player.BeachBall:
			progress.BeachBall = true;
		break;
		case Player.TV:
			progress.TV = true;
		break;
		case Player.iceNote:
			progress.iceNote = true;
		break;
		case Player.battery:
			progress.battery = true;
		break;
		case Player.barrel:
			progress.barrel = true;
		break;
		case Player.cola:
			progress.cola = true;
		break;
		case Player.sprite:
			progress.sprite = true;
		break;
		case Player.minecraft:
			progress.minecraft = true;
		break;
		case Player.cubestandart:
			progress.cubestandart = true;
		break;
		case Player.cubelove:
			progress.cubelove = true;
		break;
		case Player.fire:
			progress.fire = true;
		break;
		case Player.cup:
			progress.cup = true;
		break;
		case Player.pumpkin:
			progress.pumpkin = true;
		break;
		}
		Save ();
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="ProgressLoader"/> is tutorial.
	/// </summary>
	/// <value><c>true</c> if is tutorial; otherwise, <c>false</c>.</value>
	public static bool GetTutorial()
	{
		// Throws if progress has not been loaded.
		return progress.passedTutor;
	}

	/// <summary>
	/// Sets the passed tutorial.
	/// </summary>
	public static void SetPassedTutorial()
	{
		progress.passedTutor = true;
		Save();
	}

	/// <summary>
	/// Proccess the easy passed.
	/// </summary>
	/// <returns><c>true</c>, if easy passed was proccessed, <c>false</c> otherwise.</returns>
	public static bool GetEasyPassed()
	{
		// True once both Long and Big are unlocked.
		if (progress.Long && progress.Big)
			return true;
		return false;
	}

	/// <summary>
	/// Nows the class case.
	/// </summary>
	/// <returns>The class case.</returns>
	public static ClassCases NowClassCase()
	{
		switch (progress.classCase) 
		{
		case ClassCases.EasyLevels:
			if (progress.Big && progress.Long)
				progress.classCase = ClassCases.d60;
			break;
		case ClassCases.d60:
			if (progress.Coconut && progress.Mine && progress.Duck && progress.Volleyball)
				progress.classCase = ClassCases.d100;
			break;
		case ClassCases.d100:
			if (progress.DiscoBall && progress.Radio && progress.Acorn)
				progress.classCase = ClassCases.d170;
			break;
		case ClassCases.d170:
			break;
		}
		
		return progress.classCase;
	}

	/// <summary>
	/// Sees the T.
	/// </summary>
	/// <returns><c>true</c>, if V was seen, <c>false</c> otherwise.</returns>
	public static bool SeeTV()
	{
		return progress.seeTV;
	}	

	/// <summary>
	/// Cans the see T.
	/// </summary>
	public static void CanSeeTV()
	{
		progress.seeTV = true;
		Save();
	}	

	/// <summary>
	/// Ones the click on T.
	/// </summary>
	public static int ClickOnTV()
	{
		return progress.clickOnTV;
	}

	/// <summary>
	/// Ones the click on T.
	/// </summary>
	public static void OneClickOnTV()
	{
		// Counted and saved at once.
		progress.clickOnTV++;
		Save();
	}

	/// <summary>
	/// Gets the price.
	/// </summary>
	/// <returns>The price.</returns>
	/// <param name="p">P.</param>
	public static int GetPrice(Player p)
	{
		switch (p) 
		{
		case Player.iceNote:
			return 89;
		case Player.cola:
			return 40;
		case Player.sprite:
			return 41;
		case Player.fire:
			return 192;
		case Player.battery:
			return 70;
		case Player.barrel:
			return 79;
		case Player.cup:
			return 10;
		case Player.cubestandart:
			return 12;
		case Player.cubelove:
			return 190;
		case Player.minecraft:
			return 179;
		default:
			return 10000;
		}
	}

	/// <summary>
	/// Gets the discription hero.
	/// </summary>
	/// <returns>The discription hero.</returns>
	/// <param name="p">P.</param>
	public static string GetDiscriptionHero(Player p)
	{
		switch (p) 
		{
		case Player.iceNote:
			return "Отличный сувенирный лед для твоего напитка.";
		case Player.cola:
			return "Вкус, знакомый с детства.";
		case Player.sprite:
			return "Всеми любимый освежающий вкус оригинального лимонада.";
		case Player.fire:
			return "Бомбит - покупай!";
		case Player.battery:
			return "Согреет даже душу, надо только подключить";
		case Player.barrel:
			return "Бочка - заквась по крупному!";
		case Player.cup:
			return "Лучшее, что может дать утро - это кофе из нашей новой кружки!";
		case Player.cubestandart:
			return "Оригинальный куб оборудованный системой телепортации.";
		case Player.cubelove:
			return "Вы нуждаетесь в друге? Портальный куб с ИИ обязательно станет им!";
		case Player.minecraft:
			return "Давно хотели начать строить дом? Это ваш шанс!";
		default:
			return "Никто еще не смог придумать описание ЭТОГО.";
		}
	}
}
