/*
 * Wraps two Java classes, an ad class and a pay class, behind a lazily created singleton whose
 * first access runs Init. Init loads both classes, fetches the Unity activity, starts both Java
 * sides, creates the video and pay callback GameObjects, and tells each Java side the object's
 * name. Most methods then forward to static Java calls, usually passing the activity. The rest
 * keep daily-bonus dates, purchase flags and free-gun video counts in PlayerPrefs. They also build
 * a cloned "watch videos" button, sharing state (gunName, gunTimesLabel, callbacks) with
 * AdVedioCallBack.Instance.
 */
using System;
using UnityEngine;

public class Adunion4Unity
{
	
	private static Adunion4Unity mInstance;
	private readonly string AndroidAdClassName = "com.oldsdkcall.UnityCallOld";
	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
	private readonly string AndroidPayClassName = "com.aug_payfunc_old.aug_paysdk_old.PayCallAugOld";
	private AndroidJavaClass mAndroidAdClass;
	private AndroidJavaClass mAndroidPayClass;
	private AndroidJavaObject mActivity;
	private bool isShowVideoIcon = false;
	
	/// <summary>
	/// The first access builds the instance and runs Init once; later accesses reuse it, so the
	/// callback objects and the launch count are created once per process.
	/// </summary>
	public static Adunion4Unity Instance {
		get {
			if (mInstance == null) {
				mInstance = new Adunion4Unity ();
				mInstance.Init ();
			}
			return mInstance;
		}
	}

	private void Init ()
	{
		if (null == mAndroidAdClass) {
			mAndroidAdClass = new AndroidJavaClass (AndroidAdClassName);
		}
		if(null == mAndroidPayClass) {
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
		}
		// The activity must be fetched before the init and onCreate calls below; if it stays null
		// those calls are skipped.
		if (null == mActivity) {	
			AndroidJavaClass player = new AndroidJavaClass (UnityPlayerName);
			try {
				mActivity = player.GetStatic<AndroidJavaObject> ("currentActivity");
			} finally {
				if (player != null)
					player.Dispose ();
			}
		}
		if (mAndroidAdClass != null && mActivity != null) {
			this.mAndroidAdClass.CallStatic ("init", mActivity);
		}
		if (mAndroidPayClass != null && mActivity != null) {
			this.mAndroidPayClass.CallStatic ("onCreate", mActivity);
		}
		{
			// The Java side is given this object's name before the component is added, so renaming
			// the object breaks that link.
			var videoCallbackObj = new GameObject ();
			videoCallbackObj.name = "AdVedioCallBack";
			SetHandleName (videoCallbackObj.name);
			videoCallbackObj.AddComponent<AdVedioCallBack> ();
		}
		{
			var payCallbackObj = new GameObject ();
			payCallbackObj.name = "PayCallback";
			if (mAndroidPayClass != null) {
				this.mAndroidPayClass.CallStatic ("setHandleName", payCallbackObj.name);
			}
			payCallbackObj.AddComponent<AdPayCallback> ();
		}
		// Counts this launch in PLAYTIMES, which ShowInterValAd reads.
		RecordTimes ();
	}

	private void SetHandleName (string name)
	{
		// Unlike the pay class call in Init, the ad class also receives the activity along with
		// the name.
		this.mAndroidAdClass.CallStatic ("setHandleName", mActivity, name);
	}
	
	public void ShowBanner (string position)
	{
		Debug.Log ("+++ ShowBanner: " + position);
	}
	
	public void CloseBanner ()
	{
	}
	
	/// <summary>
	/// 展示插屏广告
	/// </summary>
	public void ShowFullScreenAd (string type)
	{
		Debug.Log ("+++ ShowFullScreenAd: " + type);
		this.mAndroidAdClass.CallStatic ("showFullAd", mActivity, type);
	}

	/// <summary>
	/// 展示开屏广告
	/// </summary>
	public void ShowFirst(){
		Debug.Log ("+++ ShowFirst: ");
		// Uses the same Java method as ShowFullScreenAd with the fixed type "10".
		this.mAndroidAdClass.CallStatic ("showFullAd", mActivity, "10");
	}

	/// <summary>
	/// 展示全屏视频广告
	/// </summary>
	/// <param name="type">Type.</param>
	public void ShowVideoAd (string type)
	{
		Debug.Log ("+++ ShowVideoAd: " + type);
		this.mAndroidAdClass.CallStatic ("showVideo", mActivity, type);
	}
	
