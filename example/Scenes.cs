/*
 * The scenes the scripts load, in place of the ones made in Unity's editor: each builder creates
 * what the scripts of that scene find by name, by tag, by Resources path and through their public
 * fields, and no more. Art and sound are placeholders: a sprite, texture or clip is only a name.
 * Buttons get a collider and a place of their own, so that a tap hits only them.
 */
using System;
using UnityEngine;

/// <summary>
/// Register must run before a scene loads; each builder then runs on load and begins with Common,
/// which resets the button counter.
/// </summary>
public static class Scenes
{
	/// <summary>Where own music is read from; the MUSIC_FOLDER setting moves it.</summary>
	public static string MusicFolder = Environment.GetEnvironmentVariable("MUSIC_FOLDER") ?? "Music/";

	/// <summary>
	/// Layer number given to the ground and to every platform block; the runner's ground mask is 1
	/// &lt;&lt; 8 = 256, so its ground check matches only these layers.
	/// </summary>
	const int Ground = 8;
	/// <summary>
	/// The next free button place in the scene being built; Common sets it back to 0 and each
	/// Button takes one.
	/// </summary>
	static int slot;

	/// <summary>
	/// The scenes of the build, and the assets Resources finds. GameScene9 is the PRO level: it is
	/// not in this build, so it stays locked.
	/// </summary>
	public static void Register()
	{
		// Keys are the names the scripts pass to Application.LoadLevel; a name missing here cannot
		// be loaded.
		Engine.scenes["Intro"] = Intro;
		Engine.scenes["MainTitle"] = MainTitle;
		Engine.scenes["options"] = Options;
		Engine.scenes["ChooseLevel"] = ChooseLevel;
		Engine.scenes["ChooseGuineaPig"] = ChooseGuineaPig;
		Engine.scenes["Shop"] = Shop;
		Engine.scenes["boni"] = Boni;
		// i runs from 0 to 8 inclusive, so nine game scenes share one builder.
		for (int i = 0; i <= 8; i++)
			Engine.scenes["GameScene" + i] = Game;
		// One rocket prefab, shared by every runner as its cohete field.
		GameObject rocket = Engine.Prefab("rocket");
		rocket.AddComponent<SpriteRenderer>().sprite = S("rocket");
		GameObject dust = Engine.Prefab("dust");
		// The dust prefab carries a child with a destroy component, and each runner gets it as
		// particleStarsCollision.
		Obj("dustParticle", dust).AddComponent<destroy>();
		// Ten runners, each registered under the Resources path "Guinea Pigs/" plus its name and
		// built as its own prefab.
		foreach (string name in new[] { "Cobi", "wendy", "tofu", "carl", "daisy", "wildo", "george", "tommy", "mufasa", "charlie" })
			Engine.Register("Guinea Pigs/" + name, Runner(name, rocket, dust));
		// Textures life1 to life10, found by Resources path "Lives/life" plus the number.
		for (int i = 1; i <= 10; i++)
			Engine.Register("Lives/life" + i, T("life" + i));
		GameObject video = Engine.Prefab("viewVideo");
		// The collider lets a tap land on the prefab.
		video.AddComponent<Collider>();
		Engine.Register("viewVideo", RewardButton(video));
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		// Every object of a scene is made here, so names and parents decide what GameObject.Find
		// and the click command can reach.
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// Parented objects start at their parent's origin; callers that need an offset set
			// localPosition afterwards.
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		if (tag != null)
			go.tag = tag;
		return go;
	}

	static GameObject Button(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		// The collider is what makes the object tappable; click presses at its transform position.
		go.AddComponent<Collider>();
		// Heights go 20, 22, 24 and so on, one per Button in build order. With a parent this is a
		// local offset, so the world place also depends on the parent.
		go.transform.localPosition = new Vector3(0, 20 + 2 * slot++, 0);
		return go;
	}

