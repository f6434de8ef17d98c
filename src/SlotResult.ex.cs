/*
 * Builds and runs a slot machine from a JSON config. SlotConfig reads a TextAsset from Resources
 * into a SlotModel's reel, mark, line and payout settings, and both SlotModel constructors do this
 * before anything else can run. SlotModel turns each reel's random mark sequence into lists of
 * cloned MarkInfo, which feed both the UI reels and a SpinResult. SpinResult keeps the visible
 * marks of each reel in a static table that every instance shares, replaced whenever one is
 * constructed, and prices each paid line from it. SpinCounter counts spins to show an ad at an
 * interval read from PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Fills a SlotModel in place from a named config; it holds no state of its own besides the target
/// model.
/// </summary>
public class SlotConfig
{
    private SlotModel slotModel;

    public SlotConfig(SlotModel slotModel)
    {
        this.slotModel = slotModel;
    }

    /// <summary>
    /// Loads the TextAsset "slotconfig/" + name. If it is missing, the method returns and the model
    /// keeps its field defaults. Each section or key is applied only when present, so a partial
    /// config overrides only what it names. The order matters: jackpot entries receive the reel and
    /// mark dictionaries, and animations and win rations attach to marks already loaded, so marks
    /// must precede them in this same pass.
    /// </summary>
    public void ReadConfig(string name)
    {
        var resource = Resources.Load("slotconfig/" + name, typeof(TextAsset)) as TextAsset;
        if (resource == null)
            return;

        var json = new JSON(resource.text);

        if (json.fields.ContainsKey("barabans"))
        {
            var barabans = json.ToArray<JSON>("barabans");
            // A "barabans" section replaces the whole reel dictionary. The Add below throws if two
            // reels share an id.
            slotModel.barabans_info = new Dictionary<int, BarabanInfo>();
            for (var i = 0; i < barabans.Length; i++)
            {
                var binfo = new BarabanInfo();
                binfo.Parse(barabans [i]);
                slotModel.barabans_info.Add(binfo.id, binfo);
            }
        }

        if (json.fields.ContainsKey("marks"))
        {
            var marks = json.ToArray<JSON>("marks");

            for (var i = 0; i < marks.Length; i++)
            {
                var minfo = new MarkInfo(marks [i]);
                // A duplicate mark id keeps the first entry and drops later ones. marks_info is
                // not cleared here, so marks already in the model also win over the config.
                if (!slotModel.marks_info.ContainsKey(minfo.id))
                    slotModel.marks_info.Add(minfo.id, minfo); 
            }
        }

        if (json.fields.ContainsKey("jackpot"))
        {
            var jackpots = json.ToArray<JSON>("jackpot");
            for (var i = 0; i < jackpots.Length; i++)
            {
                // The created object is not stored; it is given the reels and marks loaded above.
                new AddJackpotInfo(jackpots[i], slotModel.barabans_info, slotModel.marks_info);
            }
        }

        if (json.fields.ContainsKey("animations"))
        {
            var animations = json.ToArray<JSON>("animations");
            for (var i = 0; i < animations.Length; i++)
            {
                var ainfo = new AnimationInfo(animations[i]);
                // Animations for ids with no loaded mark are ignored.
                if (slotModel.marks_info.ContainsKey(ainfo.id))
                {
                    slotModel.marks_info[ainfo.id].animationInfo = ainfo;
                }
            }
        }

        if (json.fields.ContainsKey("win_ration"))
        {
            var rations = json.ToArray<JSON>("win_ration");

            for (var i = 0; i < rations.Length; i++)
            {
                var rinfo = new RationInfo(rations[i]);
                // As with animations, a ration whose id matches no mark is dropped silently.
                if (slotModel.marks_info.ContainsKey(rinfo.id))
                    slotModel.marks_info[rinfo.id].rationInfo = rinfo;
            }   
        }

        if (json.fields.ContainsKey("lines"))
        {
            var lines = json.ToArray<JSON>("lines");
            for (var i = 0; i < lines.Length; i++)
            {
                var line = new LineInfo(lines[i]);
                // Duplicate line ids keep the first line read.
                if (!slotModel.lines_info.ContainsKey(line.id))
                    slotModel.lines_info.Add(line.id, line);
            }
        }

        if (json.fields.ContainsKey("arrangedcolor"))
            slotModel.arrangedcolor = json.ToArray<int>("arrangedcolor");

        if (json.fields.ContainsKey("anycolor1"))
            slotModel.anycolor1 = json.ToInt("anycolor1");

        if (json.fields.ContainsKey("anycolor2"))
            slotModel.anycolor2 = json.ToInt("anycolor2");

        if (json.fields.ContainsKey("anycolor3"))
            slotModel.anycolor3 = json.ToInt("anycolor3");

        if (json.fields.ContainsKey("anybar"))
            slotModel.anybar = json.ToInt("anybar");

        if (json.fields.ContainsKey("scatterbonus"))
            slotModel.scatterbonus = json.ToInt("scatterbonus");

        if (json.fields.ContainsKey("anyseven"))
            slotModel.anyseven = json.ToInt("anyseven");

        if (json.fields.ContainsKey("feedback"))
            slotModel.feedback = json.ToInt("feedback");

        if (json.fields.ContainsKey("bigwin"))
            slotModel.bigwin = json.ToInt("bigwin");

        if (json.fields.ContainsKey("megawin"))
            slotModel.megawin = json.ToInt("megawin");

        if (json.fields.ContainsKey("bonus"))
            slotModel.bonusgame = (EGameWindow)Enum.Parse(typeof(EGameWindow), json.ToString("bonus"), true);

        if (json.fields.ContainsKey("reel1FreeSpin"))
        {
            var array = json.ToArray<int>("reel1FreeSpin");
            // Config ints are narrowed to byte, one per entry.
            slotModel.reel1FreeSpin = array.Select(x => (byte)x).ToArray();
        }

        if (json.fields.ContainsKey("bonusCountToWin"))
            slotModel.bonusCountToWin = json.ToInt("bonusCountToWin");

        if (json.fields.ContainsKey("freeSpinMinMultiple"))
            slotModel.freeSpinMinMultiple = json.ToInt("freeSpinMinMultiple");

        if (json.fields.ContainsKey("freeSpinMaxMultiple"))
            slotModel.freeSpinMaxMultiple = json.ToInt("freeSpinMaxMultiple");

        if (json.fields.ContainsKey("freeSpinMin"))
            slotModel.freeSpinMin = json.ToInt("freeSpinMin");

        if (json.fields.ContainsKey("freeSpinMax"))
            slotModel.freeSpinMax = json.ToInt("freeSpinMax");

        if (json.fields.ContainsKey("bonusInLine"))
            slotModel.bonusInLine = json.ToBoolean("bonusInLine");

        if (json.fields.ContainsKey("jackpotWheel"))
            Wheel.jackpotWheel = json.ToBoolean("jackpotWheel");
    }
}
/// <summary>
/// Holds the reels, marks and paylines of one slot machine together with its payout settings. It
/// generates random mark lists for the UI and for SpinResult, and it tracks which reel replacement
/// level is currently applied.
/// </summary>
public class SlotModel
{
    private Action onInitedAction;
    private SpinResult spinResult;
    /// <summary>
    /// Which replacement table is applied to the reels; Original means none is.
    /// </summary>
    private enum ReplaceType
    {
        Original,
        Low,
        Medium,
        High
    }

    #region public properties
    public Dictionary<int, MarkInfo> marks_info = new Dictionary<int, MarkInfo>();
    public Dictionary<int, BarabanInfo> barabans_info = new Dictionary<int, BarabanInfo>();
    public Dictionary<int, LineInfo> lines_info = new Dictionary<int, LineInfo>();
    private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_high = new Dictionary<EExtraMarkType, ReplaceInfo>();
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_medium = new Dictionary<EExtraMarkType, ReplaceInfo>();
    public Dictionary<EExtraMarkType, ReplaceInfo> replace_info_low = new Dictionary<EExtraMarkType, ReplaceInfo>();

    public int[] arrangedcolor;

    // Параметры конфигурации
    public int feedback = 5;
    public int anycolor1 = 2;
    public int anycolor2 = 2;
    public int anycolor3 = 2;
    public int anybar = 5;
    public int scatterbonus;
    public int anyseven = 10;
    public int bigwin = 17;
    public int megawin = 50;
    public EGameWindow bonusgame;
    public byte[] reel1FreeSpin;
    public int bonusCountToWin = 3;
    public int freeSpinMinMultiple = 1;
    public int freeSpinMaxMultiple = 1;
    public int freeSpinMin = 5;
    public int freeSpinMax = 5;
    public bool bonusInLine;

    #endregion

    private ReplaceType currentReplace;
    private EExtraMarkType currentReplaceMark;
    /// <summary>
    /// Set to the mark count while atlases load; nothing shown reads it.
    /// </summary>
    private int counter;

    public SlotModel(string configName)
    {
        SlotConfig config = new SlotConfig(this);
        config.ReadConfig(configName);
    }
    
    /// <summary>
    /// Loads the config named "dd".
    /// </summary>
    public SlotModel()
    {
        SlotConfig config = new SlotConfig(this);
        config.ReadConfig("dd");
    }

    /// <summary>
    /// Applies the high-level replacement for markType to the reels. If High is already active, the
    /// call does nothing, even for a different markType. Any other active level is first undone
    /// through changeExtraOriginal, so at most one level is applied at a time. The state becomes
    /// High even when the table has no entry for markType.
    /// </summary>
    public void changeExtraHigh(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.High)
            return;

        if (currentReplace != ReplaceType.Original)
            changeExtraOriginal();

        if (replace_info_high.ContainsKey(markType))
            replace_info_high[markType].MakeReplace(barabans_info, false);

        currentReplace = ReplaceType.High;
        currentReplaceMark = markType;
    }

    /// <summary>
    /// Same sequence as changeExtraHigh, but using the medium table and the Medium state.
    /// </summary>
    public void changeExtraMedium(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.Medium)
            return;

        if (currentReplace != ReplaceType.Original)
            changeExtraOriginal();

        if (replace_info_medium.ContainsKey(markType))
            replace_info_medium[markType].MakeReplace(barabans_info, false);

        currentReplace = ReplaceType.Medium;
        currentReplaceMark = markType;
    }

    /// <summary>
    /// Same sequence as changeExtraHigh, but using the low table and the Low state.
    /// </summary>
    public void changeExtraLow(EExtraMarkType markType)
    {
        if (currentReplace == ReplaceType.Low)
            return;

        if (currentReplace != ReplaceType.Original)
            changeExtraOriginal();

        if (replace_info_low.ContainsKey(markType))
            replace_info_low[markType].MakeReplace(barabans_info, false);

        currentReplace = ReplaceType.Low;
        currentReplaceMark = markType;
    }

    /// <summary>
    /// Restores the reels from whichever replacement level is active, for the mark type it was
    /// applied to.
    /// </summary>
    public void changeExtraOriginal()
    {
        // MakeReplace is called with true to undo, and only for the mark recorded when the level
        // was applied. In the Original state no case matches, and the state simply stays Original.
        switch (currentReplace)
        {
            case ReplaceType.Low: {
                    if (replace_info_low.ContainsKey(currentReplaceMark))
                        replace_info_low[currentReplaceMark].MakeReplace(barabans_info, true);
                    break;
                }
            case ReplaceType.Medium: {
                    if (replace_info_medium.ContainsKey(currentReplaceMark))
                        replace_info_medium[currentReplaceMark].MakeReplace(barabans_info, true);
                    break;
                }
            case ReplaceType.High: {
                    if (replace_info_high.ContainsKey(currentReplaceMark))
                        replace_info_high[currentReplaceMark].MakeReplace(barabans_info, true);
                    break;
                }
        }
        currentReplace = ReplaceType.Original;
    }

    /// <summary>
    /// Creates one UI reel per configured reel, each with marks_on_screen + 1 marks. Reels are
    /// stored by their dictionary key, so reel ids must run from 0 to Count - 1.
    /// </summary>
    public void GenerateBarabans(UISlotController controller)
    {
        controller.barabans = new UIBaraban[barabans_info.Count];
        foreach (var item in barabans_info)
            controller.barabans[item.Key] = UIBarabanTools.GenerateBaraban(item.Value, controller, GenerateSpriteList(item.Value.id, item.Value.marks_on_screen + 1));
    }

    /// <summary>
    /// Generates a result without touching any UI. Each list has exactly marks_on_screen entries,
    /// so AddToResult keeps the whole list, reversed.
    /// </summary>
    public SpinResult spin(float bet, int lines_count)
    {
        var result = new SpinResult(this, bet, lines_count);
        foreach (var bid in barabans_info)
            result.AddToResult(bid.Key, GenerateSpriteList(bid.Key, bid.Value.marks_on_screen));

        return result;
    }

    /// <summary>
    /// Starts a new result, gives every UI reel a fresh 128-mark strip that is also recorded in the
    /// result, then spins them with staggered timing. For example, time_rotation 2 gives 2, 2.5 and
    /// 3 seconds for three reels.
    /// </summary>
    public void Spin(float bet, int lines_count, UIBaraban[] ui_barabans, float time_rotation)
    {
        spinResult = new SpinResult(this, bet, lines_count);

        GenerateBarabans(ui_barabans);

        for (var i = 0; i < ui_barabans.Length; i++)
            ui_barabans [i].Spin(time_rotation + (i * 0.5f), 0f);
    }

    /// <summary>
    /// Reel i of the UI uses config reel id i, so the two must line up. The result keeps only the
    /// last marks_on_screen of the 128 marks.
    /// </summary>
    private void GenerateBarabans(UIBaraban[] ui_barabans)
    {
        var markCount = 128;
        
        for (var i = 0; i < ui_barabans.Length; i++)
        {
            var spriteList = GenerateSpriteList(i, markCount);
            if (spinResult != null)
            {
                spinResult.AddToResult(i, spriteList);
            }
            ui_barabans[i].InitMarkList(spriteList);
        }
    }

    public void Stop(UIBaraban[] ui_barabans)
    {
        // Stops reels left to right, 0.15 s apart: 0, 0.15, 0.3 and so on.
        for (var i = 0; i < ui_barabans.Length; i++)
        {
            ui_barabans[i].Stop(0.15f * i);
        }
    }

    /// <summary>
    /// Builds count marks for one reel from its random range. Each pair's Key is a mark id, and a
    /// Value above 0 is the id of a sub-mark.
    /// </summary>
    public List<MarkInfo> GenerateSpriteList(int baraban_id, int count)
    {
        var array = barabans_info [baraban_id].GetRandomRange(count);
        var tempList = new List<MarkInfo>();

        for (var i = 0; i < array.Length; i++)
        {
            // The MarkInfo is cloned, so the spriteName change below is made on the clone, one per
            // position.
            var mark_info = (MarkInfo)marks_info [array [i].Key].Clone();
            if (mark_info.in3places)
            {
                // An in3places mark is shown as "mark_empty" in any of these cases: at the first
                // position when the next key is 0 or the next two keys equal its own; at the last
                // position when the previous key is 0 or the previous two keys equal its own; in
                // between when key 0 comes before and the same key after, or the same key comes
                // before and key 0 after. The checks at either end read two positions ahead or
                // behind, so they assume a list of at least three entries.
                if (((i == 0 && array[(i + 1)].Key == 0)
                     || (i == 0 && array[(i + 1)].Key == array[(i)].Key && array[(i + 2)].Key == array[(i)].Key)
                     || (i == array.Length - 1 && array[(i - 1)].Key == 0)
                     || (i == array.Length - 1 && array[(i - 1)].Key == array[(i)].Key && array[(i - 2)].Key == array[(i)].Key)
                     
                     || (i != 0 && i != array.Length - 1 && array[(i - 1)].Key == 0 && array[(i + 1)].Key == array[(i)].Key)
                     || (i != 0 && i != array.Length - 1 && array[(i - 1)].Key == array[(i)].Key && array[(i + 1)].Key == 0)))
                    mark_info.spriteName = "mark_empty";
            }

            if (array[i].Value > 0)
                mark_info.subMarkInfo = marks_info[array[i].Value];
            
            tempList.Add(mark_info);
        }

        return tempList;
    }

    /// <summary>
    /// Returns the result made by the latest Spin, or null before the first Spin.
    /// </summary>
    public SpinResult GetSpinResult()
    {
        return spinResult;
    }

    /// <summary>
    /// Stores the callback, then loads the atlases. The callback runs synchronously once every
    /// mark's SetAtlas call has returned.
    /// </summary>
    public void InitAtlases(Action onInitedAction)
    {
        counter = 0;
        this.onInitedAction = onInitedAction;
        LoadAtlases();
    }

    private void LoadAtlases()
    {
        counter = marks_info.Count;

        foreach (var mark in marks_info)
        {
            mark.Value.SetAtlas();
        }

        onInitedAction.Invoke();
    }
}
/// <summary>
/// Counts spins across the whole app and shows an interstitial ad every spinAmount spins.
/// </summary>
public class SpinCounter
{
    /// <summary>
    /// Read from PlayerPrefs once, at class initialisation, with defaults of 20 and 100. otherFreq
    /// is not used by the code here.
    /// </summary>
    private static readonly int spinAmount = PlayerPrefs.GetInt(Player.AD_EVERY_SPIN, 20);
    private static readonly int otherFreq = PlayerPrefs.GetInt(Player.AD_SPIN_FREQ_OTHER, 100);

    private static int spinNumber;

    public static bool saveAutoMode;

    /// <summary>
    /// The counter resets whenever it reaches spinAmount, before the ad check runs. With the
    /// default of 20, every 20th call shows an ad unless the "disable ads" world flag is set. In
    /// that case the count still restarts. A lobbyInterstitial value of 2 selects video, and any
    /// other value selects a static ad.
    /// </summary>
    public static void AddSpin()
    {
        if (++spinNumber < spinAmount)
            return;

        spinNumber = 0;

        if (World.GetBool("disable ads"))
            return;

        if (AdsManager.lobbyInterstitial == 2)
            AdsManager.ShowVideo();
        else
            AdsManager.ShowStatic();
    }

    public static bool CheckPromo()
    {
        // Returns true when the promo folder holds at least one file with the promo extension; a
        // missing folder means no promo.
        return Directory.Exists(PromoController.FullPath) && Directory.GetFiles(PromoController.FullPath).Where(x => x.EndsWith(PromoController.Extension)).ToArray().Length > 0;
    }
}
/// <summary>
/// Holds the visible marks of each reel after a spin, and from them works out which paylines won
/// and what they pay.
/// </summary>
public class SpinResult
{
    public class WonLineInfo
    {
        public int line_id;
        public float score;
        public int line_deep;
        public MarkInfo leadMark;
        public bool any;

        public WonLineInfo(int id, float score, int deep, MarkInfo leadMark, bool any)
        {
            line_id = id;
            this.score = score;
            this.line_deep = deep;
            this.any = any;
            this.leadMark = leadMark;
        }
    }

    private float bet;
    private int WildMultipleRnd;
    private int lines_count;
    private SlotModel slotModel;
    /// <summary>
    /// This table is static, so every SpinResult reads the same table. The constructor replaces it,
    /// which means the most recently built SpinResult decides what all of them see.
    /// </summary>
    private static Dictionary<int, MarkInfo[]> result_table = new Dictionary<int, MarkInfo[]>();
    private readonly List<WonLineInfo> won_lines = new List<WonLineInfo>();

    public SpinResult(SlotModel slotModel, float bet, int lines_count)
    {
        this.slotModel = slotModel;
        this.bet = bet;
        this.lines_count = lines_count;
        result_table = new Dictionary<int, MarkInfo[]>();
    }

    public List<WonLineInfo> GetWonLines()
    {
        return won_lines;
    }

    /// <summary>
    /// Keeps the last marks_on_screen entries of the list in reverse order, so index 0 is the
    /// list's final mark. For example, a 5-mark list with 3 on screen stores the marks at positions
    /// 4, 3 and 2.
    /// </summary>
    public void AddToResult(int baraban_id, List<MarkInfo> marksList)
    {
        var marks_on_screen = slotModel.barabans_info [baraban_id].marks_on_screen;
        var data = marksList.GetRange(marksList.Count - marks_on_screen, marks_on_screen);
        data.Reverse();

        if (result_table.ContainsKey(baraban_id))
            result_table [baraban_id] = data.ToArray();
        else
            result_table.Add(baraban_id, data.ToArray());
    }

    /// <summary>
    /// Collects the UI sprites of every visible mark of markType. For reels holding 5 or more
    /// marks, the last index is skipped. Reel keys must run from 0 to Count - 1, because the table
    /// is indexed by loop counter.
    /// </summary>
    public List<UIBarabanSprite> GetMarksByType(EExtraMarkType markType, UISlotController controller)
    {
        var markList = new List<UIBarabanSprite>();
            
        for (var i = 0; i < result_table.Count; i++)
        {
            var length = result_table[i].Length;
            if (result_table[i].Length >= 5)
            {
                length = result_table[i].Length - 1;
            }
            for (var j = 0; j < length; j++)
            {
                var markTypeFound = result_table[i][j].markType;

                if (markTypeFound == markType)
                {
                    markList.Add(controller.barabans[i].GetSpriteById(j));
                }
            }
        }

        return markList;
    }

    /// <summary>
    /// Counts visible marks by type, or by sub-mark type when subMarks is true; positions without a
    /// sub-mark are skipped. For reels holding 5 or more marks, both the first and the last index
    /// are skipped. For example, with length 5 only indices 1 to 3 are counted.
    /// </summary>
    public Dictionary<EExtraMarkType, int> CheckExtraMark (bool subMarks = false)
    {
        var results = new Dictionary<EExtraMarkType, int>();

        for (var i = 0; i < result_table.Count; i++)
        {
            var startindex = 0;
            var length = result_table[i].Length;
            if (result_table[i].Length >= 5)
            {
                startindex = 1;
                length = result_table[i].Length - 1;
            }

            for (var j = startindex; j < length; j++)
            {
				if (subMarks)
				{
					if (result_table[i][j].subMarkInfo == null)
						continue;

					var markType = result_table[i][j].subMarkInfo.markType;
					if (results.ContainsKey(markType))
						results[markType]++;
					else
						results.Add(markType, 1);
				}
				else
				{
					var markType = result_table[i][j].markType;

					if (results.ContainsKey(markType))
						results[markType]++;
					else
						results.Add(markType, 1);
				}
            }
        }
         
        return results;
    }

    /// <summary>
    /// Pays each line from 1 to lines_count that exists in lines_info, adds every positive payout
    /// to won_lines, and returns the total. CheckWonDeep supplies the line's depth, its lead mark,
    /// any matched mark group, the arranged-colour flag, and the sprites for markList. The payout
    /// starts from the arranged-colour ration, then from a group rate for a depth-2 match, and
    /// otherwise from the lead mark's ration at that depth. timeAnimationDelay is written only when
    /// a multiple2 roll happens.
    /// </summary>
    public float CalculateWonResult(ref float timeAnimationDelay)
    {
        var win = 0f;

        for (var line_id = 1; line_id <= lines_count; line_id++)
        {
            MarkInfo leadMark = null;
            var markList = new List<UIBarabanSprite>();
            var line_multipler = 1;
            var any = EExtraMarkGroup.none;
            var arrangedCollor = true;

            if (!slotModel.lines_info.ContainsKey(line_id))
                continue;
            var line_deep = slotModel.lines_info[line_id].CheckWonDeep(result_table, ref leadMark, ref any, ref arrangedCollor, ref markList);

            // The base multiplier is the product of every markList sprite's multiple. For example,
            // multiples of 2 and 3 give 6.
            foreach (var item in markList)
                line_multipler *= item.markInfo.multiple;

            if (leadMark != null)
            {
                float rate = 0;
                if (arrangedCollor)
                {
                    rate = bet * UISlotController.instance.GetArrangedColorRation(any);
                }
                else if (line_deep == 2 && any != EExtraMarkGroup.none)
                {
                    switch (any)
                    {
                        case EExtraMarkGroup.bar:
                            rate = bet * slotModel.anybar;
                            break;
                        case EExtraMarkGroup.seven:
                            rate = bet * slotModel.anyseven;
                            break;
                        case EExtraMarkGroup.color1:
                            rate = bet * slotModel.anycolor1;
                            break;
                        case EExtraMarkGroup.color2:
                            rate = bet * slotModel.anycolor2;
                            break;
                        case EExtraMarkGroup.color3:
                            rate = bet * slotModel.anycolor3;
                            break;
                    }
                }else
                    rate = bet * leadMark.rationInfo.GetRation(line_deep);

                if (markList.Count > 0)
                {
                    // The markList payout is used when the lead mark is wild or empty, or when the
                    // base rate times the multiplier does not exceed the first sprite's ration at
                    // Count - 1. In addition, that sprite must have no multiple2, or there must be
                    // fewer than 3 sprites. Otherwise the base rate is kept and multiplied below.
                    if ((leadMark.markType == EExtraMarkType.wild
                        || leadMark.markType == EExtraMarkType.empty
                        || rate*line_multipler
                        <= bet*markList[0].markInfo.rationInfo.GetRation(markList.Count - 1))
                        && (markList[0].markInfo.multiple2 == 0  || markList.Count < 3))
                    {
                        if (leadMark.markType != EExtraMarkType.wild)
                        {
                            // A non-wild lead is replaced by the first markList mark, whose ration
                            // then prices the line.
                            leadMark = markList[0].markInfo;
                        }

                        byte wildWorthTemp = 0;
                        foreach (var item in markList)
                        {
                            wildWorthTemp += item.markInfo.wildWorth;
                        }

                        // When the markList sprites add up to some wildWorth and the lead has
                        // none, a 3-sprite line is priced at the ration for the summed worth + 1.
                        // For example, worths of 1, 0 and 1 use the ration at 3. Otherwise a
                        // resultPerLine lead with 3 sprites uses line_id + 1, and every other case
                        // uses Count - 1.
                        if (wildWorthTemp > 0 && leadMark.wildWorth == 0 && markList.Count == 3)
                        {
                            rate = bet * leadMark.rationInfo.GetRation(wildWorthTemp+1);
                        }else
                            rate = bet*leadMark.rationInfo.GetRation(leadMark.resultPerLine && markList.Count == 3? line_id+1: markList.Count - 1);
                    }
                    else
                    {
                        if (markList[0].markInfo.multiple2 != 0)
                        {
                            // The 1-or-2 roll happens once per call, since Random.Range excludes
                            // the upper int bound. Every line in the same call then reuses it.
                            if (WildMultipleRnd == 0)
                            {
                                //Adding delay for spinssss
                                timeAnimationDelay = 2f;
                                WildMultipleRnd = UnityEngine.Random.Range(1, 3);
                            }

                            switch (WildMultipleRnd)
                            {
                                case 1:
                                    line_multipler = markList [0].markInfo.multiple;
                                    break;
                                case 2:
                                    line_multipler = markList [0].markInfo.multiple2;
                                    break;
                            }
                            // With fewer than 3 sprites, the chosen multiple is raised to the
                            // sprite count: multiple2 of 3 with 2 sprites gives 9. With 3 or more
                            // sprites, a roll of 1 gives 1 and a roll of 2 gives 10.
                            if (markList.Count<3)
                                line_multipler = (int)Mathf.Pow(line_multipler, markList.Count);
                            else if (WildMultipleRnd == 1)
                                line_multipler = 1;
                            else line_multipler = 10;

                            foreach (var item in markList)
                            {
                                item.StartCoroutine(item.AnimateExtra(item.markInfo.markType, WildMultipleRnd,false, false));
                            }
                        }
                        rate *= line_multipler;
                    }
                }
                
                if (rate > 0.0f)
                {
                    // The line is flagged as an "any" win when a mark group matched or the colours
                    // were arranged.
                    won_lines.Add(new WonLineInfo(line_id, rate, line_deep, leadMark, any != EExtraMarkGroup.none || arrangedCollor));
                    win += rate;
                }
            }
        }


        // Cleared so that the next call rolls again.
        WildMultipleRnd = 0;

        return win;
    }



}
