/*
 * Shows the last win amount and, while free spins remain, a free-spin counter beneath the reels.
 * The win label shrinks from font size 102 to 76 to share space with the counter. Either label may
 * be unassigned and is then skipped.
 */
using UnityEngine;

/// <summary>
/// отображение надписи выигрыша под барабанами
/// </summary>
public class WinManager : MonoBehaviour {
	
	public UILabel label_win_coins;
	public UILabel label_free_spins;
	
	
	private void Awake()
	{
		UISlotController.OnWinEvent += OnWinEvent;
		Player.onFreeSpinCountChanged += onFreeSpinCountChanged;
	}

	void Start()
	{
		// Applies the current count once so the layout is right before any change event.
		onFreeSpinCountChanged(World.player.get_free_spins_count());
	}

	private void OnWinEvent(UISlotController.WinInfo winInfo)
	{
		if(label_win_coins != null)
			label_win_coins.text = string.Format("{0:0.##}", winInfo.coins);
	}

	private void onFreeSpinCountChanged(int count)
	{
		if(count == 0)
		{
			if(label_win_coins != null)
				label_win_coins.fontSize = 102;
			if(label_free_spins != null)
				label_free_spins.gameObject.SetActive(false);
		}
		else
		{
			if(label_free_spins != null)
			{
				label_free_spins.gameObject.SetActive(true);
				label_free_spins.text = "free spins x" + count;
			}
			if(label_win_coins != null)
				label_win_coins.fontSize = 76;
		}
	}

	private void OnDestroy()
	{
		UISlotController.OnWinEvent -= OnWinEvent;
		Player.onFreeSpinCountChanged -= onFreeSpinCountChanged;
	}
	
}
