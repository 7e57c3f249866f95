// DuShore's start, playing the Unity player's part: the build's scene list, each scene's objects and inspector
// values as the editor would have saved them (placeholder sprites named after part and number), the frames,
// and the taps read from standard input, one message name a line, sent as a button's SendMessage is.
// The screen is printed at the start and after each tap. -screen-width W -screen-height H set the screen's size.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

static class Program
{
	/// <summary>
	/// Reads the screen-size flags before any scene is built, so the values are already set when
	/// LoadScene adds the scene's components and their Awake runs. A flag given last, with no value
	/// after it, throws IndexOutOfRangeException.
	/// </summary>
	static void Main(string[] args)
	{
		// IndexOf gives -1 for a flag that is absent, which keeps Screen's default of 768 by 1024.
		int width = Array.IndexOf(args, "-screen-width"), height = Array.IndexOf(args, "-screen-height");
		if (width >= 0)
			Screen.width = int.Parse(args[width + 1]);
		if (height >= 0)
			Screen.height = int.Parse(args[height + 1]);
		// The array position is the build index, so LoadScene(0) builds LoadingScene. LoadScene by
		// name finds the scene by comparing these method names.
		SceneManager.buildScenes = new Action[] { LoadingScene, MainScene, PlayScene1, PlayScene2, PlayScene3, CompleteScene };
		SceneManager.LoadScene(0);
		// Show runs the frames, so the loading scene's Start, Update and coroutines get their
		// turns before the first screen is printed.
		Show();
		for (string tap; (tap = Console.ReadLine()) != null; )
		{
			tap = tap.Trim();
			// A blank line gets no "> " marker and no screen, so it adds no section to the output
			// that Player.Run splits.
			if (tap == "")
				continue;
			// The "> " prefix marks where each tap's output begins; Player.Run splits the whole
			// output on it.
			Console.WriteLine("> " + tap);
			// Each active object with a script is asked once; Distinct keeps an object with two
			// scripts from being counted twice. Any stops at the first object that has the method,
			// so later objects with the same method never get that tap, and a tap that loads a
			// scene ends the search there.
			if (!Object.FindObjectsOfType<MonoBehaviour>().Select(script => script.gameObject).Distinct().Any(o => o.SendMessage(tap)))
				Console.WriteLine("Nothing receives " + tap);
			Show();
		}
	}

	// Runs frames until the scene has started and its downloads are done, then prints the screen.
	static void Show()
	{
		for (int frame = 0; frame < 4 || Engine.Downloading; frame++)
		{
			Thread.Sleep(frame < 4 ? 0 : 10);
			Engine.Frame();
		}
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
		// Objects are listed in the order they were made, which lets the tests match consecutive
		// lines. A sprite made by Sprite.Create has no name, so its size is printed instead, such
		// as 64x32.
		foreach (SpriteRenderer renderer in Object.FindObjectsOfType<SpriteRenderer>())
		{
			if (renderer.enabled && renderer.sprite != null)
				Console.WriteLine(renderer.name + ": " + (renderer.sprite.name ?? renderer.sprite.rect.width + "x" + renderer.sprite.rect.height));
		}
		// Find sees only active objects, so the scale line is missing when no active BackGround
		// exists, as in LoadingScene.
		GameObject background = GameObject.Find("BackGround");
		if (background != null)
			Console.WriteLine("BackGround scale: " + background.transform.localScale.x);
	}

	static void LoadingScene()
	{
		// Neither this object nor the AdsManager has a renderer, so the loading screen prints only
		// the scene name.
		new GameObject("SceneLoader").AddComponent<SceneLoader>().Adsmanager = AdsManager();
	}

	static void MainScene()
	{
		Doll();
		// Both AudioSources are added to the Soundmanager's own object: the capture sound goes at
		// index 0 and the music at index 1.
		Soundmanager sound = new GameObject("Soundmanager").AddComponent<Soundmanager>();
		sound.Audios = new[] { Audio(sound, "CaptureSound"), Audio(sound, "Music") };
		sound.soundOn = Art("soundOn");
		sound.soundOff = Art("soundOff");
		sound.soundBtn = Make("bt-sound", sound.soundOn);
	}

	static void PlayScene1() => Doll();

