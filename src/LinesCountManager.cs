/*
 * Holds the bet line count shown in a label, exposed through a static Instance set in Awake so
 * other components can write the same label.
 */
using UnityEngine;
public class LinesCountManager : MonoBehaviour
{
    public static LinesCountManager Instance;
    public UILabel labelLinesCount;
    void Awake() { Instance = this; }
    void Start()
    {
        SetLinesCountContent();
        Player.onLevelUpdated += OnLevelUp;
    }
    void OnDestroy()
    {
        Player.onLevelUpdated -= OnLevelUp;
    }
    void OnLevelUp(int level)
    {
        SetLinesCountContent();
    }

    void SetLinesCountContent()
    {
        int lines = World.player.get_last_bet_lines();
        if (labelLinesCount != null) labelLinesCount.text = lines.ToString();
    }

    public void on_button_lines()
    {
        int lines = World.player.get_last_bet_lines();
        lines++;
        // Lines go back to 1 after the maximum of the player's level.
        if (lines > GameData.max_lines(World.player.get_level()))
            lines = 1;
        // With a maximum of 20, pressing at 20 gives 21, which wraps to 1; pressing at 5 gives 6.
        World.player.set_last_bet_lines(lines);
        SetLinesCountContent();
    }
}
