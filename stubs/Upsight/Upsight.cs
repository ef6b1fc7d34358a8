// Stand-in for the Upsight SDK, an ad and marketing service that is not rebuilt: it records each call and prints it.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	public static List<string> Calls = new List<string>();
	static void Record(string call) { Calls.Add(call); Debug.Log("Upsight: " + call); }
	public static void init(string appToken, string appSecret, object options) { Record("init " + appToken); }
	public static void requestAppOpen() { Record("requestAppOpen"); }
	public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, object options) { Record("sendContentRequest " + placement); }
}
