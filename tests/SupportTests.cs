/*
 * Checks the support code around the race: scene loading with and without a loading screen, the
 * message queue, config files, best marks and rank, the UIUtil drawing helpers, Toucher input, the
 * UIPuller scroller and the OnOff blinker. SupportProbe is added to the main camera so that a
 * test's lambda runs inside Update or OnGUI, where these helpers are called. It also records each
 * delivered message with its frame. Drawing is checked through the lines of Run.Show, picked out
 * by Drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Runs a helper from a scene object's Update / OnGUI, as the program's behaviours do; records msgHit.</summary>
public class SupportProbe : MonoBehaviour
{
	public Action update, gui;
	public List<string> got = new List<string>();
	void Update() { if (update != null) update(); }
	void OnGUI() { if (gui != null) gui(); }
	/// <summary>
	/// The frame number lets a test see in which frame each message arrived.
	/// </summary>
	void msgHit(string s) { got.Add(s + "@" + Time.frameCount); }
}

public class SupportTests
{
	static ScnRace Race() { return GameObject.Find("Main Camera").GetComponent<ScnRace>(); }
	static SupportProbe Probe() { return GameObject.Find("Main Camera").AddComponent<SupportProbe>(); }
	/// <summary>
	/// Lines keep their drawing order, so a test can check what was drawn first or last.
	/// </summary>
	static List<string> Drawn(Run run, string what) { return run.Show().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains(what)).ToList(); }
	static Run RaceRun()
	{
		// Toucher keeps its state in statics, which would otherwise carry a touch over from an
		// earlier test.
		Toucher.m_lastFrame = -1;
		Toucher.m_touching = false;
		return new Run("scnRace");
	}

	// job 7
	[Fact]
	public void LoadingScreenLoadsTheTargetFillsItsBarAndGoes()
	{
		Run run = RaceRun();
		run.Do("frames 2");
		Race().LoadLevelByLoadingScreen("scnRace", 0.5f);
		run.Do("frames 40");
		// The loading scene takes over between frames 40 and 44, the same window in which
		// LoadLevel switches scenes in the next test.
		Assert.DoesNotContain("scnLoading", run.Printed);
		run.Do("frames 4");
		Assert.EndsWith("scene loaded: scnLoading\nscene loaded: scnRace\n", run.Printed.Replace("\r", ""));
		Assert.Equal(0.5f, ScnLoading.s_time);
		// The bar grows from 40.5 to 263.1 wide over 35 frames. Two frames later it is no longer
		// drawn, and ScnLoading is gone from the Loading object.
		Assert.Contains("texture (90, 500, 40.5, 37.5) [loadingBar]", Drawn(run, "[loadingBar]")[0]);
		run.Do("frames 35");
		Assert.Contains("texture (90, 500, 263.1, 37.5) [loadingBar]", Drawn(run, "[loadingBar]")[0]);
		run.Do("frames 2");
		Assert.Empty(Drawn(run, "[loadingBar]"));
		Assert.Null(GameObject.Find("Loading").GetComponent<ScnLoading>());
	}

	[Fact]
	public void LoadLevelWaitsPointSevenSeconds()
	{
		Run run = RaceRun();
		run.Do("frames 2");
		Race().LoadLevel("GUI");
		run.Do("frames 40");
		Assert.Equal("scnRace", Application.loadedLevelName);
		run.Do("frames 4");
		Assert.Equal("GUI", Application.loadedLevelName);
	}

	[Fact]
	public void MessageQueueSendsOneDueMessageAFrameInOrder()
	{
		Run run = RaceRun();
		run.Do("frames 2");
		SupportProbe probe = Probe();
		MsgQueue queue = Race().m_msgQueue;
		// "late" is due in 10, so it is not sent within three frames. The three due messages leave
		// one per frame in the order added, at frames 3, 4 and 5.
		queue.Add(new MsgElement(10, probe.gameObject, "msgHit", "late"));
		queue.Add(new MsgElement(0, probe.gameObject, "msgHit", "a"));
		queue.Add(new MsgElement(0, probe.gameObject, "msgHit", "b"));
		queue.Add(new MsgElement(0, probe.gameObject, "msgHit", "c"));
		run.Do("frames 3");
		Assert.Equal(new[] { "a@3", "b@4", "c@5" }, probe.got);
	}

	// job 8
	[Fact]
	public void RaceStartReadsItemSettingsAndStoredMarks()
	{
		// m_cfg is private and static, so it is cleared by reflection to make the scene start read
		// the config anew instead of reusing one from an earlier test.
		FieldInfo cfg = typeof(MD).GetField("m_cfg", BindingFlags.NonPublic | BindingFlags.Static);
		cfg.SetValue(null, null);
		GD.nBestMarks = GD.nBestCoin = 0;
		Run run = new Run("scnRace", "bestMarks=i:120\nbestCoin=i:7\n");
		run.Do("frames 1");
		Assert.Empty(((ConfigFile)cfg.GetValue(null)).GetKeys("Item"));
		Assert.Equal(120, GD.nBestMarks);
		Assert.Equal(7, GD.nBestCoin);
	}

	[Fact]
	public void ConfigFileReadsSectionsCommentsAndKeylessLines()
	{
		string old = Resources.Root, dir = Directory.CreateTempSubdirectory().FullName;
		// Trace: "# note" and "@ tag" are comments, and " k = v " is trimmed to k = v. "loose one"
		// has no key and is filed as "1", and the blank line is skipped. "loose two" under [B]
		// becomes "2". The second [A] adds to A, where "=eq" has an empty key, becomes "3" and
		// keeps its whole text. A ends with k, 1, k2 and 3.
		File.WriteAllText(Path.Combine(dir, "cfg.txt"), "# note\n@ tag\n[A]\n k = v \nloose one\n\n[B]\nx=1\nloose two\n[A]\nk2=w\n=eq\n");
		try {
			// Resources.Root points loading at the temp folder and is put back in finally, so
			// later tests load from the usual place.
			Resources.Root = dir;
			ConfigFile cf = ConfigFile.Create("cfg");
			Assert.Equal("v", cf.GetSetting("k", "A"));
			Assert.Equal("w", cf.GetSetting("k2", "A"));
			// one counter across sections; comment lines take no number
			Assert.Equal("loose one", cf.GetSetting("1", "A"));
			Assert.Equal("loose two", cf.GetSetting("2", "B"));
			Assert.Equal("=eq", cf.GetSetting("3", "A"));
			Assert.Equal(4, cf.GetKeys("A").Length);
			// A missing key or section gives "" from GetSetting, while GetKeys and GetValues
			// return null for a missing section. Values line up with keys by index.
			Assert.Equal("", cf.GetSetting("zz", "A"));
			Assert.Equal("", cf.GetSetting("k", "Z"));
			Assert.Null(cf.GetKeys("Z"));
			Assert.Null(cf.GetValues("Z"));
			Assert.Equal("1", cf.GetValues("B")[Array.IndexOf(cf.GetKeys("B"), "x")]);
			Assert.Null(ConfigFile.Create("missing"));
		}
		finally { Resources.Root = old; }
	}

	[Fact]
	public void NewMarkKeepsOnlyBestsAndSavesToPrefs()
	{
		new Run("scnRace");
		GD.nBestMarks = 100; GD.nBestCoin = 5; GD.nCurrMarks = 50; GD.nCoin = 3;
		// 50 marks and 3 coins are below the bests of 100 and 5, so nothing changes and nothing is
		// reported.
		GD.UpdateYourNewMark();
		Assert.Equal(100, GD.nBestMarks);
		Assert.Equal(5, GD.nBestCoin);
		Assert.Empty(ServiceLog.Asked);
		GD.nCurrMarks = 150; GD.nCoin = 9;
		// 150 and 9 beat both bests, so the score is reported and the new values are written to
		// the prefs file.
		GD.UpdateYourNewMark();
		Assert.Contains("report score 150", ServiceLog.Asked.Single());
		string saved = File.ReadAllText(PlayerPrefs.PrefsPath);
		Assert.Contains("yourMarks=i:150", saved);
		Assert.Contains("bestMarks=i:150", saved);
		Assert.Contains("bestCoin=i:9", saved);
	}

	[Fact]
	public void RankBandsAgainstBestMarks()
	{
		GD.nBestMarks = 100;
		// With a best of 100, at least 100 ranks 3, at least 70 ranks 2, at least 40 ranks 1, and
		// anything lower ranks 0.
		int[] ranks = new[] { 120, 100, 70, 69, 40, 39 }.Select(m => { GD.nCurrMarks = m; return GD.GetRank(); }).ToArray();
		Assert.Equal(new[] { 3, 3, 2, 1, 1, 0 }, ranks);
		GD.nBestMarks = 0; GD.nCurrMarks = 0;
		Assert.Equal(3, GD.GetRank());
	}

	// job 9
	[Fact]
	public void DrawNumberDrawsDigitsWithLeadingZeros()
	{
		Run run = RaceRun();
		// 7 with a count of 3 is drawn as 0, 0, 7, each 50 wide and side by side. Digit d uses the
		// Number texture cell at u = d * 0.1, which is 0.1 wide and 0.2 high.
		Probe().gui = () => UIUtil.DrawNumber(7, new Rect(10, 20, 50, 64), GUIAlign.None, GUIAlign.None, 0, 0, 3);
		run.Do("frames 2");
		Assert.Equal(new[] {
			"texture (10, 20, 50, 64) [Number] uv (0, 0.8, 0.1, 0.2)",
			"texture (60, 20, 50, 64) [Number] uv (0, 0.8, 0.1, 0.2)",
			"texture (110, 20, 50, 64) [Number] uv (0.7, 0.8, 0.1, 0.2)" }, Drawn(run, "[Number]"));
	}

	[Fact]
	public void DrawNumberKeepsLowDigitsSpacesByGapAndDrawsZero()
	{
		Run run = RaceRun();
		Probe().gui = () => {
			// 12345 with a count of 3 keeps its low digits 3, 4 and 5, spaced 50 + 5 = 55 apart.
			// The argument after the aligns picks the texture row: 0, 1 and 2 give v 0.8, 0.6 and
			// 0.4, so v = 0.8 - 0.2 * row.
			UIUtil.DrawNumber(12345, new Rect(0, 0, 50, 64), GUIAlign.None, GUIAlign.None, 1, 5, 3);
			UIUtil.DrawNumber(0, new Rect(0, 100, 50, 64), GUIAlign.None, GUIAlign.None, 2);
		};
		run.Do("frames 2");
		Assert.Equal(new[] {
			"texture (0, 0, 50, 64) [Number] uv (0.3, 0.6, 0.1, 0.2)",
			"texture (55, 0, 50, 64) [Number] uv (0.4, 0.6, 0.1, 0.2)",
			"texture (110, 0, 50, 64) [Number] uv (0.5, 0.6, 0.1, 0.2)",
			"texture (0, 100, 50, 64) [Number] uv (0, 0.4, 0.1, 0.2)" }, Drawn(run, "[Number]"));
	}

	[Fact]
	public void StrokeTextDrawsStrokeCopiesUnderTheText()
	{
		Run run = RaceRun();
		Rect rc = new Rect(100, 100, 80, 20);
		Probe().gui = () => {
			UIUtil.DrawStrokeText(rc, "Hi", null, 20, Color.white, Color.black, FontStyle.Normal, TextAnchor.MiddleCenter, GUIAlign.None, GUIAlign.None);
			UIUtil.DrawStrokeText(rc, "All", null, 20, Color.white, Color.black, FontStyle.Normal, TextAnchor.MiddleCenter, GUIAlign.None, GUIAlign.None, 3, false, StrokeDir.All);
		};
		run.Do("frames 2");
		// By default one stroke copy is drawn 2 right and 2 down, then the text on top.
		Assert.Equal(new[] { "label (102, 102, 80, 20) \"Hi\"", "label (100, 100, 80, 20) \"Hi\"" }, Drawn(run, "\"Hi\""));
		List<string> all = Drawn(run, "\"All\"");
		// StrokeDir.All with 3 draws eight copies 3 away in each direction, such as (97, 100) and
		// (100, 103), then the text last as the ninth label.
		Assert.Equal(9, all.Count);
		Assert.Contains("label (97, 100, 80, 20) \"All\"", all);
		Assert.Contains("label (100, 103, 80, 20) \"All\"", all);
		Assert.Equal("label (100, 100, 80, 20) \"All\"", all[8]);
	}

	[Fact]
	public void CommaStringsGroupThousandsAndCutDecimals()
	{
		Assert.Equal("1,234,567", UIUtil.convertCommaStr(1234567));
		Assert.Equal("123", UIUtil.convertCommaStr(123));
		Assert.Equal("0", UIUtil.convertCommaStr(0));
		// Decimals are cut, not rounded: 1234.56 gives 1,234.5, 2.0625 with 3 gives 2.062, and
		// 1234.9 with 0 gives 1,234. A whole float keeps ".0" by default, and false drops it.
		Assert.Equal("1,234.5", UIUtil.convertCommaStr(1234.56f));
		Assert.Equal("2.0", UIUtil.convertCommaStr(2f));
		Assert.Equal("2", UIUtil.convertCommaStr(2f, 1, false));
		Assert.Equal("2.062", UIUtil.convertCommaStr(2.0625f, 3, true));
		Assert.Equal("2.3", UIUtil.convertCommaStr(2.3f, 1, true));
		Assert.Equal("1,234", UIUtil.convertCommaStr(1234.9f, 0, true));
	}

	[Fact]
	public void StrokeButtonDrawsItsStyledLabelAndAnswersClicks()
	{
		Run run = RaceRun();
		StrokeStyle style = new StrokeStyle("Go", null, 20, FontStyle.Bold, Color.white, Color.black, Color.black, Color.white, 1, TextAnchor.MiddleCenter);
		Texture2D tex = new Texture2D(64, 64) { name = "btn" };
		bool clicked = false;
		Probe().gui = () => clicked |= UIUtil.StrokeButton(new Rect(100, 100, 80, 40), GUIAlign.None, GUIAlign.None, tex, tex, style);
		// A click at 50 50 misses the button at 100 100, so it returns false and logs nothing.
		run.Do("frames 1", "click 50 50");
		Assert.False(clicked);
		Assert.DoesNotContain("Draw down stroke", run.Printed);
		Assert.Contains("button (100, 100, 80, 40) \"\" [btn]", run.Show());
		List<string> labels = Drawn(run, "\"Go\"");
		// A stroke width of 1 in all directions gives eight copies 1 away, such as (99, 100), plus
		// the label itself.
		Assert.Equal(9, labels.Count);
		Assert.Contains("label (99, 100, 80, 40) \"Go\"", labels);
		run.Do("click 140 120");
		Assert.True(clicked);
		Assert.Contains("log: Draw down stroke", run.Printed);
	}

	[Fact]
	public void TextButtonTextFieldAndCheckBoxShowAndAnswer()
	{
		Run run = RaceRun();
		string text = "old";
		bool check = false;
		Probe().gui = () => {
			UIUtil.Button(new Rect(0, 0, 100, 40), GUIAlign.None, GUIAlign.None, "Play", new GUIStyle());
			text = UIUtil.DrawTextField(new Rect(0, 100, 100, 40), GUIAlign.None, GUIAlign.None, text, 10, new GUIStyle());
			check = UIUtil.DrawCheckBox(new Rect(0, 200, 100, 40), GUIAlign.None, GUIAlign.None, "Music", new GUIStyle(), check);
		};
		// Typing at 50 120 replaces the field's text with "Hello", and the click at 50 220 ticks
		// the box; both come back as return values.
		run.Do("type 50 120 Hello", "click 50 220");
		Assert.Contains("button (0, 0, 100, 40) \"Play\"", run.Show());
		Assert.Equal("Hello", text);
		Assert.True(check);
	}

	[Fact]
	public void NegativeNumbersPrintTheirDigits()
	{
		Run run = RaceRun();
		Probe().gui = () => UIUtil.PrintInteger(10, 10, -5, 1, 0);
		run.Do("frames 2");
		// -5 draws a single 53 by 85 digit texture at (10, 10), with no extra texture for the
		// sign.
		Assert.Contains("texture (10, 10, 53, 85) [isNumbers]", Drawn(run, "[isNumbers]").Single());
	}

	[Fact]
	public void BottomAnchorAndCenteredImageScaleByEachRate()
	{
		Run run = RaceRun();
		Texture2D tex = new Texture2D(200, 100) { name = "wide" };
		// Width 400 is scaled by 720 / 480 = 1.5 to 600 and centred at (720 - 600) / 2 = 60. The
		// top of 100 is scaled by 1280 / 800 = 1.6 to 160, and the height of 300 keeps the
		// texture's 2:1 shape.
		Probe().gui = () => UIUtil.DrawTexAs4GAtCenterH(40, 400, 100, tex, new Rect(0, 0, 200, 100));
		try {
			Screen.width = 720; Screen.height = 1280;
			run.Do("frames 1");
			// A 100-high rect at y 700, anchored to the bottom, ends at the screen's bottom edge,
			// 1280.
			Assert.Equal(1280, UIUtil.ApplyScaleAndAlign(new Rect(0, 700, 100, 100), GUIAlign.None, GUIAlign.Bottom).yMax, 3);
			Assert.Contains("texture (60, 160, 600, 300) [wide]", run.Show());
		}
		finally {
			Screen.width = 480; Screen.height = 800;
			// UpdateScreenSize recomputes the scale after the 480 by 800 size is restored, so
			// later tests draw at that size.
			UIUtil.UpdateScreenSize();
		}
	}

	[Fact]
	public void ToucherReportsTouchMoveAndRelease()
	{
		Run run = RaceRun();
		List<string> seen = new List<string>();
		Probe().update = () => seen.Add(Toucher.IsTouched() + " " + Toucher.IsUntouched() + " " + Toucher.GetPos() + " " + Toucher.GetDelta());
		// The swipe takes three frames: a press with zero delta, a move by (60, -50), and a
		// release that keeps the last delta. The click is a press and a release at one spot.
		run.Do("swipe 100 200 160 150", "click 30 40", "frames 1");
		Assert.Equal(new[] {
			"True False (100.0, 200.0) (0.0, 0.0)",
			"False False (160.0, 150.0) (60.0, -50.0)",
			"False True (160.0, 150.0) (60.0, -50.0)",
			"True False (30.0, 40.0) (0.0, 0.0)",
			"False True (30.0, 40.0) (0.0, 0.0)" }, seen);
	}

	[Fact]
	public void PullerDragsThenEasesToTheNearestItem()
	{
		Run run = RaceRun();
		UIPuller puller = new UIPuller();
		// The 300-wide rect shows 3 of 10 items, 100 each, so the largest left position is (10 -
		// 3) * 100 = 700.
		puller.Init(new Rect(0, 100, 300, 100), 3, 10, 1);
		Probe().update = puller.Update;
		// A 160-pixel drag leaves the left position at 160. On release it eases to the nearest
		// item edge, 200.
		run.Do("swipe 250 150 90 150");
		Assert.True(puller.IsMoving());
		run.Do("frames 5");
		// 6 of 30 steps from 160 to 200: Smooth(0.2) = 0.104
		Assert.Equal(164.16, puller.GetCamLeftPos(), 0.01);
		run.Do("frames 30");
		Assert.Equal(200, puller.GetCamLeftPos());
		Assert.False(puller.IsMoving());
	}

	[Fact]
	public void PullerClampsToItsRangeAndIgnoresTapsAndOutsidePresses()
	{
		Run run = RaceRun();
		UIPuller puller = new UIPuller();
		// A start of 9 lands on 700, the end of the range.
		puller.Init(new Rect(0, 100, 300, 100), 3, 10, 9);
		Assert.Equal(700, puller.GetCamLeftPos());
		Probe().update = puller.Update;
		// Dragging further cannot pass 700, and a swipe at y 50, above the rect, is ignored.
		run.Do("swipe 250 150 90 150", "frames 40");
		Assert.Equal(700, puller.GetCamLeftPos());
		run.Do("swipe 250 50 90 50");
		Assert.Equal(700, puller.GetCamLeftPos());
		// A 2-pixel drag shifts the position by 2 to 698 but starts no easing.
		run.Do("swipe 98 150 100 150");
		Assert.False(puller.IsMoving());
		Assert.Equal(698, puller.GetCamLeftPos(), 0.1);
	}

	[Fact]
	public void OnOffBlinksByImpulseAndStopsAfterItsDuration()
	{
		Run run = RaceRun();
		OnOff blink = new OnOff(), endless = new OnOff();
		List<bool> on = new List<bool>();
		int changes = 0;
		Probe().update = () => { blink.Update(); endless.Update(); on.Add(blink.IsOn()); if (on.Count < 60 && blink.IsStateChanged()) changes++; };
		// With 0.25 and 1, samples 15 frames apart alternate between on and off, and three changes
		// happen before the 60th sample. By 70 frames blink has stopped, while endless, started
		// with 0, still plays.
		blink.Play(0.25f, 1);
		endless.Play(0.25f, 0);
		run.Do("frames 70");
		Assert.Equal(new[] { true, false, true, false }, new[] { on[5], on[20], on[35], on[50] });
		Assert.Equal(3, changes);
		Assert.False(blink.IsPlaying());
		Assert.True(endless.IsPlaying());
	}
}
