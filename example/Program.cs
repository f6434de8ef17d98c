// The start. A Unity scene can't be loaded here, so this does the host's part: it builds the slot
// screen's objects and wiring in code, as the scene would hold them, then hands typed commands to
// the engine stand-in's frame loop (click NAME, hold NAME SECONDS, wait SECONDS, pick NAME VALUE, show).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	static readonly string[] spriteNames = {
		"mark_empty", "mark_bar1", "mark_bar2", "mark_bar3", "mark_seven1", "mark_seven2", "mark_seven3",
		"mark_cherry", "mark_big_wild", "mark_big_wild_x2", "mark_big_wild_x3", "mark_scatter", "mark_scatter_02",
		"mark_bonus", "mark_jackpot", "mark_jackpot_tiny", "mark_jackpot_huge", "shine", "btn_spin", "clock", "light" };

	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
			if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
		}
		Console.InputEncoding = Encoding.UTF8;
		Console.OutputEncoding = Encoding.UTF8;
		BuildScene();
		Engine.RunCommands(Console.In, Console.Out);
	}

	/// <summary>
	/// Builds the screen under an inactive root, fills the fields as the scene would, then activates
	/// it so every Awake runs with its references set, and runs the first frame (every Start).
	/// Returns the screen's root.
	/// </summary>
	public static GameObject BuildScene()
	{
		GameObject root = new GameObject("slot_screen");
		root.SetActive(false);
		root.AddComponent<ScreenSlots>();
		root.AddComponent<TimerManager>();

		UIAtlas interfaceAtlas = Atlas("interface_atlas", root);
		UIAtlas marksAtlas = Atlas("marks_atlas", root);
		UIAtlas bonusAtlas = Atlas("bonus_atlas", root);

		// The reels.
		GameObject slots = Child("slots", root);
		slots.AddComponent<UIPanel>();
		UISlotController controller = slots.AddComponent<UISlotController>();
		controller.InterfaceAtlas = interfaceAtlas;
		controller.marksAtlas = marksAtlas;
		controller.bonusAtlas = bonusAtlas;
		controller.barabansClipName = "barabans";
		controller.m_lines_manager = Child("lines", slots).AddComponent<UILinesManager>();
		controller.feedbackLabel = Label("feedback", slots, "");
		controller.feedbackLabel.gameObject.SetActive(false);
		UIExtraAnimation extra = Child("extra_bonus", slots).AddComponent<UIExtraAnimation>();
		extra.slotController = controller;

		WinManager win = Child("win", root).AddComponent<WinManager>();
		win.label_win_coins = Label("win_coins", win.gameObject, "0");
		win.label_free_spins = Label("free_spins", win.gameObject, "");

		// The spin buttons.
		GameObject spin = Button("btn_spin", root, null, null);
		UISpinButton spinButton = spin.AddComponent<UISpinButton>();
		spinButton._collider = spin.GetComponent<BoxCollider>();
		spinButton.labelSpin = Label("lbl_spin", spin, "SPIN");
		spinButton.labelHold = Label("lbl_hold", spin, "hold for auto").gameObject;

		GameObject spin2 = Button("btn_spin2", root, null, null);
		SpinButtonManager spinManager = spin2.AddComponent<SpinButtonManager>();
		spinManager.pressedTime = 1f;
		spinManager.labelSpin = Label("lbl_spin2", spin2, "SPIN");
		spinManager.labelAuto = Label("lbl_auto", spin2, "AUTO");
		spinManager.labelAuto.alpha = 0;

		// Bet and lines. The bet manager comes first, so on a level-up it sets the lines before the
		// lines label reads them.
		BetCountManager bet = Child("bet", root).AddComponent<BetCountManager>();
		bet.labelBetTotal = Label("lbl_bet_total", bet.gameObject, "");
		LinesCountManager lines = Child("lines_count", root).AddComponent<LinesCountManager>();
		lines.labelLinesCount = Label("lbl_lines", lines.gameObject, "");
		Locker(Button("btn_bet", root, bet.gameObject, "on_button_bet"));
		Locker(Button("btn_bet_max", root, bet.gameObject, "on_button_bet_max"));
		Locker(Button("btn_lines", root, lines.gameObject, "on_button_lines"));

		// The bonus on a timer.
		GameObject bonus = Button("btn_bonus", root, null, null);
		TimerView timerView = Child("timer", bonus).AddComponent<TimerView>();
		timerView.labelTimer = Label("lbl_timer", timerView.gameObject, "");
		BonusByTimerButton bonusButton = bonus.AddComponent<BonusByTimerButton>();
		bonusButton._collider = bonus.GetComponent<BoxCollider>();
		bonusButton.clockSprite = Sprite("clock", bonus, interfaceAtlas, "clock");
		bonusButton.timerView = timerView;

		// The language popup.
		GameObject language = Child("language", root);
		UIPopupList popup = language.AddComponent<UIPopupList>();
		LanguageSelection selection = language.AddComponent<LanguageSelection>();
		EventDelegate.Add(popup.onChange, selection.OnSelection);

		// The wheel of fortune, inside the parent it slides.
		GameObject holder = Child("wheel_holder", root);
		Wheel wheel = Child("wheel", holder).AddComponent<Wheel>();
		wheel.spiningWheel = Child("wheel_disc", wheel.gameObject);
		wheel.bg = Child("wheel_bg", wheel.gameObject).AddComponent<UITexture>();
		wheel.bg.height = 600;
		GameObject wheelSpin = Button("wheel_spin", wheel.gameObject, wheel.gameObject, "spinWheel");
		wheelSpin.AddComponent<UISprite>().atlas = interfaceAtlas;
		wheel.spinButton = wheelSpin.AddComponent<UIButton>();
		wheel.spinButton.normalSprite = "btn_spin";
		wheel.spinButton.isEnabled = false;
		wheel.winAmountsLabels = new UILabel[20];
		wheel.lights = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			wheel.winAmountsLabels[i] = Label("prize_" + i, wheel.spiningWheel, "");
			wheel.lights[i] = Sprite("light_" + i, wheel.spiningWheel, interfaceAtlas, "light").gameObject;
		}
		wheel.winLabel = Label("wheel_win", wheel.gameObject, "0");
		wheel.tiny = Child("wheel_tiny", wheel.gameObject);
		wheel.tiny.SetActive(false);
		wheel.huge = Child("wheel_huge", wheel.gameObject);
		wheel.huge.SetActive(false);

		// The UI root and its window prefabs, kept under an inactive holder as prefab assets are.
		WindowManager windows = Child("ui_root", root).AddComponent<WindowManager>();
		GameObject prefabs = Child("prefabs", windows.gameObject);
		prefabs.SetActive(false);
		List<GameObject> list = new List<GameObject>();

		Window_BonusByTimer bonusWindow = Window<Window_BonusByTimer>(list, prefabs, EGameWindow.wnd_bonus_by_timer, "BONUS");
		bonusWindow.labelBonus = Label("bonus_amount", bonusWindow.window.gameObject, "0");
		bonusWindow.labelText = Label("bonus_text", bonusWindow.window.gameObject, "");
		bonusWindow.labelTitle = Label("bonus_title", bonusWindow.window.gameObject, "");
		bonusWindow.sprite = Sprite("bonus_sprite", bonusWindow.window.gameObject, bonusAtlas, "mark_empty");
		bonusWindow.backgound_shadow = Sprite("shadow", bonusWindow.gameObject, interfaceAtlas, "mark_empty");
		bonusWindow.partCam = Child("particles", bonusWindow.gameObject);

		Window_BonusGame bonusGame = Window<Window_BonusGame>(list, prefabs, EGameWindow.wnd_bonus_game, "BONUS GAME");
		Button("btn_start_bonus", bonusGame.window.gameObject, bonusGame.gameObject, "on_button_start");

		Window_Banner banner = Window<Window_Banner>(list, prefabs, EGameWindow.wnd_banner, "");
		GameObject bannerTexture = Button("banner", banner.window.gameObject, banner.gameObject, "OnBannerClick");
		banner.bannerTexture = bannerTexture.AddComponent<UITexture>();
		banner.buttonClose = banner.window.GetChild(1).gameObject.AddComponent<UIButton>();

		Window<WindowBase>(list, prefabs, EGameWindow.wnd_add_found, "ADD FUNDS");
		Window<WindowBase>(list, prefabs, EGameWindow.wnd_level_up, "LEVEL UP");
		Window<WindowBase>(list, prefabs, EGameWindow.wnd_big_win, "BIG WIN");
		Window<WindowBase>(list, prefabs, EGameWindow.wnd_mega_win, "MEGA WIN");
		Window<WindowBase>(list, prefabs, EGameWindow.wnd_rate_us, "RATE US");
		windows.windows = list.ToArray();

		Engine.OnShow += output => Show(output, controller);
		root.SetActive(true);
		Engine.Frame();
		return root;
	}

	/// <summary>
	/// What the screen shows beside its labels: the coins, the reels' rows, the lines on view and the
	/// open windows.
	/// </summary>
	static void Show(TextWriter output, UISlotController controller)
	{
		Player p = World.player;
		output.WriteLine("coins: {0:0.##}  level: {1}  bet: {2:0.##} x {3} lines  free spins: {4}", p.get_monets(), p.get_level(), p.get_last_bet(), p.get_last_bet_lines(), p.get_free_spins_count());
		for (int row = 1; row <= 3 && controller.barabans != null; row++)
		{
			string line = "row " + row + ":";
			foreach (UIBaraban baraban in controller.barabans)
			{
				UIBarabanSprite sprite = baraban.GetSpriteById(4 - row);
				line += " " + sprite.spriteName + (sprite.markInfo.subMarkInfo != null ? "+" + sprite.markInfo.subMarkInfo.spriteName : "");
			}
			output.WriteLine(line);
		}
		string shown = string.Join(" ", controller.m_lines_manager.GetComponentsInChildren<UISprite>().Select(s => s.name));
		if (shown.Length > 0)
			output.WriteLine("lines: " + shown);
		string open = string.Join(" ", controller.transform.parent.GetComponentsInChildren<WindowBase>().Select(w => w.name));
		if (open.Length > 0)
			output.WriteLine("windows: " + open);
	}

	static T Window<T>(List<GameObject> list, GameObject prefabs, EGameWindow type, string title) where T : WindowBase
	{
		GameObject go = Child(type.ToString(), prefabs);
		T window = go.AddComponent<T>();
		window.window = Child("window", go).transform;
		Label("title", window.window.gameObject, title);
		Button("close_" + type, window.window.gameObject, go, "OnBack");
		list.Add(go);
		return window;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Child(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = Child(name, parent).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>A clickable object: its collider, and the message a click sends (when given).</summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject go = Child(name, parent);
		go.AddComponent<BoxCollider>();
		if (functionName != null)
		{
			UIButtonMessage message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = functionName;
		}
		return go;
	}

	/// <summary>A control that stays locked through free spins and auto-spin too.</summary>
	static void Locker(GameObject button)
	{
		UISpinButtonLocker locker = button.AddComponent<UISpinButtonLocker>();
		locker._collider = button.GetComponent<BoxCollider>();
		locker.lock_on_free_spins = true;
		locker.lock_on_auto_spins = true;
	}

	/// <summary>An atlas over a blank placeholder texture, one 64x64 cell for every sprite name.</summary>
	static UIAtlas Atlas(string name, GameObject parent)
	{
		UIAtlas atlas = Child(name, parent).AddComponent<UIAtlas>();
		atlas.texture = new Texture2D(64 * spriteNames.Length, 64);
		atlas.spriteList = new List<UISpriteData>();
		for (int i = 0; i < spriteNames.Length; i++)
			atlas.spriteList.Add(new UISpriteData { name = spriteNames[i], x = 64 * i, y = 0, width = 64, height = 64 });
		return atlas;
	}
}
