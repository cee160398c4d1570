/*
 * Runs the whole game end to end. play resets the saved settings and the shared score statics,
 * feeds a script of commands through standard input, runs Program.Main with a fixed seed and
 * screen size, and returns everything the game printed. The helpers then cut that text into one
 * block per dump, pick object lines by path, read their x positions, or check that markers come in
 * order. All tests share the prefs file, the statics and the redirected Console, which is why
 * parallel test runs are turned off for the assembly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as a player would and types its commands (";" between them).
public class GameTests {
	/// <summary>
	/// Runs before any test, so the stub PlayerPrefs, which reads PLAYERPREFS whenever it needs its
	/// path, keeps the tests' settings in a temp file and not in PlayerPrefs.txt in the working
	/// directory.
	/// </summary>
	static GameTests() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "grill-test-prefs.txt"));
	}

	/// <summary>
	/// Taps start and lets a tenth of a second pass so the game scene is in place before the
	/// commands that follow.
	/// </summary>
	const string toGame = "tap buttonStart; wait 0.1; ";
	// The first food on the grill goes to its top left corner; a bottle comes onto it from the left,
	// touching no other food, and goes back there.
	const string foodToCorner = "drag fence/food -3,2.2; ";
	/// <summary>
	/// Each point after the name is a stop of the drag: the bottle liao1, liao2 or liao3 runs along
	/// the bottom, up the left edge and across to the corner where foodToCorner put the food.
	/// </summary>
	static string bottleOnCorner(int n) {
		return "drag liao" + n + " 4.1,-3.6 -4.8,-3.6 -4.8,2.2 -3,2.2; ";
	}
	static string bottleAway(int n) {
		return "drag liao" + n + " -4.8,2.2; ";
	}
	/// <summary>
	/// 2.6,2 is where the done plate stands in the later asserts, so this drag serves the grill's
	/// food.
	/// </summary>
	static string serve = "drag fence/food 2.6,2; ";

	/// <summary>
	/// Each prefs entry is key=value, split on spaces, and an entry without '=' throws. An empty
	/// prefs leaves bb_guide unset, which is how the tutorial test starts a first game.
	/// </summary>
	static string play(string commands, string prefs = "bb_guide=1", string size = "1024x768") {
		PlayerPrefs.DeleteAll();
		foreach (string pref in prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			PlayerPrefs.SetString(pref.Split('=')[0], pref.Split('=')[1]);
		}
		// These statics outlive a run of Program.Main in the same process, and tests read them
		// after play returns, so each run sets them again first.
		StaticValues.currentScore = 0;
		StaticValues.currentMaxOrder = 20;
		StaticValues.resultDic.Clear();
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(output);
		// Each ';' becomes a newline, so every command reaches the game as its own input line,
		// some with a leading space.
		Console.SetIn(new StringReader(commands.Replace(";", "\n")));
		try {
			Program.Main(new[] { "--seed", "3", "--size", size });
		} finally {
			// Restores the real output even when Main throws, so the failure and later output
			// still reach the console.
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// The output of each dump, in order.
	static string[] dumps(string output) {
		// The text before the first dump is dropped, and each block runs up to the next dump's
		// marker, so the last block also holds all later output. For example, "x audio (0.00,
		// 0.00, 0.00) p audio (0.00, 0.00, 0.00) q" gives " p " and " q".
		return output.Split("audio (0.00, 0.00, 0.00)").Skip(1).ToArray();
	}
	static string[] lines(string dump, string pathEnd) {
		// Prefixing "/" makes pathEnd match whole trailing path parts followed by a position.
		// "fence/food" matches "game/fence/food (1.00, 2.00, 0.00)", but not
		// "game/fence/food/smoke (" or "game/xfence/food (".
		return dump.Split('\n').Where(l => ("/" + l).Contains("/" + pathEnd + " (")).ToArray();
	}
	static float x(string line) {
		// Reads the text between the first '(' and the first ','. For example, "game/fence/food
		// (-2.00, 1.60, 0.00)" gives -2.
		return float.Parse(line.Split('(')[1].Split(',')[0], CultureInfo.InvariantCulture);
	}
	static void inOrder(string output, params string[] parts) {
		// Each search starts where the previous part was found, so the parts must appear in the
		// given order. For output "ab", the parts "a","b" pass and "b","a" fail. The same part
		// given twice can match the same place.
		int at = 0;
		foreach (string part in parts) {
			at = output.IndexOf(part, at);
			Assert.True(at >= 0, part + " missing or out of order in:\n" + output);
		}
	}

	[Fact]
	public void HomeOpensWithMusicGreetingAndAdAndReadsCommands() {
		string output = play("dump; tap nowhere; dump");
		// The home-screen y checked next traces as follows: at 1024x768 the camera's 10.24 units
		// across make the view 7.68 high, so with the camera at y 0, 120 pixels up gives (120/768
		// − 0.5) × 7.68 = −2.64.
		inOrder(output, "scene: home", "sound: play bg", "sound: play effect1", "ad: table screen HOME");
		// The start button sits at the screen's lower centre, 120 pixels up.
		Assert.Contains("home/PanelHome/buttonStart (0.00, -2.64, -0.30) sprite=bb_home_start", output);
		// An unknown name only prints an error and the script goes on, so the second dump still
		// runs.
		Assert.Contains("error: no object nowhere", output);
		Assert.Equal(2, dumps(output).Length);
	}

	[Fact]
	public void StartLoadsTheGameAndBackQuits() {
		inOrder(play("tap buttonStart; wait 0.1; dump"), "sound: play button", "scene: game", "game/stove/pan1");
		foreach (string key in new[] { "A", "Escape" }) {
			string output = play("key " + key + "; dump");
			// Both A and Escape at home end the run with the exit ad and then quit as the last
			// output. Carriage returns are removed so the check holds for either newline style.
			Assert.EndsWith("ad: exit\nquit\n", output.Replace("\r", ""));
		}
	}

	[Fact]
	public void StovePlatesAreFilledWithSomeFoodsRemoved() {
		string dump = dumps(play(toGame + "dump"))[0];
		int[] counts = { lines(dump, "pan1/box/food").Length, lines(dump, "pan2/box/food").Length, lines(dump, "pan3/box/food").Length };
		// The total below 12 checks that some foods were taken off the plates as a whole.
		Assert.InRange(counts[0], 2, 3);
		Assert.InRange(counts[1], 3, 5);
		Assert.InRange(counts[2], 3, 4);
		Assert.True(counts.Sum() < 12);
	}

	[Fact]
	public void PlateSwipedToGrillSpreadsFoodAndRefillsAndSlidesBackElsewhere() {
		string output = play(toGame + "dump; drag pan2 fence; drag pan1 -3.8,0 -3.8,-1; wait 1; dump");
		string[] d = dumps(output);
		// The box lands on the grill's centre at 1.3 times its size; each food but the middle one
		// then moves 0.2 to 0.4 further out.
		float[] before = lines(d[0], "pan2/box/food").Select(x).OrderBy(v => v).ToArray();
		float[] after = lines(d[1], "fence/food").Select(x).OrderBy(v => v).ToArray();
		Assert.Equal(before.Length, after.Length);
		for (int i = 0; i < before.Length; i++) {
			// The expected place scales the food's old x about −1.2 by 1.3, and then each food
			// must move a further 0.19 to 0.41, while a food at −1.2 must stay within 0.01. For
			// example, an old x of −0.6 gives −1.2 + 1.3 × 0.6 = −0.42 before the spread.
			float moved = Math.Abs(after[i] - (-1.2f + 1.3f * (before[i] + 1.2f)));
			Assert.InRange(moved, Math.Abs(before[i] + 1.2f) < 0.01f ? 0 : 0.19f, Math.Abs(before[i] + 1.2f) < 0.01f ? 0.01f : 0.41f);
		}
		// pan2 gets 3 to 5 new foods after its box went to the grill.
		Assert.InRange(lines(d[1], "pan2/box/food").Length, 3, 5);
		// pan1 was dragged only down to −3.8,−1, short of the grill, and its box is back at its
		// stove place.
		Assert.Contains("game/stove/pan1/box (-3.80, -2.60, 0.00)", d[1]);
		Assert.Contains("sound: play item2", output);
	}

	[Fact]
	public void FoodCooksEachSideFlipsMovesAndSlidesBackOntoTheGrill() {
		string[] d = dumps(play(toGame + "drag pan2 fence; wait 9; dump; tap fence/food; dump; drag fence/food -2,1.6; dump; drag fence/food 1.3,1.2; wait 1; dump; wait 40; dump"));
		// The dumps in order: after 9 seconds every grill food shows _a_t1 and there is no smoke;
		// a tap flips one to its _b side; a drag places it at −2,1.6; a drag to 1.3,1.2 ends with
		// it slid back to an x of at most 1.14; 40 seconds later an _a_t6 side shows with smoke.
		Assert.All(lines(d[0], "fence/food"), l => Assert.EndsWith("sprite=bb_food02_1_a_t1", l.TrimEnd()));
		Assert.DoesNotContain("smoke", d[0]);
		Assert.EndsWith("sprite=bb_food02_1_b", lines(d[1], "fence/food")[0].TrimEnd());
		Assert.Contains("fence/food (-2.00, 1.60", d[2]);
		Assert.InRange(x(lines(d[3], "fence/food")[0]), 0.5f, 1.4f - 0.26f);
		Assert.Contains("_a_t6", d[4]);
		Assert.Contains("fence/food/smoke", d[4]);
	}

	[Fact]
	public void ToppingGivesSixOnceAndNotOnAPlate() {
		string[] d = dumps(play(toGame + "drag pan2 fence; wait 1; " + foodToCorner + bottleOnCorner(2) + "dump; " + bottleAway(2) + "wait 1; drag liao2 -3,2.2; dump; " + bottleAway(2) + "drag liao1 3.4,-3.6 pan3/box/food 3.4,-3.6; wait 0.1; dump"));
		// The bottle over the corner food scores +6 once. A second pass over the same food and a
		// topping dragged over a plate's food show no score.
		Assert.Single(lines(d[0], "score"), l => l.Contains("text=+6"));
		Assert.Empty(lines(d[1], "score"));
		Assert.Empty(lines(d[2], "score"));
	}

	[Fact]
	public void ServedFoodIsScoredAndAFullPlateMakesWayForTheNext() {
		string output = play(toGame + "drag pan1 -3.8,0 fence; wait 32; " + foodToCorner + bottleOnCorner(1) + bottleAway(1) + serve + "dump; wait 1; drag pan2 fence; wait 1; " + serve + serve + serve + serve + "wait 1; dump");
		string[] d = dumps(output);
		// A perfect side (9), a raw side (0) and one topping (6).
		Assert.Contains("text=+15", d[0]);
		// After the fifth dish the full plate has moved to 4.8,−0.4 and the next plate stands at
		// 2.6,2.
		Assert.Contains("game/PanelRight/done (4.80, -0.40, -0.25)", d[1]);
		Assert.Contains("game/PanelRight/done (2.60, 2.00, -1.00)", d[1]);
		Assert.True(StaticValues.currentScore >= 15);
		// Five dishes in all: the first serve plus four more.
		Assert.Equal(5, StaticValues.resultDic.Values.Sum(v => v.Count));
	}

	[Fact]
	public void RoundEndLocksAndBringsTheResultAfterTheLeavingPlate() {
		string[] d = dumps(play(toGame + "drag pan1 -3.8,0 fence; wait 1; " + serve + "wait 57; dump; wait 1; dump; drag pan2 fence; wait 1; dump"));
		Assert.DoesNotContain("PanelResult", d[0]);
		// Just after the end: the plate is leaving, input is locked, the panel is not yet in.
		Assert.DoesNotContain("PanelResult (0.00, 0.00", d[1]);
		// The join covers only output from the first dump on, so the first swipe's sound is left
		// out, and the pan2 drag made after the end must play none.
		Assert.DoesNotContain("sound: play item2", string.Join("", d));
		// Once the plate has left to 5.8,2, the result panel stands at the origin.
		Assert.Contains("game/PanelRight/done (5.80, 2.00, -1.00)", d[2]);
		Assert.Contains("PanelResult (0.00, 0.00, -4.00)", d[2]);
	}

	[Fact]
	public void ResultGroupsDishesKeepsTheTopSixAndGoesHomeReset() {
		string dishes = "drag pan1 -3.8,0 fence; wait 1; " + serve + serve + serve + "drag pan3 1.4,0 fence; wait 1; " + serve + "drag pan2 fence; wait 1; " + serve;
		string output = play(toGame + dishes + "wait 58; dump; key Escape; wait 1; dump; key A; wait 0.1", "bb_guide=1 bb_top1=20 bb_top2=5");
		string[] d = dumps(output);
		// Takes each dish row's count text after "text=", and the sum below drops that text's
		// first character before parsing.
		string[] rows = lines(d[0], "dish/num").Select(l => l.Split("text=")[1].Trim()).ToArray();
		Assert.Equal(3, rows.Length);
		// The dish counts together must equal the number of times the score sound played.
		Assert.Equal(output.Split("sound: play score").Length - 1, rows.Sum(r => int.Parse(r.Substring(1))));
		int score = StaticValues.currentScore;
		Assert.EndsWith("text=20", lines(d[0], "plate1/num")[0].TrimEnd());
		Assert.EndsWith("text=" + Math.Max(score, 5), lines(d[0], "plate2/num")[0].TrimEnd());
		// The score goes into the saved top list: with 20 and 5 saved, a score of 12 gives 20, 12,
		// 5, 0. The expected list assumes the score is at most 20.
		Assert.Equal(new[] { 20, Math.Max(score, 5), Math.Min(score, 5), 0 }, Enumerable.Range(1, 4).Select(i => PlayerPrefs.GetInt("bb_top" + i)));
		inOrder(output, "sound: play next", "sound: play top", "sound: play effect4", "scene: home");
		Assert.DoesNotContain("PanelResult/tx", d[1]);
		// Going home clears the score and the result table for the next game.
		Assert.Equal(0, StaticValues.currentScore);
		Assert.Empty(StaticValues.resultDic);
	}

	[Fact]
	public void ResultNewBestShowsMarkerRetryStartsAgainAndTouchStopsScroll() {
		string dishes = "drag pan1 -3.8,0 fence; wait 1; " + serve + serve + serve + "drag pan3 1.4,0 fence; wait 1; " + serve + "drag pan2 fence; wait 1; " + serve;
		// 40 background taps, 0.2 seconds apart, keep the result screen touched for 8 seconds.
		string touching = string.Concat(Enumerable.Repeat("wait 0.2; tap background; ", 40));
		string[] d = dumps(play(toGame + dishes + "wait 50; " + touching + "dump"));
		// With touching, the scroll content is left at y 2.80; the untouched run below reaches
		// 3.20.
		Assert.Contains("PanelResult/scroll/content (-2.00, 2.80", d[0]);
		string output = play(toGame + dishes + "wait 55; key Escape; wait 1; dump; tap buttonRetry; wait 0.1; dump; drag pan2 fence; wait 1; " + serve);
		d = dumps(output);
		Assert.Contains("PanelResult/scroll/content (-2.00, 3.20", d[0]);
		// With no saved top scores the score counts as a new best, so the tx marker shows.
		Assert.Contains("PanelResult/tx", d[0]);
		inOrder(output, "sound: play newScore", "sound: play effect5", "sound: play button", "scene: game");
		Assert.Empty(lines(d[1], "PanelRight/done/food"));
		// The first game's listeners are gone: the new game's one dish is counted once.
		Assert.Single(StaticValues.resultDic.Values.SelectMany(v => v));
	}

	[Fact]
	public void FirstGameRunsTheTutorialOnce() {
		string guided = "drag pan1 -3.8,0 fence; wait 1; dump; wait 33; dump; tap fence/food; wait 12; dump; wait 15; dump; "
			+ "drag liao3 fence/food 4.8,-2.6; wait 25; dump; " + serve + "wait 0.5; dump; wait 61; dump";
		string[] d = dumps(play(toGame + guided, ""));
		// With bb_guide unset the tutorial runs. The done plate first waits at 4.8,2 with no hand
		// on the food; later a hand appears on the grill food, and the tap takes it away.
		Assert.Contains("game/PanelRight/done (4.80, 2.00, -1.00)", d[0]);
		Assert.DoesNotContain("food/hand", d[0]);
		Assert.Contains("game/fence/food/hand", d[1]);
		Assert.DoesNotContain("food/hand", d[2]);
		Assert.EndsWith("_t1", lines(d[2], "fence/food")[0].TrimEnd());
		// Cooking waits for the toppings.
		Assert.EndsWith("_t1", lines(d[3], "fence/food")[0].TrimEnd());
		// Once the topping is on, the hand shows again and the done plate has moved to its usual
		// 2.6,2.
		Assert.Contains("game/fence/food/hand", d[4]);
		Assert.Contains("game/PanelRight/done (2.60, 2.00, -1.00)", d[4]);
		Assert.Contains("game/PanelRight/done/food", d[5]);
		// The tutorial sets bb_guide to 1, and a later game with it set starts with the plate
		// already at 2.6,2.
		Assert.Equal(1, PlayerPrefs.GetInt("bb_guide"));
		Assert.Contains("PanelResult (0.00, 0.00", d[6]);
		Assert.Contains("game/PanelRight/done (2.60, 2.00, -1.00)", dumps(play(toGame + "dump", "bb_guide=1"))[0]);
	}

	[Fact]
	public void SoundFollowsSettingsAndScreensGetTheirLayouts() {
		string musicOff = play("", "bgSound=false");
		Assert.Contains("sound: play effect1", musicOff);
		Assert.DoesNotContain("sound: play bg", musicOff);
		Assert.DoesNotContain("sound:", play(toGame + "drag pan2 fence; wait 1; key Escape", "bb_guide=1 bgSound=false effectSound=false"));
		// Effect clips handed over while effects are off are the ones played once they are on.
		ItselfAudio audio = GameObject.FindGameObjectWithTag("audio").GetComponent<ItselfAudio>();
		AudioClip[] effects = audio.effects;
		// Hands over the same clips in reverse order. The home greeting, effect1 in a normal run,
		// then comes out as effect6.
		AudioManagerScript.getInstance().setEffectCommon(new AssetBundle { assets = effects.Reverse().ToArray() });
		string bundled = play("");
		// Puts the original array back so later runs hear the usual clips.
		audio.effects = effects;
		Assert.Contains("sound: play effect6", bundled);
		// The same scenes at 1280x720 and 768x1024. The printed world positions change with the
		// screen shape: for example, pan1 moves out to x −4.67 on the wide screen and stays at
		// −3.8 on the tall one.
		string wide = play("dump; " + toGame + "wait 61; dump", "bb_guide=1", "1280x720");
		Assert.Contains("home/PanelHome/buttonStart (0.00, -2.16", wide);
		Assert.Contains("game/stove/pan1 (-4.67, -2.60", wide);
		Assert.Contains("PanelResult (0.00, -0.96, -4.00)", wide);
		string tall = play(toGame + "wait 61; dump", "bb_guide=1", "768x1024");
		Assert.Contains("game/stove/pan1 (-3.80, -2.60", tall);
		Assert.Contains("PanelResult/stars (2.19, 2.40", tall);
	}
}
