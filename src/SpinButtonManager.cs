/*
 * Drives the spin button's look and press handling: releasing the button sends a spin, holding it
 * longer than pressedTime turns auto-spin on and spins, and pressing while auto mode is on turns
 * auto-spin off. The label layout follows the auto-spin event from UISpinButton: the spin label
 * drops and the auto label appears. The spin label also shows the free-spin count when there is
 * one. Every subscription made in Awake is removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// функционал реализующий взаимодействие с кнопкой SPIN
/// </summary>
public class SpinButtonManager : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it. SetAutoMode and ResetAutoSpinMode return early when it
	/// already has the wanted value, so repeated events don't move the label again.
	/// </summary>
	public static bool isAuto = false;
	public UILabel labelAuto;
	public UILabel labelSpin;
	private bool isPlaying;

	private bool isPressed;
	
	public float pressedTime;

	private float pressBegin;
	
	private void Awake()
	{
		UISpinButton.OnAutoSpinModeEvent += OnAutoSpinModeChanged;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
		Player.onFreeSpinCountChanged += OnFreeSpin;
		// Called once directly so the label is right before the first count-change event arrives.
		OnFreeSpin(World.player.get_free_spins_count());
	}

	void OnAutoSpinModeChanged(bool _autoSpin)
	{
		if (_autoSpin)
		{
			SetAutoMode();
		}
		else
		{
			ResetAutoSpinMode();
		}
	}
	
	/// <summary>
	/// Every release sends a spin, even one after a long press that already spun from Update.
	/// </summary>
	private void OnPress(bool pressed)
	{
		if (pressed)
		{
			pressBegin = Time.time;
		}
		else
		{
			pressBegin = 0;
			SendSpin();
		}
		
		// In auto mode a press only cancels auto-spin. Clearing isPressed keeps Update from
		// turning auto-spin back on while the button is held.
		if (isAuto && pressed)
		{
			UISlotController.instance.SetAutoSpinMode(false);
			isPressed = false;
		}
		else
		{
			isPressed = pressed;
		}
	
	}

	private void Update()
	{
		// A pressBegin of 0 means no press is being timed.
		if (pressBegin == 0 || !isPressed)
			return;

		// Example: with pressedTime 1 and a press at time 10, the first frame past 11 turns auto
		// on and spins once. Resetting both fields stops it firing again during the same hold.
		if (Time.time - pressBegin > pressedTime && isPressed)
		{
			UISlotController.instance.SetAutoSpinMode(true);
			SendSpin();
			isPressed = false;
			pressBegin = 0;
		}
	}


	private void SendSpin()
	{
		UISlotController.instance.Spin();
		
	}

	private void ResetAutoSpinMode()
	{
		if (!isAuto)
			return;
	
		isAuto = false;
		labelAuto.alpha = 0;
		Vector3 pos = labelSpin.transform.localPosition;
		pos.y = 0;
		labelSpin.transform.localPosition = pos;

		
		isPressed = false;
	}

	private void SetAutoMode()
	{
		if (isAuto)
			return;
		

		isAuto = true;
		Vector3 pos = labelSpin.transform.localPosition;
		// Moves the spin label down 14 units to make room for the auto label; ResetAutoSpinMode
		// puts it back at y = 0.
		pos.y = -14;
		labelSpin.transform.localPosition = pos;
		labelAuto.alpha = 1;
	}
	
	
	private void OnSpinEvent () {
		isPlaying = true;
	}
	
	
	private void OnStopEvent () {
		isPlaying = false;
	}

	private void OnFreeSpin(int free_count)
	{
		// A count above zero shows "free:" plus the count, so 3 gives "free:3"; zero or less shows
		// "SPIN".
		labelSpin.text = (free_count > 0) ?  "free:" + free_count : "SPIN";
	}


	private void OnDestroy()
	{
		UISpinButton.OnAutoSpinModeEvent -= OnAutoSpinModeChanged;
		
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
		Player.onFreeSpinCountChanged -= OnFreeSpin;
	}
}
