using UnityEngine;

public class RequestUpsightContent : MonoBehaviour {
    	
    public  string      requestLocationName;
    
	// Use this for initialization
	void Start () 
    {
        // With no manager the request is skipped, and Start runs only once, so it is never
        // retried.
        if (CData.upsightManager != null)
        {
            CData.upsightManager.SendContentRequest(requestLocationName);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
