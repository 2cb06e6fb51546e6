/*
 * Plays the race scene through a scripted Run and checks what it draws, prints and stores. Each
 * test starts a fresh "scnRace" Run and feeds it frames, clicks at screen positions, keys, swipes,
 * tilt, and trigger or leave events on named objects. It then reads back the text from Show, the
 * Printed log, object positions, and the static game state in GD and GameSetting. The helpers find
 * objects by path through Program.Find and read the player's position, controller, status, body
 * shader and collider height. Play is the shared start that gets the player running.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every Fact. GD and
	/// GameSetting are static, so without it a best score or muted sound from one test would carry
	/// into the next.
	/// </summary>
	public RaceTests()
	{
		GD.nBestMarks = GD.nBestCoin = 0;
		GameSetting.bSoundOn = GameSetting.bMusicOn = true;
	}

	static GameObject Go(string path) { return Program.Find(path); }
	static Vector3 At(string path) { return Program.Find(path).transform.position; }
	static ChController Control() { return Go("Player").GetComponent<ChController>(); }
	static ChStatus Status() { return Go("Player").GetComponent<ChStatus>(); }
	/// <summary>
	/// The body shader tells the rocket look apart from the normal one: tests expect
	/// "Particles/Additive" while a rocket is active and "Diffuse" otherwise.
	/// </summary>
	static string Shader() { return Go("Player/Body").GetComponent<Renderer>().material.shader.name; }
	/// <summary>
	/// Collider height is how these tests see sliding: 2 while standing and 1 during a slide.
	/// </summary>
	static float Height() { return Go("Player").GetComponent<CharacterController>().height; }

	// Play, then one PREPARE frame and one RUN frame: the player is at z 0.5 with 1 mark.
	static Run Play(string prefs = null)
	{
		// prefs seeds stored player prefs as newline-separated "key=i:value" entries, such as
		// "bestCoin=i:7".
		Run run = new Run("scnRace", prefs);
		run.Do("frames 2", "click 250 215", "frames 2");
		return run;
	}

	// ---- 1. Home screen ----

	[Fact]
	public void HomeOptionsSwitchSoundAndMusicAndMoreAndFullVersionOpenUrls()
	{
		Run run = new Run("scnRace");
		AudioSource bgm = Go("Main Camera").GetComponent<AudioSource>();
		// Options, then sound and music off.
		run.Do("frames 2", "click 250 305", "click 180 300", "click 320 300", "frames 1");
		string shown = run.Show();
		Assert.Contains("[SoundOff]", shown);
		Assert.Contains("[MusicOff]", shown);
		// Sound off mutes everything through the global AudioListener volume, while music off
		// stops only the camera's AudioSource. Turning both back on restores volume 1 and
		// playback.
		Assert.Equal(0, AudioListener.volume);
		Assert.False(bgm.isPlaying);
		run.Do("click 180 300", "click 320 300", "frames 1");
		Assert.Contains("[MusicOn]", run.Show());
		Assert.Equal(1, AudioListener.volume);
		Assert.True(bgm.isPlaying);
		// Back, More, the full-version page and its Go button.
		run.Do("click 250 535", "click 250 485", "click 250 575", "frames 1", "click 250 535", "frames 1");
		// Both More and the full-version Go button show up only as URL requests in the printed
		// log.
		Assert.Contains("open URL: http://moreapps.example", run.Printed);
		Assert.Contains("open URL: https://itunes.apple.com/us/app/block-run/", run.Printed);
		Assert.Contains("[playButtonNormal]", run.Show());
	}

	[Fact]
	public void HomeStatsShowsLastRunMarksAndBestCoin()
	{
		Run run = Play("bestCoin=i:7");
		// Trace: Play leaves 1 mark and three frames add 3, so the run ends on 4. The coin count
		// is 1, below the stored 7, so the best stays 7. 250 635 goes home and 250 395 opens the
		// stats page.
		run.Do("trigger Player Road_I_1/Coin", "frames 3", "trigger Player Road_I_1/DeadWall", "frames 1", "click 250 635", "frames 1", "click 250 395", "frames 1");
		string shown = run.Show();
		Assert.Contains("[StatsBK]", shown);
		Assert.Contains("label (230, 320, 50, 50) \"4\"", shown);
		Assert.Contains("label (230, 490, 50, 50) \"7\"", shown);
	}

	[Fact]
	public void FullVersionHomeHasNoFullVersionButtonAndSpreadsTheOthers()
	{
		Run run = new Run("scnRace");
		// This is set before the first frame, so the home screen is laid out without the
		// full-version button from the start, and the click at 250 575 lands on More.
		Go("Main Camera").GetComponent<ScreenHome>().FullVer = true;
		run.Do("frames 1", "click 250 575", "frames 1");
		Assert.Contains("open URL: http://moreapps.example", run.Printed);
		string shown = run.Show();
		Assert.DoesNotContain("[FullButtonNormal]", shown);
		Assert.Contains("button (150, 420, 200, 70) \"\" [scoreButtonNormal]", shown);
	}

	// ---- 2. Run ----

	[Fact]
	public void RunPreparesThenRunsCountsMarksAndTakesKeys()
	{
		Run run = new Run("scnRace");
		run.Do("frames 2", "click 250 215", "frames 1");
		// PREPARE lasts one frame: RUN draws the pause button before the player moves or marks count.
		Assert.Contains("[btnPause]", run.Show());
		Assert.Contains("guitext gui_Score \"0\"", run.Show());
		Assert.Equal(Vector3.zero, At("Player"));
		// Each RUN frame moves the player 0.5 along z and adds one mark, so two frames give z 1
		// and score 2.
		run.Do("frames 2");
		Assert.Contains("guitext gui_Score \"2\"", run.Show());
		Assert.Equal(new Vector3(0, 0, 1), At("Player"));
		// A key command also runs a frame. A shifts x by -0.5 while z goes from 1 to 1.5, and two
		// D presses take x from -0.5 to 0.5 and z to 2.5.
		run.Do("key A");
		Assert.Equal(new Vector3(-0.5f, 0, 1.5f), At("Player"));
		run.Do("key D", "key D");
		Assert.Equal(new Vector3(0.5f, 0, 2.5f), At("Player"));
		// The jump climbs above 1 within five frames and is back on the ground 20 frames later.
		run.Do("key Space", "frames 5");
		Assert.True(At("Player").y > 1);
		run.Do("frames 20");
		Assert.Equal(0, At("Player").y);
		Assert.False(Control().isJumping());
		// Q slides at height 1; after 62 frames the slide has ended and the height is 2 again.
		run.Do("key Q");
		Assert.Equal(1, Height());
		run.Do("frames 62");
		Assert.Equal(2, Height());
		Assert.False(Control().isSliding());
		run.Do("trigger Player Daylight Water", "frames 2");
		Assert.Contains("[GameOverBK]", run.Show());
		Assert.True(GD.bGameOver);
	}

	[Fact]
	public void KeysTurnOnceInsideATurnBoxAndStrafeOutside()
	{
		Run run = Play();
		// Inside a turn box, A turns the player to face 270 degrees instead of strafing.
		run.Do("trigger Player Road_I_1/enableDirChange_Box", "key A");
		Assert.Equal(270, Go("Player").transform.eulerAngles.y);
		// One turn per box: the next A strafes.
		run.Do("key A");
		Assert.Equal(270, Go("Player").transform.eulerAngles.y);
		// Entering and leaving a box without turning uses it up: D then strafes and the heading
		// stays 270.
		run.Do("trigger Player Road_I_1/enableDirChange_Box", "leave Player Road_I_1/enableDirChange_Box", "key D");
		Assert.Equal(270, Go("Player").transform.eulerAngles.y);
		// A fresh entry allows one more turn, and D brings the heading back to 0.
		run.Do("trigger Player Road_I_1/enableDirChange_Box", "key D");
		Assert.Equal(0, Go("Player").transform.eulerAngles.y);
	}

	[Fact]
	public void NoJumpWhileSlidingOrJumping()
	{
		Run run = Play();
		// Space during a slide starts no jump, and the player stays at y 0.
		run.Do("key Q", "key Space");
		Assert.False(Control().isJumping());
		Assert.Equal(0, At("Player").y);
		run.Do("frames 62", "key Space");
		float y = At("Player").y;
		// A second Space mid-jump does not start again: it rises less than the first frame did.
		run.Do("key Space");
		Assert.True(At("Player").y < 2 * y);
	}

	[Fact]
	public void PhoneSwipesAndTiltWorkOnlyAfterStartFollowMe()
	{
		Run run = Play();
		// On the Android platform, keys, tilt and swipes have no effect until the player has
		// passed startFollowMe: x stays 0 and no jump begins.
		run.Do("platform Android", "tilt 1", "swipe 240 400 240 200", "key A");
		Assert.Equal(0, At("Player").x);
		Assert.False(Control().isJumping());
		run.Do("trigger Player Road_I_1/startFollowMe", "frames 1");
		// Tilt 1 then moves the player 0.5 sideways in one frame.
		Assert.Equal(0.5f, At("Player").x);
		run.Do("tilt 0", "swipe 240 400 240 200");
		Assert.True(Control().isJumping());
		run.Do("frames 20", "swipe 240 200 240 400");
		Assert.True(Control().isSliding());
		Assert.Equal(1, Height());
		// A sideways swipe outside a turn box leaves the heading at 0. Inside one it turns to 270,
		// and a swipe the other way in the next box turns back.
		run.Do("swipe 240 400 100 400");
		Assert.Equal(0, Go("Player").transform.eulerAngles.y);
		run.Do("trigger Player Road_I_1/enableDirChange_Box", "swipe 240 400 100 400");
		Assert.Equal(270, Go("Player").transform.eulerAngles.y);
		run.Do("trigger Player Road_I_1/enableDirChange_Box", "swipe 100 400 240 400");
		Assert.Equal(0, Go("Player").transform.eulerAngles.y);
	}

	[Fact]
	public void DeadWallEndsTheRunEvenUnderARocketAndObstacleUnderAMagnet()
	{
		// Each pair is a pickup and a hazard: a rocket does not shield from a DeadWall, and a
		// magnet does not shield from an Obstacle. z stays at 0.5 over five frames because the run
		// stops when the hazard is hit.
		foreach (string[] pair in new[] { new[] { "Rocket", "DeadWall" }, new[] { "Magnet", "Obstacle" } }) {
			Run run = Play();
			run.Do("trigger Player Road_I_1/" + pair[0], "trigger Player Road_I_1/" + pair[1], "frames 5");
			Assert.Equal(0.5f, At("Player").z);
			Assert.Contains("[GameOverBK]", run.Show());
			Assert.True(GD.bGameOver);
		}
	}

	// ---- 3. Pickups ----

	[Fact]
	public void CoinCountsAndRocketMakesObstaclesHarmlessUntilItRunsOut()
	{
		Run run = Play();
		// A coin adds to GD.nCoin and the status item count, updates the coin text and removes the
		// coin object.
		run.Do("trigger Player Road_I_1/Coin", "frames 1");
		Assert.Equal(1, GD.nCoin);
		Assert.Equal(1, Status().GetItemCount());
		Assert.Contains("guitext gui_Coin \"1\"", run.Show());
		Assert.Null(Go("Road_I_1/Coin"));
		run.Do("trigger Player Road_I_1/Rocket", "frames 1");
		Assert.Equal("Particles/Additive", Shader());
		// The rocket makes the obstacle harmless and is still active 291 frames after pickup, but
		// has ended 20 frames later.
		run.Do("trigger Player Road_I_1/Obstacle", "frames 290");
		Assert.False(GD.bGameOver);
		Assert.Equal(PickupType.Rocket, Status().GetCurItemType());
		run.Do("frames 20");
		Assert.Equal("Diffuse", Shader());
		Assert.Equal(PickupType.None, Status().GetCurItemType());
		run.Do("trigger Player Road_I_1/Obstacle", "frames 1");
		Assert.True(GD.bGameOver);
	}

	[Fact]
	public void MagnetIsTimedAndEndsARocket()
	{
		Run run = Play();
		// The magnet replaces the rocket at once, so the body goes back to Diffuse.
		run.Do("trigger Player Road_I_1/Rocket", "frames 60", "trigger Player Road_I_1/Magnet", "frames 60");
		Assert.Equal(PickupType.Magnet, Status().GetCurItemType());
		Assert.Equal("Diffuse", Shader());
		// After 60 magnet frames about 0.8 of its time remains, which fits a length of about 300
		// frames. The next 250 frames take it past that, to None and 0.
		Assert.InRange(Status().RemainingItemTimePercent(), 0.79f, 0.81f);
		run.Do("frames 250");
		Assert.Equal(PickupType.None, Status().GetCurItemType());
		Assert.Equal(0, Status().RemainingItemTimePercent());
	}

	// ---- 4. Road ----

	[Fact]
	public void EachLoaderTriggerLaysTheNextPieceAndANewRunResetsTheRoad()
	{
		Run run = Play();
		// A loader lays the next piece 20 along z beyond the loader's own piece: Road_I_1's loader
		// puts Road_I_7 at z 20.
		run.Do("trigger Player Road_I_1/Coin", "trigger Player Road_I_1/loadMapObj");
		Assert.Equal(new Vector3(0, 0, 20), At("Road_I_7"));
		// No second piece until the player leaves the loader.
		run.Do("trigger Player Road_I_7/loadMapObj");
		Assert.Equal(-100, At("Road_L_1").y);
		run.Do("leave Player Road_I_1/loadMapObj", "trigger Player Road_I_7/loadMapObj", "leave Player Road_I_7/loadMapObj");
		Assert.Equal(new Vector3(0, 0, 40), At("Road_L_1"));
		// Road_L_1's loader lays Road_R_1 at 60, and Road_R_1's loader lays Road_L_2 at 80.
		run.Do("trigger Player Road_L_1/loadMapObj_L", "leave Player Road_L_1/loadMapObj_L", "trigger Player Road_R_1/loadMapObj_R");
		Assert.Equal(new Vector3(0, 0, 60), At("Road_R_1"));
		Assert.Equal(new Vector3(0, 0, 80), At("Road_L_2"));
		// The oldest piece is parked again.
		Assert.Equal(-100, At("Road_I_7").y);
		// Water ends the run, 250 535 starts a new one, and the pieces laid in the last run are
		// parked at y -100.
		run.Do("leave Player Road_R_1/loadMapObj_R", "trigger Player Daylight Water", "frames 1", "click 250 535", "frames 2");
		Assert.Equal(-100, At("Road_R_1").y);
		Assert.Equal(-100, At("Road_L_2").y);
		// The start piece's coin, taken in the last run, is there again.
		run.Do("trigger Player Road_I_1/Coin", "trigger Player Road_I_1/loadMapObj");
		// The new run reset the coin count, so the restored coin counts as 1 again.
		Assert.Equal(1, GD.nCoin);
		Assert.Equal(new Vector3(0, 0, 20), At("Road_I_7"));
	}

	[Fact]
	public void RoadListWrapsAroundToItsFirstPiece()
	{
		Run run = Play();
		// Every cycle fires Road_I_1's loader, so each laid piece lands at z 20. After twelve
		// cycles the piece there is Road_I_3, which shows the list has gone back to its start.
		for (int i = 0; i < 12; i++) run.Do("trigger Player Road_I_1/loadMapObj", "leave Player Road_I_1/loadMapObj");
		Assert.Equal(new Vector3(0, 0, 20), At("Road_I_3"));
	}

	// ---- 5. Camera ----

	[Fact]
	public void CameraLooksAtThePlayerFollowsAfterStartFollowMeAndShakesOnDeath()
	{
		Run run = new Run("scnRace");
		run.Do("frames 2");
		Assert.Equal(Quaternion.identity, Go("Main Camera").transform.rotation);
		run.Do("click 250 215", "frames 3");
		Transform cam = Go("Main Camera").transform;
		// After three frames the player is at z 1. The camera at (0, 6, -8) looks down across 9
		// along z and 6 in height, and atan(6 / 9) is 33.69 degrees.
		Assert.Equal(new Vector3(0, 6, -8), cam.position);
		Assert.Equal(33.69f, cam.eulerAngles.x, 1);
		run.Do("trigger Player Road_I_1/startFollowMe", "frames 2");
		// Once following, the camera stays at height 6 and 1 behind the player along z.
		Assert.Equal(new Vector3(0, 6, At("Player").z - 1), cam.position);
		run.Do("trigger Player Road_I_1/DeadWall", "frames 1");
		// One frame after death the camera is shaken about 0.2 sideways; 60 frames later it is
		// back on its follow spot.
		Assert.InRange(cam.position.x, 0.15f, 0.25f);
		run.Do("frames 60");
		Assert.Equal(new Vector3(0, 6, At("Player").z - 1), cam.position);
		// A new run puts the camera back and it looks at the player again.
		run.Do("click 250 535", "frames 3");
		Assert.Equal(new Vector3(0, 6, -8), cam.position);
		Assert.Equal(33.69f, cam.eulerAngles.x, 1);
	}

	// ---- 6. Pause and game over ----

	[Fact]
	public void PauseFreezesTheRunAndResumeGoesOn()
	{
		Run run = Play();
		// 455 25 is the pause button. The click frame still runs, so the player ends at z 1 with 2
		// marks, and neither changes over the 30 paused frames.
		run.Do("click 455 25", "frames 30");
		string shown = run.Show();
		Assert.Contains("[resumeButtonNormal]", shown);
		Assert.DoesNotContain("[btnPause]", shown);
		Assert.Contains("guitext gui_Score \"2\"", shown);
		Assert.Equal(1, At("Player").z);
		Assert.False(Go("Main Camera").GetComponent<AudioSource>().isPlaying);
		// The app goes to the background and comes back: still paused behind the pause screen.
		Go("Main Camera").SendMessage("OnApplicationPause", true);
		Go("Main Camera").SendMessage("OnApplicationPause", false);
		run.Do("frames 5");
		Assert.Equal(1, At("Player").z);
		// 250 345 resumes, and the first frame after it moves the player on to z 1.5.
		run.Do("click 250 345", "frames 1");
		Assert.Equal(1.5f, At("Player").z);
		Assert.Contains("[btnPause]", run.Show());
		Assert.True(Go("Main Camera").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void GameOverSavesBestsReportsThemAndOffersReplayAndHome()
	{
		Run run = Play("bestMarks=i:3\nbestCoin=i:5");
		// Trace: 1 mark from Play plus 4 frames makes 5 marks, with 1 coin. 5 beats the stored 3,
		// so it becomes bestMarks and the reported score; 1 coin is below 5, so bestCoin stays.
		run.Do("trigger Player Road_I_1/Coin", "frames 4", "trigger Player Road_I_1/DeadWall", "frames 1");
		string shown = run.Show();
		Assert.Contains("label (260, 303, 50, 50) \"5\"", shown);
		Assert.Contains("label (260, 429, 50, 50) \"1\"", shown);
		Assert.Equal("bestMarks = 5\nbestCoin = 5\nyourMarks = 5\n", run.Do("prefs"));
		Assert.Contains("service: Leaderboard: report score 5 to YOUR_LEADERBOARD_ID", shown);
		// 250 535 on the game-over screen starts a new run, which clears the coin count and puts
		// the player back at z 0.5.
		run.Do("click 250 535", "frames 2");
		Assert.Contains("[btnPause]", run.Show());
		Assert.Equal(0, GD.nCoin);
		Assert.Equal(new Vector3(0, 0, 0.5f), At("Player"));
		run.Do("trigger Player Road_I_1/DeadWall", "frames 1");
		// A lower score keeps the best and reports nothing new.
		Assert.Equal("bestMarks = 5\nbestCoin = 5\nyourMarks = 1\n", run.Do("prefs"));
		Assert.Single(ServiceLog.Asked);
		run.Do("click 250 635", "frames 1");
		Assert.Contains("[playButtonNormal]", run.Show());
		run.Do("click 250 215", "frames 2");
		Assert.Contains("[btnPause]", run.Show());
	}

	[Fact]
	public void ResumeWithMusicOffKeepsMusicPaused()
	{
		Run run = Play();
		// The music flag is cleared mid-run, so resuming unpauses the game but leaves the music
		// stopped.
		GameSetting.bMusicOn = false;
		run.Do("click 455 25", "click 250 345", "frames 1");
		Assert.False(Go("Main Camera").GetComponent<AudioSource>().isPlaying);
		Assert.False(GD.bPause);
	}

	// ---- together ----

	[Fact]
	public void ARunWithCoinRocketTwoSlidesTwoLoadersEndsInWater()
	{
		Run run = Play();
		// The second Q comes after the first slide's 62 frames, so it starts a new slide that is
		// still on 30 frames later.
		run.Do("trigger Player Road_I_1/Coin", "trigger Player Road_I_1/Rocket", "key Q", "frames 70", "key Q", "frames 30");
		Assert.Equal(1, Height());
		run.Do("trigger Player Road_I_1/loadMapObj", "leave Player Road_I_1/loadMapObj", "trigger Player Road_I_7/loadMapObj", "frames 40");
		// 40 more frames end that slide, and the two loaders have laid Road_I_7 at 20 and Road_L_1
		// at 40.
		Assert.Equal(2, Height());
		Assert.Equal(new Vector3(0, 0, 40), At("Road_L_1"));
		// Water ends the run well before the rocket's time is up, and game over shows the normal
		// shader and 1 coin.
		run.Do("trigger Player Daylight Water", "frames 1");
		Assert.Equal("Diffuse", Shader());
		Assert.Contains("label (260, 429, 50, 50) \"1\"", run.Show());
	}
}
