/*
 * Receives JSON results from the native payment SDK and turns them into the static InitSuccess and
 * OnPaySuccess events that CytarenSdk subscribes to. A success message carries a numeric type that
 * chooses between init and pay. A pay message nests a second JSON string whose product id is
 * forwarded. Errors are only logged and shown as a toast.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using System;

public class SDKUnityCallbackListener : MonoBehaviour
{

	#region This is Android SDK Support
	public static event Action InitSuccess;

	public static event Action<string> OnPaySuccess;

	// Use this for initialization
	void Start ()
	{
			
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void onSuccessful (string jsonString)
	{

		Debug.Log ("Calling from android onSuccessful callback result:" + jsonString);

		Dictionary<string, System.Object> jsonDic = Json.Deserialize (jsonString) as Dictionary<string, System.Object>;

		if (jsonDic.ContainsKey (Response.TYPE)) {
			// MiniJSON returns integers as long, hence the long cast.
			long type = (long)(jsonDic [Response.TYPE]);
			if (type == Response.LISTENER_TYPE_INIT) {
				showToast ("Init Success!");
				InitSuccess ();
			
			}
			if (type == Response.LISTENER_TYPE_PAY) {
				showToast ("Pay Success!");
				if (jsonDic.ContainsKey (Response.DATA)) {
					// The data field is itself a JSON string, so it is deserialized a second time.
					string dataString = (string)(jsonDic [Response.DATA]);

					Dictionary<string, System.Object> jsonDataDic = Json.Deserialize (dataString) as Dictionary<string, System.Object>;

					string proName = (string)(jsonDataDic [PayResponse.PRO_NAME]);
					string id = (string)(jsonDataDic [PayResponse.PRO_ID]);

					OnPaySuccess (id);
				}
			
			}
		}
	}

	void onErrorResponse (string jsonString)
	{
		Debug.Log ("Calling from android onErrorResponse callback result:" + jsonString);

		showToast (jsonString);
	}

	/// <summary>
	/// Posts a long toast to the Android UI thread in the same way as CytarenSdk.showToast.
	/// </summary>
	public void showToast (string msg)
	{

		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject mContext = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {

			using (AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
			{
				AndroidJavaObject javaObject = Toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1);
				
				javaObject.Call("show");
				
			}
		}));


	}
	#endregion
}
