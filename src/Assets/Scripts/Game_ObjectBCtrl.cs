/*
 * Runs one short-lived effect object on the road. OBorn sets it up once: it finds one child
 * renderer and one camera per player view, chooses sprites through Game_ObjectBBorn and stores
 * per-kind parameters. After that, ListUpdate picks a behaviour routine from obn and advances the
 * timer obt, and LookCamera turns each child toward its camera and applies the frame anic and flip
 * anifx that the behaviour chose. Positions are either world coordinates or road coordinates (x
 * across, y up, z along segments), which InWorldPos converts to world coordinates.
 */
using UnityEngine;
using UnityEngine.UI;


public class Game_ObjectBCtrl : MonoBehaviour
{
    /// <summary>
    /// Kind number set in OBorn; it selects the routine in ListUpdate and the sprite handling in
    /// LookCamera.
    /// </summary>
    private int obn;//num
    //OBJECT一般
    private float obx, oby, obz;//ローカル pos = current
    /// <summary>
    /// Per-frame velocity; Brake clears it and rebuilds it from the fixed velocity every update.
    /// </summary>
    private float obvx, obvy, obvz;//ローカル vec
    /// <summary>
    /// Fixed velocity; Brake computes it once on its first update.
    /// </summary>
    private float obcvx, obcvy, obcvz;//固定値ローカル cvec = obj吹っ飛び
    //オペレーター一般
    private float obx_w, oby_w, obz_w;//絶対 pos
    /// <summary>
    /// World tilt in degrees; InWorldPos takes it from columns 3 and 4 of the road table.
    /// </summary>
    private float obrx_w, obry_w, obrz_w;//絶対 len=道の傾きを数値化したものに基づく角度

    /// <summary>
    /// Per-kind parameters from OBorn; for barrier, magnet, tornado, chaser, robot and missile,
    /// slot 0 holds a runner index into ruList.
    /// </summary>
    private float[] oba = new float[5];//act

    /// <summary>
    /// Counts only the ListUpdate calls that ran, so pause, the result screen and the destroy flag
    /// all freeze it; OBorn resets it to 0, so each obt == 0 branch runs once.
    /// </summary>
    private int obt;//timer
    /// <summary>
    /// Index into Chr that LookCamera shows for kinds 3, 4, 5, 6, 9, 10 and 11.
    /// </summary>
    private int anic;//animation_count
    /// <summary>
    /// Cycling animation counter; OBorn sets it to -1, so the first increment gives 0.
    /// </summary>
    private int[] anit = new int[1];//animation_timer
    private bool anifx;
    /// <summary>
    /// Once true, ListUpdate returns at once and obt stops advancing.
    /// </summary>
    private bool destroyf;//destroyflug 消滅予定のフラグ

    //OBJECT一般
    private Sprite[] Chr;//character
    private Transform obTR;//transform
    /// <summary>
    /// One renderer per player view; loops run Mathf.Max(playerc, 1) times, so index 0 is still
    /// filled with zero players.
    /// </summary>
    private SpriteRenderer[] obSR = new SpriteRenderer[2];//spriterendar

    /// <summary>
    /// Child transform turned toward the camera in LookCamera; obccTR is its child, which holds the
    /// renderer.
    /// </summary>
    private Transform[] obcTR = new Transform[2];
    private Transform[] obccTR = new Transform[2];

    /// <summary>
    /// Camera transform per player view, read for the billboard rotation and CheckSpriteAngle.
    /// </summary>
    private Transform[] cmcTR = new Transform[2];
    private Game_CameraCtrl[] cmCC = new Game_CameraCtrl[2];
    /// <summary>
    /// Runner list whose positions and remaining effect amounts drive barrier, magnet, tornado,
    /// chaser and robot.
    /// </summary>
    private Game_RunnerBorn rupOB;
    private Game_ObjectABorn oapOB;
    /// <summary>
    /// Supplies sprite presets and is used by Missile to spawn more objects.
    /// </summary>
    private Game_ObjectBBorn obpOB;
    private Game_FinishJudge bgFJ;
    //その他
    private SoundManager soundM;//SEマネージャー

