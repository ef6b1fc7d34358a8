/*
 * Serializable data holder pairing a headline string with an array of GameObjects.
 */
using UnityEngine;

[System.Serializable]
public class Diary
{
	public GameObject[] buttonsToActivate;
	public string headline;
	public Diary() {}
}
