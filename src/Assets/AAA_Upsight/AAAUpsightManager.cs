/*
 * Maps request locations to Upsight content names from the inspector list and forwards location
 * requests as content requests when active. Awake builds that table, starts the session and
 * publishes the instance through CData.upsightManager, so callers must run after Awake.
 */
using UnityEngine;
using System.Collections;

public class AAAUpsightManager : MonoBehaviour
{
    [System.Serializable]   
    public class UpsightContent
    {
        public string requestLocation;
        public string contentName;
    }
        
    public  UpsightContent[]    requestList;
          
    public Hashtable requestHash;
    
    public string   iosAppToken     = string.Empty;
    public string   iosAppSecret    = string.Empty;
    
    public bool     isActive        = true;
        
    
	void Awake () {        	
		if (isActive)
		{
			requestHash = new Hashtable ();
			
			foreach(UpsightContent rItem in requestList)
			{
				// Each location must be unique, because Hashtable.Add throws on a repeated or null
				// key.
				requestHash.Add(rItem.requestLocation, rItem.contentName); 							
			}
        
			Upsight.init(iosAppToken, iosAppSecret, null);    
			Upsight.requestAppOpen();
		}
        
        // This is set even when inactive, which leaves requestHash null; SendContentRequest checks
        // isActive before reading it.
        CData.upsightManager = this;
	}
	
	void Update () 
	{
	
	}
    	
    void OnApplicationPause (bool pauseStatus) 
    {
        // Only resuming (pauseStatus false) counts as another app open.
        if (!pauseStatus && isActive) 
        {
            Upsight.requestAppOpen();
        }
    }
    
    public void SendContentRequest(string requestLocation)
    {
		if (isActive)
		{
        	print("Request für Location "+requestLocation+" erhalten!");
			
			if (requestHash.ContainsKey(requestLocation) == true)
			{
				string contentName = requestHash[requestLocation] as string;
				
				// An empty content name turns a location off, and unknown locations are ignored.
				if (contentName != string.Empty)
				{
					SendContentRequestToUpsight(contentName);
				}
			}
		}
    }
	
	void SendContentRequestToUpsight(string contentName)
	{
        print("Request für "+contentName+" erhalten!");
		
        Upsight.sendContentRequest(contentName, true,true, null);
	}
    
}