    /// <summary>
    /// Called once per frame from outside; this is the only place obt advances.
    /// </summary>
    public void ListUpdate()//オブジェクトBリストの更新
    {
        if(destroyf == true)
        {
            return;
        }
        // A gamef value of 4 or an active pause skips both the behaviour and the timer step.
        if(Game_FinishJudge.gamef != 4 && Game_FinishJudge.pausef == false)//リザルト画面ではなく、ポーズでは無い
        {
            switch(obn)//objectB番号 全部回す
            {
                case 0://樹木
                case 1:
                case 2:
                    SideTree();
                    break;

                case 3://ヒット止め
                case 6:
                    Hit();
                    break;

                case 4://ゴミ落下
                    Clash();
                    break;

                case 5://アスファルト摩擦
                    Brake();
                    break;

                case 7://バリア
                    Barrier();
                    break;

                case 8://磁石
                    Magnet();
                    break;

                case 9://竜巻
                    Tornado();
                    break;

                case 10://おいかけ
                    Catcher();
                    break;

                case 11://小型ロボット
                    MiniRobot();
                    break;

                case 12://ミサイル
                    Missile();
                    break;
            }
            // Advances after the behaviour, so each routine sees 0 on its first update.
            obt++;//タイマー上昇
        }
    }

    /// <summary>
    /// Sets the sprite once on the first update; the flip applies only to kind 1 when its road x is
    /// positive.
    /// </summary>
    private void SideTree()//奥行木
    {
        if(obt == 0)
        {
            for(int pt = 0; pt < Mathf.Max(Game_FinishJudge.playerc, 1); pt++)//プレイヤー数分回す
            {
                obSR[pt].sprite = Chr[0];
                obSR[pt].flipX = obn == 1 && obx > 0;
            }
        }
    }

    /// <summary>
    /// Lasts 6 updates; obt / 3 gives frames 0,0,0,1,1,1.
    /// </summary>
    private void Hit()//ヒット止め
    {
        if(obt >= 6)//一定時間経過したら
        {
            destroyf = true;//消滅フラグを立てる
            return;
        }
        anic = obt / 3;
    }

    /// <summary>
    /// Lasts 12 updates; obt / 3 steps through frames 0 to 3, e.g. obt 7 gives frame 2.
    /// </summary>
    private void Clash()//へこみ起こし
    {
        if(obt >= 12)//一定時間経過したら
        {
            destroyf = true;//消滅フラグを立てる
            return;
        }
        anic = obt / 3;
    }

    /// <summary>
    /// Lasts 16 updates and moves in world space only, so it never calls InWorldPos.
    /// </summary>
    private void Brake()//摩擦煙
    {
        if(obt >= 16)//一定時間経過したら
        {
            destroyf = true;//消滅フラグを立てる
            return;
        }
        //ローカル速度の計算式：初期速度+重力/加速度×数値
        if(obt == 0)
        {
            // Speed 1.2 is aimed using the pitch oba[0] and the yaw oba[1], plus a side term
            // oba[2] * 0.03 across the yaw; with all three at 0 the result is (0, 0, 1.2),
            // straight along +z.
            obcvx = 1.2f * Mathf.Sin(oba[1] * Mathf.PI / 180) * Mathf.Cos(oba[0] * Mathf.PI / 180)
                + oba[2] * 0.03f * Mathf.Cos(oba[1] * Mathf.PI / 180);
            obcvy = 1.2f * -Mathf.Sin(oba[0] * Mathf.PI / 180);
            obcvz = 1.2f * Mathf.Cos(oba[1] * Mathf.PI / 180) * Mathf.Cos(oba[0] * Mathf.PI / 180)
                + oba[2] * 0.03f * -Mathf.Sin(oba[1] * Mathf.PI / 180);
        }
        // Clearing first means any value set through SetVec is discarded; only the fixed velocity
        // moves the smoke.
        obvx = 0;
        obvy = 0;
        obvz = 0;
        obvx += obcvx;//固定値速度加算
        obvy += obcvy;
        obvz += obcvz;
        obx_w += obvx;//絶対値移動
        oby_w += obvy;
        obz_w += obvz;
        obTR.position = new Vector3(obx_w, oby_w, obz_w);//擬似世界座標を追加
        anit[0]++;//アニメーションタイマー追加
        // The counter cycles from 0 to 7; each pair of steps is one phase, giving frames 0,1,1,0
        // with the flip off, off, on, on.
        anit[0] %= 8;//アニメーションタイマー剰余
        switch(anit[0] / 2)//二つ進むごとに分岐
        {
            case 0:
                anic = 0;
                anifx = false;
                break;
            case 1:
                anic = 1;
                anifx = false;
                break;
            case 2:
                anic = 1;
                anifx = true;
                break;
            case 3:
                anic = 0;
                anifx = true;
                break;
        }
    }

