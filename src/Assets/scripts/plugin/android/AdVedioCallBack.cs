/*
 * A single MonoBehaviour takes the ad SDK's video answers through handleResult and runs the one
 * reward action set by SetCallback. Its reward actions count watched videos toward a free gun in
 * PlayerPrefs or add one of three items, and both then hide the video icon through Adunion4Unity.
 * ShowDelayIcon starts a coroutine that shows an item's icon after a wait; a newer request cancels
 * the pending one.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
	
	public string freeGun01 = "gun01";
	public string freeGun02 = "gun02";
	public string freeGun03 = "gun03";
	public string gunName;
	public UILabel gunTimesLabel;
	public bool isCanShow = true;
	public int itemKey;
	
	private Action callback;
	private IEnumerator iconRoutine;
	
	/// <summary>
	/// Set in Awake, so Instance stays null until an object with this component wakes; a later one
	/// replaces it.
	/// </summary>
	private static AdVedioCallBack mInstance;
	
	public static AdVedioCallBack Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	void Awake ()
	{
		Debug.Log ("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	// "1" first: the video was watched to the end
	public void handleResult(string result){
		Debug.Log ("+++AdVedioCallBack handleResult: " + result);
		if (!string.IsNullOrEmpty (result)) {
			// Only the first comma-separated field decides: "1,2" runs the reward and "0,2" does
			// not.
			string[] message = result.Split(',');
			if(message[0].Equals("1")){
				if(callback!=null) {
					callback();
					// Cleared after one run, so a second watched answer does nothing until
					// SetCallback is called again.
					callback = null;
				}
			}
		}
	}
	
	public void SetCallback(Action action){
		callback = action;
	}

	// the "WATCH 3 VIDEOS" button's message
	public void VideoForGetGun ()
	{
		SetCallback (VideoForGetGunCallBackIcon);
		Adunion4Unity.Instance.ShowVideoAd ("1");
	}

	// one watched video for gunName; the third gives the gun
	public void VideoForGetGunCallBackIcon ()
	{
		// Counted under gunName plus "_TIMES"; for "gun01" going from 2 to 3 the gun becomes owned
		// and the button closes.
		int times = PlayerPrefs.GetInt (gunName + "_TIMES", 0) + 1;
		PlayerPrefs.SetInt (gunName + "_TIMES", times);
		Debug.Log ("+++ VideoForGetGunCallBackIcon: " + gunName + " " + times + "/3");
		if (gunTimesLabel != null) {
			gunTimesLabel.text = times + "/3";
		}
		if (times >= 3) {
			ProfileGunData.GetGunData (gunName).isOwned = true;
			Adunion4Unity.Instance.CloseBtn ();
		}
		Adunion4Unity.Instance.HiddenVideoIcon ();
	}

	public void ShowDelayIcon (string imgName)
	{
		// Stops any routine still waiting, so only the latest request shows an icon after its
		// wait.
		CancelIEIcon ();
		iconRoutine = DelayIcon (imgName);
		StartCoroutine (iconRoutine);
	}

	private IEnumerator DelayIcon (string imgName)
	{
		yield return new WaitForSeconds (3);
		Adunion4Unity.Instance.ShowVideoIcon (imgName, "21", 100, 20, 260, 180, true);
	}

	public void CancelIEIcon ()
	{
		if (iconRoutine != null) {
			StopCoroutine (iconRoutine);
		}
	}

	// the watched video gives item itemKey
	public void VideoCallBackItems ()
	{
		// itemKey must be 1 to 3, giving grenade, bloodbox or boxcopper; any other value throws
		// IndexOutOfRangeException.
		string item = new [] { "grenade", "bloodbox", "boxcopper" } [itemKey - 1];
		PlayerPrefs.SetInt (item, PlayerPrefs.GetInt (item, 0) + 1);
		Debug.Log ("+++ VideoCallBackItems: " + item + " " + PlayerPrefs.GetInt (item));
		Adunion4Unity.Instance.HiddenVideoIcon ();
	}
}
