/*
 * Base class for popup windows. Awake sets the background shadow alpha and shrinks the window to
 * 1% scale; show plays a sound and scales the window up, and hide plays a sound, fades the shadow
 * and scales it down. Each tween reports back by method name (OnWindowShow, OnEndHide), and
 * without a window transform those run at once. OnEndHide runs the subclass hook, notifies
 * WindowManager and any close callback, and then destroys the object. Subclasses override the
 * type, banner and hook methods.
 */
using System;
using UnityEngine;

public class WindowBase : MonoBehaviour
{
	public WindowData windowData;
	public Transform window;
	public UISprite backgound_shadow;

    public bool custom_sound_open = false;
    /// <summary>
    /// When custom_sound_open is set, an empty name means no sound rather than the default one.
    /// </summary>
    public string sound_name_open = string.Empty;

    public bool custom_sound_close = false;
    public string sound_name_close = string.Empty;

	internal virtual float get_shadow_alfa()
	{
		return 0.66f;
	}

	public virtual EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_invalid;
	}

	internal virtual bool CanShowBanner()
	{
		return false;
	}

	public virtual bool OnlyOneInList()
	{
		return true;
	}

	public virtual void Init( object init_params )
	{

	}
	
	private void Awake()
	{
		if( backgound_shadow != null )
            TweenAlpha.Begin(backgound_shadow.gameObject, 0f, get_shadow_alfa());
		
		// The window starts almost invisible so that show's scale tween to Vector3.one opens it
		// up; z stays 1.
		if( window != null )
			window.transform.localScale = new Vector3( 0.01f, 0.01f, 1f );
	}
	
	public void show()
	{
        if (custom_sound_open) 
        {
            if (sound_name_open != string.Empty)
                  SoundManager.PlayFX(sound_name_open);
        }
        else
        {
            SoundManager.PlayFX("window-open");
        }

        	if( window != null )
		{
			SlotTweenScale tween = SlotTweenScale.Begin( window.gameObject, ETweenType.window_show, Vector3.one );
			tween.eventReciever = gameObject;
			// The tween calls this method by name on eventReciever when it finishes, so the name
			// has to match.
			tween.functionName = "OnWindowShow";
		}
		else
			OnWindowShow();
	}
	
	public virtual void OnWindowShow()
	{
		EGameWindow w_type = GetWindowType();
		// The banner appears only for the settings and help windows, and only when the "disable
		// ads" flag is off; OnEndHide hides it under the same test.
		if( ( !World.GetBool( "disable ads" ) && ( w_type.Equals( EGameWindow.wnd_settings ) || w_type.Equals( EGameWindow.wnd_help ) ) ) )
			GoogleAdsHandler.ShowBanner();
	}

	public virtual void hide()
	{
        if (custom_sound_close) 
        {
            if (sound_name_close != string.Empty)
                SoundManager.PlayFX(sound_name_close);
        }
        else
        {
            SoundManager.PlayFX("window-close");
        }

		if( backgound_shadow != null )
            TweenAlpha.Begin(backgound_shadow.gameObject, 0f, 0f);
		
		if( window != null )
		{
            SlotTweenScale tween = SlotTweenScale.Begin(window.gameObject, ETweenType.window_hide, Vector3.one);
			tween.eventReciever = gameObject;
			tween.functionName = "OnEndHide";
		}else
			OnEndHide();
	}
	
	private void OnEndHide()
	{
		// The subclass hook runs first, while the object still exists, then WindowManager and the
		// callback are notified, and Destroy comes last.
		OnWindowClose();
		
		WindowManager.OnWindowClose( this );

		if( OnWindowCloseAction != null )
			OnWindowCloseAction ( windowData );
		
		EGameWindow w_type = GetWindowType();
		if( (!World.GetBool( "disable ads" ) &&  ( w_type.Equals( EGameWindow.wnd_settings ) ||  w_type.Equals( EGameWindow.wnd_help ) ) ) )
			GoogleAdsHandler.HideBanner();
		
		Destroy( gameObject );
	}

	public virtual void OnWindowClose()
	{
		
	}
	
	public virtual void OnBack()
	{
		hide();
	}
	
	/// <summary>
	/// Optional callback that receives this window's windowData when it closes.
	/// </summary>
	internal System.Action<WindowData> OnWindowCloseAction;
}