	/// <summary>
	/// 跳到其他游戏
	/// </summary>
	public void MoreGame ()
	{
		this.mAndroidAdClass.CallStatic ("MoreGame", mActivity, "moregame");
	}
	
	/// <summary>
	/// 退出
	/// </summary>
	public void ExitGame ()
	{
		if (mAndroidAdClass != null) {
			Debug.Log ("+++ ExitGame: ");
			this.mAndroidAdClass.CallStatic ("showExitDialog", mActivity, "Are you sure exit game?");
		}
	}
	
	/// <summary>
	/// 展示toast
	/// </summary>
	/// <param name="msg">Message.</param>
	public void Toast (string msg)
	{
		Debug.Log ("+++ Show Toast:" + msg);
		this.mAndroidAdClass.CallStatic ("showAlertDialog", msg);
	}

	public void ShowVideoRewardDlg (int cash)
	{
		// For cash 50 the message shows 100.
		string msg = string.Format ("Congratulations! Get a double rewards, Gold: {0}", cash * 2);
		Toast (msg);
		
	}

	public void ShowVideoTribleRewardDlg (int cash)
	{
		// Integer division runs first: cash 50 shows 75, but cash 5 shows 6 because 5 / 2 is 2.
		string msg = string.Format ("Congratulations! Get a trible rewards, Gold: {0}", cash / 2 * 3);
		Toast (msg);
		
	}

	public void ShowVideoIcon (string imgName, string position, int x, int y, int w, int h, bool animation)
	{
		Debug.Log ("+++ ShowVideoIcon: " + imgName);
		// The flag is what lets CheckInVideoIconArea ask Java for hit tests.
		isShowVideoIcon = true;
		this.mAndroidAdClass.CallStatic ("showVideoIcon", imgName, position, x, y, w, h, animation);
		
	}

	public void HiddenVideoIcon ()
	{
		Debug.Log ("+++ HiddenVideoIcon");
		AdVedioCallBack.Instance.CancelIEIcon ();
		isShowVideoIcon = false;
		this.mAndroidAdClass.CallStatic ("hiddenVideoIcon");
		
	}

	public void ShowVideoIcon ()
	{
		// Shows the double-reward icon with fixed position type and size.
		ShowVideoIcon ("doublereward_icon", "21", 50, 110, 300, 260, true);
	}

	public void FbShare ()
	{
		Debug.Log ("+++ Share To Fb");
		this.mAndroidAdClass.CallStatic ("shareFb", mActivity);
	}
	
	public bool CheckInVideoIconArea ()
	{
		if (!isShowVideoIcon) {
			return false;
		}
		// Only the first touch, and only in its Began phase, is sent to Java in Unity screen
		// coordinates for the hit test.
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {
			float x = Input.GetTouch (0).position.x;
			float y = Input.GetTouch (0).position.y;
			bool flag = this.mAndroidAdClass.CallStatic<bool> ("checkVideoIconClick", x, y);
			Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
			return flag;
		}
		return false;
	}

	public void Pay(int payid){
		// Does nothing when the pay class failed to load.
		if (mAndroidPayClass != null) {
			Debug.Log ("+++ pay id: " + payid);
			this.mAndroidPayClass.CallStatic ("doCharge", payid);
			
		}
	}

	public void Pay(int payid,string payStr){
		if (mAndroidPayClass != null) {
			Debug.Log ("+++ pay id: " + payid);
			this.mAndroidPayClass.CallStatic ("doCharge", payid,payStr);
			
		}
	}
	
	//每日只能领取一次
	public int GetBonusCount ()
	{
		return PlayerPrefs.GetInt ("BonusCount", 0);
	}

	//检查时间，如果是第二天就可以进行设置
	public bool IsNextDay ()
	{
		DateTime currentTime = System.DateTime.Now;
		string lastDateTime = PlayerPrefs.GetString ("LastBonusDataTime", "");
		// An empty stored value means no bonus was ever taken, so it counts as a new day.
		if (lastDateTime == "") {
			return true;
		}
		DateTime lastTime = DateTime.Parse (lastDateTime);
		// The string written by SetBonusCount is parsed back, and only month and day are compared.
		if (currentTime.Month == lastTime.Month && currentTime.Day == lastTime.Day) {
			return false;
		}
		return true;
	
	}

