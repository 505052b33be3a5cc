/*
 * Plays the game's menus, shops, levels, bonus round, ads and saved preferences as a player would,
 * one fact per job. Each test starts a Play on a scene with preferences given as "key value"
 * strings, then sends it commands such as click, touch, wait, type, key and answer. The asserts
 * search the text that Do returns and read stored values through Saved, GameState.gs and engine
 * statics such as Time.timeScale. Host.Reset on the Play's prefs, followed by Host.Load, is how a
 * test checks that values outlive a reload.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, played as a player would.</summary>
public class JobTests
{
	/// <summary>
	/// Sets int, float, string and bool fields on GameState.gs and saves them with Guardar, then
	/// loads Shop on the same prefs; the one assert compares all eight values read back.
	/// </summary>
	[Fact]
	public void SavedProgress()
	{
		Play play = new Play("Intro");
		GameState.gs.life = 3;
		GameState.gs.puntuacionItems = 250;
		GameState.gs.hat4 = 1;
		GameState.gs.maxDistance2 = 700;
		GameState.gs.Level1Cleared = 1;
		GameState.gs.lastVelocity = 12.5f;
		GameState.gs.lastLevelName = "GameScene2";
		GameState.gs.wait4Video = true;
		GameState.gs.Guardar();
		Host.Reset(play.prefs);
		Host.Load("Shop");
		Assert.Equal(new object[] { 3, 250, 1, 700, 1, 12.5f, "GameScene2", true }, new object[] { GameState.gs.life, GameState.gs.puntuacionItems, GameState.gs.hat4, GameState.gs.maxDistance2, GameState.gs.Level1Cleared, GameState.gs.lastVelocity, GameState.gs.lastLevelName, GameState.gs.wait4Video });
	}

	[Fact]
	public void Intro()
	{
		Play play = new Play("Intro", "mute 1");
		// At 1 second the ms button is not active yet, so the click reports that and the scene
		// stays Intro; 1.5 seconds later the same click loads MainTitle.
		Assert.Contains("no active object ms", play.Do("wait 1", "click background", "click ms"));
		Assert.Equal("Intro", Application.loadedLevelName);
		Assert.Contains("scene loaded: MainTitle", play.Do("wait 1.5", "click ms"));
		Assert.Equal("0", play.Saved("mute"));
	}

	[Fact]
	public void FirstStartLanguageChoice()
	{
		Play play = new Play("MainTitle");
		// With no saved language choice the title shows only the lan0 chooser; choosing English
		// brings up the English menu and saves remindLan 1.
		string first = play.Do("look");
		Assert.Contains("lan0/es: sprite spanish", first);
		Assert.DoesNotContain("guiObjects", first);
		string chosen = play.Do("click en", "look");
		Assert.Contains("guiObjects/games: \"More Games\"", chosen);
		Assert.Contains("guiObjects/play: \"Play\"", chosen);
		Assert.Contains("guiObjects/options: \"Options\"", chosen);
		Assert.Contains("guiObjects/exit: \"Exit\"", chosen);
		Assert.DoesNotContain("lan0", chosen);
		Assert.Equal("1", play.Saved("remindLan"));
		// A reload on the same prefs shows the English menu at once, while a fresh Play with no
		// prefs that picks es shows the Spanish label.
		Host.Reset(play.prefs);
		Host.Load("MainTitle");
		Assert.Contains("guiObjects/games: \"More Games\"", play.Do("look"));
		Assert.Contains("guiObjects/play: \"Jugar\"", new Play("MainTitle").Do("click es", "look"));
	}

	[Fact]
	public void TitleMenu()
	{
		Play play = new Play("MainTitle", "lan 1", "remindLan 1");
		string games = play.Do("click games", "look");
		Assert.Contains("page opened: https://play.google.com/store/apps/developer?id=Prilerio+lab", games);
		Assert.Contains("guiObjects/games: \"More Games\"", games);
		Assert.Equal("1", play.Saved("lan"));
		Assert.Contains("page opened: https://www.facebook.com/cobirun", play.Do("click facebook"));
		// Escape opens the same exit dialog as the exit button; answering no closes it and
		// answering yes prints the quit line.
		Assert.Contains("dialog: Exit: Are you sure you want to quit the game ?", play.Do("key Escape"));
		play.Do("answer no");
		Assert.Contains("dialog: Exit:", play.Do("click exit"));
		Assert.Contains("application quit", play.Do("answer yes"));
		Assert.Contains("scene loaded: options", new Play("MainTitle", "remindLan 1").Do("click options", "wait 0.5"));
		Assert.Contains("scene loaded: ChooseLevel", new Play("MainTitle", "remindLan 1").Do("click play", "wait 0.5"));
	}

	[Fact]
	public void SignInAchievementsLeaderboards()
	{
		Play play = new Play("MainTitle", "remindLan 1");
		// Starting the title asks to sign in at once; declining leaves the cup off, and the
		// options cup asks again.
		Assert.Contains("Play Games: sign in? (answer yes|no)", play.Printed);
		Assert.Contains("cup: sprite cup_off", play.Do("answer no", "look"));
		Host.Load("options");
		Assert.Contains("Play Games: sign in?", play.Do("click cup"));
		Assert.Contains("cup: sprite cup_on", play.Do("answer yes", "look"));
		// Once signed in, the cup and user buttons open achievements and leaderboards, and typing
		// hesoyam reports an achievement at 100%.
		Assert.Contains("Play Games: achievements shown", play.Do("click cup"));
		Assert.Contains("Play Games: leaderboards shown", play.Do("click user"));
		Assert.Contains("Play Games: achievement YOUR_ACHIEVEMENT_ID_CODE 100%", play.Do("type hesoyam"));
	}

	[Fact]
	public void MenuMuteButton()
	{
		Play play = new Play("MainTitle", "mute 0");
		Assert.Contains("muteButton: texture sound_on", play.Do("look"));
		Assert.Equal(1, AudioListener.volume);
		// Muting turns the icon to sound_off, the volume to 0 and the saved mute to 1; a game
		// scene loaded afterward keeps volume 0, and unmuting later restores volume 1 there.
		string muted = play.Do("click muteButton", "look");
		Assert.Contains("muteButton: texture sound_off", muted);
		Assert.Contains(", volume 0", muted);
		Assert.Equal("1", play.Saved("mute"));
		Host.Load("GameScene1");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("soundIcon: sprite sound_off", play.Do("look"));
		Host.Load("MainTitle");
		play.Do("click muteButton");
		Assert.Equal("0", play.Saved("mute"));
		Host.Load("GameScene1");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void ProButton()
	{
		Play play = new Play("MainTitle", 1, "lan 1", "remindLan 1");
		Assert.Contains("upgrade/text: \"Get the PRO version!\"", play.Do("look"));
		Assert.Contains("page opened: https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro", play.Do("click upgrade"));
		play.Do("click play", "wait 0.5");
		// Exactly one upgrade object must exist after the title hands over to ChooseLevel, so the
		// scene change neither loses nor duplicates it, while a game scene has none.
		Assert.Single(Engine.Scene().FindAll(go => go.name == "upgrade"));
		Host.Load("GameScene1");
		Assert.Empty(Engine.Scene().FindAll(go => go.name == "upgrade"));
	}

	[Fact]
	public void Options()
	{
		Play play = new Play("options", "lan 1", "partidasJugadas 4", "partidasCaidas 1", "maxDistance2 640", "totalSaltos 9");
		// With no saved settings, one click each turns three options OFF and own music ON, saving
		// 1 for all four, and the own-music toggle prints its advice.
		string toggled = play.Do("click particles", "click notifications", "click camera", "click music", "look");
		Assert.Contains("message: Advice: For playing your music", toggled);
		Assert.Contains("particles: \"Particles: OFF\"", toggled);
		Assert.Contains("notifications: \"Notifications: OFF\"", toggled);
		Assert.Contains("camera: \"Camera movement: OFF\"", toggled);
		Assert.Contains("music: \"Play your personal music folder: ON\"", toggled);
		Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { play.Saved("disablePart"), play.Saved("disableNot"), play.Saved("cameraM"), play.Saved("ownMusic") });
		Assert.Contains("language: \"Idioma: Español\"", play.Do("click language", "look"));
		Assert.Equal("0", play.Saved("lan"));
		string stats = play.Do("click stats");
		// After the switch to Spanish (lan 0) the stats are in Spanish; the expected 75% goes with
		// 4 games and 1 fall, and the other lines echo the starting prefs.
		Assert.Contains("Habilidad del jugador : 75%", stats);
		Assert.Contains("Mejor puntuación nivel 2: 640m", stats);
		Assert.Contains("Saltos totales: 9", stats);
		Assert.Contains("scene loaded: MainTitle", play.Do("click back", "wait 0.5"));
	}

	[Fact]
	public void CheatCodes()
	{
		Play play = new Play("options", "lan 1");
		Assert.Contains("message: Info: You can write codes", play.Printed);
		// Starting from no saved lettuce, one hesoyam gives 1000; after two COBINATOR entries and
		// another hesoyam, each 3 seconds apart, life is 25 and lettuce 2000, so each hesoyam adds
		// 1000.
		Assert.Contains("toast: ¡Cheat enabled!", play.Do("type hesoyam"));
		Assert.Equal(1000, GameState.gs.puntuacionItems);
		play.Do("wait 3", "type COBINATOR", "wait 3", "type COBINATOR", "wait 3", "type hesoyam");
		Assert.Equal(25, GameState.gs.life);
		Assert.Equal(2000, GameState.gs.puntuacionItems);
		Assert.Equal("25", play.Saved("life"));
		// Each reload of options prints the next info message, and the fourth prints none; Printed
		// is cut at its earlier length so only new output is searched.
		Host.Load("options");
		Assert.Contains("message: Info: Touch the icon on the right", play.Printed);
		Host.Load("options");
		Assert.Contains("message: Info: Sign in to access Google play", play.Printed);
		int printed = play.Printed.Length;
		Host.Load("options");
		Assert.DoesNotContain("message:", play.Printed.Substring(printed));
	}

	[Fact]
	public void Credits()
	{
		Play play = new Play("options", "lan 1");
		string look = play.Do("look");
		Assert.Contains("creditsBack: \"Go back\"", look);
		Assert.Contains("creditsEn: \"Credits\"", look);
		Assert.DoesNotContain("creditsEs", look);
		string pages = play.Do("click youtube", "click twitter", "click google", "click facebook", "click pp");
		Assert.Contains("page opened: https://www.youtube.com/user/autovelab", pages);
		Assert.Contains("page opened: https://twitter.com/autovelab", pages);
		Assert.Contains("page opened: https://plus.google.com/", pages);
		Assert.Contains("page opened: https://www.facebook.com/cobirun", pages);
		Assert.Contains("page opened: https://www.paypal.com/", pages);
		// A Play without lan shows the Spanish title, so Spanish is the expected default.
		Assert.Contains("creditsEs: \"Créditos\"", new Play("options").Do("look"));
	}

	[Fact]
	public void LevelSelect()
	{
		// maxDistance1 800 equals the level 1 goal in RunALevelToItsGoal; with it level 2 is
		// listed by name while level 3 stays blocked.
		Play play = new Play("ChooseLevel", "lan 1", "maxDistance1 800");
		string look = play.Do("look");
		Assert.Contains("topText: \"1. Infinite mode\"", look);
		Assert.Contains("bar/Level2/image/text: \"Menorca (Spain)\"", look);
		Assert.Contains("bar/Level3_disable/image: texture level3_blocked", look);
		Assert.Contains("topText: \"2. Unblocked\"", play.Do("click right", "look"));
		Assert.Contains("topText: \"1. Infinite mode\"", play.Do("click left", "look"));
		// The blocked level loads nothing; level 2 goes to the guinea pig choice first and saves
		// GameScene2 as the level to load afterward.
		Assert.DoesNotContain("preloader", play.Do("click Level3_disable", "wait 0.5"));
		Assert.Contains("preloader: Loading Guinea pigs", play.Do("click Level2", "wait 0.5"));
		Assert.Equal("ChooseGuineaPig", Application.loadedLevelName);
		Assert.Equal("GameScene2", play.Saved("levelToLoad"));
		Assert.Contains("scene loaded: MainTitle", new Play("ChooseLevel").Do("click back", "wait 0.5"));
		Assert.Contains("scene loaded: MainTitle", new Play("ChooseLevel").Do("key Escape", "wait 0.5"));
	}

	[Fact]
	public void CharacterSelectAndBuying()
	{
		Play play = new Play("ChooseGuineaPig", "lan 1", "puntuacionItems 400", "levelToLoad GameScene1");
		Assert.Contains("topText: \"1. Acquired\"", play.Do("look"));
		Assert.Contains("topText: \"2. Buy\"", play.Do("click right", "look"));
		Assert.Contains("buyBox/text: \"Buy this guinea pig for 350 lettuce?\"", play.Do("click GuineaPig2_disable", "look"));
		// Buying guinea pig 2 for 350 of the 400 lettuce leaves 50, shown and saved, and marks
		// gp2_unblocked.
		string bought = play.Do("click OK", "look");
		Assert.Contains("topText: \"2. Acquired\"", bought);
		Assert.Contains("item_number: \"50\"", bought);
		Assert.Equal(new[] { "1", "50" }, new[] { play.Saved("gp2_unblocked"), play.Saved("puntuacionItems") });
		// Picking it loads the saved levelToLoad, GameScene1, with a runner named wendy(Clone).
		play.Do("click GuineaPig2", "wait 0.5");
		Assert.Equal("GameScene1", Application.loadedLevelName);
		Assert.Equal("wendy(Clone)", Play.Runner.name);
		Assert.Contains("scene loaded: Shop", new Play("ChooseGuineaPig").Do("click shop", "wait 0.5"));
		Assert.Contains("scene loaded: ChooseLevel", new Play("ChooseGuineaPig").Do("click back", "wait 0.5"));
	}

	[Fact]
	public void HatShopAndWearingAHat()
	{
		Play play = new Play("Shop", "lan 1", "puntuacionItems 300");
		Assert.Contains("bar/Accesory3_disable/name: \"200\"", play.Do("look"));
		// Three clicks right go from page 1 to page 4, the fez; buying it for 200 of 300 lettuce
		// leaves 100 and saves hat3 and cobiAccesory 3.
		Assert.Contains("topText: \"4. Fez\"", play.Do("click right", "click right", "click right", "look"));
		Assert.Contains("buyBox/text: \"Buy this hat for 200 lettuce?\"", play.Do("click Accesory3_disable", "look"));
		string bought = play.Do("click OK", "look");
		Assert.Contains("bar/Accesory3/name: \"Acquired\"", bought);
		Assert.Contains("bar/Accesory3/tick: sprite tick", bought);
		Assert.Equal(new[] { "1", "3", "100" }, new[] { play.Saved("hat3"), play.Saved("cobiAccesory"), play.Saved("puntuacionItems") });
		Assert.Contains("bar/Accesory0/tick", play.Do("click Accesory0", "look"));
		Assert.Contains("bar/Accesory3/tick", play.Do("click Accesory3", "look"));
		Assert.Contains("scene loaded: ChooseGuineaPig", play.Do("click back", "wait 0.5"));
		Host.Load("GameScene1");
		// The chosen hat shows on the runner in GameScene1, but GameScene5 shows a helmet and no
		// hat.
		Assert.Contains("Cobi(Clone)/cuerpo_cobi/hat: sprite hat3", play.Do("look"));
		Host.Load("GameScene5");
		string helmet = play.Do("look");
		Assert.Contains("cuerpo_cobi/helmet: sprite helmet", helmet);
		Assert.DoesNotContain("hat:", helmet);
	}

	[Fact]
	public void RunALevelToItsGoal()
	{
		Play play = new Play("GameScene1", "lan 1", "partidasJugadas 1");
		Assert.Equal("Cobi(Clone)", Play.Runner.name);
		Assert.Contains("distance: \"0m of 800m (best: 0m)\"", play.Do("look"));
		// After 21 seconds the top box reads 200m, and 65 seconds more reach the 800m goal, ending
		// the run with a record, the unlock message, a rating dialog and an interstitial.
		string run = play.Do("wait 21", "look");
		Assert.Contains("topBox/topBoxText: \"200m\"", run);
		Assert.Contains("lettuce1(Clone)", run);
		Assert.InRange(GameObject.FindGameObjectsWithTag("platform").Length, 10, 100);
		string end = play.Do("wait 65", "look");
		Assert.Contains("distance: \"800m of 800m (best: 800m)\"", end);
		Assert.Contains("endBox/finalScoreFlag/score: \"800m\"", end);
		Assert.Contains("endBox/finalScoreFlag/record: \"Record: 800m\"", end);
		Assert.Contains("endBox/message: \"New record!\"", end);
		Assert.Contains("endBox/message2: \"Level passed! Next level unlocked\"", end);
		Assert.Contains("dialog: Do you like this APP?", end);
		Assert.Contains("interstitial ad shown", end);
		Assert.Equal("800", play.Saved("maxDistance1"));
		play.Do("answer no", "click restartEnd", "wait 0.5");
		Assert.Equal(new[] { "1", "1" }, new[] { play.Saved("Level1Cleared"), play.Saved("Scene2_block") });
		// A run that starts with lastScore 798 on this level and dies at once is expected to save
		// total distance 800 and keep level 2 unlocked.
		play = new Play("GameScene1", "lastLevelName GameScene1", "lastScore 798");
		play.Do("wait 1", "touch Cobi(Clone) deadZone", "click mainMenuEnd", "wait 1");
		Assert.Equal(new[] { "800", "1", "1" }, new[] { play.Saved("totalDistance"), play.Saved("Level1Cleared"), play.Saved("Scene2_block") });
	}

	[Fact]
	public void JumpAndDoubleJump()
	{
		Play play = new Play("GameScene1");
		Rigidbody2D body = Play.Runner.GetComponent<Rigidbody2D>();
		play.Do("click jump");
		Assert.Equal(30, body.velocity.y);
		// Moving up 8 units takes the runner off the ground, and zeroing the vertical speed before
		// each click makes any change come from the jump alone.
		play.Do("move Cobi(Clone) 0 8", "wait 0.1");
		body.velocity = new Vector2(body.velocity.x, 0);
		play.Do("click jump");
		Assert.Equal(30, body.velocity.y);
		body.velocity = new Vector2(body.velocity.x, 0);
		play.Do("click jump");
		// A third jump in the air leaves the speed at 0, and only the two that worked are counted
		// in totalSaltos.
		Assert.Equal(0, body.velocity.y);
		play.Do("touch Cobi(Clone) deadZone");
		Assert.Equal("2", play.Saved("totalSaltos"));
	}

	[Fact]
	public void Pickups()
	{
		Play play = new Play("GameScene1", "puntuacionItems 10");
		play.Spawn(generator.gen.items[2]);
		// Touching the x5 lettuce takes 10 to 15, shows +5 and removes the pickup.
		string picked = play.Do("touch Cobi(Clone) x5", "look");
		Assert.Contains("item_number: \"15\"", picked);
		Assert.Contains("points(Clone)/text: \"+5\"", picked);
		Assert.DoesNotContain("lettuce5(Clone)", play.Do("look"));
		play.Spawn(generator.gen.itemsU[0]);
		play.Do("touch Cobi(Clone) coin");
		Assert.Equal(1, GameState.gs.coin);
		// After doubleValue an x1 lettuce adds 2, so 15 becomes 17.
		PlayerControl.player.doubleValue();
		play.Spawn(generator.gen.items[0]);
		Assert.Contains("item_number: \"17\"", play.Do("touch Cobi(Clone) x1", "look"));
	}

	[Fact]
	public void PowerUps()
	{
		Play play = new Play("GameScene1", "lan 1");
		play.Spawn(generator.gen.itemsS[0]);
		string banner = play.Do("touch Cobi(Clone) random", "look");
		Assert.True(GameObject.Find("superPowerFlag").GetComponent<Animator>().GetBool("hasSuperPower"));
		// A random power shows its banner and slows time to 0.15, back to 1 within 3 seconds; its
		// bar is still above 0 then and empty 12 seconds later, when the power is gone.
		Assert.Equal(0.15f, Time.timeScale);
		Assert.Matches("flagImage: sprite power_", banner);
		Assert.True(PlayerControl.player.hasSpecialPower);
		play.Do("wait 3");
		Assert.Equal(1, Time.timeScale);
		Assert.Matches("SPduration: bar [1-9]", play.Do("look"));
		play.Do("wait 12");
		Assert.False(PlayerControl.player.hasSpecialPower);
		Assert.Contains("SPduration: bar 0", play.Do("look"));
	}

	[Fact]
	public void FallingContinuingLeaving()
	{
		Play play = new Play("GameScene1", "lan 1", "life 1", "puntuacionItems 400", "coin 1");
		// With one life the first fall vibrates, shows x0 lives and puts the runner back at height
		// 11, with gravity scale 2 a second later.
		string newLife = play.Do("touch Cobi(Clone) deadZone", "look");
		Assert.Contains("vibration", newLife);
		Assert.Contains("Camera/lives: \"x0\"", newLife);
		Assert.Equal(11, Play.Runner.position.y);
		play.Do("wait 1");
		Assert.Equal(2, Play.Runner.GetComponent<Rigidbody2D>().gravityScale);
		string dead = play.Do("touch Cobi(Clone) deadZone", "wait 1", "look");
		// The second fall offers a save for 500 lettuce, more than the 400 held, so accepting
		// prints the not-enough dialog; the saved coin makes the try-luck button appear.
		Assert.Contains("saveBox/money: \"500\"", dead);
		Assert.Contains("saveBox/title: \"Save the guinea pig?\"", dead);
		Assert.Equal("1", play.Saved("partidasCaidas"));
		Assert.Contains("dialog: You don't have enough", play.Do("click accept"));
		string end = play.Do("answer no", "click cancel", "look");
		Assert.DoesNotContain("saveBox", end);
		Assert.Contains("endBox/tryLuck: \"Try your luck with your coins!\"", end);
		Assert.Contains("scene loaded: boni", play.Do("click tryLuck", "wait 1"));
		Assert.Contains("scene loaded: MainTitle", Leave("mainMenuEnd"));
		Assert.Contains("scene loaded: ChooseLevel", Leave("large"));
		Assert.Contains("scene loaded: GameScene1", Leave("restartEnd"));
	}

	/// <summary>
	/// Dies at once, cancels the save offer and clicks the given end button, returning the printed
	/// text so the caller can check which scene loaded.
	/// </summary>
	static string Leave(string button)
	{
		return new Play("GameScene1").Do("touch Cobi(Clone) deadZone", "wait 1", "click cancel", "click " + button, "wait 1");
	}

	[Fact]
	public void PauseAndInGameMute()
	{
		Play play = new Play("GameScene1", "lan 1");
		// Pausing shows the banner and stops time; the pause menu's mute sets volume 0, and
		// pausing again restores time scale 1.
		Assert.Contains("banner shown", play.Do("click Pause", "wait 1"));
		Assert.Equal(0, Time.timeScale);
		string paused = play.Do("look");
		Assert.Contains("pauseTitle: \"PAUSE\"", paused);
		Assert.Contains(", sound paused", paused);
		Assert.Contains("soundIcon: sprite sound_off", play.Do("click Mute", "look"));
		Assert.Equal(0, AudioListener.volume);
		play.Do("click Pause", "wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("pauseTitle", play.Do("look"));
		// Escape toggles pause too, and resuming with it is expected within 0.1 seconds.
		play.Do("key Escape", "wait 1");
		Assert.Equal(0, Time.timeScale);
		play.Do("key Escape", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EndlessMode()
	{
		Play play = new Play("GameScene0", "lan 1", "maxDistance0 20");
		Assert.Contains("distance: \"0m (best: 20m)\"", play.Do("look"));
		// The backreference requires the shown distance and the best to be the same number in the
		// 50s after 5.1 seconds, so the best rises live above the saved 20.
		Assert.Matches("distance: \"(5\\d)m \\(best: \\1m\\)\"", play.Do("wait 5.1", "look"));
		string dead = play.Do("touch Cobi(Clone) deadZone");
		Assert.Contains("on LEADERBOARD_ID_SCORE", dead);
		// The fall must report the saved maxDistance0 as the leaderboard score.
		Assert.Contains("score " + play.Saved("maxDistance0") + " on LEADERBOARD_ID_SCORE", dead);
		Assert.Contains("endBox/message: \"New record!\"", play.Do("wait 1", "click cancel", "look"));
	}

	[Fact]
	public void BonusRound()
	{
		Play play = new Play("boni", "lan 1", "life 1", "puntuacionItems 5");
		// Rings do nothing until the canyon is clicked; then rings A, B and C give 100 lettuce, 1
		// life and 350 lettuce, taking 5 to 455 and life 1 to 2.
		Assert.Contains("no active object cube", play.Do("touch cube Ring_A"));
		play.Do("click canyon");
		Assert.Contains("rewardText: \"+100 lettuce\"", play.Do("touch cube Ring_A", "look"));
		Assert.Contains("rewardText: \"+1 life\"", play.Do("touch cube Ring_B", "look"));
		Assert.Contains("rewardText: \"+350 lettuce\"", play.Do("touch cube Ring_C", "look"));
		Assert.Equal(new[] { "455", "2" }, new[] { play.Saved("puntuacionItems"), play.Saved("life") });
		// The round returns to ChooseLevel after more than 10 and at most 16 seconds of waiting.
		Assert.DoesNotContain("scene loaded", play.Do("wait 10"));
		Assert.Contains("scene loaded: ChooseLevel", play.Do("wait 6"));
	}

	[Fact]
	public void OwnMusic()
	{
		// The music folder is set to an empty temporary folder before the scene starts, so the
		// first run finds no music file.
		string folder = Directory.CreateTempSubdirectory().FullName;
		Scenes.MusicFolder = folder;
		Play play = new Play("GameScene1", "lan 1", "ownMusic 1");
		Assert.Contains("message: Error: You don't have any music file", play.Printed);
		Assert.Contains("music level1_music playing", play.Do("look"));
		// "not music" fails the WWW stub's header check, so the loader shows and hides and the
		// level music plays; the three bytes ID3 pass it and song.mp3 plays.
		File.WriteAllText(Path.Combine(folder, "song.mp3"), "not music");
		play = new Play("GameScene1", "ownMusic 1");
		Assert.Contains("preloader: Cargando Música - Cargando...\npreloader hidden", play.Printed);
		Assert.Contains("music level1_music playing", play.Do("look"));
		File.WriteAllText(Path.Combine(folder, "song.mp3"), "ID3");
		play = new Play("GameScene1", "ownMusic 1");
		Assert.Contains("preloader: Cargando Música", play.Printed);
		Assert.Contains("music song.mp3 playing", play.Do("look"));
		Assert.Contains("music level1_music playing", new Play("GameScene1").Do("look"));
	}

	[Fact]
	public void RewardVideo()
	{
		string[] saved = { "lan 1", "puntuacionItems 100" };
		Play play = new Play("GameScene1", saved);
		// From 100 lettuce a finished video gives 131, a skipped one 116 and a failed one 100,
		// that is +31, +16 and nothing.
		Assert.Contains("viewVideo(Clone)/text: \"Earn lettuce\"", play.Do("touch Cobi(Clone) deadZone", "wait 1", "look"));
		string finished = play.Do("click viewVideo(Clone)", "wait 4");
		Assert.Contains("video ad: finished", finished);
		Assert.Contains("notification in 1800 s, every 86400 s: Cobi Run: Keep playing to get rewards!", finished);
		// A finished video also saves wait4Video 1 and schedules a reminder; starting with
		// wait4Video 1, the offer never appears.
		Assert.Equal(new[] { "131", "1" }, new[] { play.Saved("puntuacionItems"), play.Saved("wait4Video") });
		Assert.DoesNotContain("Earn lettuce", play.Do("look"));
		play = new Play("GameScene1", saved);
		string skipped = play.Do("touch Cobi(Clone) deadZone", "wait 1", "ad skipped", "click viewVideo(Clone)", "wait 4");
		Assert.Contains("toast: If you skip the video, you won't earn all the reward", skipped);
		Assert.Equal("116", play.Saved("puntuacionItems"));
		Host.Load("options");
		Assert.Contains("toast: ¡Cheat enabled!", play.Do("type hesoyam"));
		play = new Play("GameScene1", saved);
		Assert.DoesNotContain("notification", play.Do("touch Cobi(Clone) deadZone", "wait 1", "ad failed", "click viewVideo(Clone)", "wait 4"));
		Assert.Equal("100", play.Saved("puntuacionItems"));
		Assert.DoesNotContain("viewVideo", new Play("GameScene1", "wait4Video 1").Do("touch Cobi(Clone) deadZone", "wait 1", "look"));
	}

	[Fact]
	public void CameraMovementOption()
	{
		// cameraM 1 is the value the options screen labels camera movement OFF, so with it the
		// camera stays at height 0, and with 0 it moves.
		new Play("GameScene1", "cameraM 0").Do("wait 1");
		Assert.NotEqual(0, Camera.main.transform.position.y);
		new Play("GameScene1", "cameraM 1").Do("wait 1");
		Assert.Equal(0, Camera.main.transform.position.y);
	}

	[Fact]
	public void BackgroundScrolling()
	{
		Play play = new Play("GameScene1");
		Renderer background = GameObject.Find("background").renderer;
		Renderer clouds = GameObject.Find("clouds").renderer;
		play.Do("wait 0.5");
		// After 0.5 seconds the ranges allow about 0.1 texture units a second in x for the
		// background and 0.05 in y for the clouds; after the fall the background offset must not
		// change.
		Assert.InRange(background.material.mainTextureOffset.x, 0.04f, 0.06f);
		Assert.InRange(clouds.material.mainTextureOffset.y, 0.02f, 0.03f);
		play.Do("touch Cobi(Clone) deadZone");
		Vector2 stopped = background.material.mainTextureOffset;
		play.Do("wait 2");
		Assert.Equal(stopped, background.material.mainTextureOffset);
	}

	[Fact]
	public void Ads()
	{
		Play play = new Play("MainTitle", 1, "remindLan 1");
		Assert.Contains("banner hidden", play.Printed);
		Assert.Contains("interstitial ad shown", play.Do("click play", "wait 0.5"));
		Host.Load("GameScene1");
		Assert.Contains("banner shown", play.Do("click Pause"));
		// A finished GameScene1 run with lastScore 798 shows an interstitial, GameScene8 with
		// lastScore 1498 shows none, and a fall with 9 earlier falls saved shows one.
		Assert.Contains("interstitial ad shown", new Play("GameScene1", "lastLevelName GameScene1", "lastScore 798").Do("wait 1"));
		Assert.DoesNotContain("interstitial", new Play("GameScene8", "lastLevelName GameScene8", "lastScore 1498").Do("wait 1"));
		Assert.Contains("interstitial ad shown", new Play("GameScene1", 1, "partidasCaidas 9").Do("touch Cobi(Clone) deadZone"));
	}
}
