/*
 * Runs a per-frame collision and CPU-reaction pass while the game-state flag
 * Game_FinishJudge.gamef is 1, 2 or 3 and the game is not paused. Update first snapshots box
 * bounds (a center and a full size) for every runner, five sets each, and one box per obstacle. It
 * then keeps only the pairs whose Z centers are close or that wrap across the roadc length. Runner
 * pairs are resolved for attacks, boost rams and push-apart, then runner-obstacle pairs for
 * pickups, breaking and damage, and last the CPU runners decide whether to attack or jump. The
 * RuDamage and Oa helpers write the outcome back into the lists on BGParent_Main and into static
 * counters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runner indexes below Game_FinishJudge.playerc are treated as human-controlled. Only they earn
/// the +3 for breaking an obstacle and trigger the pickup sounds. The CPU passes at the end skip
/// them unless their rullap is at or below zero, or mission mode (gamem 5) has reached gamef 2 or
/// higher.
/// </summary>
public class Game_SpHitSp : MonoBehaviour
{
	/// <summary>
	/// Holds ruList, the runners indexed 0..ransu-1. The same index also selects entries in the
	/// static per-runner arrays of Game_RunnerBorn, such as rupoint, ruitem, rullap, ruforwardl and
	/// ruchara.
	/// </summary>
	private Game_RunnerBorn rupOB;
	/// <summary>
	/// Holds oaList, the obstacles and pickups. Each entry's GetNum() picks how it collides: 0-3
	/// are collected on contact, 4-12 can cut or be broken, 13-17 are the hazards that deal a fixed
	/// penalty.
	/// </summary>
	private Game_ObjectABorn oapOB;
	/// <summary>
	/// Spawns the effect objects; its first argument picks the kind, and only kinds 3, 4 and 5 are
	/// requested here.
	/// </summary>
	private Game_ObjectBBorn obpOB;
	/// <summary>
	/// Receives DrawScore(0) after the mission score changes and DrawItem(i) after a human runner
	/// gets an item.
	/// </summary>
	private Game_FinishJudge bgFJ;
	private SoundManager soundM;

	/// <summary>
	/// Looks up all four game components on the single BGParent_Main object. Update reads through
	/// these references every frame, so that object must exist with all four attached before this
	/// component wakes.
	/// </summary>
	void Awake()
    {
		rupOB = GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
		oapOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
		obpOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
		bgFJ = GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}
	/// <summary>
	/// Runs after Awake and fills cmCC with one camera controller per player, from objects named
	/// 1PW_Camera_CP, 2PW_Camera_CP and so on. With playerc 0, the Mathf.Max still fetches the
	/// first camera, so every sound loop below has at least one target.
	/// </summary>
	void Start()
	{
		for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
		{
			// cmCC has two slots, so this loop and every sound loop in Update need playerc to be
			// at most 2.
			cmCC[i] = GameObject.Find((i + 1).ToString() + "PW_Camera_CP").GetComponent<Game_CameraCtrl>();
		}
	}
	// Update is called once per frame
	void Update()
    {
		// Other values of gamef, or a set pausef, skip the whole frame, so no hits, points or CPU
		// decisions happen then.
		if (Game_FinishJudge.gamef == 1 || Game_FinishJudge.gamef == 2 || Game_FinishJudge.gamef == 3)
		{
			if (!Game_FinishJudge.pausef)
			{
				// Both counts are read once per frame. Every index loop below, and the sizes of
				// utr and utrO, depend on them staying fixed during this Update.
				int ransu = rupOB.ruList.Count;//ランナー数
				int a = oapOB.oaList.Count;//障害物数

				// Per-pair hit flags. Index 0 is body contact, 1 is a hit by the first runner's
				// attack, and 2 is a hit by the second runner's attack (the obstacle pass uses
				// only 0 and 1).
				bool[] hitfb = new bool[4];//衝突判定都合上

				// Each entry is a two-element array. Element [0] is the box center, which is the
				// runner's GetPos() plus the offset from GetColP(n, 0..2). Element [1] is the full
				// box size from GetColP(n, 3..5). The 12 is only a starting capacity, not a limit.
				List<Vector3[]> _colrual = new List<Vector3[]>(12);//現在位置考慮判定　移動判定
				List<Vector3[]> _colruAl = new List<Vector3[]>(12);//現在位置考慮判定　攻撃判定
				List<Vector3[]> _colrublb = new List<Vector3[]>(12);//現在位置考慮判定　ブースト判定
				List<Vector3[]> _colrucb = new List<Vector3[]>(12);//現在位置考慮判定　落下判定
				List<Vector3[]> _colruscb = new List<Vector3[]>(12);//現在位置考慮判定　サイド判定

				// Obstacle boxes use the same layout, with one set per obstacle, built from
				// GetColP(0..5).
				List<Vector3[]> _coloal = new List<Vector3[]>(2048);//現在位置考慮判定　移動判定

				Vector3 posb;//バフォー
				// The boxes are a snapshot taken at the start of the frame. Position changes made
				// later in this Update, such as the push-apart, are not reflected in them until
				// the next frame.
				for (int i = 0; i < ransu; i++)
				{
					posb = rupOB.ruList[i].GetPos();
					// Set 0 is the body box. It is used for the Z prefilter, runner-runner
					// contact, and as the target of attacks. Set 1 is the attack box against other
					// runners.
					_colrual.Add(new Vector3[]{new Vector3(posb.x + rupOB.ruList[i].GetColP(0, 0), posb.y + rupOB.ruList[i].GetColP(0, 1), posb.z + rupOB.ruList[i].GetColP(0, 2)), new Vector3(rupOB.ruList[i].GetColP(0, 3), rupOB.ruList[i].GetColP(0, 4), rupOB.ruList[i].GetColP(0, 5))});
					_colruAl.Add(new Vector3[]{new Vector3(posb.x + rupOB.ruList[i].GetColP(1, 0), posb.y + rupOB.ruList[i].GetColP(1, 1), posb.z + rupOB.ruList[i].GetColP(1, 2)), new Vector3(rupOB.ruList[i].GetColP(1, 3), rupOB.ruList[i].GetColP(1, 4), rupOB.ruList[i].GetColP(1, 5))});
					_colrublb.Add(new Vector3[]{new Vector3(posb.x + rupOB.ruList[i].GetColP(2, 0), posb.y + rupOB.ruList[i].GetColP(2, 1), posb.z + rupOB.ruList[i].GetColP(2, 2)), new Vector3(rupOB.ruList[i].GetColP(2, 3), rupOB.ruList[i].GetColP(2, 4), rupOB.ruList[i].GetColP(2, 5))});
					_colrucb.Add(new Vector3[]{new Vector3(posb.x + rupOB.ruList[i].GetColP(3, 0), posb.y + rupOB.ruList[i].GetColP(3, 1), posb.z + rupOB.ruList[i].GetColP(3, 2)), new Vector3(rupOB.ruList[i].GetColP(3, 3), rupOB.ruList[i].GetColP(3, 4), rupOB.ruList[i].GetColP(3, 5))});
					// Set 2 is used as the attack box against obstacles, set 3 for collecting
					// pickups 0-3, and set 4 for the CPU reaction checks.
					_colruscb.Add(new Vector3[]{new Vector3(posb.x + rupOB.ruList[i].GetColP(4, 0), posb.y + rupOB.ruList[i].GetColP(4, 1), posb.z + rupOB.ruList[i].GetColP(4, 2)), new Vector3(rupOB.ruList[i].GetColP(4, 3), rupOB.ruList[i].GetColP(4, 4), rupOB.ruList[i].GetColP(4, 5))});
				}

				// Offsets and sizes are added to the obstacle's GetPos() the same way as for
				// runners, so index j here matches oaList[j] and the second index of utrO.
				for (int i = 0; i < a; i++)
				{
					posb = oapOB.oaList[i].GetPos();
					_coloal.Add(new Vector3[]{new Vector3(posb.x + oapOB.oaList[i].GetColP(0), posb.y + oapOB.oaList[i].GetColP(1), posb.z + oapOB.oaList[i].GetColP(2)), new Vector3(oapOB.oaList[i].GetColP(3), oapOB.oaList[i].GetColP(4), oapOB.oaList[i].GetColP(5))});
				}

				// Only the upper triangle (i < j) is filled, so each unordered runner pair is
				// checked once in the later passes.
				bool[,] utr = new bool[ransu, ransu];//ランナー同士の判定
				for (int i = 0; i < ransu - 1; i++)
				{
					for (int j = i + 1; j < ransu; j++)
					{
						// A pair qualifies if the set-0 centers differ by less than 1 in Z, or by
						// more than roadc - 1, which treats the two ends of the roadc length as
						// neighbors. For example, with roadc 100, Z values 0.2 and 99.5 differ by
						// 99.3, which is more than 99, so the pair is tested.
						if ((_colrual[j][0].z - _colrual[i][0].z > -1 && _colrual[j][0].z - _colrual[i][0].z < 1)
							||
							(_colrual[j][0].z - _colrual[i][0].z > Game_StageInit.roadc - 1 || _colrual[j][0].z - _colrual[i][0].z < -(Game_StageInit.roadc - 1)) )
						{//Z空間の概算比較を超えたら
							utr[i, j] = true;//当たり判定開始　
						}

					}
				}

				bool[,] utrO = new bool[ransu, a];//ランナーと障害物の判定
				for (int i = 0; i < ransu; i++)
				{
					for (int j = 0; j < a; j++)
					{
						// Uses the same two-way Z rule as the runner pairs, comparing the obstacle
						// center to the runner's body center.
						if ((_coloal[j][0].z - _colrual[i][0].z > -1 && _coloal[j][0].z - _colrual[i][0].z < 1)
							||
							(_coloal[j][0].z - _colrual[i][0].z > Game_StageInit.roadc - 1 || _coloal[j][0].z - _colrual[i][0].z < -(Game_StageInit.roadc - 1)))
						{//Z空間の概算比較を超えたら
							utrO[i, j] = true;//当たり判定開始　
						}
					}
				}

				// Resolves runner-against-runner hits for every prefiltered pair, handling attacks
				// first and body contact after.
				for (int i = 0; i < ransu - 1; i++)
				{
					for (int j = i + 1; j < ransu; j++)
					{
						if (utr[i, j])
						{
							// Cleared for each pair so flags from the previous pair cannot carry
							// over. The box test used here and below is per axis: the centers must
							// differ by no more than half the sum of the two sizes. For example, X
							// sizes of 1.0 and 0.6 give a limit of 0.8, so centers 0.5 apart
							// overlap and centers 0.9 apart do not.
							hitfb = new bool[4];

							//一次プレイヤー判定
							hitfb[0] = ((_colrual[j][1].x / 2 + _colrual[i][1].x / 2) >= _colrual[j][0].x - _colrual[i][0].x) && ((_colrual[j][1].x / 2 + _colrual[i][1].x / 2) >= _colrual[j][0].x - _colrual[i][0].x) && ((-(_colrual[j][1].x / 2 + _colrual[i][1].x / 2)) <= _colrual[j][0].x - _colrual[i][0].x)//X
							&& ((_colrual[j][1].y / 2 + _colrual[i][1].y / 2) >= _colrual[j][0].y - _colrual[i][0].y) && ((_colrual[j][1].y / 2 + _colrual[i][1].y / 2) >= _colrual[j][0].y - _colrual[i][0].y) && ((-(_colrual[j][1].y / 2 + _colrual[i][1].y / 2)) <= _colrual[j][0].y - _colrual[i][0].y)//Y
							&& ((_colrual[j][1].z / 2 + _colrual[i][1].z / 2) >= _colrual[j][0].z - _colrual[i][0].z) && ((_colrual[j][1].z / 2 + _colrual[i][1].z / 2) >= _colrual[j][0].z - _colrual[i][0].z) && ((-(_colrual[j][1].z / 2 + _colrual[i][1].z / 2)) <= _colrual[j][0].z - _colrual[i][0].z)//Z
								? true : false;//上記ふたつの判定を満たしたら
							//プレイヤー同士の判定
							if ((rupOB.ruList[i].GetAttackNum() == 1) && (rupOB.ruList[i].GetAttackTime() < 12))
							{
								// Compares i's attack box against j's body box, only while i's
								// attack number is 1 and its attack time is below 12, which makes
								// the attack window short.
								hitfb[1] = ((_colrual[j][1].x / 2 + _colruAl[i][1].x / 2) >= _colrual[j][0].x - _colruAl[i][0].x) && ((_colrual[j][1].x / 2 + _colruAl[i][1].x / 2) >= _colrual[j][0].x - _colruAl[i][0].x) && ((-(_colrual[j][1].x / 2 + _colruAl[i][1].x / 2)) <= _colrual[j][0].x - _colruAl[i][0].x)//X
								&& ((_colrual[j][1].y / 2 + _colruAl[i][1].y / 2) >= _colrual[j][0].y - _colruAl[i][0].y) && ((_colrual[j][1].y / 2 + _colruAl[i][1].y / 2) >= _colrual[j][0].y - _colruAl[i][0].y) && ((-(_colrual[j][1].y / 2 + _colruAl[i][1].y / 2)) <= _colrual[j][0].y - _colruAl[i][0].y)//Y
								&& ((_colrual[j][1].z / 2 + _colruAl[i][1].z / 2) >= _colrual[j][0].z - _colruAl[i][0].z) && ((_colrual[j][1].z / 2 + _colruAl[i][1].z / 2) >= _colrual[j][0].z - _colruAl[i][0].z) && ((-(_colrual[j][1].z / 2 + _colruAl[i][1].z / 2)) <= _colrual[j][0].z - _colruAl[i][0].z)//Z
									? true : false;//上記ふたつの判定を満たしたら
							}
							// The mirror case: j's attack box against i's body box, written to
							// hitfb[2].
							if ((rupOB.ruList[j].GetAttackNum() == 1) && (rupOB.ruList[j].GetAttackTime() < 12))
							{
								hitfb[2] = ((_colrual[i][1].x / 2 + _colruAl[j][1].x / 2) >= _colrual[i][0].x - _colruAl[j][0].x) && ((-(_colrual[i][1].x / 2 + _colruAl[j][1].x / 2)) <= _colrual[i][0].x - _colruAl[j][0].x)//X
								&& ((_colrual[i][1].y / 2 + _colruAl[j][1].y / 2) >= _colrual[i][0].y - _colruAl[j][0].y) && ((-(_colrual[i][1].y / 2 + _colruAl[j][1].y / 2)) <= _colrual[i][0].y - _colruAl[j][0].y)//Y
								&& ((_colrual[i][1].z / 2 + _colruAl[j][1].z / 2) >= _colrual[i][0].z - _colruAl[j][0].z) && ((-(_colrual[i][1].z / 2 + _colruAl[j][1].z / 2)) <= _colrual[i][0].z - _colruAl[j][0].z)//Z
									? true : false;//上記ふたつの判定を満たしたら
							}

							// An attack is ignored when the victim is boosting. Otherwise a victim
							// barrier blocks it, and an unprotected victim takes damage.
							if (hitfb[1] == true && rupOB.ruList[j].GetBoostTime() <= 0)
							{//X軸強制ノックバック攻撃、ブースト以外
								// A barrier absorbs the attack without being reduced here.
								if (rupOB.ruList[j].GetABarrier() > 0)
								{
									// Requiring attack time 1 plays the block sound and spark only
									// once per attack, even though the overlap can last several
									// frames.
									if (rupOB.ruList[i].GetAttackTime() == 1)
                                    {
										for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
										{
											cmCC[k].sePlayN(42, rupOB.ruList[i].GetPosWorld());
										}
										obpOB.ObjectBBorn(3, false, (_colrual[j][0].x + _colruAl[i][0].x) / 2, (_colrual[j][0].y + _colruAl[i][0].y) / 2, (_colrual[j][0].z + _colruAl[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
									}
								}
								else if (rupOB.ruList[j].GetMuteki() <= 0 || rupOB.ruList[j].GetBoostTime() > 0)
								{
									// The hit lands when the victim is not invincible.
									// RuDamageSmall sets invincibility to 60, so the following
									// frames of the same overlap fail this test and the hit counts
									// once.
									for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
									{
										cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
									}
									obpOB.ObjectBBorn(3, false, (_colrual[j][0].x + _colruAl[i][0].x) / 2, (_colrual[j][0].y + _colruAl[i][0].y) / 2, (_colrual[j][0].z + _colruAl[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
									// The attacker gets +5 pending points, and the victim loses
									// none for a plain attack.
									rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 5);
									// Only runner 0 advances the mission score, and only in mode 5
									// with mission genre 3.
									if (i == 0)
									{
										if (Game_FinishJudge.gamem == 5)
										{
											if(Game_FinishJudge.misgenre == 3)
											{
												Game_FinishJudge.score += 1;
												bgFJ.DrawScore(0);
											}
										}
									}
									// Passing false always selects the player-side branch of
									// RuDamageSmall, whether or not j is a CPU runner.
									RuDamageSmall(j, false);
								}
							}
							// Mirror of the block above, with j as the attacker and i as the
							// victim.
							if (hitfb[2] == true && rupOB.ruList[i].GetBoostTime() <= 0)
							{
								if (rupOB.ruList[i].GetABarrier() > 0)
								{
									if (rupOB.ruList[j].GetAttackTime() == 1)
                                    {
										for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
										{
											cmCC[k].sePlayN(42, rupOB.ruList[j].GetPosWorld());
										}
										obpOB.ObjectBBorn(3, false, (_colruAl[j][0].x + _colrual[i][0].x) / 2, (_colruAl[j][0].y + _colrual[i][0].y) / 2, (_colruAl[j][0].z + _colrual[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
									}
								}
								else if (rupOB.ruList[i].GetMuteki() <= 0 || rupOB.ruList[i].GetBoostTime() > 0)
								{
									for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
									{
										cmCC[k].sePlayN(18, rupOB.ruList[j].GetPosWorld());
									}
									obpOB.ObjectBBorn(3, false, (_colruAl[j][0].x + _colrual[i][0].x) / 2, (_colruAl[j][0].y + _colrual[i][0].y) / 2, (_colruAl[j][0].z + _colrual[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
									rupOB.ruList[j].SetPointAddCount(rupOB.ruList[j].GetPointAddCount() + 5);
									if (j == 0)
									{
										if (Game_FinishJudge.gamem == 5)
										{
											if (Game_FinishJudge.misgenre == 3)
											{
												Game_FinishJudge.score += 1;
												bgFJ.DrawScore(0);
											}
										}
									}
									RuDamageSmall(i, false);
								}
							}

							// Body contact between the two runners. If exactly one is boosting, it
							// rams the other. Otherwise the two are pushed apart.
							if (hitfb[0] == true)
							{//非貫通時
								// A ram needs the victim to have no barrier and no invincibility.
								// A barrier or invincibility makes the contact do nothing at all,
								// with no push-apart either.
								if (rupOB.ruList[i].GetBoostTime() > 0 && rupOB.ruList[j].GetBoostTime() <= 0)
								{
									if (rupOB.ruList[j].GetABarrier() <= 0 && rupOB.ruList[j].GetMuteki() <= 0)
									{
										for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
										{
											cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
										}
										obpOB.ObjectBBorn(3, false, (_colrual[j][0].x + _colrual[i][0].x) / 2, (_colrual[j][0].y + _colrual[i][0].y) / 2, (_colrual[j][0].z + _colrual[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
										rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 5);
										// The victim's pending change is clamped to no lower than
										// minus its rupoint. For example, with rupoint 3 and a
										// pending 0, Max(-5, -3) gives -3.
										rupOB.ruList[j].SetPointAddCount(Mathf.Max(rupOB.ruList[j].GetPointAddCount() - 5, -Game_RunnerBorn.rupoint[j]));
										if (i == 0)
										{
											if (Game_FinishJudge.gamem == 5)
											{
												if (Game_FinishJudge.misgenre == 3 || Game_FinishJudge.misgenre == 4)
												{
													Game_FinishJudge.score += 1;
													bgFJ.DrawScore(0);
												}
											}
										}
										// Mission genres 3 and 4 both count rams for runner 0.
										// With cpuf false, the damage always uses the medium
										// player branch: damage time 20.
										RuDamageMidium(j, false);
									}
								}
								else if (rupOB.ruList[j].GetBoostTime() > 0 && rupOB.ruList[i].GetBoostTime() <= 0)
								{
									// Mirror ram, with j boosting into a non-boosting i.
									if (rupOB.ruList[i].GetABarrier() <= 0 && rupOB.ruList[i].GetMuteki() <= 0)
									{
										for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
										{
											cmCC[k].sePlayN(18, rupOB.ruList[j].GetPosWorld());
										}
										obpOB.ObjectBBorn(3, false, (_colrual[j][0].x + _colrual[i][0].x) / 2, (_colrual[j][0].y + _colrual[i][0].y) / 2, (_colrual[j][0].z + _colrual[i][0].z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
										rupOB.ruList[j].SetPointAddCount(rupOB.ruList[j].GetPointAddCount() + 5);
										rupOB.ruList[i].SetPointAddCount(Mathf.Max(rupOB.ruList[i].GetPointAddCount() - 5, -Game_RunnerBorn.rupoint[i]));
										if (j == 0)
										{
											if (Game_FinishJudge.gamem == 5)
											{
												if (Game_FinishJudge.misgenre == 3 || Game_FinishJudge.misgenre == 4)
												{
													Game_FinishJudge.score += 1;
													bgFJ.DrawScore(0);
												}
											}
										}
										RuDamageMidium(i, false);
									}
								}
								else
								{//0.01fだと微妙に絡まる
									// Both boosting, or neither, separates the pair by 0.02 each
									// along X, away from each other. When the X centers are equal,
									// the else branch moves i to +X and j to -X.
									if (_colrual[j][0].x > _colrual[i][0].x)
									{
										rupOB.ruList[i].SetPos(new Vector3(rupOB.ruList[i].GetPos().x - 0.02f, rupOB.ruList[i].GetPos().y, rupOB.ruList[i].GetPos().z));
										rupOB.ruList[j].SetPos(new Vector3(rupOB.ruList[j].GetPos().x + 0.02f, rupOB.ruList[j].GetPos().y, rupOB.ruList[j].GetPos().z));
									}
									else
									{
										rupOB.ruList[i].SetPos(new Vector3(rupOB.ruList[i].GetPos().x + 0.02f, rupOB.ruList[i].GetPos().y, rupOB.ruList[i].GetPos().z));
										rupOB.ruList[j].SetPos(new Vector3(rupOB.ruList[j].GetPos().x - 0.02f, rupOB.ruList[j].GetPos().y, rupOB.ruList[j].GetPos().z));
									}
								}
							}
						}

					}
				}

				// Resolves each runner against each prefiltered obstacle, choosing the test from
				// the obstacle's type.
				for (int i = 0; i < ransu; i++)
				{
					for (int j = 0; j < a; j++)
					{
						// Reset per pair, because a case below may set no flag at all.
						hitfb = new bool[4];

						if (utrO[i, j])
						{
							//各種判定
							switch (oapOB.oaList[j].GetNum())
							{
								// Pickups test against runner box set 3 and are skipped once die
								// flag 1 is set, so a collected item cannot be taken twice.
								case 0:
								case 1:
								case 2:
								case 3:
									if (!oapOB.oaList[j].GetDie(1))
									{
										//一次プレイヤー判定
										hitfb[0] = ((_coloal[j][1].x / 2 + _colrucb[i][1].x / 2) >= _coloal[j][0].x - _colrucb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colrucb[i][1].x / 2)) <= _coloal[j][0].x - _colrucb[i][0].x)//X
										&& ((_coloal[j][1].y / 2 + _colrucb[i][1].y / 2) >= _coloal[j][0].y - _colrucb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colrucb[i][1].y / 2)) <= _coloal[j][0].y - _colrucb[i][0].y)//Y
										&& ((_coloal[j][1].z / 2 + _colrucb[i][1].z / 2) >= _coloal[j][0].z - _colrucb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colrucb[i][1].z / 2)) <= _coloal[j][0].z - _colrucb[i][0].z)//Z
											? true : false;//上記ふたつの判定を満たしたら
									}
									break;
								case 4:
								case 5:
								case 6:
								case 7:
								case 8:
								case 9:
								case 10:
								case 11:
								case 12:
									// Types 4-12 test body contact unless die flag 0 is set, and
									// test the runner's set-2 attack box unless die flag 1 is set.
									// OaDie sets both flags, so runners later in this loop stop
									// colliding with a destroyed obstacle in the same frame.
									if (!oapOB.oaList[j].GetDie(0))
									{
										//移動判定
										hitfb[0] = ((_coloal[j][1].x / 2 + _colrual[i][1].x / 2) >= _coloal[j][0].x - _colrual[i][0].x) && ((_coloal[j][1].x / 2 + _colrual[i][1].x / 2) >= _coloal[j][0].x - _colrual[i][0].x) && ((-(_coloal[j][1].x / 2 + _colrual[i][1].x / 2)) <= _coloal[j][0].x - _colrual[i][0].x)//X
										&& ((_coloal[j][1].y / 2 + _colrual[i][1].y / 2) >= _coloal[j][0].y - _colrual[i][0].y) && ((_coloal[j][1].y / 2 + _colrual[i][1].y / 2) >= _coloal[j][0].y - _colrual[i][0].y) && ((-(_coloal[j][1].y / 2 + _colrual[i][1].y / 2)) <= _coloal[j][0].y - _colrual[i][0].y)//Y
										&& ((_coloal[j][1].z / 2 + _colrual[i][1].z / 2) >= _coloal[j][0].z - _colrual[i][0].z) && ((_coloal[j][1].z / 2 + _colrual[i][1].z / 2) >= _coloal[j][0].z - _colrual[i][0].z) && ((-(_coloal[j][1].z / 2 + _colrual[i][1].z / 2)) <= _coloal[j][0].z - _colrual[i][0].z)//Z
											? true : false;//上記ふたつの判定を満たしたら
									}
									// The attack test uses the same 12-time window as runner
									// attacks.
									if (!oapOB.oaList[j].GetDie(1))
									{
										//攻撃判定
										if (rupOB.ruList[i].GetAttackNum() == 1 && rupOB.ruList[i].GetAttackTime() < 12)
										{
											hitfb[1] = ((_coloal[j][1].x / 2 + _colrublb[i][1].x / 2) >= _coloal[j][0].x - _colrublb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colrublb[i][1].x / 2)) <= _coloal[j][0].x - _colrublb[i][0].x)//X
											&& ((_coloal[j][1].y / 2 + _colrublb[i][1].y / 2) >= _coloal[j][0].y - _colrublb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colrublb[i][1].y / 2)) <= _coloal[j][0].y - _colrublb[i][0].y)//Y
											&& ((_coloal[j][1].z / 2 + _colrublb[i][1].z / 2) >= _coloal[j][0].z - _colrublb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colrublb[i][1].z / 2)) <= _coloal[j][0].z - _colrublb[i][0].z)//Z
												? true : false;//上記ふたつの判定を満たしたら
										}
									}
									break;
								case 13:
								case 14:
								case 15:
								case 16:
								case 17:
									// Types 13-17 skip the runner matching GetAct(0) while
									// GetTimer() is below 45, and after that they hit every
									// runner.
									if (!oapOB.oaList[j].GetDie(0))
									{
										//移動判定
										if (i != oapOB.oaList[j].GetAct(0) || oapOB.oaList[j].GetTimer() >= 45)
										{
											hitfb[0] = ((_coloal[j][1].x / 2 + _colrual[i][1].x / 2) >= _coloal[j][0].x - _colrual[i][0].x) && ((_coloal[j][1].x / 2 + _colrual[i][1].x / 2) >= _coloal[j][0].x - _colrual[i][0].x) && ((-(_coloal[j][1].x / 2 + _colrual[i][1].x / 2)) <= _coloal[j][0].x - _colrual[i][0].x)//X
											&& ((_coloal[j][1].y / 2 + _colrual[i][1].y / 2) >= _coloal[j][0].y - _colrual[i][0].y) && ((_coloal[j][1].y / 2 + _colrual[i][1].y / 2) >= _coloal[j][0].y - _colrual[i][0].y) && ((-(_coloal[j][1].y / 2 + _colrual[i][1].y / 2)) <= _coloal[j][0].y - _colrual[i][0].y)//Y
											&& ((_coloal[j][1].z / 2 + _colrual[i][1].z / 2) >= _coloal[j][0].z - _colrual[i][0].z) && ((_coloal[j][1].z / 2 + _colrual[i][1].z / 2) >= _coloal[j][0].z - _colrual[i][0].z) && ((-(_coloal[j][1].z / 2 + _colrual[i][1].z / 2)) <= _coloal[j][0].z - _colrual[i][0].z)//Z
												? true : false;//上記ふたつの判定を満たしたら
										}
									}
									break;
							}

							//接触時画面貫通強制攻撃
							if (hitfb[1] == true)
								{
									// An attack destroys types 4, 7 and 10, giving +3 to human
									// runners. Types 5, 6, 8, 9, 11 and 12 survive and only show a
									// hit spark.
									switch (oapOB.oaList[j].GetNum())
									{
										case 4:
											for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
											{
												cmCC[k].sePlayN(43, rupOB.ruList[i].GetPosWorld());
											}
											OaDieEffect(j, _coloal[j][0], oapOB.oaList[j].GetRotWorld());
											if (i < Game_FinishJudge.playerc)
											{
												rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
											}
											OaDie(j);
											break;
										case 7:
										case 10:
											for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
											{
												cmCC[k].sePlayN(44, rupOB.ruList[i].GetPosWorld());
											}
											OaDieEffect(j, _coloal[j][0], oapOB.oaList[j].GetRotWorld());
											if (i < Game_FinishJudge.playerc)
											{
												rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
											}
											OaDie(j);
											break;
										case 5:
										case 6:
										case 8:
										case 9:
										case 11:
										case 12:
											// Attack time 1 limits the spark and sound to the
											// first frame of the attack.
											if (rupOB.ruList[i].GetAttackTime() == 1)
											{
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(42, rupOB.ruList[i].GetPosWorld());
												}
												OaHitEffect(j, _coloal[j][0], _colrublb[i][0]);
											}
											break;
									}
									//獲得数加算
									if (i == 0 && Game_FinishJudge.gamem == 5)
									{
										// Runner 0 counts destroyed type 4 for mission genre 1,
										// and types 7 or 10 for genre 2.
										switch (oapOB.oaList[j].GetNum())
										{
											case 4:
												if (Game_FinishJudge.misgenre == 1)
												{
													Game_FinishJudge.score += 1;
													bgFJ.DrawScore(0);
												}
												break;
											case 7:
											case 10:
												if (Game_FinishJudge.misgenre == 2)
												{
													Game_FinishJudge.score += 1;
													bgFJ.DrawScore(0);
												}
												break;
										}
									}
								}


								// Body contact. Types 0-3 are collected, and the others break,
								// hurt or are absorbed, depending on barrier, invincibility and
								// boost.
								if (hitfb[0] == true)
								{//非貫通時
									if (oapOB.oaList[j].GetNum() < 4)
									{//ゴッズハット・獲得物
										switch (oapOB.oaList[j].GetNum())
										{
											// The pending points added are 1 for type 0, 3 for
											// type 1 and 30 for type 2. The sound plays only for
											// human runners, but the points go to any runner.
											case 0://ゴッズハット そこらのポイントが8600～8800いきゃいい感じ
												if (i < Game_FinishJudge.playerc) { for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++) { cmCC[k].sePlayN(20, rupOB.ruList[i].GetPosWorld()); } }
												rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 1);
												OaDie(j);
												break;
											case 1://ゴッズハットL そこらのポイントが8600～8800いきゃいい感じ
												if (i < Game_FinishJudge.playerc) { for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++) { cmCC[k].sePlayN(20, rupOB.ruList[i].GetPosWorld()); } }
												rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
												OaDie(j);
												break;
											case 2://ゴールド経験値 そこらのポイントが8600～8800いきゃいい感じ
												if (i < Game_FinishJudge.playerc) { for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++) { cmCC[k].sePlayN(20, rupOB.ruList[i].GetPosWorld()); } }
												rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 30);
												OaDie(j);
												break;
											case 3://ルーレットアイテム
												// A non-zero ruitem means the slot is full, so the
												// item is left in place for someone else. A zero
												// value counts as empty.
												if (Game_RunnerBorn.ruitem[i] != 0)
												{
												}
												else
												{
													if (i < Game_FinishJudge.playerc) { for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++) { cmCC[k].sePlayN(21, rupOB.ruList[i].GetPosWorld()); } }
													// Whatever InputItem(i) returns is stored directly.
													// If it returns 0, the slot stays empty and the next
													// type-3 box can fill it again.
													Game_RunnerBorn.ruitem[i] = rupOB.InputItem(i);
													if (i < Game_FinishJudge.playerc) { bgFJ.DrawItem(i); }
													OaDie(j);
												}
												break;
										}
									}
									else
									{//その他
										// A runner with a barrier breaks types 4-12 for +3 if
										// human, and destroys types 13, 14, 15 and 17 without any
										// penalty.
										if (rupOB.ruList[i].GetABarrier() > 0)
										{
											switch (oapOB.oaList[j].GetNum())
											{
												case 4:
												case 5:
												case 6:
													for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
													{
														cmCC[k].sePlayN(43, rupOB.ruList[i].GetPosWorld());
													}
													OaDieEffect(j, _coloal[j][0], oapOB.oaList[j].GetRotWorld());
													if (i < Game_FinishJudge.playerc)
													{
														rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
													}
													OaDie(j);
													break;
												case 7:
												case 8:
												case 9:
												case 10:
												case 11:
												case 12:
													for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
													{
														cmCC[k].sePlayN(44, rupOB.ruList[i].GetPosWorld());
													}
													OaDieEffect(j, _coloal[j][0], oapOB.oaList[j].GetRotWorld());
													if (i < Game_FinishJudge.playerc)
													{
														rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
													}
													OaDie(j);
													break;
												// These take the runner's body center as the second
												// point, so OaDieEffect places its single spark
												// midway between the obstacle and the runner.
												case 13:
												case 14:
												case 15:
												case 17:
													for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
													{
														cmCC[k].sePlayN(42, rupOB.ruList[i].GetPosWorld());
													}
													OaDieEffect(j, _coloal[j][0], _colrual[i][0]);
													OaDie(j);
													break;
												case 16:
													// Type 16 is removed only for the runner whose index
													// matches GetAct(1). For any other runner it stays
													// in place.
													if (oapOB.oaList[j].GetAct(1) == i)
													{
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(42, rupOB.ruList[i].GetPosWorld());
														}
														OaDieEffect(j, _coloal[j][0], _colrual[i][0]);
														OaDie(j);
													}
													break;
											}
										}
										else if (rupOB.ruList[i].GetMuteki() <= 0 || rupOB.ruList[i].GetBoostTime() > 0 && (oapOB.oaList[j].GetNum() == 4 || oapOB.oaList[j].GetNum() == 7 || oapOB.oaList[j].GetNum() == 10))//無敵時間でないなら
										{
											//ブーストによるバイク貫通
											if (rupOB.ruList[i].GetBoostTime() > 0 && (oapOB.oaList[j].GetNum() == 4 || oapOB.oaList[j].GetNum() == 7 || oapOB.oaList[j].GetNum() == 10))
											{
												//エフェクト処理
												OaDieEffect(j, _coloal[j][0], oapOB.oaList[j].GetRotWorld());
												// This is reached when the runner is not invincible,
												// or when it is boosting into type 4, 7 or 10; &&
												// binds tighter than ||, so boosting alone does not
												// qualify for other types. In the boosting case the
												// obstacle breaks instead of hurting the runner, and
												// its debris was spawned just before this switch.
												switch (oapOB.oaList[j].GetNum())
												{
													case 4:
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(43, rupOB.ruList[i].GetPosWorld());
														}
														if (i < Game_FinishJudge.playerc)
														{
															rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
														}
														OaDie(j);
														break;
													case 7:
													case 10:
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(44, rupOB.ruList[i].GetPosWorld());
														}
														if (i < Game_FinishJudge.playerc)
														{
															rupOB.ruList[i].SetPointAddCount(rupOB.ruList[i].GetPointAddCount() + 3);
														}
														OaDie(j);
														break;
												}
												//獲得数加算
												if (i == 0)
												{
													// Boost breaks count for runner 0 under genre 4 as
													// well as under the genre for that type.
													if (Game_FinishJudge.gamem == 5)
													{
														switch (oapOB.oaList[j].GetNum())
														{
															case 4:
																if (Game_FinishJudge.misgenre == 1 || Game_FinishJudge.misgenre == 4)
																{
																	Game_FinishJudge.score += 1;
																	bgFJ.DrawScore(0);
																}
																break;
															case 7:
															case 10:
																if (Game_FinishJudge.misgenre == 2 || Game_FinishJudge.misgenre == 4)
																{
																	Game_FinishJudge.score += 1;
																	bgFJ.DrawScore(0);
																}
																break;
														}
													}
												}
											}
											else
											{//斬撃エフェクト処理＋ダメージ処理
												// No barrier, no boost break: the runner is hit. A
												// spark is placed between obstacle and runner, and
												// the damage strength depends on the type.
												OaHitEffect(j, _coloal[j][0], _colrual[i][0]);
												switch (oapOB.oaList[j].GetNum())
												{
													case 4://カッター常時貫通
													case 7://チェーンソー
													case 10://槍
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
														}
														// With cpuf true, a CPU runner always gets the light
														// RuDamageSmall knockback, while human runners get
														// the small, medium or large player branch matching
														// the obstacle.
														RuDamageSmall(i, true);
														break;
													case 5:
													case 8:
													case 11:
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
														}
														// A CPU runner is redirected to the light knockback
														// here as well.
														RuDamageMidium(i, true);
														break;
													case 6:
													case 9:
													case 12:
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
														}
														RuDamageLarge(i, true);
														break;
													case 13:
													case 14:
													case 15:
													case 16:
													case 17:
														for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
														{
															cmCC[k].sePlayN(18, rupOB.ruList[i].GetPosWorld());
														}
														// False keeps CPU runners on the medium player
														// branch for these hazard types.
														RuDamageMidium(i, false);
														break;
												}

												//獲得数加算
												switch (oapOB.oaList[j].GetNum())
												{
													// Hazards cost 5 pending points (20 for type 16),
													// clamped at minus rupoint the same way as rams, and
													// are then removed. Type 16 is removed only for the
													// runner matching GetAct(1).
													case 13:
													case 14:
													case 15:
													case 17:
														rupOB.ruList[i].SetPointAddCount(Mathf.Max(rupOB.ruList[i].GetPointAddCount() - 5, -Game_RunnerBorn.rupoint[i]));
														OaDie(j);
														break;
													case 16:
														rupOB.ruList[i].SetPointAddCount(Mathf.Max(rupOB.ruList[i].GetPointAddCount() - 20, -Game_RunnerBorn.rupoint[i]));
														if (oapOB.oaList[j].GetAct(1) == i)
														{
															OaDie(j);
														}
														break;
												}
												// Under genre 6, runner 0 counts each hit taken from
												// the listed types.
												if (i == 0)
												{
													if (Game_FinishJudge.gamem == 5)
													{
														switch (oapOB.oaList[j].GetNum())
														{
															case 4:
															case 5:
															case 6:
															case 7:
															case 8:
															case 9:
															case 10:
															case 11:
															case 12:
															case 17:
																if (Game_FinishJudge.misgenre == 6)
																{
																	Game_FinishJudge.score += 1;
																}
																break;
														}
													}
												}
												// Under genre 5, the score rises when any runner
												// other than 0 is hit by type 13.
												if (i != 0)
												{
													if (Game_FinishJudge.gamem == 5)
													{
														if (Game_FinishJudge.misgenre == 5)
														{
															if (oapOB.oaList[j].GetNum() == 13)
															{
																Game_FinishJudge.score += 1;
																bgFJ.DrawScore(0);
															}
														}
													}
												}
											}
										}
										else
										{//無敵中なら攻撃オブジェを滅殺
											// While invincible and not boost-breaking, the runner
											// removes hazards 13-17 with no penalty, applying the
											// same GetAct(1) rule for type 16. Types 4-12 are left
											// untouched.
											switch (oapOB.oaList[j].GetNum())
											{
												case 13:
												case 14:
												case 15:
												case 17:
													OaDie(j);
													break;
												case 16:
													if (oapOB.oaList[j].GetAct(1) == i)
													{
														OaDie(j);
													}
													break;
											}
										}
									}
							}
						}

					}
				}

				//CPUの攻撃判断（ランナー同士）
				for (int i = 0; i < ransu - 1; i++)
				{
					for (int j = i + 1; j < ransu; j++)
					{
						// Reuses the Z prefilter from the hit pass. Each runner of the pair is
						// considered separately as an attacker.
						if (utr[i, j])
						{
							// The attacker must be a CPU runner that is idle (attack number 0),
							// has at most 10 invincibility left and has rullap above 0.
							if (rupOB.ruList[i].GetAttackNum() == 0 && rupOB.ruList[i].GetMuteki() <= 10 && Game_RunnerBorn.rullap[i] > 0 && i >= Game_FinishJudge.playerc)
							{
								// In mission mode, CPU attacks stop once gamef reaches 2.
								if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
								{
									if (rupOB.ruList[j].GetMuteki() <= 0)
									{
										// A human target is always considered, and a CPU target
										// only on a 1-in-3 roll.
										if (j < Game_FinishJudge.playerc || Random.Range(0, 3) == 0)
										{
											// The attack box must already overlap the target's
											// body. The final roll succeeds with chance 1 in (155
											// - 25 * comlevel): 1/155 at level 0 and 1/80 at level
											// 3. It also needs no boost and no damage time.
											if (((_colrual[j][1].x / 2 + _colruAl[i][1].x / 2) >= _colrual[j][0].x - _colruAl[i][0].x) && ((-(_colrual[j][1].x / 2 + _colruAl[i][1].x / 2)) <= _colrual[j][0].x - _colruAl[i][0].x)//X
											&& ((_colrual[j][1].y / 2 + _colruAl[i][1].y / 2) >= _colrual[j][0].y - _colruAl[i][0].y) && ((-(_colrual[j][1].y / 2 + _colruAl[i][1].y / 2)) <= _colrual[j][0].y - _colruAl[i][0].y)//Y
											&& ((_colrual[j][1].z / 2 + _colruAl[i][1].z / 2) >= _colrual[j][0].z - _colruAl[i][0].z) && ((-(_colrual[j][1].z / 2 + _colruAl[i][1].z / 2)) <= _colrual[j][0].z - _colruAl[i][0].z)//Z
											&& Random.Range(0, 155 - Game_FinishJudge.comlevel * 25) == 0 && rupOB.ruList[i].GetBoostTime() <= 0 && rupOB.ruList[i].GetDamageTime() <= 0)
											{
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													// The voice sound index comes from the character's
													// b_rusound entry 1 plus 22. Setting the attack
													// number to 1 starts the attack that the hit pass
													// checks on later frames.
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 1] + 22, rupOB.ruList[i].GetPosWorld());
												}
												rupOB.ruList[i].SetAttackNum(1);
											}
										}
									}
								}
							}
							// Mirror check, with j as the possible CPU attacker against i.
							if (rupOB.ruList[j].GetAttackNum() == 0 && rupOB.ruList[j].GetMuteki() <= 10 && Game_RunnerBorn.rullap[j] > 0 && j >= Game_FinishJudge.playerc)
							{
								if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
								{
									if (rupOB.ruList[i].GetMuteki() <= 0)
									{
										if (i < Game_FinishJudge.playerc || Random.Range(0, 3) == 0)
										{
											if (((_colrual[i][1].x / 2 + _colruAl[j][1].x / 2) >= _colrual[i][0].x - _colruAl[j][0].x) && ((-(_colrual[i][1].x / 2 + _colruAl[j][1].x / 2)) <= _colrual[i][0].x - _colruAl[j][0].x)//X
											&& ((_colrual[i][1].y / 2 + _colruAl[j][1].y / 2) >= _colrual[i][0].y - _colruAl[j][0].y) && ((-(_colrual[i][1].y / 2 + _colruAl[j][1].y / 2)) <= _colrual[i][0].y - _colruAl[j][0].y)//Y
											&& ((_colrual[i][1].z / 2 + _colruAl[j][1].z / 2) >= _colrual[i][0].z - _colruAl[j][0].z) && ((-(_colrual[i][1].z / 2 + _colruAl[j][1].z / 2)) <= _colrual[i][0].z - _colruAl[j][0].z)//Z
											&& Random.Range(0, 155 - Game_FinishJudge.comlevel * 25) == 0 && rupOB.ruList[j].GetBoostTime() <= 0 && rupOB.ruList[j].GetDamageTime() <= 0)
											{
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[j], 1] + 22, rupOB.ruList[j].GetPosWorld());
												}
												rupOB.ruList[j].SetAttackNum(1);
											}
										}
									}
								}
							}
						}
					}
				}

				//CPUの回避・攻撃判断（障害物）
				for (int i = 0; i < ransu; i++)
				{
					// Lets eligible runners react to nearby obstacles by jumping or attacking.
					// Most cases use the runner's set-4 box as the trigger zone.
					for (int j = 0; j < a; j++)
					{
						if (utrO[i, j])
						{
							// Each case decides it by a random draw against how far the runner's
							// ruforwardl is from a reference runner.
							bool fwd;//先行具合による判断
							switch (oapOB.oaList[j].GetNum())
							{
								case 4:
								case 7:
								case 10:
									// A runner is eligible if it is a CPU runner, its rullap is at
									// or below 0, or mission mode has reached gamef 2. So human
									// runners are also steered in those states.
									if (!oapOB.oaList[j].GetDie(0) && (i >= Game_FinishJudge.playerc || Game_RunnerBorn.rullap[i] <= 0 || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.gamef >= 2))
									&& ((_coloal[j][1].x / 2 + _colruscb[i][1].x / 2) >= _coloal[j][0].x - _colruscb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colruscb[i][1].x / 2)) <= _coloal[j][0].x - _colruscb[i][0].x)//X
									&& ((_coloal[j][1].y / 2 + _colruscb[i][1].y / 2) >= _coloal[j][0].y - _colruscb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colruscb[i][1].y / 2)) <= _coloal[j][0].y - _colruscb[i][0].y)//Y
									&& ((_coloal[j][1].z / 2 + _colruscb[i][1].z / 2) >= _coloal[j][0].z - _colruscb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colruscb[i][1].z / 2)) <= _coloal[j][0].z - _colruscb[i][0].z)//Z
									&& Random.Range(0, 4 - Game_FinishJudge.comlevel) != -1)
									{
										if (Game_FinishJudge.playerc < 2)
										{
											// Random.Range(-140, 1) yields -140..0, so fwd is
											// always true when the reference ruforwardl minus this
											// runner's ruforwardl is 0 or more. For example, with
											// a difference of -80, only draws from -140 to -80
											// pass: 61 of 141 values.
											fwd = Random.Range(-140, 1) <= Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[i];
										}
										else
										{
											fwd = Random.Range(-140, 1) <= (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[i];
										}
										if (fwd && rupOB.ruList[i].GetDamageTime() <= 0)
										{
											// A grounded runner jumps over the blade types. One
											// already in the air and falling attacks instead, if
											// it is neither attacking nor boosting.
											if (rupOB.ruList[i].GetJump() == 0)
											{
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 0] * 2 + 8, rupOB.ruList[i].GetPosWorld());
												}
												rupOB.ruList[i].SetJump(1);
												// The jump keeps the X and Z of CVec and sets the
												// upward speed to GetPfJumpHeight() times
												// GetPfFallDash().
												rupOB.ruList[i].SetCVec(new Vector3(rupOB.ruList[i].GetCVec().x, rupOB.ruList[i].GetPfJumpHeight() * rupOB.ruList[i].GetPfFallDash(), rupOB.ruList[i].GetCVec().z));
											}
											else if (rupOB.ruList[i].GetJump() == 1 && rupOB.ruList[i].GetVec().y < 0 && rupOB.ruList[i].GetAttackNum() == 0 && rupOB.ruList[i].GetBoostTime() <= 0)
											{
												// The attack uses the same voice index rule as the
												// CPU runner attacks.
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 1] + 22, rupOB.ruList[i].GetPosWorld());
												}
												rupOB.ruList[i].SetAttackNum(1);
											}
										}
									}
									break;
								case -1:
									// Uses the set-2 attack box and die flag 1. The runner attacks
									// first, and jumps only after an attack has passed time 12
									// while still grounded.
									if (!oapOB.oaList[j].GetDie(1) && (i >= Game_FinishJudge.playerc || Game_RunnerBorn.rullap[i] <= 0 || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.gamef >= 2))
									&& ((_coloal[j][1].x / 2 + _colrublb[i][1].x / 2) >= _coloal[j][0].x - _colrublb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colrublb[i][1].x / 2)) <= _coloal[j][0].x - _colrublb[i][0].x)//X
									&& ((_coloal[j][1].y / 2 + _colrublb[i][1].y / 2) >= _coloal[j][0].y - _colrublb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colrublb[i][1].y / 2)) <= _coloal[j][0].y - _colrublb[i][0].y)//Y
									&& ((_coloal[j][1].z / 2 + _colrublb[i][1].z / 2) >= _coloal[j][0].z - _colrublb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colrublb[i][1].z / 2)) <= _coloal[j][0].z - _colrublb[i][0].z)//Z
									&& Random.Range(0, 4 - Game_FinishJudge.comlevel) != -1)
									{
										if (Game_FinishJudge.playerc < 2)
										{
											fwd = Random.Range(-140, 1) <= Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[i];
										}
										else
										{
											fwd = Random.Range(-140, 1) <= (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[i];
										}
										if (fwd && rupOB.ruList[i].GetDamageTime() <= 0)
										{
											if (rupOB.ruList[i].GetAttackNum() == 0 && rupOB.ruList[i].GetBoostTime() <= 0)
											{
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 1] + 22, rupOB.ruList[i].GetPosWorld());
												}
												rupOB.ruList[i].SetAttackNum(1);
											}
											else if (rupOB.ruList[i].GetAttackNum() != 0 && rupOB.ruList[i].GetAttackTime() >= 12 && rupOB.ruList[i].GetJump() == 0)
											{
												// Jump voice index: the character's b_rusound entry
												// 0 times 2, plus 8.
												for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
												{
													cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 0] * 2 + 8, rupOB.ruList[i].GetPosWorld());
												}
												rupOB.ruList[i].SetJump(1);
												rupOB.ruList[i].SetCVec(new Vector3(rupOB.ruList[i].GetCVec().x, rupOB.ruList[i].GetPfJumpHeight() * rupOB.ruList[i].GetPfFallDash(), rupOB.ruList[i].GetCVec().z));
											}
										}
									}
									break;
								case 5:
								case 6:
								case 8:
								case 9:
								case 11:
								case 12:
									// The heavier blade types are only ever jumped over, never
									// attacked.
									if (!oapOB.oaList[j].GetDie(0) && (i >= Game_FinishJudge.playerc || Game_RunnerBorn.rullap[i] <= 0 || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.gamef >= 2))
									&& ((_coloal[j][1].x / 2 + _colruscb[i][1].x / 2) >= _coloal[j][0].x - _colruscb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colruscb[i][1].x / 2)) <= _coloal[j][0].x - _colruscb[i][0].x)//X
									&& ((_coloal[j][1].y / 2 + _colruscb[i][1].y / 2) >= _coloal[j][0].y - _colruscb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colruscb[i][1].y / 2)) <= _coloal[j][0].y - _colruscb[i][0].y)//Y
									&& ((_coloal[j][1].z / 2 + _colruscb[i][1].z / 2) >= _coloal[j][0].z - _colruscb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colruscb[i][1].z / 2)) <= _coloal[j][0].z - _colruscb[i][0].z)//Z
									&& Random.Range(0, 4 - Game_FinishJudge.comlevel) != -1)
									{
										if (Game_FinishJudge.playerc < 2)
										{
											fwd = Random.Range(-140, 1) <= Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[i];
										}
										else
										{
											fwd = Random.Range(-140, 1) <= (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[i];
										}
										// The jump needs the runner grounded and not in damage
										// time, like every jump in this pass.
										if (fwd && rupOB.ruList[i].GetDamageTime() <= 0 && rupOB.ruList[i].GetJump() == 0)
										{
											for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
											{
												cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 0] * 2 + 8, rupOB.ruList[i].GetPosWorld());
											}
											rupOB.ruList[i].SetJump(1);
											rupOB.ruList[i].SetCVec(new Vector3(rupOB.ruList[i].GetCVec().x, rupOB.ruList[i].GetPfJumpHeight() * rupOB.ruList[i].GetPfFallDash(), rupOB.ruList[i].GetCVec().z));
										}
									}
									break;
								case 13:
								case 14:
								case 15:
								case 16:
									// Types 13-16 add a gate of 1 in (40 - 10 * comlevel): 1/40 at
									// level 0 up to 1/10 at level 3.
									if (!oapOB.oaList[j].GetDie(0) && (i >= Game_FinishJudge.playerc || Game_RunnerBorn.rullap[i] <= 0 || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.gamef >= 2))
									&& ((_coloal[j][1].x / 2 + _colruscb[i][1].x / 2) >= _coloal[j][0].x - _colruscb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colruscb[i][1].x / 2)) <= _coloal[j][0].x - _colruscb[i][0].x)//X
									&& ((_coloal[j][1].y / 2 + _colruscb[i][1].y / 2) >= _coloal[j][0].y - _colruscb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colruscb[i][1].y / 2)) <= _coloal[j][0].y - _colruscb[i][0].y)//Y
									&& ((_coloal[j][1].z / 2 + _colruscb[i][1].z / 2) >= _coloal[j][0].z - _colruscb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colruscb[i][1].z / 2)) <= _coloal[j][0].z - _colruscb[i][0].z)//Z
									&& Random.Range(0, 40 - Game_FinishJudge.comlevel * 10) == 0)
									{
										if (Game_FinishJudge.playerc < 2)
										{
											fwd = Random.Range(-140, 1) <= Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[i];
										}
										else
										{
											fwd = Random.Range(-140, 1) <= (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[i];
										}
										if (fwd && rupOB.ruList[i].GetDamageTime() <= 0 && rupOB.ruList[i].GetJump() == 0)
										{
											for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
											{
												cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 0] * 2 + 8, rupOB.ruList[i].GetPosWorld());
											}
											rupOB.ruList[i].SetJump(1);
											rupOB.ruList[i].SetCVec(new Vector3(rupOB.ruList[i].GetCVec().x, rupOB.ruList[i].GetPfJumpHeight() * rupOB.ruList[i].GetPfFallDash(), rupOB.ruList[i].GetCVec().z));
										}
									}
									break;
								case 17:
									// Type 17 uses 1 in (20 - 5 * comlevel): 1/20 at level 0 up to
									// 1/5 at level 3.
									if (!oapOB.oaList[j].GetDie(0) && (i >= Game_FinishJudge.playerc || Game_RunnerBorn.rullap[i] <= 0 || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.gamef >= 2))
									&& ((_coloal[j][1].x / 2 + _colruscb[i][1].x / 2) >= _coloal[j][0].x - _colruscb[i][0].x) && ((-(_coloal[j][1].x / 2 + _colruscb[i][1].x / 2)) <= _coloal[j][0].x - _colruscb[i][0].x)//X
									&& ((_coloal[j][1].y / 2 + _colruscb[i][1].y / 2) >= _coloal[j][0].y - _colruscb[i][0].y) && ((-(_coloal[j][1].y / 2 + _colruscb[i][1].y / 2)) <= _coloal[j][0].y - _colruscb[i][0].y)//Y
									&& ((_coloal[j][1].z / 2 + _colruscb[i][1].z / 2) >= _coloal[j][0].z - _colruscb[i][0].z) && ((-(_coloal[j][1].z / 2 + _colruscb[i][1].z / 2)) <= _coloal[j][0].z - _colruscb[i][0].z)//Z
									&& Random.Range(0, 20 - Game_FinishJudge.comlevel * 5) == 0)
									{
										if (Game_FinishJudge.playerc < 2)
										{
											fwd = Random.Range(-140, 1) <= Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[i];
										}
										else
										{
											fwd = Random.Range(-140, 1) <= (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[i];
										}
										if (fwd && rupOB.ruList[i].GetJump() == 0 && rupOB.ruList[i].GetDamageTime() <= 0)
										{
											for (int k = 0; k < Mathf.Max(Game_FinishJudge.playerc, 1); k++)
											{
												cmCC[k].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[i], 0] * 2 + 8, rupOB.ruList[i].GetPosWorld());
											}
											rupOB.ruList[i].SetJump(1);
											rupOB.ruList[i].SetCVec(new Vector3(rupOB.ruList[i].GetCVec().x, rupOB.ruList[i].GetPfJumpHeight() * rupOB.ruList[i].GetPfFallDash(), rupOB.ruList[i].GetCVec().z));
										}
									}
									break;
							}
						}
					}
				}
			}
		}
    }

	//ペナルティ処理群
	private void RuDamageSmall(int id, bool cpuf)
	{
		//プレイヤー側モーション決定
		rupOB.ruList[id].SetJump(1);
		// Knockback for a light hit. The runner is put into the jump state, and its forward speed
		// is capped by gg scaled by eff; eff is 1.0, 1.125, 1.25 or 1.375 for comlevel 0-3, and
		// any other level keeps 1.0.
		float gg = 0.0465f;
		float eff = 1.0f;
		if (Game_FinishJudge.comlevel == 0) { eff = 1.0f; }
		if (Game_FinishJudge.comlevel == 1) { eff = 1.125f; }
		if (Game_FinishJudge.comlevel == 2) { eff = 1.25f; }
		if (Game_FinishJudge.comlevel == 3) { eff = 1.375f; }
		// The CPU branch needs both a CPU index and cpuf true. It keeps 4/5 of the forward speed
		// and gets the lower upward speed. Every other call takes the player branch.
		if (id >= Game_FinishJudge.playerc & cpuf)
        {
			// The new Z is the smallest of gg*eff*4/5, CVec.z*4/5 and CVec.z-0.016, floored at 0.
			// For example, at level 0 with CVec.z 0.05, that is min(0.0372, 0.04, 0.034) = 0.034.
			// With CVec.z 0.01, it becomes 0.
			rupOB.ruList[id].SetCVec(new Vector3(rupOB.ruList[id].GetCVec().x, 0.0234375f, Mathf.Max(Mathf.Min(Mathf.Min(gg * eff / 5 * 4, rupOB.ruList[id].GetCVec().z / 5 * 4), rupOB.ruList[id].GetCVec().z - 0.016f), 0f)));
			rupOB.ruList[id].SetDamageTime(1);
			rupOB.ruList[id].SetMuteki(60);
			rupOB.ruList[id].SetAttackNum(0);
			rupOB.ruList[id].SetAttackTime(0);
			rupOB.ruList[id].SetBoostTime(0);
		}
		else
		{
			// Player branch: higher upward speed and 3/5 caps. With the same 0.05 at level 0,
			// min(0.0279, 0.03, 0.034) gives 0.0279. Damage time 1 and 60 invincibility in both
			// branches, and any attack and boost are cancelled.
			rupOB.ruList[id].SetCVec(new Vector3(rupOB.ruList[id].GetCVec().x, 0.046875f, Mathf.Max(Mathf.Min(Mathf.Min(gg * eff / 5 * 3, rupOB.ruList[id].GetCVec().z / 5 * 3), rupOB.ruList[id].GetCVec().z - 0.016f), 0f)));
			rupOB.ruList[id].SetDamageTime(1);
			rupOB.ruList[id].SetMuteki(60);
			rupOB.ruList[id].SetAttackNum(0);
			rupOB.ruList[id].SetAttackTime(0);
			rupOB.ruList[id].SetBoostTime(0);
		}
	}
	/// <summary>
	/// For a CPU runner with cpuf true, this falls back to the light knockback. Otherwise it uses
	/// the low upward speed with the 3/5 caps and damage time 20.
	/// </summary>
	private void RuDamageMidium(int id, bool cpuf)
	{
		float gg = 0.0465f;
		float eff = 1.0f;
		if (Game_FinishJudge.comlevel == 0) { eff = 1.0f; }
		if (Game_FinishJudge.comlevel == 1) { eff = 1.125f; }
		if (Game_FinishJudge.comlevel == 2) { eff = 1.25f; }
		if (Game_FinishJudge.comlevel == 3) { eff = 1.375f; }
		if (id >= Game_FinishJudge.playerc & cpuf)
		{
			RuDamageSmall(id, true);
		}
		else
        {
			//プレイヤー側モーション決定
			rupOB.ruList[id].SetJump(1);
			rupOB.ruList[id].SetCVec(new Vector3(rupOB.ruList[id].GetCVec().x, 0.0234375f, Mathf.Max(Mathf.Min(Mathf.Min(gg * eff / 5 * 3, rupOB.ruList[id].GetCVec().z / 5 * 3), rupOB.ruList[id].GetCVec().z - 0.016f), 0f)));
			// The damage time of 20 also blocks the CPU reaction pass, which requires a damage
			// time of 0 or less.
			rupOB.ruList[id].SetDamageTime(20);
			rupOB.ruList[id].SetMuteki(60);
			rupOB.ruList[id].SetAttackNum(0);
			rupOB.ruList[id].SetAttackTime(0);
			rupOB.ruList[id].SetBoostTime(0);
		}
	}
	/// <summary>
	/// Same structure as the medium hit, but with the higher upward speed and damage time 40.
	/// </summary>
	private void RuDamageLarge(int id, bool cpuf)
	{
		float gg = 0.0465f;
		float eff = 1.0f;
		if (Game_FinishJudge.comlevel == 0) { eff = 1.0f; }
		if (Game_FinishJudge.comlevel == 1) { eff = 1.125f; }
		if (Game_FinishJudge.comlevel == 2) { eff = 1.25f; }
		if (Game_FinishJudge.comlevel == 3) { eff = 1.375f; }
		if (id >= Game_FinishJudge.playerc & cpuf)
		{
			RuDamageSmall(id, true);
		}
		else
        {
			//プレイヤー側モーション決定
			rupOB.ruList[id].SetJump(1);
			rupOB.ruList[id].SetCVec(new Vector3(rupOB.ruList[id].GetCVec().x, 0.046875f, Mathf.Max(Mathf.Min(Mathf.Min(gg * eff / 5 * 3, rupOB.ruList[id].GetCVec().z / 5 * 3), rupOB.ruList[id].GetCVec().z - 0.016f), 0f)));
			rupOB.ruList[id].SetDamageTime(40);
			rupOB.ruList[id].SetMuteki(60);
			rupOB.ruList[id].SetAttackNum(0);
			rupOB.ruList[id].SetAttackTime(0);
			rupOB.ruList[id].SetBoostTime(0);
		}
	}
	//エフェクト群
	private void OaHitEffect(int id, Vector3 pos, Vector3 rpos)
	{
		// Spawns a single spark midway between pos and rpos: kind 3 for types 4-12, kind 4 for
		// 13-17. Any other type gets no effect.
		switch (oapOB.oaList[id].GetNum())
		{
			case 4://カッター
			case 5:
			case 6:
			case 7://チェーンソー
			case 8:
			case 9:
			case 10://槍
			case 11:
			case 12:
				obpOB.ObjectBBorn(3, false, (pos.x + rpos.x) / 2, (pos.y + rpos.y) / 2, (pos.z + rpos.z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
				break;
			case 13://巡回ロボット
			case 14://地雷
			case 15://レーザー壁
			case 16://サーチライト
			case 17://大岩
				obpOB.ObjectBBorn(4, false, (pos.x + rpos.x) / 2, (pos.y + rpos.y) / 2, (pos.z + rpos.z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
				break;
		}
	}

	private void OaDieEffect(int id, Vector3 pos, Vector3 rpos)
	{
		// Spawns debris for a destroyed obstacle. For types 4-12, callers pass the obstacle's
		// world rotation as rpos, and its X and Y go through as extra parameters.
		switch (oapOB.oaList[id].GetNum())
		{
			case 4://カッター
				for (int i = 0; i < 4; i++)
				{
					// Four kind-5 pieces per break, differing only in the last array value i*2-3,
					// which gives -3, -1, 1 and 3. The color triple depends on the type group.
					obpOB.ObjectBBorn(5, false, pos.x, pos.y, pos.z, rpos.x, rpos.y, 0, new float[]{ 255, 255, 204, i * 2 - 3 });
				}
				break;
			case 7://チェーンソー
			case 10://槍
				for (int i = 0; i < 4; i++)
				{
					obpOB.ObjectBBorn(5, false, pos.x, pos.y, pos.z, rpos.x, rpos.y, 0, new float[]{ 102, 255, 204, i * 2 - 3 });
				}
				break;
			case 5:
			case 8:
			case 11:
				for (int i = 0; i < 4; i++)
				{
					obpOB.ObjectBBorn(5, false, pos.x, pos.y, pos.z, rpos.x, rpos.y, 0, new float[]{ 224, 224, 224, i * 2 - 3 });
				}
				break;
			case 6:
			case 9:
			case 12:
				for (int i = 0; i < 4; i++)
				{
					obpOB.ObjectBBorn(5, false, pos.x, pos.y, pos.z, rpos.x, rpos.y, 0, new float[]{ 120, 120, 120, i * 2 - 3 });
				}
				break;
			case 13://巡回ロボット
			case 14://地雷
			case 15://レーザー壁
			case 16://サーチライト
			case 17://大岩
				obpOB.ObjectBBorn(4, false, (pos.x + rpos.x) / 2, (pos.y + rpos.y) / 2, (pos.z + rpos.z) / 2, 0, 0, 0, new float[]{ 255, 255, 255 });
				break;
		}
	}
	//滅殺
	private void OaDie(int id)
	{
		// Marks the obstacle destroyed by setting both die flags, which every test in Update
		// checks, and starts a die time of 70 for pickups or 90 for the other types. Types outside
		// 0-17 are left unchanged.
		switch (oapOB.oaList[id].GetNum())
		{
			case 0:
			case 1:
			case 2:
			case 3:
				oapOB.oaList[id].SetDie(0, true);
				oapOB.oaList[id].SetDie(1, true);
				oapOB.oaList[id].SetDieTime(70);
				break;
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
				oapOB.oaList[id].SetDie(0, true);
				oapOB.oaList[id].SetDie(1, true);
				oapOB.oaList[id].SetDieTime(90);
				break;
			case 13://巡回ロボット
			case 14://地雷
			case 15://レーザー壁
			case 16://サーチライト
			case 17://大岩
				oapOB.oaList[id].SetDie(0, true);
				oapOB.oaList[id].SetDie(1, true);
				oapOB.oaList[id].SetDieTime(90);
				break;
		}
	}

	/// <summary>
	/// Two camera-controller slots, filled in Start. Each sound request is sent to every active one
	/// with the source's world position.
	/// </summary>
	private Game_CameraCtrl[] cmCC = new Game_CameraCtrl[2];
}
