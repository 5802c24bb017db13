/// <summary>
/// The script is for managing all the levels and sub games eg. move brick, Move hurdle, designed games 
/// and all different order of the levels. 
/// Different UI panels are linked like fail, win, star panel, pause, reward panel and many more. The script
///  handles how many coins we have to get according to the two modes like win or fail at all levels and subgames.
///  It handles the star getting and unlocking the next subgames. The scripts is very important for granting and unlocking star system 
/// with the relative mode and level. It also handles the complete game on how to complete the total game and uses the other scripts like
///  coins, total stars, mode unlock / key in the game provided freely in the game.
///  The total handling of fail, win, demo win and final win achievements for each mode and also handling of global game,
///   means if we completes the specific achievement integer the script not only handles the current mode by also the other mode at the same time.
/// </summary>
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using admob;

/// <summary>
/// Singleton MonoBehaviour that runs one level scene from its outcome to the next scene. A fail
/// opens a respawn offer with a countdown. A win saves progress and stars, then chains star, coin
/// and achievement screens until the player picks home, next or replay. All progress lives in
/// PlayerPrefs keys: Coins, TotalStars, the reached level and star string of each mode, and the
/// achievement counters. Methods read and write those keys directly instead of caching them. Most
/// members are button callbacks or coroutines that hand control on through StartCoroutine and
/// Invoke.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Set in Start, not Awake. Until this object's Start runs, the static field still holds null
	/// or the object left over from an earlier load of the scene, so other scripts should not use
	/// it in their own Awake.
	/// </summary>
	public static LevelManager instance = null;

	[Header("Background Stuff")]
	public Material[] backgroundMat;
	/// <summary>
	/// levelPause switches bgImgCollider off only when it is active and records that in isBgImg.
	/// levelResume then switches it back on only in that case.
	/// </summary>
	public GameObject backgroundPlane, bgImgCollider;
	public int backImgIndex;

	[Header(" UI Panels")]
	public GameObject topPanel;
	/// <summary>
	/// These panels are opened by the fail, win, skip and offer flows. Most are switched on with
	/// SetActive(true) and then have their DOTweenAnimation played or restarted. Each one therefore
	/// needs that component, or the GetComponent call returns null and the following call throws.
	/// </summary>
	public GameObject failPanel, winPanel, demoWinPanel, pausePanel, rateUsPanel,
	failRewardPanel, failVideoPanel, starPanel, customDemoPanel, gamecompletePanel, specialOfferPanel,
	skipLevelPanel;

	[Header("Images")]
	public GameObject winImage;
	public GameObject failRewardImg, failVideoImg, ratePanelImg, skipLevelImg;
	/// <summary>
	/// starAnimation indexes starsImg and starAnim from 0 to stars minus 1. Each array needs at
	/// least three entries, the highest count giveStars can set.
	/// </summary>
	public GameObject[] starsImg;
	public GameObject starBgImg, customDemoImg;
	/// <summary>
	/// demoWinStar and staticWinStar are paired by index: each flying star is first moved onto its
	/// static twin's position. Only indices 0 and 1 of WinCoins are used, and the second coin is
	/// snapped onto the first before it animates.
	/// </summary>
	public GameObject[] demoWinStar, staticWinStar, WinCoins;
	/// <summary>
	/// Radial fill of the respawn countdown. failReward resets it to 0, and each tick of
	/// failVideoAnimation adds 0.2, so five ticks bring it to about 1.
	/// </summary>
	public Image respawnGlowImg;
	/// <summary>
	/// Shown on the fail panel only while the "5turns" pref is not 1. Every path that opens the
	/// fail panel sets it again.
	/// </summary>
	public GameObject get5TurnBtn;

	[Header("Text")]
	public Text failCoins;
	/// <summary>
	/// The win* labels belong to the regular win panel and the demoWin* labels to the demo win
	/// panel. In the count-up coroutines, each earned label counts 1 to 25 and each total label
	/// counts 1 up to the number of stars.
	/// </summary>
	public Text winEarnedCoin, winTotalCoin, demoWinTotalCoin, demoWinEarnedCoin;
	public Text failRewardCoins, failVideoCoins, skipLevelCoins;
	/// <summary>
	/// levelNumber is filled only for modes other than 0 and 1. resetTxt is made visible just
	/// before levelReset reloads the scene. respawnTimerTxt shows the countdown digits 5 down to 0.
	/// </summary>
	public Text levelNumber, respawnTimerTxt, resetTxt;
	/// <summary>
	/// hideTopPanel is switched on for the whole length of each coin and star count-up and switched
	/// off again at its end.
	/// </summary>
	public GameObject pauseBtn,videoWarning,hideTopPanel;
	
	[Header("Star Animation")]
	public GameObject[] starAnim;

	/// <summary>
	/// mode and level are cached from the "Mode" and "Current" prefs in Start. Modes 0 and 1 take
	/// the short win path, with no stars, star panel or level analytics. Modes 2, 3 and 4 keep
	/// saved progress. stars is set by giveStars and read by the star and count-up animations.
	/// </summary>
	int mode, level, stars;
	/// <summary>
	/// True after the player accepts a respawn, paid or by ad. It goes back to false whenever the
	/// fail panel is shown. giveStars reads it to award a single star for a win that needed a
	/// respawn.
	/// </summary>
	bool isVideoOnFail;
	/// <summary>
	/// Static, so it outlives this instance and survives scene loads. That is why every method that
	/// reloads or leaves the scene sets it to false first. levelPause does nothing while it is
	/// true, and failReward and levelWin set it, so pausing is blocked during the fail and win
	/// screens.
	/// </summary>
	public static bool  isPause;

	/// <summary>
	/// Set only when levelPause switched bgImgCollider off, so levelResume never turns on a
	/// collider that was already off before the pause.
	/// </summary>
	bool isBgImg;
	/// <summary>
	/// skipLevel sets it before giveStars runs, which makes that method save 0 stars for the level.
	/// It is not cleared within the scene; a reload creates a new instance where it starts false.
	/// </summary>
	bool isLevelSkiped;

	/// <summary>
	/// rewardBannerID serves both the Admob plugin's init and this scene's bottom BannerView.
	/// interstitialID goes to the plugin, and adCompletedLevel to the separate level-complete
	/// interstitial built in Start.
	/// </summary>
	const string rewardBannerID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	const string interstitialID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
	const string adCompletedLevel = "YOUR_ADMOB_LEVEL_COMPLETE_AD_UNIT_ID";

	InterstitialAd rewardedAd;
	/// <summary>
	/// Level-complete interstitial. Start loads it, and adOnComplete shows it only when IsLoaded is
	/// true and then requests the next one straight away.
	/// </summary>
	InterstitialAd levelAd;
	/// <summary>
	/// One BannerView is active at a time. Start creates it without a request, each panel that
	/// wants it calls LoadAd before Show, and leaving or reloading destroys it. levelResume
	/// destroys it and builds a new one.
	/// </summary>
	BannerView banner;

	Coroutine pauseRoutine;

	/// <summary>
	/// Countdown value shown in respawnTimerTxt. failReward sets it to 5, and each tick lowers it
	/// by one until it reaches 0.
	/// </summary>
	int respawnWait;
	/// <summary>
	/// Always holds the newest link of the self-restarting countdown: each tick starts a fresh
	/// coroutine and stores it here before the old link ends. StopCoroutine on this field therefore
	/// stops whichever link is pending.
	/// </summary>
	Coroutine respawnRoutine;

	/// <summary>
	/// While true, the countdown holds at the start of its next link and checks again every 0.2 s.
	/// failVideoYes sets it for the ad paths and skipLevel sets it for every skip attempt.
	/// failReward and closeSkipLevelWarningPanel clear it.
	/// </summary>
	bool respawnPause;
	/// <summary>
	/// Handle to a pending activateTopPanel, kept so levelResume can cancel it. activateTopPanel
	/// sets it back to null once it has run.
	/// </summary>
	Coroutine pauseTopRoutine;
	/// <summary>
	/// demoWinStart sets this when it sends the player to the ball shop instead of counting up.
	/// backFromShopPanel clears it and runs the deferred count-up.
	/// </summary>
	public bool isShopWin;

	void Start ()
	{
		instance = this;

		// Read once per scene load. Replay, next demo level and new level all refresh these values
		// by reloading the scene, not by assigning them here again.
		mode = PlayerPrefs.GetInt ("Mode");
		level = PlayerPrefs.GetInt ("Current");

		// Modes 0 and 1 have no numbered level to show.
		if (mode != 0 && mode != 1) {
			levelNumber.text = level.ToString ();
		}
		TopMenuManager.isQuitBtn = false;

		// The saved background is applied by setBackground after a short delay, not in this frame.
		StartCoroutine (setBackground());

		//adds Banner,rewarded Video,Interstitial	
		Admob.Instance ().initAdmob (rewardBannerID, interstitialID);

		// failVideoYes falls back on this plugin interstitial when Unity Ads has nothing ready.
		// interstitialHandler loads a new one each time it closes.
		Admob.Instance ().loadInterstitial ();

		//Interstitial for complete level ad
		levelAd = new InterstitialAd (adCompletedLevel);
		// Separate level-complete interstitial built on the GoogleMobileAds API. It is loaded now
		// so adOnComplete can check IsLoaded at the end of a level.
		AdRequest request = new AdRequest.Builder ().Build ();
		levelAd.LoadAd (request);

		// Removes the plugin banner named "MainAd", so it does not appear alongside this scene's
		// own BannerView.
		Admob.Instance ().removeBanner ("MainAd");

		// Created with no request. Nothing appears until a fail, pause or win branch calls LoadAd
		// and Show, and those branches skip Show when the "NoAds" pref is 1.
		banner = new BannerView (rewardBannerID, AdSize.SmartBanner, AdPosition.Bottom);
	}
	/// <summary>
	/// Waits 0.05 s, then reads the "Background" pref into backImgIndex and applies that material
	/// to backgroundPlane. The index is used as read, with no clamping.
	/// </summary>
	IEnumerator setBackground(){
		yield return new WaitForSeconds(0.05f);
		backImgIndex = PlayerPrefs.GetInt ("Background");
		backgroundPlane.GetComponent<Renderer> ().material = backgroundMat[backImgIndex];
	}


	public void changeBackground ()
	{
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		// Steps to the next material and wraps around. With four materials, index 1 becomes 2, and
		// index 3 becomes 4, which equals Length and wraps to 0.
		if (backImgIndex < backgroundMat.Length) {
			backImgIndex++;
		}
		if (backImgIndex == backgroundMat.Length) {
			backImgIndex = 0;
		}
		backgroundPlane.GetComponent<Renderer> ().material = backgroundMat [backImgIndex];
	}

	/// <summary>
	/// called on only single game level fails
	/// </summary>
	public void levelFail ()
	{
		
		// Every single-level fail goes through the respawn offer first; the fail panel only opens
		// after the offer is declined or the countdown runs out.
		failReward ();

	}

	/// <summary>
	/// level fails show reward panel
	/// </summary>
	public void failReward ()
	{
		// Opens the fail flow. It sets the pause flag, shows the video offer with the current coin
		// balance, and starts a five-step countdown. The countdown ends in failVideoNo unless a
		// respawn, a skip or the warning path stops or holds it.
		isPause = true;
		failVideoPanel.SetActive (true);
		failVideoImg.SetActive (true);
		failVideoImg.GetComponent<DOTweenAnimation> ().DORestart (false);
		failVideoCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();

		// respawnPause is cleared here so a hold left over from an earlier ad or skip cannot
		// freeze the new countdown. The fill and text start from 0 and "5".
		respawnWait = 5;
		respawnPause = false;
		respawnGlowImg.fillAmount = 0;
		respawnTimerTxt.text = "5";
		// The first link waits 2 s; every later link waits 1 s.
		respawnRoutine = StartCoroutine (failVideoAnimation(2f));
	}

	/// <summary>
	/// Each link waits out any hold, then waits its timer, then either ticks and starts the next
	/// link or, at 0, ends the fail. Traced from failReward: after 2 s the label shows 5 and the
	/// fill is 0.2; then, one second apart, it shows 4, 3, 2 and 1 as the fill climbs to about 1.
	/// One more second shows 0 and calls failVideoNo, about 7 s in all plus any time held.
	/// </summary>
	IEnumerator failVideoAnimation(float timer){
		// The hold is checked only at the start of a link. A link already inside its timer wait
		// when respawnPause turns true still finishes that wait and ticks once more.
		while(respawnPause){
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(timer);
		if(respawnWait!=0){
			// This guard keeps the fill from passing 1. Five ticks of 0.2 are all a countdown from
			// 5 ever adds.
			if(respawnGlowImg.fillAmount<1){
				respawnGlowImg.fillAmount += 0.2f;
			}
			// The label shows the value before it is decremented, so the digits run 5, 4, 3, 2, 1.
			respawnTimerTxt.text = respawnWait.ToString();
			respawnWait --;
			// The successor starts here and its handle replaces the stored one, so StopCoroutine
			// from any other method reaches the link that is actually waiting.
			respawnRoutine = StartCoroutine (failVideoAnimation(1f));
		}else{
			respawnTimerTxt.text = respawnWait.ToString();
			// No successor is started on this branch, so the countdown ends with this link.
			StopCoroutine (respawnRoutine);
			SoundMenager.Singlton.PlaySound(SoundGame.Gameover);
			// Time ran out: the fail panel opens the same way as when the player declines the
			// video offer.
			failVideoNo ();
		}

	}

	/// <summary>
	/// if player say yes on level fail
	///  playing the reward panel sound and resume game
	/// </summary>
	public void failRewardYes ()
	{
		// Paid respawn. It takes 50 coins, gives the ball a fresh set of turns and closes the
		// reward panel; for example a balance of 120 becomes 70. The new balance is saved and
		// shown on the reward panel.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		int coins = PlayerPrefs.GetInt ("Coins");
		coins -= 50;
		failRewardCoins.text = coins.ToString ();
		PlayerPrefs.SetInt ("Coins", coins);


		// The shot allowance depends on the "5turns" flag: 4 when it is 1, otherwise 2. The turn
		// counter and its label restart at 1.
		if (PlayerPrefs.GetInt ("5turns") == 1) {
			Fail.instance.shootCount = 4;

		} else {
			Fail.instance.shootCount = 2;
		}
		Fail.instance.turnTxt.text = "1";
		Fail.instance.turns = 1;
		failRewardPanel.SetActive (false);
		failRewardImg.SetActive (false);
		// The respawn countdown must end here, or it fails the level in the middle of the new turn.
		StopCoroutine (respawnRoutine);
		// Marks the rest of this attempt as respawned, so a win that follows gets one star from
		// giveStars.
		isVideoOnFail = true;

		// The analytics level id joins mode and level as text, except mode 4, which uses the
		// prefix "1": mode 2 level 7 gives "27", and mode 4 level 7 gives "17". Modes 0 and 1 send
		// no level events. Every later event in this class builds the id the same way.
		if (mode != 0 && mode != 1) {
			string currentLevel = string.Empty;
			if (mode == 4) {
				currentLevel = "1" + level;
			} else {
				currentLevel = mode + level.ToString ();
			}
			//level Fail Event respawn Yes to see what most of the user may bear
			AnalyticsEvent.Custom ("Respawn_Yes", new Dictionary<string, object> {
				{ "Level",currentLevel }
			});
		}
	}

	/// <summary>
	/// if player say no on level fail show level fail image and panel back to original panel size 
	/// platying level fail sound and show ad
	/// </summary>
	public void failRewardNo ()
	{
		// Declined paid respawn. It closes the reward panel, stops the portals, plays the
		// game-over sound and opens the fail panel, with the current balance on the panel and the
		// top bar refreshed from the saved coins and stars.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);

		failRewardImg.SetActive (false);
		failRewardPanel.SetActive (false);
		//deactivate portals 
		LevelPortal.instance.deactivateOnFailWin ();
		//levelfail panel
		SoundMenager.Singlton.PlaySound (SoundGame.Gameover);
		failPanel.SetActive (true);
		failPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		// The five-turns offer appears only to players whose "5turns" pref is not 1.
		if (PlayerPrefs.GetInt ("5turns") != 1) {
			get5TurnBtn.SetActive (true);
		} else {
			get5TurnBtn.SetActive (false);
		}
		
		failCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		topPanel.SetActive (true);
		TopMenuManager.instance.coinTxt.text = PlayerPrefs.GetInt ("Coins").ToString ();
		TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();
		// The level is lost at this point, so no respawned win is pending.
		isVideoOnFail = false;

		if (mode != 0 && mode != 1) {
			string currentLevel = string.Empty;
			if (mode == 4) {
				currentLevel = "1" + level;
			} else {
				currentLevel = mode + level.ToString ();
			}
			//level Fail Event respawn No to see what most of the user may bear
			AnalyticsEvent.Custom ("Respawn_No", new Dictionary<string, object> {
				{ "Level",currentLevel }
			});
			// Only the paths that end the level send LevelFail. A respawn sends its own Yes event
			// instead and lets the level go on.
			AnalyticsEvent.LevelFail (currentLevel);
		}

		// The banner is loaded and shown unless the "NoAds" pref is 1; the same pattern recurs on
		// every panel below.
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			//ADs
			AdRequest request = new AdRequest.Builder ().Build ();
			banner.LoadAd (request);
			banner.Show ();
		}
	}

	/// <summary>
	/// if player say yes on level fail show video panel
	/// </summary>
	public void failVideoYes ()
	{
		// Ad respawn. When online, Unity Ads is tried first and the plugin interstitial second.
		// Either way the countdown is held and giveVideoReward runs straight after the show call,
		// without waiting for the ad's result. With no ad ready or no network, a warning shows for
		// 1.5 s and closeVideoWarning then opens the fail panel.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			ShowOptions options = new ShowOptions ();
			// HandleShowResult only sends analytics. It neither grants nor withholds the respawn.
			options.resultCallback = HandleShowResult;

			if (Advertisement.IsReady ()) {
				// The countdown is held before the ad appears, so it cannot tick on top of the ad;
				// giveVideoReward then stops it outright.
				respawnPause = true;
				Advertisement.Show (options);
				giveVideoReward ();
				AnalyticsEvent.AdStart (true);
			} else if (Admob.Instance ().isInterstitialReady ()) {
				respawnPause = true;
				// The handler attached on the next line reloads the plugin interstitial when this
				// ad closes.
				Admob.Instance ().showInterstitial ();
				// Subscribes on every show; the handler detaches itself when the ad closes.
				Admob.Instance ().interstitialEventHandler += interstitialHandler;
				giveVideoReward ();
			} else {
				//if ad is not ready than give warning and black and on fail playing UI again as no reward
				videoWarning.SetActive (true);
				// The warning leads to the fail panel, so the countdown ends here.
				StopCoroutine (respawnRoutine);
				// Invoke by name: the string must match the method name exactly.
				Invoke ("closeVideoWarning", 1.5f);
			}
		} else {
			videoWarning.SetActive (true);
			// Offline takes the same warning path as the no-ad branch above.
			StopCoroutine (respawnRoutine);
			Invoke ("closeVideoWarning", 1.5f);
		}

		// Sent on every press of the button, whether or not an ad was actually shown.
		if (mode != 0 && mode != 1) {
			string currentLevel = string.Empty;
			if (mode == 4) {
				currentLevel = "1" + level;
			} else {
				currentLevel = mode + level.ToString ();
			}
			//level watch Ad to respawn event Yes to see what most of the user may bear
			AnalyticsEvent.Custom ("WatchAdToRespawnYes", new Dictionary<string, object> {
				{ "Level",currentLevel }
			});
		}
	}

	/// <summary>
	/// called when unity video ad shown reward respawn to ball and close the current fail panel
	/// </summary>
	void giveVideoReward ()
	{
		// Applies the same turn reset as failRewardYes but charges no coins, and closes the video
		// panel instead of the reward panel.
		isPause = false;
		if (PlayerPrefs.GetInt ("5turns") == 1) {
			Fail.instance.shootCount = 4;
		} else {
			Fail.instance.shootCount = 2;
		}

		Fail.instance.turnTxt.text = "1";
		Fail.instance.turns = 1;
		failVideoPanel.SetActive (false);
		failVideoImg.SetActive (false);
		isVideoOnFail = true;
		// The respawn is granted, so the running countdown must not go on to open the fail panel.
		StopCoroutine (respawnRoutine);
	}

	/// <summary>
	/// if video is not ok show warning panel
	/// </summary>
	void closeVideoWarning ()
	{
		// Runs by Invoke 1.5 s after the warning. It closes the video offer and opens the fail
		// panel like failVideoNo, but plays no game-over sound and sends no analytics event.
		videoWarning.SetActive (false);
		failVideoPanel.SetActive (false);
		failVideoImg.SetActive (false);
		//deactivate portals 
		LevelPortal.instance.deactivateOnFailWin ();
		//levelfail panel

		failPanel.SetActive (true);
		failPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		if (PlayerPrefs.GetInt ("5turns") != 1) {
			get5TurnBtn.SetActive (true);
		} else {
			get5TurnBtn.SetActive (false);
		}
		
		failCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		topPanel.SetActive (true);
		TopMenuManager.instance.coinTxt.text = PlayerPrefs.GetInt ("Coins").ToString ();
		TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();

		isVideoOnFail = false;
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			//ADs
			AdRequest request = new AdRequest.Builder ().Build ();
			banner.LoadAd (request);
			banner.Show ();
		}
	}

	/// <summary>
	/// if level faile but player say no to see the reward
	/// </summary>
	public void failVideoNo ()
	{
		// Reached from the decline button and from the countdown reaching 0. It opens the fail
		// panel, stops the countdown, sends WatchAdToRespawnNo and LevelFail, and loads the
		// banner.
		failVideoPanel.SetActive (false);
		failVideoImg.SetActive (false);
		//deactivate portals 
		LevelPortal.instance.deactivateOnFailWin ();
		//levelfail panel
		
		failPanel.SetActive (true);
		failPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		if (PlayerPrefs.GetInt ("5turns") != 1) {
			get5TurnBtn.SetActive (true);
		} else {
			get5TurnBtn.SetActive (false);
		}
		
		failCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		topPanel.SetActive (true);
		TopMenuManager.instance.coinTxt.text = PlayerPrefs.GetInt ("Coins").ToString ();
		TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();
		isVideoOnFail = false;

		// When the countdown itself called this method, the stored link is the one already ending,
		// and stopping it has no further effect.
		StopCoroutine (respawnRoutine);

		if (mode != 0 && mode != 1) {
			string currentLevel = string.Empty;
			if (mode == 4) {
				currentLevel = "1" + level;
			} else {
				currentLevel = mode + level.ToString ();
			}
			//level watch Ad to respawn event No to see what most of the user may bear
			AnalyticsEvent.Custom ("WatchAdToRespawnNo", new Dictionary<string, object> {
				{ "Level",currentLevel }
			});
			AnalyticsEvent.LevelFail (currentLevel);
		}
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			//ADs
			AdRequest request = new AdRequest.Builder ().Build ();
			banner.LoadAd (request);
			banner.Show ();
		}
	}

	public void levelWin ()
	{
		// The pause flag is set at once, so the pause button is ignored for the whole win
		// sequence.
		isPause = true;

		// Checked for null first, because oneTargetLeft may have no audio source.
		if (SoundMenager.Singlton.oneTargetLeft != null) {
			if (SoundMenager.Singlton.oneTargetLeft.isPlaying) {
				SoundMenager.Singlton.oneTargetLeft.Stop ();
			}
		}
		SoundMenager.Singlton.PlaySound (SoundGame.levelCompleted);

		LevelPortal.instance.deactivateOnFailWin ();
		// The rest of the win continues after 1 s in winAnimation.
		StartCoroutine (winAnimation ());
	}

	/// <summary>
	/// level win coroutine which shows the win image
	/// </summary>
	/// <returns>The animation.</returns>
	IEnumerator winAnimation ()
	{
		// After 1 s the win image appears and the win is saved at the same moment.
		// setWinPlayerPrefs writes the coins and stars before any animation, so every later
		// count-up only displays values that are already saved.
		yield return new WaitForSeconds (1.0f);
		winImage.SetActive (true);
		setWinPlayerPrefs ();

		// Modes 2 to 4: the star panel, the LevelComplete event and the mode-complete check all
		// start together, and starAnimation carries the flow on to a win panel. Modes 0 and 1: the
		// banner is requested now, and the win panel follows 3 s later showing a fixed 25 earned.
		if (mode != 0 && mode != 1) {
			StartCoroutine (starAnimation ());
			string currentLevel = string.Empty;
			if (mode == 4) {
				currentLevel = "1" + level;
			} else {
				currentLevel = mode + level.ToString ();
			}
			AnalyticsEvent.LevelComplete (currentLevel);

			checkModeCompleteAchievement ();
		} else {
			// The request is made whatever the "NoAds" pref holds; only Show below checks it.
			AdRequest request = new AdRequest.Builder ().Build ();
			banner.LoadAd (request);
			yield return new WaitForSeconds (3.0f);
			winImage.SetActive (false);
			topPanel.SetActive (true);
			winPanel.SetActive (true);
			SoundMenager.Singlton.PlaySound(SoundGame.Score);
			winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
			setCustomWinText ();
			if (PlayerPrefs.GetInt ("NoAds") != 1) {
				
				banner.Show ();
			}
		}
	}

	public void levelPause ()
	{
		// Only one pause at a time, and none while a fail or win screen has set the flag. The
		// order is: hide appreciation images, stop the portals, handle the tutorial, disable the
		// collider, then show the pause panel at once and the top bar 0.8 s later.
		if (!isPause) {
			SoundMenager.Singlton.PlaySound (SoundGame.click1);
			isPause = true;
			if (GameManager.Singlton != null) {
				GameManager.Singlton.closeAppreciationImages ();
			}
			//deactivate portals 
			LevelPortal.instance.deactivateOnPause ();

			// Tutorial handling. Mode 4 level 2, mode 2 level 2 and mode 3 level 1 hide the
			// DefinedDemo2 UI unless its target was already reached. The else branch stops the
			// swipe sound for mode 2 level 1 and mode 4 level 1.
			if ((mode == 4 && level == 2) || (mode == 2 && level == 2) || (mode == 3 && level == 1)) {
				if (DefinedDemo2.instance != null && !DefinedDemo2.isReached) {
					DefinedDemo2.instance.activateUI(false);
				}
			} else if ((mode == 4 && (level == 1 || level == 2)) || (mode == 2 && level == 1)) {
				if (SoundMenager.Singlton.swipe.isPlaying) {
					SoundMenager.Singlton.swipe.Stop ();
				}
			}
			//turn off background image collider
			if (bgImgCollider.activeInHierarchy) {
				bgImgCollider.SetActive (false);
				isBgImg = true;
			}
			// The handle is stored so levelResume can cancel the delayed top bar and slowdown.
			pauseTopRoutine = StartCoroutine(activateTopPanel());
			pausePanel.SetActive (true);
			pausePanel.GetComponent<DOTweenAnimation> ().DORestart (false);

			if (PlayerPrefs.GetInt ("NoAds") != 1) {
				//ADs
				AdRequest request = new AdRequest.Builder ().Build ();
				banner.LoadAd (request);
				banner.Show ();
			}
		}
	}

	/// <summary>
	/// After 0.8 s it shows the top bar with fresh balances, then nearly freezes the game. The wait
	/// itself runs at normal speed because the slowdown comes after it. If levelResume runs first,
	/// it stops this coroutine, so the slowdown never lands after the game has resumed.
	/// </summary>
	IEnumerator activateTopPanel(){
		yield return new WaitForSeconds (0.8f);
		topPanel.SetActive (true);
		TopMenuManager.instance.coinTxt.text = PlayerPrefs.GetInt ("Coins").ToString ();
		TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();
		// 0.001 instead of 0: one second of game time now takes 1000 real seconds. levelResume
		// restores 1.
		Time.timeScale = 0.001f;
		pauseTopRoutine = null;
	}

	/// <summary>
	/// if level is demo and customn game it shows the final demo panel
	/// </summary>
	public void customDemoCompleted ()
	{
		//deactivate portals 
		LevelPortal.instance.deactivateOnFailWin ();
		// Ends a demo or custom level with its final panel. The portals are deactivated first; the
		// pause flag is left as it is.
		customDemoPanel.SetActive (true);
		customDemoImg.GetComponent<DOTweenAnimation> ().DORestart (false);
	}

	/// <summary>
	/// rateUs game if yes redirects to google play store
	/// computes the remaining process and activate demo win panel
	/// </summary>
	public void rateYes ()
	{
		// Opens the store page, then continues with rateNo after 0.6 s, so both answers lead to
		// the same demo win screen.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.tordalio.geometry.balls.bricks.breaker");
		// rateNo plays its own click sound and sends its own event when it runs from here as well.
		Invoke ("rateNo", 0.6f);
		AnalyticsEvent.Custom ("RateYes");
	}

	/// <summary>
	/// rateUs game if no activate demo wins UI and do rest of the process
	/// </summary>
	public void rateNo ()
	{
		// Continues the level-9 branch of starAnimation, which stopped at the rate panel. It opens
		// the demo win panel and starts the count-up. The banner was already loaded in
		// starAnimation, so only Show is called here.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		rateUsPanel.SetActive (false);
		topPanel.SetActive (true);
		demoWinPanel.SetActive (true);

		demoWinPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		// demoWinStart runs up to its first wait before setDemoWinText zeroes the labels. The
		// coroutine writes its first label only after about 1 s of waits, so the zeros are
		// replaced by the count and not the other way round.
		StartCoroutine (demoWinStart ());

		SoundMenager.Singlton.PlaySound (SoundGame.Score);
		setDemoWinText ();
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			
			banner.Show ();

		}
		AnalyticsEvent.Custom ("RateNo");
	}

	/// <summary>
	/// when level is paused calls home to return in GUI Level scene
	/// </summary>
	public void pauseHome ()
	{
		// Leaves for GUILevel from the pause panel. It resets the static pause flag and the global
		// audio pause, sends LevelQuit for every mode, swaps the menu music and destroys the
		// banner. nextLevel sets the same mainManager flag to true.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		mainManager.isnextLevel = false;
		// AudioListener.pause is global and stays set across scene loads, so it is cleared before
		// leaving.
		if (AudioListener.pause) {
			AudioListener.pause = false;
		}
		// The load is asynchronous. The statements below run in this same frame, before the new
		// scene replaces this one.
		StartCoroutine (loadLevel ("GUILevel"));

		string currentLevel = string.Empty;
		if (mode == 4) {
			currentLevel = "1" + level;
		} else {
			currentLevel = mode + level.ToString ();
		}
		// Unlike the other level events, LevelQuit is sent for modes 0 and 1 as well, using the
		// same id rule.
		AnalyticsEvent.LevelQuit (currentLevel);

		//play music on menu screen
		GameObject bgMusic = GameObject.FindGameObjectWithTag ("Music");
		// Needs an object tagged "Music" carrying both an AudioSource and a MusicManager; its clip
		// becomes the first entry of that manager's clips.
		bgMusic.GetComponent<AudioSource> ().clip = bgMusic.GetComponent<MusicManager> ().clips [0];

		// This scene's banner is not used after leaving, so it is destroyed here.
		banner.Destroy ();
	}

	/// <summary>
	/// if levels completed calls home to return in GUI Level scene
	/// </summary>
	public void home ()
	{
		// The same exit to GUILevel as pauseHome, without the LevelQuit event or the music change.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		mainManager.isnextLevel = false;
		if (AudioListener.pause) {
			AudioListener.pause = false;
		}
		StartCoroutine (loadLevel ("GUILevel"));
		banner.Destroy ();
	}

	/// <summary>
	/// levels completed calls next level which calls another scene which decides which subgames is to be called in brick and information all about subgames
	/// </summary>
	public void nextLevel ()
	{
		// Goes to GUILevel with the isnextLevel flag set to true. It does not touch
		// AudioListener.pause, which is never set on the win screens that call it.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		mainManager.isnextLevel = true;
		StartCoroutine (loadLevel ("GUILevel"));
		banner.Destroy ();
	}

	/// <summary>
	/// calls and reload scene when every level completed and replay button pressed
	/// </summary>
	public void newLevel ()
	{
		// Switches to mode 0 and reloads this scene with LoadLevel marked as level maker and not a
		// demo. The new Start reads Mode 0 back from the prefs.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		PlayerPrefs.SetInt ("Mode", 0);
		isPause = false;
		winPanel.SetActive (false);
		topPanel.SetActive (false);
		LoadLevel.isLevelMaker = true;
		LoadLevel.isDemo = false;
		// Reloads the current scene by its build index. The new scene gets a new instance, so only
		// static state carries over.
		Application.LoadLevel (Application.loadedLevel);
		banner.Destroy ();
	}

	/// <summary>
	/// next demo level button calls to increase the current default level and loads scene again/replay button
	/// </summary>
	public void demoNextLevel ()
	{
		// Moves "Current" on by one and reloads; for example level 12 saves 13, and the new Start
		// reads 13. No upper bound is applied here.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		level = level + 1;
		PlayerPrefs.SetInt ("Current", level);
		Application.LoadLevel (Application.loadedLevel);
		banner.Destroy ();
	}

	/// <summary>
	/// simple button actions to replay level
	/// </summary>
	public void levelReplay ()
	{
		// Reloading rebuilds every instance field. Only the static pause flag and the global audio
		// pause need resetting before it.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		isPause = false;
		if (AudioListener.pause) {
			AudioListener.pause = false;
		}
		Application.LoadLevel (Application.loadedLevel);
		banner.Destroy ();
	}

	/// <summary>
	///Level Reset
	/// </summary>
	public void levelReset ()
	{
		// Same reload as levelReplay, with resetTxt made visible just before.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		resetTxt.gameObject.SetActive (true);
		isPause = false;
		if (AudioListener.pause) {
			AudioListener.pause = false;
		}
		Application.LoadLevel (Application.loadedLevel);
		banner.Destroy ();
	}

	/// <summary>
	/// pause when user exit from the game
	/// </summary>
	public void levelResume ()
	{
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		// A resume within 0.8 s of pausing stops the pending activateTopPanel. Without this,
		// timeScale would drop to 0.001 after the game had already resumed.
		if (pauseTopRoutine != null) {
			StopCoroutine (pauseTopRoutine);
			pauseTopRoutine = null;
		}
		Time.timeScale = 1.0f;
		isPause = false;
		// Reverses the portal deactivation done by levelPause.
		LevelPortal.instance.activateOnResume ();
		topPanel.SetActive (false);
		pausePanel.SetActive (false);

		//trun on background image collider
		if (isBgImg) {
			bgImgCollider.SetActive (true);
			isBgImg = false;
		}

		// Once in play, the first tutorial levels return the game to Idle. Level 1 also restarts the
		// swipe guide sound, which levelPause had stopped, once its tutorial has started.
		if (GameManager.Singlton != null && ((mode == 4 && level == 1) || (mode == 2 && level == 1))) {
			GameManager.Singlton.state = GameManager.State.Idle;
			if (Demo1.instance != null) {
				Demo1.instance.swipeSound ();
			}
		} else if (GameManager.Singlton != null && mode == 4 && level == 2) {
			GameManager.Singlton.state = GameManager.State.Idle;
		}
		// The cross button is hidden on every resume, if it is showing.
		if (GameManager.Singlton != null) {
			if (GameManager.Singlton.crossBtn.activeInHierarchy) {
				GameManager.Singlton.crossBtn.SetActive (false);
			}
		}
		// The destroyed banner is replaced on the next line.
		banner.Destroy ();
		// A destroyed banner cannot be shown again, so the later panels of this scene get a new one.
		banner = new BannerView (rewardBannerID, AdSize.SmartBanner, AdPosition.Bottom);
	}

	/// <summary>
	///simple button actions to skip any level
	/// </summary>
	public void skipLevel ()
	{
		// Skips the level for 250 coins. It holds the countdown first. With enough coins it saves
		// the level as passed with 0 stars, takes the coins and shows a win panel. Otherwise it
		// shows the coin warning and stops.
		SoundMenager.Singlton.PlaySound (SoundGame.click1);

		// The hold is set before the coin check, so both outcomes freeze the countdown. After a
		// successful skip the hold stays on; the warning's close button clears it.
		respawnPause = true;

		int coins = PlayerPrefs.GetInt ("Coins");
		// Example: 260 coins lets the skip go ahead and leaves 10; 249 opens the warning.
		if (coins >= 250) {
			isLevelSkiped = true;

			// These locals shadow the fields and are re-read from the prefs. The analytics at the
			// end of the method use them.
			int mode = PlayerPrefs.GetInt ("Mode");
			int level = PlayerPrefs.GetInt ("Current");
			int reachedLevel;
			//call respective win for subgames
			if (mode == 2) {
				//Brick
				reachedLevel = PlayerPrefs.GetInt ("MoveBrickLevel");
				// The reached level only rises: skipping level 5 when level 8 is already reached
				// leaves 8 saved.
				if (reachedLevel < level) {
					PlayerPrefs.SetInt ("MoveBrickLevel", level);
				}
				// giveStars sees isLevelSkiped and saves 0 for this level. The exceptions are the
				// first tutorial levels, which it always saves as 3.
				giveStars (level, mode);
			} else if (mode == 3) {
				//Hurdle
				reachedLevel = PlayerPrefs.GetInt ("MoveHurdleLevel");
				if (reachedLevel < level) {
					PlayerPrefs.SetInt ("MoveHurdleLevel", level);
				}
				giveStars (level, mode);
			} else if (mode == 4) {
				//Designed
				reachedLevel = PlayerPrefs.GetInt ("DesignedLevel");
				if (reachedLevel < level) {
					PlayerPrefs.SetInt ("DesignedLevel", level);
				}
				giveStars (level, mode);
			}

			// A skip gets no 25-coin win bonus; only the 250 is taken.
			coins -= 250;
			TopMenuManager.instance.coinTxt.text = coins.ToString ();
			TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();
			PlayerPrefs.SetInt ("Coins", coins);
			LevelPortal.instance.deactivateOnFailWin ();
			// Levels up to 35 use the demo win panel and later levels the regular one. Neither
			// path starts a count-up coroutine, so the labels keep the zeros set by setDemoWinText
			// or setWinText.
			if (level <= 35) {
				pauseBtn.SetActive (false);
				SoundMenager.Singlton.PlaySound (SoundGame.Score);
				demoWinPanel.SetActive (true);
				demoWinPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
				topPanel.SetActive (true);
				setDemoWinText ();

				adOnComplete ();

				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					AdRequest request = new AdRequest.Builder ().Build ();
					banner.LoadAd (request);
					banner.Show ();
				}

			} else {

				topPanel.SetActive (true);

				winPanel.SetActive (true);

				SoundMenager.Singlton.PlaySound (SoundGame.Score);

				winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
				setWinText ();
				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					AdRequest request = new AdRequest.Builder ().Build ();
					banner.LoadAd (request);
					banner.Show ();
				}
			}


		} else {
			// not enough coins
			failVideoImg.SetActive (false);
			showSkipLevelWarning ();	
			// Nothing was skipped, so nothing below is reported or granted.
			return;
		}
		// Sends LevelSkip and LevelComplete only for a skip paid for.
		string currentLevel = string.Empty;
		if (mode == 4) {
			currentLevel = "1" + level;
		} else {
			currentLevel = mode + level.ToString ();
		}
		AnalyticsEvent.LevelSkip (currentLevel);
		AnalyticsEvent.LevelComplete (currentLevel);

		checkModeCompleteAchievement ();
	}

	public void backFromShopPanel(){
		// Return from the ball shop that demoWinStart opened; it runs the count-up that was
		// deferred at that point.
		isShopWin = false;
		StartCoroutine (backFromShopAnimation ());
	}

	IEnumerator backFromShopAnimation(){
		// Display only; nothing is saved here. setWinPlayerPrefs already stored the coins and
		// stars, so the top bar first shows them minus this win's share and then counts back up.
		// Example: with 325 coins, 40 total stars and stars = 3, it shows 300 and 37, then climbs
		// to 325 and 40.
		int totalCoins = PlayerPrefs.GetInt ("Coins");
		totalCoins -= 25;
		TopMenuManager.instance.coinTxt.text = totalCoins.ToString();
		int totalStar = PlayerPrefs.GetInt ("TotalStars");
		totalStar -= stars;

		TopMenuManager.instance.starTxt.text = totalStar.ToString();

		hideTopPanel.SetActive (true);

		yield return new WaitForSeconds (0.7f);
		WinCoins [0].SetActive (true);
		// The moving coin copy is snapped onto the resting one before it is switched on.
		WinCoins [1].transform.position = WinCoins [0].transform.position;
		WinCoins [1].SetActive (true);
		for (int i = 0; i < stars; i++) {
			// Each flying star starts from its static twin's position.
			demoWinStar [i].transform.position = staticWinStar [i].transform.position;
			demoWinStar [i].SetActive (true);
		}

		yield return new WaitForSeconds (0.3f);

		// 25 coin steps follow, each restarting the second coin's tween.
		SoundMenager.Singlton.PlaySound (SoundGame.coinsCollection);
		// 25 steps of 0.07 seconds take about 1.75 seconds. The label counts 1 to 25 with the top
		// bar.
		for (int i = 1; i <= 25; i++) {
			WinCoins [1].GetComponent<DOTweenAnimation> ().DORestart (false);
			yield return new WaitForSeconds (0.07f);
			demoWinEarnedCoin.text = i.ToString ();
			TopMenuManager.instance.coinTxt.text = (totalCoins + i).ToString ();
		}
		demoWinEarnedCoin.text = "25";
		SoundMenager.Singlton.coinsCollection.Stop ();
		WinCoins [0].SetActive (false);
		WinCoins [1].SetActive (false);
		yield return new WaitForSeconds (0.3f);
		// Each star takes 0.5 s: its tween plays, then it is hidden, the top bar goes up by one,
		// and the label shows how many stars have landed so far.
		for (int i = 0; i < stars; i++) {
			SoundMenager.Singlton.PlaySound (SoundGame.star);
			demoWinStar [i].GetComponent<DOTweenAnimation> ().DOPlay ();
			yield return new WaitForSeconds (0.5f);
			demoWinStar [i].SetActive (false);
			totalStar++;
			TopMenuManager.instance.starTxt.text = totalStar.ToString();
			demoWinTotalCoin.text = (i + 1).ToString ();
		}
		hideTopPanel.SetActive (false);
	}

	IEnumerator demoWinStart ()
	{
		// The level-complete interstitial may open first, on odd levels from 3.
		adOnComplete ();
		// Mode 4 level 4 sends the player to the ball shop after 1 s and defers the count-up to
		// backFromShopAnimation. Every other level counts up here at once.
		if (mode == 4 && level == 4) {
			isShopWin = true;
			yield return new WaitForSeconds (1.0f);
			TopMenuManager.instance.openBallShopMain ();
		} else {
			// The same count-up as backFromShopAnimation. In total it takes 0.7 + 0.3 + 25 × 0.07
			// + 0.3 = 3.05 s plus 0.5 s per star, so 4.55 s for three stars.
			int totalCoins = PlayerPrefs.GetInt ("Coins");
			totalCoins -= 25;
			TopMenuManager.instance.coinTxt.text = totalCoins.ToString();
			int totalStar = PlayerPrefs.GetInt ("TotalStars");
			totalStar -= stars;

			TopMenuManager.instance.starTxt.text = totalStar.ToString();

			hideTopPanel.SetActive (true);

			yield return new WaitForSeconds (0.7f);
			WinCoins [0].SetActive (true);
			WinCoins [1].transform.position = WinCoins [0].transform.position;
			WinCoins [1].SetActive (true);
			for (int i = 0; i < stars; i++) {
				demoWinStar [i].transform.position = staticWinStar [i].transform.position;
				demoWinStar [i].SetActive (true);
			}

			yield return new WaitForSeconds (0.3f);

			SoundMenager.Singlton.PlaySound (SoundGame.coinsCollection);
			for (int i = 1; i <= 25; i++) {
				WinCoins [1].GetComponent<DOTweenAnimation> ().DORestart (false);
				yield return new WaitForSeconds (0.07f);
				demoWinEarnedCoin.text = i.ToString ();
				TopMenuManager.instance.coinTxt.text = (totalCoins + i).ToString ();
			}
			demoWinEarnedCoin.text = "25";
			SoundMenager.Singlton.coinsCollection.Stop ();
			WinCoins [0].SetActive (false);
			WinCoins [1].SetActive (false);
			yield return new WaitForSeconds (0.3f);
			for (int i = 0; i < stars; i++) {
				SoundMenager.Singlton.PlaySound (SoundGame.star);
				demoWinStar [i].GetComponent<DOTweenAnimation> ().DOPlay ();
				yield return new WaitForSeconds (0.5f);
				demoWinStar [i].SetActive (false);
				totalStar++;
				TopMenuManager.instance.starTxt.text = totalStar.ToString();
				demoWinTotalCoin.text = (i + 1).ToString ();
			}
			hideTopPanel.SetActive (false);
		}
	}

	/// <summary>
	/// similar like demoWinStart
	/// </summary>
	/// <returns>The win start.</returns>
	IEnumerator lastWinStart ()
	{
		// The same count-up as demoWinStart, without the shop detour, writing to the regular win
		// panel's labels instead of the demo ones.
		adOnComplete ();
		int totalCoins = PlayerPrefs.GetInt ("Coins");
		totalCoins -= 25;
		TopMenuManager.instance.coinTxt.text = totalCoins.ToString();
		int totalStar = PlayerPrefs.GetInt ("TotalStars");
		totalStar -= stars;

		TopMenuManager.instance.starTxt.text = totalStar.ToString();

		hideTopPanel.SetActive (true);

		yield return new WaitForSeconds (0.7f);
		WinCoins [0].SetActive (true);
		WinCoins [1].transform.position = WinCoins [0].transform.position;
		WinCoins [1].SetActive (true);
		for (int i = 0; i < stars; i++) {
			demoWinStar [i].transform.position = staticWinStar [i].transform.position;
			demoWinStar [i].SetActive (true);
		}

		yield return new WaitForSeconds (0.3f);

		SoundMenager.Singlton.PlaySound (SoundGame.coinsCollection);
		for (int i = 1; i <= 25; i++) {
			WinCoins [1].GetComponent<DOTweenAnimation> ().DORestart (false);
			yield return new WaitForSeconds (0.07f);
			winEarnedCoin.text = i.ToString ();
			TopMenuManager.instance.coinTxt.text = (totalCoins + i).ToString ();
		}
		winEarnedCoin.text = "25";
		SoundMenager.Singlton.coinsCollection.Stop ();
		WinCoins [0].SetActive (false);
		WinCoins [1].SetActive (false);
		yield return new WaitForSeconds (0.3f);
		for (int i = 0; i < stars; i++) {
			SoundMenager.Singlton.PlaySound (SoundGame.star);
			demoWinStar [i].GetComponent<DOTweenAnimation> ().DOPlay ();
			yield return new WaitForSeconds (0.5f);
			demoWinStar [i].SetActive (false);
			totalStar++;
			TopMenuManager.instance.starTxt.text = totalStar.ToString();
			winTotalCoin.text = (i + 1).ToString ();
		}
		hideTopPanel.SetActive (false);
	}

	/// <summary>
	/// coroutine to activate how much stars are needed to complete the levels for each body
	/// </summary>
	/// <returns>The animation.</returns>
	IEnumerator starAnimation ()
	{
		// Half a second after the win image, the star panel opens and its background tween
		// restarts. The stars then appear one every 0.6 s, and after one more second the panel
		// closes and the flow moves on to an unlock, the rate prompt or a win panel.
		yield return new WaitForSeconds (0.5f);
		starPanel.SetActive (true);
		starBgImg.GetComponent<DOTweenAnimation> ().DORestart (false);
		yield return new WaitForSeconds (1.0f);
		//star UI value increase animation
		for (int i = 0; i < stars; i++) {
			// Only as many stars as giveStars awarded are lit; after a respawned win that is one.
			starsImg [i].SetActive (true);
			starsImg [i].GetComponent<DOTweenAnimation> ().DORestart (false);
			SoundMenager.Singlton.PlaySound (SoundGame.star);
			yield return new WaitForSeconds (0.3f);
			// starAnim[i] is hidden halfway through each star's 0.6 s step.
			starAnim [i].SetActive (false);
			yield return new WaitForSeconds (0.3f);
		}

		//Ad on level complete
		AdRequest request = new AdRequest.Builder ().Build ();
		// The banner is requested one second before the panels that may show it.
		banner.LoadAd (request);
		yield return new WaitForSeconds (1f);
		starPanel.SetActive (false);
		winImage.SetActive (false);

		// A mode unlock takes priority: the game-complete panel opens, and the flow continues from
		// skipMoreGames or okModesUnlocKbtn.
		if (checkModesUnlockCondition ()) {
			SoundMenager.Singlton.PlaySound (SoundGame.modeUnlock);
			gamecompletePanel.SetActive (true);
		} else {

			if (mode == 2 || mode == 3 || mode == 4) {
				// Level 9 of modes 2 to 4 shows the rate prompt and ends this coroutine here.
				// rateYes or rateNo opens the demo win panel later.
				if (level == 9) {
					rateUsPanel.SetActive (true);
					ratePanelImg.SetActive (true);
					ratePanelImg.GetComponent<DOTweenAnimation> ().DOPlay ();
					
					yield break;
				}
			}

			// Levels 1 to 35 of modes 2 to 4 go to the demo win panel. Any other case goes to the
			// regular win panel with lastWinStart.
			if ((mode == 2 || mode == 3 || mode == 4) && level <= 35) {
				//only for demo and custom levels
				pauseBtn.SetActive (false);
				SoundMenager.Singlton.PlaySound (SoundGame.Score);
				demoWinPanel.SetActive (true);
				demoWinPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
				topPanel.SetActive (true);
				StartCoroutine (demoWinStart ());
				setDemoWinText ();
				// The special offer is checked 0.8 s later, on top of the demo win panel.
				Invoke ("checkSpecialOffer", 0.8f);
				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					//ADs
					banner.Show ();
				}

			} else {
				//special levels and other modes
				topPanel.SetActive (true);

				winPanel.SetActive (true);

				SoundMenager.Singlton.PlaySound (SoundGame.Score);

				winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
				StartCoroutine (lastWinStart ());
				setWinText ();
				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					//ADs
					banner.Show ();
				}
			}
		}
	}

	void checkSpecialOffer(){
		// Only levels 15 and 30 bring up the offer. The check uses the cached level field.
		if (level == 15 || level == 30) {
			specialOfferPanel.SetActive (true);
			specialOfferPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		}
	}

	/// <summary>
	/// Hides the offer at once. The overload taking a panel hides its argument after 0.5 s instead.
	/// </summary>
	public void closeSpecialOffer(){
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		specialOfferPanel.SetActive (false);
	}

	///<summary>
	///if total star accumulation is completed -> check condition if all modes are complete or not
	/// if mode 1 completed
	/// if mode 2 completed
	/// if mode 3 completed
	/// each If statement shows the particular message and activate subgame mode and saves the whole game inside the player prefs to save each info.
	/// </summary>
	/// <returns><c>true</c>, if modes unlock condition was checked, <c>false</c> otherwise.</returns>
	bool checkModesUnlockCondition ()
	{
		// Unlocks at most one mode per call, in the fixed order 2, 3, 4, at 30, 75 and 150 total
		// stars. It returns true only on the call that sets a flag, so the unlock panel appears
		// once per mode. Example: all flags clear and 80 stars: this win opens mode 2 only, and
		// mode 3 opens on a later win because 80 is still at least 75.
		int totalStar = PlayerPrefs.GetInt ("TotalStars");
		if (PlayerPrefs.GetInt ("Mode2Open") != 1) {
			if (totalStar >= 30) {
				PlayerPrefs.SetInt ("Mode2Open", 1);
				checkModeUnlockAchievement (2);
				return true;
			}
			// While mode 2 is still locked, the later modes are not checked at all.
			return false;
		} else if (PlayerPrefs.GetInt ("Mode3Open") != 1) {
			if (totalStar >= 75) {
				PlayerPrefs.SetInt ("Mode3Open", 1);
				checkModeUnlockAchievement (3);
				return true;
			}
			return false;
		} else if (PlayerPrefs.GetInt ("Mode4Open") != 1) {
			if (totalStar >= 150) {
				PlayerPrefs.SetInt ("Mode4Open", 1);
				checkModeUnlockAchievement (4);
				return true;
			}
			return false;
		}
		return false;
	}



	/// <summary>
	/// Star panel actions
	/// </summary>
	public void closeStarPanel ()
	{
		// Another exit from the star panel. It routes like the end of starAnimation, but without
		// the unlock check, the level-9 rate prompt or the special offer.
		starPanel.SetActive (false);

		if (mode == 2 || mode == 4 || mode == 3) {
			if (level <= 35) {
				pauseBtn.SetActive (false);
				SoundMenager.Singlton.PlaySound (SoundGame.Score);
				demoWinPanel.SetActive (true);
				demoWinPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
				topPanel.SetActive (true);
				StartCoroutine (demoWinStart ());
				setDemoWinText ();
				if (PlayerPrefs.GetInt ("NoAds") != 1) {
					//ADs
					banner.Show ();
				}
			} else {
				if (mode == 4 || mode == 2 || mode == 3) {
					if (level == 6) {
						rateUsPanel.SetActive (true);
						ratePanelImg.SetActive (true);
						ratePanelImg.GetComponent<DOTweenAnimation> ().DOPlay ();
					} else {
						topPanel.SetActive (true);

						winPanel.SetActive (true);

						SoundMenager.Singlton.PlaySound (SoundGame.Score);

						winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
						StartCoroutine (lastWinStart ());
						setWinText ();
						if (PlayerPrefs.GetInt ("NoAds") != 1) {
							//ADs
							banner.Show ();
						}
					}
				}
			}
		} else {
			
			topPanel.SetActive (true);

			winPanel.SetActive (true);

			SoundMenager.Singlton.PlaySound (SoundGame.Score);

			winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
			StartCoroutine (lastWinStart ());
			setWinText ();
			if (PlayerPrefs.GetInt ("NoAds") != 1) {
				//ADs
				banner.Show ();
			}
		}
	}

	/// <summary>
	/// more games action after unlocking more game modes action
	/// called when achievement is unlocked and clicked close button goes to actual level
	/// </summary>
	public void skipMoreGames ()
	{
		// Closes the mode-unlock panel and always opens the regular win panel with lastWinStart,
		// whatever the level.
		if (SoundMenager.Singlton.modeUnlock.isPlaying) {
			SoundMenager.Singlton.modeUnlock.Stop ();
		}
		gamecompletePanel.SetActive (false);

		topPanel.SetActive (true);

		winPanel.SetActive (true);


		SoundMenager.Singlton.PlaySound (SoundGame.Score);
		winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		topPanel.SetActive (true);
		StartCoroutine (lastWinStart ());
		setWinText ();
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			//ADs
			banner.Show ();
		}
	}

	/// <summary>
	/// ok btn after unlocking more games after completing all levels
	/// </summary>
	public void okModesUnlocKbtn ()
	{
		// Closes the mode-unlock panel and then routes the same way as the end of starAnimation:
		// the level-9 rate prompt, the demo win panel with the special-offer check for levels up
		// to 35, or otherwise the regular win panel.
		if (SoundMenager.Singlton.modeUnlock.isPlaying) {
			SoundMenager.Singlton.modeUnlock.Stop ();
		}
		SoundMenager.Singlton.PlaySound (SoundGame.click1);
		gamecompletePanel.SetActive (false);

		if (mode == 2 || mode == 3 || mode == 4) {
			if (level == 9) {
				rateUsPanel.SetActive (true);
				ratePanelImg.SetActive (true);
				ratePanelImg.GetComponent<DOTweenAnimation> ().DOPlay ();
				
			} else {
				if (mode == 2 || mode == 3 || mode == 4) {
					if (level <= 35) {
						//only for demo and custom levels
						pauseBtn.SetActive (false);
						SoundMenager.Singlton.PlaySound (SoundGame.Score);
						demoWinPanel.SetActive (true);
						demoWinPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
						topPanel.SetActive (true);
						StartCoroutine (demoWinStart ());
						setDemoWinText ();

						Invoke ("checkSpecialOffer", 0.8f);

						if (PlayerPrefs.GetInt ("NoAds") != 1) {
							//ADs
							banner.Show ();
						}
					} else {
						//only for special levels
						topPanel.SetActive (true);
						winPanel.SetActive (true);
						SoundMenager.Singlton.PlaySound (SoundGame.Score);
						winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
						StartCoroutine (lastWinStart ());
						setWinText ();
						if (PlayerPrefs.GetInt ("NoAds") != 1) {
							//ADs
							banner.Show ();
						}
					}
				}
			}
		} else {
		
			topPanel.SetActive (true);

			winPanel.SetActive (true);

			SoundMenager.Singlton.PlaySound (SoundGame.Score);
	
			winPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
			StartCoroutine (lastWinStart ());
			setWinText ();
			if (PlayerPrefs.GetInt ("NoAds") != 1) {
				//ADs
				banner.Show ();
			}
		}
	}

	/// <summary>
	/// scene load next scene, means levelname is actually not next level name,, only used
	///  GUILevel scene to play next level win sound after levelcomplete
	/// </summary>
	/// <returns>The level.</returns>
	/// <param name="levelName">Level name.</param>
	IEnumerator loadLevel (string levelName)
	{
		// Yields on the AsyncOperation until the scene has loaded. The callers carry on with their
		// own statements right after starting this coroutine.
		AsyncOperation async = SceneManager.LoadSceneAsync (levelName);

		yield return async;
	}

	/// <summary>
	/// when total star accumulation is complete total calculation of games happens like each levels reaches to the target to the playerspref save depending on star
	/// </summary>
	void setWinPlayerPrefs ()
	{
		// Saves a win. It raises the reached level of modes 2 to 4, writes stars through
		// giveStars, adds 25 coins, refreshes the top bar and checks the coin ladder. It reads
		// mode and level from the prefs again instead of using the fields.
		int mode = PlayerPrefs.GetInt ("Mode");
		int level = PlayerPrefs.GetInt ("Current");
		int reachedLevel;
		if (mode == 2) {
			//Brick
			reachedLevel = PlayerPrefs.GetInt ("MoveBrickLevel");
			// Replaying an earlier level never lowers the saved reached level.
			if (reachedLevel < level) {
				PlayerPrefs.SetInt ("MoveBrickLevel", level);
			}
			giveStars (level, mode);
		} else if (mode == 3) {
			//Hurdle
			reachedLevel = PlayerPrefs.GetInt ("MoveHurdleLevel");
			if (reachedLevel < level) {
				PlayerPrefs.SetInt ("MoveHurdleLevel", level);
			}
			giveStars (level, mode);
		} else if (mode == 4) {
			//Designed
			reachedLevel = PlayerPrefs.GetInt ("DesignedLevel");
			if (reachedLevel < level) {
				PlayerPrefs.SetInt ("DesignedLevel", level);
			}
			giveStars (level, mode);
		}

		int coins = PlayerPrefs.GetInt ("Coins");
		// A fixed 25 coins per win in every mode, including 0 and 1, where no stars are saved.
		coins += 25;
		TopMenuManager.instance.coinTxt.text = coins.ToString ();
		TopMenuManager.instance.starTxt.text = PlayerPrefs.GetInt ("TotalStars").ToString ();
		PlayerPrefs.SetInt ("Coins", coins);

		checkCoinsAchievement ();

		// The event fires only on exact balances. Example: 175 + 25 = 200 fires. Starting at 190,
		// the balance goes 215, 240 and so on through 490 to 515, and never hits 500.
		if (coins == 200 || coins == 300 || coins == 500 || coins == 1000 || coins == 2500 || coins == 5000) {
			//coins collected achievements
			AnalyticsEvent.Custom ("CoinsCollected", new Dictionary<string, object> {
				{ "Coins",coins }
			});
		}
	}

	/// <summary>
	/// Writes this level's star digit into its mode's star string, then rebuilds TotalStars from
	/// scratch as the sum of digits up to each mode's reached level, plus "AdStar". Because the
	/// total is recomputed rather than added to, replays never count twice. Example: BricksStar
	/// begins "321", MoveBrickLevel is 3, the other modes are at 0 and AdStar is 5: the total is 3
	/// + 2 + 1 + 5 = 11.
	/// </summary>
	void giveStars(int level,int mode){
		string modeStars;
		char[] starDigits;
		// Precedence: a skip gives 0, even after a respawn. Otherwise a respawn forces 1, else the
		// shot count sets it: 1 or 2 shots give 3 stars, and 3 or more shots give 2. With zero
		// shots the earlier value stays.
		char starValue='1';//default value is only one star
		if (isLevelSkiped) {
			starValue = '0';
			stars = 0;
		} else {
			stars = 1;
		}
		if (isVideoOnFail && !isLevelSkiped) {
			starValue = '1';
			stars = 1;
		} else if (!isLevelSkiped) {
			if (Fail.instance.totalShooting == 1 || Fail.instance.totalShooting == 2) {//level completed in two shoots only
				starValue = '3';
				stars = 3;
			} else if (Fail.instance.totalShooting >= 3) {//level completed in three or more shoots
				starValue = '2';
				stars = 2;
			} 
		}
		if (mode == 2) {
			modeStars = PlayerPrefs.GetString ("BricksStar");
			// The string holds one digit per level at index level minus 1. It must already be at
			// least as long as the level, or indexing the char array throws
			// IndexOutOfRangeException.
			starDigits = modeStars.ToCharArray ();
			// Level 1 of this mode is always saved as 3, even after a skip or a respawn. The stars
			// field still keeps the computed value for the animations.
			if (level == 1) {
				starDigits [level - 1] = '3';
			} else {
				// Plain assignment, not a maximum: replaying a 3-star level and finishing it in
				// three shots saves 2.
				starDigits [level - 1] = starValue;
			}
			modeStars = new string (starDigits);
			PlayerPrefs.SetString ("BricksStar", modeStars);
		} else if (mode == 3) {
			modeStars = PlayerPrefs.GetString ("HurdlesStar");
			starDigits = modeStars.ToCharArray ();
			if (level == 1) {
				starDigits [level - 1] = '3';
			} else {
				starDigits [level - 1] = starValue;
			}
			modeStars = new string(starDigits);
			PlayerPrefs.SetString ("HurdlesStar", modeStars);
		} else if (mode == 4) {
			modeStars = PlayerPrefs.GetString ("DefinedStar");
			starDigits = modeStars.ToCharArray ();
			// In the designed mode, levels 1 and 2 are both always saved as 3.
			if (level == 1 || level == 2) {
				starDigits [level - 1] = '3';
			} else {
				starDigits [level - 1] = starValue;
			}

			modeStars = new string(starDigits);
			PlayerPrefs.SetString ("DefinedStar", modeStars);
		}
		int totalStars = 0;
		//to calculate all stars earned in every mode
		modeStars = PlayerPrefs.GetString ("BricksStar");
		starDigits = modeStars.ToCharArray ();
		int reachedLevel = PlayerPrefs.GetInt ("MoveBrickLevel");
		// Only the digits of reached levels count toward the total, so digits past the reached
		// level are ignored.
		for (int i = 0; i < reachedLevel; i++) {
			totalStars = totalStars + (int)char.GetNumericValue (starDigits [i]);
		}
		modeStars = PlayerPrefs.GetString ("HurdlesStar");
		starDigits = modeStars.ToCharArray ();
		reachedLevel = PlayerPrefs.GetInt ("MoveHurdleLevel");
		for (int i = 0; i < reachedLevel; i++) {
			totalStars = totalStars + (int)char.GetNumericValue (starDigits [i]);
		}
		modeStars = PlayerPrefs.GetString ("DefinedStar");
		starDigits = modeStars.ToCharArray ();
		reachedLevel = PlayerPrefs.GetInt ("DesignedLevel");
		for (int i = 0; i < reachedLevel; i++) {
			totalStars = totalStars + (int)char.GetNumericValue (starDigits [i]);
		}

		// Stars saved under "AdStar" are added on top of the level stars.
		int adStar=PlayerPrefs.GetInt("AdStar");
		PlayerPrefs.SetInt ("TotalStars", totalStars+adStar);
		// Both ladders read the TotalStars value just saved above.
		checkStarAchievement ();
		checkGameCompleteAchievement ();
	}

	void setWinText ()
	{
		// The regular win panel's labels start at 0, ready for lastWinStart to count them up.
		winEarnedCoin.text = "0";
		winTotalCoin.text = "0";
	}

	void setDemoWinText ()
	{
		// The demo win panel's labels start at 0, ready for demoWinStart to count them up.
		demoWinEarnedCoin.text = "0";
		demoWinTotalCoin.text = "0";
	}

	/// <summary>
	/// custom demo wins add 25 coins
	/// </summary>
	void setCustomWinText ()
	{
		// The balance already includes the 25 added by setWinPlayerPrefs; for example 100 before
		// the win shows 125 here.
		winEarnedCoin.text = "25";
		winTotalCoin.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}

	/// <summary>
	/// Fail/winsorAchievements
	/// Check for mode complete achievement.
	/// if its mode 1
	/// if mode 2
	/// if mode 3
	/// </summary>
	void checkModeCompleteAchievement ()
	{
		// Uses the cached fields. It fires when level 36 of mode 4, 2 or 3 is won or skipped.
		if (mode == 4) {//1st mode = mode 4
			if (level == 36) {
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode1Complete);
			}
		} else if (mode == 2) {//Bricks Games
			if (level == 36) {
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode2Complete);
			}
		} else if (mode == 3) {
			//hurdles
			if (level == 36) {
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode3Complete);
			}
		}
	}

	/// <summary>
	///  Star Achievements
	///star counter reads all the stars earned and gives achievements at each star milestone
	/// </summary>
	void checkStarAchievement ()
	{
		

		// "StarAchievement" counts the milestones already granted, from 0 to 12, in the order 10,
		// 20, 30, 50, 75, 100, 125, 150, 200, 250, 300 and 324 stars. Inside the band holding the
		// total, a chain of separate ifs re-reads the counter each time, so one call grants every
		// missing milestone up to that band in order. Example: counter 1 and 55 stars grant 20, 30
		// and 50, leaving the counter at 4. Fewer than 10 stars grants nothing.
		int totalStar = PlayerPrefs.GetInt ("TotalStars");               
		if (totalStar >= 10 && totalStar < 20) {
			// The first band has a single step, granting the 10-star milestone.
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			}
		} else if (totalStar >= 20 && totalStar < 30) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			}
		} else if (totalStar >= 30 && totalStar < 50) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			}
		} else if (totalStar >= 50 && totalStar < 75) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			}
		} else if (totalStar >= 75 && totalStar < 100) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			}
		} else if (totalStar >= 100 && totalStar < 125) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			}
		} else if (totalStar >= 125 && totalStar < 150) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			}
		} else if (totalStar >= 150 && totalStar < 200) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 7) {
				PlayerPrefs.SetInt ("StarAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars150);
			}
		} else if (totalStar >= 200 && totalStar < 250) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 7) {
				PlayerPrefs.SetInt ("StarAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars150);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 8) {
				PlayerPrefs.SetInt ("StarAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars200);
			}
		} else if (totalStar >= 250 && totalStar < 300) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 7) {
				PlayerPrefs.SetInt ("StarAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars150);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 8) {
				PlayerPrefs.SetInt ("StarAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars200);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 9) {
				PlayerPrefs.SetInt ("StarAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars250);
			}
		} else if (totalStar >= 300 && totalStar < 324) {
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 7) {
				PlayerPrefs.SetInt ("StarAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars150);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 8) {
				PlayerPrefs.SetInt ("StarAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars200);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 9) {
				PlayerPrefs.SetInt ("StarAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars250);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 10) {
				PlayerPrefs.SetInt ("StarAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars300);
			}
		} else if (totalStar >= 324) {
			// From 324 stars the whole chain can run. 324 is the last milestone, and the counter
			// stops at 12.
			if (PlayerPrefs.GetInt ("StarAchievement") == 0) {
				PlayerPrefs.SetInt ("StarAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars10);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 1) {
				PlayerPrefs.SetInt ("StarAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars20);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 2) {
				PlayerPrefs.SetInt ("StarAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars30);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 3) {
				PlayerPrefs.SetInt ("StarAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars50);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 4) {
				PlayerPrefs.SetInt ("StarAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars75);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 5) {
				PlayerPrefs.SetInt ("StarAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars100);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 6) {
				PlayerPrefs.SetInt ("StarAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars125);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 7) {
				PlayerPrefs.SetInt ("StarAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars150);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 8) {
				PlayerPrefs.SetInt ("StarAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars200);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 9) {
				PlayerPrefs.SetInt ("StarAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars250);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 10) {
				PlayerPrefs.SetInt ("StarAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars300);
			} if (PlayerPrefs.GetInt ("StarAchievement") == 11) {
				PlayerPrefs.SetInt ("StarAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.stars324);
			}
		}
	}

	/// <summary>
	/// Coins Collected achievements
	/// </summary>
	void checkCoinsAchievement ()
	{
		// The same ladder on the current balance. "CoinAchievement" goes from 0 to 8 for 200, 500,
		// 1000, 1500, 2000, 3000, 4000 and 5000 coins. The counter never goes down, so spending
		// below a threshold takes nothing back. Example: counter 0 and 1020 coins after a win
		// grant 200, 500 and 1000, leaving the counter at 3.
		int coins = PlayerPrefs.GetInt ("Coins");      
		// Only called from setWinPlayerPrefs, so balances reached by other means are checked at
		// the next win.
		if (coins >= 200 && coins < 500) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			}
		} else if (coins >= 500 && coins < 1000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			}
		} else if (coins >= 1000 && coins < 1500) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			}
		} else if (coins >= 1500 && coins < 2000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 3) {
				PlayerPrefs.SetInt ("CoinAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1500);
			}
		} else if (coins >= 2000 && coins < 3000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 3) {
				PlayerPrefs.SetInt ("CoinAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 4) {
				PlayerPrefs.SetInt ("CoinAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins2000);
			}
		} else if (coins >= 3000 && coins < 4000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 3) {
				PlayerPrefs.SetInt ("CoinAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 4) {
				PlayerPrefs.SetInt ("CoinAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins2000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 5) {
				PlayerPrefs.SetInt ("CoinAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins3000);
			}
		} else if (coins >= 4000 && coins < 5000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 3) {
				PlayerPrefs.SetInt ("CoinAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 4) {
				PlayerPrefs.SetInt ("CoinAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins2000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 5) {
				PlayerPrefs.SetInt ("CoinAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins3000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 6) {
				PlayerPrefs.SetInt ("CoinAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins4000);
			}
		} else if (coins >= 5000) {
			if (PlayerPrefs.GetInt ("CoinAchievement") == 0) {
				PlayerPrefs.SetInt ("CoinAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins200);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 1) {
				PlayerPrefs.SetInt ("CoinAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 2) {
				PlayerPrefs.SetInt ("CoinAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 3) {
				PlayerPrefs.SetInt ("CoinAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins1500);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 4) {
				PlayerPrefs.SetInt ("CoinAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins2000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 5) {
				PlayerPrefs.SetInt ("CoinAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins3000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 6) {
				PlayerPrefs.SetInt ("CoinAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins4000);
			} if (PlayerPrefs.GetInt ("CoinAchievement") == 7) {
				PlayerPrefs.SetInt ("CoinAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.coins5000);
			}
		}
	}

	/// <summary>
	/// check for mode unlock achievements
	/// </summary>
	void checkModeUnlockAchievement (int mode)
	{
		// Maps modes 2, 3 and 4 to their unlock achievements; any other value does nothing.
		if (mode == 2) {
			AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode2Unlocked);
		} else if (mode == 3) {
			AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode3Unlocked);
		} else if (mode == 4) {
			AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.Mode4Unlocked);
		}
	}

	/// <summary>
	/// check for complete game achievements
	/// </summary>
	void checkGameCompleteAchievement ()
	{
		// "GameCompleteAchievement" goes from 0 to 16. It pairs the star thresholds 6, 15, 30, 60,
		// 75, 90, 150, 210, 225, 270, 276, 282, 288, 294, 300 and 324 with GameComplete2 through
		// GameComplete100, in the order the calls appear. As in the star ladder, one call fills in
		// every missing step up to the current band. Example: counter 3 and 80 stars grant
		// GameComplete20 and GameComplete25, leaving the counter at 5.
		int totalStar = PlayerPrefs.GetInt ("TotalStars");
		// Fewer than 6 total stars fall through every band and grant nothing.
		if (totalStar >= 6 && totalStar < 15) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			}
		} else if (totalStar >= 15 && totalStar < 30) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			}
		} else if (totalStar >= 30 && totalStar < 60) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			}
		} else if (totalStar >= 60 && totalStar < 75) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			}
		}  else if (totalStar >= 75 && totalStar < 90) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			}
		} else if (totalStar >= 90 && totalStar < 150) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			}
		} else if (totalStar >= 150 && totalStar < 210) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			}
		} else if (totalStar >= 210 && totalStar < 225) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			}
		} else if (totalStar >= 225 && totalStar < 270) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			}
		} else if (totalStar >= 270 && totalStar < 276) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			}
		} else if (totalStar >= 276 && totalStar < 282) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			}
		} else if (totalStar >= 282 && totalStar <288) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 11) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete94);
			}
		} else if (totalStar >=288 && totalStar <294) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 11) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete94);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 12) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 13);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete96);
			}
		} else if (totalStar >= 294 && totalStar <300) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 11) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete94);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 12) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 13);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete96);
			} if(PlayerPrefs.GetInt("GameCompleteAchievement")==13){
				PlayerPrefs.SetInt("GameCompleteAchievement",14);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete98);
			}
		} else if (totalStar >= 300 && totalStar <324) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 11) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete94);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 12) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 13);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete96);
			} if(PlayerPrefs.GetInt("GameCompleteAchievement")==13){
				PlayerPrefs.SetInt("GameCompleteAchievement",14);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete98);
			}if(PlayerPrefs.GetInt("GameCompleteAchievement")==14){
				PlayerPrefs.SetInt("GameCompleteAchievement",15);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete99);
			}			
		} else if (totalStar >= 324) {
			if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 0) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 1);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete2);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 1) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 2);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete5);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 2) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 3);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete10);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 3) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 4);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete20);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 4) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 5);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete25);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 5) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 6);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete30);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 6) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 7);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete50);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 7) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 8);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete70);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 8) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 9);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete75);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 9) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 10);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete90);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 10) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 11);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete92);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 11) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 12);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete94);
			} if (PlayerPrefs.GetInt ("GameCompleteAchievement") == 12) {
				PlayerPrefs.SetInt ("GameCompleteAchievement", 13);
				AchievementsScript.instance.checkAcheivement (AchievementsScript.achievementValues.GameComplete96);
			} if(PlayerPrefs.GetInt("GameCompleteAchievement")==13){
				PlayerPrefs.SetInt("GameCompleteAchievement",14);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete98);
			}if(PlayerPrefs.GetInt("GameCompleteAchievement")==14){
				PlayerPrefs.SetInt("GameCompleteAchievement",15);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete99);
			}if(PlayerPrefs.GetInt("GameCompleteAchievement")==15){
				PlayerPrefs.SetInt("GameCompleteAchievement",16);
				AchievementsScript.instance.checkAcheivement(AchievementsScript.achievementValues.GameComplete100);
			}
		}
	}


	#region skipLevels
	/// <summary>
	/// show warning if player has not enough coins to skip 250
	/// bring skip level warning panel
	/// </summary>
	public void showSkipLevelWarning(){
		// skipLevel opens this when the balance is under 250. The countdown stays held until the
		// panel is closed.
		skipLevelPanel.SetActive (true);
		skipLevelImg.GetComponent<DOTweenAnimation> ().DOPlay ();
		skipLevelCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();
	}
	/// <summary>
	/// back to fail video panel 
	/// </summary>
	public void closeSkipLevelWarningPanel(){
		// Brings back the video offer with a refreshed balance and releases the hold. The
		// countdown resumes at its next check, within 0.2 s.
		skipLevelPanel.SetActive (false);
		failVideoImg.SetActive (true);
		failVideoCoins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		respawnPause = false;
	}
	/// <summary>
	/// elgible for skipping level go to the special shop panel from skip and full level
	/// </summary>
	public void yesSkipLevelBtn(){
		// Hides the ball and opens the shop through TopMenuManager. Nothing here changes the
		// coins.
		LevelPortal.instance.ball.SetActive (false);
		TopMenuManager.instance.openShopPanelFromSkip ();
	}
	#endregion

	#region ads
	/// <summary>
	/// showing the ad during when the user completes the level
	/// </summary>
	public void adOnComplete ()
	{
		// Shows the level-complete interstitial on odd levels from 3: 3, 5 and 7 show it, 4 does
		// not, and 1 never does. After showing it, a new request is made so the next call has one
		// loaded. When nothing is loaded, the call is skipped without a retry.
		if (PlayerPrefs.GetInt ("NoAds") != 1) {
			if (level >= 3) {
				if (level % 2 != 0) {
					//Ad Code
					if (levelAd.IsLoaded ()) {
						levelAd.Show ();

						// The next interstitial is requested straight after Show, on the same
						// object.
						AdRequest request = new AdRequest.Builder ().Build ();
						levelAd.LoadAd (request);
					}
				}
			}
		}
	}
	#endregion


	/// <summary>
	/// Finished and Skipped both report AdComplete(true). Failed, or any other result, sends
	/// nothing.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			AnalyticsEvent.AdComplete (true);
			break;
		case ShowResult.Skipped:
			AnalyticsEvent.AdComplete (true);
			break;
		}
	}
	//reloads the interstitial once it is closed
	void interstitialHandler (string eventName, string message)
	{
		// Other events are ignored, and the handler stays attached until the ad closes.
		if (eventName == AdmobEvent.onAdClosed) {
			// Detaching before reloading keeps exactly one handler per shown ad, because
			// failVideoYes attaches a new one on every show.
			Admob.Instance ().interstitialEventHandler -= interstitialHandler;
			Admob.Instance ().loadInterstitial ();
		} 
	}
	/// <summary>
	/// The last panel passed to closeSpecialOffer(GameObject), read 0.5 s later. A second call
	/// within that time replaces it, so both pending Invokes hide the newer panel.
	/// </summary>
	GameObject offerPanel;
	/// <summary>
	/// Overload for buttons that pass their own panel. The panel is hidden after a 0.5 s Invoke
	/// instead of at once.
	/// </summary>
	public void closeSpecialOffer(GameObject panel){
		offerPanel = panel;
		Invoke ("closeSpecialOfferPanel", 0.5f);
	}
	/// <summary>
	/// Target of that Invoke. The null check skips the hide if no panel was stored or it has since
	/// been destroyed.
	/// </summary>
	void closeSpecialOfferPanel(){
		if (offerPanel != null) {
			offerPanel.SetActive (false);
		}
	}
}
