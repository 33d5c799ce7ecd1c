// Stand-ins for the Java side: Unity's player, the ad SDK and the pay SDK, under the Java classes' full names.
// They print what they would do.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo ("Adunion4Unity.Tests")]

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject ();

		public static void UnitySendMessage (string gameObject, string methodName, string message)
		{
			// Here the message is delivered at once, inside the call; Unity's UnityPlayer queues
			// it for the main thread instead.
			GameObject.Find (gameObject).SendMessage (methodName, message);
		}
	}
}

namespace com.oldsdkcall
{
	using com.unity3d.player;

	public class UnityCallOld
	{
		private static string handleName;
		private static int[] icon;

		public static void init (AndroidJavaObject activity)
		{
			Debug.Log ("+++ UnityCallOld init");
		}

		public static void setHandleName (AndroidJavaObject activity, string name)
		{
			Debug.Log ("+++ UnityCallOld setHandleName: " + name);
			handleName = name;
		}

		public static void showFullAd (AndroidJavaObject activity, string type)
		{
			Debug.Log ("+++ UnityCallOld showFullAd: " + type);
		}

		// the video is watched to the end, and the handle object is told so
		public static void showVideo (AndroidJavaObject activity, string type)
		{
			Debug.Log ("+++ UnityCallOld showVideo: " + type);
			UnityPlayer.UnitySendMessage (handleName, "handleResult", "1," + type);
		}

		public static void MoreGame (AndroidJavaObject activity, string name)
		{
			Debug.Log ("+++ UnityCallOld MoreGame: " + name);
		}

		public static void showExitDialog (AndroidJavaObject activity, string msg)
		{
			Debug.Log ("+++ UnityCallOld showExitDialog: " + msg);
		}

		public static void showAlertDialog (string msg)
		{
			Debug.Log ("+++ UnityCallOld showAlertDialog: " + msg);
		}

		public static void shareFb (AndroidJavaObject activity)
		{
			Debug.Log ("+++ UnityCallOld shareFb");
		}

		public static void showVideoIcon (string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			icon = new [] { x, y, w, h };
		}

		public static void hiddenVideoIcon ()
		{
			icon = null;
		}

		public static bool checkVideoIconClick (float x, float y)
		{
			return icon != null && x >= icon [0] && x <= icon [0] + icon [2] && y >= icon [1] && y <= icon [1] + icon [3];
		}
	}
}

namespace com.aug_payfunc_old.aug_paysdk_old
{
	using com.unity3d.player;

	public class PayCallAugOld
	{
		private static string handleName;
		// no purchase is made here: the answer is unpaid unless a test's own call sets this
		internal static bool paid;

		public static void onCreate (AndroidJavaObject activity)
		{
			Debug.Log ("+++ PayCallAugOld onCreate");
		}

		public static void setHandleName (string name)
		{
			Debug.Log ("+++ PayCallAugOld setHandleName: " + name);
			handleName = name;
		}

		public static void doCharge (int payid)
		{
			doCharge (payid, "");
		}

		public static void doCharge (int payid, string payStr)
		{
			Debug.Log ("+++ PayCallAugOld doCharge: " + payid + " " + (paid ? "paid" : "unpaid"));
			UnityPlayer.UnitySendMessage (handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + payStr);
		}
	}
}
