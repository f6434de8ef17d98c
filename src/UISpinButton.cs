/*
 * Spin and stop button. A click spins, or stops once the controller signals that stopping is
 * allowed; holding for one second clicks and then turns auto-spin on if a spin is running. Static
 * AutoMode stores the auto flag and raises OnAutoSpinModeEvent for listeners. Controller events
 * switch the label between spin and stop and lock or unlock the button, which disables its
 * collider and grays its widgets. Subscriptions from Awake are dropped in OnDestroy.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// functionality of SPIN button
/// </summary>
public class UISpinButton : MonoBehaviour {
	
	public delegate void EventBool(bool _auto);
	
	public static bool m_autoMode = false;

	/// <summary>
	/// Setting the property raises the event even when the value is unchanged; writing m_autoMode
	/// directly skips the event.
	/// </summary>
	public static bool AutoMode
	{
		get { return m_autoMode; }
		set {
				m_autoMode = value;
				if(OnAutoSpinModeEvent != null)
				OnAutoSpinModeEvent(value);
			}
	}
	public static event UISpinButton.EventBool OnAutoSpinModeEvent;

	public BoxCollider _collider;

	public UILabel labelSpin; 
    public GameObject labelHold; 
	
	private bool isPressed;
	
	private TweenValueInt tweener;
	
	private bool disClick = false;
	
	/// <summary>
	/// Set after a long press so the click that arrives on release is ignored. releaseDelay clears
	/// it at the end of the frame after release.
	/// </summary>
	private bool longPrass = false;
	
	
	private bool isOver;
	public Light buttonLight;
	
	private UIWidget[] widgets = new UIWidget[0];
	private bool isStopButton = false;
	
	private void Awake()
	{
		widgets = gameObject.GetComponentsInChildren<UIWidget>();
		
		UISlotController.OnSpinCancelEvent += OnSpinCancelEvent;
		UISlotController.OnSpinEvent += OnSpinEvent;
		UISlotController.OnStopEvent += OnStopEvent;
		UISlotController.OnCanStopEvent += OnCanStopEvent;
	}
	
	private void OnSpinEvent()
	{
		// In auto mode the button stays usable during spins so it can be pressed.
		if(!m_autoMode)
			LockWidgets(true);
	}
	
	private void OnSpinCancelEvent()
	{
		isStopButton = false;
		LockWidgets(false);
	}
	
	
	private void OnStopEvent()
	{
		// After a stop, the button stays locked while auto-spin continues and unlocks otherwise.
		LockWidgets(m_autoMode);
		labelSpin.text = Localization.Get("lbl_spin");
		labelHold.SetActive(true);

		isStopButton = false;
	}
	
	/// <summary>
	/// возможность остановки
	/// </summary>
	private void OnCanStopEvent()
	{
		labelSpin.text = Localization.Get("lbl_stop");
        labelHold.SetActive(false);
		LockWidgets(false);
		isStopButton = true;
	}
	
	private void OnClick()
	{
		if(longPrass) return;
		
		if (isStopButton)
		{
			UISlotController.instance.Stop();
			AutoMode = false;
			LockWidgets(true);
		}
		else
		{
			// Marked as a stop button at once, so a further click calls Stop.
			isStopButton = true;
			
			LockWidgets(true);
			
			UISlotController.instance.Spin();
		}
	}

	private void OnPress (bool isPressed)
	{
		this.isPressed = isPressed;
		
		if (isPressed)
			StartCoroutine(longPress());
		else 
		{
			StartCoroutine(releaseDelay());
		}
	}
	
	private IEnumerator releaseDelay()
	{
		// Waiting until the end of the frame lets the release's OnClick still see longPrass as
		// true.
		yield return new WaitForEndOfFrame();
		longPrass = false;
	}
	
	private IEnumerator longPress()
	{
		float duration = 0f;
		
		// Adds scaled frame time while held. An early release sets isPressed false and ends the
		// loop without any action.
		while (duration < 1f && isPressed)
		{
			duration += Time.deltaTime;
			yield return null;
		}
		
		if (duration >= 1f)
		{
			// OnClick runs before longPrass is set, so the hold's own spin or stop still goes
			// through; auto-spin turns on only when it did (too few coins cancel the spin).
			OnClick();
			longPrass = true;
			if (UISlotController.isPlaying)
				AutoMode = true;
		}
	}
	
	
	
	private void LockWidgets(bool _lock)
	{
		if(_collider != null)
			_collider.enabled = !_lock;
		
		for(int i = 0; i < widgets.Length; i++)
		{
			widgets[i].color = (_lock) ? Color.gray : Color.white;
		}
	}
	
	
	private void OnDestroy()
	{
		UISlotController.OnSpinCancelEvent -= OnSpinCancelEvent;
		UISlotController.OnSpinEvent -= OnSpinEvent;
		UISlotController.OnStopEvent -= OnStopEvent;
		UISlotController.OnCanStopEvent -= OnCanStopEvent;
	}
}