	/// <summary>A screen of a scrolling bar: 9.6 apart, as the bars scroll.</summary>
	static GameObject ScreenOf(string name, GameObject bar, int index)
	{
		GameObject go = Button(name, bar);
		// Replaces the slot height, though the slot is still used up: screen 3 sits at x 28.8, y 0
		// relative to the bar.
		go.transform.localPosition = new Vector3(index * 9.6f, 0, 0);
		return go;
	}

	static EasyFontTextMesh Label(GameObject go) { return go.AddComponent<EasyFontTextMesh>(); }
	/// <summary>
	/// S, T and A make placeholder assets that carry only a name.
	/// </summary>
	static Sprite S(string name) { return new Sprite { name = name }; }
	static Texture T(string name) { return new Texture { name = name }; }
	static AudioClip A(string name) { return new AudioClip { name = name }; }
	/// <summary>
	/// Index 0 is the "_on" sprite and index 1 the "_off" one.
	/// </summary>
	static Sprite[] OnOff(string name) { return new[] { S(name + "_on"), S(name + "_off") }; }

	static AudioClip[] Clips(string prefix, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		// Names run from prefix0 up to count − 1: Clips("click", 2) gives click0 and click1.
		for (int i = 0; i < count; i++)
			clips[i] = A(prefix + i);
		return clips;
	}

	/// <summary>
	/// Returns the renderer, not the object; the object is still a tappable Button with its own
	/// slot.
	/// </summary>
	static SpriteRenderer Icon(string name, GameObject parent = null) { return Button(name, parent).AddComponent<SpriteRenderer>(); }

	static EasyFontTextMesh ItemNumber(GameObject parent = null)
	{
		GameObject go = Obj("item_number", parent);
		// The Animation is added before the label, on an object named item_number that Bar and the
		// game HUD both use for the item counter.
		go.AddComponent<Animation>();
		return Label(go);
	}

	static void SignIn(out SpriteRenderer cupSprite, out SpriteRenderer userSprite, out Sprite[] cup, out Sprite[] user)
	{
		// Both icons are top-level Buttons, so each takes a slot of its own.
		cupSprite = Icon("cup");
		userSprite = Icon("user");
		cup = OnOff("cup");
		user = OnOff("user");
	}

	/// <summary>What the three scrolling bars share: arrows, counters, back and the title.</summary>
	static void Bar(out GameObject left, out GameObject right, out EasyFontTextMesh lives, out EasyFontTextMesh items, out EasyFontTextMesh back, out EasyFontTextMesh topText)
	{
		// Only left, right and back are Buttons and take slots; lives and topText have no collider
		// and cannot be tapped.
		left = Button("left");
		right = Button("right");
		lives = Label(Obj("lives"));
		items = ItemNumber();
		back = Label(Button("back"));
		topText = Label(Obj("topText"));
	}

