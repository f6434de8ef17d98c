/*
 * Opens window prefabs whose names match EGameWindow values under this root object, and runs a
 * queue of windows one at a time. Awake stores the single static instance and empties the queue,
 * so every static call needs Awake to have run first. add_window_to_show_list fills the queue,
 * show_windows_list opens its head, and OnWindowClose, given the list's window, drops the head and
 * opens the next one or runs the stored callback once the queue is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the UI root: opens windows from their prefabs (named after EGameWindow values) and shows
/// queued windows one after another.
/// </summary>
public class WindowManager : MonoBehaviour
{
	public GameObject[] windows;

	private static WindowManager instance = null;
	// Queued windows; the first one is on screen while the list is shown, and stays counted until
	// it closes.
	private static List<WindowData> show_list = new List<WindowData>();
	private static WindowBase list_window = null;
	private static Action on_list_done = null;

	public static int WindowsCountInList
	{
		get { return show_list.Count; }
	}

	void Awake()
	{
		instance = this;
		show_list.Clear();
	}

	private static GameObject get_prefab(EGameWindow type)
	{
		// The first prefab whose name equals the enum value's name wins; null when none matches.
		return Array.Find(instance.windows, w => w.name == type.ToString());
	}

	public static WindowBase show_window(EGameWindow type, object init_params = null)
	{
		GameObject copy = Instantiate(get_prefab(type));
		copy.transform.parent = instance.transform;
		copy.name = type.ToString();
		WindowBase window = copy.GetComponent<WindowBase>();
		window.windowData = new WindowData { type = type, init_params = init_params };
		window.Init(init_params);
		window.show();
		return window;
	}

	public static void add_window_to_show_list(EGameWindow type, object init_params = null)
	{
		// A queued type is skipped only when its prefab's OnlyOneInList says so; otherwise the
		// same type can be queued twice.
		if (show_list.Exists(x => x.type == type) && get_prefab(type).GetComponent<WindowBase>().OnlyOneInList())
			return;
		show_list.Add(new WindowData { type = type, init_params = init_params });
	}

	public static void show_windows_list(Action onDone)
	{
		on_list_done = onDone;
		// While a list window is already open, only the callback is replaced and the open window
		// stays.
		if (list_window == null)
			list_window = show_window(show_list[0].type, show_list[0].init_params);
	}

	public static void OnWindowClose(WindowBase window)
	{
		// Windows opened directly by show_window leave the queue untouched.
		if (window == list_window)
		{
			show_list.RemoveAt(0);
			list_window = null;
			if (show_list.Count > 0)
				list_window = show_window(show_list[0].type, show_list[0].init_params);
			else if (on_list_done != null)
			{
				// The callback is cleared before it runs, so a callback that starts a new list
				// keeps the callback it sets.
				Action done = on_list_done;
				on_list_done = null;
				done();
			}
		}

		// This check runs for every closing window, queued or not.
		if (window.CanShowBanner() && SpinCounter.CheckPromo())
			show_window(EGameWindow.wnd_banner, PromoController.Load());
	}
}
