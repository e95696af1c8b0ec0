// Stand-in for the native bridge to the phone's ad network, in-app billing and the app's quit:
// not the real bridge. It prints each request, quits on ApplicationQuit, and answers every
// purchase "false" (unpaid); only a test's own call may set _sPurchaseStatus to "true".
using System;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Show_FullScreen_Ads,
	Hide_FullScreen_Ads,
	Show_Banner_Bottom_Ads,
	Hide_Banner_Ads,
	ApplicationQuit,
	InAppConsumable,
	InAppNonConsumable
}

public delegate void ExternalRequestCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus);

public class ExternalInterfaceHandler
{
	public static readonly ExternalInterfaceHandler Instance = new ExternalInterfaceHandler();

	public string _sPurchaseStatus = "false";

	public void SendRequest(eEXTERNAL_REQ_TYPE reqType, string data, ExternalRequestCallback callback)
	{
		Console.WriteLine(("external " + reqType + " " + data).TrimEnd());
		if (reqType == eEXTERNAL_REQ_TYPE.ApplicationQuit)
		{
			Application.Quit();
		}
		else if ((reqType == eEXTERNAL_REQ_TYPE.InAppConsumable || reqType == eEXTERNAL_REQ_TYPE.InAppNonConsumable) && callback != null)
		{
			callback(reqType, data, _sPurchaseStatus);
		}
	}
}
