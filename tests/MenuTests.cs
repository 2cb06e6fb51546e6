/*
 * Drives the program through the Run harness. Each test starts a scene with a prefs text of
 * key=type:value lines, feeds commands (frames, click, type, key, trigger), then checks the
 * printed lines, the shown frame, the PlayerPrefs values or the static game state. Score,
 * MapGuide.gameStatus, the banner lists and Application.internetReachability are static and
 * outlive a Run, so tests clear or restore them, and tests never run in parallel. Rate sets
 * Score's counters directly and lets one game frame grade them.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Splitting the printed log into lines makes Assert.Contains match whole lines only, so "quit"
	/// must be a line of its own and not part of a longer one.
	/// </summary>
	static string[] Lines(Run run) { return run.Printed.Split(Environment.NewLine); }

	// ---- 10. Main menu (MyGameMenu) ----

	[Fact]
	public void MainMenuButtonsOpenMoreLeaderboardQuitAndSettings()
	{
		Run run = new Run("GUI");
		// Two frames let the menu draw before any click lands. Quit only prints a line and the run
		// goes on, so the later settings click still takes effect.
		run.Do("frames 2", "click 240 750", "click 240 640", "click 360 750", "frames 1");
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Example+Games", Lines(run));
		// Show lists every service asked since the Run began, because its constructor clears
		// ServiceLog.Asked.
		Assert.Contains("service: Google Play: show leaderboard YOUR_LEADERBOARD_ID", run.Show());
		Assert.Contains("quit", Lines(run));
		run.Do("click 100 750", "frames 1");
		Assert.Contains("scene: MenuSet", run.Show());
		// No network on these machines: the check gives up at once and never connects.
		Assert.Contains("log: No Internet :(", Lines(run));
		Assert.DoesNotContain("Google Play: connect", run.Show());
	}

	[Fact]
	public void MenuPlayButtonLoadsLevelSelect()
	{
		Run run = new Run("GUI");
		run.Do("frames 2", "click 250 520", "frames 1");
		Assert.Contains("scene: SelectBarrier", run.Show());
	}

	[Fact]
	public void MenuConnectsOnlyOverLanAfterThePingAnswers()
	{
		// Reachability is static, so the finally block puts back NotReachable, the state the other
		// tests expect.
		try {
			// Carrier data alone does not count as a connection.
			Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			// The menu logs no connection with carrier data alone, though this setting is not
			// NotReachable.
			Run carrier = new Run("GUI");
			carrier.Do("frames 2");
			Assert.Contains("log: No Internet :(", Lines(carrier));
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Run lan = new Run("GUI");
			// The loopback ping ends within its 1 s timeout; 100 frames stay under the menu's 2 s wait.
			for (int i = 0; i < 100 && !lan.Printed.Contains("Internet is available"); i++) {
				// The sleep gives the ping real time to answer, while each frame advances game
				// time. The loop stops early once the log appears and is capped at about 4 s of
				// sleep.
				Thread.Sleep(40);
				lan.Do("frames 1");
			}
			Assert.Contains("log: Internet is available! ;)", Lines(lan));
			Assert.DoesNotContain("No Internet", lan.Printed);
			// Connecting follows the ping's answer, so it shows only in the LAN run.
			Assert.Contains("service: Google Play: connect", lan.Show());
		}
		finally {
			Application.internetReachability = NetworkReachability.NotReachable;
		}
	}

	// ---- 11. Settings (MenuSet) ----

	[Fact]
	public void SettingsSlidersKeepVolumeAndSensitivityAndBackReturnsToMenu()
	{
		Run run = new Run("MenuSet", "volume=f:0.25\nSensitive=f:3");
		run.Do("frames 2");
		string shown = run.Show();
		// A slider is shown as its rectangle and then its value, here read back from the prefs.
		Assert.Contains("slider (60, 266, 320, 44) 0.25", shown);
		Assert.Contains("slider (60, 497, 320, 44) 3", shown);
		// Sliders span x 60..380: 300 is three quarters of volume, 220 half of sensitivity 0..10.
		run.Do("click 300 280", "click 220 510");
		// Reading the prefs file proves the slider values were written to disk, not only held in
		// memory.
		string saved = File.ReadAllText(PlayerPrefs.PrefsPath);
		Assert.Contains("volume=f:0.75", saved);
		Assert.Contains("Sensitive=f:5", saved);
		run.Do("click 400 750", "frames 2");
		Assert.Contains("scene: GUI", run.Show());
		// The volume set in settings carries over to the menu's AudioSource after Back.
		Assert.Equal(0.75f, GameObject.Find("Menu").GetComponent<AudioSource>().volume);
		// With no saved volume the settings read the menus' default, 0.5, and do not mute the game.
		new Run("MenuSet").Do("frames 2");
		Assert.Equal(0.5f, AudioListener.volume);
	}

	// ---- 12. Level select (SelectBarriUI) ----

	[Fact]
	public void LevelSelectShowsGradesAndStartsThePickedLevel()
	{
		// The banner list is static and survives earlier runs, so it is cleared first.
		SelectBarriUI.registeredBanners.Clear();
		Run run = new Run("SelectBarrier", "Barri0score=i:1\nBarri1score=i:5");
		run.Do("frames 2");
		string shown = run.Show();
		Assert.Contains("texture (147, 89.6, 76.8, 76.8) [score1]", shown);
		Assert.Contains("texture (363, 89.6, 76.8, 76.8) [score5]", shown);
		// A level with no saved score draws the score0 texture.
		Assert.Contains("texture (147, 209.6, 76.8, 76.8) [score0]", shown);
		Assert.Contains("service: AdMob: interstitial started", shown);
		Assert.Contains("service: AdMob: banner shown", shown);
		run.Do("click 300 250");
		// The click picks level index 3, stored in nowBarri before the game scene loads.
		Assert.Equal(3, PlayerPrefs.GetInt("nowBarri"));
		shown = run.Show();
		Assert.Contains("scene: game", shown);
		Assert.Contains("service: AdMob: banner hidden", shown);
	}

	[Fact]
	public void SundayOpensOnlyWhenTheFirstSixLevelsAreGradedOneToFour()
	{
		// The first five levels hold grades 1 to 4, so only the sixth decides.
		string five = "Barri0score=i:1\nBarri1score=i:2\nBarri2score=i:3\nBarri3score=i:4\nBarri4score=i:4\n";
		// A missing sixth grade, a 0 and a 5 each keep Sunday locked: only grades 1 to 4 open it.
		foreach (string sixth in new[] { "", "Barri5score=i:0", "Barri5score=i:5" }) {
			Run locked = new Run("SelectBarrier", five + sixth);
			locked.Do("frames 2", "click 100 480", "frames 1");
			string shown = locked.Show();
			Assert.Contains("scene: SelectBarrier", shown);
			// A locked click draws the tip and stays on level select.
			Assert.Contains("[selcetTip]", shown);
			// The tip goes after three seconds.
			locked.Do("frames 185");
			Assert.DoesNotContain("[selcetTip]", locked.Show());
		}
		Run open = new Run("SelectBarrier", five + "Barri5score=i:4");
		open.Do("frames 2", "click 100 480");
		// Sunday is level index 6.
		Assert.Equal(6, PlayerPrefs.GetInt("nowBarri"));
		Assert.Contains("scene loaded: game", Lines(open));
	}

	[Fact]
	public void LevelSelectWithAdsRemovedAsksNoAdsAndQuitGoesToPlayerChoice()
	{
		SelectBarriUI.registeredBanners.Clear();
		// With CheckHideAdd at 1, level select asks AdMob for nothing.
		Run run = new Run("SelectBarrier", "CheckHideAdd=i:1");
		run.Do("frames 2", "click 400 680");
		Assert.Contains("scene loaded: ChosePlayer", Lines(run));
		Assert.DoesNotContain("interstitial", run.Show());
		Assert.DoesNotContain("banner", run.Show());
	}

	// ---- 13. Level tuning (DebugChance) ----

	[Fact]
	public void TuningScreenShowsALevelScaledAndSavesEditsBack()
	{
		Run run = new Run("DebugChance", "Barri2StepLimitX=f:0.25\nBarri2Normal=i:3\nBarri2coinChance=f:0.5");
		// Typing 2 into the level field and clicking loads level 2's values into the fields.
		run.Do("frames 1", "type 20 20 2", "click 150 50", "frames 1");
		string shown = run.Show();
		Assert.DoesNotContain("\"show\"", shown);
		// Fields show values times 1000: 3 letters as 3000, 0.25 as 250, 0.5 as 500.
		Assert.Contains("textfield (4.8, 120, 96, 80) \"3000\"", shown);
		Assert.Contains("textfield (4.8, 200, 96, 80) \"250\"", shown);
		Assert.Contains("textfield (4.8, 336, 96, 120) \"500\"", shown);
		// Saving divides by 1000: 4500 becomes 4.5, 125 becomes 0.125 and 75 becomes 0.075.
		run.Do("type 20 220 4500", "type 20 400 125", "type 400 560 75", "click 20 700");
		Assert.Equal(4.5f, PlayerPrefs.GetFloat("Barri2StepLimitX"));
		Assert.Equal(0.125f, PlayerPrefs.GetFloat("Barri2coinChance"));
		Assert.Equal(0.075f, PlayerPrefs.GetFloat("Barri2propChance2"));
		// The letter count, left at 3000 on screen, saves back as 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Barri2Normal"));
		Assert.Contains("Barri2coinChance=f:0.125", File.ReadAllText(PlayerPrefs.PrefsPath));
	}

	[Fact]
	public void TuningSaveKeepsWholeLetterCountsAndItemCountsUnderLevelZero()
	{
		Run run = new Run("DebugChance");
		// Typing 3500 into the letter field saves 3, a whole count cut down from 3.5.
		run.Do("frames 1", "type 20 20 4", "click 150 50", "type 20 150 3500", "type 300 150 999", "click 20 700");
		Assert.Equal(3, PlayerPrefs.GetInt("Barri4Normal"));
		Assert.Equal(0, PlayerPrefs.GetInt("Barri4Urgent"));
		Assert.Equal(3, PlayerPrefs.GetInt("Barri0propNum"));
		Assert.Equal(2, PlayerPrefs.GetInt("Barri0obstacleNum"));
		// Item counts are written under Barri0 keys even while level 4 is loaded.
		Assert.False(PlayerPrefs.HasKey("Barri4propNum"));
		run.Do("key Escape");
		Assert.Contains("scene loaded: SelectBarrier", Lines(run));
	}

	// ---- 18. Score (Score, SocreUI) ----

	[Fact]
	public void LostRunIsGradedShownOnScoreScreenAndBackGoesToLevelSelect()
	{
		// Level 1 has a single normal letter, so losing leaves it unfinished.
		Run run = new Run("game", "nowBarri=i:1\nBarri1Normal=i:1\nBarri1StepLimitX=f:3\nBarri1StepLimitY=f:5\nBarri1timeLenght=f:10");
		// Falling into water ends the run and grades it 7 at once, before the score screen.
		run.Do("frames 3", "trigger Danbo water", "frames 1");
		Assert.Equal(7, PlayerPrefs.GetInt("Barri1score"));
		// The score screen follows 1.5 s later.
		run.Do("frames 95");
		Assert.Contains("scene: Score", run.Show());
		// The score screen tallies over time, so 200 more frames let it finish.
		run.Do("frames 200");
		string shown = run.Show();
		Assert.Contains("label (360, 240, 96, 48) \"1\"", shown);
		// The grade texture is named one below the grade: 7 draws level6.
		Assert.Contains("texture (264, 560, 144, 144) [level6]", shown);
		run.Do("click 80 680", "frames 1");
		shown = run.Show();
		Assert.Contains("scene: SelectBarrier", shown);
		// Back on level select the saved grade 7 draws as score7.
		Assert.Contains("texture (363, 89.6, 76.8, 76.8) [score7]", shown);
	}

	// Rates a finished game as Score does when the game scene's run is over.
	static int Rate(Run run, int normal, int urgent, int doneNormal, int doneUrgent, float time, int coins)
	{
		// Time is split evenly over the finished letters: one letter at 37 s finishes in 37 s.
		Score.InitScore(1, normal, urgent, normal + urgent);
		for (int i = 0; i < doneNormal; i++) Score.FinishNormalTask(time / (doneNormal + doneUrgent));
		for (int i = 0; i < doneUrgent; i++) Score.FinishUrgentTask(time / (doneNormal + doneUrgent));
		// Coins are counted from inventory slot 1.
		PlayerStatus.inventory[1] = coins;
		// Setting OVER makes the next frame rate the run, and Score.level then holds the grade.
		MapGuide.gameStatus = GameStatus.OVER;
		run.Do("frames 1");
		return Score.level;
	}

	/// <summary>
	/// Level 1 with five normal letters, used by Rate and the pause tests.
	/// </summary>
	const string LongLevel = "nowBarri=i:1\nBarri1Normal=i:5\nBarri1StepLimitX=f:3\nBarri1StepLimitY=f:5\nBarri1timeLenght=f:10";

	[Fact]
	public void RatingBandsWeighLettersTimeCoinsAndUnfinishedLetters()
	{
		Run run = new Run("game", LongLevel);
		run.Do("frames 2");
		// One normal letter weighs 3000: finishing gives 1500, each second 40, each coin 7.
		Assert.Equal(1, Rate(run, 1, 0, 1, 0, 37, 0));
		Assert.Equal(2, Rate(run, 1, 0, 1, 0, 35, 0));
		Assert.Equal(3, Rate(run, 1, 0, 1, 0, 31.5f, 0));
		// The code's own example: 13700 / 16500.
		Assert.Equal(4, Rate(run, 4, 1, 4, 1, 100, 100));
		// An unfinished letter costs 400: 4500 / 6000 (4900 without it).
		Assert.Equal(5, Rate(run, 2, 0, 1, 0, 85, 0));
		Assert.Equal(6, Rate(run, 1, 0, 1, 0, 3, 50));
		// With nothing finished and no time the grade is 7, the same as the lost run above.
		Assert.Equal(7, Rate(run, 1, 0, 0, 0, 0, 0));
	}

	[Fact]
	public void RatingIsSavedOnlyWhenNoneOrBetter()
	{
		Run run = new Run("game", LongLevel);
		run.Do("frames 2");
		// Lower grades are better: the first rating, 4, is saved.
		Rate(run, 4, 1, 4, 1, 100, 100);
		Assert.Equal(4, PlayerPrefs.GetInt("Barri1score"));
		// This 12 s run rates worse than 4, so the saved 4 stays.
		Rate(run, 1, 0, 1, 0, 12, 0);
		Assert.Equal(4, PlayerPrefs.GetInt("Barri1score"));
		// A 35 s run rates 2, better than 4, and replaces it.
		Rate(run, 1, 0, 1, 0, 35, 0);
		Assert.Equal(2, PlayerPrefs.GetInt("Barri1score"));
	}

	[Fact]
	public void ScoreScreenTalliesThenShowsGradeAndSubmitsCoinTotal()
	{
		// The score screen reads these statics when it starts, so they are set before the Run.
		Score.InitScore(0, 3, 2, 5);
		Score.FinishNormalTask(6.5f);
		Score.FinishNormalTask(6.2f);
		Score.FinishUrgentTask(0);
		Score.coinNum = 9;
		Score.level = 3;
		Run run = new Run("Score", "Score=i:100");
		run.Do("frames 60");
		// At 60 frames the tally is still running and no grade is drawn yet.
		Assert.DoesNotContain("[level2]", run.Show());
		run.Do("frames 140");
		string shown = run.Show();
		Assert.Contains("label (177.6, 120, 144, 48) \"9\"", shown);
		// Normal letters show 2 finished and 1 unfinished, urgent ones 1 and 1.
		Assert.Contains("label (177.6, 240, 96, 48) \"2\"", shown);
		Assert.Contains("label (360, 240, 96, 48) \"1\"", shown);
		Assert.Contains("label (177.6, 360, 96, 48) \"1\"", shown);
		Assert.Contains("label (360, 360, 96, 48) \"1\"", shown);
		// The times 6.5 and 6.2 sum to 12.7 and show as 12.
		Assert.Contains("label (288, 480, 192, 48) \"12\"", shown);
		// Grade 3 draws level2, one below, as above.
		Assert.Contains("texture (264, 560, 144, 144) [level2]", shown);
		// The 9 coins are added to the stored total of 100, then submitted and saved as 109.
		Assert.Contains("Google Play: submit score 109 to YOUR_LEADERBOARD_ID", shown);
		Assert.Equal(109, PlayerPrefs.GetInt("Score"));
	}

	// ---- 19. Pause (PauseUI) ----

	[Fact]
	public void EscapePausesWithAdsAndResumeHidesTheBanner()
	{
		// The pause banner list is static too and is cleared for a fresh count.
		PauseUI.registeredBanners.Clear();
		Run run = new Run("game", LongLevel);
		run.Do("frames 3", "key Escape");
		string shown = run.Show();
		Assert.Equal(GameStatus.PAUSE, MapGuide.gameStatus);
		Assert.Contains("button (96, 400, 96, 96) [start]", shown);
		Assert.Contains("service: AdMob: banner shown", shown);
		Assert.Contains("service: AdMediator: interstitial shown", shown);
		// The start button resumes play, removes the pause buttons and hides the banner.
		run.Do("click 140 450", "frames 1");
		Assert.Equal(GameStatus.RUN, MapGuide.gameStatus);
		Assert.DoesNotContain("[start]", run.Show());
		Assert.Contains("service: AdMob: banner hidden", run.Show());
	}

	[Fact]
	public void PauseExitAndMenuLeaveTheGameAndRemovedAdsStayHidden()
	{
		// With ads removed, pausing shows neither the AdMediator interstitial nor the banner.
		Run exit = new Run("game", LongLevel + "\nCheckHideAdd=i:1");
		exit.Do("frames 3", "key Escape");
		Assert.Contains("[exit]", exit.Show());
		Assert.DoesNotContain("AdMediator", exit.Show());
		Assert.DoesNotContain("banner shown", exit.Show());
		exit.Do("click 330 450");
		Assert.Equal(GameStatus.EXIT, MapGuide.gameStatus);
		// Exit sets EXIT and loads ChosePlayer, which has nothing to run here.
		Assert.Contains("scene ChosePlayer has no scripts of this project: it loads empty", Lines(exit));
		Run menu = new Run("game", LongLevel);
		// The pause menu button goes back to the GUI scene.
		menu.Do("frames 3", "key Escape", "click 240 520");
		Assert.Contains("scene loaded: GUI", Lines(menu));
	}

	// ---- 20. Menu with 3D buttons (MenuManipulator, RemoveAdd) ----

	static Animation EntireMenu { get { return GameObject.Find("EntireMenu").GetComponent<Animation>(); } }

	[Fact]
	public void MenuButtonsHitThroughTheCameraPlayAndOpenSettings()
	{
		Run run = new Run("MainMenu");
		run.Do("frames 2");
		// Loading MainMenu shows a Chartboost interstitial at the Default location.
		Assert.Contains("service: Chartboost: interstitial shown at Default", run.Show());
		// Buttons stand at world x, y; the camera maps screen x and height - y onto them.
		run.Do("click 340 700");
		// Animation.current names the clip the button started.
		Assert.Equal("@PlayToLevelSurvivor", EntireMenu.current);
		run.Do("click 40 700", "frames 1");
		Assert.Contains("scene: MenuSet", run.Show());
	}

	[Fact]
	public void MenuButtonIdsChooseAnimationLoadOrQuit()
	{
		Run run = new Run("MainMenu");
		run.Do("frames 1", "click 440 700");
		Assert.Equal("@HowToPlay", EntireMenu.current);
		run.Do("click 140 600");
		Assert.Equal("@LevelSurvivorToPlay", EntireMenu.current);
		run.Do("click 240 600");
		Assert.Equal("@SelectLevelsToLevelSurvivor", EntireMenu.current);
		// A click between buttons hits nothing.
		run.Do("click 90 700");
		Assert.Equal("@SelectLevelsToLevelSurvivor", EntireMenu.current);
		Assert.DoesNotContain("quit", Lines(run));
		// This button quits, which only prints a line.
		run.Do("click 40 600");
		Assert.Contains("quit", Lines(run));
		run.Do("click 440 600");
		Assert.Equal("@LoadingToLevels", EntireMenu.current);
		run.Do("click 240 700");
		Assert.Contains("scene loaded: ChosePlayer", Lines(run));
	}

	[Fact]
	public void RemovingAdsHidesItsButtonAndChartboostFromTheNextMenuLoad()
	{
		Run run = new Run("MainMenu", "volume=f:0.2");
		run.Do("frames 5");
		// Over five frames the menu shows the interstitial once only.
		Assert.Single(ServiceLog.Asked, a => a.StartsWith("Chartboost: interstitial shown"));
		// The menu's AudioSource takes its volume from the saved pref.
		Assert.Equal(0.2f, GameObject.Find("MenuManipulator").GetComponent<AudioSource>().volume);
		GameObject.Find("MenuManipulator").SendMessage("RemoveAddButton");
		Assert.Contains("active True", run.Do("where RemoveAdd"));
		// The log is cleared after this message, so the checks below see only the next menu load.
		GameObject.Find("MenuManipulator").SendMessage("MainMenuButton");
		ServiceLog.Asked.Clear();
		run.Do("frames 3");
		// After the reload the RemoveAdd button is gone and no Chartboost interstitial is asked.
		Assert.Contains("RemoveAdd: not found", run.Do("where RemoveAdd"));
		Assert.DoesNotContain("Chartboost: interstitial shown", run.Show());
	}
}
