/*
 * Wraps calls to a SOAP web service proxy that register the player, post scores and report device
 * details. Each public method builds a fresh proxy and attaches Basic credentials for the proxy's
 * URL, using a password decrypted from a stored constant. It then makes a single call and returns
 * the integer or string result. Player, game and score values come from static GameUtils state.
 * PostPlayer writes the returned id into GameUtils.PlayerId, which PostScore then sends, so a
 * player must be posted before a score. No method catches errors, so SOAP and network exceptions
 * reach the caller.
 */
using UnityEngine;
using System.Web;
using System.Web.Services;
using System.Net;
using AssemblyCSharp;
using AssemblyCSharp.TORBENIAWebServices;


public class ConnectorUtils {

	/// <summary>
	/// Encrypted password for the service account; every method decrypts it afresh through
	/// StringCipher.Decrypt instead of keeping the plain text in a field.
	/// </summary>
	private const string crendetialP = "ct6YYn9S9jBIzI0lrXShxds2wt/QgNMPd5kfyiZHC8E=";

	/// <summary>
	/// Sends a fixed test string to the service and returns the service's string reply unchanged.
	/// </summary>
	public string TestFunction()
	{
		TORBENIAWebInterface webInterface = new TORBENIAWebInterface();
		
		// Create and initialize a credential object
		CredentialCache wsCredCache = new CredentialCache();
		
		NetworkCredential nnetCreds = new NetworkCredential ("SERVICE_USER_PLACEHOLDER", StringCipher.Decrypt(crendetialP));
		// Credentials are keyed by the proxy's URL and the Basic scheme, so the cache supplies
		// them only for requests to that address that use Basic authentication.
		wsCredCache.Add(new System.Uri(webInterface.Url), "Basic", nnetCreds);
		webInterface.Credentials = wsCredCache;

		//call our webservice function
		string test = webInterface.Test("testing");

		return test;
	}

	public int PostScore()
	{
		TORBENIAWebInterface webInterface = new TORBENIAWebInterface();
		
		// Create and initialize a credential object
		CredentialCache wsCredCache = new CredentialCache();
		
		NetworkCredential nnetCreds = new NetworkCredential ("SERVICE_USER_PLACEHOLDER", StringCipher.Decrypt(crendetialP));
		wsCredCache.Add(new System.Uri(webInterface.Url), "Basic", nnetCreds);
		webInterface.Credentials = wsCredCache;

		//call our webservice function
		Debug.Log ("-------------POSTING SCORE --------------");
		Debug.Log ("Unique Id: " + GameUtils.UniqueIdentifier);
		Debug.Log ("Game Id: " + GameUtils.GameId);
		Debug.Log ("Player Id: " + GameUtils.PlayerId);
		Debug.Log ("Score: " + GameUtils.GetTotalScore());
		Debug.Log ("Current Level: " + GameUtils.CurrentLevel);
		Debug.Log ("Completed: " + GameUtils.GameCompleted);

		// Completion is sent as an integer flag, 1 for completed and 0 otherwise; the service's
		// integer reply is returned as is, and the completed screen stores it as the player's
		// rank.
		int retval = webInterface.PostScore(GameUtils.UniqueIdentifier.ToString(), GameUtils.GameId, GameUtils.PlayerId, GameUtils.GetTotalScore(), 
		                                    GameUtils.CurrentLevel, (GameUtils.GameCompleted ? 1 : 0));
		
		Debug.Log ("RET VALUE: " + retval);
		
		return retval;
	}