    /// <summary>
    /// Follows its runner's world position and fades with the runner's remaining barrier amount.
    /// </summary>
    private void Barrier()
    {
        int chk;//チェック用
        int act = rupOB.ruList[(int)oba[0]].GetABarrier();
        // The obt >= 5 guard keeps the barrier for at least five updates even when the amount
        // already reads 0.
        if(act <= 0 && obt >= 5)//バリア量が0かつ出現から5フレ以上経過
        {
            destroyf = true;
            return;
        }
        // The sprite is assigned only once; LookCamera does not change it for this kind.
        if(obt == 0)
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].sprite = Chr[0];
            }
        }
        obx_w = rupOB.ruList[(int)oba[0]].GetPosWorld().x;
        oby_w = rupOB.ruList[(int)oba[0]].GetPosWorld().y;
        obz_w = rupOB.ruList[(int)oba[0]].GetPosWorld().z;
        obTR.position = new Vector3(obx_w, oby_w, obz_w);//位置を手動入力
        // At 60 or less the alpha scales linearly, e.g. act 30 gives 30 / 60 * 3 / 4 = 0.375;
        // above 60 it stays at 0.75.
        if(act <= 60)//残りが1秒以下なら
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, (float)act / 60 * 3 / 4);
            }
        }
        else
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, 3 / 4f);
            }
        }
    }

    /// <summary>
    /// Same pattern as Barrier, but it reads the magnet amount and has half the opacity.
    /// </summary>
    private void Magnet()
    {
        int chk;//チェック用
        int act = rupOB.ruList[(int)oba[0]].GetAMagnet();
        if(act <= 0 && obt >= 5)//時間が0で出現から5フレ以上経過
        {
            destroyf = true;
            return;
        }
        if(obt == 0)
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].sprite = Chr[0];
            }
        }
        obx_w = rupOB.ruList[(int)oba[0]].GetPosWorld().x;
        oby_w = rupOB.ruList[(int)oba[0]].GetPosWorld().y;
        obz_w = rupOB.ruList[(int)oba[0]].GetPosWorld().z;
        obTR.position = new Vector3(obx_w, oby_w, obz_w);//位置を手動入力
        // Alpha is act / 60 / 2, e.g. act 30 gives 0.25; the maximum is 0.5.
        if(act <= 60)//残りが1秒以下なら
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, (float)act / 60 / 2);
            }
        }
        else
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, 1 / 2f);
            }
        }
    }

    /// <summary>
    /// Lifetime is oba[2] * 3 updates, e.g. oba[2] = 20 lasts 60; the object stays on its runner's
    /// world position.
    /// </summary>
    private void Tornado()
    {
        if(obt >= oba[2] * 3)
        {
            destroyf = true;//消滅フラグを立てる
            return;
        }
        obx_w = rupOB.ruList[(int)oba[0]].GetPosWorld().x;
        oby_w = rupOB.ruList[(int)oba[0]].GetPosWorld().y;
        obz_w = rupOB.ruList[(int)oba[0]].GetPosWorld().z;
        obTR.position = new Vector3(obx_w, oby_w, obz_w);//位置を手動入力
        // oba[1] picks the spin direction: 0 plays frames 0 to 3 and any other value plays 3 to 0,
        // two updates per frame.
        if(oba[1] == 0)
        {
            anit[0]++;//アニメーションタイマー追加
            anit[0] %= 8;//アニメーションタイマー剰余
            anic = anit[0] / 2;
        }
        else
        {
            anit[0]++;//アニメーションタイマー追加
            anit[0] %= 8;//アニメーションタイマー剰余
            anic = 3 - anit[0] / 2;
        }
    }

    /// <summary>
    /// Lasts 90 updates. In the first 45 it sinks onto the runner from 0.44 above (obt 0) to 0 (obt
    /// 44); in the rest it rises again from 0 (obt 45) to 0.44 (obt 89).
    /// </summary>
    private void Catcher()
    {
        if(obt >= 1.5f * 60)
        {
            destroyf = true;//消滅フラグを立てる
            return;
        }
        if(obt < 0.75f * 60)
        {
            obx = rupOB.ruList[(int)oba[0]].GetPos().x;//位置を手動入力
            oby = rupOB.ruList[(int)oba[0]].GetPos().y + (0.75f * 60 - 1 - obt) * 0.01f;
            obz = rupOB.ruList[(int)oba[0]].GetPos().z;
        }
        else
        {
            obx = rupOB.ruList[(int)oba[0]].GetPos().x;//位置を手動入力
            oby = rupOB.ruList[(int)oba[0]].GetPos().y + (obt - 0.75f * 60) * 0.01f;
            obz = rupOB.ruList[(int)oba[0]].GetPos().z;
        }

        // Works in road coordinates, so the offset is along the tilted road's up direction.
        InWorldPos(obx, oby, obz);//座標変換
        obTR.position = new Vector3(obx_w, oby_w, obz_w);
        // The frame flips at the midpoint; oba[1] decides which of the two frames is used for the
        // descent.
        if(oba[1] == 0)
        {
            if(obt < 0.75f * 60)
            {
                anic = 1;
            }
            else
            {
                anic = 0;
            }
        }
        else
        {
            if(obt < 0.75f * 60)
            {
                anic = 0;
            }
            else
            {
                anic = 1;
            }
        }
    }

    /// <summary>
    /// oba[1] picks which of three robot counters gives the remaining life: 0, 1, or anything else.
    /// </summary>
    private void MiniRobot()
    {
        int act,//ライフ用
            chk;//チェック用
        if(oba[1] == 0)
        {
            act = rupOB.ruList[(int)oba[0]].GetDRobotG();//ここから空白ライフの取得
        }
        else if(oba[1] == 1)
        {
            act = rupOB.ruList[(int)oba[0]].GetDRobotR();
        }
        else
        {
            act = rupOB.ruList[(int)oba[0]].GetDRobotB();
        }
        if(act <= 0 && obt >= 5)//ライフが0かつ出現から5フレ以上経過
        {
            destroyf = true;
            return;
        }
        // Circles the runner at 6 degrees per update, one lap every 60 updates, with radius 0.16
        // across the road.
        obx = Mathf.Cos(obt * 6 % 360 * Mathf.PI / 180) * 0.16f + rupOB.ruList[(int)oba[0]].GetPos().x;//位置を手動入力
        oby = rupOB.ruList[(int)oba[0]].GetPos().y;
        // On the last segment, z offsets are further divided by roadlastdiv; elsewhere the 0.16
        // radius is divided by 6.4 to turn it into segment units.
        if(Mathf.FloorToInt(rupOB.ruList[(int)oba[0]].GetPos().z) == Game_StageInit.roadc - 1)//直線道で要素数が少なくなる部分の分岐
        {
            obz = Mathf.Sin(obt * 6 % 360 * Mathf.PI / 180) * 0.16f / 6.4f / Game_StageInit.roadlastdiv + rupOB.ruList[(int)oba[0]].GetPos().z;
        }
        else
        {
            obz = Mathf.Sin(obt * 6 % 360 * Mathf.PI / 180) * 0.16f / 6.4f + rupOB.ruList[(int)oba[0]].GetPos().z;
        }

        // A single wrap keeps z in [0, roadc) before the table lookup in InWorldPos.
        if(obz >= Game_StageInit.roadc)//Curcleループ
        {
            obz -= Game_StageInit.roadc;
        }
        else if(obz < 0)
        {
            obz += Game_StageInit.roadc;
        }
        InWorldPos(obx, oby, obz);//座標変換
        obTR.position = new Vector3(obx_w, oby_w, obz_w);
        anit[0]++;//アニメーションタイマー追加
        anit[0] %= 16;//アニメーションタイマー剰余
        // The counter cycles from 0 to 15; each phase lasts four updates, giving frames 0,1,1,0
        // with the flip off, off, on, on.
        switch(anit[0] / 4)//四つ進むごとに分岐
        {
            case 0:
                anic = 0;
                anifx = false;
                break;
            case 1:
                anic = 1;
                anifx = false;
                break;
            case 2:
                anic = 1;
                anifx = true;
                break;
            case 3:
                anic = 0;
                anifx = true;
                break;
        }

        // Fades the same way as Barrier: at most 0.75, scaled by act / 60 when act is 60 or less.
        if(act <= 60)//残りが1秒以下なら
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, (float)act / 60 * 3 / 4);
            }
        }
        else
        {
            chk = 0;
            for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
            {
                obSR[chk].color = new Color(obSR[chk].color.r, obSR[chk].color.g, obSR[chk].color.b, 3 / 4f);
            }
        }
    }

    /// <summary>
    /// Never moves itself. Over 58 updates it spawns a kind 4 puff at obt 0, 6, …, 54, ten in
    /// total, around its own road position.
    /// </summary>
    private void Missile()
    {
        if(obt >= 58)//出現から58フレ以上経過
        {
            destroyf = true;
            return;
        }
        if(obt % 6 == 0)
        {
            // The integer Random.Range excludes the upper bound, so the x jitter is -0.08 to 0.07
            // and y is 0.16 plus -0.10 to 0.09. The z jitter is divided by 6.4 into segment units,
            // troadf is false, and the colour is 102 / 255 = 0.4 per channel.
            obpOB.ObjectBBorn(4, false, obx + Random.Range(-8, 8) * 0.01f, oby + 0.16f + Random.Range(-10, 10) * 0.01f, obz + Random.Range(-8, 8) * (0.01f / 6.4f), 0, 0, 0,
                new float[]{102f, 102f, 102f});
        }
    }

    /// <summary>
    /// wo must have children named WObject_Chi_0 and so on, each with a _Chi child holding a
    /// SpriteRenderer; per-player cameras are found by name.
    /// </summary>
    public void OBorn(GameObject wo, int num, bool troadf, float x, float y, float z, float rx, float ry, float rz, float[] settei)
    {
        int chk;
        obTR = wo.transform;
        for(chk = 0; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
        {
            obcTR[chk] = obTR.transform.Find("WObject_Chi_" + chk).transform;
            obccTR[chk] = obcTR[chk].Find("WObject_Chi_" + chk + "_Chi").transform;
            obSR[chk] = obccTR[chk].GetComponent<SpriteRenderer>();
            cmcTR[chk] = GameObject.Find((chk + 1) + "PW_Camera").transform;
            cmCC[chk] = GameObject.Find((chk + 1) + "PW_Camera_CP").GetComponent<Game_CameraCtrl>();
        }
        rupOB = GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
        oapOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
        obpOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
        bgFJ = GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // For most kinds, settei[0..2] is an RGB colour on a 0–255 scale; the renderer child is
        // pushed 0.01 toward -z so it is drawn in front.
        switch(num)//設定値が決まっているオブジェクトの先行初期化
        {
            case 0://サイド樹木例
            case 1:
                // Kind 0 always uses preset 0; kind 1 uses the current course number as the preset
                // index.
                oba = new float[5];
                anit = new int[]{-1};
                if(num == 0)
                {
                    Chr = obpOB.ChrPreset(num, 0);
                }
                else
                {
                    Chr = obpOB.ChrPreset(num, Game_FinishJudge.course);
                }
                break;

            case 3://ヒット止め
                oba = new float[5];
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 4://ゴミ落下
                oba = new float[5];
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 5://アスファルト摩擦 act[0]:Speed上X方向角度 act[1]:Speed上Y方向角度 act[2]重力加速度
                // Keeps the spawn pitch and yaw and the side term settei[3] for Brake's first
                // update.
                oba = new float[]{rx, ry, settei[3], 0, 0};
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 6://ヒット止め
                oba = new float[5];
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 7://バリア act[0]:出現元Runner.番号
                oba = new float[]{settei[3], 0, 0, 0, 0};
                anit = new int[]{-1};
                // The sprite variant is chosen by the character id of runner settei[3]; an id not
                // listed leaves Chr as it was.
                switch(Game_RunnerBorn.ruchara[(int)settei[3]])//バリアの参照キャラクターの色で指定
                {
                    case 16://黄
                    case 24:
                    case 34:
                    case 39:
                    case 40:
                    case 41:
                    case 43:
                        Chr = obpOB.ChrPreset(num, 0);
                        break;
                    case 15://赤
                    case 17:
                    case 23:
                    case 32:
                    case 35:
                        Chr = obpOB.ChrPreset(num, 1);
                        break;
                    case 2://青
                    case 4:
                    case 6:
                    case 10:
                    case 22:
                    case 27:
                    case 29:
                    case 36:
                    case 38:
                    case 45:
                        Chr = obpOB.ChrPreset(num, 2);
                        break;
                    case 0://緑
                    case 1:
                    case 3:
                    case 5:
                    case 8:
                    case 9:
                    case 11:
                    case 13:
                    case 14:
                    case 21:
                    case 25:
                    case 26:
                    case 31:
                    case 42:
                        Chr = obpOB.ChrPreset(num, 3);
                        break;
                    case 7://紫
                    case 12:
                    case 18:
                    case 19:
                    case 20:
                    case 28:
                    case 30:
                    case 33:
                    case 37:
                    case 44:
                        Chr = obpOB.ChrPreset(num, 4);
                        break;
                }
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 8://磁石
                // Here settei[0] is the runner index, not a colour; the tint is fixed white at
                // half opacity.
                oba = new float[]{settei[0], 0, 0, 0, 0};
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(1f, 1f, 1f, 1 / 2f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 9://竜巻 act[0]:出現元Runner.番号 act[1]:回転の向き act[2]:持続時間の基準値
                oba = new float[]{settei[3], settei[4], settei[5], 0, 0};
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(settei[0] / 255, settei[1] / 255, settei[2] / 255, 3 / 4f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 10://おいかけ
                oba = new float[]{settei[0], settei[1], 0, 0, 0};
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, 0);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(1f, 1f, 1f, 1 / 2f);
                    obccTR[chk].localPosition = new Vector3(0, 0, -0.01f);
                }
                break;

            case 11://小型ロボット
                // The second value both picks the sprite preset and, in MiniRobot, picks which
                // robot life counter to read.
                oba = new float[]{settei[0], settei[1], 0, 0, 0};
                anit = new int[]{-1};
                Chr = obpOB.ChrPreset(num, (int)settei[1]);
                chk = 0;
                for(; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
                {
                    obSR[chk].color = new Color(1f, 1f, 1f, 3 / 4f);
                }
                break;

            case 12://ミサイル
                // No sprite is set here; the object only acts as a spawner.
                oba = new float[]{settei[0], 0, 0, 0, 0};
                anit = new int[]{-1};
                break;
        }

        // Kind, timer and both velocities are reset after the switch, so every kind starts at obt
        // 0 with zero velocity.
        obn = num;//代入
        obt = 0;
        obvx = 0;//ユーザー側でセットしてもらう
        obvy = 0;
        obvz = 0;
        obcvx = 0;
        obcvy = 0;
        obcvz = 0;

        // When troadf is true, x, y and z and the rotation are world values used directly, and the
        // road coordinates are left unchanged. When it is false, they are road coordinates that
        // InWorldPos converts.
        if(troadf)//三次元道上生成
        {
            obx_w = x;//絶対位置
            oby_w = y;
            obz_w = z;
            obrx_w = rx;//絶対傾き
            obry_w = ry;
            obrz_w = rz;
        }
        else//二次元道上生成
        {
            obx = x;
            oby = y;
            // Only one lap is added or removed, e.g. with roadc 100, z = -0.5 becomes 99.5.
            if(z >= Game_StageInit.roadc)
            {
                z -= Game_StageInit.roadc;
            }
            else if(z < 0)
            {
                z += Game_StageInit.roadc;
            }
            obz = z;
            InWorldPos(x, y, z);
        }
        obTR.position = new Vector3(obx_w, oby_w, obz_w);
    }

    /// <summary>
    /// Each road_w row is a segment: columns 0–2 hold its world position, and columns 3 and 4 hold
    /// its pitch and yaw.
    /// </summary>
    private void InWorldPos(float x, float y, float z)//二次元道上座標を三次元道上座標にして位置と傾き(角度)に代入する
    {
        // Tilt comes from the next row, modulo roadc, so the last segment points toward the first.
        obrx_w = -Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 3];
        obry_w = Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 4];
        obrz_w = 0;
        // The centre is interpolated linearly between rows floor(z) and floor(z)+1, e.g. z = 3.25
        // lies 25% of the way from row 3 to row 4. Then x is offset along the yaw-rotated side
        // axis and y along the tilted up axis; with both angles 0, the result is just the centre
        // plus (x, y, 0).
        obx_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 0] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 0]) * (z - Mathf.FloorToInt(z))
            + x * Mathf.Cos(obry_w * (Mathf.PI / 180)) + y * -Mathf.Sin(obrx_w * (Mathf.PI / 180)) * -Mathf.Sin(obry_w * (Mathf.PI / 180));
        oby_w = Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 1] - Game_StageInit.road_w[Mathf.FloorToInt(z) % Game_StageInit.roadc, 1]) * (z - Mathf.FloorToInt(z))
            + y * Mathf.Cos(obrx_w * (Mathf.PI / 180));
        obz_w = Game_StageInit.road_w[Mathf.FloorToInt(z)  % Game_StageInit.roadc, 2] + (Game_StageInit.road_w[Mathf.FloorToInt(z + 1) % Game_StageInit.roadc, 2] - Game_StageInit.road_w[Mathf.FloorToInt(z)  % Game_StageInit.roadc, 2]) * (z - Mathf.FloorToInt(z))
            + x * -Mathf.Sin(obry_w * (Mathf.PI / 180)) + y * -Mathf.Sin(obrx_w * (Mathf.PI / 180)) * -Mathf.Cos(obry_w * (Mathf.PI / 180));
    }

    /// <summary>
    /// Returns the object's yaw minus the camera's yaw, wrapped to [-180, 180), e.g. 350 - 10 = 340
    /// becomes -20.
    /// </summary>
    private float CheckSpriteAngle(int pt)//SpriteRenderを正しく映すための角度修正
    {
        float chk = obry_w - cmcTR[pt].transform.rotation.eulerAngles.y;//欲しいy軸と実際のCamerayの差
        if(chk < -180)
        {
            chk += 360;
        }
        if(chk >= 180)
        {
            chk -= 360;
        }
        return chk;
    }

    /// <summary>
    /// Called from outside after the behaviours run; it applies the frame they chose to every
    /// player view.
    /// </summary>
    public void LookCamera()//カメラ方向を向く
    {
        int chk;
        for(chk = 0; chk < Mathf.Max(Game_FinishJudge.playerc, 1); chk++)//プレイヤー数分回す
        {
            // Copies the camera's world rotation into the child's local rotation, so the sprite
            // faces that camera.
            obcTR[chk].localRotation = cmcTR[chk].transform.rotation;
            switch(obn)//横に映っているキャラクターを残す
            {
                case 0://サイド樹木例
                case 1:
                    if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)//端末表示
                    {
                        // Uses runner index chk for view chk. With d = (runner z - tree z)
                        // wrapped, a tree is shown when it is up to 10 segments ahead or less than
                        // 2 behind, e.g. with roadc 100, runner 50 and tree 55 give d = 95, which
                        // is visible.
                        obSR[chk].enabled = (rupOB.ruList[chk].GetPos().z - obz + Game_StageInit.roadc) % Game_StageInit.roadc >= Game_StageInit.roadc - 10 
                            || (rupOB.ruList[chk].GetPos().z - obz + Game_StageInit.roadc) % Game_StageInit.roadc < 2;//画面外更新して描画を省略
                    }
                    else
                    {
                        // On desktop the range widens to 20 segments ahead, but only with two or
                        // more players; single-player desktop leaves enabled unchanged.
                        if(Game_FinishJudge.playerc >= 2)//複数プレイ分割で表示
                        {
                            obSR[chk].enabled = (rupOB.ruList[chk].GetPos().z - obz + Game_StageInit.roadc) % Game_StageInit.roadc >= Game_StageInit.roadc - 20 
                                || (rupOB.ruList[chk].GetPos().z - obz + Game_StageInit.roadc) % Game_StageInit.roadc < 2;//画面外更新して描画を省略
                        }
                    }
                    break;
            }
            // Only these kinds change sprites each frame; trees, barrier and magnet keep the
            // sprite set on their first update.
            switch(obn)//Spriteの変動パターンを指示
            {
                case 3://ヒット止め
                case 4://ゴミ落下
                case 5://アスファルト摩擦
                case 6://ヒット止め
                case 9://竜巻
                case 10://おいかけ
                case 11://小型ロボット
                    obSR[chk].sprite = Chr[anic];
                    obSR[chk].flipX = anifx;
                break;
            }
        }
    }

    /// <summary>
    /// Changes the kind without rerunning OBorn's setup, so the sprite and parameters stay those of
    /// the old kind.
    /// </summary>
    public void SetNum(int val)//計算用データの代入
    {
        obn = val;
    }

    public void SetPos(Vector3 val)//ローカル位置座標
    {
        obx = val.x;
        oby = val.y;
        obz = val.z;
    }

    public void SetVec(Vector3 val)//ローカルベクトル
    {
        obvx = val.x;
        obvy = val.y;
        obvz = val.z;
    }

    public void SetCVec(Vector3 val)//固定ローカルベクトル
    {
        obcvx = val.x;
        obcvy = val.y;
        obcvz = val.z;
    }

    public void SetPosWorld(Vector3 val)//世界位置座標
    {
        obx_w = val.x;
        oby_w = val.y;
        obz_w = val.z;
    }

    public void SetRotWorld(Vector3 val)//世界傾き
    {
        obrx_w = val.x;
        obry_w = val.y;
        obrz_w = val.z;
    }

    public void SetTimer(int val)
    {
        obt = val;
    }

    /// <summary>
    /// pt must be from 0 to 4; OBorn always makes oba five long.
    /// </summary>
    public void SetAct(int pt, float val)
    {
        oba[pt] = val;
    }

    public void SetDestroyFlug(bool val)//消滅フラグ
    {
        destroyf = val;
    }

    public int GetNum()
    {
        return obn;
    }

    public Vector3 GetPos()
    {
        return new Vector3(obx, oby, obz);
    }

    public Vector3 GetVec()
    {
        return new Vector3(obvx, obvy, obvz);
    }

    public Vector3 GetCVec()
    {
        return new Vector3(obcvx, obcvy, obcvz);
    }

    public Vector3 GetPosWorld()
    {
        return new Vector3(obx_w, oby_w, obz_w);
    }

    public Vector3 GetRotWorld()
    {
        return new Vector3(obrx_w, obry_w, obrz_w);
    }

    public int GetTimer()
    {
        return obt;
    }

    public float GetAct(int pt)
    {
        return oba[pt];
    }

    public bool GetDestroyFlug()
    {
        return destroyf;
    }

    /// <summary>
    /// Destroys the whole GameObject passed to OBorn, including every per-player child.
    /// </summary>
    public void DestroyObject()
    {
        Destroy(obTR.gameObject);
    }
}
