/*
 * Keeps the runner list, whose positions are the ids used as indexes into the static per-runner
 * tables of 12 slots. Each Update advances every runner through ListUpdate, recomputes the ranks
 * and asks Game_FinishJudge to draw them. RunnerBorn creates a runner with its world prefab and
 * radar dot.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game_RunnerBorn : MonoBehaviour
{
	public List<Game_RunnerCtrl> ruList;
	public static int[] ruchara = new int[12];
	public static int[] rullap = new int[12];
	public static float[] ruforwardl = new float[12];
	public static int[] rurank = new int[12];
	public static int[] ruitem = new int[12];
	public static int[] rupoint = new int[12];
	public static int[] ruboost = new int[12];
	public static int[] rurscore = new int[12];
	//ステータス表(Speed, Accel, Shift, Leach, Rapid, BTime, BCost)
	public static int[,] b_rustatusl = {
		{ 5, 5, 5, 5, 5, 5, 5 }, { 8, 3, 5, 5, 5, 5, 4 }, { 3, 8, 5, 5, 5, 4, 5 }, { 4, 5, 8, 5, 5, 4, 4 },
		{ 5, 4, 4, 8, 6, 4, 4 }, { 5, 4, 4, 6, 8, 4, 4 }, { 4, 4, 5, 4, 4, 8, 6 } };
	public static int[] b_rustatus = {
		0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5, 6, 0, 1,
		2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3 };
	//効果音(ジャンプ・着地, 攻撃ボイス)
	public static int[,] b_rusound = {
		{ 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 }, { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 0, 8 }, { 1, 9 }, { 2, 10 }, { 3, 11 },
		{ 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 }, { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 0, 8 }, { 1, 9 }, { 2, 10 }, { 3, 11 },
		{ 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 }, { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 0, 8 }, { 1, 9 }, { 2, 10 }, { 3, 11 },
		{ 0, 0 }, { 1, 1 }, { 2, 2 }, { 3, 3 }, { 0, 4 }, { 1, 5 }, { 2, 6 }, { 3, 7 }, { 0, 8 }, { 1, 9 } };
	private Transform worldTR;
	private Transform radarTR;
	private Game_FinishJudge bgFJ;

	private void Awake()
	{
		ruList = new List<Game_RunnerCtrl>();
		worldTR = GameObject.Find("World").transform;
		radarTR = GameObject.Find("RCourse").transform;
		bgFJ = GetComponent<Game_FinishJudge>();
	}

	private void Update()
	{
		for (int n = 0; n < ruList.Count; n++)
		{
			ruList[n].ListUpdate();
		}
		if (ruList.Count == 0)
		{
			return;
		}
		//順位:走行中の走者を前の順位順に取り、前進距離の大きい順に並べ直す(ゴール済みは順位固定)
		List<int> nl = new List<int>();
		List<int> rl = new List<int>();
		for (int r = 0; r < ruList.Count; r++)
		{
			for (int n = 0; n < ruList.Count; n++)
			{
				if (rurank[n] == r && rullap[n] > 0)
				{
					int k = nl.Count;
					// The strict comparison keeps runners with equal distances in their old rank
					// order.
					while (k > 0 && ruforwardl[nl[k - 1]] < ruforwardl[n])
					{
						k--;
					}
					nl.Insert(k, n);
					rl.Add(r);
				}
			}
		}
		for (int k = 0; k < nl.Count; k++)
		{
			rurank[nl[k]] = rl[k];
		}
		for (int n = 0; n < Mathf.Max(Game_FinishJudge.playerc, 1); n++)
		{
			bgFJ.DrawRank(n);
		}
		if (Game_FinishJudge.playerc < 2)
		{
			bgFJ.DrawRankI();
		}
	}

	public void RunnerBorn()
	{
		GameObject O;
		if (Game_FinishJudge.playerc < 2)
		{
			O = Instantiate(Resources.Load("Prefabs/WObject_Sin") as GameObject);
		}
		else
		{
			O = Instantiate(Resources.Load("Prefabs/WObject_Dou") as GameObject);
		}
		O.transform.parent = worldTR;
		//レーダーの点
		GameObject R = new GameObject("Radar_" + ruList.Count);
		R.AddComponent<SpriteRenderer>();
		R.transform.parent = radarTR;
		Game_RunnerCtrl ru = new Game_RunnerCtrl();
		// The id is the count before adding, so it equals the runner's list index.
		ru.SetID(ruList.Count);
		ru.ResetStatus(O, R);
		ruList.Add(ru);
	}

	public int InputItem(int id)
	{
		// The id is ignored; the integer Range excludes its upper bound, so the result is 1 to 17.
		return UnityEngine.Random.Range(1, 18);
	}
}
