/*
 * Shows the unlocks queued in SaveDataCtrl.nowbanl, one message per key press, while the
 * background scrolls. Each queued pair is a kind and an index. The handler sets the matching
 * unlock flag, removes the pair and writes an announcement, passing silently over cup indexes that
 * have no announcement. When the queue is used up, a key press starts a 46-frame exit that saves
 * all progress and picks the next scene from ModeSel_ButtonCtrl.menun[0].
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement; //シーン管理用
using UnityEngine.UI;   //ui

public class Ban_ButtonCtrl : MonoBehaviour
{

    //変数宣言
    private int pbn;
    /// <summary>
    /// pbn is -1 while showing messages and 0 once leaving; pbc counts down the exit frames.
    /// </summary>
    private int pbc;
    /// <summary>
    /// Reused for each name lookup; every CSVRead replaces its rows.
    /// </summary>
    CSVReader csvCB = new CSVReader();
    SaveDataCtrl saveSDC = new SaveDataCtrl();
    /// <summary>
    /// Background offset, moved a little every frame and wrapped.
    /// </summary>
    private float scrx, scry;
    Text italkTX;   //メニューアイコン会話
    private SoundManager soundM;

    void Start()
    {

        //変数取得
        italkTX = GameObject.Find("T_IconTalk").GetComponent<Text>();
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();       //音声管理用

        //音声再生
        if (!soundM.bgmCheck())
        {
            soundM.bgmPlay(0, 0.25f * Title_ButtonCtrl.bgmvol);
        }


        //バンリストを順にチェック
        int[] sarr = new int[2];
        // Start reads entry 0 without a check, so nowbanl must hold at least one entry; the
        // ceremony only loads this scene when it does.
        bool checkContinue = false;
        do
        {
            // Each queue entry holds the kind in slot 0 and the index in slot 1.
            sarr = new int[] { SaveDataCtrl.nowbanl[0][0], SaveDataCtrl.nowbanl[0][1] };
            switch (sarr[0])
            {
                case 0://キャラ解禁
                    SaveDataCtrl.runban[sarr[1]] = true;
                    csvCB.CSVRead("Selects/s3");
                    // Names come from the row after the index, so runner 0 reads row 1, column 0
                    // of Selects/s3.
                    italkTX.text = "新しいランナー「" + csvCB.csvDatas[(sarr[1] + 1)][0] + "」が登場！";
                    checkContinue = false;
                    break;
                case 1://大会解禁
                    SaveDataCtrl.cupban[sarr[1]] = true;
                    // Cup indexes below 9 are cups named in Selects/s4. Indexes 9 and 18 announce
                    // the mirror and reverse modes, matching the +9 and +18 trophy slot offsets.
                    // Any other cup index unlocks without a message, and the loop moves on.
                    if (sarr[1] < 9)
                    {
                        csvCB.CSVRead("Selects/s4");
                        italkTX.text = "新しい大会「" + csvCB.csvDatas[(sarr[1] + 1)][0] + "」が登場！";
                        checkContinue = false;
                    }
                    else if (sarr[1] == 9)
                    {
                        italkTX.text = "左右反転モードが登場！";
                        checkContinue = false;
                    }
                    else if (sarr[1] == 18)
                    {
                        italkTX.text = "逆走モードが登場！";
                        checkContinue = false;
                    }
                    else
                    {
                        // Example: a queue of [1,12] then [0,5] unlocks cup 12 silently and
                        // announces runner 5 in the same pass.
                        checkContinue = true;
                    }
                    break;
                case 2://ミッション解禁
                    SaveDataCtrl.mrban[sarr[1]] = true;
                    italkTX.text = "次のミッションレベルが登場！";
                    checkContinue = false;
                    break;
                case 3://ガチヤバ解禁
                    SaveDataCtrl.superban = true;
                    italkTX.text = "レベル「ガチヤバ」が登場！";
                    checkContinue = false;
                    break;
            }
            // The entry is removed whether or not a message was shown, so each unlock is applied
            // once.
            SaveDataCtrl.nowbanl.RemoveAt(0);
        } while (checkContinue && SaveDataCtrl.nowbanl.Count > 0);


        scrx = 0.0f;
        scry = 0.0f;

        pbn = -1;
        pbc = 60 - 14;

        //フェード用
        FadeChange.isFadeIn = true;
    }

    void Update()
    {
        //背景 平行移動
        scrx += 1.5f / 600.0f;
        // Moves right 0.0025 per frame and jumps back by 0.7 after passing 0.35, staying near
        // -0.35..0.35. The vertical offset does the same downward, with 0.00125 per frame and a
        // jump of 0.92.
        if (scrx > 0.35f)
        {
            scrx -= 0.35f + 0.35f;
        }
        scry -= 0.75f / 600.0f;
        if (scry <= -0.46f)
        {
            scry += 0.46f + 0.46f;
        }
        this.transform.position = new Vector3(scrx, scry, 0.0f);

        //はじめから
        if (pbn == -1)
        {
            //何か入力があったら
            if (Input.anyKeyDown)
            {

                //バンリストなし
                if (SaveDataCtrl.nowbanl.Count == 0)
                {
                    //SEを再生
                    soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                    pbn = 0;
                    return;
                }

                //バンリストを順にチェック
                int[] sarr = new int[2];
                bool checkContinue = false;
                do
                {
                    // Same handling as in Start, applied to the next entries on this key press.
                    sarr = new int[] { SaveDataCtrl.nowbanl[0][0], SaveDataCtrl.nowbanl[0][1] };
                    switch (sarr[0])
                    {
                        case 0://キャラ解禁
                            SaveDataCtrl.runban[sarr[1]] = true;
                            csvCB.CSVRead("Selects/s3");
                            italkTX.text = "新しいランナー「" + csvCB.csvDatas[(sarr[1] + 1)][0] + "」が登場！";
                            checkContinue = false;
                            break;
                        case 1://大会解禁
                            SaveDataCtrl.cupban[sarr[1]] = true;
                            if (sarr[1] < 9)
                            {
                                csvCB.CSVRead("Selects/s4");
                                italkTX.text = "新しい大会「" + csvCB.csvDatas[(sarr[1] + 1)][0] + "」が登場！";
                                checkContinue = false;
                            }
                            else if (sarr[1] == 9)
                            {
                                italkTX.text = "左右反転モードが登場！";
                                checkContinue = false;
                            }
                            else if (sarr[1] == 18)
                            {
                                italkTX.text = "逆走モードが登場！";
                                checkContinue = false;
                            }
                            else
                            {
                                checkContinue = true;
                            }
                            break;
                        case 2://ミッション解禁
                            SaveDataCtrl.mrban[sarr[1]] = true;
                            italkTX.text = "次のミッションレベルが登場！";
                            checkContinue = false;
                            break;
                        case 3://ガチヤバ解禁
                            SaveDataCtrl.superban = true;
                            italkTX.text = "レベル「ガチヤバ」が登場！";
                            checkContinue = false;
                            break;
                    }
                    SaveDataCtrl.nowbanl.RemoveAt(0);
                } while (checkContinue && SaveDataCtrl.nowbanl.Count > 0);

                //end
                if (checkContinue && SaveDataCtrl.nowbanl.Count == 0)
                {
                    //SEを再生
                    soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                    pbn = 0;
                    return;
                }

                //SEを再生
                soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
            }
        }
        else
        {
            // The first decrement gives 45, which starts the fade-out; the scene changes after 46
            // frames.
            pbc--;
            //フェード用
            if (pbc == 60 - 1 - 14)
            {
                FadeChange.isFadeOut = true;
            }

            //でる
            if (pbc <= 0)
            {

                //セーブをする
                saveSDC.SaveBanState();
                // Together with SaveBanState, this writes the unlock flags, the trophy and the
                // play count left in memory by the ceremony, and PlayerPrefs.Save flushes them.
                saveSDC.SaveCupTrophy();
                saveSDC.SaveBestTime();
                saveSDC.SaveMissionClear();
                saveSDC.SavePlayCount();
                PlayerPrefs.Save();

                //音声管理用を次のシーンでも使えるように
                DontDestroyOnLoad(GameObject.Find("SoundManager"));

                //メニューによって飛び先を決める
                switch (ModeSel_ButtonCtrl.menun[0])
                {
                    // Destination by menun[0]: 0, 1, 2 and 4 go to mode select, 3 to character
                    // select, 5 and 8 to course select, 6 and 7 to mission select.
                    case 0:
                    case 1:
                    case 2:
                    case 4:
                        SceneManager.LoadScene("modesel");   //シーン切り替え：モード
                        break;
                    case 3:
                        SceneManager.LoadScene("charasel");  //シーン切り替え：キャラ
                        break;
                    case 5:
                    case 8:
                        SceneManager.LoadScene("coursesel");  //シーン切り替え：ステージ
                        break;
                    case 6:
                        SceneManager.LoadScene("missionsel");//シーン切り替え：ミッション
                        break;
                    case 7:
                        SceneManager.LoadScene("missionsel");//シーン切り替え：ミッション
                        break;
                }
            }
        }

    }

}
