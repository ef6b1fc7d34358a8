/// <summary>
/// Character: ein Sprecher. unityName ist das Objekt in der Szene ("!" davor: nicht animiert), displayName der angezeigte Name.
/// </summary>
[System.Serializable]
public class Character
{
	public string speakerId;
	public string unityName;
	public string displayName;
}
