/*
 * Builds the result screen from Game_FinishJudge and the static menun: the heading text, rank
 * icons with score digits or time digits, and highlights for new records. Update scrolls this
 * object and waits for any key. After a key it plays a sound, fades out, and at the end of a
 * countdown saves data and picks the next scene. In mode 0 the same scene loads twice: first for
 * the added-score view (menun 0), then for the cumulative view (menun 1), and only after that does
 * the stage advance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Result_ButtonCtrl : MonoBehaviour
{
	SaveDataCtrl saveSDC = new SaveDataCtrl();
	/// <summary>
	/// Points by rank slot, shown in the mode 0 added-score view. Slot i is read for every i below
	/// runnerc, so runnerc above 12 would index past the end.
	/// </summary>
	public static int[] b_rscore = { 15, 12, 10, 8, 7, 6, 5, 4, 3, 2, 1, 0 };
	/// <summary>
	/// In mode 0, 0 is the added-score view and 1 is the cumulative view; in mode 5, 0 is success
	/// and 1 is failure.
	/// </summary>
	public static int menun;

	/// <summary>
	/// pbn stays -1 until a key is accepted; pbc is the frame countdown that starts after it.
	/// </summary>
	int pbn, pbc;

	float scrx;
	float scry;

	Sprite[] iconChr = new Sprite[0];
	public Sprite[] numsChr;
	public Sprite[] numlChr;
	SpriteRenderer[] rankiSR = new SpriteRenderer[12];
	SpriteRenderer[] rankSR = new SpriteRenderer[12];
	SpriteRenderer[] timeSR = new SpriteRenderer[20];

	SoundManager soundM;

// Use this for initialization
	void Start ()
	{
	// 共通(+初回)ここから
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		// Starts BGM 13 only when nothing is playing, so a track already running from the previous
		// load keeps playing.
		if (!soundM.bgmCheck()) {
			soundM.bgmPlay(13, 0.25f * Title_ButtonCtrl.bgmvol);
		}

		int i,j,k;

		iconChr = new Sprite[Game_FinishJudge.runnerc];
		Sprite[] iconSprites = Resources.LoadAll<Sprite>("Images/select/");
		for (i = 0; i < iconChr.Length; i++) {
			// Picks the sprite named "iconrunner_" plus runner i's character number; Array.Find
			// yields null when no name matches.
			iconChr[i] = System.Array.Find(iconSprites, (sprite) => sprite.name.Equals("iconrunner_" + Game_RunnerBorn.ruchara[i]));
		}
	// ここまで
	// 選択方法別(+個々に微妙に違う処理もあり) ここから
		if (Game_FinishJudge.gamem == 0) {//競技モード成績発表
			if (menun == 0) {
				GameObject.Find("T_Select").GetComponent<Text>().text = "追加スコア";
			}
			else {//(menun == 1)
				GameObject.Find("T_Select").GetComponent<Text>().text = "累計スコア";
			}
		}
		else if (Game_FinishJudge.gamem == 5) {//ミッションモードミッションクリア失敗発表
			if (menun == 0) {
				GameObject.Find("T_Select").GetComponent<Text>().text = "ミッション成功！";
			}
			else {//(menun == 1)
				GameObject.Find("T_Select").GetComponent<Text>().text = "ミッション失敗！";
			}
		}
		else {
			GameObject.Find("T_Select").GetComponent<Text>().text = "結果発表";
		}

		if (Game_FinishJudge.gamem == 3) {//タイムトライアルモードのみ「レコード更新ハゲ」という間抜けな場合なのでやや特殊
			// Mixed-radix digits: Time_1 steps every 6 units, Time_2 every 60, Time_3 every 600
			// (kept 0-5), Time_4 every 3600, and the remainder of 6 is scaled to 0-9 for Time_0.
			// For time 4000, Time_4 to Time_0 read 1, 0, 6, 6, 6.
			GameObject.Find("Time_0").GetComponent<SpriteRenderer>().sprite = numlChr[((Mathf.FloorToInt(((Game_FinishJudge.time % 6) * 10f) / 6f)) % 10)];
			GameObject.Find("Time_1").GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.time / 6) % 10)];
			GameObject.Find("Time_2").GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.time / 60) % 10)];
			GameObject.Find("Time_3").GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.time / 600) % 6)];
			GameObject.Find("Time_4").GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.time / 3600) % 10)];
			for (i = 0; i < 3; i++) {
				// Lap i fills Time_5+5i through Time_9+5i with the same digit rules.
				GameObject.Find("Time_" + (i * 5 + 5)).GetComponent<SpriteRenderer>().sprite = numlChr[((Mathf.FloorToInt(((Game_FinishJudge.ltime[i] % 6) * 10f) / 6f)) % 10)];
				GameObject.Find("Time_" + (i * 5 + 6)).GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.ltime[i] / 6) % 10)];
				GameObject.Find("Time_" + (i * 5 + 7)).GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.ltime[i] / 60) % 10)];
				GameObject.Find("Time_" + (i * 5 + 8)).GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.ltime[i] / 600) % 6)];
				GameObject.Find("Time_" + (i * 5 + 9)).GetComponent<SpriteRenderer>().sprite = numlChr[((Game_FinishJudge.ltime[i] / 3600) % 10)];
			}
			//G.Fin.ltimeはリザルト発表毎に越されないだろうからここでは保存しない
			//G.Fin.ltimecはリザルト発表毎に越されないだろうからここでは保存しない

			if (Game_FinishJudge.time < SaveDataCtrl.btime[Game_FinishJudge.course]) {
				// The comparison uses the saved best before Update overwrites it, so a new record
				// is highlighted here and stored later.
				for (i = 0; i < 5; i++) {
					GameObject.Find("Time_" + i).GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.875f,1f,1f);
				}
				for (i = 0; i < 2; i++) {
					GameObject.Find("Time_NC_" + i).GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.875f,1f,1f);
				}
			}

			for (i = 0; i < 3; i++) {
				// A lap is highlighted only when it beats the saved best lap and equals the
				// fastest of the three laps; tied fastest laps are all highlighted. Time_NC_0-1
				// belong to the total, and Time_NC_2+2i to lap i.
				if (Game_FinishJudge.ltime[i] < SaveDataCtrl.blap[Game_FinishJudge.course] && Game_FinishJudge.ltime[i] == Mathf.Min(Game_FinishJudge.ltime[0], Mathf.Min(Game_FinishJudge.ltime[1], Game_FinishJudge.ltime[2]))) {
					for (j = 0; j < 5; j++) {
						GameObject.Find("Time_" + (i * 5 + j + 5)).GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.875f,1f,1f);
					}
					for (j = 0; j < 2; j++) {
						GameObject.Find("Time_NC_" + (i * 2 + j + 2)).GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.875f,1f,1f);
					}
				}
			}
			//G.Fin.blapはリザルト発表毎に越されないだろうからここでは保存しない
			//G.Fin.blapcはリザルト発表毎に越されないだろうからここでは保存しない
		}
		else if(Game_FinishJudge.gamem == 5) {//ミッションモードではエンドレスの見せ方を参考に成功・失敗一択
				//(他色々条件はあれどミッションモードは大差が限度、エンドレスの見せ方ではない故エンドレス見せ方のケースは発生しない筈)
				GameObject.Find("Sora").GetComponent<SpriteRenderer>().enabled = (menun == 0);
				// Shows one pair of sprites for success (menun 0) and the other pair for failure.
				GameObject.Find("Yuuichi").GetComponent<SpriteRenderer>().enabled = (menun == 0);
				GameObject.Find("Sora_A").GetComponent<SpriteRenderer>().enabled = (menun == 1);
				GameObject.Find("Yuuichi_A").GetComponent<SpriteRenderer>().enabled = (menun == 1);
		}
		else if (Game_FinishJudge.gamem == 0 && menun == 1) {//競技モード累計成績発表時他見せ方で合わないからとエンドレスの見せ方に修正
			// Scores are scanned upward from 0 to 480 while filling slots from the last slot down,
			// so the highest score lands in slot 0. For scores {20, 5, 20}, runner 1 goes to slot
			// 2, runner 0 to slot 1 and runner 2 to slot 0. A score outside 0-480 is never placed.
			k = Game_FinishJudge.runnerc - 1;
			for (i = 0; i < 481; i++) {//仕様通り最高得点以上になる最弱でも差は0のセミファイナル再掲時やたら強い幽霊走者に独占防止の為1top占領力が仮に15としての480点に留めてるつもりだがちょっと念の為。
				for (j = 0; j < Game_FinishJudge.runnerc; j++) {
					if (Game_RunnerBorn.rurscore[j] == i) {
						GameObject.Find("Icon_" + k).GetComponent<SpriteRenderer>().sprite = iconChr[j];
						GameObject.Find("Score_" + k + "_0").GetComponent<SpriteRenderer>().sprite = numsChr[(Game_RunnerBorn.rurscore[j] % 10)];
						GameObject.Find("Score_" + k + "_1").GetComponent<SpriteRenderer>().sprite = numsChr[((Game_RunnerBorn.rurscore[j] / 10) % 10)];
						GameObject.Find("Score_" + k + "_2").GetComponent<SpriteRenderer>().sprite = numsChr[((Game_RunnerBorn.rurscore[j] / 100) % 10)];
						// Runner 0 gets a blue tint, other runners below playerc get orange, and
						// the rest get grey.
						if (j < Game_FinishJudge.playerc) {
							if (j == 0) {
								GameObject.Find("Num_" + k).GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.875f, 1f,1f);
							}
							else {
								GameObject.Find("Num_" + k).GetComponent<SpriteRenderer>().color = new Color(1f, 0.875f, 0.75f,1f);
							}
						}
						else {
							GameObject.Find("Num_" + k).GetComponent<SpriteRenderer>().color = new Color(0.875f, 0.875f, 0.875f,1f);
						}
						k = k - 1;
					}
				}
			}
		}
		else {
			for (i = 0; i < Game_FinishJudge.runnerc; i++) {
				// rurank[i] is runner i's display slot, so icons and tints land in rank order.
				GameObject.Find("Icon_" + Game_RunnerBorn.rurank[i]).GetComponent<SpriteRenderer>().sprite = iconChr[i];
				if (i < Game_FinishJudge.playerc) {
					if (i == 0) {
						GameObject.Find("Num_" + Game_RunnerBorn.rurank[i]).GetComponent<SpriteRenderer>().color =  new Color(0.75f, 0.875f, 1f,1f);
					}
					else {
						GameObject.Find("Num_" + Game_RunnerBorn.rurank[i]).GetComponent<SpriteRenderer>().color = new Color(1f, 0.875f, 0.75f,1f);
					}
				}
				else {
					GameObject.Find("Num_" + Game_RunnerBorn.rurank[i]).GetComponent<SpriteRenderer>().color = new Color(0.875f, 0.875f, 0.875f,1f);
				}
			}
			if (Game_FinishJudge.gamem == 0) {
				for (i = 0; i < Game_FinishJudge.runnerc; i++) {//累計成績表示はやや特殊、しかし追加しやすい
					// Slot i shows b_rscore[i], the points for that rank, whichever runner
					// occupies it.
					GameObject.Find("Score_" + i + "_0").GetComponent<SpriteRenderer>().sprite = numsChr[(b_rscore[i] % 10)];
					GameObject.Find("Score_" + i + "_1").GetComponent<SpriteRenderer>().sprite = numsChr[((b_rscore[i] / 10) % 10)];
					GameObject.Find("Score_" + i + "_2").GetComponent<SpriteRenderer>().sprite = numsChr[((b_rscore[i] / 100) % 10)];
				}
			}
			else {//競技モード以外では成績不要の為非表示
				for (i = 0; i < Game_FinishJudge.runnerc; i++) {//保険
					// Outside mode 0 the score digits are hidden.
					GameObject.Find("Score_" + i + "_0").GetComponent<SpriteRenderer>().enabled = false;
					GameObject.Find("Score_" + i + "_1").GetComponent<SpriteRenderer>().enabled = false;
					GameObject.Find("Score_" + i + "_2").GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	// ここまで

	//常設処理
		scrx = 0;
		scry = 0;

		pbn = -1;
		// The first decrement after a key gives 45, which starts the fade-out; 45 more frames
		// bring pbc to 0.
		pbc = 46;//45で切り替える用

		FadeChange.isFadeIn = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// x moves 0.0025 per frame and jumps back 0.7 once past 0.35; y falls 0.00125 and jumps up
		// 0.92 at -0.46, so the position loops within fixed bands.
		scrx = scrx + 0.0025f;
		if (scrx > 0.35f) {
			scrx = scrx - 0.7f;
		}
		scry = scry - 0.00125f;
		if (scry <= -0.46f) {
			scry = scry + 0.92f;
		}
		transform.position = new Vector3(scrx, scry, transform.position.z);

		//選択周りの使いまわしに役立ちそうな事例
		if (pbn == -1) {
			// Only the first key counts; setting pbn to 0 ignores later presses.
			if (Input.anyKeyDown) {
				// Sound 1 plays for the added-score view, 2 for the cumulative view, and 3 for
				// every other mode.
				if (Game_FinishJudge.gamem == 0 && menun == 0) {//競技モードのみ決定音を少し変える(サウンド再生前に不正終了が起こらない事を祈念しての処置でもあり)
					soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
				}
				else if (Game_FinishJudge.gamem == 0 && menun == 1) {
					soundM.sePlay(2, 0.375f * Title_ButtonCtrl.sevol);
				}
				else {
					soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
				}
				pbn = 0;
			}
		}
		else {
			pbc = pbc - 1;
			if (pbc == 45) {
				FadeChange.isFadeOut = true;
			}
			else if (pbc <= 0) {
				if (Game_FinishJudge.playerc == 1) {//プレイ回数ゲーム終了時にのみ加算(人数分加算と1回分のみ加算をモード毎に分けて行うよりは楽と判断、一応オーバーフロー対策あり)
					// Counts a play only when playerc is 1, capped at 1001.
					SaveDataCtrl.playc = Mathf.Min((SaveDataCtrl.playc + 1), 1001);
				}
				// Keeps the SoundManager object through the scene loads below.
				DontDestroyOnLoad(GameObject.Find("SoundManager"));
				switch (Game_FinishJudge.gamem) {//一連のモードの終了時の選択指定はmusicselを標的にとすると分かり易い
				case 0:
					if (menun == 0) {
						// Reloads the same scene in the cumulative view; the next pass through
						// here advances the stage instead.
						menun = 1;
						SceneManager.LoadScene("result_0");//リザルトの切p(出走中)
					}
					else {
						Game_FinishJudge.stage = Game_FinishJudge.stage + 1;
						soundM.bgmStop();
						// Races continue while stage is below 4, or below 32 when cup is 8;
						// otherwise the ceremony scene loads. A playerc other than 1 or 2 loads no
						// scene.
						if ((Game_FinishJudge.cup != 8 && Game_FinishJudge.stage < 4) || (Game_FinishJudge.cup == 8 && Game_FinishJudge.stage < 32)) {
							switch (Game_FinishJudge.playerc) {//syaか2か
							case 1:
								if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
									SceneManager.LoadScene("gameiii");
								}
								else {
									SceneManager.LoadScene("gamei");
								}
								break;
							case 2:
								SceneManager.LoadScene("gameii");
								break;
							}
						}
						else {//セミファイナル超過か8カップで32大会超過時セレモニーへ
							SceneManager.LoadScene("ceremony");//セレモニーの切p
						}
					}
					break;
				case 1:
				case 2:
				case 3:
					if (Game_FinishJudge.playerc == 1) {
						if (Game_FinishJudge.gamem == 3) {//タイムトライアルモードのみ処理追加(gamem2でのタイム切り替わり条件付きスコア減少処理はGame_RunnerBorn.cs内で)
							// Stores the new best time together with plruchara[0] for the course.
							if (Game_FinishJudge.time < SaveDataCtrl.btime[Game_FinishJudge.course]) {
								SaveDataCtrl.btime[Game_FinishJudge.course] = Game_FinishJudge.time;
								SaveDataCtrl.btimec[Game_FinishJudge.course] = Game_FinishJudge.plruchara[0];//偶数プレイヤーでの奇数プレイヤータイム越え白けイベント対策済み
							}
							for (int i = 0; i < 3; i++) {
								// Same lap test as the Start highlight, so the lap that was
								// highlighted is the one saved.
								if (Game_FinishJudge.ltime[i] < SaveDataCtrl.blap[Game_FinishJudge.course] && Game_FinishJudge.ltime[i] == Mathf.Min(Game_FinishJudge.ltime[0], Mathf.Min(Game_FinishJudge.ltime[1], Game_FinishJudge.ltime[2]))) {
									SaveDataCtrl.blap[Game_FinishJudge.course] = Game_FinishJudge.ltime[i];
									SaveDataCtrl.blapc[Game_FinishJudge.course] = Game_FinishJudge.plruchara[0];//偶数プレイヤーでの奇数プレイヤータイム越え白けイベント対策済み
								}
							}
						}
						saveSDC.AddBanList();
					}
					ModeSel_ButtonCtrl.menun[0] = 5;
					ModeSel_ButtonCtrl.menun[1] = 0;
					soundM.bgmStop();
					// Best times, play count and PlayerPrefs.Save run only in the else branch;
					// when nowbanl has entries, the ban scene loads without those calls here.
					if (SaveDataCtrl.nowbanl.Count > 0) {
						SceneManager.LoadScene("ban");
					}
					else {
						saveSDC.SaveBestTime();
						saveSDC.SavePlayCount();
						PlayerPrefs.Save();
						SceneManager.LoadScene("coursesel");//コースメニューの切p
					}
					break;
				case 5:
					if (Game_FinishJudge.playerc == 1) {
						if (menun == 0) {
							// The flag index is cup*8+stage; for example, cup 2 at stage 3 sets
							// entry 19.
							SaveDataCtrl.mrclear[(Game_FinishJudge.cup * 8 + Game_FinishJudge.stage)] = true;
						}
						saveSDC.AddBanList();
					}
					ModeSel_ButtonCtrl.menun[0] = 7;
					ModeSel_ButtonCtrl.menun[1] = 0;
					soundM.bgmStop();
					if (SaveDataCtrl.nowbanl.Count > 0) {
						SceneManager.LoadScene("ban");
					}
					else {
						saveSDC.SaveMissionClear();
						saveSDC.SavePlayCount();
						PlayerPrefs.Save();
						SceneManager.LoadScene("missionsel");
					}
					break;
				}
			}
		}
	}
}
