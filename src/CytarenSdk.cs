/*
 * Persistent singleton that connects the game to an Android payment SDK and to Google Mobile Ads
 * interstitial, banner and rewarded-video ads. Start calls OnInit, which runs InitPay, InitVideoAd
 * and InitAd once per process, guarded by the static IsAdInitDone flag. Purchases go out through
 * PayFor as a JSON string to SDKUnityCore.pay. Confirmations come back through
 * SDKUnityCallbackListener into OnPaySuccess, which raises the static PaySuccess event. Rewarded
 * videos run through ShowVideoAd, which stores the caller's callback for OnRewardedVideoComplete,
 * and a one-hour watch cooldown is kept in PlayerPrefs across sessions.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;
using System;
using System.Globalization;



using MiniJSON;
using GoogleMobileAds;
using GoogleMobileAds.Android;
using GoogleMobileAds.Api;

public class CytarenSdk : MonoBehaviour
{
	public const int POS_TOP = 0;
	public const int POS_BTOM = 1;
	
	public const int TYPE_BIG = 0;
	public const int TYPE_SMALL = 1;

	private const int AD_DURATION = 120;
	
	public GameObject moregameObj;

	#region 友盟配置
	public string uMengKey;
	#endregion
	
	// UC推送
	public string UCAppId;
	public string UCAppName;
	
	#region  valviRel配置
	public string valvirelAppId = string.Empty;
	public string valvirelAppKey = string.Empty;
	public string curGamePackage = string.Empty;
	#endregion

	#region  计费点
	/// <summary>
	/// Product ids accepted by IsproIdLegal; an id counts as legal only if it appears in this list.
	/// </summary>
	public List<string> iapItemIntegrateId;
	public List<string> valvirelIapItemOriginId;
	#endregion
	
	#region 	原计费点
	/// <summary>
	/// Index-ordered product ids. PayFor(int), GetItemIdx and GetIteamName all translate between a
	/// position in this list and the id sent to the payment SDK.
	/// </summary>
	public List<string> iapItemOriginId;	
	#endregion
	
	#region 是否初始化成功
	/// <summary>
	/// Set by InitPaySucess once the payment SDK reports a successful init; it is static, so it
	/// survives scene changes.
	/// </summary>
	public static bool IsInitSuc = false;
	/// <summary>
	/// Static guard that makes OnInit run the payment and ad setup once per process, even if
	/// another instance starts later.
	/// </summary>
	public static bool IsAdInitDone = false;

	#endregion
	
	#region android 显示
	private GameObject curMoreGameObj = null;
	/// <summary>
	/// Guards DeleteOrderId, OnQuit, ToastTextTest and GetProductInfo; each of them skips its
	/// native call while this is null.
	/// </summary>
	private AndroidJavaObject currentActivity=null;
	private AndroidJavaClass jc=null;
	private AndroidJavaObject mActivity;
	private bool isFirst;
	
	#endregion
	
	private static int curCoin = 0;
	private static int pause_index;
	private static int resume_index;
	
	private string _log = null;

	
	#region  AdMob相关

	private string adUnitId = "ca-app-pub-0000000000000000/0000000000";
	private string adBannerId = "ca-app-pub-0000000000000000/0000000001" ;
	private static bool homeAd = false;
	private static bool handAd = false;

	/// <summary>
	/// The ad clients are static, so the static video methods and the instance methods share one
	/// interstitial, one banner and one rewarded-video object.
	/// </summary>
	private static InterstitialClient interstitialAd;
	private static BannerClient bannerAd;
	private static RewardBasedVideoAdClient videoAd;

	private static BannerView bannerView;

	private string unityVideoId = "UNITY_ADS_GAME_ID";
	private static string admobVideoId = "ca-app-pub-0000000000000000/0000000002";
	/// <summary>
	/// Callback stored by ShowVideoAd and invoked by OnRewardedVideoComplete when the rewarded
	/// video grants its reward. Each successful show replaces it.
	/// </summary>
	private static System.Action admobVideoComplete;
	private static System.Action _handleFinished;
	private static System.Action _handleSkipped;
	private static System.Action _handleFailed;
	private static System.Action _onContinue;
	private static string lastWatchVideoTime = string.Empty;

	/// <summary>
	/// PlayerPrefs key that holds the next allowed watch time as an invariant-culture date string.
	/// </summary>
	private static string watchVideoTimeTag = "watchVideoTime";

	private static System.DateTime lastWatchDateTime;
	/// <summary>
	/// Moment after which IsCoolingDownOver reports true. InitVideoAd loads it and SetLastWatchTime
	/// pushes it forward.
	/// </summary>
	private static System.DateTime nextWatchDateTime;
	/// <summary>
	/// Cooldown in seconds between rewarded videos; 3600 s puts the next allowed watch one hour
	/// after SetLastWatchTime.
	/// </summary>
	private static float collingDownTime = 3600.0f;
	private static string debug_test = string.Empty;

	public static event Action VideoComplete;
	/// <summary>
	/// Raised with the purchased product id by OnPaySuccess and PaySuccessValviRel, so game code
	/// subscribes here to grant items.
	/// </summary>
	public static event Action<string> PaySuccess;

	#endregion
	
	public string logInfo
	{
		get{return _log;}
	}
	private float curTime=0.0f;
	
	private static CytarenSdk _instance;

	#region 添加更多游戏 退出游戏
	
	private void InitMoreGame ()
	{
		
	}

	public void OpenMoreGame ()
	{
		
	}
	
	public void CloseMoreGame ()
	{
		
	}
	
	public void OpenQuitGame ()
	{
	}
	
	public void CloseQuitGame ()
	{
	}

	#endregion

	public void OnInit ()
	{

		// The flag is set before the setup calls, so a repeated Start or a second instance's
		// OnInit skips payment and ad setup and only reaches InitMoreGame.
		if (!IsAdInitDone) {
			IsAdInitDone = true;
			InitPay ();
			InitVideoAd ();
			InitAd ();
		}

		InitMoreGame();

	
	}


	#region Test Video fix

	public void InitVideoAd ()
	{
		// With no saved value the default is the current time, so the cooldown counts as already
		// over on first run. Using the invariant culture on both ToString and Parse keeps the
		// stored string readable under any device locale.
		nextWatchDateTime = DateTime.Parse (PlayerPrefs.GetString (watchVideoTimeTag, DateTime.Now.ToString (CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
		CreateVideoAd ();
	}

	public void TestVideoSuc ()
	{
	}

	#endregion

	#region AdMob 测试
	

	/// <summary>
	/// Fires when the interstitial is dismissed; loading the next one here keeps an ad ready for
	/// the following ShowInterstitial.
	/// </summary>
	private void OnAdClosed (object sender, EventArgs e)
	{
		
		LoadInterstitialAd ();
		
	}
	
	private static void OnRewardedVideoComplete (object sender, Reward _reward)
	{
		if (admobVideoComplete != null)
			admobVideoComplete ();
	}
	
	private static void CreateVideoAd ()
	{
		
		videoAd = (RewardBasedVideoAdClient)GoogleMobileAdsClientFactory.BuildRewardBasedVideoAdClient ();
		
		videoAd.CreateRewardBasedVideoAd ();
		
		// Removing the handler before adding it keeps a single subscription even if CreateVideoAd
		// runs more than once.
		videoAd.OnAdRewarded -= new EventHandler<Reward> (OnRewardedVideoComplete);
		videoAd.OnAdRewarded += new EventHandler<Reward> (OnRewardedVideoComplete);
		
		LoadAdmobVideoAd ();
	}
	
	
	private static void LoadAdmobVideoAd ()
	{
		
		GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
		
		GoogleMobileAds.Api.AdRequest request = builder.Build ();
		
		videoAd.LoadAd (request, admobVideoId);
	}
	
	/// <summary>
	/// If no ad is ready, this requests one instead of showing, so that call shows nothing and a
	/// later call is needed.
	/// </summary>
	private static void PlayAdmobVideoAd ()
	{
		
		if (videoAd.IsLoaded ()) {
			
			videoAd.ShowRewardBasedVideoAd ();
			
		} else {
			
			LoadAdmobVideoAd ();
		}
	}

	#endregion
	
	private void CreateBannerAd ()
	{
		
		// The banner is created at the bottom in smart size and starts loading at once;
		// ShowBannerAd and HideBannerAd only toggle its visibility.
		bannerView = new BannerView (adBannerId, AdSize.SmartBanner, AdPosition.Bottom);
		
		AdRequest request = new AdRequest.Builder ().Build ();
		
		bannerView.LoadAd (request);
	}

	/// <summary>
	/// Requests a fresh banner ad; it does nothing until CreateBannerAd has created the view.
	/// </summary>
	public void LoadBannerAd ()
	{
		AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
		
		AdRequest request = builder.Build ();
		
		if (bannerView != null)
			bannerView.LoadAd (request);
	}
	
	public void HideBannerAd ()
	{
		if (bannerView != null)
			bannerView.Hide ();
	}
	
	public void ShowBannerAd ()
	{
		if (bannerView != null)
			bannerView.Show ();
	}

	private void CreateInterstitialAd ()
	{
		
		interstitialAd = (GoogleMobileAds.Android.InterstitialClient)GoogleMobileAdsClientFactory.BuildInterstitialClient ();
		
		interstitialAd.CreateInterstitialAd (adUnitId);
		
		// Removing before adding keeps OnAdClosed subscribed only once if the interstitial is
		// created again.
		interstitialAd.OnAdClosed -= new EventHandler<EventArgs> (OnAdClosed);
		interstitialAd.OnAdClosed += new EventHandler<EventArgs> (OnAdClosed);
	}
	
	private void LoadInterstitialAd ()
	{
		GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder ();
		
		GoogleMobileAds.Api.AdRequest request = builder.Build ();
		
		interstitialAd.LoadAd (request);
	}
	
	private void ShowAdmobInterstitialAd ()
	{
		
		
		// A show request with nothing loaded becomes a load request, so that call shows no ad.
		if (interstitialAd.IsLoaded ()) {
			
			interstitialAd.ShowInterstitial ();
			
		} else {
			
			
			LoadInterstitialAd ();
			
		}
	}
	
	/// <summary>
	/// Static entry point for rewarded video; the callback runs only when a reward is granted,
	/// through ShowVideoAd.
	/// </summary>
	public static void PlayVideo (System.Action _videoComplete = null)
	{
		ShowVideoAd (_videoComplete);
	}

	private string adTag ()
	{
		string _ad_tag = string.Empty;
		
		if (_ad_tag == null || _ad_tag.Trim ().Length == 0) {
			
			return "default";
		}
		
		return _ad_tag;
	}

	/// <summary>
	/// Finds the scene instance lazily when Awake has not run yet, for example when another object
	/// asks for it in its own Awake.
	/// </summary>
	public static CytarenSdk Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType (typeof(CytarenSdk)) as CytarenSdk;
			
			return _instance;
		}
	}
	
	// Awake会在Start之前执行，适宜存储对象状态
	private void Awake ()
	{
		// Every instance renames its object. The first one to wake becomes the singleton and
		// survives scene loads, and later copies destroy their whole GameObject.
		gameObject.name = "CytarenSdk";
		
		if (_instance != null) {
			
			Destroy (gameObject);
			
		} else {
			
			_instance = this;
			
			
			DontDestroyOnLoad (this);
		}
	}
	
	private void InitPay ()
	{
		Debug.Log ("Start InitSDK!");

		if (Application.platform != RuntimePlatform.Android) {
			return;
		}

		// Creates the callback receiver as its own persistent GameObject named after its class.
		// Its handlers are private and take JSON strings, so they are reached by name through
		// Unity messaging rather than by direct calls.
		GameObject listener = new GameObject ("SDKUnityCallbackListener");
		listener.AddComponent<SDKUnityCallbackListener> ();
		DontDestroyOnLoad (listener);

		// These are static events, so every InitPay call would add another handler; OnInit's
		// once-only guard keeps it to one.
		SDKUnityCallbackListener.InitSuccess += InitPaySucess;
		SDKUnityCallbackListener.OnPaySuccess += OnPaySuccess;

		// Builds a JSON object by string concatenation, e.g.
		// {"app_id":"<UCAppId>","app_name":"<UCAppName>"}, and hands it to the native SDK on the
		// UI thread.
		SDKUnityCore.init ("{\"" + SDKUnityProtocolKeys.APP_ID + "\":\"" + UCAppId + "\",\"" + SDKUnityProtocolKeys.APP_NAME + "\":\"" + UCAppName + "\"}");
	}

	public void InitPaySucess ()
	{
		
		IsInitSuc = true;
	}
	
	public void OnPaySuccess (string _id)
	{
		
		PaySuccess (_id);
	}

	/// <summary>
	/// Expects "productId;orderId", e.g. "gold;A1", which raises PaySuccess with "gold" and then
	/// asks the native side to delete order "A1". Strings with fewer than two parts are ignored.
	/// </summary>
	public void PaySuccessValviRel (string _goods_id)
	{
		
		var ids = _goods_id.Split (';');
		
		if (ids == null || ids.Length<2)
			return;
		
		PaySuccess (ids [0]);
		
		DeleteOrderId (ids [1]);
	}
	
	/// <summary>
	/// Linear search that returns the first index of _itemName in iapItemOriginId, or -1 when it is
	/// absent.
	/// </summary>
	public int GetItemIdx (string _itemName)
	{
		
		for(int i=0;i<iapItemOriginId.Count;i++)
		{
			
			if(_itemName.Equals(iapItemOriginId[i]))
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Out-of-range indexes, including the -1 from GetItemIdx, yield an empty string.
	/// </summary>
	public string GetIteamName (int _idx)
	{
		
		if(_idx<0 || _idx>=iapItemOriginId.Count)
		{
			return string.Empty;
		}
		
		return iapItemOriginId[_idx];	
		
	}
	
	public void DeleteOrderId (string _orderId)
	{
		
		if(currentActivity!=null)
		{
			currentActivity.CallStatic("deleteOrderId",_orderId);
		}
	}
	
	/// <summary>
	/// Invalid indexes are ignored without feedback; valid ones are mapped to an id and passed to
	/// the string overload.
	/// </summary>
	public void PayFor (int _idx)
	{
		
		string id_name = string.Empty;
		
		if(_idx<0 || _idx>=iapItemOriginId.Count)
		{
			return;
		}
		
		id_name = iapItemOriginId[_idx];
		
		PayFor(id_name);
		
	}
	
	/// <summary>
	/// Sends {"app_id":...,"product_id":...} to the payment SDK. The result arrives later through
	/// the listener's pay-success path, not as a return value.
	/// </summary>
	public void PayFor (string _pId)
	{
		SDKUnityCore.pay ("{\"" + SDKUnityProtocolKeys.APP_ID + "\":\"" + UCAppId + "\",\"" + SDKUnityProtocolKeys.PRODUCT_ID + "\":\"" + _pId + "\"}");
	}
	
	public void ReleaseSdk ()
	{
		
		Debug.Log ("OnDestroy!");
	}
	
	/// <summary>
	/// Android only: creates and preloads the interstitial, then creates and loads the banner.
	/// </summary>
	private void InitAd ()
	{
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		
		CreateInterstitialAd ();
		LoadInterstitialAd ();
		CreateBannerAd ();

	}
	
	public void ShowInterstitial ()
	{
		
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		
		ShowAdmobInterstitialAd ();
		

		// Records the request time in seconds since startup, whether or not an ad was actually
		// shown.
		curTime = Time.time;
	}

	public void CloseBanner ()
	{
		HideBannerAd ();
	}
	
	public void OnQuit ()
	{
		
		if(currentActivity!=null)
		{
			currentActivity.CallStatic("OnQuit");
		}
	}
	
	private void VideoSuc ()
	{
		Debug.Log ("Video Suc!!!");
	}
	
	//测试方法
	public void ToastTextTest (string _text)
	{
		
		if(currentActivity!=null)
		{
			currentActivity.CallStatic("ToastText",_text);
		}
	}


	private void OnGUI ()
	{		
		
	}
	
	
	// Use this for initialization
	private void Start ()
	{

		OnInit ();
	
	}
	
	public void TestPaySuc (string _id)
	{
		
		curCoin += 100;
		showToast ("get total coin==="+curCoin);
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
	}

		

	//添加Toast显示
	public static void showToast (string msg)
	{
		
		// Returns off Android because the Java bridge classes exist only there.
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		
		AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject mContext = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// Toasts must be created on the Android UI thread, so the work is posted with
		// runOnUiThread; duration 1 is Toast.LENGTH_LONG.
		mContext.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			
			using (AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast"))
			{
				AndroidJavaObject javaObject = Toast.CallStatic<AndroidJavaObject>("makeText", mContext, msg, 1);
				
				javaObject.Call("show");
				
			}
		}));
	}
		
	
	private bool IsproIdLegal (string _id)
	{
		if (iapItemIntegrateId.Contains (_id)) {
			return true;
		}
		
		return false;
	}

	public string GetProductId(int _idx)
	{
		string _product_id = "id is null";

		return _product_id;
	}



	/// <summary>
	/// Asks the native side for the store price of _product_id. It falls back to _price when no
	/// activity is set, or when the answer is null or shorter than two characters; for example, ""
	/// or "$" yields _price.
	/// </summary>
	public string GetProductInfo (string _product_id, string _price)
	{
		string _product_cost = _price;
		
		if (currentActivity != null) {
			_product_cost = currentActivity.CallStatic<string> ("getSkuInfo", _product_id);
		
			if (_product_cost == null || _product_cost.Equals (string.Empty) || _product_cost == string.Empty ||
				_product_cost.Length < 2) {
				_product_cost = _price;
			
			}
		}
		
		return _product_cost;
	}
	
	public string GetProductIdentifier (string id)
	{
		string _identify = string.Empty;
		
		return id;
	}

	public static bool isShowing {

		get 
		{
			return false;
		}
	}
	
	public static bool isSupported 
	{
		get
		{
			return false;
		}
	}
	
	public static bool isInitialized 
	{
		get
		{
			return false;
		}
	}
	
	public static bool IsReady() {
		
		return IsReady (null);
	}
	
	public static bool IsReady (string zoneID) {
		
		return false;
	}
	
	/// <summary>
	/// Routes a rewarded-video request. When IsReady reports the zone unavailable and the AdMob
	/// video is loaded, the video is shown and handleFinished is stored for the reward callback. If
	/// the video is not loaded, a load is started, a toast asks the player to wait, and
	/// handleFinished is dropped.
	/// </summary>
	public static void ShowVideoAd (System.Action handleFinished) {
		
		
		if (!IsReady ("rewardedVideo")) {
			
			if (admobVideoId == string.Empty) {
				
				showToast ("Sorry,video is not ready ,please wait !");
				
			} else {
				
				if (videoAd.IsLoaded ()) {
					
					PlayAdmobVideoAd ();
					
					admobVideoComplete = handleFinished;
					
				} else {
					
					LoadAdmobVideoAd ();
					
					showToast ("Sorry,video is not ready ,please wait !");
				}
			}
			
			
		} else {
			
			ShowAd ("rewardedVideo", handleFinished);
			
		}
		
	}

	/// <summary>
	/// Starts the cooldown: the next allowed time is now plus collingDownTime, saved so that it
	/// survives restarts.
	/// </summary>
	public static void SetLastWatchTime ()
	{

		nextWatchDateTime = DateTime.Now.AddSeconds (collingDownTime);
		PlayerPrefs.SetString (watchVideoTimeTag, nextWatchDateTime.ToString (CultureInfo.InvariantCulture));
	}
	
	/// <summary>
	/// True only once the current time is strictly past nextWatchDateTime.
	/// </summary>
	public static bool IsCoolingDownOver ()
	{
		if (System.DateTime.Compare (DateTime.Now, nextWatchDateTime) > 0) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Formats the remaining time as mm:ss from the Minutes and Seconds parts only; for example, 59
	/// min 5 s gives "59:05", and hours are not shown.
	/// </summary>
	public static string GetCoolingDownTime ()
	{
		TimeSpan delta = nextWatchDateTime - DateTime.Now;
		
		return string.Format ("{0:D2}:{1:D2}", delta.Minutes, delta.Seconds);
	}

	/// <summary>
	/// Each overload fills its missing arguments with null, and all of them end in the
	/// five-argument version.
	/// </summary>
	public static void ShowAd ()
	{
		ShowAd (null, null, null, null, null);
	}

	public static void ShowAd (string zoneID)
	{
		ShowAd (zoneID, null, null, null, null);
	}

	public static void ShowAd (string zoneID, System.Action handleFinished)
	{
		ShowAd (zoneID, handleFinished, null, null, null);
	}

	public static void ShowAd (string zoneID, System.Action handleFinished, System.Action handleSkipped)
	{
		ShowAd (zoneID, handleFinished, handleSkipped, null, null);
	}

	public static void ShowAd(string zoneID, System.Action handleFinished, System.Action handleSkipped, System.Action handleFailed)
	{
		ShowAd (zoneID, handleFinished, handleSkipped, handleFailed, null);
	}

	public static void ShowAd(string zoneID, System.Action handleFinished, System.Action handleSkipped, System.Action handleFailed, System.Action onContinue)
	{
		
	}
}
