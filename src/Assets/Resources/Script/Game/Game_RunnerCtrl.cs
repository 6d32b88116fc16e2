/*
 * Runs one runner of a lap race on a track held in Game_StageInit tables. ListUpdate is the
 * per-frame step. It reads buffered input or runs the computer logic, ticks timers, applies
 * gravity, queued points and item effects, and moves the runner in track space. It then wraps
 * laps, judges a finish or mission result, and converts the track position to world space. SetID
 * must store ruid before ResetStatus, which caches scene objects on its first call, then loads
 * sprites, derives stats and resets every counter and the grid position. InAnime picks frame
 * indices each step and LookCamera turns them into sprites per player camera, while the Set/Get
 * methods let other objects, including UseItem on another runner, reach this runner's state.
 */
using UnityEngine;

using System;

/// <summary>
/// One instance per runner. ruid selects its slot in the static arrays of Game_RunnerBorn, and any
/// ruid below Game_FinishJudge.playerc is treated as human-controlled with its own HUD and
/// messages.
/// </summary>
public class Game_RunnerCtrl : MonoBehaviour
{
	/// <summary>
	/// Movement stats computed by ResetStatus from the character stat table for humans or from
	/// difficulty tables for computer runners. No setter writes them, so they stay fixed until the
	/// next ResetStatus.
	/// </summary>
	private float pfrs;
	private float pfrd;
	private float pfhs;
	private float pfjh;
	private float pffd;
	private int pfal;
	private int pfar;
	private int pfboostt;
	private int pfboostc;
	
	/// <summary>
	/// Per-runner state reset by ResetStatus. The timers count down one per frame in ListUpdate,
	/// ruj is 1 while the runner is off the ground, and rustartd goes 0, 1, 2 through the
	/// start-dash window.
	/// </summary>
	private int ruid;
	private int ruatn;
	private int ruatt;
	private int ruitemt;
	private int ruboostt;
	private int rudamt;
	private int rumutd;
	private int ruj;
	private int ruptaddc;
	private int ruptaddt;
	/// <summary>
	/// True while a forward crossing of track index 0 must not count as a lap. It is set at the
	/// grid and by a backward crossing, and cleared by the next forward crossing.
	/// </summary>
	private bool rurgl;
	private int rustartd;
	
	/// <summary>
	/// Track-space position. x is the lateral offset clamped to the road edges, y is the height
	/// above the road with 0 as the ground, and z is a segment index that wraps at
	/// Game_StageInit.roadc.
	/// </summary>
	private float rux;
	private float ruy;
	private float ruz;
	/// <summary>
	/// ruv* is this frame's displacement, rebuilt from zero each ListUpdate out of the carried
	/// velocity rucv*, the slip angle and segment rules. rucv* persists between frames.
	/// </summary>
	private float ruvx;
	private float ruvy;
	private float ruvz;
	private float rucvx;
	private float rucvy;
	private float rucvz;
	/// <summary>
	/// Slip angle in degrees. Entering a segment subtracts that segment's road[.,1] value, and each
	/// frame it decays toward zero at a rate chosen by comlevel.
	/// </summary>
	private float rusla;
	
	/// <summary>
	/// Effect timers counted down one per frame in ListUpdate. UseItem sets most of them to 360, so
	/// an effect lasts 360 frames unless refreshed or cleared by HitMissile.
	/// </summary>
	private int ruabarr;
	private int ruamagn;
	private int ruabisc;
	private int ruacatc;
	private int rudcatc;
	private int ruabdri;
	private int ruafake;
	private int rudrobg;
	private int rudrobr;
	private int rudrobb;
	private int rudmiss;
	
	/// <summary>
	/// World-space position and rotation written by InWorldPos. They place ruTR and the radar
	/// marker, and every positional sound in this class plays at them.
	/// </summary>
	private float rux_w;
	private float ruy_w;
	private float ruz_w;
	private float rurx_w;
	private float rury_w;
	private float rurz_w;
	
	/// <summary>
	/// Collision data in groups of six values (three offsets then three extents), returned by
	/// GetColP: ca 0 reads the *d group, 1 the *a group, 2 the *b group, 3 the *g group and 4 the
	/// *j group.
	/// </summary>
	private float pxd;
	private float pyd;
	private float pzd;
	private float wd;
	private float hd;
	private float ld;
	
	private float pxa;
	private float pya;
	private float pza;
	private float wa;
	private float ha;
	private float la;
	
	private float pxb;
	private float pyb;
	private float pzb;
	private float wb;
	private float hb;
	private float lb;
	
	/// <summary>
	/// The *g group equals the *d group except while ruamagn runs, when UseItem case 4 makes every
	/// value four times larger. It is copied back from *d when ruamagn expires and in HitMissile.
	/// </summary>
	private float pxg;
	private float pyg;
	private float pzg;
	private float wg;
	private float hg;
	private float lg;
	
	private float pxj;
	private float pyj;
	private float pzj;
	private float wj;
	private float hj;
	private float lj;
	
	/// <summary>
	/// ruTR is moved to the world position each frame. rurTR is the radar marker placed at (rux_w,
	/// 2, ruz_w).
	/// </summary>
	private Transform ruTR;
	private Transform rurTR;
	private Transform radarcTR;
	
	/// <summary>
	/// Components found once by scene-object name on the first ResetStatus call and reused
	/// afterwards.
	/// </summary>
	private Game_RunnerBorn rupOB;
	private Game_ObjectABorn oapOB;
	private Game_ObjectBBorn obpOB;
	private Game_MessageDraw msMD;
	private Game_FinishJudge bgFJ;
	private SoundManager soundM;
	
	/// <summary>
	/// Per-frame step. It does nothing when gamef is 4 and skips everything but the zeroing below
	/// while paused. Steps run in a fixed order: mission penalties, input buffer, start dash,
	/// control, gravity, point queue, timers, velocity assembly, edge clamp, slip, landing, lap
	/// wrap, mission checks, integration. Later steps read values that earlier steps set in the
	/// same frame, so reordering changes behavior.
	/// </summary>
	public void ListUpdate()
	{
		if (Game_FinishJudge.gamef != 4)
		{
			// The displacement is zeroed before the pause check, so a value written through SetVec
			// survives at most until the next call.
			ruvx = 0;
			ruvy = 0;
			ruvz = 0;
			
			// Mission penalties for runner 0. Genre 7 strips any held item every frame, and genre
			// 8 cancels queued points and zeroes the count, so neither resource can be kept.
			if (ruid == 0 && Game_FinishJudge.gamem == 5)
			{
				switch (Game_FinishJudge.misgenre)
				{
					case 7:
					if (Game_RunnerBorn.ruitem[ruid] != 0)
					{
						Game_RunnerBorn.ruitem[ruid] = 0;
						if (ruid < Game_FinishJudge.playerc)
						{
							bgFJ.DrawItem(ruid);
						}
					}
					break;
					
					case 8:
					ruptaddc = 0;
					
					if (Game_RunnerBorn.rupoint[ruid] > 0)
					{
						Game_RunnerBorn.rupoint[ruid] = 0;
						bgFJ.DrawPoint(ruid, 0);
					}
					break;
				}
			}
			
			if (!Game_FinishJudge.pausef)
			{
				int a;
				
				// Input buffer for four actions read from layer 1, button indices 5 to 8. A press
				// sets the counter to 6 and later frames count it down, so RunnerPl still sees the
				// press for 6 frames (the press frame plus five) and consumes it by zeroing.
				if (ruid < Game_FinishJudge.playerc)
				{
					for (a = 0; a < btn_hojoc.Length; a++)
					{
						if (btn_hojoc[a] > 0)
						{
							btn_hojoc[a]--;
						}

						if (Game_GetButton.btn[ruid, 1, a + 5])
						{
							btn_hojoc[a] = 6;
						}
					}
				}
				
				if (ruid < Game_FinishJudge.playerc)
				{
					RunnerPl_Start();
				}
				else
				{
					RunnerCp_Start();
				}
				
				// Control starts once gamef leaves 0. A human with laps left uses RunnerPl only
				// while gamef is 1. After finishing, or once gamef passes 1, the computer logic
				// drives the runner instead.
				if (Game_FinishJudge.gamef != 0)
				{
					if (Game_FinishJudge.gamef == 1 && ruid < Game_FinishJudge.playerc)
					{
						if (Game_RunnerBorn.rullap[ruid] > 0)
						{
							RunnerPl();
						}
						else
						{
							RunnerCp();
						}
					}
					else
					{
						RunnerCp();
					}
				}

				// Gravity while airborne. A damaged runner loses 0.003125 per frame down to
				// -0.225. Otherwise it loses pffd per frame down to -72·pffd, which is -0.288 with
				// pffd 0.004.
				if (ruj == 1)
				{
					if (rudamt > 0)
					{
						rucvy -= (0.0125f / 4);

						if (rucvy < (-0.9f / 4))
						{
							rucvy = (-0.9f / 4);
						}
					}
					else
					{
						rucvy -= pffd;

						if (rucvy < (-72 * pffd))
						{
							rucvy = (-72 * pffd);
						}
					}
				}
				
				// Point queue. A positive ruptaddc adds 1 point per step for humans and 3 for
				// computer runners. A negative one removes 1 per step. Steps are 3 frames apart.
				if (ruptaddc > 0)
				{
					ruptaddt--;

					if (ruptaddt <= 0)
					{
						if (ruid < Game_FinishJudge.playerc)
						{
							Game_RunnerBorn.rupoint[ruid]++;
						}
						else
						{
							Game_RunnerBorn.rupoint[ruid] += 3;
						}
						
						ruptaddc--;
						
						// Reaching pfboostc trades the points for one boost stock, capped at 4.
						// For example, with pfboostc 50 a step from 49 to 50 gives a stock and
						// resets points to 0. With 4 stocks held, the added point is taken back
						// and the rest of the queue dropped, except for runner 0 in mission genre
						// 0, whose queue keeps running to raise the score.
						if (Game_RunnerBorn.rupoint[ruid] >= pfboostc)
						{
							if (Game_RunnerBorn.ruboost[ruid] < 4)
							{
								Game_RunnerBorn.ruboost[ruid] = Mathf.Min(Game_RunnerBorn.ruboost[ruid] + 1, 4);
								
								if (ruid < Game_FinishJudge.playerc)
								{
									bgFJ.DrawBoost(ruid);
								}
								
								Game_RunnerBorn.rupoint[ruid] = 0;
							}
							else
							{
								Game_RunnerBorn.rupoint[ruid]--;
								
								if (ruid != 0 || Game_FinishJudge.gamem != 5 || Game_FinishJudge.misgenre != 0)
								{
									ruptaddc = 0;
								}
							}
						}
						
						if (ruid < Game_FinishJudge.playerc)
						{
							bgFJ.DrawPoint(ruid, 0);
						}
						
						if (ruid == 0 && Game_FinishJudge.gamem == 5 && Game_FinishJudge.misgenre == 0)
						{
							Game_FinishJudge.score++;
							bgFJ.DrawScore(0);
						}
						
						// Leaving ruptaddt at 0 when the queue empties makes the next queued
						// change apply on the very next frame, because the decrement reaches -1
						// and passes the test.
						if (ruptaddc > 0)
						{
							ruptaddt = 3;
						}
						else
						{
							ruptaddt = 0;
						}
					}
				}
				else if (ruptaddc < 0)
				{
					ruptaddt--;

					if (ruptaddt <= 0)
					{
						Game_RunnerBorn.rupoint[ruid]--;
						ruptaddc++;
						
						// Draining stops at zero. A step that would go negative is undone and the
						// remaining negative queue is discarded.
						if (Game_RunnerBorn.rupoint[ruid] < 0)
						{
							Game_RunnerBorn.rupoint[ruid]++;
							ruptaddc = 0;
						}
						
						if (ruid < Game_FinishJudge.playerc)
						{
							bgFJ.DrawPoint(ruid, 0);
						}
						
						if (ruptaddc < 0)
						{
							ruptaddt = 3;
						}
						else
						{
							ruptaddt = 0;
						}
					}
				}
				
				if (ruitemt > 0)
				{
					ruitemt--;
				}
				
				if (ruboostt > 0)
				{
					ruboostt--;

					// When the boost ends, rucvz snaps to the cruising cap. The cap is pfrs times
					// 0.75 if rudrobb or rudmiss is running (else times 1), plus 0.008 while
					// ruabisc runs. Unity's Mathf.Sign returns 1 for zero, so Sign(n-1)+1 is 2 for
					// n≥1 and 0 for n≤0. Example: pfrs 0.048 with rudrobb active and no ruabisc
					// gives 0.036.
					if (ruboostt <= 0)
					{
						rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
					}
				}
				
				// rudamt only counts down on the ground, so a hit runner stays damaged until it
				// lands. rumutd only counts down once rudamt is zero.
				if (rudamt > 0)
				{
					if (ruj == 0)
					{
						rudamt--;
					}
				}
				else if (rumutd > 0)
				{
					rumutd--;
				}
				
				// On countdown frame gamec 1, every runner gets 60 frames of rumutd.
				if (Game_FinishJudge.gamef == 0 && Game_FinishJudge.gamec == 1)
				{
					rumutd = 60;
				}
				
				if (ruabarr > 0)
				{
					ruabarr--;
					
					// The sound repeats every 40 frames. A fresh 360 first decrements to 359, and
					// 359 % 40 is 39, so the sound also plays on the first frame.
					if (ruabarr % 40 == 40 - 1)
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(34, new Vector3(rux_w, ruy_w, ruz_w));
						}
					}
				}
				
				if (ruamagn > 0)
				{
					ruamagn--;
					
					if (ruamagn % 8 == 8 - 1)
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(35, new Vector3(rux_w, ruy_w, ruz_w));
						}
					}
					
