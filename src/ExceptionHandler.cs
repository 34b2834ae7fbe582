/*
 * Lets other code register a single log callback that echoes errors, asserts and exceptions to the
 * console together with their stack traces.
 */
using System;
using UnityEngine;

public class ExceptionHandler : MonoBehaviour
{
	
	private static bool isExceptionHandlingSetup = false;
	
	public static void SetupExceptionHandling()
	{
		// The static flag makes repeated calls register the callback only once.
		if (!isExceptionHandlingSetup)
		{
			isExceptionHandlingSetup = true;
			Application.RegisterLogCallback(new Application.LogCallback(HandleException));
		}
	}
	
	private static void HandleException(String condition, String stackTrace, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Assert || type == LogType.Error)
		{
			Debug.Log(type+" : "+condition+"\n"+stackTrace);
		}
	}
	
	internal static void ReportCrash(string message, string stack)
	{
	}
}