	static void PlayScene2()
	{
		// Only this scene has the lock button and its label. LockReviewLabel gets a renderer with
		// no sprite, so it does not print until a sprite is given to it.
		Gamemanager game = Doll();
		Make("bt-lock", Art("bt-lock"));
		Make("bt-locklabel", Art("bt-locklabel"));
		game.LockReviewLabel = Make("LockReviewLabel");
	}

	static void PlayScene3() => Doll();

	static void CompleteScene()
	{
		// BackgroundScreen, the GUIObjects and the Particles all start inactive, so none of them
		// prints until something activates them. The GUIObjectToHide object shows from the start.
		Gamemanager game = Doll();
		game.isComplete = true;
		game.BackgroundScreen = Make("BackgroundScreen", null, false);
		game.GUIObjectsToHide = new[] { Make("GUIObjectToHide", Art("GUIObjectToHide")) };
		game.GUIObjects = Hidden("GUIObject", 2);
		game.Particles = Hidden("Particles", 3);
	}

	/// <summary>
	/// Each call makes a new object, so every scene gets its own controller. No ad request is made
	/// here.
	/// </summary>
	static GameObject AdsManager()
	{
		GameObject ads = new GameObject("AdsManager");
		ads.AddComponent<GoogleMobileAdControll>();
		return ads;
	}

	/// <summary>
	/// Builds the doll objects that every play scene and MainScene share, and fills the Gamemanager
	/// fields as the inspector would. The AdsManager is made first but has no renderer, so the Doll
	/// line prints straight after the scene name. Hat and Spacs start inactive, so they are missing
	/// from the first screen. Bag has 2 sprites, Window_Weather has 4, and the other parts have 3.
	/// </summary>
	static Gamemanager Doll()
	{
		GameObject ads = AdsManager();
		Gamemanager game = Make("Doll", Art("Doll")).AddComponent<Gamemanager>();
		game.Adsmanager = ads;
		game.Hair = Part("Hair", out game.HairSprites);
		game.Hat = Part("Hat", out game.HatSprites, 3, false);
		game.Neck = Part("Neck", out game.NeckSprites);
		game.Shirt = Part("Shirt", out game.ShirtSprites);
		game.Pant = Part("Pant", out game.PantSprites);
		game.Shoes = Part("Shoes", out game.ShoesSprites);
		game.bag = Part("bag", out game.bagSprites, 2);
		game.Spacs = Part("Spacs", out game.SpacsSprites, 3, false);
		game.Window_Weather = Part("Window_Weather", out game.Window_WeatherSprites, 4);
		game.WeatherBackgroundSprites768 = Art("WeatherBackground", 4);
		game.moregameurl = "market://search?q=pub:PrideVex";
		game.unlockHairURL = "market://details?id=org.pridevex.dushore";
		GameObject background = Make("BackGround", Art("BackGround"));
		// ResolutionManager sits on the background and is pointed at its own object.
		background.AddComponent<ResolutionManager>().BackGround = background;
		return game;
	}

	static AudioSource Audio(Component owner, string clip)
	{
		AudioSource source = owner.gameObject.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	static Sprite Art(string name) => new Sprite { name = name };

	/// <summary>
	/// Names are numbered from 1: Art("Hat", 3) gives Hat1, Hat2 and Hat3.
	/// </summary>
	static Sprite[] Art(string name, int count) => Enumerable.Range(1, count).Select(n => Art(name + n)).ToArray();

	/// <summary>
	/// Every object gets a SpriteRenderer, even when it has no sprite. A null sprite keeps the
	/// object off the printed screen but still gives scripts a renderer to fill.
	/// </summary>
	static GameObject Make(string name, Sprite sprite = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<SpriteRenderer>().sprite = sprite;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// The object starts out showing the first sprite. The whole array comes back through out so
	/// that Doll can store it in the matching Gamemanager field.
	/// </summary>
	static GameObject Part(string name, out Sprite[] sprites, int count = 3, bool active = true)
	{
		sprites = Art(name, count);
		return Make(name, sprites[0], active);
	}

	/// <summary>
	/// Each object takes its sprite's name, so Particles3 prints as "Particles3: Particles3" once
	/// it is activated.
	/// </summary>
	static GameObject[] Hidden(string name, int count) => Art(name, count).Select(sprite => Make(sprite.name, sprite, false)).ToArray();
}
