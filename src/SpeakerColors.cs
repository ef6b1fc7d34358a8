using System.Collections;
using UnityEngine;

/// <summary>
/// SpeakerColors: die Sprechertabelle. tempSpeakerTable (Sprecher-Id -> Character) gilt für die aktuelle Szene.
/// </summary>
public class SpeakerColors : MonoBehaviour
{
	public Character[] characters = new Character[0];
	public Hashtable tempSpeakerTable = new Hashtable();

	public virtual void ResetTempTable()
	{
		tempSpeakerTable = new Hashtable();
		// Each Character is copied so that ChangeName renames only the temporary table, not the
		// characters array.
		foreach (Character c in characters)
			tempSpeakerTable[c.speakerId] = new Character { speakerId = c.speakerId, unityName = c.unityName, displayName = c.displayName };
	}

	//Loading benennt das Objekt nach seinem Drehbuch-Index um
	public virtual void ChangeName(string gameObjectName, int index)
	{
		// Every entry with that object name is renamed, so duplicates all get the index.
		foreach (Character c in tempSpeakerTable.Values)
			if (c.unityName == gameObjectName) c.unityName = index.ToString();
	}
}
