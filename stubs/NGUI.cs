// Stand-in for NGUI: the label's text and the button's message, as the plug-in uses them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// NGUI sends OnClick to the clicked button
	void OnClick ()
	{
		target.SendMessage (functionName);
	}
}
