/*
 * Checks game rules end to end through the Play harness. Each test starts scenes from a saved
 * state of prefs pairs, drives them with host commands, and asserts on what is printed, what
 * "look" shows and what is read back from the prefs file. Some tests also reach into the static
 * singletons PlayerControl.player, generator.gen and GameState.gs, so the order of construction,
 * direct calls and waits matters. Tests run one at a time because Play redirects Console output
 * and resets the shared host.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: goals, unlocking, prices, counters and timers.</summary>
public class RuleTests
{
	[Fact]
	public void ScoreGoalsRecordsAndClamp()
	{
		// Indexed by level number, so index 0 is unused. Each run starts 3 m below its goal so
		// that one second of running crosses it; for level 1 that is lastScore 797 against goal
		// 800.
		int[] goals = { 0, 800, 1000, 1000, 900, 600, 800, 900, 1500 };
		for (int level = 1; level <= 8; level++)
		{
			Play play = new Play("GameScene" + level, "lan 1", "lastLevelName GameScene" + level, "lastScore " + (goals[level] - 3));
			string end = play.Do("wait 1", "look");
			// The goal appears on both sides of "of", so the distance shown stops at the goal
			// instead of running past it.
			Assert.Contains("distance: \"" + goals[level].ToString("n0") + "m of " + goals[level].ToString("n0") + "m", end);
			Assert.Contains("endBox/message2: \"Level passed! Next level unlocked\"", end);
		}
		// Without "lan 1" and with isRunning set directly, the run starts at 799 and runs a full
		// second, yet the record saved is 800: the stored distance is clamped to the goal too.
		Play clamp = new Play("GameScene1", "lastLevelName GameScene1", "lastScore 799");
		PlayerControl.player.isRunning = true;
		clamp.Do("wait 1");
		Assert.Equal("800", clamp.Saved("maxDistance1"));
		// A fall into deadZone at a score below the saved record of 500. "click cancel" declines
		// the continue offer so that the end box appears.
		Assert.Contains("endBox/message: \"Below your record\"", new Play("GameScene1", "lan 1", "maxDistance1 500").Do("touch Cobi(Clone) deadZone", "wait 1", "click cancel", "look"));
		Assert.Contains("endBox/message: \"Record equalled!\"", new Play("GameScene1", "lan 1", "maxDistance1 300", "lastLevelName GameScene1", "lastScore 300").Do("touch Cobi(Clone) deadZone", "wait 1", "click cancel", "look"));
		// The level is already cleared, so the end box shows the repeat message and no unlock
		// line.
		string again = new Play("GameScene1", "lan 1", "maxDistance1 800", "Level1Cleared 1", "lastLevelName GameScene1", "lastScore 798").Do("wait 1", "look");
		Assert.Contains("endBox/message: \"Level passed again!\"", again);
		Assert.DoesNotContain("message2", again);
	}

	[Fact]
	public void LevelSelectUnlockingAndLabels()
	{
		// lastSelectedScreen is zero-based, so 3 opens the screen labelled "4.". 999 is one short
		// of level 2's goal of 1000, so level 3 stays disabled. Saved returns "0" for a key the
		// file lacks, so Scene3_block is never written.
		Play play = new Play("ChooseLevel", "lan 1", "maxDistance1 800", "maxDistance2 999", "lastSelectedScreen 3");
		string look = play.Do("look");
		Assert.Contains("topText: \"4. Blocked\"", look);
		Assert.Contains("bar/Level2/", look);
		Assert.Contains("bar/Level3_disable/", look);
		Assert.Equal("0", play.Saved("Scene3_block"));
		// At exactly 1000 the level select marks level 2 cleared and stores the unlock.
		play = new Play("ChooseLevel", "lan 1", "maxDistance1 800", "maxDistance2 1000", "lastSelectedScreen 3");
		Assert.Contains("topText: \"4. Unblocked\"", play.Do("look"));
		Assert.Equal(new[] { "1", "1" }, new[] { play.Saved("Level2Cleared"), play.Saved("Scene3_block") });
		// lan 0 selects the Spanish texts. Screen 9 is the last one, so the right arrow is
		// inactive, and its PRO-only level loads no scene even after a guinea pig is chosen.
		play = new Play("ChooseLevel", "lan 0", "lastSelectedScreen 9");
		look = play.Do("look");
		Assert.Contains("topText: \"10. Sólo en la versión PRO\"", look);
		Assert.Contains("bar/Level9/image/text: \"Ocean Beach (Miami)\"", look);
		Assert.Contains("no active object right", play.Do("click right"));
		Assert.DoesNotContain("scene loaded: GameScene9", play.Do("click Level9", "wait 0.5", "click GuineaPig1", "wait 0.5"));
	}

	[Fact]
	public void BuyRules()
	{
		// 100 lettuce is too little for guinea pig 2. Answering yes opens a store page, and
		// neither the pet flag nor the balance changes.
		Play play = new Play("ChooseGuineaPig", "lan 1", "puntuacionItems 100", "lastSelectedGuineaPig 1");
		Assert.Contains("dialog: You don't have enough", play.Do("click GuineaPig2_disable", "click OK"));
		Assert.Contains("page opened: https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro", play.Do("answer yes"));
		Assert.DoesNotContain("buyBox", play.Do("click cancel", "look"));
		Assert.Equal(new[] { "0", "100" }, new[] { play.Saved("gp2_unblocked"), play.Saved("puntuacionItems") });
		// Even with 5000 lettuce and a shown price of 1000, a PRO-only guinea pig is refused and
		// nothing is spent.
		play = new Play("ChooseGuineaPig", "lan 1", "puntuacionItems 5000", "lastSelectedGuineaPig 6");
		Assert.Contains("topText: \"7. Only in the PRO version\"", play.Do("look"));
		Assert.Contains("buyBox/text: \"Buy this guinea pig for 1000 lettuce?\"", play.Do("click GuineaPig7_disable", "look"));
		string pro = play.Do("click OK", "look");
		Assert.Contains("dialog: You don't have enough", pro);
		Assert.Contains("bar/GuineaPig7_disable", pro);
		Assert.Equal("5000", play.Saved("puntuacionItems"));
		// 160 lettuce cannot buy the accessory two screens to the right. The later purchase of
		// Accesory1 leaves 10, so it costs 150, and it is marked owned and worn at once.
		play = new Play("Shop", "lan 1", "puntuacionItems 160");
		Assert.Contains("bar/Accesory14_disable/name: \"1850\"", play.Do("look"));
		Assert.Contains("dialog: You don't have enough", play.Do("click right", "click right", "click Accesory2_disable", "click OK"));
		Assert.Contains("topText: \"3. Wool hat\"", play.Do("click left", "look"));
		Assert.Equal(new[] { "0", "160" }, new[] { play.Saved("hat2"), play.Saved("puntuacionItems") });
		Assert.Contains("page opened: https://play.google.com/store/apps/details?id=com.prilerio.cobirun.pro", play.Do("answer yes"));
		play.Do("click cancel", "click left", "click Accesory1_disable", "click OK");
		Assert.Equal(new[] { "1", "10", "1" }, new[] { play.Saved("hat1"), play.Saved("puntuacionItems"), play.Saved("cobiAccesory") });
	}

	[Fact]
	public void ContinuePrices()
	{
		// Continuing in level 1 costs 500, leaving 600 - 500 = 100. After the scene reloads, the
		// score resumes near the 790 m shown in the save box.
		Play play = new Play("GameScene1", "puntuacionItems 600", "lastLevelName GameScene1", "lastScore 790");
		string dead = play.Do("touch Cobi(Clone) deadZone", "wait 2", "look");
		Assert.Contains("saveBox/money: \"500\"", dead);
		Assert.Contains("saveBox/meters: \"790m\"", dead);
		Assert.DoesNotContain("endBox", dead);
		Assert.Contains("scene loaded: GameScene1", play.Do("click accept", "wait 0.5"));
		Assert.Equal("100", play.Saved("puntuacionItems"));
		Assert.InRange(Camera.main.GetComponent<Score>().score, 790, 795);
		// Level 8 charges 1000 to continue. 800 is refused and unchanged, while exactly 1000 is
		// accepted and leaves 0.
		play = new Play("GameScene8", "lan 1", "puntuacionItems 800", "lastLevelName GameScene8", "lastScore 1200");
		Assert.Contains("saveBox/money: \"1000\"", play.Do("touch Cobi(Clone) deadZone", "wait 1", "look"));
		Assert.Contains("dialog: You don't have enough", play.Do("click accept"));
		Assert.Equal("800", play.Saved("puntuacionItems"));
		play = new Play("GameScene8", "puntuacionItems 1000", "lastLevelName GameScene8", "lastScore 1200");
		Assert.Contains("scene loaded: GameScene8", play.Do("touch Cobi(Clone) deadZone", "wait 1", "click accept", "wait 1"));
		Assert.Equal("0", play.Saved("puntuacionItems"));
	}

	[Fact]
	public void SkillFigureAndItsFloor()
	{
		// Skill is (played - fallen) / played: (20 - 5) / 20 = 75%. 30 falls in 20 games would
		// give -50% and is floored at 0. With no games saved the figure reads 100%.
		Assert.Contains("Player skill : 75%", new Play("options", "lan 1", "partidasJugadas 20", "partidasCaidas 5").Do("click stats"));
		Assert.Contains("Player skill : 0%", new Play("options", "lan 1", "partidasJugadas 20", "partidasCaidas 30").Do("click stats"));
		Assert.Contains("Player skill : 100%", new Play("options", "lan 1").Do("click stats"));
	}

	[Fact]
	public void CheatCodesOnceOnly()
	{
		// Codes are entered again, and in their Spanish forms, yet the saved totals and the four
		// used-flags show each effect applied only once.
		Play play = new Play("options", "life 1");
		foreach (string code in new[] { "COBINATOR", "EXTRA", "LETTUCELETTUCE", "RUNFORREST", "CORREFORREST", "LECHUGALECHUGA", "COBINATOR", "EXTRA" })
			play.Do("type " + code, "wait 3");
		Assert.Equal(new[] { "27", "500", "5000" }, new[] { play.Saved("life"), play.Saved("puntuacionItems"), play.Saved("totalDistance") });
		Assert.Equal(new[] { "1", "1", "1", "1" }, new[] { play.Saved("cheatCobinator"), play.Saved("cheatCobiRun"), play.Saved("cheatLettuce"), play.Saved("cheatForrest") });
		// The two time codes set the time scale to 2 and to 0.5. The lower-case entry still prints
		// a toast and brings the scale back to 2.
		play.Do("type LIFEISPASSINGMEBY", "wait 3");
		Assert.Equal(2, Time.timeScale);
		play.Do("type SLOWITDOWN", "wait 6");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("toast:", play.Do("type lifeispassingmeby"));
		Assert.Equal(2, Time.timeScale);
	}

	[Fact]
	public void EachPowerUpUndone()
	{
		// Each power-up is called by its public method name through reflection, then called again
		// 6 s later. It is still active at 17 s and gone by 19 s. After that every side effect
		// must be undone: scale, running flag, spawn timing, jump force, multiplier, fixed angle
		// and rocket.
		foreach (string power in new[] { "grow", "faster", "doubleItems", "lessWeight", "RocketLauncher", "doubleValue", "badLettuce" })
		{
			Play play = new Play("GameScene1");
			PlayerControl player = PlayerControl.player;
			float minTime1 = generator.gen.minTime1;
			typeof(PlayerControl).GetMethod(power).Invoke(player, null);
			Assert.True(player.hasSpecialPower);
			play.Do("wait 6");
			typeof(PlayerControl).GetMethod(power).Invoke(player, null);
			play.Do("wait 11");
			Assert.True(player.hasSpecialPower, power);
			play.Do("wait 2");
			Assert.False(player.hasSpecialPower, power);
			Assert.InRange(player.transform.localScale.x, 0.97f, 1f);
			Assert.False(player.isRunning);
			Assert.InRange(generator.gen.minTime1, minTime1 - 0.4f, minTime1);
			Assert.Equal(new[] { 1f, 5f, 15f }, new[] { generator.gen.minItemTime, generator.gen.maxItemTime, player.fuerzaSalto });
			Assert.Equal(0, GameState.gs.multiplicador);
			Assert.True(player.rigidbody2D.fixedAngle);
			Assert.Null(GameObject.Find("rocket(Clone)"));
		}
	}

	[Fact]
	public void RocketLandsWithGravityBack()
	{
		// The rocket lifts the runner at 10.5 upward and holds it at y 11.5 with gravity scale 1.
		// Touching ground restores a scale of 2.
		Play play = new Play("GameScene1");
		Rigidbody2D body = Play.Runner.GetComponent<Rigidbody2D>();
		PlayerControl.player.RocketLauncher();
		Assert.NotNull(GameObject.Find("rocket(Clone)"));
		play.Do("wait 1");
		Assert.Equal(10.5f, body.velocity.y);
		play.Do("wait 12");
		Assert.Equal(new[] { 11.5f, 1f }, new[] { Play.Runner.position.y, body.gravityScale });
		play.Do("touch Cobi(Clone) ground");
		Assert.Equal(2, body.gravityScale);
	}

	[Fact]
	public void ReminderNotificationRules()
	{
		// Watching the reward video after a fall schedules a daily reminder 1800 s ahead, in
		// Spanish for lan 0.
		Play play = new Play("GameScene1", "lan 0");
		Assert.Contains("notification in 1800 s, every 86400 s: Cobi Run: ¡Sigue jugando para conseguir recompensas!", play.Do("touch Cobi(Clone) deadZone", "wait 1", "click viewVideo(Clone)", "wait 4"));
		// disableNot suppresses the reminder, but the video still finishes and the saved balance
		// reaches 31.
		play = new Play("GameScene1", "disableNot 1");
		string quiet = play.Do("touch Cobi(Clone) deadZone", "wait 1", "click viewVideo(Clone)", "wait 4");
		Assert.Contains("video ad: finished", quiet);
		Assert.DoesNotContain("notification", quiet);
		Assert.Equal("31", play.Saved("puntuacionItems"));
	}

	[Fact]
	public void WaitForTheRewardVideo()
	{
		// The wait timer carries on from 1790: after 5 s it reads about 1795, and Guardar followed
		// by a reload keeps that value. By about 1800 s the flag is cleared, and the video button
		// shows its default Spanish text again.
		Play play = new Play("MainTitle", "wait4Video 1", "timerSave 1790");
		play.Do("wait 5");
		GameState.gs.Guardar();
		Host.Reset(play.prefs);
		Host.Load("MainTitle");
		Assert.InRange(GameState.gs.timer, 1794.9f, 1795.1f);
		play.Do("wait 3");
		Host.Load("options");
		play.Do("wait 2.1");
		Assert.Equal("0", play.Saved("wait4Video"));
		Host.Load("GameScene1");
		Assert.Contains("viewVideo(Clone)/text: \"Ganar lechuga\"", play.Do("touch Cobi(Clone) deadZone", "wait 1", "look"));
	}

	[Fact]
	public void NotificationCenterRules()
	{
		// Posting PlayerDead directly counts a fall, stops the score and the background, and then
		// opens the save box.
		Play play = new Play("GameScene1");
		NotificationCenter.DefaultCenter().PostNotification(Camera.main, "PlayerDead");
		Assert.Equal("1", play.Saved("partidasCaidas"));
		Assert.False(Camera.main.GetComponent<Score>().enMovimiento);
		Assert.False(GameObject.Find("background").GetComponent<Scrolling>().enMovimiento);
		Assert.Contains("saveBox/money", play.Do("wait 1", "look"));
		// After a reload, a second PlayerDead counts exactly one more fall. Pause then prints no
		// error, even though observers from the unloaded scene may still be registered.
		Host.Load("GameScene1");
		NotificationCenter.DefaultCenter().PostNotification(Camera.main, "PlayerDead");
		NotificationCenter.DefaultCenter().PostNotification(Camera.main, "Pause");
		Assert.Equal("2", play.Saved("partidasCaidas"));
		Assert.DoesNotContain("error", play.Printed);
	}
}
