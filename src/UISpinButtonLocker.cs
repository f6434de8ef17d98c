/*
 * Dims and disables a control while a round spins and restores it when the round stops or is
 * cancelled, with optional holds during free spins and auto-spin. Awake records each child
 * widget's colour before the first free-spin check, since LockWidgets restores those colours.
 * Unlock is skipped while auto mode is on. LockWidgets refuses to unlock while an enabled hold
 * applies, and does nothing while stayLocked is set.
 */
using UnityEngine;


public class UISpinButtonLocker : MonoBehaviour
{
    public bool includeLabels;
	public BoxCollider _collider;
    public bool lock_on_free_spins = false;
    public bool lock_on_auto_spins = false;
    /// <summary>
    /// When set, LockWidgets returns at once, so the control keeps whatever state it has.
    /// </summary>
    public bool stayLocked = false;
	private Color[] startColors;

    private bool is_locked = false;
    private bool is_locked_free_spins = false;
    private bool is_locked_auto_spins = false;
	private UIWidget[] widgets = new UIWidget[0];

	void Awake()
	{
		UISlotController.OnSpinEvent		+= Lock;
		UISlotController.OnStopEvent		+= Unlock;
		UISlotController.OnSpinCancelEvent 	+= Unlock;
        UISpinButton.OnAutoSpinModeEvent    += OnAutoSpin;
        Player.onFreeSpinCountChanged       += OnFreeSpin;

		if (_collider == null)
		{
			_collider = gameObject.GetComponent<BoxCollider>();
		}

		widgets = gameObject.GetComponentsInChildren<UIWidget>();
		startColors = new Color[widgets.Length];
		for (int i = 0; i < widgets.Length; i++)
        {
            startColors[i] = widgets[i].color;
        }
        OnFreeSpin(World.player.get_free_spins_count());
    }

    void OnFreeSpin(int count)
    {
        bool locked = (count > 0);
        
        if (!lock_on_free_spins) return;
        is_locked_free_spins = locked;
        LockWidgets(locked);
    }

    void OnAutoSpin(bool autoSpin)
    {
        if (!lock_on_auto_spins) return;
        // Only records the hold; the widgets change on the next lock or unlock request.
        is_locked_auto_spins = autoSpin;
    }
    public void Lock()
    {
        LockWidgets(true);
    }

    public void Unlock()
    {
        if (!UISpinButton.AutoMode)  LockWidgets(false);
    }

    void LockWidgets(bool _lock)
    {
        if (stayLocked) return;
        if (lock_on_auto_spins && is_locked_auto_spins && !_lock) return;
        if (lock_on_free_spins && !_lock && is_locked_free_spins) return; 
        // Repeated requests for the current state return here, so locking only ever reads colours
        // from unlocked widgets.
        if (_lock && is_locked || !_lock && !is_locked) return;
        is_locked = _lock;

        if (_collider != null)
        {
            _collider.enabled = !_lock;
        }

        for (int i = 0; i < widgets.Length; i++)
        {
            // Labels keep their colour unless includeLabels is set.
            if (!includeLabels && (widgets[i] is UILabel)) continue;
            float h=0, s=0, v=0;
            Color.RGBToHSV(widgets[i].color,out h,out s,out v);            
            // Locked widgets keep their hue, saturation and alpha at half brightness; unlocking
            // puts back the colours taken in Awake.
            Color dimmed = Color.HSVToRGB(h,s,0.5f);
            dimmed.a = widgets[i].color.a;
            widgets[i].color = _lock ? dimmed : startColors[i];
            
        }
    }


	void OnDestroy()
	{
		UISlotController.OnSpinEvent		-= Lock;
		UISlotController.OnStopEvent		-= Unlock;
		UISlotController.OnSpinCancelEvent 	-= Unlock;
        UISpinButton.OnAutoSpinModeEvent    -= OnAutoSpin;
        Player.onFreeSpinCountChanged       -= OnFreeSpin;

    }
}
