/*
 * Reads one fighter entry from an XML element's attributes into read-only properties; LevelInfo
 * creates one per child node and calls Parse on it. Numbers parse in the invariant culture, and an
 * absent attribute leaves 0 or an empty string.
 */
using System;
using System.Xml;

/// <summary>
/// One fighter of a level: its kind, base stats and gear by name (an empty name: none).
/// </summary>
public class ItemInfo : XmlInfo
{
	public enum CharacterType
	{
		You,
		AI,
		Empty,
	}

	CharacterType _chartype;
	public CharacterType chartype {
		get { return _chartype; }
	}

	float _maxSpeed = 0;
	public float maxSpeed {
		get { return _maxSpeed; }
	}

	float _strenght = 0;
	public float strenght {
		get { return _strenght; }
	}

	float _armor = 0;
	public float armor {
		get { return _armor; }
	}

	float _health = 0;
	public float health {
		get { return _health; }
	}

	string _leftWeapon = string.Empty;
	public string leftWeapon {
		get { return _leftWeapon; }
	}

	string _rightWeapon = string.Empty;
	public string rightWeapon {
		get { return _rightWeapon; }
	}

	string _helmet = string.Empty;
	public string helmet {
		get { return _helmet; }
	}

	override public void Parse (XmlNode xml)
	{
		base.Parse (xml);
		// The chartype attribute is required: ParseString turns a missing attribute into an empty
		// string, and Enum.Parse throws on that or on unmatched text; the match is case-sensitive,
		// so the XML must spell You, AI or Empty exactly.
		_chartype = (CharacterType)Enum.Parse (typeof(CharacterType), ParseString (xml.Attributes.GetNamedItem ("chartype")));
		_maxSpeed = ParseFloat (xml.Attributes.GetNamedItem ("maxSpeed"));
		_strenght = ParseFloat (xml.Attributes.GetNamedItem ("strenght"));
		_armor = ParseFloat (xml.Attributes.GetNamedItem ("armor"));
		_health = ParseFloat (xml.Attributes.GetNamedItem ("health"));
		_leftWeapon = ParseString (xml.Attributes.GetNamedItem ("leftWeapon"));
		_rightWeapon = ParseString (xml.Attributes.GetNamedItem ("rightWeapon"));
		_helmet = ParseString (xml.Attributes.GetNamedItem ("helmet"));
	}
}
