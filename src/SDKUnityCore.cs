/*
 * Static bridge to the native payment SDK class. init, pay and exitSDK post a call with the
 * current activity and a JSON string to the Android UI thread, while getProductList calls the
 * class synchronously and parses the returned JSON array into Product objects. The activity is
 * captured once in the static constructor and reused by every call. Off Android the calls do
 * nothing, and getProductList returns null.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class SDKUnityCore : MonoBehaviour
{
	public static AndroidJavaObject mContext;
	
	private static AndroidJavaRunnable ex;

	/// <summary>
	/// Runs once before the class is first used, so mContext stays the activity that was current at
	/// that moment.
	/// </summary>
	static SDKUnityCore ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
			{
				mContext = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			}
		}
	}

	public static void init (string json)
	{

		if (Application.platform == RuntimePlatform.Android) {

			// The native call is posted to the UI thread, so init returns before the SDK has
			// started; completion arrives through the callback listener.
			mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			
				using (AndroidJavaClass sdkAdaptor = new AndroidJavaClass ("com.ninegame.payment.sdk.SDKUnityCore")) {
					sdkAdaptor.CallStatic ("initSDK", mContext, json);
				}
			
			}));

		}
		
			
	}

	public static void pay (string json)
	{


		if (Application.platform == RuntimePlatform.Android) {

			mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			
				using (AndroidJavaClass sdkAdaptor = new AndroidJavaClass ("com.ninegame.payment.sdk.SDKUnityCore")) {
					// Arguments are passed as an explicit array for the Java static method that
					// takes a context and a JSON string.
					object[] parmas = new object[2] { mContext, json };
				
					sdkAdaptor.CallStatic ("pay", parmas);
				}
			
			}));

		}
	}

	public static List<Product> getProductList ()
	{

		List<Product> result = new List<Product> ();

		if (Application.platform != RuntimePlatform.Android) {

			return null;

		}

		string productlist = string.Empty;

		using (AndroidJavaClass sdkAdaptor = new AndroidJavaClass ("com.ninegame.payment.sdk.SDKUnityCore")) {

			productlist = sdkAdaptor.CallStatic<string> ("getProductList");
		}

		// An empty reply yields an empty list rather than null.
		if (productlist == null || string.Empty == productlist) {
			return result;
		}

		List<System.Object> list = Json.Deserialize (productlist) as List<System.Object>;
		
		foreach (System.Object obj in list) {

			Dictionary<string, System.Object> map = obj as Dictionary<string, System.Object>;

			Product p = new Product ();
			// The productId, productName and productCurrentId keys are read without a check, so
			// each entry must contain them. Type, price, rate and extInfo are optional and stay
			// unset when missing.
			p.id = map [Product.productId].ToString ();
			if (map.ContainsKey (Product.productType)) {
				p.type = map [Product.productType].ToString ();
			}
			if (map.ContainsKey (Product.productPrice)) {
				p.price = map [Product.productPrice].ToString ();
			}
			if (map.ContainsKey (Product.productRate)) {
				p.rate = map [Product.productRate].ToString ();
			}
			p.name = map [Product.productName].ToString ();
			p.currencyId = map [Product.productCurrentId].ToString ();
			if (map.ContainsKey (Product.productExtInfo)) {
				p.extInfo = map [Product.productExtInfo].ToString ();
			}
			result.Add (p);
	
		}

		return result;


	}



	public static void exitSDK ()
	{
			
			
		if (Application.platform == RuntimePlatform.Android) {

			mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			
				using (AndroidJavaClass sdkAdaptor = new AndroidJavaClass ("com.ninegame.payment.sdk.SDKUnityCore")) {
					sdkAdaptor.CallStatic ("exitSDK", mContext);
			
				}
			
			}));

		}
	}

	// Use this for initialization
	void Start ()
	{
			
	}

	// Update is called once per frame
	void Update ()
	{
			
	}
}