	/// <summary>Every scene holds a GameState and a camera tagged MainCamera with its music.</summary>
	static GameObject Common(string music)
	{
		// Starts the scene's button heights at 20 again, so each scene's places depend only on its
		// own build order.
		slot = 0;
		// Every scene gets a fresh GameState; its Awake keeps the first one ever made and destroys
		// the rest.
		Obj("GameState").AddComponent<GameState>();
		// Camera.main finds the camera by the MainCamera tag, and z −10 puts it in front of
		// objects at z 0.
		GameObject cam = Obj("Camera", null, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		// The music clip is set and started at once; look reports this source's clip and whether
		// it plays.
		AudioSource source = cam.AddComponent<AudioSource>();
		source.clip = A(music);
		source.Play();
		return cam;
	}

	/// <summary>The PRO button, at the same place in every menu, since one copy is kept.</summary>
	static GameObject Upgrade()
	{
		GameObject go = Button("upgrade");
		// Unparented, so setting the world position overrides the slot height set by Button.
		go.transform.position = new Vector3(-50, 0, 0);
		go.AddComponent<upgrade>();
		Label(Obj("text", go));
		// Built inactive, so its name cannot be found and it cannot be tapped until a script shows
		// it.
		go.SetActive(false);
		return go;
	}

	static GameObject RewardButton(GameObject go)
	{
		// Used for both the viewVideo prefab and ChooseLevel's AdMob button, with two reward
		// sounds for the ad script.
		go.AddComponent<SpriteRenderer>().sprite = S("video_button");
		go.AddComponent<unityAds_start>().sounds = Clips("reward", 2);
		Obj("particle", go).AddComponent<ParticleEmitter>();
		Label(Obj("text", go));
		Obj("lettuce", go).AddComponent<SpriteRenderer>().sprite = S("lettuce");
		return go;
	}

	static void Intro()
	{
		Common("intro_music");
		Obj("background").AddComponent<SpriteRenderer>().sprite = S("intro");
		GameObject ms = Obj("ms");
		ms.AddComponent<SpriteRenderer>().sprite = S("touch_to_start");
		// ms starts hidden and is handed to selectLanguage, which gets the only reference to it.
		ms.SetActive(false);
		selectLanguage s = Obj("intro").AddComponent<selectLanguage>();
		s.sound = Clips("intro", 2);
		s.ms = ms;
	}

	static void MainTitle()
	{
		Common("menu_music");
		mainTitleScript t = Obj("title").AddComponent<mainTitleScript>();
		t.sounds = Clips("click", 2);
		// The menu buttons hang under one parent that is switched off at the end, after its
		// children are made.
		t.guiObjects = Obj("guiObjects");
		t.games = Label(Button("games", t.guiObjects));
		t.play = Label(Button("play", t.guiObjects));
		t.option = Label(Button("options", t.guiObjects));
		t.exit = Label(Button("exit", t.guiObjects));
		Button("facebook", t.guiObjects);
		t.lan0 = Obj("lan0");
		Icon("es", t.lan0).sprite = S("spanish");
		t.lan1 = Obj("lan1");
		Icon("en", t.lan1).sprite = S("english");
		SignIn(out t.cupSprite, out t.userSprite, out t.Cup, out t.User);
		t.blackScreen = Obj("blackScreen").AddComponent<Animator>();
		t.upgrade = Upgrade();
		// Inactive until the title script shows it; while hidden, find reports these buttons as
		// missing.
		t.guiObjects.SetActive(false);
		GameObject mute = Button("muteButton");
		mute.AddComponent<Renderer>();
		// Texture pair: index 0 sound_on, index 1 sound_off.
		mute.AddComponent<muteAudio>().sound = new[] { T("sound_on"), T("sound_off") };
		Obj("particle1").AddComponent<ParticleSystem>();
	}

	static void Options()
	{
		Common("menu_music");
		options o = Obj("options").AddComponent<options>();
		o.sounds = Clips("click", 2);
		// Fixed order in the array: 0 language, 1 particles, 2 notifications, 3 back, 4 camera, 5
		// music.
		o.text = new[] { Label(Button("language")), Label(Button("particles")), Label(Button("notifications")), Label(Button("back")), Label(Button("camera")), Label(Button("music")) };
		Button("stats");
		SignIn(out o.cupSprite, out o.userSprite, out o.Cup, out o.User);
		credits c = Obj("credits").AddComponent<credits>();
		c.text = Obj("creditsBack").AddComponent<TextMesh>();
		// Index 0 holds the Spanish credits and index 1 the English ones; only the Spanish text
		// starts shown.
		c.credit = new[] { Obj("creditsEs"), Obj("creditsEn") };
		c.credit[0].AddComponent<TextMesh>().text = "Créditos";
		c.credit[1].AddComponent<TextMesh>().text = "Credits";
		c.credit[1].SetActive(false);
		foreach (string link in new[] { "youtube", "twitter", "google", "facebook", "pp" })
			Button(link);
		Obj("codes").AddComponent<resizegui>();
	}

	static void ChooseLevel()
	{
		Common("menu_music");
		scrollingBar s = Obj("bar").AddComponent<scrollingBar>();
		s.sounds = Clips("click", 2);
		// Three parallel arrays of ten, one entry per Level0 to Level9 screen.
		s.levels = new GameObject[10];
		s.blockedLevels = new Texture[10];
		s.unblockedLevels = new Texture[10];
		for (int i = 0; i < 10; i++)
		{
			s.levels[i] = ScreenOf("Level" + i, s.gameObject, i);
			GameObject image = Obj("image", s.levels[i]);
			// Each screen's image starts with its unblocked texture; the blocked one is kept in
			// the array next to it.
			image.AddComponent<Renderer>().material.mainTexture = T("level" + i);
			Label(Obj("text", image));
			s.blockedLevels[i] = T("level" + i + "_blocked");
			s.unblockedLevels[i] = T("level" + i);
		}
		Bar(out s.left, out s.right, out s.lives, out s.items, out s.back, out s.topText);
		// A fresh Button dressed as a reward button, hidden until a script shows it.
		s.AdMob = RewardButton(Button("AdMob"));
		s.AdMob.SetActive(false);
		s.upgrade = Upgrade();
		SignIn(out s.cupSprite, out s.userSprite, out s.Cup, out s.User);
	}

	static void ChooseGuineaPig()
	{
		Common("menu_music");
		ScrollingBarGP s = Obj("bar").AddComponent<ScrollingBarGP>();
		s.sounds = Clips("click", 3);
		// Eleven screens named GuineaPig1 to GuineaPig11, held at array indices 0 to 10.
		s.guineaPigs = new GameObject[11];
		for (int i = 0; i < 11; i++)
		{
			s.guineaPigs[i] = ScreenOf("GuineaPig" + (i + 1), s.gameObject, i);
			s.guineaPigs[i].AddComponent<SpriteRenderer>().sprite = S("guinea_pig" + (i + 1));
			Obj("SmallPlatform", s.guineaPigs[i]).AddComponent<ParticleSystem>();
			// Each screen's shop button is a child, so its slot height is relative to that screen.
			Button("shop", s.guineaPigs[i]);
		}
		Bar(out s.left, out s.right, out s.lives, out s.items, out s.back, out s.topText);
		// Same box layout in the guinea pig and shop scenes; OK and cancel can only be tapped once
		// it is shown.
		s.buyBox = BuyBox();
		SignIn(out s.cupSprite, out s.userSprite, out s.Cup, out s.User);
	}

	static GameObject BuyBox()
	{
		GameObject box = Obj("buyBox");
		Label(Obj("text", box));
		Button("OK", box);
		Button("cancel", box);
		box.SetActive(false);
		return box;
	}

	static void Shop()
	{
		Common("menu_music");
		scrollingBarAccesories s = Obj("bar").AddComponent<scrollingBarAccesories>();
		s.sounds = Clips("click", 3);
		// Fifteen screens, Accesory0 to Accesory14, each with a name label.
		s.accesories = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			s.accesories[i] = ScreenOf("Accesory" + i, s.gameObject, i);
			Label(Obj("name", s.accesories[i]));
		}
		s.tick = Obj("tick");
		s.tick.AddComponent<SpriteRenderer>().sprite = S("tick");
		s.tick.SetActive(false);
		Bar(out s.left, out s.right, out s.lives, out s.items, out s.back, out s.topText);
		s.buyBox = BuyBox();
		SignIn(out s.cupSprite, out s.userSprite, out s.Cup, out s.User);
	}

