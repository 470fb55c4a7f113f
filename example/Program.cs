// The example program does the engine's host part for the game's scripts: it builds each scene in
// code, as the engine would load it from the scene file, with the scripts wired as the inspector
// would, runs the frames, and turns typed lines into a player's keys, touches and button presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the fight scene's parts as Scenes.Fight wires them; Program's commands and Show read them
/// from here.
/// </summary>
public class FightScene
{
	public FighterMainController player, foe;
	public MasterController master;
	public JoystickController joystick;
}

public class LevelScene
{
	public LevelPacker packer;
	public MasterLevelDisplay display;
	public LevelForwarder forwarder;
	public GPlayManager gPlay;
	public LeaderboardManager leaderboard;
}

public static class Scenes
{
	/// <summary>
	/// The fist's local position at rest, used both to place the fist and as the attack clip's last
	/// key, so the swing always returns to where the fist began.
	/// </summary>
	static readonly Vector3 fistAtRest = new Vector3(0.4f, 0.2f);

	/// <summary>A floor, the player at x 0 and the foe at x 2; the player has keys and a touch stick at (100, 100).</summary>
	public static FightScene Fight()
	{
		// Reset(true) empties the scene, invokes, input, time and random seed but keeps
		// PlayerPrefs, so saved progress survives a change of scene.
		Engine.Reset(true);
		// The floor is 40 wide and 1 high, centred at y -0.5, so its top lies at y 0.
		GameObject floor = new GameObject("floor") { tag = "Ground" };
		floor.transform.position = new Vector3(0f, -0.5f);
		floor.AddComponent<BoxCollider2D>().size = new Vector2(40f, 1f);

		// The player is on layer 8 and aims at layer 9, and the foe the reverse, so each fighter's
		// target mask holds only the other's layer.
		FightScene scene = new FightScene { player = Fighter("player", 0f, 8, 9), foe = Fighter("foe", 2f, 9, 8) };
		// The master controller sits on the player's object and drives only the player; the foe
		// gets no input.
		scene.master = scene.player.gameObject.AddComponent<MasterController>();
		scene.master.mainController = scene.player;
		GameObject stick = new GameObject("joystick");
		stick.transform.position = new Vector3(100f, 100f);
		scene.joystick = stick.AddComponent<JoystickController>();
		scene.joystick.joystickContainer = stick;
		// The knob starts at local (0, 0), the same screen point as the container at (100, 100).
		scene.joystick.joystick = Child(stick, "knob", new Vector3(0f, 0f));
		scene.joystick.master = scene.master;
		// One frame runs Start on every script before any command acts on the scene.
		Engine.Frame();
		return scene;
	}

	public static FighterMainController Fighter(string name, float x, int layer, int targetLayer)
	{
		GameObject go = new GameObject(name) { layer = layer };
		// At y 1, the 2-high body box spans y 0 to 2, so the fighter starts standing on the
		// floor's top.
		go.transform.position = new Vector3(x, 1f);
		FighterMainController f = go.AddComponent<FighterMainController>();
		f.body = go.AddComponent<Rigidbody2D>();
		f.body.gravityScale = 3f;
		go.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
		// For targetLayer 9 the mask is 1 << 9 = 512.
		f.targets = 1 << targetLayer;

		f.animationController = go.AddComponent<FighterAnimationController>();
		f.animationController.anim = go.AddComponent<Animator>();
		f.stats = go.AddComponent<FighterStats>();
		f.stats.animatorController = f.animationController;
		f.stats.superPower = 0f;
		f.stats.jumpPower = 10f;

		f.soundController = go.AddComponent<FighterSoundController>();
		f.soundController.attackSource = go.AddComponent<AudioSource>();
		f.soundController.hitSource = go.AddComponent<AudioSource>();
		f.soundController.attackSounds = new List<AudioClip> { new AudioClip { name = "swing" } };
		f.soundController.hitSounds = new List<AudioClip> { new AudioClip { name = "hit" }, new AudioClip { name = "smack" } };
		f.soundController.jumpSound = new AudioClip { name = "jump" };
		f.soundController.landingSound = new AudioClip { name = "landing" };

		// The feet box spans local y -1.0 to -0.8, the bottom edge of the body.
		GameObject feet = Child(go, "feet", new Vector3(0f, -0.9f));
		feet.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.2f);
		f.groundDetector = feet.AddComponent<GroundDetector>();

