using UnityEngine;

// Plays the game's and the engine's part; the console shows what each job of the plug-in did.
class Program
{
	static void Main ()
	{
		Adunion4Unity ad = Adunion4Unity.Instance;
		AdVedioCallBack callBack = AdVedioCallBack.Instance;
		ad.ShowFirst ();
		ad.ShowInterValAd ("2");	// skipped on the first play

		// The callback is set before the video, as the watched answer runs it and then clears it.
		callBack.SetCallback (() => ad.ShowVideoRewardDlg (100));
		ad.ShowVideoAd ("1");

		AdPayCallback.Instance.SetCallback ((payid, payStr) => Debug.Log ("+++ game: paid " + payid + " " + payStr));
		ad.Pay (3, "gems");
		// Taking the bonus only on a new day keeps it to once a day.
		if (ad.IsNextDay ()) {
			ad.SetBonusCount ();
		}
		Debug.Log ("+++ game: bonus " + ad.GetBonusCount () + ", next in " + ad.RemainSeconds () + "s");
		ad.AddGoldPurchaseTimes (2);
		Debug.Log ("+++ game: gold purchases " + ad.GetGoldPurchaseTimes (2));

		// the shop's free gun: three clicks on the copied gold button
		GameObject gold = new GameObject { name = "GoldButton" };
		gold.AddComponent<UIButtonMessage> ();
		foreach (string label in new [] { "CostLabel", "BuyLabel" }) {
			GameObject child = new GameObject { name = label };
			child.AddComponent<UILabel> ();
			child.transform.parent = gold.transform;
		}
		// Videos are counted under gunName, so it is set before the clicks.
		callBack.gunName = callBack.freeGun01;
		ad.SetFreeGun (new GameObject (), gold, new GameObject ());
		Debug.Log ("+++ game: button " + ad.NewgoldButtonObj.transform.FindChild ("CostLabel").GetComponent<UILabel> ().text);
		for (int i = 0; i < 3; i++) {
			ad.NewgoldButtonObj.SendMessage ("OnClick");
		}
		Debug.Log ("+++ game: " + callBack.gunName + " owned " + ProfileGunData.GetGunData (callBack.gunName).isOwned + ", button shown " + ad.NewgoldButtonObj.activeSelf);

		// the next free gun's icon, touched
		ad.ShowVideoIcon (Adunion4Unity.IconType.freeGun);
		Touch (150, 100);
		if (ad.CheckInVideoIconArea ()) {
			ad.ShowVideoAd ("1");
		}

		// an item's icon, shown after its wait, touched
		ad.ShowVideoIcon (Adunion4Unity.IconType.threeItems);
		// No new touch is made: the one at (150, 100) still stands and lies in the item icon's
		// 100–360 by 20–200 area, shown once its wait ends here.
		MonoBehaviour.RunCoroutines ();
		if (ad.CheckInVideoIconArea ()) {
			ad.ShowVideoAd ("1");
		}

		ad.Toast ("See you");
		ad.MoreGame ();
		ad.FbShare ();
		ad.ExitGame ();
	}

	static void Touch (float x, float y)
	{
		Input.touches = new [] { new Touch { position = new Vector2 { x = x, y = y }, phase = TouchPhase.Began } };
	}
}
