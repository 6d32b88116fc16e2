/*
 * Runs one race scene from setup to exit. Start resets the shared static race state for the chosen
 * mode, caches HUD sprite renderers by object name, hides the panels that the mode or player count
 * does not use, and builds the map. Update then steps the gamef state machine: 0 counts down 3-2-1
 * after the fade-in, 1 runs the clock and handles pause and quit, 2 and 3 wait out gamec and then
 * load a result scene, and 4 fades out to a menu. The Draw methods redraw single HUD elements from
 * the static runner arrays of Game_RunnerBorn, and they return early when that element's object is
 * inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Game_FinishJudge : MonoBehaviour
{
	private SaveDataCtrl saveSDC = new SaveDataCtrl();
	/// <summary>
	/// HUD renderers are indexed by screen side (0 for player one, 1 for player two). rankSR holds
	/// the place digit [side,0] and its suffix sprite [side,1]. pointSR holds the points digits
	/// [side,0..1] and the boost-cost digits [side,2..3].
	/// </summary>
	private SpriteRenderer[,] rankSR = new SpriteRenderer[2, 2];
	private SpriteRenderer[] itemSR = new SpriteRenderer[2];
	private SpriteRenderer[] boostSR = new SpriteRenderer[2];
	private SpriteRenderer[,] pointSR = new SpriteRenderer[2, 4];
	private SpriteRenderer[] lapSR = new SpriteRenderer[2];
	private Game_MessageDraw[] messMD = new Game_MessageDraw[2];
	/// <summary>
	/// Panels used only in single player: rankiSR has one slot per place, the time arrays hold five
	/// digits from [0] up to the minute digit [4], and scoreSR holds score digits [0..3] and
	/// mission score digits [4..7].
	/// </summary>
	private SpriteRenderer[] rankiSR = new SpriteRenderer[12];
	private SpriteRenderer[] timeSR = new SpriteRenderer[5];
	private SpriteRenderer[] btimeSR = new SpriteRenderer[5];
	private SpriteRenderer[] blapSR = new SpriteRenderer[5];
	private SpriteRenderer[] scoreSR = new SpriteRenderer[8];
	/// <summary>
	/// Static race state shared with other scripts and scenes. Start overwrites most of it, but
	/// playerc, gamem, cup and stage are only read here, so they must be set before the scene
	/// loads.
	/// </summary>
	public static int playerc;
	public static int runnerc;
	public static int gamem;

	public static int comlevel;

	public static int cup;

	public static int stage;

	public static int gamef;

	public static int gamec;

	public static bool pausef;

	public static int course;

	public static bool mirrorf;
	public static bool reversef;

	/// <summary>
	/// Race clock in Update ticks. It counts up from 0 in normal modes; in mode 5 it starts at
	/// mistimel and counts down.
	/// </summary>
	public static int time;

	/// <summary>
	/// Per-lap tick counts; Start replaces this with a five-entry array.
	/// </summary>
	public static int[] ltime = new int[3];

	/// <summary>
	/// Frames left to show the last lap's time instead of the running total; this class only
	/// decrements it.
	/// </summary>
	public static int ltimec;

	public static int score;

	public static int misscore;

	public static int misgenre;

	public static int mistimel;
	public static int[] plruchara = new int[2];

	/// <summary>
	/// Counts presses of button 4 while paused; five presses quit, and unpausing resets the count.
	/// </summary>
	private int escapebtnc;
	
	/// <summary>
	/// Screen size from before the mobile resolution change; it is restored before leaving the
	/// scene.
	/// </summary>
	private int screenw;

	private int screenh;

	public Sprite[] ruiconChr;
	public Sprite[] itemChr;
	public Sprite[] numsChr;
	public Sprite[] numlChr;
	public Sprite[] mesChr;
	public Sprite[] cocpChr;

	private Game_RunnerBorn rupOB;

	private Game_ObjectABorn oapOB;

	private Game_ObjectBBorn obpOB;

	private SoundManager soundM;

	private void Start()
	{
		// Frees memory left by the previous scene before this one caches its objects.
		GC.Collect();
		Resources.UnloadUnusedAssets();
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			screenw = Screen.width;
			screenh = Screen.height;
			// On phones the render height is fixed at 720 and the width keeps the aspect ratio,
			// e.g. 2400x1080 becomes 1600x720.
			Screen.SetResolution(Mathf.RoundToInt(720f * screenw / screenh), 720, Screen.fullScreen);
		}
		// Mathf.Max keeps one HUD set when playerc is 0. Each named object must exist, because
		// Find returns null and the GetComponent call on it would throw.
		for (int i = 0; i < Mathf.Max(playerc, 1); i++)
		{
			for (int j = 0; j < 2; j++)
			{
				rankSR[i, j] = GameObject.Find("Rank_" + i + "_" + j).GetComponent<SpriteRenderer>();
			}
			itemSR[i] = GameObject.Find("Item_" + i).GetComponent<SpriteRenderer>();
			boostSR[i] = GameObject.Find("Boost_" + i).GetComponent<SpriteRenderer>();
			for (int j = 0; j < 4; j++)
			{
				pointSR[i, j] = GameObject.Find("Point_" + i + "_" + j).GetComponent<SpriteRenderer>();
			}
			lapSR[i] = GameObject.Find("Lap_" + i).GetComponent<SpriteRenderer>();
			messMD[i] = GameObject.Find("Message_" + i).GetComponent<Game_MessageDraw>();
		}
		if (playerc < 2)
		{
			for (int k = 0; k < 12; k++)
			{
				rankiSR[k] = GameObject.Find("RankI_" + k).GetComponent<SpriteRenderer>();
			}
			for (int i = 0; i < 8; i++)
			{
				scoreSR[i] = GameObject.Find("Score_" + i).GetComponent<SpriteRenderer>();
			}
			for (int i = 0; i < 5; i++)
			{
				timeSR[i] = GameObject.Find("Time_" + i).GetComponent<SpriteRenderer>();
				btimeSR[i] = GameObject.Find("BTotal_" + i).GetComponent<SpriteRenderer>();
				blapSR[i] = GameObject.Find("BLap_" + i).GetComponent<SpriteRenderer>();
			}
		}
		rupOB = GetComponent<Game_RunnerBorn>();
		oapOB = GetComponent<Game_ObjectABorn>();
		obpOB = GetComponent<Game_ObjectBBorn>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();
		// Mode 3 hides the place display and mode 4 the lap counter. In single player, modes other
		// than 5 hide the score and modes other than 3 hide the best-time panels.
		if (gamem == 3)
		{
			for (int k = 0; k < 2; k++)
			{
				rankSR[0, k].gameObject.SetActive(false);
			}
			for (int k = 0; k < 12; k++)
			{
				rankiSR[k].gameObject.SetActive(false);
			}
		}
		if (gamem == 4)
		{
			lapSR[0].gameObject.SetActive(false);
			GameObject.Find("Lap_0_NC").gameObject.SetActive(false);
		}
		if (gamem != 5 && playerc < 2)
		{
			for (int k = 0; k < 8; k++)
			{
				scoreSR[k].gameObject.SetActive(false);
			}
			GameObject.Find("Score_NC").gameObject.SetActive(false);
			GameObject.Find("StatusFade_Top").gameObject.SetActive(false);
		}
		if (gamem != 3 && playerc < 2)
		{
			for (int k = 0; k < 5; k++)
			{
				btimeSR[k].gameObject.SetActive(false);
				blapSR[k].gameObject.SetActive(false);
			}
			for (int i = 0; i < 3; i++)
			{
				GameObject.Find("BTotal_NC_" + i).gameObject.SetActive(false);
				GameObject.Find("BLap_NC_" + i).gameObject.SetActive(false);
			}
		}
		if (gamem == 5)
		{
			// The mission index is cup * 8 + stage. MissionInit runs before misgenre and mistimel
			// are read just below.
			GetComponent<Game_StageInit>().MissionInit(cup * 8 + stage);
			if (misgenre >= 6 && playerc < 2)
			{
				for (int k = 0; k < 8; k++)
				{
					scoreSR[k].gameObject.SetActive(false);
				}
				GameObject.Find("Score_NC").gameObject.SetActive(false);
				GameObject.Find("StatusFade_Top").gameObject.SetActive(false);
			}
			time = mistimel;
			ltime = new int[5];
			ltimec = 0;
			score = 0;
			mirrorf = false;
			reversef = false;
		}
		else
		{
			time = 0;
			ltime = new int[5];
			ltimec = 0;
			score = 0;
			misscore = 0;
			misgenre = 0;
			mistimel = 0;
			// Four courses per cup over eight cups, e.g. cup 2 stage 3 gives course 11; the final
			// % 32 keeps the result in 0..31.
			course = (cup % 8 * 4 + stage) % 32;
		}
		gamef = 0;
		// 181, so that the first decrement after the fade lands on 180, the first countdown step.
		gamec = 181;
		pausef = false;
		escapebtnc = 0;
		// The map is built last, once course and the mirror and reverse flags are final.
		GetComponent<Game_StageInit>().MapInit(course, mirrorf, reversef);
		FadeChange.isFadeIn = true;
	}

	private void Update()
	{
		// Countdown steps are 60 frames apart: messages 3, 2 and 1 show at gamec 180, 120 and 60,
		// then at 0 the start message and music begin and gamef becomes 1.
		if (gamef == 0)
		{
			if (!FadeChange.isFadeIn)
			{
				gamec--;
				if (gamec == 180)
				{
					GameObject.Find("RCourse").GetComponent<MeshRenderer>().enabled = true;
				}
				if (gamec == 180)
				{
					soundM.sePlay(45, 0.375f * Title_ButtonCtrl.sevol);
					for (int k = 0; k < Mathf.Max(playerc, 1); k++)
					{
						messMD[k].StartMess(3, 0, 120);
					}
				}
				else if (gamec == 120)
				{
					soundM.sePlay(45, 0.375f * Title_ButtonCtrl.sevol);
					for (int k = 0; k < Mathf.Max(playerc, 1); k++)
					{
						messMD[k].StartMess(2, 0, 120);
					}
				}
				else if (gamec == 60)
				{
					soundM.sePlay(45, 0.375f * Title_ButtonCtrl.sevol);
					for (int k = 0; k < Mathf.Max(playerc, 1); k++)
					{
						messMD[k].StartMess(1, 0, 120);
					}
				}
				else if (gamec <= 0)
				{
					soundM.bgmPlay(Game_StageInit.bgm, 0.25f * Title_ButtonCtrl.bgmvol);
					soundM.sePlay(46, 0.375f * Title_ButtonCtrl.sevol);
					for (int k = 0; k < Mathf.Max(playerc, 1); k++)
					{
						messMD[k].StartMess(7, 0, 120);
					}
					gamef = 1;
					gamec = 0;
				}
			}
		}
		else if (gamef == 1)
		{
			// btn[0,1,9] is true only on the frame player one's button 9 goes down, so holding it
			// toggles pause once.
			if (Game_GetButton.btn[0, 1, 9])
			{
				soundM.sePlay(6, 0.375f * Title_ButtonCtrl.sevol);
				pausef = !pausef;
			}
			if (!pausef)
			{
				if (gamem == 5)
				{
					// The clock runs only once rullap[0] is above 0; in mode 5 it counts down and
					// stops at 0.
					if (Game_RunnerBorn.rullap[0] > 0)
					{
						time = Mathf.Max(time - 1, 0);
					}
					if (playerc < 2)
					{
						DrawTime(0);
					}
				}
				else
				{
					if (Game_RunnerBorn.rullap[0] > 0)
					{
						time = Mathf.Min(time + 1, 35999);
						// The lap index is 3 - rullap[0], so rullap[0] values of 3, 2 and 1 fill
						// ltime[0], [1] and [2]. Both totals stop at 35999, the largest value
						// whose minute digit still fits one sprite.
						ltime[3 - Game_RunnerBorn.rullap[0]] = Mathf.Min(ltime[3 - Game_RunnerBorn.rullap[0]] + 1, 35999);
					}
					if (playerc < 2)
					{
						// In mode 3, once rullap[0] drops below 3 and while ltimec lasts, the
						// finished lap's time replaces the total.
						if (gamem == 3 && Game_RunnerBorn.rullap[0] < 3 && ltimec > 0)
						{
							ltimec--;
							DrawTime(3);
						}
						else
						{
							DrawTime(0);
						}
					}
				}
			}
			if (pausef)
			{
				// Quitting needs five fresh presses of button 4 within one pause.
				if (Game_GetButton.btn[0, 1, 4])
				{
					escapebtnc++;
					if (escapebtnc >= 5)
					{
						soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
						gamef = 4;
						GameObject.Find("RCourse").GetComponent<MeshRenderer>().enabled = false;
						FadeChange.isFadeOut = true;
					}
				}
			}
			else
			{
				escapebtnc = 0;
			}
		}
		else if (gamef == 2 || gamef == 3)
		{
			// gamef 2 or 3 ends the race. gamec is the remaining delay before the fade-out, and
			// the time display keeps refreshing meanwhile.
			if (gamec > 0)
			{
				gamec--;
				if (gamec <= 0)
				{
					GameObject.Find("RCourse").GetComponent<MeshRenderer>().enabled = false;
					FadeChange.isFadeOut = true;
				}
				else if (gamem == 5)
				{
					if (playerc < 2)
					{
						DrawTime(0);
					}
				}
				else if (playerc < 2)
				{
					if (gamem == 3 && Game_RunnerBorn.rullap[0] < 3 && ltimec > 0)
					{
						ltimec--;
						DrawTime(3);
					}
					else
					{
						DrawTime(0);
					}
				}
			}
			// The scene switch waits until the delay is over and the fade-out has finished.
			if (gamec > 0 || FadeChange.isFadeOut)
			{
				return;
			}
			for (int k = 0; k < runnerc; k++)
			{
				// Each runner gains the bonus for its final place, e.g. rank 0 adds b_rscore[0].
				Game_RunnerBorn.rurscore[k] += Result_ButtonCtrl.b_rscore[Game_RunnerBorn.rurank[k]];
			}
			// Keeps SoundManager alive across the scene load.
			UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("SoundManager"));
			GC.Collect();
			Resources.UnloadUnusedAssets();
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Screen.SetResolution(screenw, screenh, Screen.fullScreen);
			}
			soundM.bgmStop();
			if (gamem == 5)
			{
				// For missions, menun is 0 after gamef 2 and 1 after gamef 3.
				Result_ButtonCtrl.menun = gamef - 2;
			}
			else
			{
				Result_ButtonCtrl.menun = 0;
			}
			switch (gamem)
			{
			case 0:
			case 1:
				UnityEngine.SceneManagement.SceneManager.LoadScene("result_0");
				break;
			case 2:
				UnityEngine.SceneManagement.SceneManager.LoadScene("result_1");
				break;
			case 3:
				UnityEngine.SceneManagement.SceneManager.LoadScene("result_2");
				break;
			case 5:
				UnityEngine.SceneManagement.SceneManager.LoadScene("result_3");
				break;
			}
		}
		else
		{
			// gamef 4 is the quit from pause; the scene changes only after the fade-out finishes.
			if (gamef != 4 || FadeChange.isFadeOut)
			{
				return;
			}
			UnityEngine.Object.DontDestroyOnLoad(GameObject.Find("SoundManager"));
			GC.Collect();
			Resources.UnloadUnusedAssets();
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Screen.SetResolution(screenw, screenh, Screen.fullScreen);
			}
			soundM.bgmStop();
			switch (gamem)
			{
			case 0:
				ModeSel_ButtonCtrl.menun[0] = 4;
				ModeSel_ButtonCtrl.menun[1] = 0;
				// Mode 0 goes to the ban scene while nowbanl has entries; otherwise it saves the
				// play count and returns to mode select.
				if (SaveDataCtrl.nowbanl.Count > 0)
				{
					UnityEngine.SceneManagement.SceneManager.LoadScene("ban");
				}
				else
				{
					saveSDC.SavePlayCount();
					UnityEngine.SceneManagement.SceneManager.LoadScene("modesel");
				}
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				ModeSel_ButtonCtrl.menun[0] = 5;
				ModeSel_ButtonCtrl.menun[1] = 0;
				UnityEngine.SceneManagement.SceneManager.LoadScene("coursesel");
				break;
			case 5:
				ModeSel_ButtonCtrl.menun[0] = 7;
				ModeSel_ButtonCtrl.menun[1] = 0;
				UnityEngine.SceneManagement.SceneManager.LoadScene("missionsel");
				break;
			}
		}
	}

	public void DrawRank(int side)
	{
		if (!rankSR[side, 0].gameObject.activeSelf)
		{
			return;
		}
		// The place digit is rurank + 1 clamped to sprites 1..12. The suffix sprite is
		// cocpChr[0..2] for ranks 0 to 2 and cocpChr[3] for any other rank.
		rankSR[side, 0].sprite = numlChr[Mathf.Min(Mathf.Max(1, Game_RunnerBorn.rurank[side] + 1), 12)];
		switch (Game_RunnerBorn.rurank[side])
		{
		default:
			rankSR[side, 1].sprite = cocpChr[3];
			break;
		case 2:
			rankSR[side, 1].sprite = cocpChr[2];
			break;
		case 1:
			rankSR[side, 1].sprite = cocpChr[1];
			break;
		case 0:
			rankSR[side, 1].sprite = cocpChr[0];
			break;
		}
	}

	public void DrawItem(int side)
	{
		if (itemSR[side].gameObject.activeSelf)
		{
			itemSR[side].sprite = itemChr[Game_RunnerBorn.ruitem[side]];
		}
	}

	public void DrawBoost(int side)
	{
		if (!boostSR[side].gameObject.activeSelf)
		{
			return;
		}
		if (playerc < 2)
		{
			// Bar width is the boost clamped to 0..4 times the cell size, e.g. boost 3 gives 48x16
			// in single player or 36x12 in split screen.
			boostSR[side].size = new Vector2(Mathf.Min(Mathf.Max(0, Game_RunnerBorn.ruboost[side]), 4) * 16, 16f);
		}
		else
		{
			boostSR[side].size = new Vector2(Mathf.Min(Mathf.Max(0, Game_RunnerBorn.ruboost[side]), 4) * 12, 12f);
		}
	}

	public void DrawPoint(int side, int bun)
	{
		if (!pointSR[side, 0].gameObject.activeSelf)
		{
			return;
		}
		// bun 0 redraws the points as ones [0] and tens [1]. Any other bun redraws the boost cost
		// of ruList[side]. Only single-player points use the large digits.
		if (playerc < 2)
		{
			if (bun == 0)
			{
				pointSR[side, 0].sprite = numlChr[Game_RunnerBorn.rupoint[side] % 10];
				pointSR[side, 1].sprite = numlChr[Game_RunnerBorn.rupoint[side] / 10];
			}
			else
			{
				pointSR[side, 2].sprite = numsChr[rupOB.ruList[side].GetPfBoostCost() % 10];
				pointSR[side, 3].sprite = numsChr[rupOB.ruList[side].GetPfBoostCost() / 10];
			}
		}
		else if (bun == 0)
		{
			pointSR[side, 0].sprite = numsChr[Game_RunnerBorn.rupoint[side] % 10];
			pointSR[side, 1].sprite = numsChr[Game_RunnerBorn.rupoint[side] / 10];
		}
		else
		{
			pointSR[side, 2].sprite = numsChr[rupOB.ruList[side].GetPfBoostCost() % 10];
			pointSR[side, 3].sprite = numsChr[rupOB.ruList[side].GetPfBoostCost() / 10];
		}
	}

	public void DrawLLap(int side)
	{
		if (!lapSR[side].gameObject.activeSelf)
		{
			return;
		}
		if (playerc < 2)
		{
			// The lap digit is clamped to 0..9 so it stays within the sprite table.
			lapSR[side].sprite = numlChr[Mathf.Min(Mathf.Max(0, Game_RunnerBorn.rullap[side]), 9)];
		}
		else
		{
			lapSR[side].sprite = numsChr[Mathf.Min(Mathf.Max(0, Game_RunnerBorn.rullap[side]), 9)];
		}
	}

	public void DrawRankI()
	{
		if (!rankiSR[0].gameObject.activeSelf)
		{
			return;
		}
		// Each runner's icon goes into the slot for its current rank, so slot 0 holds rank 0.
		for (int i = 0; i < runnerc; i++)
		{
			rankiSR[Game_RunnerBorn.rurank[i]].sprite = ruiconChr[i];
		}
	}

	public void DrawTime(int side)
	{
		if (side == 0)
		{
			if (!timeSR[0].gameObject.activeSelf)
			{
				return;
			}
			// Digits are taken from ticks: [4] is time/3600, [3] time/600 % 6, [2] time/60 % 10,
			// [1] time/6 % 10, and [0] scales time % 6 to 0..9. For example, 4321 gives digits 1,
			// 1, 2, 0, 1.
			timeSR[0].sprite = numlChr[Mathf.FloorToInt((time % 6 * 10) / 6f) % 10];
			timeSR[1].sprite = numlChr[time / 6 % 10];
			timeSR[2].sprite = numlChr[time / 60 % 10];
			timeSR[3].sprite = numlChr[time / 600 % 6];
			timeSR[4].sprite = numlChr[time / 3600 % 10];
		}
		else if (side == 1)
		{
			if (!btimeSR[0].gameObject.activeSelf)
			{
				return;
			}
			// Same digit layout for this course's saved best total, drawn in small digits.
			btimeSR[0].sprite = numsChr[Mathf.FloorToInt((SaveDataCtrl.btime[course] % 6 * 10) / 6f) % 10];
			btimeSR[1].sprite = numsChr[SaveDataCtrl.btime[course] / 6 % 10];
			btimeSR[2].sprite = numsChr[SaveDataCtrl.btime[course] / 60 % 10];
			btimeSR[3].sprite = numsChr[SaveDataCtrl.btime[course] / 600 % 6];
			btimeSR[4].sprite = numsChr[SaveDataCtrl.btime[course] / 3600 % 10];
		}
		else if (side == 2)
		{
			if (!blapSR[0].gameObject.activeSelf)
			{
				return;
			}
			// Same layout again for this course's saved best lap.
			blapSR[0].sprite = numsChr[Mathf.FloorToInt((SaveDataCtrl.blap[course] % 6 * 10) / 6f) % 10];
			blapSR[1].sprite = numsChr[SaveDataCtrl.blap[course] / 6 % 10];
			blapSR[2].sprite = numsChr[SaveDataCtrl.blap[course] / 60 % 10];
			blapSR[3].sprite = numsChr[SaveDataCtrl.blap[course] / 600 % 6];
			blapSR[4].sprite = numsChr[SaveDataCtrl.blap[course] / 3600 % 10];
		}
		else
		{
			if (side != 3)
			{
				return;
			}
			if (!timeSR[0].gameObject.activeSelf)
			{
				return;
			}
			// Reads ltime at 2 - rullap[0], the entry filled under the previous rullap value; e.g.
			// rullap 2 shows ltime[0].
			timeSR[0].sprite = numlChr[Mathf.FloorToInt((ltime[2 - Game_RunnerBorn.rullap[0]] % 6 * 10) / 6f) % 10];
			timeSR[1].sprite = numlChr[ltime[2 - Game_RunnerBorn.rullap[0]] / 6 % 10];
			timeSR[2].sprite = numlChr[ltime[2 - Game_RunnerBorn.rullap[0]] / 60 % 10];
			timeSR[3].sprite = numlChr[ltime[2 - Game_RunnerBorn.rullap[0]] / 600 % 6];
			timeSR[4].sprite = numlChr[ltime[2 - Game_RunnerBorn.rullap[0]] / 3600 % 10];
		}
	}

	public void DrawScore(int bun)
	{
		if (!scoreSR[0].gameObject.activeSelf)
		{
			return;
		}
		if (bun == 0)
		{
			// Four digits, ones first, so 10000 and above wrap around.
			scoreSR[0].sprite = numlChr[score % 10];
			scoreSR[1].sprite = numlChr[score / 10 % 10];
			scoreSR[2].sprite = numlChr[score / 100 % 10];
			scoreSR[3].sprite = numlChr[score / 1000 % 10];
		}
		else
		{
			scoreSR[4].sprite = numsChr[misscore % 10];
			scoreSR[5].sprite = numsChr[misscore / 10 % 10];
			scoreSR[6].sprite = numsChr[misscore / 100 % 10];
			scoreSR[7].sprite = numsChr[misscore / 1000 % 10];
		}
	}
}
