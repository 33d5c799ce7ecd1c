/*
 * xUnit tests drive Adunion4Unity through the classes under stubs and check what is printed to a
 * captured console and what is stored in PlayerPrefs. The static constructor redirects Console and
 * creates the first Instance before any test, so the start-up log and play count are taken once.
 * xUnit builds a new object per test, and its constructor empties the captured text, so printed
 * holds only that test's output. Tests use their own PlayerPrefs keys, gun names and reset values
 * so that state left by another test does not change their results.
 */
using System;
using System.IO;
using UnityEngine;
using com.aug_payfunc_old.aug_paysdk_old;
using Xunit;
using IconType = Adunion4Unity.IconType;

// One Instance and static state for all: the tests stay in this one class, so that none runs in parallel.
public class Adunion4UnityTests
{
	private static readonly StringWriter console = new StringWriter ();
	/// <summary>
	/// Kept here because the start-up lines are printed once, before any test's constructor clears
	/// the console.
	/// </summary>
	private static readonly string startLog;
	private static readonly int startPlays;
	private static readonly Adunion4Unity ad;

	// the game starts
	static Adunion4UnityTests ()
	{
		Console.SetOut (console);
		ad = Adunion4Unity.Instance;
		startLog = console.ToString ();
		// From empty PlayerPrefs, the first test expects creating Instance to have recorded
		// exactly one play.
		startPlays = PlayerPrefs.GetInt ("PLAYTIMES");
	}

	public Adunion4UnityTests ()
	{
		// Clears the shared buffer rather than replacing it, since Console still writes to this
		// one StringWriter.
		console.GetStringBuilder ().Clear ();
	}

	private static string printed {
		get { return console.ToString (); }
	}

	private static AdVedioCallBack callBack {
		get { return AdVedioCallBack.Instance; }
	}

	private static void TouchAt (float x, float y, TouchPhase phase)
	{
		// Replaces every touch with this single one, so CheckInVideoIconArea sees only it.
		Input.touches = new [] { new Touch { position = new Vector2 { x = x, y = y }, phase = phase } };
	}

	[Fact]
	public void StartInitsBothSdksMakesTheCallbackObjectsAndCountsThePlay ()
	{
		Assert.Contains ("+++ UnityCallOld init", startLog);
		Assert.Contains ("+++ PayCallAugOld onCreate", startLog);
		Assert.Contains ("+++ UnityCallOld setHandleName: AdVedioCallBack", startLog);
		Assert.Contains ("+++ PayCallAugOld setHandleName: PayCallback", startLog);
		Assert.Same (AdVedioCallBack.Instance, GameObject.Find ("AdVedioCallBack").GetComponent<AdVedioCallBack> ());
		Assert.Same (AdPayCallback.Instance, GameObject.Find ("PayCallback").GetComponent<AdPayCallback> ());
		Assert.Equal (1, startPlays);
	}

	[Fact]
	public void FullScreenAdsShowTheSplashAndTheIntervalAdFromTheSecondPlay ()
	{
		ad.ShowFirst ();
		// Reset to 0, so the two RecordTimes calls make plays 1 and 2; the interval ad is skipped
		// on the first and shown on the second.
		PlayerPrefs.SetInt ("PLAYTIMES", 0);
		ad.RecordTimes ();
		ad.ShowInterValAd ("3");
		Assert.DoesNotContain ("showFullAd: 3", printed);
		ad.RecordTimes ();
		ad.ShowInterValAd ("3");
		// Type 10 comes from ShowFirst's splash ad, called at the start of this test.
		Assert.Contains ("showFullAd: 10", printed);
		Assert.Contains ("showFullAd: 3", printed);
	}

	[Fact]
	public void RewardVideoRunsItsCallbackOnce ()
	{
		int runs = 0;
		callBack.SetCallback (() => runs++);
		ad.ShowVideoAd ("1");
		// The video call answers "1" both times, but the callback was cleared after the first, so
		// runs stays 1.
		ad.ShowVideoAd ("1");
		Assert.Equal (1, runs);
	}

	[Fact]
	public void RewardToastsDoubleAndTripleTheGold ()
	{
		ad.ShowVideoRewardDlg (100);
		ad.ShowVideoTribleRewardDlg (100);
		Assert.Contains ("double rewards, Gold: 200", printed);
		Assert.Contains ("trible rewards, Gold: 150", printed);
	}

	[Fact]
	public void ToastExitMoreGamesAndShareReachTheAdSdk ()
	{
		ad.Toast ("hi");
		ad.ExitGame ();
		ad.MoreGame ();
		ad.FbShare ();
		Assert.Contains ("UnityCallOld showAlertDialog: hi", printed);
		Assert.Contains ("UnityCallOld showExitDialog: Are you sure exit game?", printed);
		Assert.Contains ("UnityCallOld MoreGame: moregame", printed);
		Assert.Contains ("UnityCallOld shareFb", printed);
	}

