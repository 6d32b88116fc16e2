/*
 * Runs the option menus: Start reads the static menun state to lay out whichever screen menun[0]
 * names, and Update turns clicks, select-circle input and raw key or pad presses into settings
 * changes. menun[0] picks the screen, menun[1] the device or volume channel, and menun[2] the slot
 * being assigned. Because menun is static, it outlives each SceneManager.LoadScene and tells the
 * next instance what to build. Settings go into Title_ButtonCtrl's static keyconf, padconf, bgmvol
 * and sevol and are stored through PlayerPrefs. Leaving a screen sets pbn, which starts a 46-frame
 * countdown that fades out, keeps the SoundManager alive and loads the next scene with menun
 * updated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// menun, declared below, keeps the menu state across scene loads. Index 0 is the screen number
/// from the table above. Index 1 is the sub-choice the screen was opened for: keyboard 1P/2P as
/// 0/1, gamepad 1P/2P as 2/3, or music 0 and effects 1 for volume. Index 2 is the slot being
/// assigned on screen 3. Being static, it starts as all zeros, which opens the main options screen.
/// </summary>
public class Option_ButtonCtrl : MonoBehaviour
{
    // 0	オプション
    //  0  戻る
    //  1  キー割り当て
    //  2  音量調整
    //  3  サウンドテスト
    //  4  スタッフ
    //  5  データ消去

    // 1	キー割り当て
    //  0  戻る
    //  1  １Ｐキーボード
    //  2  ２Ｐキーボード
    //  3  １Ｐゲームパッド
    //  4  ２Ｐゲームパッド
    //  5  リセット

    // 2	割り当て確認
    //  0  戻る
    //  1  変更
    
    // 3	割り当て入力中

    // 4	音量調整
    //  0  戻る
    //  1  音楽
    //  2  効果音
    //  3  リセット

    // 5	音量変更
    //  0  戻る
    //  1  無
    //  2  小
    //  3  中
    //  4  大

    // 6	サウンドテスト
    //  0  戻る
    //  1  音楽を -1
    //  2  音楽を +1
    //  3  鳴らす
    //  4  効果音を -1
    //  5  効果音を +1
    //  6  鳴らす

    // 7	スタッフ
    //  0  戻る

    // 8	データ消去
    //  0  戻る
    //  1  記録だけを消す
    //  2  全て消す

    public static int[] menun = new int[3] { 0, 0, 0 };

    /// <summary>
    /// Index of the button last chosen (0–6, from its Button_N tag), or -1 for none. After a choice
    /// that leaves the screen it is kept, because the scene-change code in Update reads
    /// menui[cursor] to pick the destination.
    /// </summary>
    int cursor;

    /// <summary>
    /// Maps each button position to an item number of the current screen, so button i runs item
    /// menui[i]. Start replaces it per screen; screens 3 and 7 keep this all-zero default, and
    /// their code in Update never indexes it.
    /// </summary>
    int[] menui = new int[129];
    /// <summary>
    /// Labels indexed by item number, so button i shows menut[menui[i]]. For example, on desktop
    /// the main screen's button 0 shows item 1 and button 5 shows item 0, the back entry.
    /// </summary>
    string[] menut = new string[0];

    /// <summary>
    /// Sound-test music number, 0–19; 0 means silence and n plays track n-1.
    /// </summary>
    int bgmtrack;
    /// <summary>
    /// Sound-test effect number, 0–50, passed straight to sePlay.
    /// </summary>
    int setrack;

    /// <summary>
    /// Turns stored key and pad indices into display text (KNumToStr, PNumToStr) and into the input
    /// that Input.GetKeyDown checks (KNumToKey, PNumToKey).
    /// </summary>
    KeyCodeSetter configKCS = new KeyCodeSetter();

    /// <summary>
    /// Leave flag: -1 while the screen accepts input. Any other value stops input handling and runs
    /// the countdown in pbc.
    /// </summary>
    int pbn;
    /// <summary>
    /// Frames left before the next scene loads once pbn is set; the fade-out starts on the first of
    /// them, when it drops from 46 to 45.
    /// </summary>
    int pbc;

    /// <summary>
    /// Pending erase on screen 8: -1 none, 0 records only (Button_0 held), 1 everything (Button_1
    /// held).
    /// </summary>
    int deln;
    /// <summary>
    /// Frames the armed erase button has been held; the erase runs when this reaches 300.
    /// </summary>
    int delt;

    /// <summary>
    /// Performs the two erase operations and reloads the save data after them with LoadAll.
    /// </summary>
    SaveDataCtrl saveSDC = new SaveDataCtrl();

    /// <summary>
    /// Position of this object, shifted a little every frame so it scrolls; see the wrap rules in
    /// Update.
    /// </summary>
    float scrx;
    float scry;

    /// <summary>
    /// World point of the latest press and the 2D collider found there; that collider's Button_N
    /// tag tells which button was hit.
    /// </summary>
    Vector2 tp;
    Collider2D col;

    /// <summary>
    /// Plays music and effects. It is marked DontDestroyOnLoad before every scene change so the
    /// music carries on into the next scene.
    /// </summary>
    SoundManager soundM;

    /// <summary>
    /// Builds the current screen from menun: it decides the music, writes the button labels and
    /// headings for menun[0], then resets the per-screen fields and starts the fade-in. The label
    /// writes run before the field resets below, so anything they read from those fields sees a new
    /// instance's zero defaults.
    /// </summary>
    void Start()
    {
        string temp = "";

        // GetComponent on the result of GameObject.Find needs an object with this exact name, so
        // the scene must contain a SoundManager.
        soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        // The sound test starts silent so its own picks can be heard. Every other screen starts
        // track 0 only when nothing is playing, so music kept alive from the previous scene
        // continues. Volume is 0.25 per step of bgmvol; for example, step 2 gives 0.5.
        if (menun[0] == 6) soundM.bgmStop();
        else if (!soundM.bgmCheck()) soundM.bgmPlay(0, 0.25f * Title_ButtonCtrl.bgmvol);

        // Each case sets menui and, where labels are written here, menut, then fills T_Button_0
        // upward and the T_Select heading. The scene needs a T_Button_i for every i below
        // menui.Length.
        switch (menun[0])
        {
            case 0:
                // Mobile builds drop the key-assignment item, so only five buttons are labelled
                // and the back item moves from button 5 to button 4. Update's cursor <
                // menui.Length check then ignores a press on Button_5.
                if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
                {
                    menui = new int[5] { 2, 3, 4, 5, 0 };
                }
                else
                {
                    menui = new int[6] { 1, 2, 3, 4, 5, 0 };
                }
                // Labels follow item numbers (0 back, 1 key assignment, 2 volume, 3 sound test, 4
                // staff, 5 erase data), not button order.
                menut = new string[6] { "戻る", "キー割り当て", "音量調整", "サウンドテスト", "スタッフ", "データ消去" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "オプション";
                break;
            case 1:
                // Device list: buttons 0–3 open keyboard 1P, keyboard 2P, gamepad 1P and gamepad
                // 2P (items 1–4). Button 4 is the reset (item 5) and button 5 goes back.
                menui = new int[6] { 1, 2, 3, 4, 5, 0 };
                menut = new string[6] { "戻る", "１Ｐキーボード", "２Ｐキーボード", "１Ｐゲームパッド", "２Ｐゲームパッド", "リセット" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "キー割り当て";
                break;
            case 2:
                // Confirmation screen: button 0 goes back and button 1 starts assigning.
                menui = new int[2] { 0, 1 };
                menut = new string[2] { "戻る", "変更" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                // menun[1] picks which device's current bindings T_Staff lists; 0–1 are keyboards
                // and 2–3 pads.
                switch(menun[1])
                {
                    case 0:
                        // Ten keyboard slots, in the same order that keyconf's second index uses
                        // and the assignment screen asks for them (menun[2] 0–9).
                        GameObject.Find("T_Staff").GetComponent<Text>().text = 
                            "上　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 0]) + "\n" +
                            "下　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 1]) + "\n" +
                            "左　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 2]) + "\n" +
                            "右　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 3]) + "\n" +
                            "速　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 4]) + "\n" +
                            "跳　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 5]) + "\n" +
                            "攻　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 6]) + "\n" +
                            "使　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 7]) + "\n" +
                            "発　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 8]) + "\n" +
                            "停止：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[0, 9]);
                        GameObject.Find("T_Select").GetComponent<Text>().text = "１Ｐキーボード割り当て";
                        break;
                    case 1:
                        GameObject.Find("T_Staff").GetComponent<Text>().text =
                            "上　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 0]) + "\n" +
                            "下　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 1]) + "\n" +
                            "左　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 2]) + "\n" +
                            "右　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 3]) + "\n" +
                            "速　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 4]) + "\n" +
                            "跳　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 5]) + "\n" +
                            "攻　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 6]) + "\n" +
                            "使　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 7]) + "\n" +
                            "発　：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 8]) + "\n" +
                            "停止：" + configKCS.KNumToStr(Title_ButtonCtrl.keyconf[1, 9]);
                        GameObject.Find("T_Select").GetComponent<Text>().text = "２Ｐキーボード割り当て";
                        break;
                    case 2:
                        // Gamepad bindings have six slots and no direction entries. The small
                        // trailing text describes the right-click toggle handled in Update.
                        GameObject.Find("T_Staff").GetComponent<Text>().text = 
                            "速　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 0]) + "\n" +
                            "跳　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 1]) + "\n" +
                            "攻　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 2]) + "\n" +
                            "使　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 3]) + "\n" +
                            "発　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 4]) + "\n" +
                            "停止：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 5]) +
                            "\n\n<size=8>右クリック、Shift、1ボタンでAB反転</size>";
                        GameObject.Find("T_Select").GetComponent<Text>().text = "１Ｐゲームパッド割り当て";
                        break;
                    case 3:
                        GameObject.Find("T_Staff").GetComponent<Text>().text =
                            "速　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 0]) + "\n" +
                            "跳　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 1]) + "\n" +
                            "攻　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 2]) + "\n" +
                            "使　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 3]) + "\n" +
                            "発　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 4]) + "\n" +
                            "停止：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 5]) +
                            "\n\n<size=8>右クリック、Shift、1ボタンでAB反転</size>";
                        GameObject.Find("T_Select").GetComponent<Text>().text = "２Ｐゲームパッド割り当て";
                        break;
                }
                break;
            // Assignment-in-progress screen: no buttons are labelled, and it only prompts for slot
            // menun[2] of the device in menun[1]. Update advances the prompt after each accepted
            // input.
            case 3:
                switch(menun[1]) 
                {
                    case 0:
                    case 1:
                        // menun[2] is the slot now waiting for input; Update keeps it within 0–9
                        // for keyboards.
                        switch(menun[2])
                        {
                            case 0: temp = "「上キー」"; break;
                            case 1: temp = "「下キー」"; break;
                            case 2: temp = "「左キー」"; break;
                            case 3: temp = "「右キー」"; break;
                            case 4: temp = "「加速キー」"; break;
                            case 5: temp = "「ジャンプキー」"; break;
                            case 6: temp = "「攻撃キー」"; break;
                            case 7: temp = "「アイテム使用キー」"; break;
                            case 8: temp = "「ブースト発動キー」"; break;
                            case 9: if(menun[1] == 0) temp = "「ポーズキー」"; else temp = "「ポーズキー」"; break;
                        }
                        // The prompt for the slot appears above this fixed suffix.
                        temp += "\nを割り当てよう";
                        GameObject.Find("T_Staff").GetComponent<Text>().text = temp;
                        break;
                    case 2:
                    case 3:
                        // Gamepad slots 0–5 carry the same names as keyboard slots 4–9, since the
                        // pad has no direction slots; Update keeps menun[2] within 0–5 here.
                        switch (menun[2])
                        {
                            case 0: temp = "「加速ボタン」"; break;
                            case 1: temp = "「ジャンプボタン」"; break;
                            case 2: temp = "「攻撃ボタン」"; break;
                            case 3: temp = "「アイテム使用ボタン」"; break;
                            case 4: temp = "「ブースト発動ボタン」"; break;
                            case 5: if(menun[1] == 0) temp = "「ポーズボタン」"; else temp = "「ポーズボタン」"; break;
                        }
                        temp += "\nを割り当てよう";
                        GameObject.Find("T_Staff").GetComponent<Text>().text = temp;
                        break;
                }
                break;
            case 4:
                // Volume screen: buttons 0 and 1 open music and effect volume (items 1, 2), button
                // 2 resets both (item 3), and button 3 goes back.
                menui = new int[4] { 1, 2, 3, 0 };
                menut = new string[4] { "戻る", "音楽", "効果音", "リセット" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "音量調整";
                break;
            case 5:
                // The four level buttons map to items 1–4, which Update stores as volume step
                // item-1 (0–3); button 4 goes back. The heading below names the channel that
                // menun[1] selected.
                menui = new int[5] { 1, 2, 3, 4, 0 };
                menut = new string[5] { "戻る", "無", "小", "中", "大" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                switch(menun[1])
                {
                    case 0:
                        GameObject.Find("T_Select").GetComponent<Text>().text = "音楽　音量調整";
                        break;
                    case 1:
                        GameObject.Find("T_Select").GetComponent<Text>().text = "効果音　音量調整";
                        break;
                }
                break;
            case 6:
                // Sound-test buttons are labelled in the scene, so only menui is set. Buttons 0–5
                // are items 1–6 (music -1, +1, play, effect -1, +1, play) and button 6 is back.
                menui = new int[7] { 1, 2, 3, 4, 5, 6, 0 };
                // bgmtrack and setrack are reset only further down and are still zero here, so
                // both counters first read 00; D2 pads the number to two digits.
                GameObject.Find("T_Number_0").GetComponent<Text>().text = "音楽　：" + bgmtrack.ToString("D2");
                GameObject.Find("T_Number_1").GetComponent<Text>().text = "効果音：" + setrack.ToString("D2");
                GameObject.Find("T_Select").GetComponent<Text>().text = "サウンドテスト";
                break;
            // The staff screen keeps the default menui; any button tag pressed here leaves the
            // screen.
            case 7:
                GameObject.Find("T_Select").GetComponent<Text>().text = "スタッフ";
                break;
            case 8:
                // Erase screen: button 0 erases records only, button 1 erases everything, and
                // button 2 goes back. The first two need a hold, which Update handles.
                menui = new int[3] {1, 2, 0 };
                menut = new string[3] { "戻る", "記録だけを消す", "全て消す" };
                for (int i = 0; i < menui.Length; i++)
                {
                    GameObject.Find("T_Button_" + i.ToString()).GetComponent<Text>().text = menut[menui[i]];
                }
                GameObject.Find("T_Select").GetComponent<Text>().text = "データ消去";
                break;
        }

        // No button chosen yet. The assignment screen never sets cursor, which is why its scene
        // change in Update does not read menui[cursor].
        cursor = -1;

        scrx = 0.0f;
        scry = 0.0f;

        bgmtrack = 0;
        setrack = 0;

        // Input is accepted, and the 46-frame leave countdown is primed.
        pbn = -1;
        pbc = 46;

        // No erase armed.
        deln = -1;
        delt = 0;

        // Signals the fade object to fade in; the leave countdown in Update sets the matching
        // isFadeOut.
        FadeChange.isFadeIn = true;
    }

    /// <summary>
    /// Runs once per frame: it scrolls this object, then either handles input (pbn == -1) or
    /// advances the leave countdown. Input comes in three forms: any key or pad press while
    /// assigning on screen 3, a left click or select-circle 0 press on a Button_N collider, and a
    /// right click or select-circle 1 press for two shortcuts. On screen 8 it also tracks the hold
    /// that runs an erase.
    /// </summary>
    void Update()
    {
        int cnt;
        int key = -1;
        string temp = "";

        // Drifts left 0.00125 per frame and wraps by 0.7 once it reaches -0.35, so x stays in
        // (-0.35, 0.35] and one cycle lasts 560 frames. The step is per frame, so the speed
        // follows the frame rate.
        scrx -= 0.00125f;
        if (scrx <= -0.35f) scrx += 0.7f;

        // Drifts up 0.000625 per frame and wraps by 0.92 once past 0.46, keeping y in (-0.46,
        // 0.46] with a 1472-frame cycle.
        scry += 0.000625f;
        if (scry > 0.46f) scry -= 0.92f;

        this.transform.position = new Vector3(scrx, scry, 0.0f);

        if (pbn == (-1))
        {
            if (menun[0] == 3)//キー割り当て入力中
            {
                // anyKeyDown also fires for mouse buttons. A press that matches no entry in the
                // scans below gets the reject sound and changes nothing.
                if (Input.anyKeyDown)
                {
                    switch(menun[1])
                    {
                        case 0:
                        case 1:
                            key = -1;
                            // Scans the keyboard table in index order and keeps the first key
                            // pressed this frame. The stored binding is that index, not the
                            // KeyCode itself.
                            for (cnt = 0; cnt < KeyCodeSetter.b_keyc.Length; cnt++)
                            {
                                if (Input.GetKeyDown(configKCS.KNumToKey(cnt)))
                                {
                                    key = cnt;
                                    break;
                                }
                            }
                            // Reject sound (effect 4), then return, leaving the slot and prompt
                            // unchanged so the player can try again.
                            if (key == -1)
                            {
                                soundM.sePlay(4, 0.375f * Title_ButtonCtrl.sevol);
                                return;
                            }

                            // Each slot has its own confirmation effect.
                            switch (menun[2])
                            {
                                case 0: soundM.sePlay(2, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 1: soundM.sePlay(9, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 2: soundM.sePlay(20, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 3: soundM.sePlay(21, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 4: soundM.sePlay(7, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 5: soundM.sePlay(8, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 6: soundM.sePlay(22, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 7: soundM.sePlay(16, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 8: soundM.sePlay(17, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 9: soundM.sePlay(6, 0.375f * Title_ButtonCtrl.sevol); break;
                            }
                            // Writes the binding straight into the shared table, so it takes
                            // effect before the whole device is finished.
                            Title_ButtonCtrl.keyconf[menun[1], menun[2]] = key;
                            // Slot 9 is the last of the ten keyboard slots. Only then are all ten
                            // written to PlayerPrefs under KeyConfig_<device>_<slot> (device 0 or
                            // 1) and saved, and pbn starts the return to the device list. Earlier
                            // slots change only the in-memory table.
                            if (menun[2] == (10 - 1))
                            {
                                for (cnt = 0; cnt < 10; cnt++)
                                {
                                    PlayerPrefs.SetInt("KeyConfig_" + menun[1].ToString() + "_" + cnt.ToString(), Title_ButtonCtrl.keyconf[menun[1], cnt]);
                                }
                                PlayerPrefs.Save();
                                pbn = 0;
                            }
                            else
                            {
                                // Moves to the next slot and shows its prompt; menun[2] stays
                                // within 1–9 here because slot 9 takes the branch above.
                                menun[2] += 1;
                                switch (menun[2])
                                {
                                    case 0: temp = "「上キー」"; break;
                                    case 1: temp = "「下キー」"; break;
                                    case 2: temp = "「左キー」"; break;
                                    case 3: temp = "「右キー」"; break;
                                    case 4: temp = "「加速キー」"; break;
                                    case 5: temp = "「ジャンプキー」"; break;
                                    case 6: temp = "「攻撃キー」"; break;
                                    case 7: temp = "「アイテム使用キー」"; break;
                                    case 8: temp = "「ブースト発動キー」"; break;
                                    case 9: if(menun[1] == 0) temp = "「ポーズキー」"; else temp = "「ポーズキー」"; break;
                                }
                                temp += "\nを割り当てよう";
                                GameObject.Find("T_Staff").GetComponent<Text>().text = temp;
                            }
                            break;
                        case 2:
                        case 3:
                            key = -1;
                            // Scans the whole pad table without stopping, so when several buttons
                            // go down in one frame the highest matching index wins.
                            for (cnt = 0; cnt < KeyCodeSetter.b_padc.Length; cnt++)
                            {
                                if (Input.GetKeyDown(configKCS.PNumToKey(cnt)))
                                {
                                    key = cnt;
                                }
                            }
                            // Rejects a button already given to an earlier slot: slot n compares
                            // against slots 0 to n-1 of the same pad, all written during this
                            // pass, and slot 0 has nothing to compare. For example, on slot 2 a
                            // press equal to padconf[p,0] or padconf[p,1] turns key back into -1.
                            for (cnt = 0; cnt < menun[2]; cnt++)
                            {
                                if (key == Title_ButtonCtrl.padconf[menun[1] - 2, cnt])
                                {
                                    key = -1;
                                    break;
                                }
                            }
                            // Reject when no pad button matched or the match repeated an earlier
                            // slot.
                            if (key == -1)
                            {
                                soundM.sePlay(4, 0.375f * Title_ButtonCtrl.sevol);
                                return;
                            }

                            switch (menun[2])
                            {
                                case 0: soundM.sePlay(7, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 1: soundM.sePlay(8, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 2: soundM.sePlay(22, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 3: soundM.sePlay(16, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 4: soundM.sePlay(17, 0.375f * Title_ButtonCtrl.sevol); break;
                                case 5: soundM.sePlay(6, 0.375f * Title_ButtonCtrl.sevol); break;
                            }
                            // menun[1] is 2 or 3 for pads, so menun[1] - 2 selects padconf row 0
                            // or 1.
                            Title_ButtonCtrl.padconf[menun[1] - 2, menun[2]] = key;
                            // Slot 5 is the last of six, and the pad bindings are then saved under
                            // KeyConfig_2_ or KeyConfig_3_. These keys never clash with the
                            // keyboards' KeyConfig_0_ and KeyConfig_1_.
                            if (menun[2] == (6 - 1))
                            {
                                for (cnt = 0; cnt < 6; cnt++)
                                {
                                    PlayerPrefs.SetInt("KeyConfig_" + menun[1].ToString() + "_" + cnt.ToString(), Title_ButtonCtrl.padconf[menun[1] - 2, cnt]);
                                }
                                PlayerPrefs.Save();
                                pbn = 0;
                            }
                            else
                            {
                                // Next pad slot, 1–5, with its prompt.
                                menun[2] += 1;
                                switch (menun[2])
                                {
                                    case 0: temp = "「加速ボタン」"; break;
                                    case 1: temp = "「ジャンプボタン」"; break;
                                    case 2: temp = "「攻撃ボタン」"; break;
                                    case 3: temp = "「アイテム使用ボタン」"; break;
                                    case 4: temp = "「ブースト発動ボタン」"; break;
                                    case 5: if(menun[1] == 0) temp = "「ポーズボタン」"; else temp = "「ポーズボタン」"; break;
                                }
                                temp += "\nを割り当てよう";
                                GameObject.Find("T_Staff").GetComponent<Text>().text = temp;
                            }
                            break;
                    }
                }
            }
            else//キー割り当て入力中以外
            {
                // Left click and select-circle 0 share one path; only the source of the point
                // differs.
                if (Input.GetMouseButtonDown(0) || SelectCircleCtrl.GetSelectCircleDown(0))//クリックされたとき
                {
                    // Mouse positions are in screen pixels and are converted to world space; the
                    // select-circle position is used as it comes.
                    if (Input.GetMouseButtonDown(0)) tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    else tp = SelectCircleCtrl.SelectCirclePosition();
                    // OverlapPoint gives one collider at the point, or null when there is none.
                    col = Physics2D.OverlapPoint(tp);
                    // Maps tag Button_N to cursor N; a miss or another tag leaves cursor at -1.
                    if (col != null)
                    {
                        if (col.gameObject.tag == "Button_0") cursor = 0;
                        else if (col.gameObject.tag == "Button_1") cursor = 1;
                        else if (col.gameObject.tag == "Button_2") cursor = 2;
                        else if (col.gameObject.tag == "Button_3") cursor = 3;
                        else if (col.gameObject.tag == "Button_4") cursor = 4;
                        else if (col.gameObject.tag == "Button_5") cursor = 5;
                        else if (col.gameObject.tag == "Button_6") cursor = 6;
                    }
                    // Every branch below either clears cursor or sets pbn, so cursor is -1
                    // whenever a new press arrives. A press that hit no button therefore does
                    // nothing, and each screen also checks cursor against its own button count.
                    if (0 <= cursor && cursor < 7)
                    {
                        switch (menun[0])
                        {
                            // Main screen: every valid item leaves. The back item (0) gets effect
                            // 3 and the others effect 1; the destination is picked from
                            // menui[cursor] when the countdown ends.
                            case 0://メインメニュー
                                if (cursor < menui.Length)
                                {
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    pbn = 0;
                                }
                                else cursor = -1;
                                break;
                            case 1://キーボードorゲームパッド
                                if (cursor < 6)
                                {
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    // Reset keeps the player on this screen. It restores the
                                    // built-in default tables for both keyboards and both pads and
                                    // deletes every stored KeyConfig key (0_0–1_9 for keyboards,
                                    // 2_0–3_5 for pads) so the defaults also apply on the next
                                    // load. It then clears cursor instead of leaving.
                                    if (menui[cursor] == 5)
                                    {
                                        Title_ButtonCtrl.keyconf = new int[2, 10] {
                                            {96,30,62,82,91,97,20,99,101,80 },
                                            {51,45,47,49,48,46,44,52,50,43 }
                                        };

                                        // Every entry of pad row 1 here is the row 0 entry plus
                                        // 20, the same offset the right-click toggle applies.
                                        Title_ButtonCtrl.padconf = new int[2, 6] {
                                            {5,3,2,1,0,9 },
                                            {25,23,22,21,20,29 }
                                        };

                                        // i covers the two players: key prefix i for the keyboard
                                        // and i + 2 for the pad, matching the device numbers used
                                        // when saving.
                                        for (int i = 0; i < 2; i++)
                                        {
                                            for (int j = 0; j < 10; j++)
                                            {
                                                PlayerPrefs.DeleteKey("KeyConfig_" + i.ToString() + "_" + j.ToString());
                                            }
                                            for (int j = 0; j < 6; j++)
                                            {
                                                PlayerPrefs.DeleteKey("KeyConfig_" + (i + 2).ToString() + "_" + j.ToString());
                                            }
                                        }
                                        PlayerPrefs.Save();
                                        cursor = -1;
                                    }
                                    else pbn = 0;
                                }
                                else cursor = -1;
                                break;
                            case 2://変更OR戻る
                                // Confirmation screen: either button leaves, and the countdown
                                // decides where to.
                                if (cursor < 2)
                                {
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    pbn = 0;
                                }
                                else cursor = -1;
                                break;
                            case 4://音量調整
                                if (cursor < 4)
                                {
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    // Reset sets both volumes to step 2 and applies it to the
                                    // playing music at once (0.25 × 2 = 0.5). The stored keys are
                                    // deleted rather than written, and the screen stays.
                                    if (menui[cursor] == 3)
                                    {
                                        Title_ButtonCtrl.bgmvol = 2;
                                        Title_ButtonCtrl.sevol = 2;
                                        soundM.bgmVolC(0.25f * Title_ButtonCtrl.bgmvol);
                                        PlayerPrefs.DeleteKey("BGMVolume");
                                        PlayerPrefs.DeleteKey("SEVolume");
                                        PlayerPrefs.Save();
                                        cursor = -1;
                                    }
                                    else pbn = 0;
                                }
                                else cursor = -1;
                                break;
                            case 5://音量変更
                                // Volume picker: items 1–4 set the step at once and stay on this
                                // screen. Only back (item 0) writes the chosen channel's value to
                                // PlayerPrefs and leaves, so a change made here is stored only
                                // when back is pressed.
                                if (cursor < 5)
                                {
                                    // Items 1–4 get no click sound; for effects, the preview below
                                    // is the feedback.
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else if ((1 > menui[cursor]) || (menui[cursor] >= 5)) soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    if ((1 <= menui[cursor]) && (menui[cursor] < 5))
                                    {
                                        switch (menun[1])
                                        {
                                            case 0:
                                                // Step = item - 1; for example, item 3 gives step 2
                                                // and music volume 0.25 × 2 = 0.5, while item 1
                                                // gives 0 and mutes it.
                                                Title_ButtonCtrl.bgmvol = menui[cursor] - 1;
                                                soundM.bgmVolC(0.25f * Title_ButtonCtrl.bgmvol);
                                                break;
                                            case 1:
                                                Title_ButtonCtrl.sevol = menui[cursor] - 1;
                                                // Plays effect 0 at the new level (0.375 per step)
                                                // so the player hears it; every later sePlay call
                                                // reads sevol.
                                                soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                                                break;
                                        }
                                        cursor = -1;
                                    }
                                    else if (menui[cursor] == 0)
                                    {
                                        switch (menun[1])
                                        {
                                            case 0:
                                                // Only the channel this screen was opened for is
                                                // stored.
                                                PlayerPrefs.SetInt("BGMVolume", Title_ButtonCtrl.bgmvol);
                                                break;
                                            case 1:
                                                PlayerPrefs.SetInt("SEVolume", Title_ButtonCtrl.sevol);
                                                break;
                                        }
                                        PlayerPrefs.Save();
                                        pbn = 0;
                                    }
                                    else pbn = 0;
                                }
                                else cursor = -1;
                                break;
                            case 6://サウンドテスト
                                if (cursor < 7)
                                {
                                    // Sound test: the back item leaves, and every other item acts
                                    // in place and clears cursor.
                                    switch (menui[cursor])
                                    {
                                        case 0:
                                            soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                            pbn = 0;
                                            break;
                                        case 1:
                                            // Adding 19 before the modulo keeps the step down
                                            // non-negative: 0 wraps to 19 and 5 becomes 4.
                                            bgmtrack = (bgmtrack + 20 - 1) % 20;
                                            GameObject.Find("T_Number_0").GetComponent<Text>().text = "音楽　：" + bgmtrack.ToString("D2");
                                            cursor = -1;
                                            break;
                                        case 2:
                                            // Wraps 19 back to 0.
                                            bgmtrack = (bgmtrack + 1) % 20;
                                            GameObject.Find("T_Number_0").GetComponent<Text>().text = "音楽　：" + bgmtrack.ToString("D2");
                                            cursor = -1;
                                            break;
                                        case 3:
                                            // Number 0 stops the music; n plays track n-1, so 1–19
                                            // reach tracks 0–18.
                                            if (bgmtrack == 0) soundM.bgmStop();
                                            else soundM.bgmPlay(bgmtrack - 1, 0.25f * Title_ButtonCtrl.bgmvol);
                                            cursor = -1;
                                            break;
                                        case 4:
                                            // Same wrap with 51 entries: 0 steps down to 50, and
                                            // 50 steps up to 0.
                                            setrack = (setrack + 51 - 1) % 51;
                                            GameObject.Find("T_Number_1").GetComponent<Text>().text = "効果音：" + setrack.ToString("D2");
                                            cursor = -1;
                                            break;
                                        case 5:
                                            setrack = (setrack + 1) % 51;
                                            GameObject.Find("T_Number_1").GetComponent<Text>().text = "効果音：" + setrack.ToString("D2");
                                            cursor = -1;
                                            break;
                                        case 6:
                                            // The effect number is used directly, 0–50.
                                            soundM.sePlay(setrack, 0.375f * Title_ButtonCtrl.sevol);
                                            cursor = -1;
                                            break;
                                    }
                                }
                                else cursor = -1;
                                break;
                            // Staff screen: whichever button tag was hit, it plays the back sound
                            // and leaves.
                            case 7://スタッフ
                                soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                pbn = 0;
                                break;
                            case 8://データ消去
                                if (cursor < 3)
                                {
                                    if (menui[cursor] == 0) soundM.sePlay(3, 0.375f * Title_ButtonCtrl.sevol);
                                    else if ((1 > menui[cursor]) || (menui[cursor] >= 3)) soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    // The erase choices only arm a hold (deln) and reset its
                                    // timer; the click itself erases nothing. cursor is cleared so
                                    // the screen stays.
                                    if (menui[cursor] == 1)
                                    {
                                        deln = 0;
                                        delt = 0;
                                        cursor = -1;
                                    }
                                    else if (menui[cursor] == 2)
                                    {
                                        deln = 1;
                                        delt = 0;
                                        cursor = -1;
                                    }
                                    else pbn = 0;
                                }
                                else cursor = -1;
                                break;
                        }
                    }
                }
                else if (Input.GetMouseButtonDown(1) || SelectCircleCtrl.GetSelectCircleDown(1))
                {
                    // Right click or select-circle 1 acts only on the pad confirmation screens and
                    // the sound test; other screens ignore it.
                    switch (menun[0])
                    {
                        case 2:
                            switch (menun[1])
                            {
                                case 2:
                                    soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    // Toggles every binding of pad 1 between 0–19 and 20–39 by
                                    // adding 20 modulo 40 (e.g. 5 → 25 → 5), then stores and
                                    // redraws at once. Keyboards (menun[1] 0, 1) have no toggle.
                                    for (cnt = 0; cnt < 6; cnt++)
                                        Title_ButtonCtrl.padconf[0, cnt] = (Title_ButtonCtrl.padconf[0, cnt] + 20) % 40;
                                    for (cnt = 0; cnt < 6; cnt++)
                                    {
                                        // menun[1] is 2 in this branch, so the row written back is
                                        // the one just toggled.
                                        PlayerPrefs.SetInt("KeyConfig_2_" + cnt.ToString(), Title_ButtonCtrl.padconf[menun[1] - 2, cnt]);
                                    }
                                    PlayerPrefs.Save();
                                    GameObject.Find("T_Staff").GetComponent<Text>().text =
                                        "速　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 0]) + "\n" +
                                        "跳　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 1]) + "\n" +
                                        "攻　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 2]) + "\n" +
                                        "使　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 3]) + "\n" +
                                        "発　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 4]) + "\n" +
                                        "停止：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[0, 5]) +
                                        "\n\n<size=8>右クリック、Shift、1ボタンでAB反転</size>";
                                    break;
                                case 3:
                                    soundM.sePlay(1, 0.375f * Title_ButtonCtrl.sevol);
                                    // Same toggle for pad 2, stored under KeyConfig_3_.
                                    for (cnt = 0; cnt < 6; cnt++)
                                        Title_ButtonCtrl.padconf[1, cnt] = (Title_ButtonCtrl.padconf[1, cnt] + 20) % 40;
                                    for (cnt = 0; cnt < 6; cnt++)
                                    {
                                        PlayerPrefs.SetInt("KeyConfig_3_" + cnt.ToString(), Title_ButtonCtrl.padconf[menun[1] - 2, cnt]);
                                    }
                                    PlayerPrefs.Save();
                                    GameObject.Find("T_Staff").GetComponent<Text>().text =
                                        "速　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 0]) + "\n" +
                                        "跳　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 1]) + "\n" +
                                        "攻　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 2]) + "\n" +
                                        "使　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 3]) + "\n" +
                                        "発　：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 4]) + "\n" +
                                        "停止：" + configKCS.PNumToStr(Title_ButtonCtrl.padconf[1, 5]) +
                                        "\n\n<size=8>右クリック、Shift、1ボタンでAB反転</size>";
                                    break;
                            }
                            break;
                        case 6:
                            // On the music +1 button a right click picks a random track and plays
                            // it; on the effect +1 button it picks a random effect and plays it.
                            if (Input.GetMouseButtonDown(1)) tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            else tp = SelectCircleCtrl.SelectCirclePosition();
                            col = Physics2D.OverlapPoint(tp);
                            if (col != null)
                            {
                                if (col.gameObject.tag == "Button_2")
                                {
                                    // Random.Range with int arguments excludes the maximum, so
                                    // this gives 1–19 and always plays a track (bgmPlay index
                                    // 0–18).
                                    bgmtrack = Random.Range(1, 20);
                                    GameObject.Find("T_Number_0").GetComponent<Text>().text = "音楽　：" + bgmtrack.ToString("D2");
                                    if (bgmtrack == 0) soundM.bgmStop();
                                    else soundM.bgmPlay(bgmtrack - 1, 0.25f * Title_ButtonCtrl.bgmvol);
                                }
                                else if (col.gameObject.tag == "Button_5")
                                {
                                    // Range 0–50, the same range the step buttons cycle through.
                                    setrack = Random.Range(0, 51);
                                    GameObject.Find("T_Number_1").GetComponent<Text>().text = "効果音：" + setrack.ToString("D2");
                                    soundM.sePlay(setrack, 0.375f * Title_ButtonCtrl.sevol);
                                }
                            }
                            break;
                    }
                }

                // The erase hold is checked every frame after the click handling, so a mouse click
                // that arms it counts in the same frame: delt becomes 1 at once and the loud tick
                // plays.
                if (menun[0] == 8)
                {
                    if (deln != (-1))
                    {
                        // Releasing the button or moving the pointer off every collider disarms
                        // (deln -1), and the next click restarts delt from 0. Hovering another
                        // collider neither counts nor disarms.
                        if (Input.GetMouseButton(0) || SelectCircleCtrl.GetSelectCircle(0))
                        {
                            if (Input.GetMouseButton(0)) tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            else tp = SelectCircleCtrl.SelectCirclePosition();
                            col = Physics2D.OverlapPoint(tp);
                            if (col != null)
                            {
                                // Only the armed button counts: Button_0 for records, Button_1 for
                                // everything.
                                if ((deln == 0 && col.gameObject.tag == "Button_0") || (deln == 1 && col.gameObject.tag == "Button_1"))
                                {
                                    delt += 1;
                                    // After 300 counted frames (five seconds at 60 frames per
                                    // second) the erase runs once and disarms. Before that, frames
                                    // with delt % 60 == 1 (1, 61, 121…) tick at 0.375 per volume
                                    // step. The remaining frames with delt % 15 == 1 (16, 31, 46,
                                    // 76…) tick at 0.125.
                                    if (delt == 300)
                                    {
                                        soundM.sePlay(44, 0.375f * Title_ButtonCtrl.sevol);
                                        // Deletes, flushes PlayerPrefs, then reloads so the
                                        // in-memory save data matches what is left; the button
                                        // label changes to confirm.
                                        if (deln == 0)
                                        {
                                            saveSDC.DeleteBest();
                                            PlayerPrefs.Save();
                                            saveSDC.LoadAll();
                                            GameObject.Find("T_Button_0").GetComponent<Text>().text = "消しちゃったよ！";
                                        }
                                        else
                                        {
                                            saveSDC.DeleteAll();
                                            PlayerPrefs.Save();
                                            saveSDC.LoadAll();
                                            GameObject.Find("T_Button_1").GetComponent<Text>().text = "消しちゃったよ！";
                                        }
                                        // Disarmed, so holding on does nothing more until the next
                                        // click.
                                        deln = -1;
                                        delt = 0;
                                    }
                                    else if ((delt % 60) == 1) soundM.sePlay(0, 0.375f * Title_ButtonCtrl.sevol);
                                    else if ((delt % 15) == 1) soundM.sePlay(0, 0.125f * Title_ButtonCtrl.sevol);
                                }
                            }
                            else deln = -1;
                        }
                        else deln = -1;
                    }
                }
            }
        }
        else//pbn != (-1)
        {
            // Leave countdown: the first frame after pbn is set brings pbc to 45 and starts the
            // fade-out. The scene loads when pbc reaches 0, 46 frames after the choice.
            pbc -= 1;
            if (pbc == 45)
            {
                FadeChange.isFadeOut = true;
            }
            else if (pbc <= 0)
            {
                // Sets menun for the next screen and loads its scene, and the new instance's Start
                // builds that screen from menun. The SoundManager is kept across the load so music
                // continues. The switches on menui[cursor] rely on cursor still holding the chosen
                // button.
                switch (menun[0])
                {
                    case 0:
                        // Back (item 0) goes to the mode-select scene. The other items open
                        // another screen in the option, sound or staff scene.
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        switch (menui[cursor])
                        {
                            case 0:
                                // Zeroes mode select's static menu state before loading that
                                // scene.
                                ModeSel_ButtonCtrl.menun[0] = 0;
                                ModeSel_ButtonCtrl.menun[1] = 0;
                                SceneManager.LoadScene("modesel");
                                break;
                            case 1:
                                menun[0] = 1;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            case 2:
                                menun[0] = 4;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            case 3:
                                menun[0] = 6;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("sound");
                                break;
                            case 4:
                                menun[0] = 7;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("staff");
                                break;
                            case 5:
                                menun[0] = 8;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;
                    case 1:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        // Back returns to the main screen. Items 1–4 open the confirmation screen
                        // with menun[1] = item - 1 (keyboard 1P 0, keyboard 2P 1, pad 1P 2, pad 2P
                        // 3). Reset (item 5) never gets here because it does not set pbn.
                        switch (menui[cursor])
                        {
                            case 0:
                                menun[0] = 0;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            case 1:
                                menun[0] = 2;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("configq");
                                break;
                            case 2:
                                menun[0] = 2;
                                menun[1] = 1;
                                menun[2] = 0;
                                SceneManager.LoadScene("configq");
                                break;
                            case 3:
                                menun[0] = 2;
                                menun[1] = 2;
                                menun[2] = 0;
                                SceneManager.LoadScene("configq");
                                break;
                            case 4:
                                menun[0] = 2;
                                menun[1] = 3;
                                menun[2] = 0;
                                SceneManager.LoadScene("configq");
                                break;
                        }
                        break;
                    case 2:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        switch (menui[cursor])
                        {
                            case 0:
                                menun[0] = 1;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            case 1:
                                // Starts assigning: menun[1] is kept so screen 3 knows the device,
                                // and menun[2] = 0 begins at the first slot.
                                menun[0] = 3;
                                menun[2] = 0;
                                SceneManager.LoadScene("configq");
                                break;
                        }
                        break;
                    // The end of an assignment returns to the device list; menui is not read here
                    // because cursor is still -1 on this screen.
                    case 3:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        menun[0] = 1;
                        menun[1] = 0;
                        menun[2] = 0;
                        SceneManager.LoadScene("option");
                        break;
                    case 4:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        switch (menui[cursor])
                        {
                            case 0:
                                menun[0] = 0;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            // Music opens the picker with menun[1] = 0 and effects with 1.
                            case 1:
                                menun[0] = 5;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                            case 2:
                                menun[0] = 5;
                                menun[1] = 1;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;
                    case 5:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        // Only back reaches here, because the level buttons never set pbn.
                        switch (menui[cursor])
                        {
                            case 0:
                                menun[0] = 4;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;
                    case 6:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        switch (menui[cursor])
                        {
                            case 0:
                                // Stops the sound-test music before returning, so Start on the
                                // main screen finds nothing playing and restarts track 0.
                                soundM.bgmStop();
                                menun[0] = 0;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;
                    // The staff screen leaves on any button, so cursor is not read.
                    case 7:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        menun[0] = 0;
                        menun[1] = 0;
                        menun[2] = 0;
                        SceneManager.LoadScene("option");
                        break;
                    case 8:
                        DontDestroyOnLoad(GameObject.Find("SoundManager"));
                        // Only back sets pbn on this screen; erases happen in place.
                        switch (menui[cursor])
                        {
                            case 0:
                                menun[0] = 0;
                                menun[1] = 0;
                                menun[2] = 0;
                                SceneManager.LoadScene("option");
                                break;
                        }
                        break;
                }
            }
        }
    }
}