		GameObject fist = Child(go, "fist", fistAtRest);
		BoxCollider2D hitbox = fist.AddComponent<BoxCollider2D>();
		hitbox.size = new Vector2(0.4f, 0.4f);
		hitbox.isTrigger = true;
		FighterAttackPart part = fist.AddComponent<FighterAttackPart>();
		part.trail = fist.AddComponent<TrailRenderer>();
		part.trail.enabled = false;
		part.mainController = f;
		part.self = go;

		f.attackController = go.AddComponent<FighterAttackController>();
		f.attackController.attackParts = new List<FighterAttackPart> { part };
		f.attackController.attacks = new List<FighterAttackData>();
		string[] attacks = { "jab", "hook", "uppercut", "haymaker" };
		for (int i = 0; i < attacks.Length; i++)
		{
			// The multiplier grows by 0.5 per attack, using float division: jab 1, hook 1.5,
			// uppercut 2, haymaker 2.5.
			f.attackController.attacks.Add(new FighterAttackData { attackName = attacks[i], attackMultiplier = 1f + i / 2f, painMultiplier = 5f });
			// The triggers are keyed "attack 1" to "attack 4" to match the name
			// FighterAnimationController.Attack builds, so Attack(1) plays the jab.
			f.animationController.anim.clips["attack " + (i + 1)] = AttackClip(attacks[i]);
		}

		f.shockWaveModel = new GameObject("shockwave");
		f.shockWaveModel.AddComponent<SpriteRenderer>();
		// Show counts this transform's children as the fighter's shockwaves.
		f.container = new GameObject(name + " shockwaves").transform;
		return f;
	}

	/// <summary>The swing: the attack's data, the fist out at the hit frame and back, then the end.</summary>
	static AnimationClip AttackClip(string attack)
	{
		// With frames of 1/60 s, ActivateAttack gets the attack's name on the first frame.
		// ActivateAttackPart(0) strikes with attackParts[0] at 0.1 s, as the fist reaches x 1.4.
		// FinishAttack clears inAction at 0.35 s, after the fist is back at rest at 0.3 s.
		AnimationClip clip = new AnimationClip { name = attack };
		clip.events.Add(new AnimationEvent { time = 0f, functionName = "ActivateAttack", stringParameter = attack });
		clip.events.Add(new AnimationEvent { time = 0.1f, functionName = "ActivateAttackPart", intParameter = 0 });
		clip.events.Add(new AnimationEvent { time = 0.35f, functionName = "FinishAttack" });
		clip.keys.Add((0.1f, "fist", new Vector3(1.4f, 0.2f)));
		clip.keys.Add((0.3f, "fist", fistAtRest));
		return clip;
	}

	/// <summary>Two packs of three levels, a slot for each level, a forwarder and the leaderboard.</summary>
	public static LevelScene Levels()
	{
		Engine.Reset(true);
		LevelScene scene = new LevelScene();
		GameObject go = new GameObject("level select");
		scene.packer = go.AddComponent<LevelPacker>();
		scene.packer.packs = new List<LevelPack> { Pack("Easy", new Color(0.2f, 0.8f, 0.2f)), Pack("Hard", new Color(0.9f, 0.2f, 0.2f)) };
		scene.display = go.AddComponent<MasterLevelDisplay>();
		scene.display.packer = scene.packer;
		scene.display.titleText = go.AddComponent<Text>();
		scene.display.titleImage = go.AddComponent<Image>();
		scene.display.anim = go.AddComponent<Animator>();
		// Index 0 is left null so that slot i sits at index i. Show skips it, and "play 0" reports
		// a malformed command.
		scene.display.levelDisplay = new List<LevelDisplay> { null };
		for (int i = 1; i <= 3; i++)
		{
			GameObject slot = new GameObject("slot " + i);
			LevelDisplay level = slot.AddComponent<LevelDisplay>();
			level.levelObject = slot;
			level.levelDisplayTxt = slot.AddComponent<Text>();
			level.levelButton = slot.AddComponent<Button>();
			level.anim = slot.AddComponent<Animator>();
			level.mover = slot.AddComponent<SceneMover>();
			level.levelCompleteStar = Child(slot, "star", new Vector3(0f, 0f));
			scene.display.levelDisplay.Add(level);
		}
		scene.forwarder = go.AddComponent<LevelForwarder>();
		scene.forwarder.packer = scene.packer;
		scene.gPlay = go.AddComponent<GPlayManager>();
		scene.gPlay.leaderboard = new List<string> { "total stars" };
		scene.leaderboard = go.AddComponent<LeaderboardManager>();
		scene.leaderboard.gPlayManager = scene.gPlay;
		scene.leaderboard.packer = scene.packer;
		Engine.Frame();
		return scene;
	}

	static LevelPack Pack(string name, Color colour)
	{
		// The levels list also leads with null, so levels[i] has levelNumber i.
		LevelPack pack = new LevelPack { difficultyName = name, themeColor = colour, levels = new List<LevelData> { null } };
		for (int i = 1; i <= 3; i++)
		{
			LevelData level = new GameObject(name + " level " + i).AddComponent<LevelData>();
			level.levelNumber = i;
			level.stages = new List<StageData> { new StageData() };
			pack.levels.Add(level);
		}
		return pack;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The parent is set before localPosition, so the position is taken relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}

