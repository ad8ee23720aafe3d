/*
 * Holds the player's money, tokens, five weapon stat levels, mission count and skins, and converts
 * them to and from XML with one shared XmlSerializer. MissionRoom and UpgradeManager keep that
 * text in PlayerPrefs under "info".
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml; 
using System.Xml.Serialization; 
using System.IO; 
using System.Text; 

[System.Serializable]
public class PlayerInfo {



	public int money;
	public int tokens;

	public int damage;
	public int range;
	public int clip;
	public int zoom;
	public int stability;

	public int mission;

	/// <summary>
	/// Entry i is true when skin i is owned; UpgradeManager collects those indices to cycle
	/// through.
	/// </summary>
	public List<bool>skins;
	public int skin;




	static XmlSerializer serializer = new XmlSerializer(typeof(PlayerInfo)); 
	public string Serialize() {     

		var builder = new StringBuilder();
		serializer.Serialize(XmlWriter.Create(builder), this);
		return builder.ToString();

	}

	public static PlayerInfo Deserialize(string serializedData) {
		return serializer.Deserialize(new StringReader(serializedData)) as PlayerInfo; 
	}
	
}
