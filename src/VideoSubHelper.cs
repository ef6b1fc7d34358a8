using UnityEngine;

[System.Serializable]
/// <summary>
/// Video sub helper.
/// </summary>
public class VideoSubHelper : MonoBehaviour {

	[System.NonSerialized]
	public static Material lineMaterial;
	public MainGameScript MGS;
	public int i;
    public float time;

	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
	
	
        // Counts seconds of updates while enabled; nothing here resets it.
        time += Time.deltaTime;
	}


}
