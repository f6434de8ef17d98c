// NGUI replacement: small working stand-in written from its callers (not NGUI's code). EventDelegate: callback lists.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback callback)
	{
		mCallback = callback;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		Add(list, callback);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A copy: a callback may change the list (e.g. SetOnFinished while finishing).
		foreach (EventDelegate d in list.ToArray())
		{
			if (d.mCallback != null) d.mCallback();
		}
	}
}
