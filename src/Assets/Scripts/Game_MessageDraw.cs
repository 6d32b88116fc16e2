/*
 * Shows a message sprite and a lap sprite together on one player's side, then hides both after a
 * set number of frames. StartMess starts the display and Update counts it down; messc starts at
 * -1, so nothing is hidden before the first message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game_MessageDraw : MonoBehaviour
{
	public Sprite[] Chr;
	private int messc;
	private SpriteRenderer messSR;
	private SpriteRenderer llapSR;
	private Game_FinishJudge bgFJ;
	private SoundManager soundM;
	private void Start()
	{
		messSR = GetComponent<SpriteRenderer>();
		// The lap renderer is chosen by this object's name: Message_1, or Message_0 for any other
		// name.
		if (gameObject.name == "Message_1")
		{
			llapSR = GameObject.Find("Message_1_Lap").GetComponent<SpriteRenderer>();
		}
		else
		{
			llapSR = GameObject.Find("Message_0_Lap").GetComponent<SpriteRenderer>();
		}
		bgFJ = GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		messc = -1;
	}

	private void Update()
	{
		if (messc > 0)
		{
			messc--;
			if (messc <= 0)
			{
				messSR.enabled = false;
				llapSR.enabled = false;
			}
		}
	}

	public void StartMess(int num, int lnum, int time)
	{
		messSR.enabled = true;
		messSR.sprite = Chr[num];
		llapSR.enabled = true;
		llapSR.sprite = Chr[lnum];
		// time is counted in frames; a value of 0 or less leaves both sprites shown.
		messc = time;
	}
}
