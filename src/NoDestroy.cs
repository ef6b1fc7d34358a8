using UnityEngine;

/// <summary>
/// NoDestroy: das Objekt überlebt Szenenwechsel.
/// </summary>
public class NoDestroy : MonoBehaviour
{
	public virtual void Awake()
	{
		// Without this, the object is destroyed when the next scene loads.
		DontDestroyOnLoad(gameObject);
	}
}
