/*
 * Bridges the game to a native ad and payment plugin. Each public entry point checks the runtime
 * platform and takes one of three paths: on iOS it calls a function imported from the app binary,
 * on Android it calls a Java method on the current activity through JNI, and on any other platform
 * it runs a local fallback. Ad and banner results come back to JalvabexAdCallback and payment
 * results to JalvabexPayCallback. On a "1" result these update PlayerPrefs counters, send
 * analytics events and run follow-up UI. The callback stored by ShowAdWithCallback is shared state
 * that the next successful ad result consumes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//编译期定义sdk中所需方法
public class JalvabexAdScript : MonoBehaviour {
	//设置debuge模式
	[DllImport("__Internal")]
	static extern void setDebugModel(bool debug);

	//初始化sina广告sdk
	[DllImport("__Internal")]
	static extern void jalvabexADInit(string appid,string appkey,string adTrackingAppId,string adTrackingChannelId);
	
	/// <summary>
	/// The gameObject and method arguments name the Unity object and method that should receive the
	/// result string, and the last argument carries the ad key.
	/// </summary>
	[DllImport("__Internal")]
	static extern void showAd(string gameObject,string method,string data,string scene);

	[DllImport("__Internal")]
	static extern void showVideoPlayer();

	[DllImport("__Internal")]
	static extern void closeVideoPlayer();

	[DllImport("__Internal")]
	static extern void paymentWithParams(string gameobject, string method, string appid, string pid, string amount);
	//设置播放类型
	[DllImport("__Internal")]
	static extern void setBannerNormalConfig(string scene,float x,float y,float width,float height,int interval);

	//关闭banner
	[DllImport("__Internal")]
	static extern void closeBanner(string scene);

	//检测用户是否购买付费
	[DllImport("__Internal")]
	static extern bool IsClearedAd();

	//广告播放次数统计初始化
	private static int AdCount = 0;
	public static string ads_key_1001 = "YOUR_AD_KEY_1001_IOS";
	public static string ads_key_1002 = "YOUR_AD_KEY_1002_IOS";
	public static string ads_key_1003 = "YOUR_AD_KEY_1003_IOS";
	public static string ads_key_1004 = "YOUR_AD_KEY_1004_IOS";
	public static string ads_key_1005 = "YOUR_AD_KEY_1005_IOS";
	public static string ads_key_1006 = "YOUR_AD_KEY_1006_IOS";
	public static string ads_key_1007 = "YOUR_AD_KEY_1007_IOS";
	public static string ads_key_1008 = "YOUR_AD_KEY_1008_IOS";
	public static string ads_key_1009 = "YOUR_AD_KEY_1009_IOS";
	public static string ads_key_1010 = "YOUR_AD_KEY_1010_IOS";
	public static string ads_key_1011 = "YOUR_AD_KEY_1011_IOS";
	public static string ads_key_1012 = "YOUR_AD_KEY_1012_IOS";
	public static string ads_key_1013 = "YOUR_AD_KEY_1013_IOS";
	public static string ads_key_1014 = "YOUR_AD_KEY_1014_IOS";

	public static string ads_key_1001_Android = "YOUR_AD_KEY_1001_ANDROID";
	public static string ads_key_1002_Android = "YOUR_AD_KEY_1002_ANDROID";
	public static string ads_key_1003_Android = "YOUR_AD_KEY_1003_ANDROID";
	public static string ads_key_1004_Android = "YOUR_AD_KEY_1004_ANDROID";
	public static string ads_key_1005_Android = "YOUR_AD_KEY_1005_ANDROID";
	public static string ads_key_1006_Android = "YOUR_AD_KEY_1006_ANDROID";
	public static string ads_key_1007_Android = "YOUR_AD_KEY_1007_ANDROID";
	public static string ads_key_1008_Android = "YOUR_AD_KEY_1008_ANDROID";
	public static string ads_key_1009_Android = "YOUR_AD_KEY_1009_ANDROID";
	public static string ads_key_1010_Android = "YOUR_AD_KEY_1010_ANDROID";
	public static string ads_key_1011_Android = "YOUR_AD_KEY_1011_ANDROID";
	public static string ads_key_1012_Android = "YOUR_AD_KEY_1012_ANDROID";
	public static string ads_key_1013_Android = "YOUR_AD_KEY_1013_ANDROID";
	public static string ads_key_1014_Android = "YOUR_AD_KEY_1014_ANDROID";

	/// <summary>
	/// Holds only the latest callback. It is cleared when a successful result runs it, so a later
	/// result from ShowAd or the banner methods does not run it again.
	/// </summary>
	private Action callbackAction;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// 显示默认广告
	/// </summary>
	public void ShowAd(){
		ShowAdWithParams(this.gameObject.name, "JalvabexAdCallback", "1", "YOUR_REWARD_AD_KEY");
	}
	/// <summary>
	/// Sina机添加广告回调处理方法,每个广告回调只允许存在一个回调方法
	/// </summary>
	/// <param name="result">广告播放结果</param>
	public void JalvabexAdCallback(string result){
		print("unity-->这里是广告播放结果--->"+result);
		// Only the exact string "1" counts as success. Any other result leaves the counters, the
		// analytics and the pending callback untouched, so that callback can still run on a later
		// success. The result must not be null.
		if(result.Equals("1")){
			AdCountAdd();
			GameUtils.Instance().showGetNewPopWindow(GameUtils.TYPE_COUNT_ADS,0);
			if(callbackAction!=null){
				// The field is cleared before the callback is invoked. A callback that itself
				// calls ShowAdWithCallback therefore keeps its newly stored action; clearing
				// afterwards would erase it. With the editor fallback this re-entry happens
				// synchronously.
				Action callback = callbackAction;
				callbackAction = null;
				callback();
			}
			Dictionary<string,object> parameters = new  Dictionary<string,object>();
			parameters.Add("DEVICE_ID",TalkingDataGA.GetDeviceId());
			TalkingDataGA.OnEvent("GAME_ADS_SUCCESS",parameters);
		}
	}
	/// <summary>
	/// 显示广告，调用该方法，可获取到点击广告的结果，并且可以设置点击广告播放完毕后的回调
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void ShowAdWithCallback(Action callback){
		// This overwrites any callback still pending, so only the most recent request's action
		// runs. Outside iOS and Android, ShowAdWithParams answers "1" synchronously, so the
		// callback runs before this method returns.
		callbackAction = callback;
		ShowAdWithParams(this.gameObject.name, "JalvabexAdCallback", "1", "YOUR_REWARD_AD_KEY");
	}
	/// <summary>
	/// 显示广告，调用该方法，可获取到点击广告的结果，并且可以设置点击广告播放完毕后的回调
	/// </summary>
	/// <param name="callback">Callback.</param>
	public void ShowAdWithCallback(Action callback,string adskey){
		callbackAction = callback;
		ShowAdWithParams(this.gameObject.name, "JalvabexAdCallback", "1", adskey);
	}
	/// <summary>
	/// 显示广告
	/// </summary>
	/// <param name="gameObject">gameObject</param>
	/// <param name="method">method</param>
	public void ShowAdWithParams(string gameObject,string method,string data,string adkey){
		// ShowAd, ShowAdWithCallback and both banner methods share this dispatch. iOS uses the
		// imported showAd. Android looks up UnityPlayer.currentActivity and invokes its showAd
		// Java method with the same four strings. Any other platform, such as the editor, skips
		// the SDK and reports success straight to JalvabexAdCallback, whatever method was named.
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			showAd(gameObject, method, data, adkey);
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("showAd",gameObject,method,data,adkey);
		}else{
			JalvabexAdCallback("1");
		}
	}
	/// <summary>
	/// 保存每天播放广告的总次数
	/// </summary>
	/// <param name="num">广告播放的总次数</param>
	public void SaveAdCount(int num){
		// Overwrites the stored total under the same "ADCount" key that AdCountAdd and GetAdCount
		// use, so SaveAdCount(0) restarts the count.
		PlayerPrefs.SetInt("ADCount",num);
	}
	/// <summary>
	/// 每天播放广告总次数的累加
	/// </summary>
	public void AdCountAdd(){
		// Reads and then writes "ADCount": a stored 3 becomes 4. When nothing is stored GetAdCount
		// yields 0, so the first success stores 1.
		PlayerPrefs.SetInt("ADCount",GetAdCount()+1);
	}
	/// <summary>
	/// 获取每天广告播放的累计次数
	/// </summary>
	/// <returns>广告累计次数</returns>
	public static int GetAdCount(){
		return PlayerPrefs.GetInt("ADCount",0);
	}

	// 广告位置的点击统计
	// 1:开始界面的-广告-按钮   开始界面的广告条
	// 2:开始界面的-指南-按钮   盒子锁定界面的顶部banner
	// 3:游戏界面的-皮肤-按钮   
	// 4:游戏界面的-密码-按钮   获取密码-解码-提示
	// 5:游戏界面的-提示-按钮   界面下面建议安装的banner
	// 6:游戏界面的-解码-按钮
	// 7:皮肤界面的-热门皮肤-按钮





	/// <summary>
	/// 每天播放广告位置的统计
	/// </summary>
	/// <param name="position">1~7：代表上面的广告点击位置，各位置点击的统计信息</param>
	public void AdActiveCountAdd(int position){
		// The position number itself is the PlayerPrefs key. For example, position 7 reads and
		// writes key "7", the key ShowDialogScript checks to change the hot-skin button after five
		// clicks.
		PlayerPrefs.SetInt(position.ToString(),GetActiveAdCount(position.ToString())+1);
	}
	/// <summary>
	/// 获取某个广告位置的累计点击次数
	/// </summary>
	/// <returns>广告累计次数</returns>
	public static int GetActiveAdCount(string key){
		return PlayerPrefs.GetInt(key,0);
	}

	public void DoPay(){
		print("unity-->开始支付--->");
		DoPayWithParams(this.gameObject.name,"JalvabexPayCallback","jalvabex.bye_002","18");
	}

	public void DoPayWithParams(string gameobject, string method, string sku, string amount){
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			// On iOS the sku and amount arguments are not forwarded and fixed app, product and
			// amount values are sent instead. The gameobject and method arguments still name the
			// receiver of the result.
			paymentWithParams(gameobject, method, "YOUR_APPLE_APP_ID", "SINAbye001", "18");
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("doPayWithParams",gameobject,method,sku,amount);
		}else{
			// Outside iOS and Android the purchase is reported as succeeded at once, which also
			// runs the non-iOS branch of JalvabexPayCallback.
			JalvabexPayCallback("1");
		}
	}

	//支付回调处理
	public void JalvabexPayCallback(string status){
		print("unity-->这里是支付状态--->"+status);
		// Only "1" is treated as a completed purchase; any other status is printed and otherwise
		// ignored.
		if(status.Equals("1")){
			//统计支付成功的信息
			Dictionary<string,object> parameters = new Dictionary<string,object>();
			parameters.Add("DEVICE_ID",TalkingDataGA.GetDeviceId());
			TalkingDataGA.OnEvent("PAY_NO_ADS",parameters);

			// The order id is the device id, an underscore and the GetTimeStamp value. The charge
			// request and its success are recorded together, since this point is reached only
			// after status "1".
			string orderId = TalkingDataGA.GetDeviceId()+"_"+GetTimeStamp();
			if(Application.platform == RuntimePlatform.IPhonePlayer){
				TDGAVirtualCurrency.OnChargeRequest(orderId,"苹果去广告付费",18,"CNY",18,"ApplePay");
				TDGAVirtualCurrency.OnChargeSuccess(orderId);

				Dictionary<string, string> eventValues = new Dictionary<string, string>();
				eventValues.Add ("af_content_id", TalkingDataGA.GetDeviceId());
				eventValues.Add ("af_content_type", "category_ios");
				eventValues.Add ("af_revenue", "2.99");
				eventValues.Add ("af_currency", "USD");
				AppsFlyer.trackRichEvent ("af_level_achieved", eventValues);
			}else{
				// Reached on Android and on every other non-iOS platform, so editor test purchases
				// are logged with the Google-labelled charge.
				TDGAVirtualCurrency.OnChargeRequest(orderId,"Google去广告付费",18,"CNY",18,"GooglePay");
				TDGAVirtualCurrency.OnChargeSuccess(orderId);

				Dictionary<string, string> eventValues = new Dictionary<string, string>();
				eventValues.Add ("af_content_id", TalkingDataGA.GetDeviceId());
				eventValues.Add ("af_content_type", "category_android");
				eventValues.Add ("af_revenue", "2.99");
				eventValues.Add ("af_currency", "USD");
				AppsFlyer.trackRichEvent ("af_level_achieved", eventValues);
			}
			// The welcome screen's buttons are refreshed only when a Welcom instance is set;
			// otherwise the purchase is recorded without that UI update.
			if(Welcom.instance!=null)
				Welcom.instance.showBtView();
		}
	}

	public static string GetTimeStamp()
	{
		// Returns whole seconds since the Unix epoch as a decimal string. Convert.ToInt64 rounds
		// the fractional seconds to the nearest integer rather than truncating, so 59.6 seconds
		// yields "60".
		return Convert.ToInt64((DateTime.UtcNow-new DateTime(1970,1,1,0,0,0,0)).TotalSeconds).ToString();
	}

	//初始化sinaAdSDK
	public static void InitJalvabexAdSDK(){
		print("unity-->开始初始化sdk--->");
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			// Debug mode is switched off before init so the SDK starts with it already set. On
			// Android only initADSDK is called, and on other platforms nothing runs.
			setDebugModel(false);
			jalvabexADInit("YOUR_APP_ID","YOUR_APP_KEY","YOUR_AD_TRACKING_APP_ID","AppStore");
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("initADSDK");
		}
	}

	//关闭视频广告时调用
	public void RemoveJalvabexAdVideo(){
		// Showing and closing the video has no fallback: on platforms other than iOS and Android
		// both methods do nothing.
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			closeVideoPlayer();
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("removeJalvabexAdVideo");
		}
	}

	//用到播放视频广告时调用
	public void ShowJalvabexAdVideo(){
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			showVideoPlayer();
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("showJalvabexAdVideo");
		}
	}

	//判断用户是否付费
	public static bool IsNoAd(){
		print("判断用户是否付费去广告");
		// Other platforms always return false, so in the editor the purchase never counts as made.
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			return IsClearedAd();
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			bool noAds = jo.Call<bool>("isNoAd");
			print("用户付费结果-->"+noAds);
			return noAds;
		}else{
			return false;
		}
	}

	//设置banner广告位置
	public static void SetBannerConfig(){
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			// Registers both banner slots in screen pixels, each spanning Screen.width with
			// interval 100. The top slot sits at y 0 and is 220 tall. The bottom slot starts 160
			// above the screen height, so a 1334-pixel-high screen puts it at y 1174 with height
			// 160. Android passes the same values to the Java setBannerConfig.
			setBannerNormalConfig("YOUR_BANNER_TOP_KEY_IOS",0,0,Screen.width,220,100);
			setBannerNormalConfig("YOUR_BANNER_BOTTOM_KEY_IOS",0,Screen.height-160,Screen.width,160,100);
			print("初始化广告banner的位置--->YOUR_BANNER_BOTTOM_KEY_IOS");
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("setBannerConfig","YOUR_BANNER_TOP_KEY_ANDROID",0,0,Screen.width,220,100);
			jo.Call("setBannerConfig","YOUR_BANNER_BOTTOM_KEY_ANDROID",0,Screen.height-160,Screen.width,160,100);
		}
	}

	//显示banner顶部广告
	public void showBannerTop(){
		// Both banners are closed first so only one is shown. A "1" result from a banner also goes
		// through JalvabexAdCallback.
		CloseBannerWithAdkey();
		// Unlike ShowAd, nothing is shown after the close on other platforms, so no "1" fallback
		// reaches JalvabexAdCallback.
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			ShowAdWithParams(this.gameObject.name,"JalvabexAdCallback","1","YOUR_BANNER_TOP_KEY_IOS");
		}else if(Application.platform==RuntimePlatform.Android){
			ShowAdWithParams(this.gameObject.name,"JalvabexAdCallback","1","YOUR_BANNER_TOP_KEY_ANDROID");
		}
	}
	//显示banner底部广告
	public void showBannerBottom(){
		CloseBannerWithAdkey();
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			ShowAdWithParams(this.gameObject.name,"JalvabexAdCallback","1","YOUR_BANNER_BOTTOM_KEY_IOS");
		}else if(Application.platform==RuntimePlatform.Android){
			ShowAdWithParams(this.gameObject.name,"JalvabexAdCallback","1","YOUR_BANNER_BOTTOM_KEY_ANDROID");
		}
	}

	//关闭banner广告
	public static void CloseBannerWithAdkey(){
		print("关闭广告banner");
		// Both the top and bottom slots are closed on every call, whichever one is showing.
		if(Application.platform==RuntimePlatform.IPhonePlayer){
			closeBanner("YOUR_BANNER_TOP_KEY_IOS");
			closeBanner("YOUR_BANNER_BOTTOM_KEY_IOS");
		}else if(Application.platform==RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("closeBanner","YOUR_BANNER_TOP_KEY_ANDROID");
			jo.Call("closeBanner","YOUR_BANNER_BOTTOM_KEY_ANDROID");
		}

	}

	public static void setNextShowSkin(int position){
		PlayerPrefs.SetInt("NextShowSkinPosition",position);
	}

	public static int GetNextShowSkin(){
		// Returns -1 when no position has been stored, so callers can tell an unset value from
		// position 0.
		return PlayerPrefs.GetInt("NextShowSkinPosition",-1);
	}



}
