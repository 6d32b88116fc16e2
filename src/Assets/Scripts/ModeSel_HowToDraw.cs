/*
 * Rotates a help label through control hints using a frame counter: mobile players get a single
 * touch hint, while other platforms cycle mouse, keyboard and pad hints every 300 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSel_HowToDraw : MonoBehaviour
{
    int changec;

    Text htcTX;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at -1 makes the first Update reach 0, so the first hint appears on the first
        // frame.
        this.changec = -1;

        htcTX = GameObject.Find("T_HTCtrl").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Wraps to 0 every 900 frames, so the three 300-frame slots repeat.
        this.changec = (this.changec + 1) % 900;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Mobile sets the same text again each cycle.
            if (this.changec == 0)
            {
                htcTX.text = "三角で選択、アイコンで決定。";
            }
        }
        else
        {
            if (this.changec == 0)
            {
                htcTX.text = "マウス:三角で選択、アイコンで決定。";
            }
            else if (this.changec == 300)
            {
                htcTX.text = "キーボード:矢印で選択、Ｓｈｉｆｔで加速、Ｅｎｔｅｒで決定。";
            }
            else if (this.changec == 600)
            {
                htcTX.text = "パッド:左スティックで選択、１ボタンで加速、０ボタンで決定。";
            }


        }

    }
}
