/*
 * Persistent singleton that, on Awake, compares the running Android package name with
 * curGamePackage and quits the application when they differ. An empty curGamePackage also causes a
 * quit, so the field must be set on the component. It also offers a static toast helper for
 * Android.
 */
using UnityEngine;

public class ValvirelSDK : MonoBehaviour
{

	public static ValvirelSDK _instance;

	private AndroidJavaObject mActivity = null;

	public string curGamePackage = string.Empty;
	
	public static ValvirelSDK Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType (typeof(ValvirelSDK)) as ValvirelSDK;
			
			return _instance;
		}
	}
	
	// Awake会在Start之前执行，适宜存储对象状态
	private void Awake ()
	{
		if (_instance != null) {
			
			Destroy (gameObject);
			
		} else {
			
			_instance = this;
			
			DontDestroyOnLoad (this);
			
		}
		// This check also runs in a duplicate instance that is about to be destroyed, because
		// Destroy takes effect only at the end of the frame.
		if (mActivity == null) {
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				mActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					
						string packageName = mActivity.Call<string>("getPackageName");
						if(string.IsNullOrEmpty(curGamePackage)||(!string.IsNullOrEmpty(curGamePackage)&&!packageName.Equals(curGamePackage))){
						Application.Quit();
						}
				}
		}
	}

	public static void showToast (string msg)
	{
		
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject mContext = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// Toasts must be made on the Android UI thread, so the work is posted there with the long
		// duration.
		mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			
			using (AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
			{
				AndroidJavaObject javaObject = Toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1);
				
				javaObject.Call("show");
				
			}
		}));
	}
}
