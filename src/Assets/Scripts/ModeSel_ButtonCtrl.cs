/*
 * Drives a family of horizontally scrolling menus: player count, mode, level, runner, cup, course,
 * mission group, mission guide and records. The static pair menun picks the screen, and the
 * previous screen sets it before loading the scene. Start builds the item id list menui with 0,
 * the back entry, in the last slot, loads the matching sprites, course meshes and CSV text, and
 * restores the cursor from cursorstack. Update scrolls the background and then runs a phase
 * machine in pbn: idle input moves the cursor and animates five icon slots through DrawIcon, while
 * confirming starts a countdown that fades out, records the choice, writes static game settings
 * and loads the next scene. The mission screens insert two dialogue steps first, and DrawTalk,
 * DrawRunnerStatus and MapLoad fill the caption, the runner bars and the course outline
 * thumbnails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// メニュー選択のボタン操作
public class ModeSel_ButtonCtrl : MonoBehaviour
{
    // メニュー選択で使用する変数
    public static int[] menun = new int[2]; // [0]scene [1]subscene
    /// <summary>
    /// Item ids for the current screen in display order, replaced wholesale by Start. The last slot
    /// is always 0, which every branch of the transition switch in Update treats as going back.
    /// Ids, not positions, are stored in cursorstack and used as CSV row numbers, while cursor and
    /// menut work by position in this array.
    /// </summary>
    private int[] menui = new int[129]; // 選択項目の番号
    /// <summary>
    /// Index into menui of the centred item. Moves wrap around, so it stays within 0 to
    /// menui.Length - 1, and moving left from the first item lands on the back entry at the end.
    /// </summary>
    private int cursor; // 選択画面でのカーソルポジション
    /// <summary>
    /// Remaining scroll offset in steps. It is set to 12 on a left move and -12 on a right move,
    /// then Update drives it to 0. Input is read only while it is 0, and DrawIcon shifts the icons
    /// by 0.09 per step, so 12 steps equal the 1.08 spacing between slots.
    /// </summary>
    private int cursorm; // 選択画面でのカーソル移動アニメーション
    /// <summary>
    /// When true, Update removes 3 steps per frame instead of 1, so a move animates in 4 frames
    /// (12, 9, 6, 3, 0) instead of 12. It is set from the shift keys, the second joystick button or
    /// the two upper mouse buttons.
    /// </summary>
    private bool cursorff; // 選択画面でのカーソル高速移動フラグ
    /// <summary>
    /// Static, so it survives scene loads. It maps a screen number and sub-screen to the item id
    /// last confirmed there, and Start looks that id up in menui to restore the cursor. Because it
    /// stores ids rather than positions, the right item is still found when the unlocked list
    /// changes length.
    /// </summary>
    public static int[,] cursorstack = new int[9, 2]; // 選択画面カーソルの記憶用配列 [9_scene][1_subscene]
    /// <summary>
    /// Sized by the CSV row count but filled by menui position: row a holds the text for menui[a],
    /// and only the first menui.Length rows are written. DrawTalk reads it by cursor position.
    /// </summary>
    private string[,] menut = new string[0, 0]; // アイテム説明文格納用 [][0]name [][1]talk
    /// <summary>
    /// Shared by Start, MapLoad and DrawTalk. Each caller reads csvDatas right after its own
    /// CSVRead, so the order of reads matters; in the course screens MapLoad runs before the
    /// selection text is read.
    /// </summary>
    private CSVReader csvCB = new CSVReader();
    /// <summary>
    /// Used here only for CountRunner, CountCup, CountCourse and CountMission, whose results size
    /// menui for the screens that list unlocked items.
    /// </summary>
    private SaveDataCtrl saveSDC = new SaveDataCtrl();

    // サムネイル描画用変数
    private Sprite[] iconChr = new Sprite[0]; // アイテム画像格納用
    /// <summary>
    /// One outline mesh per menui position, built by MapLoad in the course and records screens. The
    /// back entry's slot stays null.
    /// </summary>
    private Mesh[] iconMdl = new Mesh[0]; // マップ形状メッシュデータ
    /// <summary>
    /// Per position, [0] is the local position and [1] the local scale that MapLoad computes to
    /// centre and fit the outline. The back entry keeps zero vectors.
    /// </summary>
    private Vector3[,] iconMdlV = new Vector3[0, 0]; // マップ形状メッシュ座標and大きさ
    /// <summary>
    /// Second sprite per position, used only by the cup screen and drawn beside each icon. Start
    /// picks it from the cup id.
    /// </summary>
    private Sprite[] sideChr = new Sprite[0]; // マップ形状上面図用Sprite

    // スクロール用変数
    private Transform[] iconTR = new Transform[5]; // アイテム画像のオブジェクトのTransformコンポーネント
    /// <summary>
    /// The five scrolling slots. DrawIcon reassigns which sprite each one shows on every draw, so
    /// five objects can present any number of items.
    /// </summary>
    private SpriteRenderer[] iconSR = new SpriteRenderer[5]; // アイテム画像のオブジェクトのSpriteRendererコンポーネント
    /// <summary>
    /// Fetched only in the course and records screens, where each slot has a child carrying the
    /// outline mesh. It stays null in the other screens.
    /// </summary>
    private MeshFilter[] iconMSF = new MeshFilter[5]; // マップ形状メッシュ描画用オブジェクトのMeshFilterコンポーネント
    /// <summary>
    /// Objects Icon_5 to Icon_9. They are looked up in every screen but moved and given sprites
    /// only in the cup screen.
    /// </summary>
    private Transform[] sideTR = new Transform[5]; // マップ形状オブジェクトのTransformコンポーネント
    private SpriteRenderer[] sideSR = new SpriteRenderer[5]; // マップ形状オブジェクトのSpriteRendererコンポーネント
    /// <summary>
    /// Kept in (-0.35, 0.35]: Update adds 0.0025 per frame and subtracts 0.7 once it passes 0.35,
    /// so one cycle takes 280 frames.
    /// </summary>
    private float scrx; // 背景のスクロールオブジェクトのx座標
    /// <summary>
    /// Kept in (-0.46, 0.46]: Update subtracts 0.00125 per frame and adds 0.92 once it reaches
    /// -0.46.
    /// </summary>
    private float scry; // 背景のスクロールオブジェクトのy座標

    // イベント発生用変数
    private int pbn; // イベントナンバー
    /// <summary>
    /// Works together with pbn (-1 idle, 0 counting down to a scene load, -2 and -3 the mission
    /// dialogue steps). In phase 0 it must start at 46, so the fade begins at 45 and the load
    /// follows 45 frames later. In the dialogue phases, 1 means waiting for a fresh press and 0
    /// means pressed and waiting for release.
    /// </summary>
    private int pbc; // イベントカウンタ
    /// <summary>
    /// Mouse position converted to world space on every frame the button is held, used for the 2D
    /// overlap test.
    /// </summary>
    private Vector2 tp; // マウスのワールド2d座標
    /// <summary>
    /// Collider under the mouse, if any, and its tag decides the action. Button_0 confirms,
    /// Button_1 and Button_3 move left, and Button_2 and Button_4 move right, with 3 and 4 also
    /// turning on fast scrolling.
    /// </summary>
    private Collider2D col; // 衝突判定するオブジェクトのCollider2dコンポーネント
    /// <summary>
    /// Frame counter cycling through 0 to 19. The alternate sprites are enabled while it is below
    /// 10, so they blink on for 10 frames and off for 10. It starts at -1 so that the first Update
    /// yields 0.
    /// </summary>
    private int mrunc_anic; // ミッション記録気球アニメーションカウンタ
    /// <summary>
    /// Seven bars sized by DrawRunnerStatus. They are fetched only in the runner screen and stay
    /// null elsewhere.
    /// </summary>
    private SpriteRenderer[] statusSR = new SpriteRenderer[7]; // ランナーステータスグラフ用オブジェクトのSpriteRendererコンポーネント
    /// <summary>
    /// Indexes 1 and 3 are the alternate sprites that Update blinks during the dialogue steps. All
    /// four are fetched only in screens 6 and 7.
    /// </summary>
    private SpriteRenderer[] mruncSR = new SpriteRenderer[4]; // ミッション記録気球科学者のSpriteRendererコンポーネント
    /// <summary>
    /// Name line of the caption, cleared while a dialogue line is shown.
    /// </summary>
    private Text inameTX; // アイテム名表示用テキスト
    /// <summary>
    /// Body of the caption. DrawTalk prefixes records, trophy ranks or clear marks to the CSV text
    /// here.
    /// </summary>
    private Text italkTX; // アイテム説明表示用テキスト
    /// <summary>
    /// Triangle pointer beside the caption. DrawTalk places it at x -1.16 or 1.16 and flips it when
    /// it is on the right.
    /// </summary>
    private Transform italktriTR; // アイテム説明三角矢印オブジェクトのTransformコンポーネント
    private SpriteRenderer italktriSR; // アイテム説明三角矢印オブジェクトのSpriteRendererコンポーネント

    // SEなど再生用SoundManagerのコンポーネント
    private SoundManager soundM;

    // Use this for initialization
    void Start()
    {
        // スクロール用オブジェクトのコンポーネントを初期化
        for (int a = 0; a < 5; a++)
        {
            // Start runs once, in order: look up scene objects, start music if needed, build this
            // screen's items, set the phase, restore the cursor, then draw. Icon_0 to Icon_4 are
            // the scrolling slots and Icon_5 to Icon_9 the cup screen's second sprites. All of
            // them are found by name, so the scene must contain them.
            iconTR[a] = GameObject.Find("Icon_" + a.ToString()).transform;
            // In the course and records screens the slot transform is only a container: the sprite
            // sits on child Icon and the outline mesh on Radar/RCourse. The other screens draw the
            // sprite on the slot object itself.
            if (menun[0] == 5 || menun[0] == 8)
            {
                iconMSF[a] = iconTR[a].Find("Radar").Find("RCourse").GetComponent<MeshFilter>();
                iconSR[a] = iconTR[a].Find("Icon").GetComponent<SpriteRenderer>();
            }
            else
            {
                iconSR[a] = iconTR[a].GetComponent<SpriteRenderer>();
            }
            // Side objects are numbered five above their matching slot, so slot a pairs with
            // Icon_(a + 5).
            sideTR[a] = GameObject.Find("Icon_" + (a + 5).ToString()).transform;
            sideSR[a] = sideTR[a].GetComponent<SpriteRenderer>();
        }
        // Both caption texts exist in every screen and are written by DrawTalk.
        inameTX = GameObject.Find("T_IconName").GetComponent<Text>();
        italkTX = GameObject.Find("T_IconTalk").GetComponent<Text>();

        // ランナー選択でのステータスグラフ用のオブジェクトのコンポーネントを初期化
        if (menun[0] == 3)
        {
            // Array index a must match stat column a, because DrawRunnerStatus sizes bar a from
            // column a of the stat table.
            statusSR[0] = GameObject.Find("Speed").GetComponent<SpriteRenderer>();
            statusSR[1] = GameObject.Find("Accel").GetComponent<SpriteRenderer>();
            statusSR[2] = GameObject.Find("Shift").GetComponent<SpriteRenderer>();
            statusSR[3] = GameObject.Find("Leach").GetComponent<SpriteRenderer>();
            statusSR[4] = GameObject.Find("Rapid").GetComponent<SpriteRenderer>();
            statusSR[5] = GameObject.Find("BTime").GetComponent<SpriteRenderer>();
            statusSR[6] = GameObject.Find("BCost").GetComponent<SpriteRenderer>();
        }

        // ミッションのラボで記録を記録気球にかざすアニメーションの必要なオブジェクトのコンポーネントを初期化
        if (menun[0] == 6 || menun[0] == 7)
        {
            // Update toggles only indexes 1 and 3, leaving the sprites at 0 and 2 as placed in the
            // scene.
            mruncSR[0] = GameObject.Find("Sora").GetComponent<SpriteRenderer>();
            mruncSR[1] = GameObject.Find("Sora_A").GetComponent<SpriteRenderer>();
            mruncSR[2] = GameObject.Find("Yuuichi").GetComponent<SpriteRenderer>();
            mruncSR[3] = GameObject.Find("Yuuichi_A").GetComponent<SpriteRenderer>();
            // The pointer is fetched only here, so DrawTalk moves it only in screens 6 and 7.
            italktriTR = GameObject.Find("Talk_Tri").transform;
            italktriSR = italktriTR.GetComponent<SpriteRenderer>();
        }

        // SoundManagerのコンポーネントを呼び出す
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // bgmが再生中でないならbgm再生
        if (!soundM.bgmCheck())
        {
            // Music starts only when bgmCheck reports nothing playing, so a track carried over on
            // the SoundManager object kept by DontDestroyOnLoad continues without restarting. The
            // volume is 0.25 times the stored BGM setting.
            soundM.bgmPlay(0, 0.25f * Title_ButtonCtrl.bgmvol);
        }

        // シーンごとの選択項目とアイテム説明、画像の該当する配列作成
        switch (menun[0])
        {
            // Each case follows one pattern. It builds menui with 0 last, loads sprites for every
            // item but the last from Images/select, and gives the back entry iconbig_31. It then
            // copies name and description from Selects/s followed by the screen number, using the
            // item id as the row number, and sets the header.
            case 0: // シーン:人数選択

                // シーンごとの選択項目生成
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // Mobile platforms leave out id 2, giving 1, 3 and back. Text rows and the
                    // transition switch use ids, so the remaining entries keep their meaning.
                    menui = new int[] { 1, 3, 0 };
                }
                else
                {
                    menui = new int[] { 1, 2, 3, 0 };
                }

                iconChr = new Sprite[menui.Length];
                Sprite[] _its = Resources.LoadAll<Sprite>("Images/select/");
                // Stops one short so that the back entry is not looked up from its id. Names are
                // iconbig_ followed by id - 1, so id 3 uses iconbig_2.
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    iconChr[a] = System.Array.Find<Sprite>(_its, (Sprite sprite) => sprite.name.Equals("iconbig_" + (menui[a] - 1).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_its, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                // Filled by position from rows chosen by id: with ids 1, 3, 0, menut rows 0, 1 and
                // 2 receive CSV rows 1, 3 and 0.
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "人数選択";
                break;

            // One player gets ids 1, 2, 3, 5, 6 and back; two players get 1, 2, 7 and back. The
            // ids map to game modes in the transition switch in Update.
            case 1: // シーン:モードセレクト

                // シーンごとの選択項目生成
                switch (Game_FinishJudge.playerc)
                {
                    case 1:
                        menui = new int[] { 1, 2, 3, 5, 6, 0 };
                        break;
                    case 2:
                        menui = new int[] { 1, 2, 7, 0 };
                        break;
                }

                iconChr = new Sprite[menui.Length];
                Sprite[] _ims = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    // Mode icons are offset by 2, so mode id 1 shows iconbig_3.
                    iconChr[a] = System.Array.Find<Sprite>(_ims, (Sprite sprite) => sprite.name.Equals("iconbig_" + (menui[a] + 2).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_ims, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "ゲームモード選択";
                break;

            case 2: // シーン:レベルセレクト

                // シーンごとの選択項目生成
                if (SaveDataCtrl.superban)
                {
                    // Id 4 is listed only when the superban flag is set. Update later stores id -
                    // 1 as comlevel, so ids 1 to 4 give levels 0 to 3.
                    menui = new int[] { 1, 2, 3, 4, 0 };
                }
                else
                {
                    menui = new int[] { 1, 2, 3, 0 };
                }

                iconChr = new Sprite[menui.Length];
                Sprite[] _ics = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    // Level icons are iconbig_ followed by id + 9, so id 2 shows iconbig_11.
                    iconChr[a] = System.Array.Find<Sprite>(_ics, (Sprite sprite) => sprite.name.Equals("iconbig_" + (menui[a] + 9).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_ics, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "レベル選択";
                break;

            case 3: // シーン:ランナーセレクト

                // シーンごとの選択項目生成
                if (menun[1] == 1)
                {
                    // For the second player's pick (sub-screen 1) the array is one shorter,
                    // because the first player's runner is skipped below. The last slot still
                    // stays 0 for back.
                    menui = new int[saveSDC.CountRunner()];
                }
                else
                {
                    menui = new int[saveSDC.CountRunner() + 1];
                }
                // Walks runban in order. Each unlocked runner a, except the one in plruchara[0]
                // during the second pick, gets id a + 1 in the first slot that is still 0. Ids are
                // at least 1, so a 0 marks a free slot, and the last slot is never searched, which
                // keeps it as back. If more runners qualify than there are slots, the extras find
                // no free slot and are dropped.
                for (int a = 0; a < SaveDataCtrl.runban.Length; a++)
                {
                    if (!(menun[1] == 1 && Game_FinishJudge.plruchara[0] == a))
                    {
                        if (SaveDataCtrl.runban[a])
                        {
                            for (int b = 0; b < menui.Length - 1; b++)
                            {
                                if (menui[b] == 0)
                                {
                                    menui[b] = a + 1;
                                    break;
                                }
                            }
                        }
                    }
                }

                iconChr = new Sprite[menui.Length];
                Sprite[] _irs = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    // Runner icons use their own prefix, iconrunnerbig_ followed by id - 1.
                    iconChr[a] = System.Array.Find<Sprite>(_irs, (Sprite sprite) => sprite.name.Equals("iconrunnerbig_" + (menui[a] - 1).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_irs, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                // In two-player games the header says which player is choosing, based on the
                // sub-screen.
                switch (Game_FinishJudge.playerc)
                {
                    case 1:
                        GameObject.Find("T_Select").GetComponent<Text>().text = "ランナー選択";
                        break;
                    case 2:
                        switch (menun[1])
                        {
                            case 0:
                                GameObject.Find("T_Select").GetComponent<Text>().text = "１Ｐ　ランナー選択";
                                break;
                            case 1:
                                GameObject.Find("T_Select").GetComponent<Text>().text = "２Ｐ　ランナー選択";
                                break;
                        }
                        break;
                }
                break;

            case 4: // シーン:大会セレクト

                // シーンごとの選択項目生成
                menui = new int[saveSDC.CountCup() + 1];
                // Cup ids are a + 1 for each true entry of cupban, filled into free slots the same
                // way as the runner list.
                for (int a = 0; a < SaveDataCtrl.cupban.Length; a++)
                {
                    if (SaveDataCtrl.cupban[a])
                    {
                        for (int b = 0; b < menui.Length - 1; b++)
                        {
                            if (menui[b] == 0)
                            {
                                menui[b] = a + 1;
                                break;
                            }
                        }
                    }
                }

                iconChr = new Sprite[menui.Length];
                sideChr = new Sprite[menui.Length];
                Sprite[] _ita = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    // The icon cycles every 9 ids and the second sprite advances every 9. For id
                    // 12 the icon is (11 % 9) + 14 = iconbig_16 and the second sprite is
                    // mirror_(11 / 9) = mirror_1. Update decodes the same id into cup 2, mirror
                    // on, reverse off.
                    iconChr[a] = System.Array.Find<Sprite>(_ita, (Sprite sprite) => sprite.name.Equals("iconbig_" + ((menui[a] - 1) % 9 + 1 + 13).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_ita, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                for (int a = 0; a < sideChr.Length - 1; a++)
                {
                    sideChr[a] = System.Array.Find<Sprite>(_ita, (Sprite sprite) => sprite.name.Equals("mirror_" + ((menui[a] - 1) / 9).ToString()));
                }
                // The back entry gets mirror_0 as its second sprite.
                sideChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_ita, (Sprite sprite) => sprite.name.Equals("mirror_" + 0));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "大会選択";
                break;

            case 5: // シーン:コースセレクト

                // シーンごとの選択項目生成
                if (Game_FinishJudge.gamem == 3)
                {
                    // Time attack scans only the first quarter of cupban. Entries with a % 9 == 8
                    // are skipped. Every other unlocked entry a adds four course ids, a * 4 - (a /
                    // 9) * 4 + 1 to + 4, where the subtraction closes the gap left by the skipped
                    // entries: a = 7 gives 29 to 32, a = 9 gives 33 to 36, and a = 10 gives 37 to
                    // 40.
                    menui = new int[saveSDC.CountCourse(true) + 1];
                    for (int a = 0; a < SaveDataCtrl.cupban.Length / 4; a++)
                    {
                        if (a % 9 != 8)
                        {
                            if (SaveDataCtrl.cupban[a])
                            {
                                for (int b = 0; b < menui.Length - 1; b++)
                                {
                                    if (menui[b] == 0)
                                    {
                                        // Writes four consecutive slots starting at the first free
                                        // one. Slots fill in fours, so the next search lands right
                                        // after them.
                                        menui[b] = a * 4 - a / 9 * 4 + 1;
                                        menui[b + 1] = a * 4 - a / 9 * 4 + 2;
                                        menui[b + 2] = a * 4 - a / 9 * 4 + 3;
                                        menui[b + 3] = a * 4 - a / 9 * 4 + 4;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same scheme over all of cupban. Here a can reach 18 or more, giving ids
                    // above 64, for example 65 to 68 for a = 18, which decode with the reverse
                    // flag set.
                    menui = new int[saveSDC.CountCourse(false) + 1];
                    for (int a = 0; a < SaveDataCtrl.cupban.Length; a++)
                    {
                        if (a % 9 != 8)
                        {
                            if (SaveDataCtrl.cupban[a])
                            {
                                for (int b = 0; b < menui.Length - 1; b++)
                                {
                                    if (menui[b] == 0)
                                    {
                                        menui[b] = a * 4 - a / 9 * 4 + 1;
                                        menui[b + 1] = a * 4 - a / 9 * 4 + 2;
                                        menui[b + 2] = a * 4 - a / 9 * 4 + 3;
                                        menui[b + 3] = a * 4 - a / 9 * 4 + 4;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Course items have no sprite of their own. Only the back slot gets one, and the
                // other slots show outline meshes.
                iconChr = new Sprite[menui.Length];
                Sprite[] _irc = Resources.LoadAll<Sprite>("Images/select/");
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_irc, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));

                iconMdl = new Mesh[menui.Length];
                iconMdlV = new Vector3[menui.Length, 2];
                // Decodes each id into stage (id - 1) % 32, mirrored when (id - 1) / 32 is odd and
                // reversed when (id - 1) / 64 is odd; id 37 gives stage 4, mirrored, not reversed.
                // MapLoad reads its own CSV, so it has to run before the selection text is read
                // below.
                for (int a = 0; a < iconMdl.Length - 1; a++)
                {
                    MapLoad(a, (menui[a] - 1) % 32, (menui[a] - 1) / 32 % 2 == 1, (menui[a] - 1) / 64 % 2 == 1);
                }
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "コース選択";
                break;

            case 6: // シーン:ミッションセレクト
                // Mission groups: each true entry a of mrban gives id a + 1, filled into free
                // slots as in the runner list.
                menui = new int[saveSDC.CountMission() + 1];
                for (int a = 0; a < SaveDataCtrl.mrban.Length; a++)
                {
                    if (SaveDataCtrl.mrban[a])
                    {
                        for (int b = 0; b < menui.Length - 1; b++)
                        {
                            if (menui[b] == 0)
                            {
                                menui[b] = a + 1;
                                break;
                            }
                        }
                    }
                }
                // 開放ミッションを描く
                iconChr = new Sprite[menui.Length];
                Sprite[] _im = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    iconChr[a] = System.Array.Find<Sprite>(_im, (Sprite sprite) => sprite.name.Equals("iconbig_" + (menui[a] + 9).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_im, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString());
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    // Group id 4 takes the next CSV row instead once its eight missions, mrclear
                    // 24 to 31, are all cleared. These are the indexes (4 - 1) * 8 to + 7 that
                    // DrawTalk checks for the clear mark.
                    if (menui[a] == 4 && SaveDataCtrl.mrclear[24] && SaveDataCtrl.mrclear[25] && SaveDataCtrl.mrclear[26] && SaveDataCtrl.mrclear[27] &&
                        SaveDataCtrl.mrclear[28] && SaveDataCtrl.mrclear[29] && SaveDataCtrl.mrclear[30] && SaveDataCtrl.mrclear[31])
                    {
                        for (int b = 0; b < 2; b++)
                        {
                            menut[a, b] = csvCB.csvDatas[menui[a] + 1][b];
                        }
                    }
                    else
                    {
                        for (int b = 0; b < 2; b++)
                        {
                            menut[a, b] = csvCB.csvDatas[menui[a]][b];
                        }
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "レベル選択";
                break;

            case 7: // シーン:ミッションガイド

                // シーンごとの選択項目生成
                menui = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 0 };

                iconChr = new Sprite[menui.Length];
                Sprite[] _im_ = Resources.LoadAll<Sprite>("Images/select/");
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    // Mission icons are iconbig_ followed by id + 22, the same eight for every
                    // group.
                    iconChr[a] = System.Array.Find<Sprite>(_im_, (Sprite sprite) => sprite.name.Equals("iconbig_" + (menui[a] + 22).ToString()));
                }
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_im_, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                // Stops before the back entry. Each mission's row is offset by cup * 8, so group
                // cup 1, item 3 reads row 11; the back entry reads row 0 from its own id below.
                for (int a = 0; a < iconChr.Length - 1; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[Game_FinishJudge.cup * 8 + menui[a]][b];
                    }
                }
                for (int a = 0; a < 2; a++)
                {
                    menut[iconChr.Length - 1, a] = csvCB.csvDatas[menui[iconChr.Length - 1]][a];
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "ミッション選択";
                break;

            case 8: // シーン:記録

                // シーンごとの選択項目生成
                menui = new int[saveSDC.CountCourse(true) + 1];
                for (int a = 0; a < SaveDataCtrl.cupban.Length / 4; a++)
                {
                    if (a % 9 != 8)
                    {
                        if (SaveDataCtrl.cupban[a])
                        {
                            for (int b = 0; b < menui.Length - 1; b++)
                            {
                                if (menui[b] == 0)
                                {
                                    menui[b] = a * 4 - a / 9 * 4 + 1;
                                    menui[b + 1] = a * 4 - a / 9 * 4 + 2;
                                    menui[b + 2] = a * 4 - a / 9 * 4 + 3;
                                    menui[b + 3] = a * 4 - a / 9 * 4 + 4;
                                    break;
                                }
                            }
                        }
                    }
                }

                iconChr = new Sprite[menui.Length];
                Sprite[] _irq = Resources.LoadAll<Sprite>("Images/select/");
                iconChr[iconChr.Length - 1] = System.Array.Find<Sprite>(_irq, (Sprite sprite) => sprite.name.Equals("iconbig_" + 31));

                iconMdl = new Mesh[menui.Length];
                iconMdlV = new Vector3[menui.Length, 2];
                for (int a = 0; a < iconMdl.Length - 1; a++)
                {
                    // Same id decoding as course select: id 65 gives stage 0, not mirrored,
                    // reversed.
                    MapLoad(a, (menui[a] - 1) % 32, (menui[a] - 1) / 32 % 2 == 1, (menui[a] - 1) / 64 % 2 == 1);
                }
                csvCB.CSVRead("Selects/s" + menun[0].ToString()); // 選択項目の説明/アクセスしたいCSVファイル
                menut = new string[csvCB.csvDatas.Count, 2];
                for (int a = 0; a < iconChr.Length; a++)
                {
                    for (int b = 0; b < 2; b++)
                    {
                        menut[a, b] = csvCB.csvDatas[menui[a]][b];
                    }
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "記録";
                break;
        }

        // 科学者と助手登場用変数を初期化
        if (menun[0] == 6)
        {
            // Arriving fresh at mission select (sub-screen 0) opens the dialogue with pbn -2 and
            // pbc 1. Returning from the guide (sub-screen 1) and every other screen start idle
            // with pbc 46, the value the countdown needs. This must run before DrawTalk below,
            // which shows a dialogue line instead of item text while pbn is below -1.
            if (menun[1] == 0)
            {
                pbn = -2;
                pbc = 1;
            }
            else
            {
                pbn = -1;
                pbc = 46;
            }
        }
        else if (menun[0] == 7)
        {
            pbn = -1;
            pbc = 46;
        }
        else
        {
            pbn = -1;
            pbc = 46;
        }

        // スクロール用変数群の初期化
        cursor = menui.Length - 1;
        for (int a = 0; a < menui.Length; a++)
        {
            if (cursorstack[menun[0], menun[1]] == menui[a])
            {
                cursor = a;
                break;
            }
        }
        cursorm = 0;
        cursorff = false;
        // First draw with no scroll offset, so each slot a shows item cursor + a - 2.
        DrawIcon(cursor, cursorm);
        DrawTalk(cursor);
        // Runner bars are drawn only in the runner screen, because statusSR is fetched only there.
        if (menun[0] == 3)
        {
            DrawRunnerStatus(cursor);
        }
        scrx = 0f;
        scry = 0f;

        // ミッション記録気球の科学者と助手のアニメーション用変数を初期化
        mrunc_anic = -1;

        // フェードイン開始
        FadeChange.isFadeIn = true;
    }

    // Update is called once per frame
    void Update()
    {
        // バックグラウンドを移動
        scrx += 0.0025f;
        // Each frame scrolls the background, advances the blink counter, and then acts on pbn.
        // Several branches return early, so at most one input action is handled per frame.
        if (scrx > 0.35f)
        {
            scrx -= 0.7f;
        }
        scry -= 0.00125f;
        if (scry <= -0.46f)
        {
            scry += 0.92f;
        }
        // Moves this script's own object, so the script sits on the scrolling background.
        transform.position = new Vector3(scrx, scry, transform.position.z);

        // ミッション記録気球の科学者と助手のアニメーション用のカウンタを更新
        mrunc_anic = (mrunc_anic + 1) % 20;

        // pbn=-1なら通常時，0以上ならイベントフェーズ
        if (pbn == -1)
        {
            // 科学者アニメーションの描画対象を科学者に戻す
            if (menun[0] == 6 || menun[0] == 7)
            {
                // Idle hides both alternate sprites so that only the base sprites show.
                mruncSR[1].enabled = false;
                mruncSR[3].enabled = false;
            }

            // 通常時の挙動
            if (cursorm == 0)
            {
                // キー入力でselectボタンが押されたら
                if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.Joystick1Button0))
                {
                    // Keys are read with GetKey, so holding a direction repeats the move each time
                    // the scroll animation ends. In the records screen only back can be confirmed.
                    if (menun[0] != 8 || menui[cursor] == 0)
                    {
                        // Sound effect index: 3 for back, 2 for the cup, course and mission guide
                        // screens, and 1 for the other screens.
                        if (menui[cursor] == 0)
                        {
                            soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                        }
                        else if (menun[0] == 4 || menun[0] == 5 || menun[0] == 7)
                        {
                            soundM.sePlay(2, 0.375f * Title_ButtonCtrl.sevol);
                        }
                        else
                        {
                            soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                        }
                        // Choosing a mission in the guide runs the two-step dialogue first instead
                        // of the countdown. pbn is set before DrawTalk so that the dialogue line
                        // appears. pbc 1 means the release of the key that is still held is
                        // ignored.
                        if (menun[0] == 7 && menui[cursor] != 0)
                        {
                            pbn = -2;
                            pbc = 1;
                            DrawTalk(cursor);
                        }
                        else
                        {
                            // Starts the countdown; pbc is already 46 from Start or from the end
                            // of the dialogue.
                            pbn = 0;
                        }
                    }
                }
                // キー入力で左に進んだなら
                else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxisRaw("X_1P") < 0f)
                {
                    soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                    // Adds Length - 1 instead of subtracting 1 so the left operand stays
                    // non-negative, since C# % keeps the sign of the dividend. With 4 items,
                    // cursor 0 becomes (0 + 3) % 4 = 3, the back entry.
                    cursor = (cursor + menui.Length - 1) % menui.Length;
                    // Positive offset: DrawIcon starts with the old item still centred and slides
                    // everything right until the new item reaches the centre.
                    cursorm = 12;
                    // Fast scrolling is read again on every move and applies only to that move.
                    cursorff = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.Joystick1Button1);
                    DrawIcon(cursor, cursorm);
                    DrawTalk(cursor);
                    if (menun[0] == 3)
                    {
                        DrawRunnerStatus(cursor);
                    }
                }
                // キー入力で右に進んだなら
                else if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxisRaw("X_1P") > 0f)
                {
                    soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                    cursor = (cursor + 1) % menui.Length;
                    // Mirror of the left move: the old item slides off to the left.
                    cursorm = -12;
                    cursorff = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.Joystick1Button1);
                    DrawIcon(cursor, cursorm);
                    DrawTalk(cursor);
                    if (menun[0] == 3)
                    {
                        DrawRunnerStatus(cursor);
                    }
                }
                // マウス入力の場合
                else if (Input.GetMouseButton(0))
                {
                    // The mouse is read while held, like the keys, so holding over a side button
                    // keeps scrolling.
                    tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    col = Physics2D.OverlapPoint(tp);
                    if (col != null)
                    {
                        // The centre button confirms the centred item with the same rules as the
                        // confirm key.
                        if (col.gameObject.tag == "Button_0") // マウスが画面中央の項目に重なったなら
                        {
                            if (menun[0] != 8 || menui[cursor] == 0)
                            {
                                if (menui[cursor] == 0)
                                {
                                    soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                }
                                else if (menun[0] == 4 || menun[0] == 5 || menun[0] == 7)
                                {
                                    soundM.sePlay(2, 0.375f * Title_ButtonCtrl.sevol);
                                }
                                else
                                {
                                    soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                }
                                if (menun[0] == 7 && menui[cursor] != 0)
                                {
                                    pbn = -2;
                                    pbc = 1;
                                    DrawTalk(cursor);
                                }
                                else
                                {
                                    pbn = 0;
                                }
                            }
                        }
                        else if (col.gameObject.tag == "Button_1" || col.gameObject.tag == "Button_3") // マウスが左下か左上の項目に重なったなら
                        {
                            soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                            cursor = (cursor + menui.Length - 1) % menui.Length;
                            cursorm = 12;
                            // The upper buttons (tags 3 and 4) scroll fast and the lower ones at
                            // normal speed.
                            cursorff = col.gameObject.tag == "Button_3" || col.gameObject.tag == "Button_4";
                            DrawIcon(cursor, cursorm);
                            DrawTalk(cursor);
                            if (menun[0] == 3)
                            {
                                DrawRunnerStatus(cursor);
                            }
                        }
                        else if (col.gameObject.tag == "Button_2" || col.gameObject.tag == "Button_4") // マウスが右下か右上の項目に重なったなら
                        {
                            soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                            cursor = (cursor + 1) % menui.Length;
                            cursorm = -12;
                            cursorff = col.gameObject.tag == "Button_3" || col.gameObject.tag == "Button_4";
                            DrawIcon(cursor, cursorm);
                            DrawTalk(cursor);
                            if (menun[0] == 3)
                            {
                                DrawRunnerStatus(cursor);
                            }
                        }
                    }
                }

                // 1キーを押しながら2キーを押したら画面の動きを切り替える
                if (Input.GetKeyDown(KeyCode.Alpha2) && Input.GetKey(KeyCode.Alpha1))
                {
                    // Fires once per press of 2 while 1 is held, and only while idle with no
                    // scroll running. It plays a sound and flips a static flag.
                    soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                    Title_ButtonCtrl.rudeff = !Title_ButtonCtrl.rudeff;
                    return;
                }
            }
            else // スクロールアニメーション中なら
            {
                // 通常なら1ずつ，カーソル高速移動フラグが立っているなら3ずつ進める
                if (cursorff)
                {
                    // Moves the offset toward 0. With fast scrolling the offset goes 12, 9, 6, 3,
                    // 0 and lands exactly on 0, because 12 is a multiple of 3. The return skips
                    // confirm and move input until the animation ends.
                    cursorm -= (int)Mathf.Sign(cursorm) * 3;
                }
                else
                {
                    cursorm -= (int)Mathf.Sign(cursorm);
                }
                DrawIcon(cursor, cursorm);
                return;
            }
        }
        else if (pbn == 0) // シーン決定からのフェーズ
        {
            // カウンタ更新
            pbc--;
            // 最後の0.75秒をフェードアウト
            if (pbc == 45)
            {
                // pbc counts down from 46. The frame it reaches 45 starts the fade-out and
                // returns, and the load below happens 45 frames later, when it reaches 0.
                FadeChange.isFadeOut = true;
                return;
            }
            // 0になったらシーン遷移
            if (pbc <= 0)
            {
                // シーンごとに異なるシーン遷移
                switch (menun[0])
                {
                    // Each case first calls DontDestroyOnLoad on SoundManager so that the music
                    // object survives the load. It then stores the confirmed id in cursorstack
                    // under the current menun before menun is overwritten; swapping these steps
                    // would file the id under the next screen.
                    case 0: // シーン:人数選択
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        switch (menui[cursor])
                        {
                            case 0: // タイトルに戻る
                                SceneManager.LoadScene("title");
                                break;
                            case 1: // モードセレクト
                                // One player also sets plruchara[1] to -1.
                                menun[0] = 1;
                                menun[1] = 0;
                                Game_FinishJudge.playerc = 1;
                                Game_FinishJudge.plruchara[1] = -1;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 2: // 対戦プレイへ
                                menun[0] = 1;
                                menun[1] = 0;
                                Game_FinishJudge.playerc = 2;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 3: // オプション
                                // Gives the option screen its own starting screen number, 0.
                                Option_ButtonCtrl.menun[0] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;

                    case 1: // シーン:モードセレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        switch (menui[cursor])
                        {
                            case 0: // 人数選択に戻る
                                menun[0] = 0;
                                menun[1] = 0;
                                SceneManager.LoadScene("modesel");
                                break;
                            // Each mode sets gamem and runnerc. Most continue to level select
                            // (screen 2). Id 3 fixes comlevel at 2 and goes straight to runner
                            // select, id 5 goes to mission select, and id 6 goes to records.
                            case 1: // 競争レースへ
                                menun[0] = 2;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 0;
                                Game_FinishJudge.runnerc = 12;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 2: // 対戦レースへ
                                menun[0] = 2;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 1;
                                Game_FinishJudge.runnerc = 12;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 3: // タイムアタックへ
                                menun[0] = 3;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 3;
                                Game_FinishJudge.runnerc = 1;
                                Game_FinishJudge.comlevel = 2;
                                SceneManager.LoadScene("charasel");
                                break;
                            case 4: // 大会へ
                                menun[0] = 2;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 4;
                                Game_FinishJudge.runnerc = 1;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 5: // ミッションへ
                                menun[0] = 6;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 5;
                                Game_FinishJudge.runnerc = 12;
                                SceneManager.LoadScene("missionsel");
                                break;
                            case 6: // 記録へ
                                menun[0] = 8;
                                menun[1] = 0;
                                SceneManager.LoadScene("coursesel");
                                break;
                            case 7: // フリーへ
                                menun[0] = 2;
                                menun[1] = 0;
                                Game_FinishJudge.gamem = 2;
                                Game_FinishJudge.runnerc = 2;
                                SceneManager.LoadScene("modesel");
                                break;
                        }
                        break;

                    case 2: // シーン:レベルセレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        if (menui[cursor] == 0) // モードセレクトに戻る
                        {
                            menun[0] = 1;
                            menun[1] = 0;
                            SceneManager.LoadScene("modesel");
                        }
                        else // ランナーセレクトへ
                        {
                            menun[0] = 3;
                            menun[1] = 0;
                            // Level ids 1 to 4 become comlevel 0 to 3.
                            Game_FinishJudge.comlevel = menui[cursor] - 1;
                            SceneManager.LoadScene("charasel");
                        }
                        break;

                    case 3: // シーン:ランナーセレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        // Back goes from the second player's pick to the first's. Otherwise it
                        // goes to mode select in time attack (gamem 3, which skipped level select)
                        // or to level select.
                        if (menui[cursor] == 0) // 戻る
                        {
                            if (menun[1] == 1)
                            {
                                menun[0] = 3;
                                menun[1] = 0;
                                SceneManager.LoadScene("charasel");
                            }
                            else
                            {
                                if (Game_FinishJudge.gamem == 3)
                                {
                                    menun[0] = 1;
                                    menun[1] = 0;
                                    SceneManager.LoadScene("modesel");
                                }
                                else
                                {
                                    menun[0] = 2;
                                    menun[1] = 0;
                                    SceneManager.LoadScene("modesel");
                                }
                            }
                        }
                        else // コースセレクトへ
                        {
                            // The confirmed runner index is id - 1. gamem 0 continues to cup
                            // select (screen 4) and any other mode to course select (screen 5). In
                            // two-player games the first pick reloads runner select as sub-screen
                            // 1 for the second player.
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    Game_FinishJudge.plruchara[0] = menui[cursor] - 1;
                                    if (Game_FinishJudge.gamem == 0) // 大会へ
                                    {
                                        menun[0] = 4;
                                        menun[1] = 0;
                                        SceneManager.LoadScene("modesel");
                                    }
                                    else // コースの選択へ
                                    {
                                        menun[0] = 5;
                                        menun[1] = 0;
                                        SceneManager.LoadScene("coursesel");
                                    }
                                    break;
                                case 2:
                                    switch (menun[1])
                                    {
                                        case 0: // ２Ｐ選択に移行
                                            menun[0] = 3;
                                            menun[1] = 1;
                                            Game_FinishJudge.plruchara[0] = menui[cursor] - 1;
                                            SceneManager.LoadScene("charasel");
                                            break;
                                        case 1:
                                            Game_FinishJudge.plruchara[1] = menui[cursor] - 1;
                                            if (Game_FinishJudge.gamem == 0) // 大会へ
                                            {
                                                menun[0] = 4;
                                                menun[1] = 0;
                                                SceneManager.LoadScene("modesel");
                                            }
                                            else // コースの選択へ
                                            {
                                                menun[0] = 5;
                                                menun[1] = 0;
                                                SceneManager.LoadScene("coursesel");
                                            }
                                            break;
                                    }
                                    break;
                            }
                        }
                        break;

                    case 4: // シーン:大会セレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        // Back returns to the runner pick of the last player who chose: sub-screen
                        // 0 for one player, 1 for two.
                        if (menui[cursor] == 0) // 戻る
                        {
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    menun[0] = 3;
                                    menun[1] = 0;
                                    SceneManager.LoadScene("charasel");
                                    break;
                                case 2:
                                    menun[0] = 3;
                                    menun[1] = 1;
                                    SceneManager.LoadScene("charasel");
                                    break;
                            }
                        }
                        else // レースへ
                        {
                            // Decodes the cup id. Id 12 gives cup 11 % 9 = 2, mirror on because 11
                            // / 9 = 1 is odd, and reverse off because 11 / 18 = 0 is even. The
                            // race starts at stage 0, and music is stopped before the race scene
                            // loads.
                            Game_FinishJudge.cup = (menui[cursor] - 1) % 9;
                            Game_FinishJudge.stage = 0;
                            Game_FinishJudge.mirrorf = (menui[cursor] - 1) / 9 % 2 == 1;
                            Game_FinishJudge.reversef = (menui[cursor] - 1) / 18 % 2 == 1;
                            soundM.bgmStop();
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    // The single-player race scene differs on Android and iPhone;
                                    // two players always use gameii.
                                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                                    {
                                        SceneManager.LoadScene("gameiii");
                                    }
                                    else
                                    {
                                        SceneManager.LoadScene("gamei");
                                    }
                                    break;
                                case 2:
                                    SceneManager.LoadScene("gameii");
                                    break;
                            }
                        }
                        break;

                    case 5: // シーン:コースセレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        if (menui[cursor] == 0) // 戻る
                        {
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    menun[0] = 3;
                                    menun[1] = 0;
                                    SceneManager.LoadScene("charasel");
                                    break;
                                case 2:
                                    menun[0] = 3;
                                    menun[1] = 1;
                                    SceneManager.LoadScene("charasel");
                                    break;
                            }
                        }
                        else // レースへ
                        {
                            // Single courses use cup 0 and the stage decoded as in Start; id 65
                            // gives stage 0, not mirrored, reversed.
                            Game_FinishJudge.cup = 0;
                            Game_FinishJudge.stage = (menui[cursor] - 1) % 32;
                            Game_FinishJudge.mirrorf = (menui[cursor] - 1) / 32 % 2 == 1;
                            Game_FinishJudge.reversef = (menui[cursor] - 1) / 64 % 2 == 1;
                            soundM.bgmStop();
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                                    {
                                        SceneManager.LoadScene("gameiii");
                                    }
                                    else
                                    {
                                        SceneManager.LoadScene("gamei");
                                    }
                                    break;
                                case 2:
                                    SceneManager.LoadScene("gameii");
                                    break;
                            }
                        }
                        break;

                    case 6: // シーン:ミッションセレクト
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        // Both sub-screen slots of screens 6 and 7 are written, so the cursor is
                        // restored whichever sub-screen the next visit uses.
                        cursorstack[menun[0], 0] = menui[cursor];
                        cursorstack[menun[0], 1] = menui[cursor];
                        if (menui[cursor] == 0) // 戻る
                        {
                            menun[0] = 1;
                            menun[1] = 0;
                            SceneManager.LoadScene("modesel");
                        }
                        else // ミッションガイドへ
                        {
                            menun[0] = 7;
                            menun[1] = 0;
                            // cup carries the chosen group to the guide, where it offsets text
                            // rows and mrclear indexes by cup * 8.
                            Game_FinishJudge.cup = menui[cursor] - 1;
                            SceneManager.LoadScene("missionsel");
                        }
                        break;

                    case 7: // シーン:ミッションガイド
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], 0] = menui[cursor];
                        cursorstack[menun[0], 1] = menui[cursor];
                        if (menui[cursor] == 0) // 戻る
                        {
                            menun[0] = 6;
                            // Sub-screen 1 makes Start skip the arrival dialogue.
                            menun[1] = 1;
                            SceneManager.LoadScene("missionsel");
                        }
                        else // レースへ
                        {
                            // cup stays as mission select set it; stage is the mission 0 to 7
                            // within the group.
                            Game_FinishJudge.stage = menui[cursor] - 1;
                            soundM.bgmStop();
                            switch (Game_FinishJudge.playerc)
                            {
                                case 1:
                                    if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                                    {
                                        SceneManager.LoadScene("gameiii");
                                    }
                                    else
                                    {
                                        SceneManager.LoadScene("gamei");
                                    }
                                    break;
                                case 2:
                                    SceneManager.LoadScene("gameii");
                                    break;
                            }
                        }
                        break;

                    case 8: // シーン:記録
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        cursorstack[menun[0], menun[1]] = menui[cursor];
                        if (menui[cursor] == 0) // 戻る
                        {
                            menun[0] = 1;
                            menun[1] = 0;
                            SceneManager.LoadScene("modesel");
                        }
                        else // 記録画面を再表示
                        {
                            menun[0] = 8;
                            menun[1] = 0;
                            SceneManager.LoadScene("coursesel");
                        }
                        break;
                }

                // 通常はここでreturn
                return;
            }
        }
        // 科学者が出ていくアニメーション
        else if (pbn == -2)
        {
            // Both dialogue phases use a press-then-release handshake. pbc 1 means waiting, a
            // fresh press (GetKeyDown) sets it to 0, and only a release while it is 0 advances. A
            // key still held from the earlier confirm cannot skip the line, because its release
            // arrives while pbc is still 1.
            if (menun[0] == 6)
            {
                // The alternate sprite at index 1 blinks, 10 frames on and 10 off, while this line
                // is shown.
                mruncSR[1].enabled = mrunc_anic < 10;
                mruncSR[3].enabled = false;
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetMouseButtonDown(0))
                {
                    if (pbc != 0)
                    {
                        pbc = 0;
                        return;
                    }
                }
                if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetMouseButtonUp(0))
                {
                    if (pbc == 0)
                    {
                        soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                        // Advances to the second line; pbn changes before DrawTalk so that the
                        // text changes with it.
                        pbn = -3;
                        pbc = 1;
                        DrawTalk(cursor);
                        return;
                    }
                }
            }
            else if (menun[0] == 7)
            {
                mruncSR[1].enabled = mrunc_anic < 10;
                mruncSR[3].enabled = false;
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetMouseButtonDown(0))
                {
                    if (pbc != 0)
                    {
                        pbc = 0;
                        return;
                    }
                }
                if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetMouseButtonUp(0))
                {
                    if (pbc == 0)
                    {
                        soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                        pbn = -3;
                        pbc = 1;
                        DrawTalk(cursor);
                        return;
                    }
                }
            }
            else
            {
                // Any other screen leaves the dialogue at once and goes idle with pbc 46.
                pbn = -1;
                pbc = 46;
            }
        }
        // 助手が入ってくるアニメーション
        else if (pbn == -3)
        {
            if (menun[0] == 6)
            {
                mruncSR[1].enabled = false;
                // In the second step the alternate sprite at index 3 blinks instead.
                mruncSR[3].enabled = mrunc_anic < 10;
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetMouseButtonDown(0))
                {
                    if (pbc != 0)
                    {
                        pbc = 0;
                        return;
                    }
                }
                if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetMouseButtonUp(0))
                {
                    if (pbc == 0)
                    {
                        soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                        // Mission select ends its dialogue in idle, with pbc 46 ready for a later
                        // countdown, and redraws the caption with the item text.
                        pbn = -1;
                        pbc = 46;
                        DrawTalk(cursor);
                        return;
                    }
                }
            }
            else if (menun[0] == 7)
            {
                mruncSR[1].enabled = false;
                mruncSR[3].enabled = mrunc_anic < 10;
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetMouseButtonDown(0))
                {
                    if (pbc != 0)
                    {
                        pbc = 0;
                        return;
                    }
                }
                if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0) || Input.GetMouseButtonUp(0))
                {
                    if (pbc == 0)
                    {
                        soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                        // The guide goes from the dialogue straight into the countdown to the
                        // race. DrawTalk is not called, so the last line stays up while the screen
                        // fades.
                        pbn = 0;
                        pbc = 46;
                        return;
                    }
                }
            }
            else
            {
                pbn = -1;
                pbc = 46;
            }
        }
    }

    // サムネイル描画メソッド
    private void DrawIcon(int cur, int curm)
    {
        // Places the five slots around cur. While |curm| < 6, slot a shows item cur + a - 2 at x =
        // (a - 2) * 1.08 - curm * 0.09; for larger offsets the slot-to-item mapping shifts by one.
        // Moving left: at curm 6, slot a shows cur + a - 1 at (a - 1) * 1.08 - 0.54; at curm 5 it
        // shows cur + a - 2 at (a - 2) * 1.08 - 0.45. Each item moves only 0.09, so five objects
        // cover the scroll.
        for (int a = 0; a < 5; a++)
        {
            // 画像を描画するオブジェクトとその座標を制御
            if (Mathf.Abs(curm) < 6)
            {
                // Adds Length * 32 so the sum is non-negative before %. The offsets here are at
                // least -3, so with 4 items, cur 0 and a = 0 the index is (0 - 2 + 128) % 4 = 2.
                iconSR[a].sprite = iconChr[(cur + a - 2 + iconChr.Length * 32) % iconChr.Length];
                // Course screens also swap the outline mesh and apply the position and scale
                // MapLoad stored for that item. The back entry's slot receives null and zero
                // vectors.
                if (menun[0] == 5 || menun[0] == 8)
                {
                    iconMSF[a].mesh = iconMdl[(cur + a - 2 + iconChr.Length * 32) % iconChr.Length];
                    iconMSF[a].transform.localPosition = iconMdlV[(cur + a - 2 + iconChr.Length * 32) % iconChr.Length, 0];
                    iconMSF[a].transform.localScale = iconMdlV[(cur + a - 2 + iconChr.Length * 32) % iconChr.Length, 1];
                }
                iconTR[a].position = new Vector3((a - 2) * 1.08f + -curm * 0.09f, 0.48f, 0f);
                if (menun[0] == 4)
                {
                    // The cup screen's second sprite follows its icon, offset 0.32 to the right
                    // and at y 0.16.
                    sideSR[a].sprite = sideChr[(cur + a - 2 + iconChr.Length * 32) % iconChr.Length];
                    sideTR[a].position = new Vector3((a - 2) * 1.08f + -curm * 0.09f + 0.32f, 0.16f, 0f);
                }
            }
            else if (curm < 0)
            {
                // Right-move case (curm at -6 or below): slot a shows cur + a - 3, so at curm -12
                // slot 2 holds the old item cur - 1 at x = 0.
                iconSR[a].sprite = iconChr[(cur + a - 3 + iconChr.Length * 32) % iconChr.Length];
                if (menun[0] == 5 || menun[0] == 8)
                {
                    iconMSF[a].mesh = iconMdl[(cur + a - 3 + iconChr.Length * 32) % iconChr.Length];
                    iconMSF[a].transform.localPosition = iconMdlV[(cur + a - 3 + iconChr.Length * 32) % iconChr.Length, 0];
                    iconMSF[a].transform.localScale = iconMdlV[(cur + a - 3 + iconChr.Length * 32) % iconChr.Length, 1];
                }
                iconTR[a].position = new Vector3((a - 3) * 1.08f + -curm * 0.09f, 0.48f, 0f);
                if (menun[0] == 4)
                {
                    sideSR[a].sprite = sideChr[(cur + a - 3 + iconChr.Length * 32) % iconChr.Length];
                    sideTR[a].position = new Vector3((a - 3) * 1.08f + -curm * 0.09f + 0.32f, 0.16f, 0f);
                }
            }
            else
            {
                // Left-move case (curm at 6 or above): slot a shows cur + a - 1, so at curm 12
                // slot 2 holds the old item cur + 1 at x = 0.
                iconSR[a].sprite = iconChr[(cur + a - 1 + iconChr.Length * 32) % iconChr.Length];
                if (menun[0] == 5 || menun[0] == 8)
                {
                    iconMSF[a].mesh = iconMdl[(cur + a - 1 + iconChr.Length * 32) % iconChr.Length];
                    iconMSF[a].transform.localPosition = iconMdlV[(cur + a - 1 + iconChr.Length * 32) % iconChr.Length, 0];
                    iconMSF[a].transform.localScale = iconMdlV[(cur + a - 1 + iconChr.Length * 32) % iconChr.Length, 1];
                }
                iconTR[a].position = new Vector3((a - 1) * 1.08f + -curm * 0.09f, 0.48f, 0f);
                if (menun[0] == 4)
                {
                    sideSR[a].sprite = sideChr[(cur + a - 1 + iconChr.Length * 32) % iconChr.Length];
                    sideTR[a].position = new Vector3((a - 1) * 1.08f + -curm * 0.09f + 0.32f, 0.16f, 0f);
                }
            }
        }
    }

    // アイテム説明描画メソッド
    private void DrawTalk(int cur)
    {
        // Sets the name and body for item cur, or a dialogue line during the mission dialogue, and
        // then places the pointer. _tx is 0 only for the first dialogue line; item text and the
        // second line use 1.
        int _tx = 0; // 三角矢印描画位置:0=左1=右

        // ミッションガイドへ移行中のアニメーションに伴う描画
        if ((menun[0] == 6 || menun[0] == 7) && pbn < -1)
        {
            // Reached only in screens 6 and 7 with pbn -2 or -3. The line depends on both the
            // screen and the step.
            if (pbn == -2)
            {
                if (menun[0] == 6)
                {
                    italkTX.text = "ユウさーん、来たよー。";
                    _tx = 0;
                }
                else if (menun[0] == 7)
                {
                    italkTX.text = "よしっ、これをやろう！";
                    _tx = 0;
                }
            }
            else if (pbn == -3)
            {
                if (menun[0] == 6)
                {
                    italkTX.text = "いらっしゃい。\nどのミッションに挑戦してくれるのかな？";
                    _tx = 1;
                }
                else if (menun[0] == 7)
                {
                    italkTX.text = "頑張って！\n期待してるよ、ソラ！";
                    _tx = 1;
                }
            }
            // The name line is blanked while dialogue is shown.
            inameTX.text = "";
        }
        else
        {
            // シーンごとに描画するテキストを特殊化
            inameTX.text = menut[cur, 0];
            italkTX.text = menut[cur, 1];
            // Cup screen: the trophy state is read at id - 1 + comlevel * 36, one block of 36 per
            // level. Values 0 to 3 add a rank line; any other value adds nothing.
            if (menun[0] == 4)
            {
                if (menui[cur] > 0)
                {
                    switch (SaveDataCtrl.ctrophy[menui[cur] - 1 + Game_FinishJudge.comlevel * 36])
                    {
                        case 0:
                            italkTX.text = "　［全戦１位］\n" + italkTX.text;
                            break;
                        case 1:
                            italkTX.text = "　［総合１位］\n" + italkTX.text;
                            break;
                        case 2:
                            italkTX.text = "　［総合２位］\n" + italkTX.text;
                            break;
                        case 3:
                            italkTX.text = "　［総合３位］\n" + italkTX.text;
                            break;
                    }
                }
            }
            else if (menun[0] == 5 && Game_FinishJudge.gamem == 3)
            {
                // Time-attack course select shows the best lap and best time for the course id.
                // Each value prints as m'ss"cc from value / 3600 % 10, value / 60 % 60 and (value
                // % 60) * 10 / 6, so 4530 becomes 1'15"50. Values of 35999 or above print no
                // record. The time is prepended after the lap, so it comes first on the same line.
                if (menui[cur] > 0)
                {
                    if (SaveDataCtrl.blap[menui[cur] - 1] < 35999)
                    {
                        italkTX.text = "ラップ：" + (SaveDataCtrl.blap[menui[cur] - 1] / 3600 % 10).ToString("D1") + "'" + (SaveDataCtrl.blap[menui[cur] - 1] / 60 % 60).ToString("D2") + "\"" + (Mathf.FloorToInt(SaveDataCtrl.blap[menui[cur] - 1] % 60 * 10f / 6f) % 100).ToString("D2") + "\n" + italkTX.text;
                    }
                    else
                    {
                        italkTX.text = "ラップ：記録なし\n" + italkTX.text;
                    }
                    if (SaveDataCtrl.btime[menui[cur] - 1] < 35999)
                    {
                        italkTX.text = "タイム：" + (SaveDataCtrl.btime[menui[cur] - 1] / 3600 % 10).ToString("D1") + "'" + (SaveDataCtrl.btime[menui[cur] - 1] / 60 % 60).ToString("D2") + "\"" + (Mathf.FloorToInt(SaveDataCtrl.btime[menui[cur] - 1] % 60 * 10f / 6f) % 100).ToString("D2") + "　" + italkTX.text;
                    }
                    else
                    {
                        italkTX.text = "タイム：記録なし　" + italkTX.text;
                    }
                }
            }
            else if (menun[0] == 6)
            {
                // Mission select marks a group cleared only when all eight entries, mrclear (id -
                // 1) * 8 to + 7, are true. The back entry fails the id > 0 check.
                if (menui[cur] > 0 && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 1] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 2] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 3] &&
                    SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 4] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 5] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 6] && SaveDataCtrl.mrclear[(menui[cur] - 1) * 8 + 7])
                {
                    italkTX.text = "　［クリア済！］\n" + italkTX.text;
                }
            }
            else if (menun[0] == 7)
            {
                // In the guide each mission has a single flag, at cup * 8 + id - 1.
                if (menui[cur] > 0 && SaveDataCtrl.mrclear[Game_FinishJudge.cup * 8 + (menui[cur] - 1)])
                {
                    italkTX.text = "　［クリア済！］\n" + italkTX.text;
                }
            }
            else if (menun[0] == 8)
            {
                if (menui[cur] > 0)
                {
                    // The records screen reads Selects/s8_c on every call and prints column 0 of
                    // the row indexed by blapc or btimec next to each record. menut was already
                    // copied in Start, so this read leaves the captions intact. Lap and time each
                    // get their own line here.
                    csvCB.CSVRead("Selects/s8_c");
                    if (SaveDataCtrl.blap[menui[cur] - 1] < 35999)
                    {
                        italkTX.text = "ベストラップ：" + (SaveDataCtrl.blap[menui[cur] - 1] / 3600 % 10).ToString("D1") + "'" + (SaveDataCtrl.blap[menui[cur] - 1] / 60 % 60).ToString("D2") + "\"" + (Mathf.FloorToInt(SaveDataCtrl.blap[menui[cur] - 1] % 60 * 10f / 6f) % 100).ToString("D2") + "：" + csvCB.csvDatas[SaveDataCtrl.blapc[menui[cur] - 1]][0] + "\n" + italkTX.text;
                    }
                    else
                    {
                        italkTX.text = "ベストラップ：記録なし\n" + italkTX.text;
                    }
                    if (SaveDataCtrl.btime[menui[cur] - 1] < 35999)
                    {
                        italkTX.text = "ベストタイム：" + (SaveDataCtrl.btime[menui[cur] - 1] / 3600 % 10).ToString("D1") + "'" + (SaveDataCtrl.btime[menui[cur] - 1] / 60 % 60).ToString("D2") + "\"" + (Mathf.FloorToInt(SaveDataCtrl.btime[menui[cur] - 1] % 60 * 10f / 6f) % 100).ToString("D2") + "：" + csvCB.csvDatas[SaveDataCtrl.btimec[menui[cur] - 1]][0] + "\n" + italkTX.text;
                    }
                    else
                    {
                        italkTX.text = "ベストタイム：記録なし\n" + italkTX.text;
                    }
                }
            }

            // All item text puts the pointer on the right.
            _tx = 1;
        }

        // 三角矢印の位置を調整
        if (menun[0] == 6 || menun[0] == 7)
        {
            // _tx 0 places the pointer at x -1.16 unflipped; 1 places it at x 1.16, flipped.
            italktriSR.flipX = _tx == 1;
            italktriTR.position = new Vector3(_tx * 2.32f - 1.16f, -0.56f, 0f);
        }
    }

    // ステータスグラフ描画メソッド
    private void DrawRunnerStatus(int cur)
    {
        // Bar width is (level + 1) * 8 and height 16. The level comes from b_rustatusl at the row
        // that b_rustatus gives for runner id - 1, column a, so a level of 2 gives width 24. The
        // back entry draws every bar at width 0.
        for (int a = 0; a < 7; a++)
        {
            if (menui[cur] > 0)
            {
                statusSR[a].size = new Vector2((Game_RunnerBorn.b_rustatusl[Game_RunnerBorn.b_rustatus[menui[cur] - 1], a] + 1) * 8f, 16f);
            }
            else
            {
                statusSR[a].size = new Vector2(0f, 16f);
            }
        }
    }

    // Plane描画メソッド
    private void MapLoad(int pt, int course, bool mirrorf, bool reversef)
    {
        // Builds a flat ribbon outline of stage course from Stages/r followed by its number and
        // stores it at position pt, with a centring offset and scale. Rows from 1 on become legs
        // 6.4 long. An edge pair 3.84 either side of the centre line is added at leg ends, and the
        // last pair is joined back to the first.
        int _tp = 0;
        int _pa = 1;
        // Room for 2048 rows (128 * 16), so the stage file must have no more rows than that.
        int[,] _il = new int[128 * 16, 3];
        float[,] _io = new float[128 * 16, 5];

        // コースの挙動を配列化
        csvCB.CSVRead("Stages/r" + course.ToString());
        // _tp is the row count. Reversed courses read the rows from last to first.
        _tp = csvCB.csvDatas.Count;
        if (reversef)
        {
            // Column 1 is negated when exactly one of mirror and reverse is set, so a course that
            // is both reversed and mirrored keeps the file's sign.
            if (mirrorf)
            {
                for (int a = 0; a < _tp; a++)
                {
                    _il[a, 0] = int.Parse(csvCB.csvDatas[_tp - 1 - a][0]);
                    _il[a, 1] = int.Parse(csvCB.csvDatas[_tp - 1 - a][1]);
                    _il[a, 2] = int.Parse(csvCB.csvDatas[_tp - 1 - a][2]);
                }
            }
            else
            {
                for (int a = 0; a < _tp; a++)
                {
                    _il[a, 0] = int.Parse(csvCB.csvDatas[_tp - 1 - a][0]);
                    _il[a, 1] = -int.Parse(csvCB.csvDatas[_tp - 1 - a][1]);
                    _il[a, 2] = int.Parse(csvCB.csvDatas[_tp - 1 - a][2]);
                }
            }
        }
        else
        {
            if (mirrorf)
            {
                for (int a = 0; a < _tp; a++)
                {
                    _il[a, 0] = int.Parse(csvCB.csvDatas[a][0]);
                    _il[a, 1] = -int.Parse(csvCB.csvDatas[a][1]);
                    _il[a, 2] = int.Parse(csvCB.csvDatas[a][2]);
                }
            }
            else
            {
                for (int a = 0; a < _tp; a++)
                {
                    _il[a, 0] = int.Parse(csvCB.csvDatas[a][0]);
                    _il[a, 1] = int.Parse(csvCB.csvDatas[a][1]);
                    _il[a, 2] = int.Parse(csvCB.csvDatas[a][2]);
                }
            }
        }
        // _tx and _ty are running angles in degrees, summed from columns 2 and 1 of each turning
        // row. _bp is the start of the current leg and _np the offset from it to the current
        // point.
        float _tx = 0f;
        float _ty = 0f;
        Vector3 _bp = new Vector3(0f, 0f, 0f);
        Vector3 _np = new Vector3(0f, 0f, 0f);

        // Meshを作成
        Mesh mesh = new Mesh();
        // Starts with an edge pair 3.84 either side of the origin, and the bounding box _flt (x
        // min, max) and _fls (z min, max) starts from that pair.
        List<Vector3> _vl = new List<Vector3> { new Vector3(_np.x - 3.84f, _np.y, _np.z), new Vector3(_np.x + 3.84f, _np.y, _np.z) };
        List<Vector3> _vl2 = new List<Vector3>();
        List<int> _il2 = new List<int>();
        float[] _flt = { _vl[_vl.Count - 2].x, _vl[_vl.Count - 1].x };
        float[] _fls = { _vl[_vl.Count - 2].z, _vl[_vl.Count - 1].z };
        float size = 1f;
        _io[0, 0] = _np.x;
        _io[0, 1] = _np.y;
        _io[0, 2] = _np.z;
        _io[0, 3] = _tx;
        _io[0, 4] = _ty;
        for (_pa = 1; _pa < _tp; _pa++)
        {
            // A row with both angle columns 0 lengthens the current leg by 6.4 along the heading.
            // From row 2 on it also removes the last edge pair, which is re-added at the new end,
            // so a straight run keeps only one pair, at its end.
            if (_il[_pa, 2] == 0 && _il[_pa, 1] == 0)
            {
                _np = new Vector3(_np.x + 6.4f * Mathf.Sin(_ty * Mathf.Deg2Rad) * Mathf.Cos(_tx * Mathf.Deg2Rad), _np.y + 6.4f * Mathf.Sin(_tx * Mathf.Deg2Rad), _np.z + 6.4f * Mathf.Cos(_ty * Mathf.Deg2Rad) * Mathf.Cos(_tx * Mathf.Deg2Rad));
                if (_pa > 1)
                {
                    _vl.RemoveRange(_vl.Count - 2, 2);
                }
            }
            else
            {
                // Any other row turns. Both angles wrap into [-180, 180), so 170 + 20 = 190
                // becomes -170. The previous leg end becomes the new start _bp, and a fresh 6.4
                // leg runs in the new direction, with _ty turning in the x-z plane and _tx tilting
                // toward y.
                _tx = _tx + _il[_pa, 2];
                if (_tx < -180)
                {
                    _tx = _tx + 360;
                }
                if (_tx >= 180)
                {
                    _tx = _tx - 360;
                }
                _ty = _ty + _il[_pa, 1];
                if (_ty < -180)
                {
                    _ty = _ty + 360;
                }
                if (_ty >= 180)
                {
                    _ty = _ty - 360;
                }
                _bp = new Vector3(_bp.x + _np.x, _bp.y + _np.y, _bp.z + _np.z);
                _np = new Vector3(6.4f * Mathf.Sin(_ty * Mathf.Deg2Rad) * Mathf.Cos(_tx * Mathf.Deg2Rad), 6.4f * Mathf.Sin(_tx * Mathf.Deg2Rad), 6.4f * Mathf.Cos(_ty * Mathf.Deg2Rad) * Mathf.Cos(_tx * Mathf.Deg2Rad));
            }
            _io[_pa, 0] = _bp.x + _np.x;
            _io[_pa, 1] = _bp.y + _np.y;
            _io[_pa, 2] = _bp.z + _np.z;
            _io[_pa, 3] = _tx;
            _io[_pa, 4] = _ty;
            // Edge points sit 3.84 either side of the leg end, across the heading in the x-z
            // plane, with y fixed at 0, so height is dropped from the outline.
            _vl.Add(new Vector3(_bp.x + (_np.x - 3.84f * Mathf.Cos(_ty * Mathf.Deg2Rad)), 0f, _bp.z + (_np.z - 3.84f * -Mathf.Sin(_ty * Mathf.Deg2Rad))));
            _vl.Add(new Vector3(_bp.x + (_np.x + 3.84f * Mathf.Cos(_ty * Mathf.Deg2Rad)), 0f, _bp.z + (_np.z + 3.84f * -Mathf.Sin(_ty * Mathf.Deg2Rad))));
            // Grows the bounding box with the two new points. Pairs removed later still count,
            // since the box was already widened by them.
            _flt[0] = Mathf.Min(Mathf.Min(_flt[0], _vl[_vl.Count - 2].x), _vl[_vl.Count - 1].x);
            _flt[1] = Mathf.Max(Mathf.Max(_flt[1], _vl[_vl.Count - 2].x), _vl[_vl.Count - 1].x);
            _fls[0] = Mathf.Min(Mathf.Min(_fls[0], _vl[_vl.Count - 2].z), _vl[_vl.Count - 1].z);
            _fls[1] = Mathf.Max(Mathf.Max(_fls[1], _vl[_vl.Count - 2].z), _vl[_vl.Count - 1].z);
        }
        _vl2.Clear();
        // Copies the points pair by pair in the same order; the index stays below the count, so
        // the % never wraps here.
        for (_tp = 0; _tp < _vl.Count / 2; _tp++)
        {
            _vl2.Add(_vl[(_tp * 2 + 0) % _vl.Count]);
            _vl2.Add(_vl[(_tp * 2 + 1) % _vl.Count]);
        }
        mesh.SetVertices(_vl2);
        _il2.Clear();
        // Two triangles per pair join it to the next pair: (2t, 2t+2, 2t+1) and (2t+1, 2t+2,
        // 2t+3). For the last pair the % wraps to indexes 0 and 1, closing the ribbon into a loop;
        // with 10 points, pair 8, 9 joins pair 0, 1.
        for (_tp = 0; _tp < _vl2.Count / 2; _tp++)
        {
            _il2.Add((_tp * 2 + 0) % _vl2.Count);
            _il2.Add((_tp * 2 + 2) % _vl2.Count);
            _il2.Add((_tp * 2 + 1) % _vl2.Count);
            _il2.Add((_tp * 2 + 1) % _vl2.Count);
            _il2.Add((_tp * 2 + 2) % _vl2.Count);
            _il2.Add((_tp * 2 + 3) % _vl2.Count);
        }
        mesh.SetTriangles(_il2, 0);
        iconMdl[pt] = mesh;
        // Scales by 1 over the larger extent so the longer side spans 1 unit; an extent of 40 in x
        // and 25 in z gives size 0.025.
        if (_flt[1] - _flt[0] > _fls[1] - _fls[0])
        {
            size = 1f / (_flt[1] - _flt[0]);
        }
        else
        {
            size = 1f / (_fls[1] - _fls[0]);
        }
        // Offsets by the scaled box centre so the outline is centred on its holder. The z centre
        // goes into the position's y, z is 99, and the scale flattens the mesh's y to 0.0001. With
        // x from 0 to 40 and size 0.025, the x offset is -0.5.
        iconMdlV[pt, 0] = new Vector3(-(_flt[0] + _flt[1]) / 2f * size, -(_fls[0] + _fls[1]) / 2f * size, 99f);
        iconMdlV[pt, 1] = new Vector3(size, 0.0001f, size);
    }


}
