/*
 * Shows the total stake, the per-line bet times the line count stored on the player, and lets
 * buttons step the bet or jump to the level maximum. The label is re-read from the player on every
 * level-up and line-count event. The max-bet button also writes the line label owned by
 * LinesCountManager before starting a spin.
 */
using UnityEngine;
public class BetCountManager : MonoBehaviour
{
    public UILabel labelBetTotal;

    void Start()
    {
        SetBetContent();
        Player.onLevelUpdated += OnLevelUp;
		Player.onLinesCountUpdated += OnLinesCountChanged;
        
    }

    void OnLevelUp(int level)
    {
        // A level-up resets both the bet and the lines to the new level's maxima before the label
        // is redrawn.
        World.player.set_last_bet(GameData.max_bet(level));
        World.player.set_last_bet_lines(GameData.max_lines(level));
        SetBetContent();
    }
    
    void OnLinesCountChanged(int count)
    {
        SetBetContent();        
    }

    void SetBetContent()
    {
		float bet = World.player.get_last_bet();
		float lines = World.player.get_last_bet_lines();
        float total = bet * lines;
        // The format keeps up to two decimals and drops trailing zeros, so a bet of 0.25 on 20
        // lines shows 5.
        if (labelBetTotal != null) labelBetTotal.text = string.Format("{0:0.##}", total);
    }

    public void on_button_bet()
    {
        float	bet = GameData.next_bet(World.player.get_last_bet(), World.player.get_level());
        World.player.set_last_bet(bet);
        SetBetContent();
    }

    public void on_button_bet_max()
    {
        float bet = GameData.max_bet(World.player.get_level());
        World.player.set_last_bet(bet);
        SetBetContent();

        int lines = GameData.max_lines(World.player.get_level());
        World.player.set_last_bet_lines(lines);
        
        if(LinesCountManager.Instance.labelLinesCount!=null)
            LinesCountManager.Instance.labelLinesCount.text = lines.ToString();
        
        StartCoroutine(spin());
    }

    System.Collections.IEnumerator spin()
    {
        yield return null;
        UISlotController.instance.Spin();
    }
    void OnDestroy()
    {
		Player.onLevelUpdated -= OnLevelUp;
		Player.onLinesCountUpdated -= OnLinesCountChanged;
        
    }
}
