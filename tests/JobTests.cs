// One test a job (issue 9), each played from the logo with a fresh save file and seed 1.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
	// the privacy link opens its page and stays; Return or a click elsewhere goes on
	[Theory]
	[InlineData("press Return")]
	[InlineData("click 200 400")]
	public void LogoTitleModeSel(string start)
	{
		using var g = new Game();
		// At frame 239 the logo is still up; the link is clicked at frame 245, the frame ToMenu
		// waits before choosing.
		g.Do("wait 239");
		Assert.Equal("rogo", g.Scene);
		g.Do("wait 6,click PrivacyLink,wait 60");
		Assert.Equal("title", g.Scene);
		Assert.Contains("url https://samplestudio.example/unity/privacy", g.Log);
		g.Do(start + ",wait 50");
		Assert.Equal("modesel", g.Scene);
		Assert.Equal("人数選択", g.Text("T_Select"));
	}

	// scene reached and, in a race, the settings the menus made (gamem playerc comlevel runners cup stage mirror reverse)
	static string Reached(Game g) => g.Scene.StartsWith("game")
		? string.Join(" ", g.Scene, Game_FinishJudge.gamem, Game_FinishJudge.playerc, Game_FinishJudge.comlevel,
			string.Join(",", Game_RunnerBorn.ruchara.Take(Game_FinishJudge.playerc)), Game_FinishJudge.cup, Game_FinishJudge.stage, Game_FinishJudge.mirrorf, Game_FinishJudge.reversef)
		: string.Join(" ", g.Scene, g.Text("T_Select"), g.Text("T_IconTalk").Split('\n')[0]);

	[Theory]
	[InlineData("File_CupBan_9=1", "r,e,r,e,r,r,e,r,r,e,r,r,e", "gamei 0 1 1 1 0 0 True False")] // cup, level 2, runner 2, mirrored cup
	[InlineData("File_CupBan_18=1", "r,r,e,r,r,e,r,e,r,e,r,e,l,e", "gameii 1 2 0 0,1 0 3 False True")] // 2P versus, 2P pick skips 1P's, reversed course
	[InlineData("", "r,e,r,r,r,e,r,e,r,r,e", "gamei 3 1 2 0 0 1 False False")] // time attack, course 2
	[InlineData("", "r,e,l,l,e,e,e,r,e,r,r,e,e,e", "gamei 5 1 0 0 0 1 False False")] // mission level 1, guide, mission 2
	[InlineData("", "r,e,l,e,r", "coursesel 記録 ベストタイム：記録なし")] // records of course 1
	public void Menus(string prefs, string path, string expected)
	{
		using var g = new Game(prefs);
		g.ToMenu().Do(path);
		// For a race: scene, mode, players, CPU level, the players' runners, cup, stage, mirror
		// and reverse; for a menu: scene, heading and first help line.
		Assert.Equal(expected, Reached(g));
	}

	// the countdown, GO, lap and finish messages each player sees, then the result
	[Theory]
	[InlineData(false, "r,e,r,r,e,r,e,r,e,r,e,hold Space", "wait 10", "result_0")] // 1P versus
	[InlineData(false, "r,r,e,l,e,r,e,r,e,r,e,r,e,hold Space,hold Keypad5", "wait 10", "result_1")] // 2P free
	[InlineData(true, "r,e,r,r,r,e,r,e,r,e", "touch Touch_Accel 10", "result_2")] // phone time attack
	public void Race(bool android, string path, string step, string result)
	{
		using var g = new Game(android: android);
		g.ToMenu().Do(path);
		// Only the two-player race scene has a second message row.
		int pc = g.Scene == "gameii" ? 2 : 1;
		var seen = new string[pc];
		// Stops after 3000 steps or as soon as the race scene has gone.
		for (int i = 0; i < 3000 && g.Scene.StartsWith("game"); i++) {
			for (int p = 0; p < pc; p++) {
				// For mes_8 the lap sprite is appended, giving e.g. "mes_8:mes_2".
				var m = g.Sprite("Message_" + p) + (g.Sprite("Message_" + p) == "mes_8" ? ":" + g.Sprite("Message_" + p + "_Lap") : "");
				// A message is added only when it differs from the last one kept, so one held for
				// many frames counts once; a frame with no sprite adds "", which every string ends
				// with.
				if (seen[p] == null || !seen[p].EndsWith(m)) seen[p] += " " + m;
			}
			g.Do(step);
		}
		// Every player sees the same row; only the time attack (result_2) ends on mes_11.
		Assert.All(seen, m => Assert.Equal("mes_3 mes_2 mes_1 mes_7 mes_8:mes_2 mes_9 " + (result == "result_2" ? "mes_11" : "mes_10"), m.Trim()));
		g.Do("wait 2");
		Assert.Equal(result + " 結果発表", g.Scene + " " + g.Text("T_Select"));
		// Player 1 has no laps left at the result.
		Assert.True(Game_RunnerBorn.rullap[0] <= 0);
		// The race time must equal the sum of the lap times.
		Assert.Equal(Game_FinishJudge.time, Game_FinishJudge.ltime.Sum());
	}

	// pause, accelerate five times: back to the race's menu
	[Theory]
	[InlineData("r,e,r,e,r,e,r,e,r,e", "modesel 大会選択")] // cup
	[InlineData("r,e,r,r,e,r,e,r,e,r,e", "coursesel コース選択")] // versus
	[InlineData("r,e,l,l,e,e,e,r,e,r,e,e,e", "missionsel ミッション選択")] // mission
	[InlineData("r,e,r,r,e,r,e,r,e,r", "coursesel コース選択", 4)] // free run (set as ModeSel's item 4 sets it, on the course menu)
	public void PauseAndQuit(string path, string menu, int gamem = -1)
	{
		using var g = new Game();
		g.ToMenu().Do(path);
		// Free run is set by hand on the course menu, then chosen with e.
		if (gamem >= 0) { Game_FinishJudge.gamem = gamem; Game_FinishJudge.runnerc = 1; g.Do("e"); }
		g.Do("wait 300,press Return,wait 2");
		int t = Game_FinishJudge.time;
		g.Do("wait 60");
		Assert.True(Game_FinishJudge.pausef && g.Obj("Pause").GetComponent<SpriteRenderer>().enabled);
		// The clock stands still while paused.
		Assert.Equal(t, Game_FinishJudge.time);
		g.Do("press Space,press Space,press Space,press Space,press Space,wait 60");
		Assert.Equal(menu, g.Scene + " " + g.Text("T_Select"));
	}

	// course 1 with runner 2; the records screen of a later start shows it
	[Fact]
	public void TimeAttackRecord()
	{
		using var g = new Game();
		g.ToMenu().Do("r,e,r,r,r,e,r,r,e,r,e,hold Space").Until("result_2").Do("release Space,e");
		Assert.Equal("coursesel", g.Scene);
		// The saved best lap is the shortest of the first three lap times; both records name
		// runner index 1.
		Assert.Equal(Game_FinishJudge.time + " " + Game_FinishJudge.ltime.Take(3).Min() + " 1 1", string.Join(" ", g.Pref("File_BTime_0"), g.Pref("File_BLap_0"), g.Pref("File_BTimeC_0"), g.Pref("File_BLapC_0")));
		Assert.StartsWith("タイム：0'57\"76　ラップ：0'17\"98\n", g.Text("T_IconTalk"));
		// Built from g's saved lines joined by spaces, the form the constructor splits again; the
		// new Game resets the shared Engine, so g is only read before this.
		using var again = new Game(string.Join(" ", System.IO.File.ReadAllLines(g.PrefsFile)));
		again.ToMenu().Do("r,e,l,e,r");
		Assert.StartsWith("ベストタイム：0'57\"76：リク\nベストラップ：0'17\"98：リク\n", again.Text("T_IconTalk"));
	}

	// mission 4 of level 1: win its one lap before the time runs out
	[Theory]
	[InlineData("hold Space", "ミッション成功！ 1 True")]
	[InlineData("wait 1", "ミッション失敗！ 0 False")]
	public void Mission(string run, string expected)
	{
		using var g = new Game();
		g.ToMenu().Do("r,e,l,l,e,e,e,r,e,r,r,r,r,e,e,e," + run).Until("result_3").Do("wait 2");
		var shown = g.Text("T_Select");
		g.Do("release Space,e");
		Assert.Equal("missionsel", g.Scene);
		Assert.Equal(expected, string.Join(" ", shown, g.Pref("File_MrClear_3"), g.Text("T_IconTalk").StartsWith("　［クリア済！］")));
	}

	// cup 1 at the easy level, winning every race
	[Fact]
	public void Cup()
	{
		using var g = new Game();
		// Replaces the constructor's seed 1 before any race starts.
		UnityEngine.Random.InitState(2); // CPU moves on which holding accelerate wins all four races
		g.ToMenu().Do("r,e,r,e,r,e,r,e,r,e,hold Space");
		for (int race = 1; race <= 4; race++) {
			g.Until("result_0").Do("wait 2");
			Assert.Equal("追加スコア", g.Text("T_Select"));
			g.Do("e");
			Assert.Equal("累計スコア", g.Text("T_Select"));
			// Every win adds 73, so the sum after race 4 is 292.
			Assert.Equal(73 * race, Game_RunnerBorn.rurscore.Sum());
			g.Do("e");
		}
		Assert.Equal("ceremony 全戦1位 超スゴイ！！", g.Scene + " " + g.Text("T_Select"));
		g.Do("e");
		Assert.Equal("ban 新しい大会「ひまわりカップ」が登場！", g.Scene + " " + g.Text("T_IconTalk"));
		g.Do("e");
		Assert.Equal("新しいランナー「ジン」が登場！", g.Text("T_IconTalk"));
		g.Do("e");
		Assert.Equal("modesel 0 1 1", string.Join(" ", g.Scene, g.Pref("File_CTrophy_0"), g.Pref("File_CupBan_1"), g.Pref("File_RunBan_10")));
		Assert.StartsWith("　［全戦１位］\n", g.Text("T_IconTalk"));
	}

	// option buttons top down; main: keys, volume, sound test, staff, delete, back
	[Fact]
	public void Options()
	{
		// A best time and an unlocked runner give the delete steps something to erase and
		// something to keep.
		using var g = new Game("File_BTime_0=1000 File_RunBan_10=1");
		// keys > 1P keyboard > change: ten keys, then shown
		g.ToMenu().Do("l,e,click Button_0,wait 50,click Button_0,wait 50,click Button_1,wait 50");
		g.Do("press A,press B,press C,press D,press E,press F,press G,press H,press I,press J,wait 50,click Button_0,wait 50");
		Assert.Equal("0 41", g.Pref("KeyConfig_0_0") + " " + g.Pref("KeyConfig_0_9"));
		Assert.StartsWith("上　：A\n下　：B\n", g.Text("T_Staff"));
		// back, reset, shown again
		g.Do("click Button_0,wait 50,click Button_4,click Button_0,wait 50");
		// Reset deletes the key instead of writing defaults.
		Assert.Null(g.Pref("KeyConfig_0_0"));
		Assert.StartsWith("上　：↑\n", g.Text("T_Staff"));
		// 1P pad: right click swaps A and B
		g.Do("click Button_0,wait 50,click Button_2,wait 50,rclick 100 100");
		Assert.Equal("25 20", g.Pref("KeyConfig_2_0") + " " + g.Pref("KeyConfig_2_4"));
		// volume > music > loud > back, then reset
		g.Do("click Button_0,wait 50,click Button_5,wait 50,click Button_1,wait 50,click Button_0,wait 50,click Button_3,click Button_4,wait 50");
		Assert.Equal("3 音量調整", g.Pref("BGMVolume") + " " + g.Text("T_Select"));
		g.Do("click Button_2");
		Assert.Equal(2, Title_ButtonCtrl.bgmvol);
		// The volume reset restores 2 in memory and removes the saved key.
		Assert.Null(g.Pref("BGMVolume"));
		// sound test: music +1, play, SE +1 +1, play
		int n = g.Log.Length;
		g.Do("click Button_3,wait 50,click Button_2,wait 50,click Button_1,click Button_2,click Button_4,click Button_4,click Button_5");
		Assert.Equal("音楽　：01 効果音：02", g.Text("T_Number_0") + " " + g.Text("T_Number_1"));
		Assert.Contains("bgm bgm_0 vol 0.5", g.Log.Substring(n));
		Assert.Contains("se se_2 vol 0.75", g.Log.Substring(n));
		g.Do("click Button_6,wait 50,click Button_3,wait 50");
		Assert.Equal("staff スタッフ", g.Scene + " " + g.Text("T_Select"));
		// delete: the circle on "records only", Enter held 300 frames; then "all"
		g.Do("click Button_0,wait 50,click Button_4,wait 50,press UpArrow 33,hold Return,wait 299");
		// After 299 frames of holding, nothing is deleted yet.
		Assert.Equal("1000", g.Pref("File_BTime_0"));
		g.Do("wait 1,release Return");
		// "Records only" keeps runner unlocks.
		Assert.Equal("消しちゃったよ！ 1", g.Text("T_Button_0") + " " + g.Pref("File_RunBan_10"));
		Assert.Null(g.Pref("File_BTime_0"));
		g.Do("press DownArrow 11,hold Return,wait 300,release Return");
		// "All" removes unlocks but keeps the pad key set earlier.
		Assert.Equal("消しちゃったよ！ 25", g.Text("T_Button_1") + " " + g.Pref("KeyConfig_2_0"));
		Assert.Null(g.Pref("File_RunBan_10"));
	}

	// the help line changes every 5 seconds (mouse, keyboard, pad); phones have one
	[Theory]
	[InlineData(false, "", "マウス:三角で選択、アイコンで決定。|キーボード:矢印で選択、Ｓｈｉｆｔで加速、Ｅｎｔｅｒで決定。|パッド:左スティックで選択、１ボタンで加速、０ボタンで決定。")]
	[InlineData(true, "", "三角で選択、アイコンで決定。")]
	[InlineData(false, "l,e", "マウス:選びたい項目をクリックで決定。|キーボード:矢印でセレサークル移動、Ｅｎｔｅｒで決定。|パッド:左スティックでセレサークル移動、０ボタンで決定。")]
	[InlineData(true, "l,e", "選びたい項目をタップで決定。")]
	public void HelpTexts(bool android, string path, string texts)
	{
		using var g = new Game(android: android);
		g.ToMenu().Do(path);
		var seen = "";
		// One sample every 100 frames; a text not in the list would add "-1".
		for (int i = 0; i < 9; i++) { g.Do("wait 100"); seen += System.Array.IndexOf(texts.Split('|'), g.Text("T_HTCtrl")); }
		// Each help line holds for about three samples, then the cycle comes back to the mouse
		// line.
		Assert.Equal(android ? "000000000" : "001112220", seen);
	}

	// keys 1 and 2 switch the CPU roster to the first ten runners (and the fallbacks 10 and 27)
	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void RosterToggle(int toggles, bool firstTen)
	{
		// Runners 10 to 45 unlocked, Range(10, 36) being 36 keys.
		using var g = new Game(string.Join(" ", Enumerable.Range(10, 36).Select(i => "File_RunBan_" + i + "=1")));
		// Alpha2 is pressed while Alpha1 is held; one press turns the roster switch on, a second
		// turns it off.
		g.ToMenu().Do("hold Alpha1" + string.Concat(Enumerable.Repeat(",press Alpha2", toggles)) + ",release Alpha1,r,e,r,r,e,r,e,r,e,r,e");
		Assert.Equal(firstTen, Title_ButtonCtrl.rudeff);
		// Skip(1) leaves out the player's runner, so only CPU runners are checked.
		Assert.Equal(firstTen, Game_RunnerBorn.ruchara.Skip(1).All(c => c < 11 || c == 27));
	}
}
