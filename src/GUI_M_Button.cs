using UnityEngine;

/// <summary>
/// Empty component: Start, Update and Main do nothing.
/// </summary>
[System.Serializable]
public class GUI_M_Button : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void Main ()
	{
	}
}
