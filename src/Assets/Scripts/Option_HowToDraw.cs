/*
 * Rotates the input-help label on a 900-frame cycle. Android and iPhone show one tap message;
 * other platforms switch between mouse, keyboard and pad messages every 300 frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Option_HowToDraw : MonoBehaviour
{
	int changec;

	Text htcTX;

// Use this for initialization
	void Start ()
	{
		changec = -1;

		htcTX = GameObject.Find("T_HTCtrl").GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Starting at -1 makes the first Update reach 0 and set the text at once; the counter then
		// wraps from 899 back to 0.
		changec = ((changec + 1) % (15 * 60));

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (changec == 0) {
				htcTX.text = "選びたい項目をタップで決定。";
			}
		}
		else {
			if (changec == 0) {
				htcTX.text = "マウス:選びたい項目をクリックで決定。";
			}
			if (changec == (5 * 60)) {
				htcTX.text = "キーボード:矢印でセレサークル移動、Ｅｎｔｅｒで決定。";
			}
			if (changec == (10 * 60)) {
				htcTX.text = "パッド:左スティックでセレサークル移動、０ボタンで決定。";
			}
		}
	}
}
