/*
 * One buyable item; XmlIgnore keeps every field except name and open out of the saved file, so the
 * other fields are refilled from the scene.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum TypeThing { Hat, Suit, HatPenguin, Rod }

[System.Serializable]
public class ThingSerializable {

	[XmlIgnore]
	public TypeThing type;
	[XmlIgnore]
	public int price = 1;
	[XmlIgnore]
	public Sprite main;
	[XmlIgnore]
	public Sprite[] sprite;
	[XmlIgnore]
	public string discription;
	public string name = "empty";
	public bool open;
}