	/// <summary>A runner of the "Guinea Pigs" folder.</summary>
	static GameObject Runner(string name, GameObject rocket, GameObject dust)
	{
		GameObject r = Engine.Prefab(name);
		// Tagged Player and built with a body, collider and jump sound, as the runner scripts find
		// and use them.
		r.tag = "Player";
		r.AddComponent<Animator>();
		Rigidbody2D body = r.AddComponent<Rigidbody2D>();
		// Gravity scale 2 with the rotation locked, so the runner falls faster than default and
		// never tips over.
		body.gravityScale = 2;
		body.fixedAngle = true;
		r.AddComponent<AudioSource>().clip = A("jump");
		r.AddComponent<BoxCollider2D>();
		GameObject check = Obj("groundCheck", r);
		// One unit below the runner's origin; its transform becomes comprobadorSuelo for the
		// ground check.
		check.transform.localPosition = new Vector3(0, -1, 0);
		GameObject look = Obj("cuerpo_cobi", r);
		look.AddComponent<SpriteRenderer>().sprite = S(name);
		Obj("helmet", look).AddComponent<SpriteRenderer>().sprite = S("helmet");
		GameObject hat = Obj("hat", look);
		hat.AddComponent<SpriteRenderer>();
		Obj("particle", r).AddComponent<ParticleEmitter>();
		changeAccesory c = r.AddComponent<changeAccesory>();
		c.sprite = new Sprite[15];
		// Starts at 1, so element 0 of the 15 stays null and hats 1 to 14 get sprites.
		for (int i = 1; i < 15; i++)
			c.sprite[i] = S("hat" + i);
		c.obj = hat;
		PlayerControl p = r.AddComponent<PlayerControl>();
		p.fuerzaSalto = 15;
		p.cohete = rocket;
		p.particleStarsCollision = dust;
		p.newLife = A("new_life");
		p.beep = A("beep");
		p.hitSound = A("hit");
		p.sound = new[] { T("sound_on"), T("sound_off") };
		p.comprobadorSuelo = check.transform;
		// 1 << 8 = 256, a mask of the Ground layer only.
		p.mascaraSuelo = 1 << Ground;
		return r;
	}