	[Fact]
	public void ChargeRunsThePayCallbackOnlyWhenPaid ()
	{
		string paid = "";
		AdPayCallback.Instance.SetCallback ((payid, payStr) => paid = payid + payStr);
		ad.Pay (5);
		// Unpaid by default, the SDK answers "0,5," and the pay callback is not run.
		Assert.Equal ("", paid);
		PayCallAugOld.paid = true;
		try {
			ad.Pay (7, "gems");
		} finally {
			// Restored in finally so that later tests see unpaid answers even if Pay throws.
			PayCallAugOld.paid = false;
		}
		// The callback joins payid and payStr: 7 and "gems" give "7gems".
		Assert.Equal ("7gems", paid);
	}

	[Fact]
	public void AnswersOtherThanOneGiveNothing ()
	{
		int runs = 0;
		callBack.SetCallback (() => runs++);
		AdPayCallback.Instance.SetCallback ((payid, payStr) => runs++);
		// In the video handler "" and null are stopped by IsNullOrEmpty, and the other two have a
		// first field other than "1".
		foreach (string answer in new [] { "0,1,x", "2,1,x", "", null }) {
			callBack.handleResult (answer);
			AdPayCallback.Instance.handleResult (answer);
		}
		Assert.Equal (0, runs);
	}

	[Fact]
	public void DailyBonusIsCountedOncePerDay ()
	{
		PlayerPrefs.SetInt ("BonusCount", 0);
		// An empty last time counts as a new day; after one SetBonusCount the next bonus is at
		// most 86400 seconds, one day, away.
		PlayerPrefs.SetString ("LastBonusDataTime", "");
		Assert.True (ad.IsNextDay ());
		ad.SetBonusCount ();
		Assert.Equal (1, ad.GetBonusCount ());
		Assert.False (ad.IsNextDay ());
		Assert.InRange (ad.RemainSeconds (), 1, 86400);
		// A last time one day back counts as a new day again.
		PlayerPrefs.SetString ("LastBonusDataTime", DateTime.Now.AddDays (-1).ToString ());
		Assert.True (ad.IsNextDay ());
	}

	[Fact]
	public void PurchaseRecordsAreKeptByKindAndIndex ()
	{
		// Only the index-3 key is reset to 0; the index-2 keys start empty because no other test
		// touches them, so one add reads 1.
		PlayerPrefs.SetInt ("CashPurchaseTimes3", 0);
		ad.AddCashPurchaseTimes (2);
		ad.AddGoldPurchaseTimes (2);
		ad.AddPackagePurchaseTimes (2);
		Assert.Equal (1, ad.GetCashPurchaseTimes (2));
		Assert.Equal (1, ad.GetGoldPurchaseTimes (2));
		Assert.Equal (1, ad.GetPackagePurchaseTimes (2));
		Assert.Equal (0, ad.GetCashPurchaseTimes (3));
	}

	[Fact]
	public void VideoIconTakesATouchThatBeganInsideIt ()
	{
		ad.ShowVideoIcon ();
		TouchAt (100, 200, TouchPhase.Began);
		Assert.True (ad.CheckInVideoIconArea ());
	}

	[Fact]
	public void NoClickOutsideTheIconOnAMovingTouchOrAfterItIsHidden ()
	{
		ad.ShowVideoIcon ();
		TouchAt (10, 10, TouchPhase.Began);
		Assert.False (ad.CheckInVideoIconArea ());
		// A Moved touch inside the area is refused; only a touch in the Began phase counts.
		TouchAt (100, 200, TouchPhase.Moved);
		Assert.False (ad.CheckInVideoIconArea ());
		TouchAt (100, 200, TouchPhase.Began);
		// Hiding the icon clears its area, so the same Began touch no longer hits it.
		ad.HiddenVideoIcon ();
		Assert.False (ad.CheckInVideoIconArea ());
	}

