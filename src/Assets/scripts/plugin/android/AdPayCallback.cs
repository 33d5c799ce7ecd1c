/*
 * Receives payment results as comma-separated text and, when the first field is "1", passes the
 * parsed id and third field once to the callback from SetCallback.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
	
	private Action<int, string> callback;
	
	private static AdPayCallback mInstance;
	
	public static AdPayCallback Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	void Awake ()
	{
		Debug.Log ("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void handleResult(string result){
		Debug.Log ("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty (result)) {
			string[] message = result.Split(',');
			if(message[0].Equals("1")){
				Debug.Log ("+++AdPayCallback payid : " + message [1]);
				Debug.Log ("+++AdPayCallback payStr : " + message [2]);
				// The callback is cleared after one use, so each payment needs SetCallback again;
				// "1,5,ok" calls it with 5 and "ok".
				if(callback!=null) {
					callback(int.Parse(message [1]), message [2]);
					callback = null;
				}
			}
		}
	}
	
	public void SetCallback(Action<int,string> action){
		callback = action;
	}
}