	public void SetBonusCount ()
	{
		Debug.Log ("+++  SetBonusCount");
		DateTime currentTime = System.DateTime.Now;
		// Stores the time that IsNextDay parses and increments BonusCount.
		PlayerPrefs.SetString ("LastBonusDataTime", currentTime.ToString ());
		int count = PlayerPrefs.GetInt ("BonusCount", 0);
		count++;
		PlayerPrefs.SetInt ("BonusCount", count);
	}

	public int RemainSeconds ()
	{
		DateTime currentTime = System.DateTime.Now;
		// At 23:59:59 this gives 0 + 0 + 1 = 1; at 00:00:00 it gives 82800 + 3540 + 60 = 86400.
		return (23 - currentTime.Hour) * 3600 + (59 - currentTime.Minute) * 60 + (60 - currentTime.Second);
	}
	
	//购买数据
	public int GetCashPurchaseTimes (int index)
	{
		Debug.Log ("+++ GetCashPurchaseTimes: " + index);
		// Keys are the prefix plus the index, so index 2 reads "CashPurchaseTimes2".
		return PlayerPrefs.GetInt ("CashPurchaseTimes" + index, 0);
	}

	public int GetGoldPurchaseTimes (int index)
	{
		Debug.Log ("+++ GetGoldPurchaseTimes: " + index);
		return PlayerPrefs.GetInt ("GoldPurchaseTimes" + index, 0);
	}

	public int GetPackagePurchaseTimes (int index)
	{
		Debug.Log ("+++ GetPackagePurchaseTimes: " + index);
		return PlayerPrefs.GetInt ("PackagePurchaseTimes" + index, 0);
	}

	public void AddCashPurchaseTimes (int index)
	{
		Debug.Log ("+++ AddCashPurchaseTimes: " + index);
		// Sets 1 rather than adding, so the stored value works as a bought flag of 0 or 1.
		PlayerPrefs.SetInt ("CashPurchaseTimes" + index, 1);
	}

	public void AddGoldPurchaseTimes (int index)
	{
		Debug.Log ("+++ AddGoldPurchaseTimes: " + index);
		PlayerPrefs.SetInt ("GoldPurchaseTimes" + index, 1);
	}

	public void AddPackagePurchaseTimes (int index)
	{
		Debug.Log ("+++ AddPackagePurchaseTimes: " + index);
		PlayerPrefs.SetInt ("PackagePurchaseTimes" + index, 1);
	}
	
	public void ShowInterValAd (string adNumber)
	{
		// if not first time
		if (PlayerPrefs.GetInt ("PLAYTIMES") != 1) {
			ShowFullScreenAd (adNumber);
		}
	}

	public void RecordTimes ()
	{
		PlayerPrefs.SetInt ("PLAYTIMES", PlayerPrefs.GetInt ("PLAYTIMES", 0) + 1);
	}

	public void SetFreeGun(GameObject cashButtonObj,GameObject goldButtonObj,GameObject orLabelObj){
		Debug.Log ("+++++ setgun.......");
		// Hides the three original objects and shows the clone, which CreateNewBtn leaves
		// inactive.
		goldButtonObj.SetActive (false);
		cashButtonObj.SetActive (false);
		orLabelObj.SetActive(false);
		CreateNewBtn (goldButtonObj);
		NewgoldButtonObj.SetActive(true);
	}
	
	public GameObject NewgoldButtonObj = null;

	//创造新的金币购买按钮
	public void CreateNewBtn (GameObject goldButtonObj)
	{
		// The clone is made once; later calls only refresh its counter from gunName + "_TIMES",
		// for example "2/3".
		if (NewgoldButtonObj != null) {
			AdVedioCallBack.Instance.gunTimesLabel.text = PlayerPrefs.GetInt (AdVedioCallBack.Instance.gunName + "_TIMES", 0) + "/3";
			return;
		}
		
		//创建一个克隆对象。
		NewgoldButtonObj = (GameObject)UnityEngine.Object.Instantiate (goldButtonObj, goldButtonObj.transform.position, goldButtonObj.transform.rotation);
		if (goldButtonObj.transform.parent != null) {
			Debug.Log ("+++ goldButtonObj.transform.parent== " + goldButtonObj.transform.parent.name);
			NewgoldButtonObj.transform.parent = goldButtonObj.transform.parent;
		}
		Debug.Log ("+++ local Scale== " + NewgoldButtonObj.transform.localScale);
		NewgoldButtonObj.transform.localScale = Vector3.one;
		NewgoldButtonObj.transform.FindChild ("CostLabel").GetComponent<UILabel> ().text = "WATCH 3 VIDEOS";
		NewgoldButtonObj.GetComponent<UIButtonMessage> ().target = AdVedioCallBack.Instance.gameObject; 
		NewgoldButtonObj.GetComponent<UIButtonMessage> ().functionName = "VideoForGetGun";
		AdVedioCallBack.Instance.gunTimesLabel = NewgoldButtonObj.transform.FindChild ("BuyLabel").GetComponent<UILabel> ();
		AdVedioCallBack.Instance.gunTimesLabel.text = PlayerPrefs.GetInt (AdVedioCallBack.Instance.gunName + "_TIMES", 0) + "/3";
		NewgoldButtonObj.SetActive(false);

	}