	static GameObject Block(string name, float width)
	{
		GameObject b = Engine.Prefab(name);
		b.tag = "platform";
		b.layer = Ground;
		// A block is width units wide and 1 high: blockLong is 8, blockSmall 2 and endBlock 20.
		b.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
		Obj("Platforlight", Obj("Platform", b));
		return b;
	}

	static GameObject Item(string name, string tag, GameObject popup)
	{
		GameObject item = Engine.Prefab(name);
		item.AddComponent<SpriteRenderer>().sprite = S(name);
		// The trigger child carries the item's tag as both its name and its tag, e.g. x5 for
		// lettuce5.
		GameObject trigger = Obj(tag, item, tag);
		trigger.AddComponent<BoxCollider2D>().isTrigger = true;
		ItemBehaviour b = trigger.AddComponent<ItemBehaviour>();
		b.itemSoundClip = Clips("item", 4);
		b.pointsText = popup;
		return item;
	}

	/// <summary>GameScene0 to GameScene8; the number comes from the name.</summary>
	static void Game()
	{
		// "GameScene".Length is 9, so GameScene3 gives "3" and the clip name level3_music.
		GameObject cam = Common("level" + Application.loadedLevelName.Substring("GameScene".Length) + "_music");
		// The HUD, boxes and generator are children of the camera, so they move with it.
		createPlayer cp = cam.AddComponent<createPlayer>();
		Score sc = cam.AddComponent<Score>();
		cam.AddComponent<personalMusic>().DirectoryToRead = MusicFolder;
		cam.AddComponent<rangeMusic>();
		Obj("dead_ambience", cam).AddComponent<AudioSource>().clip = A("dead_ambience");

		cp.sounds = Clips("click", 2);
		// One array of four in this order: cup_on, cup_off, user_on, user_off.
		cp.Cup = new[] { S("cup_on"), S("cup_off"), S("user_on"), S("user_off") };
		cp.sound = new[] { S("sound_on"), S("sound_off") };
		cp.SuperPowerImage = new[] { S("power_grow"), S("power_faster"), S("power_more_lettuce"), S("power_higher_jumps"), S("power_rocket"), S("power_double_value"), S("power_bad_lettuce") };
		cp.cupSprite = Icon("cup", cam);
		cp.userSprite = Icon("user", cam);
		// guiToHide tags the in-run buttons for the scripts that hide them.
		Button("jump", cam).tag = "guiToHide";
		cp.pauseButton = Button("Pause", cam);
		cp.pauseButton.tag = "guiToHide";
		Label(cp.pauseButton);
		GameObject paused = Obj("pauseTitle", cam);
		Label(paused);
		paused.SetActive(false);
		// pauseTitle (hidden) and the pause button kept as a pair.
		cp.pauseText = new[] { paused, cp.pauseButton };
		cp.other = Obj("other", cam);
		// 15 units to the right of the camera, so the pause menu sits apart from the run's
		// buttons.
		cp.other.transform.localPosition = new Vector3(15, 0, 0);
		cp.pauseMenuText = new[] { Button("restart", cp.other), Button("mainMenu", cp.other), Button("ChooseMenuButton", cp.other), Button("Mute", cp.other) };
		// Only the Mute button, index 3, gets a label.
		Label(cp.pauseMenuText[3]);
		cp.soundIcon = Obj("soundIcon", cp.other);
		cp.soundIcon.AddComponent<SpriteRenderer>();

		cp.saveGuineaPigBox = Obj("saveBox", cam);
		Label(Obj("money", cp.saveGuineaPigBox));
		Label(Obj("meters", cp.saveGuineaPigBox));
		sc.save = Label(Obj("title", cp.saveGuineaPigBox));
		Button("accept", cp.saveGuineaPigBox);
		Button("cancel", cp.saveGuineaPigBox);
		// Hidden until a fall offers to save the runner; its title label is Score's save field.
		cp.saveGuineaPigBox.SetActive(false);

		cp.endLevelBox = Obj("endBox", cam);
		cp.endLevelBox.AddComponent<Animator>();
		GameObject flag = Obj("finalScoreFlag", cp.endLevelBox);
		Label(Obj("score", flag));
		Label(Obj("record", flag));
		sc.message = Label(Obj("message", cp.endLevelBox));
		sc.message2 = Label(Obj("message2", cp.endLevelBox));
		cp.finalItemsText = Label(Obj("finalItems", cp.endLevelBox));
		Button("restartEnd", cp.endLevelBox);
		Button("mainMenuEnd", cp.endLevelBox);
		// Scaled five times, so a tap anywhere near it lands on this collider.
		Button("large", cp.endLevelBox).transform.localScale = new Vector3(5, 5, 1);
		cp.tryLuckText = Button("tryLuck", cp.endLevelBox);
		Label(cp.tryLuckText);
		// Both the try-luck button and its end box start hidden.
		cp.tryLuckText.SetActive(false);
		cp.endLevelBox.SetActive(false);

		cp.blackScreen = Obj("blackScreen", cam);
		cp.blackScreen.AddComponent<Animator>();
		cp.lifeIcon = Obj("lifeIcon", cam);
		cp.lifeIcon.AddComponent<Renderer>();
		GameObject power = Obj("superPowerFlag", cam);
		power.AddComponent<Animator>();
		Label(Obj("textFlag", power));
		cp.spriteFlag = Obj("flagImage", power).AddComponent<SpriteRenderer>();
		// look reports this GUITexture's inset width as a bar.
		Obj("SPduration", cam).AddComponent<GUITexture>();
		Obj("not").AddComponent<ELANNotification>();

		sc.distance = Label(Obj("distance", cam));
		sc.distanceGameObject = sc.distance.gameObject;
		sc.distanceGameObject.AddComponent<Animation>();
		sc.itemsScore = ItemNumber(cam);
		sc.scoreGameObject = sc.itemsScore.gameObject;
		sc.liveScore = Label(Obj("lives", cam));
		sc.topBox = Obj("topBox", cam);
		sc.topBoxText = Label(Obj("topBoxText", sc.topBox));
		sc.topBox.SetActive(false);
		sc.particleStars = Obj("particleStars", cam);
		sc.particleStars.AddComponent<ParticleEmitter>();
		sc.particleStars.SetActive(false);

		GameObject ground = Obj("ground");
		ground.layer = Ground;
		// y −3 matches the generator's lowest row, y1.
		ground.transform.position = new Vector3(0, -3, 0);
		ground.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1);
		GameObject dead = Obj("deadZone");
		// A trigger seven units below the ground; the runner reaches it only by falling off the
		// ground.
		dead.transform.position = new Vector3(0, -10, 0);
		BoxCollider2D deadCollider = dead.AddComponent<BoxCollider2D>();
		deadCollider.size = new Vector2(1000, 1);
		deadCollider.isTrigger = true;
		dead.AddComponent<deadZone>();
		GameObject background = Obj("background");
		background.AddComponent<Renderer>().material.mainTexture = T("background");
		// The clouds scroll at 0.05, half the background's 0.1; look shows a texture offset once
		// it is nonzero.
		background.AddComponent<Scrolling>().velocidad = 0.1f;
		GameObject clouds = Obj("clouds");
		clouds.AddComponent<Renderer>().material.mainTexture = T("clouds");
		clouds.AddComponent<ScrollingVertical>().velocidad = 0.05f;
		Obj("part").AddComponent<ParticleSystem>();
		Obj("light", Obj("BiggestPlatform"), "platformLight");
		GameObject barrel = Obj("barrel");
		barrel.AddComponent<Rigidbody2D>();
		barrel.AddComponent<BoxCollider2D>();
		barrel.AddComponent<collisionObject>().hit = A("barrel_hit");

