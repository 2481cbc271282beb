/*
 * Persistent singleton that survives scene loads. It holds the in-memory coin total and wraps
 * interstitial and banner ads, store links, screenshot sharing and coin packs. Awake keeps the
 * first instance and destroys later copies, and only the first sets up ads, unless the remove-ads
 * flag is set. ShowAds cycles two networks two-to-one, and a new AdMob interstitial is requested
 * after each show.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class MasterCenter_IOS : MonoBehaviour {

	#region Variable
	/// <summary>
	/// The master.
	/// </summary>
	private static MasterCenter_IOS master;
	private InterstitialAd AdmobInterstitial;
	private BannerView bannerView;
	/// <summary>
	/// In-memory coin balance; callers persist it to TotalCoin themselves.
	/// </summary>
	public int gametotalcoin;
	/// <summary>
	/// Static counter cycling 0, 1, 2 for ShowAds.
	/// </summary>
	private static int iAds;
	/// <summary>
	/// 1 turns off every ad call. It is loaded in Inializate, and a missing key reads as 0, so ads
	/// stay on.
	/// </summary>
	public static int iRemoveAds = 0;

	public static bool Init = false;



	private string admobFullAdsId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string admobBannerID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";


	private string appURL = "https://play.google.com/store/apps/details?id=com.examplestudio.terroristattack";

	/// <summary>
	/// Coins granted per pack index by BuyMoneyPack.
	/// </summary>
	private int[] moneyPack = { 5000, 11000, 25000 };
	#endregion

	#region General
	public static MasterCenter_IOS Instance {
		get {
			return master;
		}
	}

	void Awake() {
		gametotalcoin = PlayerPrefs.GetInt ("TotalCoin", 0);
		// A copy created by reloading a scene destroys itself, so Instance keeps pointing at the
		// first object.
		if (master != null) {
			Destroy (gameObject);
			return;
		} else {
			DontDestroyOnLoad (gameObject);
			master = this;
			Inializate ();
		}
	}
		

	/// <summary>
	/// Sets the Inializate.
	/// </summary>
	private void Inializate() {
		iRemoveAds = PlayerPrefs.GetInt ("ContrerStrikeAds");
		if (iRemoveAds == 1)
			return;
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
		RequestAdmobInterstitial ();
		RequestBanner ();
	}

	private void loadFriends() {
	}

	/// <summary>
	/// Shows the ads.
	/// </summary>
	public void ShowAds() {
		// iAds 0 and 1 show AdMob and 2 shows AppLovin, then the counter returns to 0.
		if (iAds < 2) {
			ShowAdmobAds ();
		} else {
			ShowApplovinAds ();
		}
		iAds= (iAds+1)%3;
	}

	/// <summary>
	/// Shows the Applovin ads.
	/// </summary>
	public void ShowApplovinAds() {
		if (iRemoveAds == 1)
			return;
		AppLovin.ShowInterstitial ();
		RequestAdmobInterstitial ();
	}

	/// <summary>
	/// Shows the Admob ads.
	/// </summary>
	public void ShowAdmobAds() {
		if (iRemoveAds == 1)
			return;
		// Falls back to an AppLovin interstitial when AdMob has nothing loaded, and requests a new
		// AdMob ad either way.
		if (AdmobInterstitial.IsLoaded ()) {
			AdmobInterstitial.Show ();
		} else {
			AppLovin.ShowInterstitial ();
		}
		RequestAdmobInterstitial ();
	}

	/// <summary>
	/// Requests the admob interstitial.
	/// </summary>
	private void RequestAdmobInterstitial() {
		// The interstitial it replaces is destroyed, so its native resources are released.
		if (AdmobInterstitial != null) {
			AdmobInterstitial.Destroy ();
		}
		AdmobInterstitial = new InterstitialAd (admobFullAdsId);
		AdmobInterstitial.LoadAd(createAdmobRequest());
	}

	/// <summary>
	/// Creates the admob request.
	/// </summary>
	private AdRequest createAdmobRequest() {
		return new AdRequest.Builder ()
			.AddTestDevice ("SIMULATOR")
			// My test device.
			.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
			// Add a keyword for testing.
			.AddKeyword ("game")
			// Set the user's gender.
			.SetGender (Gender.Male)
			// Set the user's birthday.
			.SetBirthday (new DateTime (1985, 1, 1))
			.TagForChildDirectedTreatment (false)
			.AddExtra ("color_bg", "9B30FF")
			.Build ();
	}

	/// <summary>
	/// Requests the banner.
	/// </summary>
	private void RequestBanner() {
		bannerView = new BannerView(admobBannerID, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}

	public void ShowBanner() {
		if (iRemoveAds == 1)
			return;
		// bannerView stays null when ads were turned off at startup, because RequestBanner never
		// ran.
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void HideBanner() {
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}
		
	public void ShowMoreGames() {
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}


	#endregion

	#region LEADERBOARD & GAMECENTER

	public void Leaderboard_Publish (int score)
	{
	}

	public void Leaderboard_ShowLeaderboard ()
	{
	}

	public void GameCenter ()
	{
	}
	#endregion

	#region SHARE
	/// <summary>
	/// Rates the app.
	/// </summary>
	public void RateApp() {
		Application.OpenURL (appURL);
	}

	/// <summary>
	/// Shares the facebook.
	/// </summary>
	public void ShareFacebook ()
	{
		StartCoroutine(PostFBScreenshot());	
	}

	System.Collections.IEnumerator PostFBScreenshot ()
	{
		// ReadPixels must wait for the end of the frame, after rendering, to capture a complete
		// screen. Apply uploads the pixels before the texture is handed to the share call.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0, width,height), 0, 0);
		tex.Apply();

		SPShareUtility.FacebookShare(appURL, tex);
		Destroy (tex);
	}

	/// <summary>
	/// Shares the twitter.
	/// </summary>
	public void ShareTwitter ()
	{
		StartCoroutine(PostTWScreenshot());	
	}

	System.Collections.IEnumerator PostTWScreenshot ()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0, width,height), 0, 0);
		tex.Apply();

		SPShareUtility.TwitterShare(appURL, tex);
		Destroy (tex);
	}

	/// <summary>
	/// Shares the instagram.
	/// </summary>
	public void ShareInstagram() {
		StartCoroutine(PostInstaScreenshot());
	}

	System.Collections.IEnumerator PostInstaScreenshot ()
	{
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;


		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0, width,height), 0, 0);
		tex.Apply();

		SPInstagram.instance.Share( tex,appURL);
		Destroy (tex);
	}
	#endregion

	public void BuyMoneyPack(int index) {
		// index must be 0 to 2; anything else throws IndexOutOfRangeException before the coins are
		// saved.
		gametotalcoin += moneyPack [index];
		PlayerPrefs.SetInt ("TotalCoin", gametotalcoin);
	}
}
