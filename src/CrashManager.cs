/*
 * Starts crash reporting in Awake with the project id set in the inspector.
 */
using UnityEngine;
using UnityEngine.CrashLog;

public class CrashManager : MonoSingleton<CrashManager> 
{
	public string unityServicesProjectID;
	
	void Awake()
	{
		CrashReporting.Init(unityServicesProjectID, string.Empty, string.Empty); 
	}
}
