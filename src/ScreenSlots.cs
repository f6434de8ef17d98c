using System;
using UnityEngine;

/// <summary>
/// The slot screen's root: locks and unlocks its controls and opens the start-game wheel.
/// </summary>
public class ScreenSlots : MonoBehaviour
{
	private static ScreenSlots instance = null;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if (World.player.get_next_wheel_time() <= DateTime.Now)
			Wheel.instance.openWheel(true);
	}

	public static void LockAllButtons()
	{
		foreach (UISpinButtonLocker locker in instance.GetComponentsInChildren<UISpinButtonLocker>(true))
			locker.Lock();
		EnableSpinButtons(false);
	}

	public static void UnlockAllButtons()
	{
		foreach (UISpinButtonLocker locker in instance.GetComponentsInChildren<UISpinButtonLocker>(true))
			locker.Unlock();
		EnableSpinButtons(true);
	}

	/// <summary>
	/// The two spin buttons have no locker: their clicks are taken away and given back here.
	/// </summary>
	static void EnableSpinButtons(bool enable)
	{
		foreach (UISpinButton button in instance.GetComponentsInChildren<UISpinButton>(true))
			button._collider.enabled = enable;
		foreach (SpinButtonManager button in instance.GetComponentsInChildren<SpinButtonManager>(true))
			button.GetComponent<BoxCollider>().enabled = enable;
	}
}
