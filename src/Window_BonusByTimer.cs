/*
 * Popup announcing a timed bonus. Init reads an object array of amount, title and text, optionally
 * followed by sprite name, shadow flag and particle-camera flag. Once shown, it counts the bonus
 * label up and closes itself three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Window_BonusByTimer : WindowBase
{
	public UILabel labelBonus;
	public UILabel labelText;
	public UILabel labelTitle;
	public UISprite sprite;
	private int bonusAmount;
	public GameObject partCam;
	
	private string spriteName = "mark_empty";
	
	public override EGameWindow GetWindowType()
	{
		return EGameWindow.wnd_bonus_by_timer;
    }

    public override void OnWindowShow()
    {
        base.OnWindowShow();
		StartCoroutine(hideDelayed());
    }

	public override void Init(object init_params)
	{
		base.Init(init_params);

		// The array needs at least three elements typed int, string, string. More than three
		// requires six, since elements 4 and 5 are cast to bool; wrong types throw
		// InvalidCastException.
		object[] parameters = (object[])init_params;
		bonusAmount = (int)parameters[0];

		labelTitle.text = (string)parameters[1];
		labelText.text = (string)parameters[2];

		if(parameters.Length > 3) 
		{
			spriteName = (string)parameters[3];
			backgound_shadow.gameObject.SetActive((bool)parameters[4]);
			partCam.SetActive((bool)parameters[5]);
		}
		sprite.spriteName = spriteName;
    }
	
	internal override bool CanShowBanner()
	{
		return true;
	}
	
	private IEnumerator hideDelayed()
	{
		// Counts the label from 0 to bonusAmount over one second, with no decimals.
		TweenValue.BeginUILabel(labelBonus.gameObject, labelBonus.transform, 1f, 0, bonusAmount, "{0:0}");
		
		yield return new WaitForSeconds(3f);
		
		hide();
	}

	public override void hide()
	{
		base.hide();
	}
	
}
