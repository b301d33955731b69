/*
 * Loads the list of buyable things from an XML file in persistentDataPath, merges it with the
 * array set in the inspector, and sorts the entries by type into static lists that the hat and
 * suit tappers read. The file holds only names and open flags; type, price and sprites come from
 * things1 at the same index on every load. Queries look things up by type and name, and BuyThing
 * marks a thing open and rewrites the file.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

public class ThingLoader : MonoBehaviour {

	public static bool download = false;
	private static ThingSerializable[] things;
	[SerializeField]
	private ThingSerializable[] things1 = new ThingSerializable[15];

	[HideInInspector]
	public static List<ThingSerializable>
	hats = new List<ThingSerializable>(),
	suits = new List<ThingSerializable>(),
	penguenHats = new List<ThingSerializable>(),
	rods = new List<ThingSerializable>();
	
	/// <summary>
	/// Returns the open flag of the first thing with this name in the type's list; no match gives
	/// false, and so does every Rod.
	/// </summary>
	public static bool OpenThing(TypeThing t , string name)
	{
		switch(t)
		{
		case TypeThing.Hat:
			
			foreach (var item in hats) {
				if(item.name == name)
				{
					if(item.open)
					{
						return true;
					}
					else return false;
				}
			}
			return false;
		case TypeThing.HatPenguin:
			foreach (var item in penguenHats) {
				if(item.name == name)
				{
					if(item.open)
					{
						return true;
					}
					else return false;
				}
				
			}
			return false;
		case TypeThing.Rod:
			return false;
		case TypeThing.Suit:
			foreach (var item in suits) {
				if(item.name == name)
				{
					if(item.open)
					{
						return true;
					}
					else return false;
				}
				
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Searches the full array rather than the typed lists, and saves once for each name match.
	/// </summary>
	public static void BuyThing(string name)
	{
		foreach (var item in things) {
			if(item.name == name)
			{
				item.open = true;
				Save();
			}
		}
	}
	
	public static ThingSerializable GetThing(TypeThing t , string name)
	{
		switch(t)
		{
		case TypeThing.Hat:
			foreach (var item in hats) {
				if(item.name == name)
				{
					return item;
				}
			}
			break;
		case TypeThing.HatPenguin:
			foreach (var item in penguenHats) {
				if(item.name == name)
				{
					return item;
				}
				
			}
			break;
		case TypeThing.Rod:
			break;
		case TypeThing.Suit:
			foreach (var item in suits) {
				if(item.name == name)
				{
					return item;
				}
				
			}
			break;
		}

		// No match yields a fresh instance named empty with open false.
		return new ThingSerializable();
	}

	public void Download()
	{
		// On first run the inspector array is written out, and things is then replaced by whatever
		// DownloadThings reads back.
		if(!File.Exists(Application.persistentDataPath + "/things.dat"))
		{
			FirstInitial();
			Save();
			things = new ThingSerializable[1];
		}
		download = DownloadThings();
		if(download)
		{
			// When the inspector lists more things than the file, the saved entries overwrite the
			// front of things1 and the rest keep inspector defaults. With 10 saved and 15 listed,
			// 5 new entries are kept, then saved and read back.
			if( things1.Length > things.Length)
			{
				ThingSerializable[] savedThings = things;
				
				FirstInitial();
				for(int i = 0; i < savedThings.Length ; i++)
				{
					things[i] = savedThings[i];
				}
				Save();
				
				download = DownloadThings();
			}
		}

	}
	
	/// <summary>
	/// Loads the data if needed, then files each thing into the list for its type.
	/// </summary>
	private void Awake()
	{
		if(!download)
		{
			Download();
		}
		if(download)
		{
			foreach (var item in things) {
				switch(item.type)
				{
				case TypeThing.Hat:
					hats.Add(item);
					break;
				case TypeThing.Suit:
					suits.Add(item);
					break;
				case TypeThing.HatPenguin:
					penguenHats.Add(item);
					break;
				case TypeThing.Rod:
					rods.Add(item);
					break;
				}
			}	
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void FirstInitial()
	{
		things = things1;
	}
	
	private static bool Save()
	{
		if(things != null)
		{
			// FileMode.Create replaces any existing file.
			XmlSerializer serializer = new XmlSerializer(typeof(ThingSerializable[]));
			Stream stream = new FileStream(Application.persistentDataPath + "/things.dat",FileMode.Create);
			serializer.Serialize(stream,things);
			stream.Close();
			return true;
		}
		return false;
	}
	
	private bool DownloadThings()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ThingSerializable[]));
		using TextReader reader = new StreamReader(Application.persistentDataPath+"/things.dat");
		things = serializer.Deserialize(reader) as ThingSerializable[];
		// Visual and price data come from things1 at the same index; saved entries past the end of
		// things1 belong to no item in the scene and are dropped.
		if (things.Length > things1.Length) System.Array.Resize(ref things, things1.Length);
		for (int i =0 ; i < things.Length; i ++)
		{
			things[i].price = things1[i].price;
			things[i].type = things1[i].type;
			things[i].main = things1[i].main;
			things[i].sprite = things1[i].sprite;
			things[i].discription = things1[i].discription;
		}
		reader.Close();
		if(things != null)
		{
			return true;
		}
		return false;
	}
}