	public int PostPlayer()
	{
		TORBENIAWebInterface webInterface = new TORBENIAWebInterface();
		
		// Create and initialize a credential object
		CredentialCache wsCredCache = new CredentialCache();
		
		NetworkCredential nnetCreds = new NetworkCredential ("SERVICE_USER_PLACEHOLDER", StringCipher.Decrypt(crendetialP));
		wsCredCache.Add(new System.Uri(webInterface.Url), "Basic", nnetCreds);
		webInterface.Credentials = wsCredCache;

		//call our webservice function
		Debug.Log ("-------------POSTING PLAYER INFO --------------");
		Debug.Log ("Unique Id: " + GameUtils.UniqueIdentifier);
		Debug.Log ("Game Id: " + GameUtils.GameId);
		Debug.Log ("Player Id: " + 1);
		Debug.Log ("Score: " + GameUtils.GetTotalScore());
		Debug.Log ("Current Level: " + GameUtils.CurrentLevel);
		Debug.Log ("Completed: " + GameUtils.GameCompleted);
		
		// Only the unique identifier, the player name and the email are filled in; every other
		// argument is sent as an empty string.
		int retval = webInterface.PostPlayer(GameUtils.UniqueIdentifier.ToString(), GameUtils.PlayerName, 
		                                    string.Empty, string.Empty, GameUtils.PlayerEmail, string.Empty, string.Empty, string.Empty, 
		                                    string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 
		                                    string.Empty, string.Empty, string.Empty);
		
		// The returned value becomes the stored player id that PostScore later sends, so
		// PostPlayer must succeed before a new player's scores are posted.
		GameUtils.PlayerId = retval;

		Debug.Log ("RET VALUE: " + retval);
		
		return retval;
	}

	/// <summary>
	/// Reports hardware and OS details from Unity's SystemInfo, with non-string values converted by
	/// ToString, together with the game's unique identifier; the final field is sent empty, and the
	/// integer result is returned without being stored.
	/// </summary>
	public int PostDevice()
	{
		TORBENIAWebInterface webInterface = new TORBENIAWebInterface();
		// Create and initialize a credential object
		CredentialCache wsCredCache = new CredentialCache();
		
		NetworkCredential nnetCreds = new NetworkCredential ("SERVICE_USER_PLACEHOLDER", StringCipher.Decrypt(crendetialP));
		wsCredCache.Add(new System.Uri(webInterface.Url), "Basic", nnetCreds);
		webInterface.Credentials = wsCredCache;
		
		//call our webservice function
		int retval = webInterface.PostDevice(SystemInfo.deviceModel, SystemInfo.deviceName, SystemInfo.deviceType.ToString(), GameUtils.UniqueIdentifier.ToString(),
		                                     SystemInfo.deviceUniqueIdentifier, SystemInfo.graphicsDeviceID.ToString(), SystemInfo.graphicsDeviceName,
		                                     SystemInfo.graphicsDeviceVendor, SystemInfo.graphicsDeviceVendorID.ToString(), SystemInfo.graphicsDeviceVersion, 
		                                     SystemInfo.graphicsMemorySize.ToString(), SystemInfo.graphicsPixelFillrate.ToString(), 
		                                     SystemInfo.graphicsShaderLevel.ToString(), SystemInfo.npotSupport.ToString(), SystemInfo.operatingSystem, 
		                                     SystemInfo.processorCount.ToString(), SystemInfo.processorType, SystemInfo.supportedRenderTargetCount.ToString(),
		                                     SystemInfo.supports3DTextures.ToString(), SystemInfo.supportsAccelerometer.ToString(), SystemInfo.supportsComputeShaders.ToString(),
		                                     SystemInfo.supportsGyroscope.ToString(), SystemInfo.supportsImageEffects.ToString(), SystemInfo.supportsInstancing.ToString(),
		                                     SystemInfo.supportsLocationService.ToString(), SystemInfo.supportsRenderTextures.ToString(), SystemInfo.supportsRenderToCubemap.ToString(), 
		                                     SystemInfo.supportsShadows.ToString(), SystemInfo.supportsSparseTextures.ToString(), SystemInfo.supportsStencil.ToString(),
		                                     SystemInfo.supportsVibration.ToString(), SystemInfo.systemMemorySize.ToString(), string.Empty);

		return retval;
	}
}
