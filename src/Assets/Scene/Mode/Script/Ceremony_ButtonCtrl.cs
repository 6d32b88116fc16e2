/*
 * Runs the results ceremony after a cup. Start ranks every runner from the shared race scores and
 * puts the top three on the podium. It swaps in a special podium for a super play, shows human
 * players who missed the podium running beside it, picks the music and writes the headline
 * message. Update waits for any key, then counts down 46 frames while fading out. It then records
 * the single player's trophy for the cup variant and goes to the ban scene if unlocks are pending,
 * otherwise it saves and returns to mode select.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement; //シーン管理用
using UnityEngine.UI;   //ui

public class Ceremony_ButtonCtrl : MonoBehaviour
{
    //変数宣言
    private int pbn;
    /// <summary>
    /// pbn is -1 while waiting for input and 0 once leaving; pbc counts down the frames of the exit
    /// fade.
    /// </summary>
    private int pbc;
    /// <summary>
    /// Final rank per runner index, 0 being first; static so it stays readable after this scene. A
    /// runner whose score is outside 0..480 keeps its previous value.
    /// </summary>
    public static int[] frank = new int[12];
    /// <summary>
    /// Set by the ranking loop for each runner ranked, so it ends up describing the last one
    /// ranked, the highest scorer.
    /// </summary>
    public static bool fperf;
    SaveDataCtrl saveSDC = new SaveDataCtrl();
    private SoundManager soundM;

    void Start()
    {

        //変数取得
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();       //音声管理用

        //画像リソースをファイルから取得
        Sprite[] sprites;

        //順位を再計算
        int it = Game_FinishJudge.runnerc - 1;
        // Walks score values upward and hands out ranks from the bottom: with three runners
        // scoring 70, 20 and 50, runner 1 gets rank 2, runner 2 rank 1 and runner 0 rank 0. Equal
        // scores still get distinct ranks, and the lower index is placed behind.
        for (int i = 0; i < 481; i++)
        {
            for (int j = 0; j < Game_FinishJudge.runnerc; j++)
            {
                if (Game_RunnerBorn.rurscore[j] == i)
                {

                    frank[j] = it;
                    // Super play means a score of at least 480 in cup 8, or at least 60 in any
                    // other cup.
                    fperf = (Game_FinishJudge.cup == 8 && i >= 60 * 8) || (Game_FinishJudge.cup != 8 && i >= 60);


                    //表彰台の順位なら変える
                    if (it < 3)
                    {

                        //キャラクター変更
                        GameObject.Find("Runner_" + it.ToString()).GetComponent<Ceremony_RunnerCtrl>().ResetStatus(j);

                    }

                    // it only drops when a runner is ranked, so it always holds the rank the next
                    // higher scorer will receive.
                    it--;

                }
            }
        }

        //スーパープレイ
        if (fperf)
        {

            //ファイルから画像リソースを取得
            sprites = Resources.LoadAll<Sprite>("Images/csub/");

            //台座の画像変更
            GameObject.Find("Podium").GetComponent<SpriteRenderer>().sprite = Array.Find(
                sprites, (sprite) => sprite.name.Equals("podium_1")
            );

        }

        //演出キャラクター
        if (Game_FinishJudge.playerc == 1)
        {

            // Single player: index 0 is the human; music 14 plays when on the podium, 15
            // otherwise.
            if (frank[0] < 3)
            {

                //Bgm
                if (!soundM.bgmCheck())
                {
                    // bgmPlay runs only when bgmCheck returns false.
                    soundM.bgmPlay(14, 0.25f * Title_ButtonCtrl.bgmvol);
                }

            }
            else
            {


                //ファイルから画像リソースを取得
                sprites = Resources.LoadAll<Sprite>("Images/crunner/");

                //色の番号
                switch (Game_RunnerBorn.ruchara[0])
                {
                    // Colour variant of the running sprite: characters 17 and 20 use 3, 30 uses 4,
                    // all others 2, so character 5 loads sprite crunner_5_2.
                    case 17:
                    case 20:
                        it = 3;
                        break;
                    case 30:
                        it = 4;
                        break;
                    default:
                        it = 2;
                        break;
                }

                //走ってる画像変更
                GameObject.Find("Runner_3").GetComponent<SpriteRenderer>().sprite = Array.Find(
                    sprites, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[0].ToString() + "_" + it.ToString())
                );

                //Bgm
                if (!soundM.bgmCheck())
                {
                    soundM.bgmPlay(15, 0.25f * Title_ButtonCtrl.bgmvol);
                }

            }

        }
        else
        {

            // Two players: indexes 0 and 1 are humans. Each one off the podium is shown running,
            // using Runner_3 first and Runner_4 when both are off; music 15 plays only when
            // neither reaches the podium.
            if (frank[0] < 3)
            {
                if (frank[1] >= 3)
                {

                    //ファイルから画像リソースを取得
                    sprites = Resources.LoadAll<Sprite>("Images/crunner/");

                    //色の番号
                    switch (Game_RunnerBorn.ruchara[1])
                    {
                        case 17:
                        case 20:
                            it = 3;
                            break;
                        case 30:
                            it = 4;
                            break;
                        default:
                            it = 2;
                            break;
                    }

                    //走ってる画像変更
                    GameObject.Find("Runner_3").GetComponent<SpriteRenderer>().sprite = Array.Find(
                        sprites, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[1].ToString() + "_" + it.ToString())
                    );

                }

                //Bgm
                if (!soundM.bgmCheck())
                {
                    soundM.bgmPlay(14, 0.25f * Title_ButtonCtrl.bgmvol);
                }

            }
            else
            {

                //ファイルから画像リソースを取得
                sprites = Resources.LoadAll<Sprite>("Images/crunner/");

                //色の番号
                switch (Game_RunnerBorn.ruchara[0])
                {
                    case 17:
                    case 20:
                        it = 3;
                        break;
                    case 30:
                        it = 4;
                        break;
                    default:
                        it = 2;
                        break;
                }

                //走ってる画像変更
                GameObject.Find("Runner_3").GetComponent<SpriteRenderer>().sprite = Array.Find(
                    sprites, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[0].ToString() + "_" + it.ToString())
                );

                // Player 1 already fills Runner_3, so player 2 goes to Runner_4 when also off the
                // podium.
                if (frank[1] < 3)
                {
                    //Bgm
                    if (!soundM.bgmCheck())
                    {
                        soundM.bgmPlay(14, 0.25f * Title_ButtonCtrl.bgmvol);
                    }

                }
                else
                {

                    //色の番号
                    switch (Game_RunnerBorn.ruchara[1])
                    {
                        case 17:
                        case 20:
                            it = 3;
                            break;
                        case 30:
                            it = 4;
                            break;
                        default:
                            it = 2;
                            break;
                    }

                    //走ってる画像変更
                    GameObject.Find("Runner_4").GetComponent<SpriteRenderer>().sprite = Array.Find(
                        sprites, (sprite) => sprite.name.Equals("crunner_" + Game_RunnerBorn.ruchara[1].ToString() + "_" + it.ToString())
                    );

                    //Bgm
                    if (!soundM.bgmCheck())
                    {
                        soundM.bgmPlay(15, 0.25f * Title_ButtonCtrl.bgmvol);
                    }

                }
            }
        }

        //どちらかが目立つ
        if (Game_FinishJudge.playerc == 1)
        {
            it = frank[0];
        }
        else
        {
            // The message uses the better rank of the two human players.
            it = Mathf.Min(frank[0], frank[1]);
        }

        //ひょうじ
        if (it == 0 && fperf)
        {
            // The perfect-win text needs rank 0 and the super-play flag together.
            GameObject.Find("T_Select").GetComponent<Text>().text = "全戦1位 超スゴイ！！";
        }
        else if (it < 3)
        {
            // Ranks are 0-based, so rank 1 shows as 2位.
            GameObject.Find("T_Select").GetComponent<Text>().text = (it + 1).ToString() + "位 おめでとう！";
        }
        else
        {
            GameObject.Find("T_Select").GetComponent<Text>().text = (it + 1).ToString() + "位 残念！";
        }

        pbn = -1;
        // The countdown starts after the first key press.
        pbc = 46;

        //フェード用
        FadeChange.isFadeIn = true;
    }

    void Update()
    {

        //int
        int cup;

        //はじめから
        if (pbn == -1)
        {

            //何か入力があったら
            if (Input.anyKeyDown)
            {
                //SEを再生
                soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                pbn = 0;
            }
        }
        else
        {
            // Counts down once per frame after the key press; the first decrement gives 45, so the
            // fade-out starts then and the scene changes 46 frames after input.
            pbc--;
            //フェード用
            if (pbc == 45)
            {
                FadeChange.isFadeOut = true;
            }
            //でる
            if (pbc <= 0)
            {

                //セーブをする
                if (Game_FinishJudge.playerc == 1)
                {
                    // Trophies are recorded only for a single player finishing in the top three.
                    if (frank[0] < 3)
                    {
                        cup = Game_FinishJudge.cup;
                        if (Game_FinishJudge.mirrorf)
                        {
                            cup += 9;
                        }
                        if (Game_FinishJudge.reversef)
                        {
                            cup += 18;
                        }
                        // Trophy slot is cup, plus 9 for mirror, plus 18 for reverse, plus 36 per
                        // computer level; cup 2 mirrored at level 1 gives 2 + 9 + 36 = 47.
                        cup += Game_FinishJudge.comlevel * 36;
                        SaveDataCtrl.ctrophyold = SaveDataCtrl.ctrophy[cup];
                        // Trophy values are 0 for a perfect win, 1 to 3 for a placing and negative
                        // for none yet. A placing never replaces a smaller value, so an existing 2
                        // stays 2 after a third place.
                        if (frank[0] == 0 && fperf)
                        {
                            SaveDataCtrl.ctrophy[cup] = 0;
                        }
                        else if (SaveDataCtrl.ctrophy[cup] < 0)
                        {
                            SaveDataCtrl.ctrophy[cup] = frank[0] + 1;
                        }
                        else
                        {
                            SaveDataCtrl.ctrophy[cup] = Mathf.Min(SaveDataCtrl.ctrophy[cup], frank[0] + 1);
                        }
                    }

                    //バン可否をリストに追加
                    saveSDC.AddBanList();
                }

                //音声管理用を次のシーンでも使えるように
                DontDestroyOnLoad(GameObject.Find("SoundManager"));

                //モード選択に戻る
                soundM.bgmStop();
                // The ban scene also reads menun[0], and 4 sends it to mode select.
                ModeSel_ButtonCtrl.menun[0] = 4;
                ModeSel_ButtonCtrl.menun[1] = 0;

                //バン可能な実績があるか
                if (SaveDataCtrl.nowbanl.Count > 0)
                {
                    // The ban scene writes the cup trophy and play count itself before moving on.
                    SceneManager.LoadScene("ban");  //シーン切り替え：バン
                }
                else
                {

                    //大会トロフィー，プレイ回数
                    saveSDC.SaveCupTrophy();
                    // Without pending unlocks, the trophy and play count are written and flushed
                    // here before leaving.
                    saveSDC.SavePlayCount();

                    //final
                    PlayerPrefs.Save();

                    SceneManager.LoadScene("modesel");  //シーン切り替え：モード（引数なし）
                }
            }
        }
    }
}