	[Fact]
	public void FreeGunButtonGivesTheGunAfterThreeClickedVideos ()
	{
		// The gold button needs a UIButtonMessage and children named CostLabel and BuyLabel,
		// because SetFreeGun copies it and writes to those labels by name.
		GameObject cash = new GameObject (), gold = new GameObject (), orLabel = new GameObject ();
		gold.AddComponent<UIButtonMessage> ();
		foreach (string name in new [] { "CostLabel", "BuyLabel" }) {
			GameObject label = new GameObject { name = name };
			label.AddComponent<UILabel> ();
			label.transform.parent = gold.transform;
		}
		callBack.gunName = "buttonGun";
		ad.SetFreeGun (cash, gold, orLabel);
		GameObject button = ad.NewgoldButtonObj;
		Assert.False (cash.activeSelf || gold.activeSelf || orLabel.activeSelf);
		Assert.True (button.activeSelf);
		Assert.Equal ("WATCH 3 VIDEOS", button.transform.FindChild ("CostLabel").GetComponent<UILabel> ().text);
		for (int i = 0; i < 3; i++) {
			Assert.Equal (i + "/3", button.transform.FindChild ("BuyLabel").GetComponent<UILabel> ().text);
			// Each OnClick plays one video, which the SDK in stubs/AndroidSdk.cs reports as
			// watched, so the count shown in BuyLabel rises from 0/3 before the first click to the
			// third click.
			button.SendMessage ("OnClick");
		}
		Assert.True (ProfileGunData.GetGunData ("buttonGun").isOwned);
		Assert.False (button.activeSelf);
	}

	[Fact]
	public void FreeGunIconCountsATouchedVideo ()
	{
		callBack.freeGun01 = "iconGun";
		// Starting at one watched video, the icon shows Icon2, since its number is the count plus
		// one; the touched video makes it 2.
		PlayerPrefs.SetInt ("iconGun_TIMES", 1);
		ad.ShowVideoIcon (IconType.freeGun);
		Assert.Contains ("+++ ShowVideoIcon: iconGun_Icon2", printed);
		TouchAt (150, 100, TouchPhase.Began);
		Assert.True (ad.CheckInVideoIconArea ());
		ad.ShowVideoAd ("1");
		Assert.Equal (2, PlayerPrefs.GetInt ("iconGun_TIMES"));
		// The reward hides the icon, so the same touch misses afterwards.
		Assert.False (ad.CheckInVideoIconArea ());
	}

	[Fact]
	public void FreeGunIconTakesTheGunsInOrderAndNoneOnceAllAreOwned ()
	{
		// The assignments set the three fields and fill the list at once; marking each gun owned
		// moves the next ShowVideoIcon to the next gun.
		string[] guns = { callBack.freeGun01 = "orderGun1", callBack.freeGun02 = "orderGun2", callBack.freeGun03 = "orderGun3" };
		foreach (string gun in guns) {
			ad.ShowVideoIcon (IconType.freeGun);
			Assert.Contains ("+++ ShowVideoIcon: " + gun + "_Icon1", printed);
			ProfileGunData.GetGunData (gun).isOwned = true;
		}
		// Cleared so that the checks below see only the call made once all three are owned.
		console.GetStringBuilder ().Clear ();
		ad.ShowVideoIcon (IconType.freeGun);
		Assert.Contains ("+++ have get all guns!!!", printed);
		Assert.DoesNotContain ("ShowVideoIcon", printed);
	}

	[Fact]
	public void ThreeItemsIconShowsAfterItsWaitAndTheVideoGivesTheItem ()
	{
		ad.ShowVideoIcon (IconType.threeItems);
		// The same mapping VideoCallBackItems uses: itemKey 1 is grenade, 2 bloodbox and 3
		// boxcopper.
		string item = new [] { "grenade", "bloodbox", "boxcopper" } [callBack.itemKey - 1];
		int had = PlayerPrefs.GetInt (item);
		// Nothing is shown yet, because DelayIcon is still waiting at its WaitForSeconds.
		Assert.DoesNotContain ("ShowVideoIcon", printed);
		MonoBehaviour.RunCoroutines ();
		Assert.Contains ("+++ ShowVideoIcon: " + item + "_Icon", printed);
		// The point 150,100 lies inside DelayIcon's area, x from 100 to 360 and y from 20 to 200.
		TouchAt (150, 100, TouchPhase.Began);
		Assert.True (ad.CheckInVideoIconArea ());
		ad.ShowVideoAd ("1");
		Assert.Equal (had + 1, PlayerPrefs.GetInt (item));
	}

	[Fact]
	public void ThreeItemsIconStaysHiddenWhenHiddenDuringItsWaitOrNotAllowed ()
	{
		ad.ShowVideoIcon (IconType.threeItems);
		// The test expects hiding to stop the waiting routine, so RunCoroutines shows nothing.
		ad.HiddenVideoIcon ();
		MonoBehaviour.RunCoroutines ();
		// Set back in finally, since callBack and its isCanShow are shared with every other test.
		callBack.isCanShow = false;
		try {
			ad.ShowVideoIcon (IconType.threeItems);
			MonoBehaviour.RunCoroutines ();
		} finally {
			callBack.isCanShow = true;
		}
		Assert.DoesNotContain ("ShowVideoIcon", printed);
	}
}
