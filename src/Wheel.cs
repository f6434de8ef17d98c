/*
 * Runs a twenty-slot prize wheel. openWheel fills the prize table and draw weights, starts the
 * chasing lights and slides the wheel's parent into view, and only then is the spin button
 * enabled. spinWheel picks the winning slot before anything moves, using a weighted random draw,
 * and then tweens the wheel through eight full turns plus the offset that lands on that slot,
 * feeding each angle to SetValue. When the tween ends, OnRotationFinish turns the final angle back
 * into a prize index, stops the lights and starts closeWheel, which slides the panel away, credits
 * the coins, unlocks the slot screen and may resume auto-spin. winAmounts, Chance, startAngle,
 * startGame and autoSpinMode carry state between these steps, so openWheel must run before
 * spinWheel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Wheel : MonoBehaviour
{
    /// <summary>
    /// Each member's value is its slot position times 18 degrees, giving twenty 18° slots. The
    /// member names are also the keys of Chance, so renaming one breaks the lookup in
    /// getAngleWithChance.
    /// </summary>
    public enum WheelWinAngle
    {
        BLUE1 = 18,
        PURPLE1 = 36,
        GREEN1 = 54,
        GOLD1 = 72,
        RED1 = 90,
        BLUE2 = 108,
        PURPLE2 = 126,
        GREEN2 = 144,
        GOLD2 = 162,
        RED2 = 180,
        BLUE3 = 198,
        PURPLE3 = 216,
        GREEN3 = 234,
        GOLD3 = 252,
        RED3 = 270,
        BLUE4 = 288,
        PURPLE4 = 306,
        GREEN4 = 324,
        GOLD4 = 342,
        RED4 = 360
    }

    /// <summary>
    /// Awake sets this to the last Wheel that woke, which gives other code a static handle to it.
    /// </summary>
    public static Wheel instance = null;

    public GameObject spiningWheel;
    public UITexture bg;
    public UIButton spinButton;
    public UILabel[] winAmountsLabels;
    /// <summary>
    /// Holds the prize per slot and is filled by initLabels. The enum member with value 18·k pays
    /// index k−1, and the same index selects the label in winAmountsLabels.
    /// </summary>
    int[] winAmounts;
    public GameObject[] lights;
    bool isRoundGlow;
    /// <summary>
    /// Accumulated rotation in degrees. spinWheel adds each spin's total to it, so the next tween
    /// starts where the last one stopped, and the value keeps growing past 360.
    /// </summary>
    int startAngle = 9;
    int winAmount;
    public UILabel winLabel;
    /// <summary>
    /// Chooses the start-game prize table and decides whether endCloseWheel resets the next-wheel
    /// timer.
    /// </summary>
    bool startGame;
    /// <summary>
    /// Handed back to UISpinButton.AutoMode when the wheel closes.
    /// </summary>
    bool autoSpinMode;
    /// <summary>
    /// Static, so every Wheel shares it. It selects the jackpot prize table in initLabels.
    /// </summary>
    public static bool jackpotWheel;
    /// <summary>
    /// Adds the player's jackpot extras to slots 9 and 19 and swaps those labels for the tiny and
    /// huge objects.
    /// </summary>
    public bool jackpot;
    public GameObject tiny;
    public GameObject huge;

    /// <summary>
    /// Weight per slot name, out of 1000. Each table built in initLabels sums to 1000, which
    /// matches the range of the random draw.
    /// </summary>
    public Dictionary<string, float> Chance;

    void Awake()
    {
        instance = this;
    }

    IEnumerator roundGlow()
    {
        isRoundGlow = true;
        // Four indices a quarter of the ring apart. With 20 lights they start at 0, 5, 10 and 15
        // and advance together, which gives four chasing lights.
        int i = 0, l = lights.Length / 4;
        int j = lights.Length / 2, m = 3 * lights.Length / 4;
        while (isRoundGlow)
        {
            // Each index grows by one per step, so it reaches Length exactly and is wrapped to 0
            // before it is used.
            if (i == lights.Length)
            {
                i = 0;
            }

            if (j == lights.Length)
            {
                j = 0;
            }

            if (l == lights.Length)
            {
                l = 0;
            }

            if (m == lights.Length)
            {
                m = 0;
            }

            // Each step snaps the current four lights to full size and shrinks them to zero over
            // 0.5 s. A new step comes every 0.074 s, so several lights behind each head are still
            // shrinking and form a tail.
            lights[i].transform.localScale = Vector3.one;
            lights[j].transform.localScale = Vector3.one;
            lights[l].transform.localScale = Vector3.one;
            lights[m].transform.localScale = Vector3.one;
            TweenScale.Begin(lights[i], 0.5f, new Vector3(0, 0, 1));
            TweenScale.Begin(lights[j], 0.5f, new Vector3(0, 0, 1));
            TweenScale.Begin(lights[l], 0.5f, new Vector3(0, 0, 1));
            TweenScale.Begin(lights[m], 0.5f, new Vector3(0, 0, 1));
            yield return new WaitForSeconds(0.074f);
            i++;
            j++;
            l++;
            m++;
        }
        // Reached once OnRotationFinish clears isRoundGlow. The scale tweens are removed and every
        // light blinks, its alpha ping-ponging between 1 and 0 every 0.25 s, until endCloseWheel
        // removes those tweens.
        foreach (GameObject light in lights)
        {
            Destroy(light.GetComponent<TweenScale>());
            light.GetComponent<UIWidget>().MakePixelPerfect();
            TweenAlpha ta = TweenAlpha.Begin(light, 0.25f, 0);
            ta.from = 1;
            ta.to = 0;
            ta.method = UITweener.Method.EaseInOut;
            ta.style = UITweener.Style.PingPong;
        }
    }

    public void spinWheel()
    {
        // Adds a half-transparent copy of the button's normal sprite at depth 51. It fades out and
        // grows by 25% over 0.25 s as a press flash.
        UISprite spr = NGUITools.AddSprite(spinButton.gameObject, spinButton.GetComponent<UISprite>().atlas, spinButton.normalSprite, 51);
        spr.MakePixelPerfect();
        spr.alpha = 0.5f;
        TweenAlpha.Begin(spr.gameObject, 0.25f, 0);
        TweenScale.Begin(spr.gameObject, 0.25f, new Vector3(1.25f, 1.25f, 1));
        // 2880 is eight full turns. The added offset makes the end angle, taken mod 360, equal the
        // chosen enum value minus 22. The tween lasts one second per 360°, so a total of 2885°
        // takes about 8.01 s.
        int totalAngle = 2880 + getAngleWithChance(startAngle);
        float time = totalAngle / 360f;
        TweenValue tv = TweenValue.Begin(gameObject, time, startAngle + totalAngle);
        tv.method = UITweener.Method.EaseOut;
        tv.target = transform;
        // SetValue is named here as a string, so that string and the method name must stay in
        // step.
        tv.customFunction = "SetValue";
        tv.eventReceiver = gameObject;
        tv.SetOnFinished(delegate ()
        {
            OnRotationFinish();
        });
        // Only endOpenWheel enables the button again, on the next openWheel, so each opening
        // allows one spin.
        spinButton.GetComponent<BoxCollider>().enabled = false;
        spinButton.SetState(UIButtonColor.State.Disabled, true);
        // Without this, the next spin would start from the old angle and its landing offset would
        // be wrong.
        startAngle += totalAngle;
    }

    int getAngleWithChance(int startAngle)
    {
        // Only this local copy, which hides the field, is reduced to 0–359. The field itself is
        // untouched.
        startAngle %= 360;
        WheelWinAngle angle;
        // r is an integer from 0 to 999 and is compared with running sums of the weights. With the
        // start-game table, r 0–40 gives BLUE1, 41–110 gives PURPLE1 and 111–120 gives GREEN1.
        // Because the tests use <=, the first slot gets 41 values and the final else (RED4) gets r
        // from 921 up, 79 values.
        int r = Random.Range(0, 1000);
        if (r <= Chance["BLUE1"])
        {
            angle = WheelWinAngle.BLUE1;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"])
        {
            angle = WheelWinAngle.PURPLE1;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"])
        {
            angle = WheelWinAngle.GREEN1;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"])
        {
            angle = WheelWinAngle.GOLD1;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"])
        {
            angle = WheelWinAngle.RED1;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"])
        {
            angle = WheelWinAngle.BLUE2;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"])
        {
            angle = WheelWinAngle.PURPLE2;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"])
        {
            angle = WheelWinAngle.GREEN2;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"])
        {
            angle = WheelWinAngle.GOLD2;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"])
        {
            angle = WheelWinAngle.RED2;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"])
        {
            angle = WheelWinAngle.BLUE3;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"])
        {
            angle = WheelWinAngle.PURPLE3;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"])
        {
            angle = WheelWinAngle.GREEN3;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"])
        {
            angle = WheelWinAngle.GOLD3;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"] + Chance["RED3"])
        {
            angle = WheelWinAngle.RED3;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"] + Chance["RED3"] + Chance["BLUE4"])
        {
            angle = WheelWinAngle.BLUE4;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"] + Chance["RED3"] + Chance["BLUE4"] + Chance["PURPLE4"])
        {
            angle = WheelWinAngle.PURPLE4;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"] + Chance["RED3"] + Chance["BLUE4"] + Chance["PURPLE4"] + Chance["GREEN4"])
        {
            angle = WheelWinAngle.GREEN4;
        }
        else if (r <= Chance["BLUE1"] + Chance["PURPLE1"] + Chance["GREEN1"] + Chance["GOLD1"] + Chance["RED1"] + Chance["BLUE2"] + Chance["PURPLE2"] + Chance["GREEN2"] + Chance["GOLD2"] + Chance["RED2"] + Chance["BLUE3"] + Chance["PURPLE3"] + Chance["GREEN3"] + Chance["GOLD3"] + Chance["RED3"] + Chance["BLUE4"] + Chance["PURPLE4"] + Chance["GREEN4"] + Chance["GOLD4"])
        {
            angle = WheelWinAngle.GOLD4;
        }
        else
        {
            angle = WheelWinAngle.RED4;
        }
        print(angle.ToString());
        // Trace with startAngle 9 and PURPLE1 (36): the result is 36−22−9 = 5, so the tween ends
        // at 9+2885 = 2894°, which is 14° once wrapped and maps to winAmounts[1]. Subtracting the
        // wrapped start cancels wherever the wheel stood, so each spin lands at (value − 22) mod
        // 360. BLUE1 lands at 356.
        return (int)angle - 22 - startAngle;
    }



    /// <summary>
    /// Receives every tweened value, which can be thousands of degrees. localEulerAngles reads the
    /// angle back within 0–360, and OnRotationFinish relies on that.
    /// </summary>
    void SetValue(float val)
    {
        spiningWheel.transform.localEulerAngles = new Vector3(0, 0, val);
    }

    void OnRotationFinish()
    {
        winAmount = 0;
        // Buckets are 18° wide: z below 18 gives index 1, each later bucket up to 342 gives the
        // next index, and anything above 342 gives index 0. Landing angles are 18k−22, which is 4°
        // inside a bucket, so member k pays winAmounts[k−1]. BLUE1 at 356 falls to the else branch
        // and pays index 0.
        if (spiningWheel.transform.localEulerAngles.z < 18)
        {
            winAmount = winAmounts[1];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 36)
        {
            winAmount = winAmounts[2];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 54)
        {
            winAmount = winAmounts[3];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 72)
        {
            winAmount = winAmounts[4];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 90)
        {
            winAmount = winAmounts[5];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 108)
        {
            winAmount = winAmounts[6];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 126)
        {
            winAmount = winAmounts[7];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 144)
        {
            winAmount = winAmounts[8];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 162)
        {
            winAmount = winAmounts[9];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 180)
        {
            winAmount = winAmounts[10];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 198)
        {
            winAmount = winAmounts[11];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 216)
        {
            winAmount = winAmounts[12];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 234)
        {
            winAmount = winAmounts[13];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 252)
        {
            winAmount = winAmounts[14];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 270)
        {
            winAmount = winAmounts[15];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 288)
        {
            winAmount = winAmounts[16];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 306)
        {
            winAmount = winAmounts[17];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 324)
        {
            winAmount = winAmounts[18];
        }
        else if (spiningWheel.transform.localEulerAngles.z <= 342)
        {
            winAmount = winAmounts[19];
        }
        else
        {
            winAmount = winAmounts[0];
        }
        // Clearing the flag lets roundGlow leave its loop after its current wait and switch the
        // lights to blinking.
        isRoundGlow = false;
        SoundManager.PlayFX("wheel_win");
        StartCoroutine(closeWheel());
    }

    public void openWheel(bool startGame, bool autoSpinMode = false)
    {
        // These must be stored before initLabels, which reads this.startGame for the jackpot label
        // swap. endCloseWheel reads both later.
        this.autoSpinMode = autoSpinMode;
        this.startGame = startGame;
        StartCoroutine(roundGlow());
        initLabels(startGame);
        ScreenSlots.LockAllButtons();
        // Slides the wheel's parent over 2 s to a height that depends on bg.height. closeWheel
        // moves it back to the origin, and endOpenWheel runs when this tween finishes.
        TweenPosition tp = TweenPosition.Begin(transform.parent.gameObject, 2, new Vector3(0, -165 - bg.height / 2));
        tp.animationCurve = SlotTweenManager.get_curve(ETweenType.window_show);
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "endOpenWheel";
    }

    void endOpenWheel()
    {
        spinButton.isEnabled = true;
    }

    void initLabels(bool startGame)
    {
        double currentBet;
        if (startGame)
        {
            // Start-game prizes are based on the maximum bet times the maximum lines for the
            // player's level, not on the last bet.
            currentBet = GameData.max_bet(World.player.get_level()) * GameData.max_lines(World.player.get_level());
            // This simplifies to 1 + 10/√bet, which is then rounded and scaled by ten times the
            // bet. A bet of 100 gives 2, then 2 × 1000 = 2000. Math.Round sends halves to even, so
            // a bet of 400 gives 1.5 → 2 → 8000.
            double winNumber = (currentBet + 10* System.Math.Sqrt(currentBet)) * 10/(currentBet*10);
            winNumber = System.Math.Round(System.Math.Round(winNumber) * (currentBet*10));
            // The start-game table uses only the multiples 1, 5, 10 and 20 of winNumber.
            winAmounts = new int[] { (int)(winNumber * 5), (int)winNumber, (int)(winNumber * 10), (int)winNumber, (int)(winNumber * 5), (int)winNumber, (int)(winNumber * 5), (int)winNumber, (int)(winNumber * 5), (int)winNumber, (int)(winNumber * 5), (int)winNumber, (int)(winNumber * 10), (int)winNumber, (int)(winNumber * 20), (int)winNumber, (int)(winNumber * 5), (int)(winNumber * 10), (int)winNumber, (int)winNumber };
            Chance = new Dictionary<string, float>()
            {
            {"BLUE1",40},
            {"PURPLE1",70},
            {"GREEN1",10},
            {"GOLD1",70},
            {"RED1",40},
            {"BLUE2",70},
            {"PURPLE2",40},
            {"GREEN2",70},
            {"GOLD2",40},
            {"RED2",70},
            {"BLUE3",40},
            {"PURPLE3",70},
            {"GREEN3",10},
            {"GOLD3",70},
            {"RED3",10},
            {"BLUE4",70},
            {"PURPLE4",40},
            {"GREEN4",10},
            {"GOLD4",80},
            {"RED4",80}
            };
        }
        else
        {
            // Otherwise prizes are multiples of the last bet times its line count.
            currentBet = World.player.get_last_bet() * World.player.get_last_bet_lines();
            if (jackpotWheel)
            {
                // Index 9 pays 3500× and index 19 pays 1000×. When jackpot is set, these are
                // topped up with the player's huge and tiny jackpot additions.
                winAmounts = new int[] { (int)(currentBet * 5), (int)(currentBet * 10), (int)(currentBet * 5), (int)(currentBet * 25), (int)(currentBet * 15), (int)(currentBet * 25), (int)(currentBet * 6), (int)(currentBet * 20), (int)(currentBet * 9), jackpot ? (int)(currentBet * 3500 + World.player.get_huge_jackpot_add()) : (int)(currentBet * 3500), (int)(currentBet * 20), (int)(currentBet * 8), (int)(currentBet * 5), (int)(currentBet * 20), (int)(currentBet * 2), (int)(currentBet * 40), (int)(currentBet * 5), (int)(currentBet * 15), (int)(currentBet * 6), jackpot ? (int)(currentBet * 1000 + World.player.get_tiny_jackpot_add()) : (int)(currentBet * 1000)};
                Chance = new Dictionary<string, float>()
                {
                    {"BLUE1",55},
                    {"PURPLE1",55},
                    {"GREEN1",55},
                    {"GOLD1",55},
                    {"RED1",55},
                    {"BLUE2",55},
                    {"PURPLE2",55},
                    {"GREEN2",55},
                    {"GOLD2",55},
                    {"RED2",10},
                    {"BLUE3",55},
                    {"PURPLE3",55},
                    {"GREEN3",55},
                    {"GOLD3",55},
                    {"RED3",55},
                    {"BLUE4",50},
                    {"PURPLE4",55},
                    {"GREEN4",55},
                    {"GOLD4",55},
                    {"RED4",5}
                };
            }
            else
            {
                winAmounts = new int[] { (int)(currentBet * 5), (int)(currentBet * 30), (int)(currentBet * 6), (int)(currentBet * 25), (int)(currentBet * 15), (int)(currentBet * 8), (int)(currentBet * 20), (int)(currentBet * 10), (int)(currentBet * 6), (int)(currentBet * 100), (int)(currentBet * 15), (int)(currentBet * 20), (int)(currentBet * 5), (int)(currentBet * 80), (int)(currentBet * 4), (int)(currentBet * 40), (int)(currentBet * 10), (int)(currentBet * 20), (int)(currentBet * 8), (int)(currentBet * 200) };
                Chance = new Dictionary<string, float>()
                {
                    {"BLUE1",70},
                    {"PURPLE1",35},
                    {"GREEN1",65},
                    {"GOLD1",35},
                    {"RED1",50},
                    {"BLUE2",65},
                    {"PURPLE2",45},
                    {"GREEN2",60},
                    {"GOLD2",60},
                    {"RED2",20},
                    {"BLUE3",60},
                    {"PURPLE3",45},
                    {"GREEN3",70},
                    {"GOLD3",30},
                    {"RED3",70},
                    {"BLUE4",40},
                    {"PURPLE4",60},
                    {"GREEN4",45},
                    {"GOLD4",60},
                    {"RED4",15}
                };
            }
        }
        // Each label shows its prize one digit per line, so 2000 becomes "2\n0\n0\n0" once the
        // trailing newline is removed. The table needs at least as many entries as there are
        // labels.
        for (int i = 0; i < winAmountsLabels.Length; i++)
        {
            int win = winAmounts[i];

            string text = string.Empty;

            foreach (char c in win.ToString())
            {
                text += c + "\n";
            }
            text = text.Remove(text.Length - 1, 1);
            winAmountsLabels[i].text = text;
        }
        // The swap happens only on a jackpot wheel that is not a start-game wheel. The else branch
        // restores the plain labels, so a previous opening's swap does not carry over.
        if (jackpot && Wheel.jackpotWheel && !this.startGame)
        {
            winAmountsLabels[9].gameObject.SetActive(false);
            winAmountsLabels[19].gameObject.SetActive(false);
            tiny.SetActive(true);
            huge.SetActive(true);
        }
        else
        {
            winAmountsLabels[9].gameObject.SetActive(true);
            winAmountsLabels[19].gameObject.SetActive(true);
            tiny.SetActive(false);
            huge.SetActive(false);
        }
    }

    IEnumerator closeWheel()
    {
        // Gives the blinking lights and the win sound 3 s before the panel slides out.
        yield return new WaitForSeconds(3);
        TweenPosition tp = TweenPosition.Begin(transform.parent.gameObject, 2, Vector3.zero);
        tp.animationCurve = SlotTweenManager.get_curve(ETweenType.window_show);
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "endCloseWheel";
    }

    void endCloseWheel()
    {
        // Removes the blink tweens and restores full alpha. Zero scale hides each light until
        // roundGlow scales it up again.
        foreach (GameObject light in lights)
        {
            Destroy(light.GetComponent<TweenAlpha>());
            light.GetComponent<UIWidget>().alpha = 1;
            light.transform.localScale = new Vector3(0, 0, 1);
        }
        // Only a start-game wheel resets the next-wheel timer.
        if (startGame)
        {
            World.player.reset_next_wheel_time();
        }
        ScreenSlots.UnlockAllButtons();
        // The spin button stays off until the next openWheel's slide-in ends.
        spinButton.isEnabled = false;
        World.player.update_monets(winAmount);
        SoundManager.PlayFX("sfx_alchemy_game_over");
        // The label's text is parsed as an int, so it must hold a plain integer for the running
        // total to update.
        winLabel.text = string.Format("{0}", int.Parse(winLabel.text) + winAmount);
        // Restores the auto-spin mode passed to openWheel, and in auto mode starts the next slot
        // spin straight away.
        UISpinButton.AutoMode = autoSpinMode;
        if (UISpinButton.AutoMode)
        {
            UISlotController.instance.Spin();
        }

    }
}
