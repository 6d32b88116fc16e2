// The rules the jobs rest on: save data, ranking, laps and mission branches, menu lists.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class RuleTests
{
	// "Key_a-b=v" and "k:a-b" stand for the keys or entries a..b
	static string Expand(string s) => Regex.Replace(s, @"(\S*?)(\d+)-(\d+)(\S*)", m => string.Join(" ", Enumerable.Range(int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value) - int.Parse(m.Groups[2].Value) + 1).Select(i => m.Groups[1].Value + i + m.Groups[4].Value)));

	[Theory]
	[InlineData("", "10 1 1 4 4", "")]
	[InlineData("File_CupBan_8=1 File_CupBan_9=1 File_CupBan_18=1 File_CupBan_35=1", "10 5 1 4 12", "")] // cup 8 has no courses of its own
	[InlineData("File_CTrophy_0=2", "10 1 1 4 4", "1:1 0:10")] // a trophy opens the next cup, then its runner
	[InlineData("File_CTrophy_36=1 File_CupBan_1=1", "10 2 1 8 8", "0:10")] // open ones are not listed again
	[InlineData("File_CTrophy_72-80=3", "10 1 1 4 4", "1:1-8 1:9-17 3:0 0:10-18")] // all cups: mirror cups, then super level on level 3
	[InlineData("File_CTrophy_9-17=1", "10 1 1 4 4", "1:18-35 0:19-27")] // all mirror cups: reverse cups
	[InlineData("File_MrClear_0-15=1 File_RunBan_3=0", "9 1 1 4 4", "2:1 2:2")] // every mission of a level opens the next
	public void SaveCountsAndUnlocks(string prefs, string counts, string unlocks)
	{
		using var g = new Game(Expand(prefs));
		var sd = new SaveDataCtrl();
		sd.LoadAll();
		// Counts of runners, cups, missions and courses, with the two course counts taken for true
		// and false.
		Assert.Equal(counts, string.Join(" ", sd.CountRunner(), sd.CountCup(), sd.CountMission(), sd.CountCourse(true), sd.CountCourse(false)));
		// Slots the row never sets keep their defaults: 35999 for times, 0, -1 for a trophy, false
		// for flags.
		Assert.Equal("35999 35999 0 -1 False False", string.Join(" ", SaveDataCtrl.btime[5], SaveDataCtrl.blap[5], SaveDataCtrl.btimec[5], SaveDataCtrl.ctrophy[100], SaveDataCtrl.superban, SaveDataCtrl.mrclear[31]));
		sd.AddBanList();
		// A second call must add nothing, so each unlock appears once.
		sd.AddBanList();
		Assert.Equal(Expand(unlocks), string.Join(" ", SaveDataCtrl.nowbanl.Select(n => n[0] + ":" + n[1])));
	}

	// a race scene as the menus leave it: 1P, course 1, no mirror
	static Game Race(int gamem, int runnerc, int cup = 0, int stage = 0)
	{
		// Set before the Game is made: it loads gamei directly and the constructor leaves these
		// statics as they are.
		Game_FinishJudge.gamem = gamem;
		Game_FinishJudge.playerc = 1;
		Game_FinishJudge.runnerc = runnerc;
		Game_FinishJudge.comlevel = 0;
		Game_FinishJudge.cup = cup;
		Game_FinishJudge.stage = stage;
		Game_FinishJudge.mirrorf = Game_FinishJudge.reversef = false;
		Game_FinishJudge.plruchara = new[] { 0, -1 };
		var g = new Game(first: "gamei");
		// One frame so the race scene's Start methods run before the test changes anything.
		g.Do("wait 1");
		return g;
	}

	static int[] Ints(string s) => s.Split(' ').Select(int.Parse).ToArray();

	// paused, so the runners stay where the row puts them
	[Theory]
	[InlineData("0 1 2 3", "3 3 3 3", "1 4 3 2", "3 0 1 2")] // by distance
	[InlineData("2 0 3 1", "3 3 3 3", "5 5 5 5", "2 0 3 1")] // ties keep the order
	[InlineData("3 2 1 0", "2 2 2 2", "4 4 7 4", "3 2 0 1")] // the tied ones keep their order behind a faster one
	[InlineData("1 0 2 3", "1 0 1 1", "1 0 9 5", "3 0 1 2")] // a finished runner keeps its rank
	public void Ranking(string ranks, string laps, string distances, string expected)
	{
		using var g = Race(1, 4);
		// Paused so the runners stay where the row puts them.
		Game_FinishJudge.pausef = true;
		// Overwrites only the first four runners' entries.
		Ints(ranks).CopyTo(Game_RunnerBorn.rurank, 0);
		Ints(laps).CopyTo(Game_RunnerBorn.rullap, 0);
		Ints(distances).Select(d => (float)d).ToArray().CopyTo(Game_RunnerBorn.ruforwardl, 0);
		g.Do("wait 1");
		Assert.Equal(expected, string.Join(" ", Game_RunnerBorn.rurank.Take(4)));
	}

	// laps by mission genre, and what ends a mission: 2 clear, 3 fail, 0 still running
	[Theory]
	[InlineData(0, 30, -1, 0, 128, 0, "128 2")] // genre 0: points reach the target
	[InlineData(0, 29, -1, 0, 128, 0, "128 0")]
	[InlineData(1, 0, 0, 0, 3, 0, "3 3")] // time out
	[InlineData(3, 1, -1, 0, 1, 0, "1 3")] // genre 6, alone: one lap, a hit fails
	[InlineData(9, 0, -1, 1, 0, 0, "2 2")] // genre 9: runner 1 finishes first
	[InlineData(9, 0, -1, 1, 0, 1, "2 3")]
	[InlineData(13, 0, -1, 2, 0, 2, "2 2")] // genre 11: the last CPU finishes last
	[InlineData(5, 0, 8000, 0, 3, 5, "3 3")] // genre 12: dropped to 6th after the first 10 seconds
	[InlineData(5, 0, 8000, 0, 3, 4, "3 0")]
	public void MissionRules(int n, int score, int time, int runner, int lapsLeft, int rank, string expected)
	{
		// n packs cup and stage: 13 gives cup 1, stage 5.
		using var g = Race(5, 12, n / 8, n % 8);
		// Laps are read as the scene set them, before the row changes runner entries.
		int laps = Game_RunnerBorn.rullap[0];
		Game_FinishJudge.score = score;
		// A negative time keeps the scene's own clock.
		if (time >= 0) Game_FinishJudge.time = time;
		Game_RunnerBorn.rullap[runner] = lapsLeft;
		Game_RunnerBorn.rurank[runner] = rank;
		g.Do("wait 1");
		Assert.Equal(expected, laps + " " + Game_FinishJudge.gamef);
	}

	// the items a menu offers, stepping right from Back round to Back
	[Theory]
	[InlineData(false, "", "r,e,r,e", "やさしい ふつう むずかしい 戻る")]
	[InlineData(false, "File_SuperBan=1", "r,e,r,e", "やさしい ふつう むずかしい ガチヤバ 戻る")]
	[InlineData(false, "File_RunBan_3=0 File_RunBan_12=1", "r,r,e,r,e,r,e", "ソラ リク ウミ カイ ミドリ ツバサ ヒカリ コタロウ モモ ロボタ 戻る")]
	[InlineData(false, "File_RunBan_3=0 File_RunBan_12=1", "r,r,e,r,e,r,e,r,r,e", "ソラ ウミ カイ ミドリ ツバサ ヒカリ コタロウ モモ ロボタ 戻る")] // 2P: without 1P's runner
	[InlineData(false, "File_CupBan_2=1 File_CupBan_8=1 File_CupBan_9=1", "r,e,r,e,r,e,r,e", "そよかぜカップ さざなみカップ オールスターカップ そよかぜカップ（反転） 戻る")]
	[InlineData(false, "File_CupBan_9=1", "r,e,r,r,r,e,r,e", "はじまり草原 そよかぜ街道 たんぽぽの丘 こもれび林道 戻る")]
	[InlineData(false, "File_CupBan_9=1", "r,e,r,r,e,r,e,r,e", "はじまり草原 そよかぜ街道 たんぽぽの丘 こもれび林道 はじまり草原（反転） そよかぜ街道（反転） たんぽぽの丘（反転） こもれび林道（反転） 戻る")]
	[InlineData(false, "File_MrBan_2=1", "r,e,l,l,e,e,e", "レベル１ レベル３ 戻る")]
	[InlineData(false, "", "r,e", "大会 対戦 タイムアタック ミッション 記録 戻る")]
	[InlineData(false, "", "r,r,e", "大会 対戦 フリー対戦 戻る")]
	[InlineData(true, "", "", "ひとりで遊ぶ オプション 戻る")]
	public void MenuItems(bool android, string prefs, string path, string expected)
	{
		using var g = new Game(prefs, android);
		g.ToMenu().Do(path);
		var names = "";
		// Steps right until Back shows; never ends if Back does not appear.
		do { g.Do("r"); names += " " + g.Text("T_IconName"); } while (g.Text("T_IconName") != "戻る");
		Assert.Equal(expected, names.Trim());
	}
}
