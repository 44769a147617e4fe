/*
 * Bridges the game to the Android activity for ads and exiting. Start registers ad slots by
 * channel, AdShowRequest_Unity maps a numeric type to an activity method, and the on... methods
 * receive the activity's callbacks. videoState ties a reward request to its payoff: the caller
 * sets it before requesting a rewarded ad, and onAdClick picks the reward from it and resets it.
 * Update also repeats the banner request every minute and handles the back key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SDKManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake; later copies destroy themselves, so one instance persists across
	/// scenes.
	/// </summary>
	private static SDKManager instance;
	AndroidJavaClass ac;//调用Android java的方法。获取安卓原生层 
	/// <summary>
	/// Activity cached by Start and ShowToast; the reward and message callbacks use it, so one of
	/// those must have run on Android first.
	/// </summary>
	AndroidJavaObject ao;
	[HideInInspector]
	public int currentAdsType;
	private float timerBanner;//计时器
	public string channel="OTHER";//渠道
	
	public float backButtonCooldown;      //返回按钮冷却时间
	private float backButtonTimer;        //返回按钮计时器
	private bool backButtonPressed = false;//返回按钮是否按下
	private string[] ads = new string[4];
	private string[] ads2 = new string[4];

	[HideInInspector]
	public string videoState = "0";


	private SDKManager()
	{
	}

	public static SDKManager GetInstance()
	{
		if (instance == null)
		{
			instance = new SDKManager();
		}
		return instance;
	}

	void Awake ()
	{
        gameObject.name = "SDKManager";
		// An instance that already survives from an earlier scene wins, and this copy is removed
		// at once, before it can register ads.
		if( instance ){
			DestroyImmediate(gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
		instance = this; 
	}

	void Start()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// The using block disposes only the class handle; ao was fetched from it separately
			// and stays cached.
			using (ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
				if (channel == "OPPO")
                {
					Debug.Log("OPPO初始化广告ID");
					// Channels other than the two checked here register no ads. The integers 11111
					// and 22222 reappear as show IDs, and 22222 is what the reward callbacks
					// match.
					InitializeAds("UInitInterstitialAd", ao, "54154", "4148", 11111, 10000);
					InitializeAds("UInitInterstitialAd", ao, "54149", "4147", 10000, 10000);
					InitializeAds("UInitReward", ao, "54156", "4149", 22222, 10000);
				}
				else if (channel == "TOUTIAO")
				{
                    InitializeAds("UInitBanner", ao, "4964", "4964", 1, 2);
                    InitializeAds("UInitFullScreenVideo", ao, "4966", "4966", 11111, 2);
					InitializeAds("UInitInterstitialAd", ao, "4965", "4965", 10000, 2);
					InitializeAds("UInitReward", ao, "4967", "4967", 22222, 2);
					StartCoroutine(ShowBanner());
				}
			}
		}
	}

	IEnumerator ShowBanner()
	{
		Debug.Log("走到了延迟");
		// Delay before the first banner request on the channel that registers a banner slot.
		yield return new WaitForSeconds(5.0f);
		Debug.Log("走到了延迟成功开始展示把");
		AdShowRequest_Unity(1, 11);
	}

	void Update()
	{
		// Every 60 seconds of frame time, a type 1 banner request is sent, whatever the channel.
		timerBanner += Time.deltaTime;
		if (timerBanner > 60)
		{
			AdShowRequest_Unity(1, 1);
			timerBanner = 0;
		}

        if (Input.GetKeyDown(KeyCode.Escape))
        {
			if (channel == "OPPO")
			{
				Debug.Log("OPPO退出");
				Quit_Unity();
			}
			else if (channel == "VIVO")
			{
				Debug.Log("VIVO退出");
				Quit_Unity();
			}
			else
			{
				// On other channels, exit needs two presses within backButtonCooldown seconds; the
				// first press only shows a hint toast and starts the timer.
				if (backButtonPressed)
				{
					Debug.Log("OTHER第二次点击退出");
					Application.Quit();
				}
				else
				{
					Debug.Log("OTHER第一次点击退出");
					backButtonPressed = true;
					backButtonTimer = 0;
					if (Application.platform == RuntimePlatform.Android)
					{
						AndroidJavaClass makeToast = new AndroidJavaClass("android.widget.Toast");
						ao.Call("runOnUiThread", new AndroidJavaRunnable(() =>
						{
							makeToast.CallStatic<AndroidJavaObject>("makeText", ao, "再按一次退出", makeToast.GetStatic<int>("LENGTH_SHORT")).Call("show");
						}));
					}
				}
			}
		}

        // Counts the window after a first press and forgets the press once it reaches the
        // cooldown. Clamping the timer stops this block until the next first press resets it to 0.
        if (backButtonTimer < backButtonCooldown)
        {
			backButtonTimer += Time.deltaTime;
			if (backButtonTimer >= backButtonCooldown)
            {
				backButtonTimer = backButtonCooldown;
				backButtonPressed = false;
            }
        }
    }

	//初始化广告
	private void InitializeAds(string Method, AndroidJavaObject ao, string adId, string openId, int gravity, int limit)
	{
		// The activity gets itself as the first argument, followed by the slot settings.
		ao.Call(Method, ao, adId, openId, gravity, limit);
	}

	private void InitializeAds2(string Method, AndroidJavaObject ao, string[] adId, string openId, int gravity, int limit)
	{
		ao.Call(Method, ao, adId, openId, gravity, limit);
	}

	//Unity端发起广告请求接口
	//unity发起显示广告请求  mode_type 1 横幅 2 关闭横幅  3 插屏 4 1对多插屏 5 激励 6原生插屏 7 全屏视频 8 开屏 9互推
	public void AdShowRequest_Unity(ushort Type, int ID)
	{
		Debug.Log("ShowType======>>>>>>" + Type);
		// A fresh activity reference is fetched for each call; off Android, or for types outside 1
		// to 9, nothing happens. ID is passed only for types 3 to 7.
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
				if (ao != null)
				{
					if (Type == 1)
					{
						if (channel == "OPPO")
						{
							ao.Call("UShowNativeBanner");
						}
						else
						{
							ao.Call("UShowBanner");
						}
					}
					else if (Type == 2)
					{
						ao.Call("UCloseBanner");
					}
					else if (Type == 3)
					{
						ao.Call("UShowInterstitialAd", ID);
					}
					else if (Type == 4)
					{
						ao.Call("UShowInterstitialAd2", ID);
					}
					else if (Type == 5)
					{
						Debug.Log("执行激励视频：" + ID);
						ao.Call("UShowReward", ID);
					}
					else if (Type == 6)
					{
						if (channel == "OPPO")
                        {
							Debug.Log("oppo执行原生插屏 4个对一个openid：" + ID);
							ao.Call("UShowMultipleNativeInterstitialAd", ID);
						}
						else
						{
							Debug.Log("VIVO执行原生插屏openid：" + ID);
							ao.Call("UShowNativeInterstitialAd", ID);
						}
					}
					else if (Type == 7)
					{
						ao.Call("UShowFullScreenVideo", ID);
					}
					else if (Type == 8)
					{
						Debug.Log("显示开屏");
						ao.Call("UShowSplashAd");
					}
					else if (Type == 9)
					{
						Debug.Log("互推");
						ao.Call("UPopularize");
					}
				}
			}
		}
	}

	//退出游戏进度条接口
	public void Quit_Unity()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
				if (ao != null)
				{
					// For the channel checked here, a true result from UBackPressed returns early,
					// and UQuitGame is not called.
					if(channel == "VIVO" && ao.Call<bool>("UBackPressed", ao))  //VIVO退出弹窗
                    {
						return;
					}
					ao.Call("UQuitGame", ao);           //OPPO退出弹窗
				}
			}
		}
	}

	//回调广告已就绪
	public void onAdReady(object obj)
	{
		Debug.Log("这里是测试代码onAdReady" + (string)obj);
	}

	//回调广告关闭
	public void onAdClose(object obj)
	{
		Debug.Log("这里是测试代码onAdClose");
		// Clears any pending reward, so a click callback that arrives after this grants nothing.
		videoState = "0";
	}

	//回调广告展示
	public void onAdShow(object obj)
	{
		Debug.Log("这里是测试代码onAdShow" + (string)obj);
	}

	//回调广告失败
	public void onAdFailed(object obj)
	{
		Debug.Log("这里是测试代码onAdFailed" + (string)obj);
	}

	//回调广告点击
	public void onAdClick(object obj)
	{
		Debug.Log("Write rewards for motivational videos here");
		// Only ID "22222" with a pending state pays out; the state is reset first, so a repeated
		// callback cannot grant the same reward twice.
		if ((string)obj == "22222" && videoState == "1")
		{
			videoState = "0";
			AndroidJavaClass makeToast = new AndroidJavaClass("android.widget.Toast");
			ao.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				makeToast.CallStatic<AndroidJavaObject>("makeText", ao, "获得奖励", makeToast.GetStatic<int>("LENGTH_SHORT")).Call("show");
			}));
			UIManager.instance.OnFreeModeButtonClickHandle();
		}
		else if ((string)obj == "22222" && videoState == "2")
		{
			videoState = "0";
			AndroidJavaClass makeToast = new AndroidJavaClass("android.widget.Toast");
			ao.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				makeToast.CallStatic<AndroidJavaObject>("makeText", ao, "获得奖励", makeToast.GetStatic<int>("LENGTH_SHORT")).Call("show");
			}));
			AddStrength.GetInstance().OnVideoButtonClickHandle();
		}
	}

    //回调点击激励视频Toast
    public void onShowMsg(object obj)
    {
        // Expects two parts joined by an underscore, e.g. "22222_1", which shows the hint toast;
        // other values only log.
        string[] pid = ((string)obj).Split('_');
        Debug.Log("onShowMsg为：" + pid[0] + " " + pid[1]);
        if (pid[0] == "22222" && pid[1] == "1")
        {
            AndroidJavaClass makeToast = new AndroidJavaClass("android.widget.Toast");
            ao.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                makeToast.CallStatic<AndroidJavaObject>("makeText", ao, "看完视频才可以获得奖励哦", makeToast.GetStatic<int>("LENGTH_SHORT")).Call("show");
            }));
        }
    }

    //Unity调用android弹出Toast
    public void ShowToast(string msg)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// Refreshes the cached class and activity, which also lets the later callbacks use ao.
			ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass makeToast = new AndroidJavaClass("android.widget.Toast");
			ao.Call("runOnUiThread", new AndroidJavaRunnable(() =>
			{
				makeToast.CallStatic<AndroidJavaObject>("makeText", ao, msg, makeToast.GetStatic<int>("LENGTH_SHORT")).Call("show");
			}));
		}
	}
}
