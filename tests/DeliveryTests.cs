/*
 * Tests that drive the game like a player and check what changes in the scene and in its static
 * state. Each test starts a Run with a scene name and, for the game scene, preferences text built
 * by Level. The test then feeds the Run commands such as "frames N", "key A", "trigger X Y",
 * "swipe", "tilt" and "click". It checks positions, flags, counters, the drawn output from Show,
 * and the text that Do or Printed returns. Static fields carry over between tests, so a test that
 * sets one either resets it or relies on the next Run to overwrite it. The picked counter keeps
 * the names of item copies unique across tests.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DeliveryTests
{
	// A level's tuning as DebugChance saves it (level 0 unless named): turns per letter, letters, seconds per turn.
	static string Level(int turns, int normal, int urgent, int seconds, string more = "", int level = 0)
	{
		// Each key starts on a new line, so the first line is the only one without a leading
		// newline. For example, Level(1, 1, 0, 30) gives "nowBarri=i:0", then
		// "Barri0StepLimitX=f:1", "Barri0StepLimitY=f:2", "Barri0Normal=i:1", "Barri0Urgent=i:0"
		// and "Barri0timeLenght=f:30", each on its own line. The value prefixes i: and f: are the
		// ones PlayerPrefs uses, and more is appended as it stands, so its lines must be in the
		// same key=prefix:value form.
		string barri = "\nBarri" + level;
		return "nowBarri=i:" + level + barri + "StepLimitX=f:" + turns + barri + "StepLimitY=f:" + (turns + 1) + barri + "Normal=i:" + normal
			+ barri + "Urgent=i:" + urgent + barri + "timeLenght=f:" + seconds + "\n" + more;
	}

	/// <summary>
	/// Danbo is looked up on every use, so it is always the Danbo of the Run that is current at the
	/// time.
	/// </summary>
	static Transform Danbo { get { return Program.Find("Danbo").transform; } }

	/// <summary>
	/// This is the correct turn key for the stretch Danbo is on now: A when the guide points left,
	/// D when it points right.
	/// </summary>
	static string GuideKey { get { return MapGuide.getDirection(MapGuide.getNowPos()) == DIRECTION.LEFT ? "key A" : "key D"; } }

	[Fact]
	public void GuidedTurnLaysTheDestinationAndDeliveryEndsTheLevel()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		// After 290 frames Danbo is inside the turn window. The next test shows that at 270 frames
		// it is not yet there.
		run.Do("frames 290");
		bool left = MapGuide.getDirection(0) == DIRECTION.LEFT;
		// Danbo runs along the first stretch, on the line of its turn piece.
		Assert.Equal(0, (Program.Find("Troad(Clone)") ?? Program.Find("crossRoad(Clone)")).transform.position.z);
		run.Do(GuideKey);
		// Danbo starts at heading 90, which the next test checks. The guided turn sets it to 0 for
		// a left turn and to 180 for a right turn.
		Assert.Equal(left ? 0 : 180, Danbo.eulerAngles.y);
		Assert.True(MapGuide.getAchieve());
		Transform goal = Program.Find("distination(Clone)").transform;
		// The next stretch is laid from the far end, where the destination stands.
		Assert.Equal(goal.position, Program.Find("map2").transform.position);
		run.Do("frames 320");
		// After 320 more frames Danbo is within 4 units of the destination along z, ready for the
		// trigger below.
		Assert.InRange(Mathf.Abs(goal.position.z - Danbo.position.z), 0, 4);
		run.Do("trigger Danbo distination(Clone)", "frames 1");
		Assert.Contains("[letterAchieve]", run.Show());
		Assert.Equal(1, Score.finishNormalNum);
		// 100 frames after the delivery, the game has moved to the Score scene, and the level's
		// score key has been saved.
		run.Do("frames 100");
		Assert.Contains("scene: Score", run.Show());
		Assert.Contains("Barri0score = ", run.Do("prefs"));
	}

	[Fact]
	public void TurnKeysWorkOnlyNearTheTurnPieceAndOnce()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		// At frame 270, both keys come too early and leave Danbo at heading 90.
		run.Do("frames 270", "key A", "key D");
		Assert.Equal(90, Danbo.eulerAngles.y);
		// Pressing the key opposite to GuideKey makes a wrong turn. That turn still changes the
		// heading.
		run.Do("frames 20", GuideKey == "key A" ? "key D" : "key A");
		float turned = Danbo.eulerAngles.y;
		Assert.NotEqual(90, turned);
		// A wrong turn makes no progress and lays no destination.
		Assert.False(MapGuide.getAchieve());
		Assert.Null(Program.Find("distination(Clone)"));
		// A second pair of key presses after the turn does not change the heading again.
		run.Do("key A", "key D");
		Assert.Equal(turned, Danbo.eulerAngles.y);
	}

	[Fact]
	public void SwipesTurnAndJumpAndTiltSteersBySensitivity()
	{
		Run run = new Run("game", Level(1, 1, 0, 30, "Sensitive=f:2"));
		// This swipe goes mostly along y on the screen and makes Danbo jump. Two frames later
		// Danbo is above the road.
		run.Do("frames 60", "swipe 200 400 210 300", "frames 2");
		Assert.True(Danbo.position.y > 0);
		// A swipe 200 units to the left, pressed near the turn piece, turns Danbo to heading 0, as
		// a left turn does.
		run.Do("frames 220", "swipe 300 400 100 410");
		Assert.Equal(0, Danbo.eulerAngles.y);
		float x = Danbo.position.x;
		// 60 frames of 1/60 s make one second, so at one unit a second Danbo's x grows by exactly
		// 1. The check allows a two-decimal tolerance.
		run.Do("tilt 0.5", "frames 60");
		// 0.5 times sensitivity 2 is one unit a second to Danbo's right.
		Assert.Equal(x + 1, Danbo.position.x, 2);
	}

	[Fact]
	public void StraightThroughCrossroadsTheNextStretchIsLaidAhead()
	{
		Run run = new Run("game", Level(1, 1, 0, 60));
		Random.InitState(7); // both stretches end in crossroads
		run.Do("frames 1");
		Transform map1 = Program.Find("map1").transform, map2 = Program.Find("map2").transform;
		Assert.Equal(94.8f, map2.position.x, 3);
		run.Do("frames 590");
		Assert.Equal(-7.9f, map1.position.x, 3);
		// Half a second after Danbo enters map2, map1 is laid again past its end.
		run.Do("frames 60");
		Assert.Equal(205.4f, map1.position.x, 3);
	}

	[Fact]
	public void TimeoutTakesTheNextNormalLetterButEndsOnAnUrgentOne()
	{
		Run run = new Run("game", Level(3, 2, 0, 2));
		run.Do("frames 1");
		// Three turns at 2 s each.
		Assert.Equal(6 - 1 / 60f, MapGuide.getTimeBlank(), 3);
		Assert.Equal(1, MapGuide.getLetterNum());
		// 360 frames are the full 6 s. The timeout takes the next normal letter, so the count of
		// waiting letters drops from 1 to 0 while the run goes on.
		run.Do("frames 360");
		string shown = run.Show();
		Assert.Contains("[normalFail]", shown);
		Assert.Contains("[timeout]", shown);
		Assert.Equal(GameStatus.RUN, MapGuide.gameStatus);
		Assert.Equal(0, MapGuide.getLetterNum());
		// With no letter left to take, the next timeout ends the run.
		run.Do("frames 360");
		Assert.Equal(GameStatus.OVER, MapGuide.gameStatus);

		// Only urgent letters left: the letter is urgent and its timeout ends the run.
		run = new Run("game", Level(1, 0, 2, 1));
		// In this level one turn at 1 s gives 60 frames before the urgent letter times out.
		run.Do("frames 1");
		Assert.Contains("[urgentLetter]", run.Show());
		run.Do("frames 60");
		Assert.Contains("[urgentFail]", run.Show());
		Assert.Equal(GameStatus.OVER, MapGuide.gameStatus);
		Assert.Equal(1, MapGuide.getLetterNum());
	}

	[Fact]
	public void StretchesFinishTheirRampsAndBridgesAndTurnOnce()
	{
		new Run("game", Level(1, 1, 0, 30)).Do("frames 1");
		// Stretch generation is random, so the rules are checked on 20 separately built groups.
		for (int k = 0; k < 20; k++) {
			TileGroup g = new TileGroup("test" + k, Vector3.zero, MapCreate.tilelen);
			g.createPlatform(Vector3.zero, Vector3.right);
			foreach (Tile[] arm in new[] { g.back, g.left, g.right, g.front }) {
				string pieces = "";
				// Each road piece adds its RecordIndex digit in order along the arm. For example,
				// "0782344560" fits the pattern below, but a lone "1", or a 7 without its 8, does
				// not.
				foreach (Tile t in arm) if (t.type == TileType.ROAD) pieces += t.RecordIndex;
				// A ramp is 7 then 8, a bridge 2, 3, some 4s, 5, 6; no terrain obstacle (1) while safe.
				Assert.Matches("^(0|78|234+56)*$", pieces);
				// Side arms, and the front arm after a crossroad, hold 5 to 10 pieces.
				if (arm != g.back && (arm != g.front || pieces.Length > 0)) Assert.InRange(pieces.Length, 5, 10);
			}
			// The turn piece is the first tile in the back arm that is not road. It must come
			// after 4 to 8 road tiles.
			int turn = System.Array.FindIndex(g.back, t => t.type != TileType.ROAD);
			Assert.InRange(turn, 4, 8);
			// The front arm starts with road exactly when the stretch ends in a crossroad, which
			// is where Danbo can go straight on.
			Assert.Equal(g.getRoadType() == TileType.CROSSROAD, g.front[0].type == TileType.ROAD);
			// Along +x the turn fires from one tile before the turn piece to 1.5 past it, once.
			float at = g.back[turn].transform.position.x;
			// 8 units before the turn piece is still outside the turn window.
			Assert.False(g.isTurnPoint('x', new Vector3(at - 8, 0, 0), -Vector3.right));
			Assert.True(g.isTurnPoint('x', new Vector3(at + 1.4f, 0, 0), -Vector3.right));
			// The turn piece itself lies inside the window, but the turn has already fired at 1.4
			// past it, so it does not fire a second time.
			Assert.False(g.isTurnPoint('x', new Vector3(at, 0, 0), -Vector3.right));
		}
	}

	[Fact]
	public void PiecesCarryItemsByTheLevelChancesAndNoObstaclesWhileSafe()
	{
		// Level 1's chances, with the two counts kept under level 0 (whose coin chance is not used).
		new Run("game", Level(1, 1, 0, 30, "Barri0propNum=i:3\nBarri1propChance2=f:1\nBarri0obstacleNum=i:2\nBarri1obstacleChance1=f:1\nBarri0coinChance=f:1", 1)).Do("frames 1");
		// Pieces near Danbo are shown with their items: eight postpones each.
		int shown = 0;
		// Only road pieces are counted. The test needs at least one of them to be shown near
		// Danbo.
		foreach (Transform piece in Program.Find("map1").transform)
			if (piece.name.StartsWith("road")) {
				shown++;
				Assert.Equal(8, piece.childCount);
				foreach (Transform item in piece) Assert.Equal("postpone(Clone)", item.name);
			}
		Assert.True(shown > 0);
		// Zeroing every prop chance leaves obstacles as the only items laid on the groups built
		// below.
		MapCreate.propChance = new float[3];
		// The same group is built first while safe and then while unsafe, so the two results can
		// be compared.
		for (int safe = 1; safe >= 0; safe--) {
			MapCreate.isSafe = safe == 1;
			TileGroup g = new TileGroup("test" + safe, Vector3.zero, MapCreate.tilelen);
			g.createPlatform(Vector3.zero, Vector3.right);
			foreach (Tile t in g.back)
				if (t.type == TileType.ROAD) {
					// While safe, pieces carry nothing. When unsafe, each road piece carries 8
					// obstacles, except a terrain obstacle piece (RecordIndex 1), which carries
					// none.
					Assert.Equal(safe == 1 || t.RecordIndex == 1 ? 0 : 8, t.propNum);
					for (int i = 0; i < t.propNum; i++) {
						Assert.Equal(ITEMTYPE.OBSTACLE, t.propANDobs[i].type);
						// obstacleChance1 is 1, so every obstacle placed is of kind 1.
						Assert.Equal(1, t.propANDobs[i].recordIndex);
					}
				}
		}
	}

	/// <summary>
	/// Shared by all tests, so each copy gets a new name, and a "trigger" command reaches that copy
	/// rather than an older object of the same name.
	/// </summary>
	static int picked;

	// Puts a copy of an item prefab where Danbo is and lets them touch.
	static GameObject Pick(Run run, GameObject prefab)
	{
		// The copy is placed at Danbo's position, so the trigger below is the only thing that
		// joins them.
		GameObject item = (GameObject)Object.Instantiate(prefab, Danbo.position, Quaternion.identity);
		item.name = "item" + picked++;
		run.Do("trigger Danbo " + item.name, "frames 1");
		return item;
	}

	[Fact]
	public void CoinIsCountedAndWaterEndsTheRunWithASplash()
	{
		Run run = new Run("game", Level(1, 1, 0, 30, "Barri0coinChance=f:1"));
		// With coinChance at 1, a coin copy is already on the road after the first frame.
		run.Do("frames 1", "trigger Danbo coin(Clone)");
		Assert.Equal(1, PlayerStatus.inventory[(int)ITEMTYPE.COIN]);
		run.Do("trigger Danbo water", "frames 1");
		Assert.Contains("active True", run.Do("where Splash(Clone)"));
		Assert.Equal(GameStatus.OVER, MapGuide.gameStatus);
		// After 100 frames the run has moved to the Score scene, which still shows the one coin
		// taken.
		run.Do("frames 100");
		Assert.Contains("scene: Score", run.Show());
		Assert.Equal(1, Score.coinNum);
	}

	[Fact]
	public void ItemsTakeEffectAndMedicineGuardsAgainstHarm()
	{
		Run run = new Run("game", Level(1, 2, 0, 30));
		run.Do("frames 1");
		FingerEvent danbo = Danbo.GetComponent<FingerEvent>();
		float time = MapGuide.getTimeBlank();
		Pick(run, MapCreate.prop[2]);
		// prop[2] adds 5 s. The frame that Pick runs takes 1/60 s off that.
		Assert.Equal(time + 5 - 1 / 60f, MapGuide.getTimeBlank(), 3);
		Pick(run, MapCreate.prop[1]);
		Pick(run, MapCreate.obstacle[0]);
		Pick(run, MapCreate.obstacle[1]);
		// prop[1] is picked before the two obstacles and sets isGod. So the mushroom does not
		// poison Danbo and the fountain does not cost the letter, but the mushroom is still
		// counted in the inventory.
		Assert.True(danbo.isGod);
		Assert.False(danbo.isPoisong);
		Assert.Equal(1, MapGuide.getLetterNum());
		Assert.Equal(1, PlayerStatus.inventory[(int)ITEMTYPE.MUSHROOM]);
		// 300 frames (5 s) end the guard. After that, the same obstacles poison Danbo and destroy
		// the letter.
		run.Do("frames 300");
		Assert.False(danbo.isGod);
		Pick(run, MapCreate.obstacle[0]);
		Assert.True(danbo.isPoisong);
		// A fountain destroys the letter and the next one comes.
		Pick(run, MapCreate.obstacle[1]);
		Assert.Equal(0, MapGuide.getLetterNum());
		Assert.Contains("[letterDestroy]", run.Show());
		run.Do("frames 300");
		Assert.False(danbo.isPoisong);
	}

	[Fact]
	public void CopterFliesDanboThroughTheGuidedTurnUntilItRunsOut()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		run.Do("frames 200");
		Pick(run, MapCreate.prop[0]);
		// The copter lifts Danbo to a height of 3.
		Assert.Equal(3, Danbo.position.y, 3);
		run.Do("frames 180");
		// While Danbo is flying, the guided turn is taken without a key press.
		Assert.Equal(MapGuide.getDirection(0) == DIRECTION.LEFT ? 0 : 180, Danbo.eulerAngles.y);
		Assert.True(MapGuide.getAchieve());
		Assert.Equal(3, Danbo.position.y, 3);
		// A second copter in flight does not make it longer.
		Pick(run, MapCreate.prop[0]);
		// A second copter picked in flight does not extend it. Within 160 more frames the flight
		// is over and Danbo is back on the road.
		run.Do("frames 160");
		Assert.False(FingerEvent.isFly);
		Assert.Equal(0, Danbo.position.y);
	}

	[Fact]
	public void ItemGoesOnceAndOnlyToTheLivingDanbo()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		run.Do("frames 1");
		GameObject mushroom = Pick(run, MapCreate.obstacle[0]);
		// Touching the same mushroom again does not add it a second time.
		run.Do("trigger Danbo " + mushroom.name, "frames 1");
		Assert.Equal(1, PlayerStatus.inventory[(int)ITEMTYPE.MUSHROOM]);
		// Harm stays on the road; a mushroom plays its animation.
		Assert.Equal("mushroom", mushroom.GetComponent<Animation>().current);
		GameObject coin = (GameObject)Object.Instantiate(MapCreate.coin);
		// A coin that touches anything other than Danbo is not collected.
		run.Do("trigger water coin(Clone)", "frames 1");
		Assert.Equal(0, PlayerStatus.inventory[(int)ITEMTYPE.COIN]);
		Danbo.GetComponent<FingerEvent>().isLife = false;
		run.Do("trigger Danbo coin(Clone)", "frames 1");
		Assert.Equal(0, PlayerStatus.inventory[(int)ITEMTYPE.COIN]);
		// The coin still exists, because Object's bool conversion is false only for a null or
		// destroyed object. A dead Danbo leaves the coin where it is.
		Assert.True(coin);
		Danbo.GetComponent<FingerEvent>().isLife = true;
		Pick(run, MapCreate.coin);
		Assert.Equal(1, PlayerStatus.inventory[(int)ITEMTYPE.COIN]);
	}

	[Fact]
	public void DieTriggerStopsDanboWithoutASplash()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		run.Do("frames 30", "trigger Danbo dieTrigger", "frames 1");
		Vector3 at = Danbo.position;
		run.Do("frames 30");
		// Danbo has not moved in the 30 frames since the die trigger.
		Assert.Equal(at, Danbo.position);
		Assert.False(Danbo.GetComponent<FingerEvent>().isLife);
		Assert.Equal(GameStatus.OVER, MapGuide.gameStatus);
		Assert.Contains("not found", run.Do("where Splash(Clone)"));
	}

	[Fact]
	public void SavedSkinIsShownAnimatedAndDeathSwapsTheMusic()
	{
		Run run = new Run("game", Level(1, 1, 0, 30, "Skin ID=i:3"));
		run.Do("frames 1");
		// Only the saved skin is shown under Danbo. Skin ID 3 is Flash.
		foreach (string skin in Scenes.Skins)
			Assert.Contains(skin == "Flash" ? "active True" : "not found", run.Do("where Danbo/" + skin));
		Animation look = Program.Find("Flash").GetComponent<Animation>();
		// Falling onto the road, then running.
		Assert.Equal("jump", look.current);
		run.Do("frames 60");
		Assert.Equal("run2", look.current);
		// In the air after a jump, the jump clip plays.
		run.Do("key Space", "frames 5");
		Assert.False(Program.Find("Danbo").GetComponent<FingerEvent>().isGround);
		Assert.Equal("jump", look.current);
		run.Do("frames 60");
		Pick(run, MapCreate.prop[0]);
		Assert.Equal("fly", look.current);
		AudioSource music = Program.Find("Music").GetComponent<AudioSource>();
		// The loop is set here so that the check below shows that the death music turns it off.
		music.loop = true; // the level music loops
		run.Do("trigger Danbo water", "frames 1");
		Assert.Equal("slip", look.current);
		Assert.Equal("failSound", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.False(music.loop);
	}

	[Fact]
	public void FirstRunSavesTheCurrentSkinAndLaterRunsReadTheSave()
	{
		// These statics are set before the first run. Because no save exists, these values are
		// what gets written.
		SaveManager.currentSkinID = 4;
		SaveManager.FlashUnlocked = 1;
		Run run = new Run("game", Level(1, 1, 0, 30));
		run.Do("frames 1");
		string prefs = run.Do("prefs");
		Assert.Contains("Skin ID = 4", prefs);
		Assert.Contains("Flash Unlocked = 1", prefs);
		Assert.Contains("active True", run.Do("where Ninja"));
		// With a save every key is read, and one missing from it reads as 0.
		run = new Run("game", Level(1, 1, 0, 30, "Skin ID=i:10"));
		run.Do("frames 1");
		Assert.Equal(0, SaveManager.FlashUnlocked);
		Assert.Contains("active True", run.Do("where SantaClaus"));
		Assert.Contains("not found", run.Do("where Ninja"));
		// Resets the shared static so that later tests start from skin 0.
		SaveManager.currentSkinID = 0;
	}

	[Fact]
	public void PoisonLoopsItsSoundAndTheClockWarnsOnceUnderTenSeconds()
	{
		Run run = new Run("game", Level(1, 1, 0, 12));
		run.Do("frames 1");
		AudioSource own = Danbo.GetComponent<AudioSource>();
		AudioSource warning = Program.Find("GameUI").GetComponent<AudioSource>();
		// At frame 1, almost 12 s are left, which is above the ten-second mark.
		Assert.False(warning.isPlaying);
		Pick(run, MapCreate.obstacle[0]);
		Assert.Equal("positing", own.clip.name);
		Assert.True(own.loop && own.isPlaying);
		// 300 frames (5 s) end the poison and its sound. The clock crossed below ten seconds on
		// the way, so the warning is playing.
		run.Do("frames 300");
		Assert.False(own.isPlaying);
		Assert.True(warning.isPlaying);
		warning.Stop();
		// The 5 s added here take the clock from about 7 s back to about 12 s. 180 frames later it
		// is under ten again (isNoTime), but the warning is not played a second time.
		Pick(run, MapCreate.prop[2]);
		run.Do("frames 180");
		Assert.True(MapGuide.isNoTime());
		Assert.False(warning.isPlaying);
	}

	[Fact]
	public void HudShowsLettersLeftLetterKindAndTimeoutNotices()
	{
		Run run = new Run("game", Level(1, 2, 0, 1));
		run.Do("frames 1");
		string shown = run.Show();
		// The letters-left label at the start of this two-letter level shows "2".
		Assert.Contains("label (60.5, 4, 14.4, 38) \"2\"", shown);
		Assert.Contains("[nomalLetter]", shown);
		// Under a second left: the board alone.
		Assert.Contains("texture (420, 0, 24, 72) [board]", shown);
		Assert.DoesNotContain("[num", shown);
		// 60 frames use up the single second. The next normal letter is then taken, and both
		// notices appear.
		run.Do("frames 60");
		shown = run.Show();
		Assert.Contains("label (60.5, 4, 14.4, 38) \"1\"", shown);
		Assert.Contains("texture (4.8, 48, 62.4, 48) [normalFail]", shown);
		Assert.Contains("texture (-185.6, 320, 192, 38.4) [timeout]", shown);
	}

	[Fact]
	public void ClockDrawsSecondsRightToLeftOnABoardSizedToThem()
	{
		Run run = new Run("game", Level(1, 1, 0, 125));
		run.Do("frames 1");
		string shown = run.Show();
		// The board is 24 wide per digit plus 24, and its right edge is at 444. For the three
		// digits of 124 s it is 96 wide and starts at 348; with no digits, it is 24 wide at 420.
		Assert.Contains("texture (348, 0, 96, 72) [board]", shown);
		// The seconds left, 124, are drawn from the right end, one digit every 24 units to the
		// left.
		Assert.Contains("texture (408, 28, 24, 43.2) [num4]", shown);
		Assert.Contains("texture (384, 28, 24, 43.2) [num2]", shown);
		Assert.Contains("texture (360, 28, 24, 43.2) [num1]", shown);
	}

	[Fact]
	public void NoticeSlidesInHoldsAndLeavesAndFailSignSinksAway()
	{
		Run run = new Run("game", Level(1, 1, 0, 30));
		run.Do("frames 1");
		// Setting these statics shows the achieve notice and the urgent-fail sign without playing
		// a level.
		MessageUI.playIndex = 2;
		GameUI.FailLetterType = true;
		GameUI.isFail = true;
		run.Do("frames 1");
		Assert.Contains("texture (-185.6, 320, 192, 38.4) [letterAchieve]", run.Show());
		Assert.Contains("texture (4.8, 48, 62.4, 48) [urgentFail]", run.Show());
		run.Do("frames 52");
		// After 52 frames the notice has slid from -185.6 to 147.2, and the fail sign has shrunk
		// and moved down to 256.
		Assert.Contains("texture (147.2, 320, 192, 38.4) [letterAchieve]", run.Show());
		Assert.Contains("texture (4.8, 256, 16.4, 12.6) [urgentFail]", run.Show());
		run.Do("frames 100");
		// The fail sign is gone once its bottom passed mid-screen; the notice holds 4 s.
		Assert.DoesNotContain("[urgentFail]", run.Show());
		Assert.False(GameUI.isFail);
		run.Do("frames 100");
		// The notice still holds at 147.2 here and is gone 100 frames later.
		Assert.Contains("texture (147.2, 320, 192, 38.4) [letterAchieve]", run.Show());
		run.Do("frames 100");
		Assert.DoesNotContain("[letterAchieve]", run.Show());
	}

	[Fact]
	public void MenuButtonLatchesOnItsFirstPress()
	{
		Run run = new Run("GUI");
		// Hides the scene's own menu so that the only buttons drawn are those of the test's menu.
		Program.Find("Menu").SetActive(false);
		menu m = Scenes.Make("Other menu", null, typeof(menu)).GetComponent<menu>();
		m.tPlay = new Texture2D(64, 64) { name = "play" };
		run.Do("frames 1");
		Assert.Contains("button (160, 400, 120, 80) [play]", run.Show());
		run.Do("click 170 420", "frames 1");
		string pressed = "button (190, 430, 96, 133) [play]";
		Assert.Equal(2, Regex.Matches(run.Show(), Regex.Escape(pressed)).Count);
		// A second click leaves the same pressed button in the output, so the press is latched
		// after the first click.
		run.Do("click 200 440", "frames 1");
		Assert.Equal(2, Regex.Matches(run.Show(), Regex.Escape(pressed)).Count);
		// Escape quits, and the quit shows as the "quit" line in the printed output.
		run.Do("key Escape");
		Assert.Contains("quit", run.Printed);
	}

	[Fact]
	public void CameraHelpersFitTheScreenAndApplyTheRamp()
	{
		new Run("GUI");
		GameObject cam = Scenes.Make("Viewport", null, typeof(Camera), typeof(UIViewport), typeof(ColorCorrectionEffect), typeof(UIRoot), typeof(UIRootExtend));
		UIViewport view = cam.GetComponent<UIViewport>();
		view.sourceCamera = cam.GetComponent<Camera>();
		view.fullSize = 10;
		(view.topLeft = Scenes.Make("TL", null).transform).position = new Vector3(Screen.width * 0.1f, Screen.height * 0.8f, 0);
		(view.bottomRight = Scenes.Make("BR", null).transform).position = new Vector3(Screen.width * 0.6f, Screen.height * 0.2f, 0);
		Texture2D ramp = new Texture2D(256, 1);
		cam.GetComponent<ColorCorrectionEffect>().textureRamp = ramp;
		Program.Frames(1);
		// The corners sit at 0.1 and 0.6 of the width and at 0.8 and 0.2 of the height. That gives
		// x 0.1, y 0.2, width 0.5 and height 0.6.
		Assert.Equal("(0.1, 0.2, 0.5, 0.6)", cam.GetComponent<Camera>().rect.ToString());
		// The orthographic size is fullSize 10 times the height fraction 0.6.
		Assert.Equal(6, cam.GetComponent<Camera>().orthographicSize, 3);
		Assert.Same(ramp, Graphics.LastBlitMaterial.GetTexture("_RampTex"));
		// 480x800 is taller than 640:960, so the width stays 640 units.
		Assert.Equal(1067, cam.GetComponent<UIRoot>().manualHeight);
		// A manual height set on the extension is copied to UIRoot on the next frame, replacing
		// the fitted 1067 (640 times 800/480).
		cam.GetComponent<UIRootExtend>().ManualHeight = 1300;
		Program.Frames(1);
		Assert.Equal(1300, cam.GetComponent<UIRoot>().manualHeight);
	}

	[Fact]
	public void TerrainDriftsAndMouseLookTurnsWithPitchClamped()
	{
		new Run("GUI");
		Transform ground = Scenes.Make("Ground", null, typeof(terrain)).transform;
		GameObject eye = Scenes.Make("Eye", null, typeof(Rigidbody), typeof(MouseLook));
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Mouse Y", 1);
		// Over six frames the yaw grows by 15 each frame, reaching 90. The pitch reaches its
		// 60-degree limit upward, which shows as 300 in localEulerAngles.
		Program.Frames(6);
		// The terrain moves 1/60 along z each frame, so after six frames it has moved 0.1.
		Assert.Equal(1 / 10f, ground.position.z, 3);
		Assert.True(eye.GetComponent<Rigidbody>().freezeRotation);
		// Yaw adds 15 a frame; pitch stops at 60 up.
		Assert.Equal(new Vector3(300, 90, 0), eye.transform.localEulerAngles);
	}

	[Fact]
	public void InventoryEquipsKnownItemsAndPicksRandomOnes()
	{
		Run run = new Run("GUI");
		InvDatabase db = Scenes.Make("Items", null, typeof(InvDatabase)).GetComponent<InvDatabase>();
		db.items.Add(new InvBaseItem { id = 5, minItemLevel = 2, maxItemLevel = 4 });
		GameObject hero = Scenes.Make("Hero", null);
		// Item 5 is in the database and item 9 is not, so only 5 is equipped and 9 gives a
		// warning.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 5, 9 };
		run.Do("frames 1");
		InvEquipment eq = hero.GetComponent<InvEquipment>();
		Assert.Single(eq.equippedItems);
		Assert.Equal(5, eq.equippedItems[0].id);
		Assert.InRange(eq.equippedItems[0].itemLevel, 2, 4);
		Assert.Contains("warning: Can't resolve the item ID of 9", run.Printed);
		// EquipItems removes itself once it has run.
		Assert.Null(hero.GetComponent<EquipItems>());
		GameObject button = Scenes.Make("Random", null, typeof(EquipRandomItem));
		// With no equipment set, the click equips nothing.
		button.SendMessage("OnClick");
		Assert.Single(eq.equippedItems);
		button.GetComponent<EquipRandomItem>().equipment = eq;
		button.SendMessage("OnClick");
		// The database holds only one item, so the random pick has to be that item.
		Assert.Same(db.items[0], eq.equippedItems[1].baseItem);
	}
}
