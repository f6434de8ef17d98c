// NGUI replacement: small working stand-in written from its callers (not NGUI's code). UIPopupList: a value with change callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue;

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
		}
	}
}
