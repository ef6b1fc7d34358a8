// Stand-in for the iOS Native plugin: IOSNativeSettings, IOSNative, the store rate-us popups (iOS, Android), CEvent, DataEventHandlerFunction.
// A popup is a device dialog: Create prints it; the person's answer comes from the host (Answer), never by itself.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
	public object dispatcher;
	public object data;
	public string name;
	public CEvent(string name, object data, object dispatcher) { this.name = name; this.data = data; this.dispatcher = dispatcher; }
}

public class IOSNativeSettings
{
	public static IOSNativeSettings Instance = new IOSNativeSettings();
	public string AppleId = "";
}

public class IOSNative
{
	public static IOSNative instance = new IOSNative();
	public bool initialized;
	// Off iOS there is nothing to start.
	public void Init() { initialized = true; }
}

public class RateUsPopUp
{
	// The popup the person has in front of them, if any.
	public static RateUsPopUp Open;
	public string title, message;
	public string[] buttons;
	readonly List<DataEventHandlerFunction> complete = new List<DataEventHandlerFunction>();
	protected void Show(string title, string message, params string[] buttons)
	{
		this.title = title; this.message = message; this.buttons = buttons;
		Open = this;
		Application.Output.WriteLine("[" + title + "] " + message + " (" + string.Join(" / ", buttons) + ")");
	}
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { if (eventName == "complete") complete.Add(handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { if (eventName == "complete") complete.Remove(handler); }
	// The person's answer: RATED, DECLINED or REMIND.
	public static bool Answer(string answer)
	{
		RateUsPopUp pop = Open;
		if (pop == null) return false;
		Open = null;
		foreach (DataEventHandlerFunction f in pop.complete.ToArray()) f(new CEvent("complete", answer, pop));
		return true;
	}
}

public class IOSRateUsPopUp : RateUsPopUp
{
	public static IOSRateUsPopUp Create(string title, string message, string rate, string remind, string declined)
	{
		IOSRateUsPopUp p = new IOSRateUsPopUp();
		p.Show(title, message, rate, remind, declined);
		return p;
	}
}

public class AndroidRateUsPopUp : RateUsPopUp
{
	public string appId;
	public static AndroidRateUsPopUp Create(string title, string message, string appId, string yes, string later, string no)
	{
		AndroidRateUsPopUp p = new AndroidRateUsPopUp { appId = appId };
		p.Show(title, message, yes, later, no);
		return p;
	}
}
