using System;
using System.IO;
using UnityEngine;
using Xunit;

// One Instance and static state for all: the tests stay in this one class, so that none runs in parallel.
public class Adunion4UnityTests
{
	private static readonly StringWriter console = new StringWriter ();
	private static readonly string startLog;
	private static readonly int startPlays;
	private static readonly Adunion4Unity ad;

	// the game starts
	static Adunion4UnityTests ()
	{
		Console.SetOut (console);
		ad = Adunion4Unity.Instance;
		startLog = console.ToString ();
		startPlays = PlayerPrefs.GetInt ("PLAYTIMES");
	}

	public Adunion4UnityTests ()
	{
		console.GetStringBuilder ().Clear ();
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
}