	public void CloseBtn(){
		if (NewgoldButtonObj != null) {
			NewgoldButtonObj.SetActive(false);
		}
	}

	
	public enum IconType
	{
		freeGun,
		threeItems
	}

	public void ShowVideoIcon (IconType type)
	{
		switch (type) {
		case IconType.freeGun:
			// Process 0 means every free gun is owned, so no icon is shown.
			if (GetFreeGunProcess() == 0) {
				break;
			}
			switch (GetFreeGunProcess()) {
			case 1:
				AdVedioCallBack.Instance.gunName = AdVedioCallBack.Instance.freeGun01;
				break;
			case 2:
				AdVedioCallBack.Instance.gunName = AdVedioCallBack.Instance.freeGun02;
				break;
			case 3:
				AdVedioCallBack.Instance.gunName = AdVedioCallBack.Instance.freeGun03;
				break;
			default:
				break;
			}

			// The icon name gets the stored watch count plus one, so after one watched video for
			// the current gun it ends in "_Icon2".
			ShowVideoIcon (AdVedioCallBack.Instance.gunName + "_Icon" + (GetCurGunProcess () + 1), "21", 100, 20, 260, 180, true);
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoForGetGunCallBackIcon);
			break;
		case IconType.threeItems:
			if(!AdVedioCallBack.Instance.isCanShow){
				return;
			}
			// The integer Range excludes its maximum, so itemKey is 1, 2 or 3, selecting one of
			// three icons.
			AdVedioCallBack.Instance.itemKey = UnityEngine.Random.Range (1, 4);
			switch(AdVedioCallBack.Instance.itemKey){
			case 1:
				AdVedioCallBack.Instance.ShowDelayIcon ("grenade_Icon");
				break;
			case 2:
				AdVedioCallBack.Instance.ShowDelayIcon ("bloodbox_Icon");
				break;
			case 3:
				AdVedioCallBack.Instance.ShowDelayIcon ("boxcopper_Icon");
				break;
			}
			AdVedioCallBack.Instance.SetCallback (AdVedioCallBack.Instance.VideoCallBackItems);

			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// 获取到当前的枪数量
	/// </summary>
	/// <returns>The free gun process.</returns>
	public int GetFreeGunProcess ()
	{
		// Guns are checked in order 01, 02, 03 and the first one not owned is returned as 1 to 3.
		if (!ProfileGunData.GetGunData (AdVedioCallBack.Instance.freeGun01).isOwned) {
			return 1;
		} else if (!ProfileGunData.GetGunData (AdVedioCallBack.Instance.freeGun02).isOwned) {
			return 2;
		} else if (!ProfileGunData.GetGunData (AdVedioCallBack.Instance.freeGun03).isOwned) {
			return 3;
		}
		Debug.Log ("+++ have get all guns!!!");
		return 0;
	}
	
	/// <summary>
	/// 获取当前枪支是否可以领取
	/// </summary>
	/// <returns>The cur gun process.</returns>
	public int GetCurGunProcess ()
	{
		// Reads the stored video count for the gun chosen by GetFreeGunProcess, returning 0 when
		// all guns are owned.
		switch (GetFreeGunProcess ()) {
		case 1:
			return PlayerPrefs.GetInt (AdVedioCallBack.Instance.freeGun01 + "_TIMES", 0);
		case 2:
			return PlayerPrefs.GetInt (AdVedioCallBack.Instance.freeGun02 + "_TIMES", 0);
		case 3:
			return PlayerPrefs.GetInt (AdVedioCallBack.Instance.freeGun03 + "_TIMES", 0);
		default:
			return 0;
		}
	}

	
}
