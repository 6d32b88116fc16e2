/*
 * Runs one road object whose behaviour is picked by the number passed to OBorn: treasures 0–3,
 * obstacles 4–6, two robot kinds 7–12, missiles 13–16 and fake point 17, as the field comment
 * labels them. OBorn wires the object to its per-screen sprite renderers, cameras and the shared
 * spawner components on BGParent_Main, and sets its hit box, sprite set and start position. After
 * that, each ListUpdate call advances it one step, and LookCamera turns it toward each camera and
 * picks its sprite frames. Positions live in road space: x across the road, y up, and z a
 * fractional segment index that wraps at Game_StageInit.roadc. InWorldPos maps road space to world
 * coordinates through Game_StageInit.road_w. Nothing advances while Game_FinishJudge.gamef is 4 or
 * pausef is set, and once destroyf is raised ListUpdate does nothing until DestroyObject removes
 * the GameObject.
 */
using UnityEngine;

public class Game_ObjectACtrl : MonoBehaviour
{
    /// <summary>
    /// Read by ListUpdate, LookCamera and GetNum to choose behaviour; OBorn stores it only after
    /// its per-type setup, so SetNum alone changes behaviour without redoing hit box or sprites.
    /// </summary>
    private int oan;		//オブジェクトナンバー（0：リング、1：ダイヤ、2：羽、3：スパダリ、4～6：障害物、7～9：ロボット1、10～12：ロボット2、13～16：ミサイル、17：フェイクポイント）

    /// <summary>
    /// Road-space position: z is kept in [0, roadc) by the wrap step in every moving routine, with
    /// its integer part naming the current road segment.
    /// </summary>
    private float oax, oay, oaz;	//位置（X, Y, Z）
    /// <summary>
    /// Per-step displacement: each moving routine zeroes it first and rebuilds it from the adjusted
    /// velocity, so between steps it holds only the last step's move.
    /// </summary>
    private float oavx, oavy, oavz;	//速度（X, Y, Z）

    /// <summary>
    /// Persistent velocity that survives between steps; the type routines set its sign and size,
    /// and it is copied into oav every step.
    /// </summary>
    private float oacvx, oacvy, oacvz;	//調整速度（X, Y, Z）

    /// <summary>
    /// Written by InWorldPos, or taken as given when OBorn gets troadf; it is what gets copied into
    /// the transform.
    /// </summary>
    private float oax_w, oay_w, oaz_w;	//位置（X, Y, Z）ワールド原点から
    /// <summary>
    /// Degrees; CheckSpriteAngle compares oary_w with the camera yaw to pick robot sprites.
    /// </summary>
    private float oarx_w, oary_w, oarz_w;	//回転（X, Y, Z）ワールド原点から

    /// <summary>
    /// While positive, ListUpdate counts it down and sets sprite alpha to 1 - oadiet/60, so a value
    /// of 60 fades the object in over 60 steps; Robot_1 also reacts when it is exactly 60.
    /// </summary>
    private int oadiet;		//消滅タイマー（-1：無効、0～：消滅時間）

    /// <summary>
    /// Recomputed from oadiet on every unpaused ListUpdate, so values stored through SetDie last at
    /// most one step.
    /// </summary>
    private bool[] oadie = new bool[2];//消えるかどうか（0：落とす用、1：画面外用）
    /// <summary>
    /// Per-type parameters. Missiles take [0] and [1] from OBorn's settei, and [1] then holds a
    /// runner index, where any value at or above Game_FinishJudge.runnerc means no target.
    /// </summary>
    private float[] oaa = new float[5];		//可変変数

    /// <summary>
    /// Step counter incremented after each dispatch, so a type routine sees 0 on its first step;
    /// Beam_2 resets it when it locks on.
    /// </summary>
    private int oat;		//タイマー

    //アニメーション用
    private int[] anit = new int[1];	//タイマー
    /// <summary>
    /// Frame index chosen by the type routines and used by LookCamera as an index into Chr.
    /// </summary>
    private int anic;	//挙動
    private bool anifx;	//左右反転

    //判定用（当たり判定）
    private float px, py, pz;	//ずれ
    /// <summary>
    /// Hit box returned through GetColP, together with the offsets above.
    /// </summary>
    private float w, h, l;	//幅、高さ、奥行き

    /// <summary>
    /// Once true, ListUpdate returns at once; removal happens only through DestroyObject.
    /// </summary>
    private bool destroyf;//削除フラグ



    //オブジェクト用
    private Sprite[] Chr;

    private Transform oaTR;
    /// <summary>
    /// One entry per screen; every loop runs Mathf.Max(playerc, 1) times, so at most two screens
    /// are supported by these array sizes.
    /// </summary>
    private SpriteRenderer[] oaSR = new SpriteRenderer[2];

    /// <summary>
    /// Per screen: oacTR is rotated toward the camera in LookCamera, oaccTR holds the
    /// SpriteRenderer, cmcTR is the camera, and cmCC plays sounds.
    /// </summary>
    private Transform[] oacTR = new Transform[2];
    private Transform[] oaccTR = new Transform[2];
    private Transform[] cmcTR = new Transform[2];
    private Game_CameraCtrl[] cmCC = new Game_CameraCtrl[2];

    //GameObject
    private Game_RunnerBorn rupOB;
    private Game_ObjectABorn oapOB;
    private Game_ObjectBBorn obpOB;
    private Game_FinishJudge bgFJ;

    //SoundManager
    private SoundManager soundM;


    /*------------------------------*/
    /*----------運用関数------------*/
    /*------------------------------*/


