// Stand-in for the analytics service, which can't be reached here: each event with its data, and the
// user name, is written to the log instead of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class DFAnalyticsManager
{
	public static void CustomEvent(string a_strEventName)
	{
		Debug.Log("Analytics :: " + a_strEventName);
	}

	public static void CustomEvent(string a_strEventName, Dictionary<string, object> a_eventData)
	{
		Debug.Log("Analytics :: " + a_strEventName + " :: " + string.Join(" :: ", a_eventData.Select(pair => pair.Key + " : " + pair.Value)));
	}

	public static void SetUserName(string a_strUserName)
	{
		Debug.Log("Analytics :: user name : " + a_strUserName);
	}
}
