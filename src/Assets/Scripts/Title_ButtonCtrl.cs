/*
 * Runs the title screen. Start loads saved key bindings, pad bindings and volumes from PlayerPrefs
 * into static fields, sets the prompt text for the platform and stops the BGM. Update scrolls this
 * object in a wrapping loop and waits for Enter, joystick button 0, or a click on empty space.
 * After that input it counts pbc down frame by frame, starting a fade-out first and loading the
 * "modesel" scene when the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class Title_ButtonCtrl : MonoBehaviour{
	CSVReader csvCB = new CSVReader();
	SaveDataCtrl saveSDC = new SaveDataCtrl();
	public static int bgmvol, sevol; public static bool rudeff;
	public static int[,] keyconf = new int[2,10];
	public static int[,] padconf = new int[2,6];
	int pbn, pbc;
	float scrx, scry;
	Vector2 tp; Collider2D col;
	public Sprite[] Chr;
	SoundManager soundM;
	void Start (){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			GameObject.Find("T_Press").GetComponent<Text>().text = "画面をタップだ！";
		}
		else{
			GameObject.Find("T_Press").GetComponent<Text>().text = "画面をクリックだ！<size=\"11\">\nＥｎｔｅｒでもＯＫ！\n</size> ";
		}
		GameObject.Find("T_Copyright").GetComponent<Text>().text = "(C) Sample Studio 2021-" + DateTime.Now.Year.ToString();
		// Each default is used only when no value is saved under that key; keyconf rows 0 and 1
		// are two sets of ten bindings.
		keyconf[0,0] = PlayerPrefs.GetInt("KeyConfig_0_0", 96);
		keyconf[0,1] = PlayerPrefs.GetInt("KeyConfig_0_1", 30);
		keyconf[0,2] = PlayerPrefs.GetInt("KeyConfig_0_2", 62);
		keyconf[0,3] = PlayerPrefs.GetInt("KeyConfig_0_3", 82);
		keyconf[0,4] = PlayerPrefs.GetInt("KeyConfig_0_4", 91);
		keyconf[0,5] = PlayerPrefs.GetInt("KeyConfig_0_5", 97);
		keyconf[0,6] = PlayerPrefs.GetInt("KeyConfig_0_6", 20);
		keyconf[0,7] = PlayerPrefs.GetInt("KeyConfig_0_7", 99);
		keyconf[0,8] = PlayerPrefs.GetInt("KeyConfig_0_8", 101);
		keyconf[0,9] = PlayerPrefs.GetInt("KeyConfig_0_9", 80);
		keyconf[1,0] = PlayerPrefs.GetInt("KeyConfig_1_0", 51);
		keyconf[1,1] = PlayerPrefs.GetInt("KeyConfig_1_1", 45);
		keyconf[1,2] = PlayerPrefs.GetInt("KeyConfig_1_2", 47);
		keyconf[1,3] = PlayerPrefs.GetInt("KeyConfig_1_3", 49);
		keyconf[1,4] = PlayerPrefs.GetInt("KeyConfig_1_4", 48);
		keyconf[1,5] = PlayerPrefs.GetInt("KeyConfig_1_5", 46);
		keyconf[1,6] = PlayerPrefs.GetInt("KeyConfig_1_6", 44);
		keyconf[1,7] = PlayerPrefs.GetInt("KeyConfig_1_7", 52);
		keyconf[1,8] = PlayerPrefs.GetInt("KeyConfig_1_8", 50);
		keyconf[1,9] = PlayerPrefs.GetInt("KeyConfig_1_9", 43);
		// The padconf rows are stored under KeyConfig_2 and KeyConfig_3, so the pref names run two
		// ahead of the array rows.
		padconf[0,0] = PlayerPrefs.GetInt("KeyConfig_2_0", 5);
		padconf[0,1] = PlayerPrefs.GetInt("KeyConfig_2_1", 3);
		padconf[0,2] = PlayerPrefs.GetInt("KeyConfig_2_2", 2);
		padconf[0,3] = PlayerPrefs.GetInt("KeyConfig_2_3", 1);
		padconf[0,4] = PlayerPrefs.GetInt("KeyConfig_2_4", 0);
		padconf[0,5] = PlayerPrefs.GetInt("KeyConfig_2_5", 9);
		padconf[1,0] = PlayerPrefs.GetInt("KeyConfig_3_0", 25);
		padconf[1,1] = PlayerPrefs.GetInt("KeyConfig_3_1", 23);
		padconf[1,2] = PlayerPrefs.GetInt("KeyConfig_3_2", 22);
		padconf[1,3] = PlayerPrefs.GetInt("KeyConfig_3_3", 21);
		padconf[1,4] = PlayerPrefs.GetInt("KeyConfig_3_4", 20);
		padconf[1,5] = PlayerPrefs.GetInt("KeyConfig_3_5", 29);
		bgmvol = PlayerPrefs.GetInt("BGMVolume", 2);
		sevol = PlayerPrefs.GetInt("SEVolume", 2);
		saveSDC.LoadAll();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		soundM.bgmStop();
		// pbn of -1 means the screen is still waiting for input, and pbc is the countdown used
		// once input arrives.
		scrx = 0.0f; scry = 0.0f; pbn = -1; pbc = 46;
		FadeChange.isFadeIn = true;
	}
	void Update (){
		// Counted per frame, so speed follows frame rate; x wraps once above 0.35 by subtracting
		// 0.70 (0.3525 becomes -0.3475), y moves at half speed and wraps at -0.46 by adding 0.92.
		scrx += 0.0025f; if(scrx > 0.70f / 2.0f){ scrx -= 0.70f; }
		scry -= 0.0025f/2.0f; if(scry <= -0.92f / 2.0f){ scry += 0.92f; }
		transform.position = new Vector3(scrx, scry, 0.0f);
		if(pbn == -1){
			if(Input.GetKeyDown(KeyCode.Return) == true ||
			   Input.GetKeyDown(KeyCode.Joystick1Button0) == true){
				// The volume scales with sevol, so the default of 2 gives 0.75.
				soundM.sePlay(2, 0.375f * sevol);
				pbn = 0;
			}
			else{
				if(Input.GetMouseButtonDown(0) == true){
					tp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					col = Physics2D.OverlapPoint(tp);
					// A click counts only when no 2D collider is under the pointer.
					if(col == null){
						soundM.sePlay(2, 0.375f * sevol);
						pbn = 0;
					}
				}
			}
		}
		else{
			// The first decrement takes 46 to 45, so the fade-out starts on the frame after input,
			// and the scene loads 45 frames later.
			pbc--;
			if(pbc == 45){ FadeChange.isFadeOut = true; }
			else{
				if(pbc <= 0){
					// Keeps SoundManager alive through the scene load.
					DontDestroyOnLoad(GameObject.Find("SoundManager"));
					ModeSel_ButtonCtrl.menun[0] = 0; ModeSel_ButtonCtrl.menun[1] = 0;
					SceneManager.LoadScene("modesel");
				}
			}
		}
	}
}
