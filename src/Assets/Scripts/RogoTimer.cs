/*
 * Runs the opening logo screen. On Android and iPhone it sets the target frame rate to 60. When a
 * saved play count exists it shows a random sprite from Chr, then starts BGM 0 at the saved
 * volume. Frame counts drive the fade-in, fade-out and the title scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RogoTimer : MonoBehaviour
{
	int rogocnt;
	public Sprite[] Chr;

	void Awake ()
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			Application.targetFrameRate = 60;//とっくに満たしているけど一応120fps故に60fpsに変更
		}
	}

// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.HasKey("File_PlayCount")) {//よもや篭城モードのみ(File_pcが記録されない)で終わったりでもしてたらプレイした気分になれないかとね
			// The integer Random.Range excludes its maximum, so Chr needs at least 12 entries.
			GameObject.Find("rogo").GetComponent<SpriteRenderer>().sprite = Chr[Random.Range(0,12)];
		}
		GameObject.Find("SoundManager").GetComponent<SoundManager>().bgmPlay(0, 0.25f * PlayerPrefs.GetInt("BGMVolume", 2));
		rogocnt = 0;
	}
	
// Update is called once per frame
	void Update ()
	{
		// Fade-in starts on frame 1, fade-out on frame 200, and the title loads on frame 240.
		rogocnt = rogocnt + 1;
		if (rogocnt == 1) {
			FadeChange.isFadeIn = true;
		}
		else if (rogocnt == 200) {
			FadeChange.isFadeOut = true;
		}
		else if (rogocnt == 240) {
			SceneManager.LoadScene("title");//タイトル画面の切p
		}
	}
}
