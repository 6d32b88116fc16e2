/*
 * Fades a black sprite by 1/30 alpha a frame. It starts fully opaque; the static isFadeIn clears
 * it and isFadeOut darkens it, and fade-out wins when both are set.
 */
using UnityEngine;

public class FadeChange : MonoBehaviour
{
	public static bool isFadeIn, isFadeOut;
	SpriteRenderer fadeSR;
	int fadec;

	void Awake ()
	{
		//前のシーンのフラグは捨てて暗い画面から始める
		isFadeIn = false;
		isFadeOut = false;
		fadeSR = GetComponent<SpriteRenderer>();
		fadec = 30;
		fadeSR.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
	}

	void Update ()
	{
		if (isFadeOut) {//30フレームで暗く
			isFadeIn = false;
			fadec = Mathf.Min(fadec + 1, 30);
			if (fadec == 30) {
				isFadeOut = false;
			}
		}
		else if (isFadeIn) {//30フレームで明るく
			fadec = Mathf.Max(fadec - 1, 0);
			if (fadec == 0) {
				isFadeIn = false;
			}
		}
		fadeSR.color = new Color(0.0f, 0.0f, 0.0f, fadec / 30.0f);
	}
}