					// When ruamagn expires, the enlarged *g collision group is restored from *d.
					if (ruamagn <= 0)
					{
						pxg = pxd;
						pyg = pyd;
						pzg = pzd;
						wg = wd;
						hg = hd;
						lg = ld;
					}
				}
				
				if (ruabisc > 0)
				{
					ruabisc--;
					
					if (ruabisc % 8 == 8 - 1)
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(36, new Vector3(rux_w, ruy_w, ruz_w));
						}
					}
					
					// Every 10 frames a colored effect object is spawned 0.16 above the runner.
					// The 8-frame sound test works like the one above.
					if (ruabisc % 10 == 10 - 1)
					{
						obpOB.ObjectBBorn(6, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 204, 102});
					}
					
					// On the frame ruabisc reaches 0, a speed at or above the cap is pulled down
					// to the plain cap. ruabisc is already 0 here, so the 0.008 bonus drops out of
					// both formulas. The boost path is left alone because boost expiry sets its
					// own speed.
					if (ruabisc <= 0 && ruboostt <= 0 && rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
					{
						rucvz = Mathf.Min(pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f, rucvz);
					}
				}
				
				if (ruacatc > 0)
				{
					ruacatc--;
				}
				
				if (rudcatc > 0)
				{
					rudcatc--;
				}
				
				if (ruabdri > 0)
				{
					ruabdri--;
					
					if (ruabdri % 8 == 8 - 1)
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(36, new Vector3(rux_w, ruy_w, ruz_w));
						}
					}
					
					if (ruabdri % 10 == 10 - 1)
					{
						obpOB.ObjectBBorn(6, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 192, 192});
					}
				}
				
				if (ruafake > 0)
				{
					ruafake--;
					
					// With the 45 frames that UseItem case 13 sets, this test passes at 34, 19 and
					// 4. Three objects are placed 0.125 behind the runner.
					if (ruafake % 15 == 4)
					{
						oapOB.ObjectABorn(17, false, rux, ruy, ruz - (0.25f / 2), 0, 0, 0, new float[]{ruid, 0});
					}
				}
				
				if (rudrobg > 0)
				{
					rudrobg--;
					
					// Every 12 frames the point queue drops by one. Over 360 frames that is 30
					// steps, which feed the draining branch above once the queue goes negative.
					if (rudrobg % 12 == 12 - 1)
					{
						ruptaddc--;
					}
				}
				
				if (rudrobr > 0)
				{
					rudrobr--;
				}
				
				if (rudrobb > 0)
				{
					rudrobb--;
				}
				
				if (rudmiss > 0)
				{
					rudmiss--;
					
					// A grey effect is spawned every 10 frames with a random offset of up to ±0.08
					// across and about ±0.1 up.
					if (rudmiss % 10 == 10 - 1)
					{
						obpOB.ObjectBBorn(3, false, rux + UnityEngine.Random.Range(-8, 8) * 0.01f, ruy + 0.16f + UnityEngine.Random.Range(-10, 10) * 0.01f, ruz, 0, 0, 0, new float[]{102, 102, 102});
					}
				}

				// Velocity assembly. A racing human also drifts sideways by
				// sin(rusla/2)·1.5·rucvz. For example, rusla 30 gives sin 15° ≈ 0.259, a drift of
				// about 0.388·rucvz. Forward motion is rucvz·cos(rusla/2), divided by roadlastdiv
				// while on the last segment. Computer runners, finished players and mission runs
				// past gamef 1 get no slip drift.
				if (ruid < Game_FinishJudge.playerc && Game_RunnerBorn.rullap[ruid] > 0)
				{
					if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
					{
						ruvx += Mathf.Sin(rusla / 2 * Mathf.Deg2Rad) * 1.5f * rucvz + rucvx;
						ruvy += rucvy;
						
						if (Mathf.FloorToInt(ruz) == Game_StageInit.roadc - 1)
						{
							ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz / Game_StageInit.roadlastdiv;
						}
						else
						{
							ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz;
						}
					}
					else
					{
						ruvx += rucvx;
						ruvy += rucvy;

						if (Mathf.FloorToInt(ruz) == Game_StageInit.roadc - 1)
						{
							ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz / Game_StageInit.roadlastdiv;
						}
						else
						{
							ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz;
						}
					}
				}
				else
				{
					ruvx += rucvx;
					ruvy += rucvy;
					
					if (Mathf.FloorToInt(ruz) == Game_StageInit.roadc - 1)
					{
						ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz / Game_StageInit.roadlastdiv;
					}
					else
					{
						ruvz += Mathf.Cos(rusla / 2 * Mathf.Deg2Rad) * rucvz;
					}
				}
				
				
				// Edge clamp, using the width of the segment the runner is moving into:
				// road[i,0]/2·0.16 minus a 0.04 margin. With width 10, x stays within ±0.76. At an
				// edge, displacement and carried velocity that point further outward are zeroed,
				// so only inward motion remains.
				if (-Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 2 * 0.16f + 0.04f > rux + ruvx)
				{
					rux = -Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 2 * 0.16f + 0.04f;
					ruvx = Mathf.Max(ruvx, 0);
					rucvx = Mathf.Max(rucvx, 0);
				}
				else if (Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 2 * 0.16f - 0.04f < rux + ruvx)
				{
					rux = Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 2 * 0.16f - 0.04f;
					ruvx = Mathf.Min(ruvx, 0);
					rucvx = Mathf.Min(rucvx, 0);
				}

				// Slip decays toward zero without overshoot, faster at higher comlevel: 1.25,
				// 1.40625, 1.5625 or 1.71875 degrees per frame.
				if (Game_FinishJudge.comlevel == 0)
				{
					if (rusla > 0)
					{
						rusla = Mathf.Max(rusla - 1.25f, 0);
					}
					else if (rusla < 0)
					{
						rusla = Mathf.Min(rusla + 1.25f, 0);
					}
				}
				else if (Game_FinishJudge.comlevel == 1)
				{
					if (rusla > 0)
					{
						rusla = Mathf.Max(rusla - 1.40625f, 0);
					}
					else if (rusla < 0)
					{
						rusla = Mathf.Min(rusla + 1.40625f, 0);
					}
				}
				else if (Game_FinishJudge.comlevel == 2)
				{
					if (rusla > 0)
					{
						rusla = Mathf.Max(rusla - 1.5625f, 0);
					}
					else if (rusla < 0)
					{
						rusla = Mathf.Min(rusla + 1.5625f, 0);
					}
				}
				else if (Game_FinishJudge.comlevel == 3)
				{
					if (rusla > 0)
					{
						rusla = Mathf.Max(rusla - 1.71875f, 0);
					}
					else if (rusla < 0)
					{
						rusla = Mathf.Min(rusla + 1.71875f, 0);
					}
				}

				// Entering a new whole segment subtracts that segment's road[.,1] value from the
				// slip angle. The index is one segment ahead and wrapped by roadc.
				if (Mathf.FloorToInt(ruz) != Mathf.FloorToInt(ruz + ruvz))
				{
					rusla -= Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 1];
				}
				
				// Landing happens when this frame's move would reach y 0 or below. Vertical state
				// is zeroed before the damage cases run.
				if (ruj == 1 && ruy + ruvy <= 0)
				{
					ruj = 0;
					ruy = 0;
					ruvy = 0;
					rucvy = 0;
					
					// Landing with more than 2 damage frames left stops all horizontal motion.
					// With 1 or 2 left, damage ends at once. An undamaged landing only plays a
					// sound picked through b_rusound for this character.
					if (rudamt > 2)
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(19, new Vector3(rux_w, ruy_w, ruz_w));
						}
						
						rucvx = 0;
						ruvx = 0;
						rucvz = 0;
						ruvz = 0;
					}
					else if (rudamt > 0)
					{
						rudamt = 0;
					}
					else
					{
						for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
						{
							cmCC[a].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[ruid], 0] * 2 + 9, new Vector3(rux_w, ruy_w, ruz_w));
						}
					}
				}
				
				// Lap wrap. z is kept in 0..roadc by shifting one full track length.
				if (ruz + ruvz >= Game_StageInit.roadc)
				{
					ruz -= Game_StageInit.roadc;
					
					// A crossing made while rurgl is set only clears it. The grid at roadc - 0.25
					// crosses right after the start, so that first crossing counts no lap, and
					// neither does a crossing that undoes an earlier backward one.
					if (rurgl)
					{
						rurgl = false;
					}
					else
					{
						Game_RunnerBorn.rullap[ruid]--;
						
						if (ruid < Game_FinishJudge.playerc)
						{
							bgFJ.DrawLLap(ruid);
						}
						
						// In time-trial mode (gamem 3), each counted lap sets ltimec to 120.
						if (Game_FinishJudge.gamem == 3)
						{
							Game_FinishJudge.ltimec = 120;
						}
						
						if (Game_RunnerBorn.rullap[ruid] > 0)
						{
							if (ruid < Game_FinishJudge.playerc)
							{
								for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
								{
									cmCC[a].sePlayN(47, new Vector3(rux_w, ruy_w, ruz_w));
								}
								
								// Lap messages go to humans, except runner 0 in mission mode, and
								// only when 1 or 2 laps remain. Message 9 is shown for one lap and
								// message 8 with the count for two.
								if ((ruid != 0 || Game_FinishJudge.gamem != 5) && Game_RunnerBorn.rullap[ruid] < 3)
								{
									if (Game_RunnerBorn.rullap[ruid] == 1)
									{
										msMD.StartMess(9, 0, 120);
									}
									else
									{
										msMD.StartMess(8, Game_RunnerBorn.rullap[ruid], 120);
									}
								}
							}
						}
						else if (Game_RunnerBorn.rullap[ruid] == 0)
						{
							// Mission finish for runner 0. Genres 9 to 11 are judged by the
							// per-frame checks below. Genres 6, 7, 8 and 14 need rank 0 (first
							// place). Every other genre clears.
							if (ruid == 0 && Game_FinishJudge.gamem == 5)
							{
								switch (Game_FinishJudge.misgenre)
								{
									case 9:
									case 10:
									case 11:
									break;
									
									case 6:
									case 7:
									case 8:
									case 14:
									if (Game_RunnerBorn.rurank[ruid] < 1)
									{
										Mission_Clear();
									}
									else
									{
										Mission_Fail();
									}
									break;
									
									default:
									Mission_Clear();
									break;
								}
							}
							else
							{
								// anit[1] = 31 starts the finish frames in InAnime. In time-trial
								// mode they play only for a new best total time or best lap for
								// this course; in other modes for rank 0 to 2.
								if (Game_FinishJudge.gamem == 3)
								{
									if (Game_FinishJudge.time < SaveDataCtrl.btime[Game_FinishJudge.course] || Mathf.Min(Game_FinishJudge.ltime[0], Mathf.Min(Game_FinishJudge.ltime[1], Game_FinishJudge.ltime[2])) < SaveDataCtrl.blap[Game_FinishJudge.course])
									{
										anit[1] = 31;
									}
								}
								else if (Game_RunnerBorn.rurank[ruid] < 3)
								{
									anit[1] = 31;
								}
								
								if (ruid < Game_FinishJudge.playerc)
								{
									// With one human, the result music is picked by a top-3 rank
									// and the race moves to gamef 2 at once.
									if (Game_FinishJudge.playerc < 2)
									{
										if (Game_RunnerBorn.rurank[ruid] < 3)
										{
											soundM.bgmPlay(16, 0.25f * Title_ButtonCtrl.bgmvol);
										}
										else
										{
											soundM.bgmPlay(17, 0.25f * Title_ButtonCtrl.bgmvol);
										}
										
										Game_FinishJudge.gamef = 2;
										Game_FinishJudge.gamec = 361;
									}
									else
									{
										// With two humans, music plays when the other player still
										// has laps or when no music is playing. gamef becomes 2
										// only once the other player, index (ruid+1)%2, has
										// finished too.
										if (Game_RunnerBorn.rullap[(ruid + 1) % 2] > 0 || !soundM.bgmCheck())
										{
											if (Game_RunnerBorn.rurank[ruid] < 3)
											{
												soundM.bgmPlay(16, 0.25f * Title_ButtonCtrl.bgmvol);
											}
											else
											{
												soundM.bgmPlay(17, 0.25f * Title_ButtonCtrl.bgmvol);
											}
										}
										
										if (Game_RunnerBorn.rullap[(ruid + 1) % 2] <= 0)
										{
											Game_FinishJudge.gamef = 2;
											Game_FinishJudge.gamec = 361;
										}
									}
									
									// Finish sound 48 plays for first place and 49 for second or
									// third; lower ranks get none.
									if (Game_RunnerBorn.rurank[ruid] < 1)
									{
										for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
										{
											cmCC[a].sePlayN(48, new Vector3(rux_w, ruy_w, ruz_w));
										}
									}
									else if (Game_RunnerBorn.rurank[ruid] < 3)
									{
										for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
										{
											cmCC[a].sePlayN(49, new Vector3(rux_w, ruy_w, ruz_w));
										}
									}
									
									if (Game_FinishJudge.gamem == 3)
									{
										if (Game_FinishJudge.time < SaveDataCtrl.btime[Game_FinishJudge.course] || Mathf.Min(Game_FinishJudge.ltime[0], Mathf.Min(Game_FinishJudge.ltime[1], Game_FinishJudge.ltime[2])) < SaveDataCtrl.blap[Game_FinishJudge.course])
										{
											msMD.StartMess(11, 0, 600);
										}
										else
										{
											msMD.StartMess(10, 0, 600);
										}
									}
									else
									{
										msMD.StartMess(10, 0, 600);
									}
								}
							}
						}
					}
				}
				else if (ruz + ruvz < 0)
				{
					ruz += Game_StageInit.roadc;
					rurgl = true;
				}
				
				// Mission checks for runner 0 run every frame. Reaching zero remaining time fails
				// first; otherwise the genre decides.
				if (ruid == 0 && Game_FinishJudge.gamem == 5)
				{
					if (Game_FinishJudge.time <= 0)
					{
						Mission_Fail();
					}
					else
					{
						switch (Game_FinishJudge.misgenre)
						{
							// Score genres clear once score reaches misscore. Genre 6 fails on any
							// score.
							case 0: case 1: case 2: case 3: case 4: case 5:
							if (Game_FinishJudge.score >= Game_FinishJudge.misscore)
							{
								Mission_Clear();
							}
							break;
							
							case 6:
							if (Game_FinishJudge.score > 0)
							{
								Mission_Fail();
							}
							break;

							case 9:
							// Genre 9 is judged on runner 1: clear if it finishes at rank 0, fail
							// otherwise.
							if (Game_RunnerBorn.rullap[ruid + 1] <= 0)
							{
								if (Game_RunnerBorn.rurank[ruid + 1] == 0)
								{
									Mission_Clear();
								}
								else
								{
									Mission_Fail();
								}
							}
							break;

							// Genre 10 waits for runners 0 and 1 to finish and clears only if they
							// took ranks 0 and 1 in either order.
							case 10:
							if (Game_RunnerBorn.rullap[ruid] <= 0 && Game_RunnerBorn.rullap[ruid + 1] <= 0)
							{
								if ((Game_RunnerBorn.rurank[ruid] == 0 && Game_RunnerBorn.rurank[ruid + 1] == 1) || (Game_RunnerBorn.rurank[ruid] == 1 && Game_RunnerBorn.rurank[ruid + 1] == 0))
								{
									Mission_Clear();
								}
								else
								{
									Mission_Fail();
								}
							}
							break;

							// Genre 11 waits for the runner with the highest index and clears only
							// if it finishes at the last rank, runnerc - 1.
							case 11:
							if (Game_RunnerBorn.rullap[Game_FinishJudge.runnerc - 1] <= 0)
							{
								if (Game_RunnerBorn.rurank[Game_FinishJudge.runnerc - 1] == Game_FinishJudge.runnerc - 1)
								{
									Mission_Clear();
								}
								else
								{
									Mission_Fail();
								}
							}
							break;

							// Genre 12 applies once 600 time units have passed since mistimel. It
							// fails at rank 5 or lower in cup 0, rank 3 or lower in cup 1, and any
							// rank but 0 in higher cups. Ranks count from 0.
							case 12:
							if (Game_FinishJudge.time < Game_FinishJudge.mistimel - 600)
							{
								if ((Game_FinishJudge.cup == 0 && Game_RunnerBorn.rurank[ruid] >= 5) || (Game_FinishJudge.cup == 1 && Game_RunnerBorn.rurank[ruid] >= 3) || (Game_FinishJudge.cup >= 2 && Game_RunnerBorn.rurank[ruid] >= 1))
								{
									Mission_Fail();
								}
							}
							break;
						}
					}
				}
				
				// Integration happens after every rule above has adjusted this frame's
				// displacement.
				rux += ruvx;
				ruy += ruvy;
				ruz += ruvz;
				
				// Progress value that other runners and the computer logic compare. It is (3 -
				// rullap) track lengths plus z, minus one length while rurgl is set. Example:
				// roadc 200 at the grid with rullap 3 and z 199.75 gives -0.25.
				Game_RunnerBorn.ruforwardl[ruid] = Game_StageInit.roadc * (3 - Game_RunnerBorn.rullap[ruid]) + ruz;

				if (rurgl)
				{
					Game_RunnerBorn.ruforwardl[ruid] -= Game_StageInit.roadc;
				}

				// World placement must follow the position update so that the transform, the
				// marker and sounds match this frame.
				InWorldPos(rux, ruy, ruz);
				
				ruTR.position = new Vector3(rux_w, ruy_w, ruz_w);
				rurTR.localPosition = new Vector3(rux_w, 2, ruz_w);
				
				InAnime();
			}
		}
	}
	
	/// <summary>
	/// Ends the mission as cleared. The gamef 0/1 guard and the switch to gamef 2 make later calls
	/// in the same run do nothing.
	/// </summary>
	private void Mission_Clear()
	{
		if (Game_FinishJudge.gamef == 0 || Game_FinishJudge.gamef == 1)
		{
			anit[1] = 31;
			
			soundM.bgmPlay(16, 0.25f * Title_ButtonCtrl.bgmvol);
			
			Game_FinishJudge.gamef = 2;
			Game_FinishJudge.gamec = 361;

			for (int a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(48, new Vector3(rux_w, ruy_w, ruz_w));
			}
			
			msMD.StartMess(12, 0, 600);
		}
	}
	
	/// <summary>
	/// Ends the mission as failed by moving gamef to 3, which also blocks a later Mission_Clear.
	/// </summary>
	private void Mission_Fail()
	{
		if (Game_FinishJudge.gamef == 0 || Game_FinishJudge.gamef == 1)
		{
			soundM.bgmPlay(17, 0.25f * Title_ButtonCtrl.bgmvol);
			
			Game_FinishJudge.gamef = 3;
			Game_FinishJudge.gamec = 361;
			
			msMD.StartMess(13, 0, 600);
		}
	}
	
	/// <summary>
	/// Start dash for humans. One press of button 4 (layer 1) inside the window arms it (rustartd
	/// 1). A second press, or any press outside the window, sets 2 and forfeits it. An armed dash
	/// fires on the first frame with gamef 1, giving full cruising speed at once.
	/// </summary>
	private void RunnerPl_Start()
	{
		if (Game_FinishJudge.gamef == 1 && rustartd == 1)
		{
			for (int a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(17, new Vector3(rux_w, ruy_w, ruz_w));
			}
			
			obpOB.ObjectBBorn(4, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 255, 255});
			
			rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
			
			rustartd = 2;
		}
		
		// The window is the last 8 - 2·comlevel countdown frames plus as many frames after the
		// start. Mission mode counts time down from mistimel, other modes count it up from 0.
		// Example: comlevel 0 gives 8 frames on each side, comlevel 3 gives 2.
		if ((Game_FinishJudge.gamef == 0 && Game_FinishJudge.gamec <= (8 - Game_FinishJudge.comlevel * 2)) || (Game_FinishJudge.gamef == 1 && ((Game_FinishJudge.gamem != 5 && Game_FinishJudge.time < (8 - Game_FinishJudge.comlevel * 2)) || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.time > Game_FinishJudge.mistimel - (8 - Game_FinishJudge.comlevel * 2)))))
		{
			if (rustartd == 0)
			{
				if (Game_GetButton.btn[ruid, 1, 4])
				{
					rustartd = 1;
				}
			}
			else
			{
				if (Game_GetButton.btn[ruid, 1, 4])
				{
					rustartd = 2;
				}
			}
		}
		else
		{
			if (Game_GetButton.btn[ruid, 1, 4])
			{
				rustartd = 2;
			}
		}
	}
	
	/// <summary>
	/// Start dash for computer runners, decided once on the first race frame. The highest ruid
	/// succeeds with chance 3/(9 - 2·comlevel) and the others with 3/(14 - 3·comlevel). At comlevel
	/// 0 that is 3/9 and 3/14; at comlevel 3 it is 3/3 and 3/5. The genre 14 duel with two runners
	/// always gets it.
	/// </summary>
	private void RunnerCp_Start()
	{
		if (Game_FinishJudge.gamef == 1)
		{
			if ((Game_FinishJudge.gamem != 5 && Game_FinishJudge.time == 0) || (Game_FinishJudge.gamem == 5 && Game_FinishJudge.time == Game_FinishJudge.mistimel))
			{
				if (Game_FinishJudge.gamem == 5 && Game_FinishJudge.misgenre == 14 && Game_FinishJudge.runnerc == 2)
				{
					rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
					rustartd = 2;
				}
				else if ((ruid == Game_FinishJudge.runnerc - 1 && UnityEngine.Random.Range(0, 9 - Game_FinishJudge.comlevel * 2) < 3) || (ruid != Game_FinishJudge.runnerc - 1 && UnityEngine.Random.Range(0, 14 - Game_FinishJudge.comlevel * 3) < 3))
				{
					rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
					rustartd = 2;
				}
			}
		}
	}
	
	/// <summary>
	/// Human control. It consumes buffered presses: slot 0 leaves the ground, slot 1 attacks, slot
	/// 2 uses the held item and slot 3 boosts. Each is refused while boosting or damaged. Slot 0
	/// also needs the runner on the ground, and slot 1 needs no attack in progress.
	/// </summary>
	private void RunnerPl()
	{
		int a;
		
		if (btn_hojoc[0] > 0 && ruj == 0 && ruboostt <= 0 && rudamt <= 0)
		{
			btn_hojoc[0] = 0;
			
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[ruid], 0] * 2 + 8, new Vector3(rux_w, ruy_w, ruz_w));
			}
			
			ruj = 1;
			// Initial rise speed. With pfjh 15.5 and pffd 0.004 it is 0.062, and gravity of 0.004
			// per frame ends the rise after about 15 frames.
			rucvy = pfjh * pffd;
		}
		
		// If button 5 is not held in layer 0 while still rising, an extra pffd is taken each
		// frame, so releasing early gives a lower arc.
		if (!Game_GetButton.btn[ruid, 0, 5] && rucvy > 0 && rudamt <= 0)
		{
			rucvy -= pffd;
		}
		
		// An attack lasts pfar frames, counted by ruatt, before another can start.
		if (ruatn != 0)
		{
			ruatt++;

			if (ruatt >= pfar)
			{
				ruatn = 0;
				ruatt = 0;
			}
		}
		
		if (ruatn == 0 && btn_hojoc[1] > 0 && ruboostt <= 0 && rudamt <= 0)
		{
			btn_hojoc[1] = 0;
			
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(Game_RunnerBorn.b_rusound[Game_RunnerBorn.ruchara[ruid], 1] + 22, new Vector3(rux_w, ruy_w, ruz_w));
			}
			
			ruatn = 1;
		}
		
		if (btn_hojoc[2] > 0 && Game_RunnerBorn.ruitem[ruid] != 0 && ruboostt <= 0 && rudamt <= 0)
		{
			btn_hojoc[2] = 0;
			
			UseItem();
		}
		
		// A boost needs a stored stock or a running ruabdri, and is blocked while rudrobr runs.
		// While ruabdri runs the boost is free and spends no stock.
		if (btn_hojoc[3] > 0 && (Game_RunnerBorn.ruboost[ruid] > 0 || ruabdri > 0) && ruboostt <= 0 && rudamt <= 0 && rudrobr <= 0)
		{
			btn_hojoc[3] = 0;
			
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(17, new Vector3(rux_w, ruy_w, ruz_w));
			}
			
			obpOB.ObjectBBorn(4, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 192, 192});
			
			if (ruabdri <= 0)
			{
				Game_RunnerBorn.ruboost[ruid]--;
				
				if (ruid < Game_FinishJudge.playerc)
				{
					bgFJ.DrawBoost(ruid);
				}
			}
			
			ruboostt = pfboostt;
			
			// Boost speed is a fixed 0.06375, scaled by comlevel. Example: comlevel 2 gives
			// 0.0796875. It holds for pfboostt frames and then snaps back to the cruising cap in
			// ListUpdate.
			rucvz = 0.06375f;
			
			if (Game_FinishJudge.comlevel == 1)
			{
				rucvz *= 1.125f;
			}
			else if (Game_FinishJudge.comlevel == 2)
			{
				rucvz *= 1.25f;
			}
			else if (Game_FinishJudge.comlevel == 3)
			{
				rucvz *= 1.375f;
			}
		}
		
		// While button 4 is held in layer 0 below the cap, speed grows by pfrd per frame, plus
		// 0.008 while ruabisc runs. The test threshold uses 0.74 and 0.0078 instead of 0.75 and
		// 0.008, so it sits just under the cap.
		if (Game_GetButton.btn[ruid, 0, 4] && rucvz < pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f && ruboostt <= 0 && rudamt <= 0)
		{
			rucvz += pfrd + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;

			// Passing the threshold snaps speed to the exact cap and plays the top-speed sound and
			// effect, once per climb.
			if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
			{
				for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
				{
					cmCC[a].sePlayN(7, new Vector3(rux_w, ruy_w, ruz_w));
				}
				
				obpOB.ObjectBBorn(6, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 255, 255});
				
				rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
			}
		}

		// Steering changes lateral speed by pfhs/3 per frame within ±pfhs, and eases back to 0
		// when neither direction is held. Example: pfhs 0.032 reaches full lean in 3 frames.
		if (rudamt <= 0)
		{
			if (Game_GetButton.btn[ruid, 0, 2])
			{
				rucvx = Mathf.Max(rucvx - pfhs / 3, -pfhs);
			}
			else if (Game_GetButton.btn[ruid, 0, 3])
			{
				rucvx = Mathf.Min(rucvx + pfhs / 3, pfhs);
			}
			else
			{
				if (rucvx > 0)
				{
					rucvx = Mathf.Max(rucvx - pfhs / 3, 0);
				}
				else if (rucvx < 0)
				{
					rucvx = Mathf.Min(rucvx + pfhs / 3, 0);
				}
			}
		}
	}
	
	/// <summary>
	/// Computer control, also used for humans after they finish. It handles rise decay, the attack
	/// timer, random item use and pickup, boost decisions against the players' progress, automatic
	/// acceleration and random steering. Items and boosts are only considered while laps remain and
	/// the mission has not ended.
	/// </summary>
	private void RunnerCp()
	{
		// A computer runner's rise loses an extra pffd/4 per frame, since it holds no button.
		if (rucvy > 0 && rudamt <= 0)
		{
			rucvy -= (pffd / 4);
		}
		
		if (ruatn != 0)
		{
			ruatt++;

			if (ruatt >= pfar)
			{
				ruatn = 0;
				ruatt = 0;
			}
		}
		
		if (Game_RunnerBorn.rullap[ruid] > 0)
		{
			if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
			{
				// Items are only handled once ruforwardl reaches roadc·(3 - lapc) + 50. Each frame
				// an item is used with chance 1/(600 - 60·comlevel), and an empty slot is filled
				// with chance 1/(3900 - 300·comlevel) through rupOB.InputItem.
				if (Game_StageInit.roadc * (3 - Game_StageInit.lapc) + 50 <= Game_RunnerBorn.ruforwardl[ruid])
				{
					if (UnityEngine.Random.Range(0, 600 - Game_FinishJudge.comlevel * 60) == 0 && Game_RunnerBorn.ruitem[ruid] != 0 && ruboostt <= 0 && rudamt <= 0)
					{
						UseItem();
					}
					
					if (Game_RunnerBorn.ruitem[ruid] == 0 && UnityEngine.Random.Range(0, 3900 - Game_FinishJudge.comlevel * 300) == 0)
					{
						Game_RunnerBorn.ruitem[ruid] = rupOB.InputItem(ruid);
						
						if (ruid < Game_FinishJudge.playerc)
						{
							bgFJ.DrawItem(ruid);
						}
					}
				}
			}
		}
		
		if (Game_RunnerBorn.rullap[ruid] > 0)
		{
			if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
			{
				// Boosts are considered between that point and 10 segments before roadc·3. A boost
				// fires when a random integer in [-1, limit) is below this runner's gap to player
				// 0, where limit = 1500 - 100·comlevel + 1000 per index below the last. Example:
				// comlevel 0 for the last runner with a gap of 300 gives 301/1501 per frame, so a
				// runner further behind boosts more often.
				if (Game_StageInit.roadc * (3 - Game_StageInit.lapc) + 50 <= Game_RunnerBorn.ruforwardl[ruid] && Game_RunnerBorn.ruforwardl[ruid] < Game_StageInit.roadc * 3 - 10)
				{
					if (Game_FinishJudge.playerc < 2)
					{
						if (UnityEngine.Random.Range(-1, 1500 - Game_FinishJudge.comlevel * 100 + (Game_FinishJudge.runnerc - 1 - ruid) * 1000) < Game_RunnerBorn.ruforwardl[0] - Game_RunnerBorn.ruforwardl[ruid] && (Game_RunnerBorn.ruboost[ruid] > 0 || ruabdri > 0) && ruboostt <= 0 && rudamt <= 0 && rudrobr <= 0)
						{
							for (int a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
							{
								cmCC[a].sePlayN(17, new Vector3(rux_w, ruy_w, ruz_w));
							}
							
							obpOB.ObjectBBorn(4, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 192, 192});
							
							if (ruabdri <= 0)
							{
								Game_RunnerBorn.ruboost[ruid] = Game_RunnerBorn.ruboost[ruid] - 1;
								
								if (ruid < Game_FinishJudge.playerc)
								{
									bgFJ.DrawBoost(ruid);
								}
							}
							
							ruboostt = pfboostt;
							
							rucvz = 0.06375f;
							
							if (Game_FinishJudge.comlevel == 1)
							{
								rucvz *= 1.125f;
							}
							else if (Game_FinishJudge.comlevel == 2)
							{
								rucvz *= 1.25f;
							}
							else if (Game_FinishJudge.comlevel == 3)
							{
								rucvz *= 1.375f;
							}
						}
					}
					else
					{
						// With two humans, the gap is measured to the average progress of both
						// players.
						if (UnityEngine.Random.Range(-1, 1500 - Game_FinishJudge.comlevel * 100 + (Game_FinishJudge.runnerc - 1 - ruid) * 1000) < (Game_RunnerBorn.ruforwardl[0] + Game_RunnerBorn.ruforwardl[1]) / 2f - Game_RunnerBorn.ruforwardl[ruid])
						{
							if ((Game_RunnerBorn.ruboost[ruid] > 0 || ruabdri > 0) && ruboostt <= 0 && rudamt <= 0 && rudrobr <= 0)
							{
								for (int a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
								{
									cmCC[a].sePlayN(17, new Vector3(rux_w, ruy_w, ruz_w));
								}
								
								obpOB.ObjectBBorn(4, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 192, 192});
								
								if (ruabdri <= 0)
								{
									Game_RunnerBorn.ruboost[ruid] = Game_RunnerBorn.ruboost[ruid] - 1;
									
									if (ruid < Game_FinishJudge.playerc)
									{
										bgFJ.DrawBoost(ruid);
									}
								}
								
								ruboostt = pfboostt;
								
								rucvz = 0.06375f;
								
								if (Game_FinishJudge.comlevel == 1)
								{
									rucvz *= 1.125f;
								}
								else if (Game_FinishJudge.comlevel == 2)
								{
									rucvz *= 1.25f;
								}
								else if (Game_FinishJudge.comlevel == 3)
								{
									rucvz *= 1.375f;
								}
							}
						}
					}
				}
			}
		}
		
		// Computer runners accelerate without input, using the same threshold and snap as
		// RunnerPl.
		if (rucvz < pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f && ruboostt <= 0 && rudamt <= 0)
		{
			rucvz += pfrd + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
			
			if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
			{
				obpOB.ObjectBBorn(6, false, rux, ruy + 0.16f, ruz, 0, 0, 0, new float[]{255, 255, 255});
				
				rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
			}
		}
		
		if (Game_RunnerBorn.rullap[ruid] > 0)
		{
			if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.gamef < 2)
			{
				if (rudamt <= 0)
				{
					// Random steering. When not steering, a runner starts with chance 1/240 per
					// frame. It steers toward the middle when outside a quarter of the road width,
					// otherwise left or right at random. When steering, it stops with chance 1/10
					// per frame.
					if (rucvx == 0)
					{
						if (UnityEngine.Random.Range(0, 240) == 0)
						{
							if (-Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 4 * 0.16f > rux + ruvx)
							{
								rucvx = pfhs;
							}
							else if (Game_StageInit.road[Mathf.FloorToInt(ruz + ruvz + 1) % Game_StageInit.roadc, 0] / 4 * 0.16f < rux + ruvx)
							{
								rucvx = -pfhs;
							}
							else
							{
								if (UnityEngine.Random.Range(0, 2) == 0)
								{
									rucvx = -pfhs;
								}
								else
								{
									rucvx = pfhs;
								}
							}
						}
					}
					else
					{
						if (UnityEngine.Random.Range(0, 10) == 0)
						{
							rucvx = 0;
						}
					}
				}
			}
			else
			{
				rucvx = 0;
			}
		}
		else
		{
			rucvx = 0;
		}
	}
	
	/// <summary>
	/// Applies the held item by its id in ruitem and clears the slot. It redraws the HUD for humans
	/// and sets ruitemt to 31, which InAnime uses for the throw frames. Effects on other runners go
	/// through their public setters. Entries in d are indexed by runner, so runnerc must not exceed
	/// 12.
	/// </summary>
	private void UseItem()
	{
		int a, b;
		int c;
		int[] d = new int[12];
		
		for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
		{
			cmCC[a].sePlayN(16, new Vector3(rux_w, ruy_w, ruz_w));
		}
		
		switch (Game_RunnerBorn.ruitem[ruid])
		{
			case 1:
			// Queues 20 points, which the point queue in ListUpdate pays out one step per 3
			// frames.
			ruptaddc += 20;
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 2:
			Game_RunnerBorn.ruboost[ruid] = Mathf.Min(Game_RunnerBorn.ruboost[ruid] + 1, 4);
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawBoost(ruid);
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 3:
			// The effect object is spawned only when no barrier is running, so reusing the item
			// only refreshes the 360-frame timer.
			if (ruabarr <= 0)
			{
				obpOB.ObjectBBorn(7, false, rux, ruy, ruz, 0, 0, 0, new float[]{102, 255, 204, ruid});
			}
			
			ruabarr = 360;
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 4:
			// Enlarges the *g collision group fourfold only when no magnet is running. The timer
			// is refreshed either way.
			if (ruamagn <= 0)
			{
				obpOB.ObjectBBorn(8, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid});
				
				pxg = pxd * 4;
				pyg = pyd * 4;
				pzg = pzd * 4;
				wg = wd * 4;
				hg = hd * 4;
				lg = ld * 4;
			}
			
			ruamagn = 360;
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 5:
			ruabisc = 360;
			
			// Unless boosting, speed jumps straight to the cap with the bonus. ruabisc was just
			// set, so the formula adds 0.008.
			if (ruboostt <= 0)
			{
				rucvz = pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f;
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 6:
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(37, rupOB.ruList[a].GetPosWorld());
			}
			
			// Takes up to 10 points from every other runner without a barrier. Each victim's queue
			// is lowered by that amount but never below minus its current points, and the points
			// already taken are drained through their own queues.
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (a != ruid && rupOB.ruList[a].GetABarrier() <= 0)
				{
					d[a] = Mathf.Min(10, Game_RunnerBorn.rupoint[a]);
					rupOB.ruList[a].SetPointAddCount(Mathf.Max(rupOB.ruList[a].GetPointAddCount() - d[a], -Game_RunnerBorn.rupoint[a]));
					
					obpOB.ObjectBBorn(9, false, rupOB.ruList[a].GetPos().x, rupOB.ruList[a].GetPos().y, rupOB.ruList[a].GetPos().z, 0, 0, 0, new float[]{255, 255, 255, a, 1, d[a]});
				}
			}
			
			// The self entry is zeroed before the sum, so the total counts only points taken from
			// others, and that total is queued as gain.
			d[ruid] = 0;
			d[ruid] = d[0] + d[1] + d[2] + d[3] + d[4] + d[5] + d[6] + d[7] + d[8] + d[9] + d[10] + d[11];
			
			ruptaddc += d[ruid];
			
			obpOB.ObjectBBorn(9, false, rux, ruy, ruz, 0, 0, 0, new float[]{255, 255, 255, ruid, 0, d[ruid]});
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 7:
			// Steals an item from another runner without a barrier. The scan starts at a random
			// index c and wraps with %. Example: runnerc 4 and c 2 checks runners 2, 3, 0, 1 and
			// 2. The first match swaps the item into this slot.
			c = UnityEngine.Random.Range(0, Game_FinishJudge.runnerc);
			
			for (a = c; a < Game_FinishJudge.runnerc * 2 - 1; a++)
			{
				if (Game_RunnerBorn.ruitem[a % Game_FinishJudge.runnerc] != 0 && a % Game_FinishJudge.runnerc != ruid && rupOB.ruList[a % Game_FinishJudge.runnerc].GetABarrier() <= 0)
				{
					for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
					{
						cmCC[b].sePlayN(38, new Vector3(rux_w, ruy_w, ruz_w));
					}

					for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
					{
						cmCC[b].sePlayN(38, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPosWorld());
					}
					
					Game_RunnerBorn.ruitem[ruid] = Game_RunnerBorn.ruitem[a % Game_FinishJudge.runnerc];

					if (ruid < Game_FinishJudge.playerc)
					{
						bgFJ.DrawItem(ruid);
					}
					
					Game_RunnerBorn.ruitem[a % Game_FinishJudge.runnerc] = 0;

					if (a % Game_FinishJudge.runnerc < Game_FinishJudge.playerc)
					{
						bgFJ.DrawItem(a % Game_FinishJudge.runnerc);
					}
					
					obpOB.ObjectBBorn(10, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, 0});
					obpOB.ObjectBBorn(10, false, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPos().x, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPos().y, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPos().z, 0, 0, 0, new float[]{a % Game_FinishJudge.runnerc, 1});
					
					break;
				}
			}
			
			// When the loop ends without a break, no target was found and the runner is given item
			// 1 instead.
			if (a >= Game_FinishJudge.runnerc * 2 - 1)
			{
				for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
				{
					cmCC[b].sePlayN(38, new Vector3(rux_w, ruy_w, ruz_w));
				}
				
				Game_RunnerBorn.ruitem[ruid] = 1;
				
				if (ruid < Game_FinishJudge.playerc)
				{
					bgFJ.DrawItem(ruid);
				}
				
				obpOB.ObjectBBorn(10, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, 0});
			}
			break;
			
			case 8:
			ruabdri = 360;
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 9:
			// Spawns three objects at lateral parameters -2, 0 and 2. Computer runners spawn them
			// at height 0 instead of their own height.
			if (ruid < Game_FinishJudge.playerc)
			{
				oapOB.ObjectABorn(13, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, -2});
				oapOB.ObjectABorn(13, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, 0});
				oapOB.ObjectABorn(13, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, 2});
			}
			else
			{
				oapOB.ObjectABorn(13, false, rux, 0, ruz, 0, 0, 0, new float[]{ruid, -2});
				oapOB.ObjectABorn(13, false, rux, 0, ruz, 0, 0, 0, new float[]{ruid, 0});
				oapOB.ObjectABorn(13, false, rux, 0, ruz, 0, 0, 0, new float[]{ruid, 2});
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 10:
			// The target is the runner ranked one place ahead, found by scanning ranks.
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (Game_RunnerBorn.rurank[a] == Game_RunnerBorn.rurank[ruid] - 1)
				{
					break;
				}
			}
			
			oapOB.ObjectABorn(14, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, a});
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 11:
			// Spawns the object 0.125 behind the runner and passes runnerc along.
			oapOB.ObjectABorn(15, false, rux, ruy, ruz - (0.25f / 2), 0, 0, 0, new float[]{ruid, Game_FinishJudge.runnerc});
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 12:
			// The target is the leader (rank 0), skipping this runner.
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (Game_RunnerBorn.rurank[a] == 0 && a != ruid)
				{
					break;
				}
			}
			
			oapOB.ObjectABorn(16, false, rux, ruy, ruz, 0, 0, 0, new float[]{ruid, a});
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 13:
			ruafake = 45;
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 14:
			// Targets the runner one rank ahead. A barrier stops it. Its visual is spawned only
			// when the effect is not already running, and the timer is set to 360 either way.
			// Cases 15 and 16 follow the same pattern with their own timers.
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (Game_RunnerBorn.rurank[a] == Game_RunnerBorn.rurank[ruid] - 1)
				{
					if (rupOB.ruList[a].GetABarrier() > 0)
					{
						break;
					}
					
					for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
					{
						cmCC[b].sePlayN(40, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPosWorld());
					}
					
					if (rupOB.ruList[a].GetDRobotG() <= 0)
					{
						obpOB.ObjectBBorn(11, false, rupOB.ruList[a].GetPos().x, rupOB.ruList[a].GetPos().y, rupOB.ruList[a].GetPos().z, 0, 0, 0, new float[]{a, 0});
					}
					
					rupOB.ruList[a].SetDRobotG(360);
					
					break;
				}
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 15:
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (Game_RunnerBorn.rurank[a] == Game_RunnerBorn.rurank[ruid] - 1)
				{
					if (rupOB.ruList[a].GetABarrier() > 0)
					{
						break;
					}

					for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
					{
						cmCC[b].sePlayN(40, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPosWorld());
					}
					
					if (rupOB.ruList[a].GetDRobotR() <= 0)
					{
						obpOB.ObjectBBorn(11, false, rupOB.ruList[a].GetPos().x, rupOB.ruList[a].GetPos().y, rupOB.ruList[a].GetPos().z, 0, 0, 0, new float[]{a, 1});
					}
					
					rupOB.ruList[a].SetDRobotR(360);

					break;
				}
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			case 16:
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (Game_RunnerBorn.rurank[a] == Game_RunnerBorn.rurank[ruid] - 1)
				{
					if (rupOB.ruList[a].GetABarrier() > 0)
					{
						break;
					}

					for (b = 0; b < Mathf.Max(Game_FinishJudge.playerc, 1); b++)
					{
						cmCC[b].sePlayN(40, rupOB.ruList[a % Game_FinishJudge.runnerc].GetPosWorld());
					}
					
					if (rupOB.ruList[a].GetDRobotB() <= 0)
					{
						obpOB.ObjectBBorn(11, false, rupOB.ruList[a].GetPos().x, rupOB.ruList[a].GetPos().y, rupOB.ruList[a].GetPos().z, 0, 0, 0, new float[]{a, 2});
					}
					
					rupOB.ruList[a].SetDRobotB(360);
					// HitDRobotB clamps the target's speed at once instead of waiting for its next
					// boost-end or biscuit-end snap.
					rupOB.ruList[a].HitDRobotB();

					break;
				}
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
			
			// Hits every other runner without a barrier through HitMissile.
			case 17:
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				cmCC[a].sePlayN(41, rupOB.ruList[a].GetPosWorld());
			}
			
			for (a = 0; a < Game_FinishJudge.runnerc; a++)
			{
				if (a != ruid && rupOB.ruList[a].GetABarrier() <= 0)
				{
					obpOB.ObjectBBorn(12, false, rupOB.ruList[a].GetPos().x, rupOB.ruList[a].GetPos().y, rupOB.ruList[a].GetPos().z, 0, 0, 0, new float[]{a});
					rupOB.ruList[a].HitMissile();
				}
			}
			
			Game_RunnerBorn.ruitem[ruid] = 0;
			
			if (ruid < Game_FinishJudge.playerc)
			{
				bgFJ.DrawItem(ruid);
			}
			break;
		}
		
		ruitemt = 31;
	}
	
	/// <summary>
	/// Picks the three sprite indices anic and the flip flags anifx. LookCamera uses anic[0] within
	/// 45° of the camera's yaw, anic[2] for the sides and anic[1] otherwise. Priority runs damage,
	/// attack, item throw, anit[1] finish timer, airborne, standing, boost, full speed, then normal
	/// running.
	/// </summary>
	private void InAnime()
	{
		// anit[0] cycles 0 to 95. Run cycles step every 4, 6 or 8 frames over 2 or 4 poses, and 96
		// is a multiple of each cycle length, so the wrap never breaks a cycle.
		anit[0] = (anit[0] + 1) % 96;
		
		if (anit[1] > 0)
		{
			anit[1]--;
		}
		
		switch (Game_RunnerBorn.ruchara[ruid])
		{
			case 16:
			case 24:
			if (rudamt > 0)
			{
				if (ruj == 1)
				{
					anic[0] = 6;
					anic[1] = 10;
					anic[2] = 14;
					anifx[0] = false;
					anifx[1] = false;
				}
				else
				{
					anic[0] = 7;
					anic[1] = 11;
					anic[2] = 15;
					anifx[0] = false;
					anifx[1] = false;
				}
			}
			else if (ruatn > 0 && ruatt < 16)
			{
				// Attack frames 18 to 21 advance one per 4 frames of ruatt. These are the slots
				// ResetStatus fills from the _1_ sprites.
				anic[0] = ruatt / 4 + 18;
				anic[1] = 10;
				anic[2] = 14;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruitemt > 0)
			{
				// Throw frame: (30 - ruitemt)/10 clamped to 0..1. Integer division truncates, so
				// ruitemt 31 gives -1/10 = 0. The base frame shows for ruitemt 21 to 31 and base+1
				// for 1 to 20. The anit[1] branch below works the same way.
				anic[0] = Mathf.Min(Mathf.Max((30 - ruitemt) / 10, 0), 1) + 4;
				anic[1] = 10;
				anic[2] = 14;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (anit[1] > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - anit[1]) / 10, 0), 1) + 4;
				anic[1] = 10;
				anic[2] = 14;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruj == 1)
			{
				// The airborne and standing poses leave anifx as it was, so they keep the flips of
				// the last pose that set them.
				anic[0] = 3;
				anic[1] = 10;
				anic[2] = 14;
			}
			else if (rucvx == 0 && rucvz == 0)
			{
				anic[0] = 0;
				anic[1] = 8;
				anic[2] = 12;
			}
			else if (ruboostt > 6)
			{
				// During a boost the run cycle steps every 4 frames instead of 6 or 8.
				switch (anit[0] / 4 % 4)
				{
					case 0:
					anic[0] = 1;
					anic[1] = 9;
					anic[2] = 13;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 1:
					anic[0] = 0;
					anic[1] = 8;
					anic[2] = 12;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 2:
					anic[0] = 2;
					anic[1] = 10;
					anic[2] = 14;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 3:
					anic[0] = 0;
					anic[1] = 8;
					anic[2] = 12;
					anifx[0] = false;
					anifx[1] = false;
					break;
				}
			}
			else
			{
				if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
				{
					switch (anit[0] / 6 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 9;
						anic[2] = 13;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 2:
						anic[0] = 2;
						anic[1] = 10;
						anic[2] = 14;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 3:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
				else
				{
					switch (anit[0] / 8 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 9;
						anic[2] = 13;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 2:
						anic[0] = 2;
						anic[1] = 10;
						anic[2] = 14;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 3:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
			}
			break;
			
			case 36:
			if (rudamt > 0)
			{
				if (ruj == 1)
				{
					anic[0] = 4;
					anic[1] = 8;
					anic[2] = 11;
					anifx[0] = false;
					anifx[1] = false;
				}
				else
				{
					anic[0] = 7;
					anic[1] = 10;
					anic[2] = 13;
					anifx[0] = false;
					anifx[1] = false;
				}
			}
			else if (ruatn > 0 && ruatt < 16)
			{
				anic[0] = ruatt / 4 + 18;
				anic[1] = 9;
				anic[2] = 12;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruitemt > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - ruitemt) / 10, 0), 1) + 5;
				anic[1] = 8;
				anic[2] = 11;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (anit[1] > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - anit[1]) / 10, 0), 1) + 5;
				anic[1] = 8;
				anic[2] = 11;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruj == 1)
			{
				if (rucvy >= 0)
				{
					anic[0] = 3;
					anic[1] = 8;
					anic[2] = 11;
				}
				else
				{
					anic[0] = 4;
					anic[1] = 8;
					anic[2] = 11;
				}
			}
			else if (rucvx == 0 && rucvz == 0)
			{
				anic[0] = 0;
				anic[1] = 8;
				anic[2] = 11;
			}
			else if (ruboostt > 6)
			{
				switch (anit[0] / 4 % 2)
				{
					case 0:
					anic[0] = 1;
					anic[1] = 9;
					anic[2] = 12;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 1:
					anic[0] = 2;
					anic[1] = 9;
					anic[2] = 12;
					anifx[0] = false;
					anifx[1] = false;
					break;
				}
			}
			else
			{
				if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
				{
					switch (anit[0] / 6 % 2)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 9;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 9;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
				else
				{
					switch (anit[0] / 8 % 2)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 9;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 9;
						anic[2] = 12;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
			}
			break;
			
			case 41:
			if (rudamt > 0)
			{
				if (ruj == 1)
				{
					anic[0] = 6;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
				}
				else
				{
					anic[0] = 7;
					anic[1] = 9;
					anic[2] = 11;
					anifx[0] = false;
					anifx[1] = false;
				}
			}
			else if (ruatn > 0 && ruatt < 16)
			{
				anic[0] = ruatt / 4 + 18;
				anic[1] = 8;
				anic[2] = 10;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruitemt > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - ruitemt) / 10, 0), 1) + 4;
				anic[1] = 8;
				anic[2] = 10;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (anit[1] > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - anit[1]) / 10, 0), 1) + 4;
				anic[1] = 8;
				anic[2] = 10;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruj == 1)
			{
				anic[0] = 3;
				anic[1] = 8;
				anic[2] = 10;
			}
			else if (rucvx == 0 && rucvz == 0)
			{
				anic[0] = 0;
				anic[1] = 8;
				anic[2] = 10;
			}
			else if (ruboostt > 6)
			{
				switch (anit[0] / 4 % 4)
				{
					case 0:
					anic[0] = 1;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 1:
					anic[0] = 2;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 2:
					anic[0] = 2;
					anic[1] = 8;
					anic[2] = 10;
					// This layout uses the same two poses mirrored for the second half of the
					// cycle instead of separate frames.
					anifx[0] = true;
					anifx[1] = false;
					break;
					
					case 3:
					anic[0] = 1;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = true;
					anifx[1] = false;
					break;
				}
			}
			else
			{
				if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
				{
					switch (anit[0] / 6 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 2:
						anic[0] = 2;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = true;
						anifx[1] = false;
						break;
						
						case 3:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = true;
						anifx[1] = false;
						break;
					}
				}
				else
				{
					switch (anit[0] / 8 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 2:
						anic[0] = 2;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = true;
						anifx[1] = false;
						break;
						
						case 3:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = true;
						anifx[1] = false;
						break;
					}
				}
			}
			break;
			
			case 43:
			if (rudamt > 0)
			{
				if (ruj == 1)
				{
					anic[0] = 6;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
				}
				else
				{
					anic[0] = 7;
					anic[1] = 9;
					anic[2] = 11;
					anifx[0] = false;
					anifx[1] = false;
				}
			}
			else if (ruatn > 0 && ruatt < 16)
			{
				anic[0] = ruatt / 4 + 18;
				anic[1] = 7;
				anic[2] = 9;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruitemt > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - ruitemt) / 10, 0), 1) + 4;
				anic[1] = 8;
				anic[2] = 10;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (anit[1] > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - anit[1]) / 10, 0), 1) + 4;
				anic[1] = 8;
				anic[2] = 10;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruj == 1)
			{
				anic[0] = 3;
				anic[1] = 8;
				anic[2] = 10;
			}
			else if (rucvx == 0 && rucvz == 0)
			{
				anic[0] = 0;
				anic[1] = 8;
				anic[2] = 10;
			}
			else if (ruboostt > 6)
			{
				switch (anit[0] / 4 % 2)
				{
					case 0:
					anic[0] = 0;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
					break;
					
					case 1:
					anic[0] = 1;
					anic[1] = 8;
					anic[2] = 10;
					anifx[0] = false;
					anifx[1] = false;
					break;
				}
			}
			else
			{
				if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
				{
					switch (anit[0] / 6 % 2)
					{
						case 0:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
				else
				{
					switch (anit[0] / 8 % 2)
					{
						case 0:
						anic[0] = 0;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 1;
						anic[1] = 8;
						anic[2] = 10;
						anifx[0] = false;
						anifx[1] = false;
						break;
					}
				}
			}
			break;
			
			default:
			if (rudamt > 0)
			{
				if (ruj == 1)
				{
					anic[0] = 7;
					anic[1] = 10;
					anic[2] = 16;
					anifx[0] = false;
					anifx[1] = false;
				}
				else
				{
					anic[0] = 8;
					anic[1] = 12;
					anic[2] = 17;
					anifx[0] = false;
					anifx[1] = false;
				}
			}
			else if (ruatn > 0 && ruatt < 16)
			{
				anic[0] = ruatt / 4 + 18;
				anic[1] = 10;
				anic[2] = 16;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruitemt > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - ruitemt) / 10, 0), 1) + 5;
				anic[1] = 10;
				anic[2] = 16;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (anit[1] > 0)
			{
				anic[0] = Mathf.Min(Mathf.Max((30 - anit[1]) / 10, 0), 1) + 5;
				anic[1] = 10;
				anic[2] = 16;
				anifx[0] = false;
				anifx[1] = false;
			}
			else if (ruj == 1)
			{
				// Character 32 always shows the falling frame when airborne. Other characters show
				// frame 3 while rising and 4 while falling.
				if (Game_RunnerBorn.ruchara[ruid] != 32 && rucvy >= 0)
				{
					anic[0] = 3;
					anic[1] = 10;
					anic[2] = 16;
				}
				else
				{
					anic[0] = 4;
					anic[1] = 10;
					anic[2] = 16;
				}
			}
			else if (rucvx == 0 && rucvz == 0)
			{
				anic[0] = 0;
				anic[1] = 9;
				anic[2] = 13;
			}
			else if (Game_RunnerBorn.ruchara[ruid] == 32)
			{
				if (ruboostt > 6)
				{
					switch (anit[0] / 4 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 10;
						anic[2] = 14;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 11;
						anic[2] = 15;
						anifx[0] = false;
						anifx[1] = false;
						break;

						case 2:
						anic[0] = 3;
						anic[1] = 10;
						anic[2] = 16;
						anifx[0] = false;
						anifx[1] = true;
						break;

						case 3:
						anic[0] = 2;
						anic[1] = 11;
						anic[2] = 15;
						anifx[0] = false;
						anifx[1] = true;
						break;
					}
				}
				else
				{
					if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
					{
						switch (anit[0] / 6 % 4)
						{
							case 0:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 14;
							anifx[0] = false;
							anifx[1] = false;
							break;
							
							case 1:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = false;
							break;

							case 2:
							anic[0] = 3;
							anic[1] = 10;
							anic[2] = 16;
							anifx[0] = false;
							anifx[1] = true;
							break;

							case 3:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = true;
							break;
						}
					}
					else
					{
						switch (anit[0] / 8 % 4)
						{
							case 0:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 14;
							anifx[0] = false;
							anifx[1] = false;
							break;
							
							case 1:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = false;
							break;

							case 2:
							anic[0] = 3;
							anic[1] = 10;
							anic[2] = 16;
							anifx[0] = false;
							anifx[1] = true;
							break;

							case 3:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = true;
							break;
						}
					}
				}
			}
			else
			{
				if (ruboostt > 6)
				{
					switch (anit[0] / 4 % 4)
					{
						case 0:
						anic[0] = 1;
						anic[1] = 10;
						anic[2] = 14;
						anifx[0] = false;
						anifx[1] = false;
						break;
						
						case 1:
						anic[0] = 2;
						anic[1] = 11;
						anic[2] = 15;
						anifx[0] = false;
						anifx[1] = false;
						break;

						case 2:
						anic[0] = 1;
						anic[1] = 10;
						anic[2] = 16;
						anifx[0] = true;
						anifx[1] = true;
						break;

						case 3:
						anic[0] = 2;
						anic[1] = 11;
						anic[2] = 15;
						anifx[0] = true;
						anifx[1] = true;
						break;
					}
				}
				else
				{
					if (rucvz >= pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.13f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.0039f)
					{
						switch (anit[0] / 6 % 4)
						{
							case 0:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 14;
							anifx[0] = false;
							anifx[1] = false;
							break;
							
							case 1:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = false;
							break;

							case 2:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 16;
							anifx[0] = true;
							anifx[1] = true;
							break;

							case 3:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = true;
							anifx[1] = true;
							break;
						}
					}
					else
					{
						switch (anit[0] / 8 % 4)
						{
							case 0:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 14;
							anifx[0] = false;
							anifx[1] = false;
							break;
							
							case 1:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = false;
							anifx[1] = false;
							break;

							case 2:
							anic[0] = 1;
							anic[1] = 10;
							anic[2] = 16;
							anifx[0] = true;
							anifx[1] = true;
							break;

							case 3:
							anic[0] = 2;
							anic[1] = 11;
							anic[2] = 15;
							anifx[0] = true;
							anifx[1] = true;
							break;
						}
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Prepares the runner for a race: it caches scene objects once, loads this character's
	/// sprites, computes stats and collision data, resets every counter, and places the runner on
	/// the grid with its radar marker. It reads ruid and Game_RunnerBorn.ruchara, so SetID must
	/// come first.
	/// </summary>
	public void ResetStatus(GameObject wo, GameObject ro)
	{
		int a;
		Sprite[] spr;
		
		// Lookups run only on the first call, while ruTR is still unset. Later calls keep the
		// first wo and ro.
		if (ruTR == null)
		{
			ruTR = wo.transform;
			
			for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
			{
				// Each player camera has its own child billboard under the runner object, named
				// with the camera index.
				rucTR[a] = ruTR.transform.Find("WObject_Chi_" + a.ToString()).transform;
				ruccTR[a] = rucTR[a].transform.Find("WObject_Chi_" + a.ToString() + "_Chi").transform;
				ruSR[a] = ruccTR[a].GetComponent<SpriteRenderer>();
				cmcTR[a] = GameObject.Find((a + 1).ToString() + "PW_Camera").transform;
				cmCC[a] = GameObject.Find((a + 1).ToString() + "PW_Camera_CP").GetComponent<Game_CameraCtrl>();
			}
			
			rurTR = ro.transform;
			radarcTR = GameObject.Find("RCourse").transform;
			
			rupOB = GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
			oapOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
			obpOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
			bgFJ = GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
			
			if (ruid < Game_FinishJudge.playerc)
			{
				msMD = GameObject.Find("Message_" + ruid.ToString()).GetComponent<Game_MessageDraw>();
			}
			
			soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		}
		
		// Run sprites are named runner_<chara>_0_<n>, and the slot count depends on the character.
		// A missing name leaves its slot null, since Array.Find returns the default value.
		spr = Resources.LoadAll<Sprite>("Images/grunner/");
		
		switch (Game_RunnerBorn.ruchara[ruid])
		{
			case 16:
			case 24:
			for (a = 0; a < 16; a++)
			{
				int b = a;
				Chr[a] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_0_" + b));
			}
			break;
			
			case 36:
			for (a = 0; a < 14; a++)
			{
				int b = a;
				Chr[a] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_0_" + b));
			}
			break;
			
			case 41:
			case 43:
			for (a = 0; a < 12; a++)
			{
				int b = a;
				Chr[a] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_0_" + b));
			}
			break;
			
			default:
			for (a = 0; a < 18; a++)
			{
				int b = a;
				Chr[a] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_0_" + b));
			}
			break;
		}

		switch (Game_RunnerBorn.ruchara[ruid])
		{
			// The listed characters load four attack sprites into slots 18 to 21. Every other
			// character reuses sprite _1_2 for slot 21.
			case 9: case 12: case 15: case 16: case 20: case 21: case 22: case 23: case 24: case 30: case 31: case 32: case 35: case 36: case 37: case 41: case 43: case 44: case 45:
			for (a = 0; a < 4; a++)
			{
				int b = a;
				Chr[b + 18] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_1_" + b));
			}
			break;
			default:
			for (a = 0; a < 4; a++)
			{
				int b = a;
				Chr[b + 18] = Array.Find(spr, sprite => sprite.name.Equals("runner_" + Game_RunnerBorn.ruchara[ruid] + "_1_" + Mathf.Min(b, 2)));
			}
			break;
		}
		
		if (ruid < Game_FinishJudge.playerc)
		{
			// Each stat is a table value centred on 5. Example: value 5 gives pfrs 0.04803125,
			// pfar 36, pfboostt 90 and pfboostc 50. Value 7 gives pfrs 0.04864375, pfar 32,
			// pfboostt 98 and pfboostc 40. pfhs and pfjh read the same stat column.
			pfrs = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 0] - 5) * 0.00030625f + 0.04803125f;
			pfrd = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 1] - 5) * 0.00003125f + 0.0004f;
			pfhs = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 2] - 5) * 0.003f + 0.032f;
			pfjh = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 2] - 5) * 0.125f + 15.5f;
			pffd = 0.004f;
			pfal = Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 3] + 2;
			pfar = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 4] - 5) * -2 + 36;
			pfboostt = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 5] - 5) * 4 + 90;
			pfboostc = (Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[Game_RunnerBorn.ruchara[ruid]], 6] - 5) * -5 + 50;
			
			// Human speed and acceleration grow by one eighth per comlevel step.
			if (Game_FinishJudge.comlevel == 1)
			{
				pfrs *= 1.125f;
				pfrd *= 1.125f;
			}
			else if (Game_FinishJudge.comlevel == 2)
			{
				pfrs *= 1.25f;
				pfrd *= 1.25f;
			}
			else if (Game_FinishJudge.comlevel == 3)
			{
				pfrs *= 1.375f;
				pfrd *= 1.375f;
			}
		}
		else
		{
			//コンピュータの速さを算出
			if (Game_FinishJudge.gamem == 5 && Game_FinishJudge.misgenre == 14)
			{
				// In the genre 14 duel with two runners, the rival's speed rises by 0.0009 per
				// comlevel step. With more runners every computer runner gets the same fixed
				// values.
				if (Game_FinishJudge.runnerc == 2)
				{
					if (Game_FinishJudge.comlevel == 0)
					{
						pfrs = 0.04815f;
						pfrd = 0.00066f;
						pfboostt = 135;
					}
					else if (Game_FinishJudge.comlevel == 1)
					{
						pfrs = 0.04905f;
						pfrd = 0.00066f;
						pfboostt = 135;
					}
					else if (Game_FinishJudge.comlevel == 2)
					{
						pfrs = 0.04995f;
						pfrd = 0.00066f;
						pfboostt = 135;
					}
					else if (Game_FinishJudge.comlevel == 3)
					{
						pfrs = 0.05085f;
						pfrd = 0.00066f;
						pfboostt = 135;
					}
				}
				else
				{
					pfrs = 0.04905f;
					pfrd = 0.00066f;
					pfboostt = 135;
				}
			}
			else
			{
				if (Game_FinishJudge.comlevel == 0)
				{
					// Runners with lower indices are slower: each index below the last costs
					// 0.0006. Example: comlevel 2 with runnerc 8 gives ruid 7 exactly 0.048 and
					// ruid 0 gives 0.0438. Higher comlevel adds 0.0006 per step for all.
					pfrs = (-8 - (Game_FinishJudge.runnerc - 1 - ruid) * 4) * 0.00015f + 0.048f;
					pfrd = 0.00042f;
					pfboostt = 95;
				}
				else if (Game_FinishJudge.comlevel == 1)
				{
					pfrs = (-4 - (Game_FinishJudge.runnerc - 1 - ruid) * 4) * 0.00015f + 0.048f;
					if (ruid == Game_FinishJudge.runnerc - 1)
					{
						pfrd = 0.00048f;
						pfboostt = 105;
					}
					else
					{
						pfrd = 0.00042f;
						pfboostt = 95;
					}
				}
				else if (Game_FinishJudge.comlevel == 2)
				{
					pfrs = (0 - (Game_FinishJudge.runnerc - 1 - ruid) * 4) * 0.00015f + 0.048f;
					if (ruid == Game_FinishJudge.runnerc - 1)
					{
						pfrd = 0.00048f * 1.125f;
						pfboostt = 105 + 10;
					}
					else if (ruid == Game_FinishJudge.runnerc - 2)
					{
						pfrd = 0.00048f;
						pfboostt = 105;
					}
					else
					{
						pfrd = 0.00042f;
						pfboostt = 95;
					}
				}
				else if (Game_FinishJudge.comlevel == 3)
				{
					pfrs = (8 - (Game_FinishJudge.runnerc - 1 - ruid) * 4) * 0.00015f + 0.048f;
					if (ruid == Game_FinishJudge.runnerc - 1)
					{
						pfrd = 0.00048f * 1.375f;
						pfboostt = 105 + 30;
					}
					else if (ruid == Game_FinishJudge.runnerc - 2)
					{
						pfrd = 0.00048f * 1.25f;
						pfboostt = 105 + 20;
					}
					else if (ruid == Game_FinishJudge.runnerc - 3)
					{
						pfrd = 0.00048f * 1.125f;
						pfboostt = 105 + 10;
					}
					else if (ruid == Game_FinishJudge.runnerc - 4)
					{
						pfrd = 0.00048f;
						pfboostt = 105;
					}
					else
					{
						pfrd = 0.00042f;
						pfboostt = 95;
					}
				}

				// The cap applies before the comlevel multiplier below. Example: comlevel 3 for
				// the last runner gives 0.0492, capped to 0.0465, then ×1.2890625 ≈ 0.0599.
				pfrs = Mathf.Min(pfrs, 0.0465f);
			}
			
			// Values shared by every computer runner. pfboostc 20 is lower than a human's default
			// of 50, and each computer step also adds 3 points.
			pfhs = 0.038f;
			pfjh = 17.125f;
			pffd = 0.004f;
			pfal = 7;
			pfar = 32;
			pfboostc = 20;

			if (Game_FinishJudge.comlevel == 0)
			{
				pfrs *= 0.9375f;
				pfrd *= 0.9375f;
			}
			else if (Game_FinishJudge.comlevel == 1)
			{
				pfrs *= 1.0546875f;
				pfrd *= 1.0546875f;
			}
			else if (Game_FinishJudge.comlevel == 2)
			{
				pfrs *= 1.171875f;
				pfrd *= 1.171875f;
			}
			else if (Game_FinishJudge.comlevel == 3)
			{
				pfrs *= 1.2890625f;
				pfrd *= 1.2890625f;
			}
		}
		
		// Default collision data. The *g group starts equal to the *d group.
		pxd = 0;
		pyd = 0.1f;
		pzd = 0;
		wd = 0.16f;
		hd = 0.2f;
		ld = 0.24f;
		
		pxg = 0;
		pyg = 0.1f;
		pzg = 0;
		wg = 0.16f;
		hg = 0.2f;
		lg = 0.24f;
		
		pxj = 0;
		pyj = 0.1f;
		pzj = 0.25f * 8;
		wj = 0.2f;
		hj = 0.24f;
		lj = 0.25f * 16;
		
		pxa = 0;
		pya = 0.1f;
		// The *a group grows with pfal. Example: pfal 7 gives wa = (0.11375 + 0.16)·2 = 0.5475.
		pza = (pfal * 0.01625f + 0.16f) * 2;
		wa = (pfal * 0.01625f + 0.16f) * 2;
		ha = (pfal * 0.01625f + 0.18f) * 2;
		la = (pfal * 0.01625f + 0.16f) * 6;
		
		pxb = 0;
		pyb = 0.1f;
		pzb = 0.46999997f;
		wb = 0.32f;
		hb = 0.36f;
		lb = 1.4099998f;
		
		// Only the z offsets and z extents are divided by 6.4, so z values use a separate scale
		// from x and y.
		pzd = pzd / 6.4f;
		ld = ld / 6.4f;
		pzg = pzg / 6.4f;
		lg = lg / 6.4f;
		pzj = pzj / 6.4f;
		lj = lj / 6.4f;
		pza = pza / 6.4f;
		la = la / 6.4f;
		pzb = pzb / 6.4f;
		lb = lb / 6.4f;
		
		ruatn = 0;
		ruatt = 0;
		ruitemt = 0;
		ruboostt = 0;
		rudamt = 0;
		rumutd = 0;
		ruj = 0;
		ruptaddc = 0;
		ruptaddt = 0;
		// rurgl starts true because the grid sits just before index roadc, so the first crossing
		// right after the start must not count a lap.
		rurgl = true;
		rustartd = 0;
		
		ruabarr = 0;
		ruamagn = 0;
		ruabisc = 0;
		ruacatc = 0;
		rudcatc = 0;
		ruabdri = 0;
		ruafake = 0;
		rudrobg = 0;
		rudrobr = 0;
		rudrobb = 0;
		rudmiss = 0;
		
		btn_hojoc = new int[4] {0, 0, 0, 0};
		
		anic = new int[3];
		
		// anit[0] starts at a random phase so runners do not step in unison. InAnime increments it
		// before use, so -1 becomes 0.
		anit = new int[3] {UnityEngine.Random.Range(-1, 95), 0, 0};
		
		anifx = new bool[2];
		
		// Grid placement. With up to 3 runners everyone stands in one row 0.25 behind the line,
		// spread 0.64 apart by rank. For example, with 3 runners rank 0 is at x 0.64 and rank 2 at
		// -0.64, scaled down on roads narrower than 10. With more runners, ranks fill three
		// columns and each rank sits another 0.25 back.
		if (Game_FinishJudge.runnerc <= 3)
		{
			rux = (Game_RunnerBorn.rurank[ruid] % Game_FinishJudge.runnerc - (Game_FinishJudge.runnerc / 2f - 0.5f)) * -0.64f * Mathf.Min(Game_StageInit.road[0, 0] / 10f, 1);
			ruy = 0;
			ruz = Game_StageInit.roadc - 0.25f;
		}
		else
		{
			rux = (Game_RunnerBorn.rurank[ruid] % 3 - 1) * -0.64f * Mathf.Min(Game_StageInit.road[0, 0] / 10f, 1);
			ruy = 0;
			ruz = Game_StageInit.roadc - (Game_RunnerBorn.rurank[ruid] + 1) * 0.25f;
		}

		// Progress is computed here too, so ranks and computer logic are valid before the first
		// ListUpdate.
		Game_RunnerBorn.ruforwardl[ruid] = Game_StageInit.roadc * (3 - Game_RunnerBorn.rullap[ruid]) + ruz;

		if (rurgl)
		{
			Game_RunnerBorn.ruforwardl[ruid] -= Game_StageInit.roadc;
		}

		ruvx = 0;
		ruvy = 0;
		ruvz = 0;

		rucvx = 0;
		rucvy = 0;
		rucvz = 0;
		
		rusla = 0;
		
		InWorldPos(rux, ruy, ruz);
		
		ruTR.position = new Vector3(rux_w, ruy_w, ruz_w);
		
		// The marker color marks player 0, player 1 or a computer runner, and player 0 draws above
		// player 1.
		if (ruid < Game_FinishJudge.playerc)
		{
			if (ruid == 0)
			{
				rurTR.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.75f, 1, 1);
				rurTR.GetComponent<SpriteRenderer>().sortingOrder = 3;
			}
			else
			{
				rurTR.GetComponent<SpriteRenderer>().color = new Color(1, 0.75f, 0.5f, 1);
				rurTR.GetComponent<SpriteRenderer>().sortingOrder = 2;
			}
		}
		else
		{
			rurTR.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 1);
		}
		
		// The marker's scale divides 0.01 by radarcTR's lossy x and z scale, using z for the
		// marker's y axis.
		rurTR.localScale = new Vector3(0.01f / radarcTR.lossyScale.x, 0.01f / radarcTR.lossyScale.z, 1);
		rurTR.localPosition = new Vector3(rux_w, 2, ruz_w);
	}
	
	/// <summary>
	/// Converts a track position to world space. The base point is interpolated between road_w rows
	/// floor(z) and floor(z)+1 by the fractional part of z. Example: z 5.25 is 25% of the way from
	/// row 5 to row 6. The lateral and vertical offsets are then rotated by the next row's angles,
	/// and those angles are also stored as the world rotation.
	/// </summary>
	private void InWorldPos(float x, float y, float z)
	{
		rurx_w =		 	-Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 3];
		rury_w = 					Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 4];
		rurz_w = 							0;
		
		rux_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0]) * (z - Mathf.FloorToInt(z)) + x * Mathf.Cos(rury_w * Mathf.Deg2Rad) + y * -Mathf.Sin(rurx_w * Mathf.Deg2Rad) * -Mathf.Sin(rury_w * Mathf.Deg2Rad);
		ruy_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 1] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1]) * (z - Mathf.FloorToInt(z)) + y * Mathf.Cos(rurx_w * Mathf.Deg2Rad);
		ruz_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 2] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 2] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 2]) * (z - Mathf.FloorToInt(z)) + x * -Mathf.Sin(rury_w * Mathf.Deg2Rad) + y * -Mathf.Sin(rurx_w * Mathf.Deg2Rad) * -Mathf.Cos(rury_w * Mathf.Deg2Rad);
	}
	
	/// <summary>
	/// Yaw of the runner relative to a player camera, normalized to [-180, 180). Example: 350
	/// becomes -10.
	/// </summary>
	private float CheckSpriteAngle(int pt)
	{
		float rad = rury_w - cmcTR[pt].rotation.eulerAngles.y;
		
		if (rad < -180)
		{
			rad += 360;
		}

		if (rad >= 180)
		{
			rad -= 360;
		}
		
		return rad;
	}
	
	/// <summary>
	/// Turns each per-camera billboard to match its camera and picks a sprite from anic by relative
	/// angle. The sides reuse anic[2], mirrored on one side. The tint flashes dark every 2 frames
	/// while boosting and cycles alpha through 1, 0.75, 0.5 and 0.75 while rumutd runs without
	/// damage.
	/// </summary>
	public void LookCamera()
	{
		int a;
		float age = 0;

		for (a = 0; a < Mathf.Max(Game_FinishJudge.playerc, 1); a++)
		{
			rucTR[a].localRotation = cmcTR[a].rotation;

			age = CheckSpriteAngle(a);

			if (-45 <= age && age < 45)
			{
				ruSR[a].sprite = Chr[anic[0]];
				ruSR[a].flipX = anifx[0];
			}
			else if (-135 <= age && age < -45)
			{
				ruSR[a].sprite = Chr[anic[2]];
				ruSR[a].flipX = true;
			}
			else if (45 <= age && age < 135)
			{
				ruSR[a].sprite = Chr[anic[2]];
				ruSR[a].flipX = false;
			}
			else
			{
				ruSR[a].sprite = Chr[anic[1]];
				ruSR[a].flipX = anifx[1];
			}

			if (ruboostt > 0)
			{
				if (ruboostt / 2 % 2 == 0)
				{
					ruSR[a].color = new Color(1, 1, 1, 1);
				}
				else
				{
					ruSR[a].color = new Color(0.25f, 0.25f, 0.25f, 1);
				}
			}
			else if (rumutd > 0 && rudamt <= 0)
			{
				if (rumutd / 2 % 4 == 0)
				{
					ruSR[a].color = new Color(1, 1, 1, 1);
				}
				else if (rumutd / 2 % 4 == 2)
				{
					ruSR[a].color = new Color(1, 1, 1, 0.5f);
				}
				else
				{
					ruSR[a].color = new Color(1, 1, 1, 0.75f);
				}
			}
			else
			{
				ruSR[a].color = new Color(1, 1, 1, 1);
			}
		}
	}
	
	/// <summary>
	/// Called on the target of UseItem case 16: lowers speed to the cruising cap unless boosting.
	/// The target's rudrobb is already set, so the cap includes the 0.75 factor.
	/// </summary>
	public void HitDRobotB()
	{
		if (ruboostt <= 0)
		{
			rucvz = Mathf.Min(rucvz, pfrs * ((Mathf.Sign(rudrobb + rudmiss - 1) + 1) * -0.125f + 1) + (Mathf.Sign(ruabisc - 1) + 1) * 0.004f);
		}
	}
	
	/// <summary>
	/// Missile hit. It clears boost stocks and the held item, cancels boost, attack and several
	/// active effects, knocks the runner up with zero forward speed, queues the loss of all points
	/// and starts rudmiss for 360 frames.
	/// </summary>
	public void HitMissile()
	{
		Game_RunnerBorn.ruboost[ruid] = 0;
		Game_RunnerBorn.ruitem[ruid] = 0;
		
		if (ruid < Game_FinishJudge.playerc)
		{
			bgFJ.DrawBoost(ruid);
			bgFJ.DrawItem(ruid);
		}
		
		ruj = 1;
		rucvx = 0;
		
		// Example: ruid 0 is launched at 7.5·0.003125 = 0.0234375 per frame. Higher ruid values go
		// a little higher, and rudamt below is one frame shorter per index.
		rucvy = (ruid * 0.5f + 7.5f) * (0.0125f / 4);
		
		rucvz = 0;
		rudamt = 30 - ruid;
		rumutd = 90;
		
		ruatn = 0;
		ruatt = 0;
		
		ruboostt = 0;
		
		// A negative queue equal to the current points drains them all through ListUpdate, one per
		// 3 frames.
		ruptaddc = -Game_RunnerBorn.rupoint[ruid];
		
		ruamagn = 0;
		pxg = pxd;
		pyg = pyd;
		pzg = pzd;
		wg = wd;
		hg = hd;
		lg = ld;
		
		ruabisc = 0;
		
		ruabdri = 0;
		
		ruafake = 0;
		
		rudmiss = 360;
	}
	
	/// <summary>
	/// The setters below store values as given. Clamps and side effects in ListUpdate only act on
	/// them at the next frame.
	/// </summary>
	public void SetID(int val)
	{
		ruid = val;
	}
	
	public void SetAttackNum(int val)
	{
		ruatn = val;
	}
	
	public void SetAttackTime(int val)
	{
		ruatt = val;
	}
	
	public void SetItemTime(int val)
	{
		ruitemt = val;
	}
	
	public void SetBoostTime(int val)
	{
		ruboostt = val;
	}
	
	public void SetDamageTime(int val)
	{
		rudamt = val;
	}
	
	public void SetMuteki(int val)
	{
		rumutd = val;
	}
	
	public void SetJump(int val)
	{
		ruj = val;
	}
	
	public void SetPointAddCount(int val)
	{
		ruptaddc = val;
	}
	
	public void SetPointAddTime(int val)
	{
		ruptaddt = val;
	}
	
	public void SetReverseGoal(bool val)
	{
		rurgl = val;
	}
	
	public void SetStartDash(int val)
	{
		rustartd = val;
	}
	
	/// <summary>
	/// Track-space position. The world position follows at the next InWorldPos call in ListUpdate.
	/// </summary>
	public void SetPos(Vector3 val)
	{
		rux = val.x;
		ruy = val.y;
		ruz = val.z;
	}
	
	public void SetVec(Vector3 val)
	{
		ruvx = val.x;
		ruvy = val.y;
		ruvz = val.z;
	}
	
	public void SetCVec(Vector3 val)
	{
		rucvx = val.x;
		rucvy = val.y;
		rucvz = val.z;
	}
	
	public void SetABarrier(int val)
	{
		ruabarr = val;
	}
	
	public void SetAMagnet(int val)
	{
		ruamagn = val;
	}
	
	public void SetABiscuit(int val)
	{
		ruabisc = val;
	}
	
	public void SetACatcher(int val)
	{
		ruacatc = val;
	}
	
	public void SetDCatcher(int val)
	{
		rudcatc = val;
	}
	
	public void SetABoostDrinkS(int val)
	{
		ruabdri = val;
	}
	
	public void SetAFakePoint(int val)
	{
		ruafake = val;
	}
	
	public void SetDRobotG(int val)
	{
		rudrobg = val;
	}
	
	public void SetDRobotR(int val)
	{
		rudrobr = val;
	}
	
	public void SetDRobotB(int val)
	{
		rudrobb = val;
	}
	
	public void SetDMissile(int val)
	{
		rudmiss = val;
	}
	
	/// <summary>
	/// ListUpdate overwrites the world position and rotation from the track position on its next
	/// frame.
	/// </summary>
	public void SetPosWorld(Vector3 val)
	{
		rux_w = val.x;
		ruy_w = val.y;
		ruz_w = val.z;
	}

	public void SetRotWorld(Vector3 val)
	{
		rurx_w = val.x;
		rury_w = val.y;
		rurz_w = val.z;
	}
	
	public void SetSlipAngle(float val)
	{
		rusla = val;
	}
	
	public int GetID()
	{
		return ruid;
	}
	
	public float GetPfRunSpeed()
	{
		return pfrs;
	}
	
	public float GetPfJumpHeight()
	{
		return pfjh;
	}
	
	public float GetPfFallDash()
	{
		return pffd;
	}
	
	public int GetPfBoostCost()
	{
		return pfboostc;
	}
	
	public int GetAttackNum()
	{
		return ruatn;
	}
	
	public int GetAttackTime()
	{
		return ruatt;
	}
	
	public int GetItemTime()
	{
		return ruitemt;
	}
	
	public int GetBoostTime()
	{
		return ruboostt;
	}
	
	public int GetDamageTime()
	{
		return rudamt;
	}
	
	public int GetMuteki()
	{
		return rumutd;
	}
	
	public int GetJump()
	{
		return ruj;
	}
	
	public int GetPointAddCount()
	{
		return ruptaddc;
	}
	
	public int GetPointAddTime()
	{
		return ruptaddt;
	}
	
	public bool GetReverseGoal()
	{
		return rurgl;
	}
	
	public int GetStartDash()
	{
		return rustartd;
	}
	
	public Vector3 GetPos()
	{
		return new Vector3(rux, ruy, ruz);
	}
	
	public Vector3 GetVec()
	{
		return new Vector3(ruvx, ruvy, ruvz);
	}
	
	public Vector3 GetCVec()
	{
		return new Vector3(rucvx, rucvy, rucvz);
	}
	
	public int GetABarrier()
	{
		return ruabarr;
	}
	
	public int GetAMagnet()
	{
		return ruamagn;
	}
	
	public int GetABiscuit()
	{
		return ruabisc;
	}
	
	public int GetACatcher()
	{
		return ruacatc;
	}
	
	public int GetDCatcher()
	{
		return rudcatc;
	}
	
	public int GetABoostDrinkS()
	{
		return ruabdri;
	}
	
	public int GetAFakePoint()
	{
		return ruafake;
	}
	
	public int GetDRobotG()
	{
		return rudrobg;
	}
	
	public int GetDRobotR()
	{
		return rudrobr;
	}
	
	public int GetDRobotB()
	{
		return rudrobb;
	}
	
	public int GetDMissile()
	{
		return rudmiss;
	}
	
	public Vector3 GetPosWorld()
	{
		return new Vector3(rux_w, ruy_w, ruz_w);
	}

	public Vector3 GetRotWorld()
	{
		return new Vector3(rurx_w, rury_w, rurz_w);
	}
	
	public float GetSlipAngle()
	{
		return rusla;
	}
	
	/// <summary>
	/// Returns one collision value: ca chooses the group (0 *d, 1 *a, 2 *b, 3 *g, 4 *j) and pt 0 to
	/// 5 the value. Any other pair returns 0.
	/// </summary>
	public float GetColP(int ca, int pt)
	{
		switch (ca)
		{
			case 0:
			switch (pt)
			{
				case 0:
				return pxd;
				
				case 1:
				return pyd;
				
				case 2:
				return pzd;
				
				case 3:
				return wd;
				
				case 4:
				return hd;
				
				case 5:
				return ld;
			}
			break;
			
			case 1:
			switch (pt)
			{
				case 0:
				return pxa;
				
				case 1:
				return pya;
				
				case 2:
				return pza;
				
				case 3:
				return wa;
				
				case 4:
				return ha;
				
				case 5:
				return la;
			}
			break;
			
			case 2:
			switch (pt)
			{
				case 0:
				return pxb;
				
				case 1:
				return pyb;
				
				case 2:
				return pzb;
				
				case 3:
				return wb;
				
				case 4:
				return hb;
				
				case 5:
				return lb;
			}
			break;
			
			case 3:
			switch (pt)
			{
				case 0:
				return pxg;
				
				case 1:
				return pyg;
				
				case 2:
				return pzg;
				
				case 3:
				return wg;
				
				case 4:
				return hg;
				
				case 5:
				return lg;
			}
			break;
			
			case 4:
			switch (pt)
			{
				case 0:
				return pxj;
				
				case 1:
				return pyj;
				
				case 2:
				return pzj;
				
				case 3:
				return wj;
				
				case 4:
				return hj;
				
				case 5:
				return lj;
			}
			break;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Input-buffer counters for the four actions, refilled to 6 by ListUpdate and zeroed by
	/// RunnerPl when consumed.
	/// </summary>
	private int[] btn_hojoc = new int[4] {0, 0, 0, 0};
	
	private int[] anic = new int[3];
	private bool[] anifx = new bool[2];
	/// <summary>
	/// Replaced by ResetStatus. anit[1] is the finish-frame countdown, and anit[2] is not read by
	/// the shown code.
	/// </summary>
	private int[] anit = new int[3] {-1, -1, -1};
	
	/// <summary>
	/// ResetStatus fills up to 18 run slots from _0_ sprites and slots 18 to 21 from _1_ sprites.
	/// </summary>
	private Sprite[] Chr = new Sprite[23];
	
	/// <summary>
	/// Per-camera arrays sized for two players. Loops run to Mathf.Max(playerc, 1), so slot 0 is
	/// used even when every runner is computer-controlled.
	/// </summary>
	private SpriteRenderer[] ruSR = new SpriteRenderer[2];

	private Transform[] rucTR = new Transform[2];

	private Transform[] ruccTR = new Transform[2];

	private Transform[] cmcTR = new Transform[2];

	private Game_CameraCtrl[] cmCC = new Game_CameraCtrl[2];
}
