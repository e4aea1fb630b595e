/*
 * Sends game events to a Flurry analytics service and, once Facebook is initialized, to Facebook
 * app events, and passes offer-wall calls to a Tapjoy component. Awake sets the shared Instance
 * and gets the service, and Start then opens its session.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Analytics;

public class HKSocial : MonoBehaviour
{
	public static HKSocial Instance{ get; private set;}

	public TapjoySample offerwall;

	private IAnalytics service;
	private string _iosApiKey = "YOUR_FLURRY_IOS_API_KEY";
	private string _androidApiKey = "YOUR_FLURRY_ANDROID_API_KEY";

	void Awake(){
		if (Instance == null) {
			Instance = this;
		} else {
			// Only this component is destroyed, and the service is still assigned on it.
			DestroyImmediate (this);
		}

		service = MonoSingleton<Flurry>.Instance;
	}

	void Start()
	{
		InitializeFlurry();
	}

	#region Flurry SDK event

	public void InitializeFlurry()
	{
		service.SetLogLevel(LogLevel.All);
		service.StartSession(_iosApiKey, _androidApiKey);
	}

	#endregion

	//Common Events
	public void CallEvent()
	{
		string eventName = Singleton<HKMonoDevelopSingleton>.Instance.eventName;
		Dictionary<string,string> reportParam = Singleton<HKMonoDevelopSingleton>.Instance.reportParam;
		Dictionary<string, object> reportParamFacebook = Singleton<HKMonoDevelopSingleton>.Instance.reportParamFacebook;
		
		// When isAgeBelow is set nothing is logged, but the Facebook parameters below are still
		// reset.
		if(!Singleton<HKMonoDevelopSingleton>.Instance.isAgeBelow){
			if(reportParam == null)
			{
				service.LogEvent(eventName);
				
				if(FB.IsInitialized)
				{
					FB.AppEvents.LogEvent(eventName);
				}
			}
			else
			{
				if(FB.IsInitialized)
				{
					FB.AppEvents.LogEvent(eventName, null, reportParamFacebook);
				}
				service.LogEvent(eventName, reportParam);
			}
		}
		// Set reportParamFacebook again before each event; reportParam is left as it is.
		Singleton<HKMonoDevelopSingleton>.Instance.reportParamFacebook = new Dictionary<string, object>();
	}

	public void CallOffers()
	{
		Debug.LogError("In>>>> calloffers");
		offerwall.CallOffers ();
	}

	public void PayPerAction(string key)
	{
		Debug.Log ("payper action"+key);
		offerwall.PayPerActionComplete (key);
	}
}