    /*--こんぽーねんと・更新関数--*/
    public void ListUpdate()
    {
        // A flagged object skips everything, including the timer and fade, so its state freezes
        // until it is destroyed.
        if (destroyf)
        {
            return;
        }

        // Game state 4 or pause halts all movement, timers and fades for this object.
        if (Game_FinishJudge.gamef != 4 && !Game_FinishJudge.pausef)
        {
            switch (oan)
            {
                case 0://リング
                case 1://ダイヤ
                case 2://羽
                case 3://スパダリ
                    this.Item();
                    break;
                case 4://木
                case 5://箱
                case 6://モルモット
                    this.Hurdle();
                    break;
                case 7://ロボット（0）
                case 8://ロボット（1）
                case 9://ロボット（2）
                    this.Robot_0();
                    break;
                case 10://ロボット2（0）
                case 11://ロボット2（1）
                case 12://ロボット2（2）
                    this.Robot_1();
                    break;
                case 13://ミサイル・追尾
                    this.Beam_0();
                    break;
                case 14://ミサイル・誘導
                    this.Beam_1();
                    break;
                case 15://ミサイル・ランダム０
                    this.Beam_2();
                    break;
                case 16://ミサイル・ランダム１
                    this.Beam_3();
                    break;
                case 17://フェイクポイント
                    this.FakePoint();
                    break;
			}

			// Incremented after dispatch, so the oat == 0 blocks in the routines run exactly on
			// the first step unless something resets oat.
			oat++;

			if(oadiet > 0)
			{
				// Decrementing before computing alpha means SetDieTime(60) gives alpha of about
				// 0.017 on the next step, reaching full opacity when oadiet hits 0 sixty steps
				// later.
				oadiet--;
				for (int i=0; i<Mathf.Max(Game_FinishJudge.playerc,1); i++)
				{
					oaSR[i].color = new Color(1, 1, 1, 1 - oadiet / 60f);
				}
			}

			if (oan < 4)
			{
				// Treasures keep the flag while more than 40 fade steps remain, and other types
				// while more than 5 remain. For example, after SetDieTime(60) an item clears it
				// after 20 steps and an obstacle after 55.
				oadie[0] = oadiet > 40;
			}
			else
			{
				oadie[0] = oadiet > 5;
			}

			oadie[1] = oadiet > 40;

			// Types 13 and up, which includes the fake point, are flagged for removal as soon as
			// oadie[0] is true, so any SetDieTime above 6 ends them on the next step.
			if ((oan >= 13) && oadie[0])
			{
				destroyf = true;

			}
		}
	}


    //アイテム
    private void Item()
    {
        // Runs only on the first step; LookCamera leaves types 0–5 alone, so this is the only
        // place their sprite is set.
        if (oat == 0)
        {
            for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
            {
                oaSR[i].sprite = Chr[0];
            }
        }
    }

    //障害
    private void Hurdle()
    {
        if (oat == 0)
        {
            // Type 6 is skipped because LookCamera sets its sprite every frame from anic and
            // anifx.
            if (oan != 6)
            {
                for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
                {
                    oaSR[i].sprite = Chr[0];
                }
            }
        }

        if (oan == 6)
        {
            //モルモット
            this.anit[0] = (this.anit[0] + 1) % 12;
            // anit runs 0..11 (starting from the -1 set in OBorn), and anit / 2 holds each pose
            // for 2 steps, giving frames 0,1,2 unflipped and then 2,1,0 mirrored.
            switch (this.anit[0] / 2)
            {
                case 0:
                    this.anic = 0;
                    this.anifx = false;
                    break;
                case 1:
                    this.anic = 1;
                    this.anifx = false;
                    break;
                case 2:
                    this.anic = 2;
                    this.anifx = false;
                    break;
                case 3:
                    this.anic = 2;
                    this.anifx = true;
                    break;
                case 4:
                    this.anic = 1;
                    this.anifx = true;
                    break;
                case 5:
                    this.anic = 0;
                    this.anifx = true;
                    break;
            }
        }
    }

    //ロボット１（横移動）
    private void Robot_0()
    {
        if (oat == 0)
        {
            // First-step direction from the spawn x in 0.08 bands. For example, oax = -0.1 gives
            // floor(1.25) = 1, odd, so -0.015; oax = 0.1 gives band 1, odd, so +0.015; a robot at
            // exactly 0 goes right.
            if (oax == 0)
            {
                this.oacvx = 0.015f;
            }
            else if (oax < 0)
            {
                if (Mathf.FloorToInt((-this.oax) / 0.08f) % 2 == 0)
                {
                    this.oacvx = 0.015f;
                }
                else
                {
                    this.oacvx = -0.015f;
                }
            }
            else
            {
                if (Mathf.FloorToInt(this.oax / 0.08f) % 2 == 0)
                {
                    this.oacvx = -0.015f;
                }
                else
                {
                    this.oacvx = 0.015f;
                }
            }
            this.oacvy = 0;
            this.oacvz = 0;
        }

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;

        // Clamps to the half-width of the next segment, floor(oaz + 1), because oavz was just
        // zeroed. For example, a road value of 5 gives 5/2*0.16 = 0.4. On contact the robot is
        // snapped to the edge and oacvx is turned inward, so it bounces between the edges.
        if (-Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f > this.oax + this.oavx)
        {
            this.oax = -Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
            this.oacvx = Mathf.Abs(this.oacvx);
        }
        else if (Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f < this.oax + this.oavx)
        {
            this.oax = Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
            this.oacvx = -Mathf.Abs(this.oacvx);
        }

        this.oavx += this.oacvx;
        this.oavy += this.oacvy;
        // On the last segment, floor(oaz) == roadc - 1, the z speed is divided by roadlastdiv.
        if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
        {
            this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
        }
        else
        {
            this.oavz += this.oacvz;
        }

        // The wrap happens before the add. For example, with roadc 100, oaz 99.98 and oavz 0.05,
        // oaz becomes -0.02 and then 0.03; a backward crossing of 0 adds roadc the same way.
        if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
        {
            this.oaz -= Game_StageInit.roadc;
        }
        else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
        {
            this.oaz += Game_StageInit.roadc;
        }

        this.oax += this.oavx;
        this.oay += this.oavy;
        this.oaz += this.oavz;

        // Converts the new road position to world position and rotation, then moves the transform.
        this.InWorldPos(this.oax, this.oay, this.oaz);
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);