public static class Program
{
	/// <summary>
	/// At most one of these is non-null: loading a scene clears the other field, so Show prints
	/// only the current scene.
	/// </summary>
	public static FightScene fight;
	public static LevelScene levels;

	/// <summary>
	/// The exception's message is printed by Main's catch, and the loop reads the next line.
	/// </summary>
	static FightScene Fight => fight ?? throw new InvalidOperationException("load the fight scene first");
	static LevelScene Levels => levels ?? throw new InvalidOperationException("load the levels scene first");

	public static void Main()
	{
		// With the invariant culture, "0.5" parses with a point and all output uses points.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces yield no empty words, and a blank line is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				if (!Command(words))
					Console.WriteLine("unknown command: " + line);
				else
					Show();
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// A missing word gives IndexOutOfRangeException, and a bad number gives
				// FormatException. A letter that is not a KeyCode gives ArgumentException, as does
				// an out-of-range slot index. Any other exception leaves Main.
				Console.WriteLine("malformed command: " + line);
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	static float Number(string word) => float.Parse(word);

	/// <summary>Runs one typed command; false when it is unknown.</summary>
	public static bool Command(string[] w)
	{
		switch (w[0])
		{
			case "fight": levels = null; fight = Scenes.Fight(); break;
			case "levels": fight = null; levels = Scenes.Levels(); break;
			// Run rounds seconds / (1/60) to whole frames, so "wait 0.5" runs 30 frames.
			case "wait": Engine.Run(Number(w[1])); break;
			case "hold":
				float seconds = Number(w[2]);
				// "hold ad 0.5" holds A and D together for 30 frames. A digit throws
				// FormatException, and a letter outside KeyCode makes Enum.Parse throw.
				foreach (char key in w[1].ToUpperInvariant())
					Input.held.Add(char.IsLetter(key) ? Enum.Parse<KeyCode>(key.ToString()) : throw new FormatException());
				Engine.Run(seconds);
				// Keys are released once the time has run, so no key stays held into the next
				// command.
				Input.held.Clear();
				break;
			case "touch":
				Touch stick = new Touch { position = new Vector2(Number(w[1]), Number(w[2])) };
				// The form is "touch x y seconds [x2 y2]". With a second point, that point goes
				// first, so touches[0] and the mouse are the other finger and the stick touch is
				// last. A fifth word without a sixth is malformed.
				Input.touches = w.Length > 4 ? new[] { new Touch { position = new Vector2(Number(w[4]), Number(w[5])) }, stick } : new[] { stick };
				Input.mousePosition = Input.touches[0].position;
				seconds = Number(w[3]);
				// The stick is pressed before the frames and released after them, acting as a
				// touch held for that long. The touches are then cleared.
				Fight.joystick.OnPointerDown(new PointerEventData());
				Engine.Run(seconds);
				Fight.joystick.OnPointerUp(new PointerEventData());
				Input.touches = new Touch[0];
				break;
			case "attack": Fight.master.Attack(int.Parse(w[1])); break;
			case "next": Levels.display.Next(); break;
			case "previous": Levels.display.Previous(); break;
			case "play":
				// A null slot 0 is turned into FormatException so it reads as malformed.
				LevelDisplay slot = Levels.display.levelDisplay[int.Parse(w[1])] ?? throw new FormatException();
				// A locked slot prints a message instead of starting its level.
				if (slot.levelButton.interactable)
					slot.PlayLevel();
				else
					Console.WriteLine("level " + slot.displayName + " is locked");
				break;
			case "forward": Levels.forwarder.NextLevel(bool.Parse(w[1]), bool.Parse(w[2])); break;
			// The value goes into PlayerPrefs, which scene loads keep, so "save" then "levels"
			// shows the saved progress.
			case "save": PlayerPrefs.SetInt(w[1], int.Parse(w[2])); break;
			case "stars": Console.WriteLine("stars: " + Levels.packer.GetTotalStars()); break;
			case "leaderboard": Levels.leaderboard.OpenLeaderboard(); break;
			default: return false;
		}
		return true;
	}

	static void Show()
	{
		if (fight != null)
			foreach (FighterMainController f in new[] { fight.player, fight.foe })
				Console.WriteLine(f ? Describe(f) : f.gameObject.name + ": removed");
		if (levels != null)
		{
			MasterLevelDisplay d = levels.display;
			Console.WriteLine("title: " + d.titleText.text + " " + d.titleImage.color);
			foreach (LevelDisplay slot in d.levelDisplay.Skip(1))
				Console.WriteLine(Describe(slot));
			// These statics outlive scene loads. With no level selected, ?. leaves the level name
			// empty.
			Console.WriteLine("selected: level " + LevelSelector.selectedLevel?.gameObject.name + ", code " + LevelSelector.selectedLevelCode + ", pack "
				+ LevelSelector.difficultyName + ", number " + LevelSelector.currentLevel + "; scene asked for: " + SceneManager.requested);
		}
	}

	/// <summary>What a level slot shows: its number, open or locked, the star and the enlarge animation.</summary>
	public static string Describe(LevelDisplay slot) => slot.gameObject.name + ": level " + slot.levelDisplayTxt.text + (slot.levelButton.interactable ? " open" : " locked")
		+ (slot.levelCompleteStar.activeSelf ? " star" : "") + (true.Equals(slot.anim.parameters.GetValueOrDefault("play enlarge")) ? " enlarge" : "");

	/// <summary>
	/// One line per fighter: position, speed, stats, facing from the sign of localScale.x, ducking
	/// from the "duck" parameter, attacking from inAction, and each shockwave's x scale to two
	/// decimals.
	/// </summary>
	static string Describe(FighterMainController f)
	{
		FighterStats s = f.stats;
		Transform waves = f.container;
		IEnumerable<string> sizes = Enumerable.Range(0, waves.childCount).Select(i => waves.GetChild(i).localScale.x.ToString("0.##"));
		return $"{f.gameObject.name}: x {f.transform.position.x:0.00} y {f.transform.position.y:0.00} speed {f.body.velocity.x:0.00} health {s.health:0.#}"
			+ $" power {s.superPower:0.#}{(s.powerActivated ? " (powered)" : "")} pain {s.painIndex:0.#}{(f.isDead ? " dead" : "")}"
			+ $" facing {(f.transform.localScale.x < 0f ? "left" : "right")}{(true.Equals(f.animationController.anim.parameters.GetValueOrDefault("duck")) ? " ducking" : "")}"
			+ $"{(f.animationController.inAction ? " attacking" : "")} shockwaves [{string.Join(" ", sizes)}]";
	}
}