		generator g = Obj("generator", cam).AddComponent<generator>();
		// Blocks start 14 to the right; the rows are at y −3, 1 and 4, with min/max time pairs
		// 1–2, 2–4 and 3–6.
		g.initialPosX = 14;
		g.yDifference = 0.5f;
		g.y1 = -3;
		g.y2 = 1;
		g.y3 = 4;
		g.timeDism = 0.001f;
		g.minTime1 = 1;
		g.maxTime1 = 2;
		g.minTime2 = 2;
		g.maxTime2 = 4;
		g.minTime3 = 3;
		g.maxTime3 = 6;
		g.itemPos = new[] { 0f, 1f, 2f };
		// Three block widths, 8, 4 and 2, all on the Ground layer with the platform tag.
		g.blocks = new[] { Block("blockLong", 8), Block("blockMiddle", 4), Block("blockSmall", 2) };
		GameObject popup = Engine.Prefab("points");
		Label(Obj("text", popup));
		// Four lettuce items worth ×1, ×2, ×5 and ×10, all showing points through one shared popup
		// prefab.
		g.items = new[] { Item("lettuce1", "x1", popup), Item("lettuce2", "x2", popup), Item("lettuce5", "x5", popup), Item("lettuce10", "x10", popup) };
		g.itemsS = new[] { Item("randomBox", "random", popup) };
		g.itemsU = new[] { Item("coinItem", "coin", popup) };
		g.endBlock = Block("endBlock", 20);
	}

	static void Boni()
	{
		GameObject cam = Common("bonus_music");
		shootCanyon s = Obj("canyon").AddComponent<shootCanyon>();
		s.gameObject.AddComponent<AudioSource>().clip = A("shot");
		GameObject body = Obj("body", Obj("foot", s.gameObject));
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>().clip = A("swing");
		// The body hangs under foot, rotated 120 degrees about z.
		body.transform.localEulerAngles = new Vector3(0, 0, 120);
		s.cube = Obj("cube", null, "Item");
		// Kinematic and hidden, with the Item tag.
		s.cube.AddComponent<Rigidbody2D>().isKinematic = true;
		s.cube.AddComponent<BoxCollider2D>();
		s.cube.SetActive(false);
		s.clight = Obj("light");
		s.clight.SetActive(false);
		s.blackScreenAnimator = Obj("blackScreen").AddComponent<Animator>();
		GameObject reward = Obj("rewardText");
		Label(reward);
		reward.SetActive(false);
		foreach (string ring in new[] { "Ring_A", "Ring_B", "Ring_C" })
		{
			GameObject trigger = Obj("trigger", Obj(ring));
			trigger.AddComponent<BoxCollider2D>().isTrigger = true;
			trigger.AddComponent<ringScript>().textReward = reward;
			trigger.AddComponent<ParticleSystem>();
			trigger.AddComponent<AudioSource>().clip = A("ring");
		}
	}
}