        // Four frames (anic 0..3), each held 8 steps.
        this.anit[0] = (this.anit[0] + 1) % 32;
        this.anic = this.anit[0] / 8;
    }


    //ロボット２（スタート移動）
    private void Robot_1()
    {
        if (oat == 0)
        {
            this.oacvx = 0;
            this.oacvy = 0;
            // A tiny negative speed keeps it nearly still until the start condition below sets the
            // real speed.
            this.oacvz = -0.00001f;
        }

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;

        // When gamef is 0 and gamec is 1, it moves toward lower z at 0.02 per step, or at 0.15/40
        // = 0.00375 on course 22; this check repeats every step.
        if ((Game_FinishJudge.gamef == 0) && (Game_FinishJudge.gamec == 1))
        {
            if (Game_FinishJudge.course == 22)
            {
                this.oacvz = -0.15f / 40f;
            }
            else
            {
                this.oacvz = -0.02f;
            }
        }

        // Same edge clamp as Robot_0, but oacvx is never changed here, so it only snaps x inside.
        if (-Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f > this.oax + this.oavx)
        {
            this.oax = -Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
        }
        else if (Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f < this.oax + this.oavx)
        {
            this.oax = Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
        }


        // oadiet is still exactly 60 on the step after SetDieTime(60), because ListUpdate
        // dispatches before counting down, so this relocation happens once at the start of a fade,
        // outside course 22 and game mode 3.
        if (this.oadiet == 60 && Game_FinishJudge.course != 22 && Game_FinishJudge.gamem != 3)
        {
            if (Game_FinishJudge.gamem != 5 || Game_FinishJudge.runnerc >= 2)
            {
                // New lateral spot from Random.Range between the negated road value and that value
                // plus one, scaled by 0.08; the road value comes from the next segment.
                this.oax = UnityEngine.Random.Range(-Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0], Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] + 1) * 0.08f;

                // Rebuilds the hit box from the base width 0.2 set in OBorn for types 10–12, then
                // applies the same side widening OBorn uses, so repeated relocations do not
                // accumulate widening.
                this.px = 0;
                this.w = 0.2f;

                if (-(Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f >= this.oax / 0.08f)
                {
                    this.px -= 0.01f;
                    this.w += 0.02f;
                }

                if ((Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f <= this.oax / 0.08f)
                {
                    this.px += 0.01f;
                    this.w += 0.02f;
                }
            }
        }

        this.oavx += this.oacvx;
        this.oavy += this.oacvy;
        if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
        {
            this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
        }
        else
        {
            this.oavz += this.oacvz;
        }

        if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
        {
            this.oaz -= Game_StageInit.roadc;
        }
        else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
        {
            this.oaz += Game_StageInit.roadc;
        }

        this.oax += this.oavx;
        this.oay += this.oavy;
        this.oaz += this.oavz;

        this.InWorldPos(this.oax, this.oay, this.oaz);
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);

        // Four frames (anic 0..3), each held 4 steps.
        this.anit[0] = (this.anit[0] + 1) % 16;
        this.anic = this.anit[0] / 4;
    }


    //ビーム１（追尾誘導）
    private void Beam_0()
    {
        // After 30*60 = 1800 steps the missile spawns an ObjectB of kind 3 at its road position,
        // then flags itself; the return skips this step's movement.
        if (this.oat >= 30 * 60)
        {
            this.obpOB.ObjectBBorn(3, false, this.oax, this.oay, this.oaz
                                , 0, 0, 0
                                , new float[3] {255, 255, 255}
            );
            this.destroyf = true;
            return;
        }

        if (oat == 0)
        {
            for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
            {
                oaSR[i].sprite = Chr[0];
            }

            // Lateral speed comes from oaa[1], which is settei[1]; for example, a value of -1
            // gives -0.03.
            this.oacvx = this.oaa[1] * 0.03f;
            this.oacvy = 0;
            this.oacvz = 0.07f;

            //任意で速度を上げる
            if (Game_FinishJudge.comlevel == 1)
            {
                // comlevel 1, 2 and 3 scale the base speed by 1.125, 1.25 and 1.375; for example,
                // 0.07 becomes 0.07875, 0.0875 or 0.09625. Any other level keeps the base speed.
                this.oacvz *= 1.125f;
            }
            else if (Game_FinishJudge.comlevel == 2)
            {
                this.oacvz *= 1.25f;
            }
            else if (Game_FinishJudge.comlevel == 3)
            {
                this.oacvz *= 1.375f;
            }
        }

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;

        // Bounces between road edges exactly as Robot_0 does, reversing oacvx at each edge.
        if (-Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f > this.oax + this.oavx)
        {
            this.oax = -Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
            this.oacvx = Mathf.Abs(this.oacvx);
        }
        else if (Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f < this.oax + this.oavx)
        {
            this.oax = Game_StageInit.road[Mathf.FloorToInt(this.oaz + this.oavz + 1) % Game_StageInit.roadc, 0] / 2f * 0.16f;
            this.oacvx = -Mathf.Abs(this.oacvx);
        }

        this.oavx += this.oacvx;
        this.oavy += this.oacvy;
        if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
        {
            this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
        }
        else
        {
            this.oavz += this.oacvz;
        }

        if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
        {
            this.oaz -= Game_StageInit.roadc;
        }
        else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
        {
            this.oaz += Game_StageInit.roadc;
        }

        this.oax += this.oavx;
        this.oay += this.oavy;
        this.oaz += this.oavz;

        this.InWorldPos(this.oax, this.oay, this.oaz);
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);
    }

    //ビーム２（誘導）
    private void Beam_1()
    {
        // With a valid target in oaa[1] it lasts 1800 steps; without one it lasts 30*5 = 150
        // steps.
        if ((this.oat >= 30 * 60 && this.oaa[1] < Game_FinishJudge.runnerc) || (this.oat >= 30 * 5 && this.oaa[1] >= Game_FinishJudge.runnerc))
        {
            this.obpOB.ObjectBBorn(3, false, this.oax, this.oay, this.oaz
                                , 0, 0, 0
                                , new float[3] { 255, 255, 255 }
            );
            this.destroyf = true;
            return;
        }

        if (oat == 0)
        {
            for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
            {
                oaSR[i].sprite = Chr[0];
            }

            this.oacvx = 0;
            this.oacvy = 0;
            // Starts at 0.05 forward and switches to 0.06 at step 30, both scaled by comlevel.
            this.oacvz = 0.05f;

            //任意で速度を上げる
            if (Game_FinishJudge.comlevel == 1)
            {
                this.oacvz *= 1.125f;
            }
            else if (Game_FinishJudge.comlevel == 2)
            {
                this.oacvz *= 1.25f;
            }
            else if (Game_FinishJudge.comlevel == 3)
            {
                this.oacvz *= 1.375f;
            }
        }

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;


        if (oat == 30)
        {
            this.oacvz = 0.06f;

            //任意で速度を上げる
            if (Game_FinishJudge.comlevel == 1)
            {
                this.oacvz *= 1.125f;
            }
            else if (Game_FinishJudge.comlevel == 2)
            {
                this.oacvz *= 1.25f;
            }
            else if (Game_FinishJudge.comlevel == 3)
            {
                this.oacvz *= 1.375f;
            }
        }

        // Steering at a fixed ±0.03 per axis toward the target runner, aiming 0.1 above its y.
        // This type has no road-edge clamp.
        if (this.oaa[1] < Game_FinishJudge.runnerc)
        {
            //ターゲットのX座標とその大小比較
            if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().x < this.oax)
            {
                this.oacvx = -0.03f;
            }
            else
            {
                this.oacvx = 0.03f;
            }

            //ターゲットのY座標とその大小比較
            if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().y + 0.1f < this.oay)
            {
                this.oacvy = -0.03f;
            }
            else
            {
                this.oacvy = 0.03f;
            }

        }

        this.oavx += this.oacvx;
        this.oavy += this.oacvy;
        if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
        {
            this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
        }
        else
        {
            this.oavz += this.oacvz;
        }

        if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
        {
            this.oaz -= Game_StageInit.roadc;
        }
        else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
        {
            this.oaz += Game_StageInit.roadc;
        }

        this.oax += this.oavx;
        this.oay += this.oavy;
        this.oaz += this.oavz;

        this.InWorldPos(this.oax, this.oay, this.oaz);
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);
    }


    //ビーム２（ランダム０）
    private void Beam_2()
    {
        // The 1801-step lifetime applies only after a lock; an unlocked missile waits without
        // expiring here.
        if (this.oat >= 1801 && this.oaa[1] < Game_FinishJudge.runnerc)
        {
            this.obpOB.ObjectBBorn(3, false, this.oax, this.oay, this.oaz
                                , 0, 0, 0
                                , new float[3] { 255, 255, 255 }
            );
            this.destroyf = true;
            return;
        }

        if (oat == 0)
        {
            for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
            {
                oaSR[i].sprite = Chr[0];
            }

            // Starts stationary; it only moves after locking on or once the oat == 30 branch below
            // runs.
            this.oacvx = 0;
            this.oacvy = 0;
            this.oacvz = 0;
        }

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;

        // After 5 steps, an unlocked missile scans runners in index order for one just ahead of
        // it.
        if (this.oaa[1] >= Game_FinishJudge.runnerc && this.oat >= 5)
        {
            for (int i = 0; i < Game_FinishJudge.runnerc; i++)
            {
                // The wrapped gap (runner z - oaz + roadc) % roadc must be in [0.125, 0.25), and
                // runner oaa[0] is excluded. For example, with roadc 100, a missile at 99.9 and a
                // runner at 0.05 gives 0.15, so it locks.
                if (this.oaa[0] != i && 0.125f <= (this.rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc && (this.rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc < 0.25f)
                {
                    for (int j = 0; j < Mathf.Max(Game_FinishJudge.playerc, 1); j++)
                    {
                        // Plays sound 39 on every screen's camera controller at the missile's
                        // world position.
                        this.cmCC[j].sePlayN(39, new Vector3(this.oax_w, this.oay_w, this.oaz_w));
      				}

					this.oacvx = 0;
					this.oacvy = 0;
					// Starts at 75% of the runner's current z velocity; 30 steps later the oat ==
					// 30 branch replaces this with 0.06, scaled.
					this.oacvz = this.rupOB.ruList[i].GetVec().z * 0.75f;
					// Restarting oat makes both the 30-step steering phases and the 1801-step
					// lifetime count from the lock. oat becomes 1 after this step, so the
					// first-step block does not rerun.
					this.oat = 0;
					// break keeps only the first matching runner.
					this.oaa[1] = i;
					break;
				}
			}
		}
        else
        {
			if (oat == 30)
			{
				this.oacvx = Mathf.Sign(this.oacvx) * 0.015f;
				this.oacvx = Mathf.Sign(this.oacvx) * 0.005f;
				// Fixed cruise speed from 30 steps after the lock onward, scaled by comlevel as
				// elsewhere.
				this.oacvz = 0.06f;

				//任意で速度を上げる
				if (Game_FinishJudge.comlevel == 1)
				{
					this.oacvz *= 1.125f;
				}
				else if (Game_FinishJudge.comlevel == 2)
				{
					this.oacvz *= 1.25f;
				}
				else if (Game_FinishJudge.comlevel == 3)
				{
						this.oacvz *= 1.375f;
				}
			}

			if (this.oaa[1] < Game_FinishJudge.runnerc)
			{
				// Strong correction for the first 30 steps after the lock (±0.06 on x, ±0.02 on
				// y), then weaker correction (±0.015, ±0.005).
				if (this.oat < 30)
				{
					//ターゲットのX座標とその大小比較
					if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().x < this.oax)
					{
						this.oacvx = -0.06f;
					}
					else
					{
						this.oacvx = 0.06f;
					}

					//ターゲットのY座標とその大小比較
					if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().y + 0.1f < this.oay)
					{
						this.oacvy = -0.02f;
					}
					else
					{
						this.oacvy = 0.02f;
					}
				}
				else
				{
					//ターゲットのX座標とその大小比較
					if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().x < this.oax)
					{
						this.oacvx = -0.015f;
					}
					else
					{
						this.oacvx = 0.015f;
					}

					//ターゲットのY座標とその大小比較
					if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().y + 0.1f < this.oay)
					{
						this.oacvy = -0.005f;
					}
					else
					{
						this.oacvy = 0.005f;
					}
				}
			}
		}

        this.oavx += this.oacvx;
        this.oavy += this.oacvy;
        if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
        {
            this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
        }
        else
        {
            this.oavz += this.oacvz;
        }

        if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
        {
            this.oaz -= Game_StageInit.roadc;
        }
        else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
        {
            this.oaz += Game_StageInit.roadc;
        }

        this.oax += this.oavx;
        this.oay += this.oavy;
        this.oaz += this.oavz;

        this.InWorldPos(this.oax, this.oay, this.oaz);
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);
    }

	//ビーム２（ランダム１）
	private void Beam_3()
	{
		// Expires by time only when it holds no target at step 1800 or later; while a target is
		// held, the timer does not end it.
		if (this.oat >= 30 * 60 && this.oaa[1] >= Game_FinishJudge.runnerc)
		{
			this.obpOB.ObjectBBorn(3, false, this.oax, this.oay, this.oaz
								, 0, 0, 0
								, new float[3] { 255, 255, 255 }
			);
			this.destroyf = true;
			return;
		}

		if (oat == 0)
		{
			for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
			{
				oaSR[i].sprite = Chr[0];
			}

			this.oacvx = 0;
			this.oacvy = 0;
			this.oacvz = 0.05f;

			//任意で速度を上げる
			if (Game_FinishJudge.comlevel == 1)
			{
				this.oacvz *= 1.125f;
			}
			else if (Game_FinishJudge.comlevel == 2)
			{
				this.oacvz *= 1.25f;
			}
			else if (Game_FinishJudge.comlevel == 3)
			{
				this.oacvz *= 1.375f;
			}
		}

		this.oavx = 0;
		this.oavy = 0;
		this.oavz = 0;


		if (oat == 10)
		{
			this.oacvz = 0.07f;

			//任意で速度を上げる
			if (Game_FinishJudge.comlevel == 1)
			{
				this.oacvz *= 1.125f;
			}
			else if (Game_FinishJudge.comlevel == 2)
			{
				this.oacvz *= 1.25f;
			}
			else if (Game_FinishJudge.comlevel == 3)
			{
				this.oacvz *= 1.375f;
			}
		}

		// Every 20 steps it retargets to the lowest-index runner whose Game_RunnerBorn.rurank is
		// 0. If none is found, i ends at runnerc, which means no target, and the time limit above
		// can then apply.
		if ((this.oat > 0) && (this.oat % 20 == 0))
		{
			int i;
			for (i=0; i<Game_FinishJudge.runnerc; i++)
			{
				if (Game_RunnerBorn.rurank[i] == 0)
				{
					break;
				}
			}
			this.oaa[1] = i;
		}

		// Before the first 20-step retarget, oaa[1] is still settei[1] from OBorn.
		if (this.oaa[1] < Game_FinishJudge.runnerc)
		{
			//ターゲットのX座標とその大小比較
			if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().x < this.oax)
			{
				// Chases harder than the other missiles: ±0.08 on x and ±0.04 on y.
				this.oacvx = -0.08f;
			}
			else
			{
				this.oacvx = 0.08f;
			}

			//ターゲットのY座標とその大小比較
			if (this.rupOB.ruList[(int)(this.oaa[1])].GetPos().y + 0.1f < this.oay)
			{
				this.oacvy = -0.04f;
			}
			else
			{
				this.oacvy = 0.04f;
			}

			if (this.oat >= 10)
			{
				// From step 10 it takes the shorter way round the loop. For example, with roadc
				// 100, a runner at z 10 and the missile at 20, the gap is 90, which is at least
				// 50, so the missile moves toward lower z.
				if ((this.rupOB.ruList[(int)(this.oaa[1])].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc >= Game_StageInit.roadc / 2f)
				{
					this.oacvz = -0.07f;

					//任意で速度を上げる
					if (Game_FinishJudge.comlevel == 1)
					{
						this.oacvz *= 1.125f;
					}
					else if (Game_FinishJudge.comlevel == 2)
					{
						this.oacvz *= 1.25f;
					}
					else if (Game_FinishJudge.comlevel == 3)
					{
								this.oacvz *= 1.375f;
					}
				}
				else
				{
					this.oacvz = 0.07f;

					//任意で速度を上げる
					if (Game_FinishJudge.comlevel == 1)
					{
						this.oacvz *= 1.125f;
					}
					else if (Game_FinishJudge.comlevel == 2)
					{
						this.oacvz *= 1.25f;
					}
					else if (Game_FinishJudge.comlevel == 3)
					{
								this.oacvz *= 1.375f;
					}
				}
			}
		}

		this.oavx += this.oacvx;
		this.oavy += this.oacvy;
		if (Mathf.FloorToInt(this.oaz) == Game_StageInit.roadc - 1)
		{
			this.oavz += this.oacvz / Game_StageInit.roadlastdiv;
		}
		else
		{
			this.oavz += this.oacvz;
		}

		if (this.oaz < Game_StageInit.roadc && this.oaz + this.oavz >= Game_StageInit.roadc)
		{
			this.oaz -= Game_StageInit.roadc;
		}
		else if (this.oaz >= 0 && this.oaz + this.oavz < 0)
		{
			this.oaz += Game_StageInit.roadc;
		}

		this.oax += this.oavx;
		this.oay += this.oavy;
		this.oaz += this.oavz;

		this.InWorldPos(this.oax, this.oay, this.oaz);
		this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);
	}


    //フェイクポイント
    private void FakePoint()
    {
        // anic is 0 for 12 of every 16 steps and 1 for the other 4.
        this.anit[0] = (this.anit[0] + 1) % 16;
        this.anic = this.anit[0] / 12;
    }


    /*--オブジェクト・生成関数--*/
    public void OBorn(GameObject wo, int num, bool troadf
                        , float x, float y, float z
                        , float rx, float ry, float rz
                        , float[] settei
    )
    {
        //GameObject取得
        this.oaTR = wo.transform;

        //スクリーン用GameObject取得
        for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
        {
            // Each screen index needs a child WObject_Chi_i whose own child WObject_Chi_i_Chi
            // holds the SpriteRenderer, plus scene objects named with i+1 for the camera and its
            // controller; Find returns null when a name is absent.
            this.oacTR[i] = this.oaTR.transform.Find("WObject_Chi_" + (i).ToString());	//WObject_Parent取得

            this.oaccTR[i] = this.oacTR[i].Find("WObject_Chi_" + (i).ToString() + "_Chi");	//WObject_Chi取得

            this.oaSR[i] = oaccTR[i].GetComponent<SpriteRenderer>();

            cmcTR[i] = GameObject.Find((i + 1).ToString() + "PW_Camera").transform;
            cmCC[i] = GameObject.Find((i + 1).ToString() + "PW_Camera_CP").GetComponent<Game_CameraCtrl>();
        }

        //初期化
        this.rupOB = GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
        // OBorn must run before ListUpdate or LookCamera, because it supplies the renderers,
        // cameras, spawner components and Chr, and zeroes every timer and velocity.
        this.oapOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
        this.obpOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
        this.bgFJ = GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();

        //音初期化
        this.soundM = UnityEngine.GameObject.Find("SoundManager").GetComponent<SoundManager>();


        //オブジェクトによって挙動を変える
        switch (num)
        {
            //トレジャー
            case 0://リング
            case 1://ダイア
            case 2://羽
            case 3://スパダリ
                // Ring and diamond share one box: w 0.24, h 0.28, raised 0.08. The feather is 0.4
                // by 0.4, raised 0.12. Type 3 is 0.32 by 0.48, raised 0.16.
                if ((num == 0) || (num == 1))
                {
                    //ずれ
                    px = 0;
                    py = -0.04f;
                    pz = 0.10f;

                    //あたり判定
                    w = 0.03f * 8;
                    h = 0.035f * 8;
                    l = 0.10f * 6;

                    //位置
                    x += 0;
                    y += 0.24f / 3f;
                }
                else if (num == 2)
                {
                    //ずれ
                    px = 0;
                    py = -0.04f;
                    pz = 0.10f;

                    //あたり判定
                    w = 0.05f * 8;
                    h = 0.05f * 8;
                    l = 0.10f * 6;

                    //位置
                    x += 0;
                    y += 0.36f / 3;
                }
                else
                {
                    //ずれ
                    px = 0;
                    py = -0.04f;
                    pz = 0.10f;

                    //あたり判定
                    w = 0.04f * 8;
                    h = 0.06f * 8;
                    l = 0.10f * 6;

                    //位置
                    x += 0;
                    y += 0.48f / 3;
                }

                // Depth offset and depth are divided by 6.4; for example, l 0.6 becomes 0.09375
                // and pz 0.10 becomes 0.015625.
                pz /= 6.4f;
                l /= 6.4f;

                this.oaa = new float[5];
                // Starting anit at -1 makes the first increment in a routine yield frame 0.
                this.anit = new int[1] { -1 };
                Chr = this.oapOB.ChrPreset(num, 0);
                break;

            //障害物
            case 4://木
            case 5://箱
            case 6://モルモット
                //ずれ
                px = 0;
                py = -0.02f;
                pz = 0.15f;

                //あたり判定
                w = 0.03f * 8;
                // Obstacle box: w 0.24, h 0.1, and l 0.4, which becomes 0.0625 after the division
                // below.
                h = 0.025f * 4;
                l = 0.10f * 4;

                //道路上の煽り調整
                //座標が道幅中央より左
                if (-(Game_StageInit.road[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f >= x / 0.08f)
                {
                    // With a road value of 5, the left threshold is -(5-3)/2*0.16 = -0.16. A spawn
                    // x of -0.16 gives x/0.08 = -2, so this branch shifts the box 0.01 left and
                    // widens it by 0.02; the right branch mirrors it. The segment used is floor(z
                    // + 1), before z is wrapped.
                    this.px -= 0.01f;
                    this.w += 0.02f;
                }

                //座標が道幅中央よりも右
                if ((Game_StageInit.road[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f <= x / 0.08f)
                {
                    this.px += 0.01f;
                    this.w += 0.02f;
                }

                pz /= 6.4f;
                l /= 6.4f;

                //位置
                x += 0;
                // Obstacles are raised 0.24 above the given y.
                y += 0.03f * 8;

                this.oaa = new float[5];
                this.anit = new int[1] { -1 };
                Chr = this.oapOB.ChrPreset(num, 0);
                break;

            //ロボット
            case 7://ロボット（0）
            case 8://ロボット（1）
            case 9://ロボット（2）
                //ずれ
                px = 0;
                py = 0.08f;
                pz = 0.15f;

                //あたり判定
                w = 0.025f * 8;
                h = 0.04f * 4;
                l = 0.10f * 4;

                pz /= 6.4f;
                l /= 6.4f;

                //位置
                x += 0;
                y += 0;

                this.oaa = new float[5];
                this.anit = new int[1] { -1 };
                // y is unchanged here, so the spawn height alone picks sprite preset variant 0 (at
                // or below 0) or variant 1 (above 0).
                if (y <= 0)
                {
                    Chr = this.oapOB.ChrPreset(num, 0);
                }
                else
                {
                    Chr = this.oapOB.ChrPreset(num, 1);
                }
                break;

            //ロボット2
            case 10://ロボット2（0）
            case 11://ロボット2（1）
            case 12://ロボット2（2）
                //ずれ
                px = 0;
                py = 0.08f;
                pz = 0.15f;

                //あたり判定
                w = 0.025f * 8;
                h = 0.04f * 4;
                l = 0.10f * 4;

                //道路上の煽り調整
                //座標が道幅中央より左
                if (-(Game_StageInit.road[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f >= x / 0.08f)
                {
                    this.px -= 0.01f;
                    this.w += 0.02f;
                }

                //座標が道幅中央よりも右
                if ((Game_StageInit.road[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - 3) / 2f * 0.16f <= x / 0.08f)
                {
                    this.px += 0.01f;
                    this.w += 0.02f;
                }

                pz /= 6.4f;
                l /= 6.4f;

                x += 0;
                y += 0;

                this.oaa = new float[5];
                this.anit = new int[1] { -1 };

                if (y <= 0)
                {
                    this.Chr = this.oapOB.ChrPreset(num, 0);
                }
                else
                {
                    this.Chr = this.oapOB.ChrPreset(num, 1);
                }
                break;

            //ビーム
            case 13://ビーム１（追尾誘導）
            case 14://ビーム２（誘導）
            case 15://ビーム２（ランダム０）
            case 16://ビーム２（ランダム１）
                //ずれ
                px = 0;
                py = 0;
                pz = 0;

                //あたり判定
                w = 0.025f * 8;
                h = 0.025f * 8;
                l = 0.10f * 4;

                pz /= 6.4f;
                l /= 6.4f;
                x += 0;
                y += 0.1f;

                // Missiles need settei with at least two entries: oaa[0] is the runner Beam_2
                // ignores, and oaa[1] is the target index or, for Beam_0, the lateral speed
                // factor.
                this.oaa = new float[5] { settei[0], settei[1], 0, 0, 0 };
                this.anit = new int[1] { -1 };
                Chr = this.oapOB.ChrPreset(num, 0);
                break;

            //フェイクポイント
            case 17:
                //ずれ
                px = 0;
                py = 0;
                pz = 0.15f;

                //あたり判定
                w = 0.02f * 8;
                h = 0.035f * 4;
                l = 0.10f * 4;

                x += 0;
                y += 0.08f;

                pz /= 6.4f;
                l /= 6.4f;

                // The fake point needs at least one settei entry.
                this.oaa = new float[5] { settei[0], 0, 0, 0, 0 };
                this.anit = new int[1] { -1 };
                Chr = this.oapOB.ChrPreset(num, 0);
                break;
        }

        //時間、速度、調整速度、位置、回転、などを初期化する
        this.oan = num;

        // A fresh flag array and oadiet of 0 mean no fade and no removal until SetDieTime is
        // called.
        this.oadie = new bool[2];
        this.oadiet = 0;

        this.oat = 0;

        this.oavx = 0;
        this.oavy = 0;
        this.oavz = 0;

        this.oacvx = 0;
        this.oacvy = 0;
        this.oacvz = 0;

        //絶対位置か相対位置かで場合分け
        if (troadf)	//絶対位置
        {
            // In this branch the arguments are world coordinates: oax, oay and oaz are not set
            // here and InWorldPos is not called.
            this.oax_w = x;
            this.oay_w = y;
            this.oaz_w = z;

            this.oarx_w = rx;
            this.oary_w = ry;
            this.oarz_w = rz;
        }
        else	//相対位置
        {
            this.oax = x;
            this.oay = y;
            // Wraps only once, so z must be within one lap. For example, with roadc 100, 103.5
            // becomes 3.5 and -0.5 becomes 99.5.
            if (z >= Game_StageInit.roadc)
            {
                z -= Game_StageInit.roadc;
            }
            else if (z < 0)
            {
                z += Game_StageInit.roadc;
            }
            this.oaz = z;

            this.InWorldPos(x, y, z);
        }

        // Places the transform at once, so the object is visible in the right spot before its
        // first ListUpdate.
        this.oaTR.position = new Vector3(this.oax_w, this.oay_w, this.oaz_w);
    }



    /*--位置調整関数--*/
    //道路に合わせてオブジェクトの位置・回転を対応させる関数
    private void InWorldPos(float x, float y, float z)
    {
        // Rotation comes from the segment ahead, floor(z + 1) modulo roadc, so the last segment
        // reads segment 0. Column 3 is negated into the pitch and column 4 gives the yaw, in
        // degrees.
        this.oarx_w = -Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 3];
        this.oary_w = Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 4];
        this.oarz_w = 0;

        // Linear interpolation between segment floor(z) and the next by the fractional part, plus
        // the lateral offset rotated by yaw. For example, at z 3.25 the base point is 25% of the
        // way from segment 3 to 4; with zero pitch and yaw the result is that point plus (x, y,
        // 0).
        this.oax_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0]) * (z - Mathf.FloorToInt(z))
                        + x * Mathf.Cos(this.oary_w * Mathf.PI / 180f)
                        + y * -Mathf.Sin(this.oarx_w * Mathf.PI / 180f) * -Mathf.Sin(this.oary_w * Mathf.PI / 180f)
        ;
        // Height is the interpolated road height plus y scaled by the cosine of the pitch.
        this.oay_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 1] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1]) * (z - Mathf.FloorToInt(z))
                        + y * Mathf.Cos(this.oarx_w * Mathf.PI / 180f)
        ;
        // With a yaw of 90, cos is 0 and -sin is -1, so a lateral x ends up entirely as -x on
        // world Z.
        this.oaz_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 2] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 2] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 2]) * (z - Mathf.FloorToInt(z))
                        + x * -Mathf.Sin(this.oary_w * Mathf.PI / 180f)
                        + y * -Mathf.Sin(this.oarx_w * Mathf.PI / 180f) * -Mathf.Cos(this.oary_w * Mathf.PI / 180f)
        ;
    }


    /*--スプライト角度確認関数--*/
    private float CheckSpriteAngle(int pt)
    {
        // Normalises the object yaw minus the camera yaw into [-180, 180). For example, 10 minus
        // 350 gives -340, which becomes 20. A single correction each way assumes both angles lie
        // within one turn.
        float x = this.oary_w - this.cmcTR[pt].rotation.eulerAngles.y;
        if (x < -180)
        {
            x += 360;
        }
        if (x >= 180)
        {
            x -= 360;
        }

        return x;
    }


    /*--画像読み込み関数--*/
    //カメラの向きに合わせて画像の向きを調整する関数
    public void LookCamera()
    {
		float u = 0;
		// Must run after the type routines in a frame, because it reads anic, anifx and oacvx as
		// they left them.
		for (int i = 0; i < Mathf.Max(Game_FinishJudge.playerc, 1); i++)
		{
			//スクリーンのカメラをプレイヤーのカメラに合わせて回転させる
			this.oacTR[i].localRotation = this.cmcTR[i].rotation;

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On mobile, screen i shows the object only when it is at most 10 segments ahead
				// of runner i or less than 2 behind. For example, an object 5 ahead gives a gap of
				// roadc - 5, which passes. Runner i is used as the runner for screen i.
				this.oaSR[i].enabled = (rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc >= (Game_StageInit.roadc - 10) || ((rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc < 2);
            }
			else if (Game_FinishJudge.playerc >= 2)
			{
				// With two or more players on other platforms the window is 20 segments ahead;
				// otherwise enabled is left as it was.
				this.oaSR[i].enabled = (rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc >= (Game_StageInit.roadc - 20) || ((rupOB.ruList[i].GetPos().z - this.oaz + Game_StageInit.roadc) % Game_StageInit.roadc < 2);
			}

			//スプライト画像を挙動ナンバーに合わせて読み込み、向きの調整を行う
			switch (this.oan)
			{
				//トレジャー、木、箱
				case 0://リング
				case 1://ダイア
				case 2://羽
				case 3://スパダリ
				case 4://木
				case 5://箱
					break;

				//障害物
				case 6://モルモット
					// Types 6 and 17 take frame anic, with the flip from anifx.
					this.oaSR[i].sprite = Chr[this.anic];
					this.oaSR[i].flipX = this.anifx;
					break;

				//ロボット
				case 7://ロボット（0）
				case 8://ロボット（1）
				case 9://ロボット（2）
					// u is the object's yaw relative to screen i's camera; the four 90° sectors
					// below choose the frame pair.
					u = this.CheckSpriteAngle(i);

					// Leftward motion swaps which frame pair goes to the two side sectors and
					// reverses the flip in the first and last sectors, so the sprite follows the
					// direction of travel.
					if (this.oacvx < 0)
					{
						if (-45 <= u && u < 45)
						{
							this.oaSR[i].sprite = Chr[this.anic + 4];
							this.oaSR[i].flipX = true;
						}
						else if (-135 <= u && u < -45)
						{
							// anic % 2 with a flip for anic 2 and 3 plays two frames mirrored
							// across the 4-step cycle; for example, anic 3 shows Chr[1] flipped.
							// anic + 4 uses frames 4–7.
							this.oaSR[i].sprite = Chr[this.anic % 2 + 2];
							this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
						}
						else if (45 <= u && u < 135)
						{
							this.oaSR[i].sprite = Chr[this.anic % 2];
							this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
						}
						else
						{
							this.oaSR[i].sprite = Chr[this.anic + 4];
							this.oaSR[i].flipX = false;
						}
					}
					else
					{
						if (-45 <= u && u < 45)
						{
							this.oaSR[i].sprite = Chr[this.anic + 4];
							this.oaSR[i].flipX = false;
						}
						else if (-135 <= u && u < -45)
						{
							this.oaSR[i].sprite = Chr[this.anic % 2];
							this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
						}
						else if (45 <= u && u < 135)
						{
							this.oaSR[i].sprite = Chr[this.anic % 2 + 2];
							this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
						}
						else
						{
							this.oaSR[i].sprite = Chr[this.anic + 4];
							this.oaSR[i].flipX = true;
						}
					}
					break;

				//ロボット2
				case 10://ロボット2（0）
				case 11://ロボット2（1）
				case 12://ロボット2（2）
					u = this.CheckSpriteAngle(i);

					// Second robot kind: the sector mapping is fixed and does not depend on
					// velocity.
					if (-45 <= u && u < 45)
					{
						this.oaSR[i].sprite = Chr[this.anic % 2 + 2];
						this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
					}
					else if (-135 <= u && u < -45)
					{
						this.oaSR[i].sprite = Chr[this.anic + 4];
						this.oaSR[i].flipX = false;
					}
					else if (45 <= u && u < 135)
					{
						this.oaSR[i].sprite = Chr[this.anic + 4];
						this.oaSR[i].flipX = true;
					}
					else
					{
						this.oaSR[i].sprite = Chr[this.anic % 2];
						this.oaSR[i].flipX = (this.anic >= 2) ? true : false;
					}
					break;

				//ビーム
				case 13:
				case 14:
				case 15:
				case 16:
					break;
				//フェイクポイント
				case 17:
					this.oaSR[i].sprite = Chr[this.anic];
					this.oaSR[i].flipX = this.anifx;
					break;
			}
		}
    }





    /*--セット関数--*/
    public void SetNum(int val)
    {
        // Changes only the type number; the hit box, Chr and first-step setup from OBorn stay as
        // they were.
        this.oan = val;
    }

    public void SetPos(Vector3 val)
    {
        // The world position and transform follow only on the next moving step through InWorldPos.
        this.oax = val.x;
        this.oay = val.y;
        this.oaz = val.z;
    }

    public void SetVec(Vector3 val)
    {
        this.oavx = val.x;
        this.oavy = val.y;
        this.oavz = val.z;
    }

    public void SetCVec(Vector3 val)
    {
        this.oacvx = val.x;
        this.oacvy = val.y;
        this.oacvz = val.z;
    }

    public void SetPosWorld(Vector3 val)
    {
        this.oax_w = val.x;
        this.oay_w = val.y;
        this.oaz_w = val.z;
    }

    public void SetRotWorld(Vector3 val)
    {
        this.oarx_w = val.x;
        this.oary_w = val.y;
        this.oarz_w = val.z;
    }

    public void SetDie(int pt, bool val)
    {
        // Overwritten by the next unpaused ListUpdate, which recomputes both flags from oadiet.
        this.oadie[pt] = val;
    }

    public void SetDieTime(int val)
    {
        // Starts a fade of this many steps and sets the removal and oadie timings in ListUpdate;
        // Robot_1 also relocates when this is set to 60.
        this.oadiet = val;
    }

    public void SetTimer(int val)
    {
        // Setting 0 makes the type routine rerun its first-step setup, and the missile lifetimes
        // count from the value set.
        this.oat = val;
    }

    public void SetAct(int pt, float val)
    {
        // pt must be 0..4, the length of oaa set in OBorn.
        this.oaa[pt] = val;
    }

    public void SetDestroyFlug(bool val)
    {
        this.destroyf = val;
    }


    /*--ゲット関数--*/
    public int GetNum()
    {
        return this.oan;
    }

    public Vector3 GetPos()
    {
        return new Vector3(this.oax, this.oay, this.oaz);
    }

    public Vector3 GetVec()
    {
        return new Vector3(this.oavx, this.oavy, this.oavz);
    }

    public Vector3 GetCVec()
    {
        return new Vector3(this.oacvx, this.oacvy, this.oacvz);
    }

    public Vector3 GetPosWorld()
    {
        return new Vector3(this.oax_w, this.oay_w, this.oaz_w);
    }

    public Vector3 GetRotWorld()
    {
        return new Vector3(this.oarx_w, this.oary_w, this.oarz_w);
    }

    public bool GetDie(int pt)
    {
        return this.oadie[pt];
    }

    public int GetDieTime()
    {
        return this.oadiet;
    }

    public int GetTimer()
    {
        return this.oat;
    }

    public float GetAct(int pt)
    {
        return this.oaa[pt];
    }

    public float GetColP(int pt)
    {
        // Indices 0–2 return the hit-box offsets, 3–5 return width, height and depth, and any
        // other value returns 0.
        switch (pt)
        {
            case 0:
                return this.px;
            case 1:
                return this.py;
            case 2:
                return this.pz;

            case 3:
                return this.w;
            case 4:
                return this.h;
            case 5:
                return this.l;

            default:
                return 0;
        }
    }

    public bool GetDestroyFlug()
    {
        return this.destroyf;
    }


    //オブジェクトを消す関数
    public void DestroyObject()
    {
        // Destroys the whole GameObject passed to OBorn, including both screen children and this
        // component.
        Destroy(this.oaTR.gameObject);
    }
}
