/*
 * Each instance follows the runner set by SetTarget, placing this object on it and a camera found
 * by name behind and above it. A static counter shared by all instances lets only every Nth
 * LateUpdate call, N being the player count, turn all runner and object images toward the cameras.
 */
using UnityEngine;

public class Game_CameraCtrl : MonoBehaviour
{
	private static int cmc;
	private Game_RunnerCtrl tgRC;
	private Transform cmTR;
	private Game_RunnerBorn rupOB;
	private Game_ObjectABorn oapOB;
	private Game_ObjectBBorn obpOB;
	private SoundManager soundM;

	private void Awake()
	{
		cmc = 0;
		cmTR = GameObject.Find(name.Substring(0, 1) + "PW_Camera").transform;
		rupOB = GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
		oapOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
		obpOB = GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
		soundM = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	private void LateUpdate()
	{
		if (tgRC != null)
		{
			//走者の位置と道の向きに合わせ、カメラは後ろ上から道の先を向く
			transform.position = tgRC.GetPosWorld();
			transform.rotation = Quaternion.Euler(tgRC.GetRotWorld());
			cmTR.position = transform.position + transform.rotation * new Vector3(0, 0.4f, -1.2f);
			cmTR.rotation = transform.rotation * Quaternion.Euler(8, 0, 0);
		}
		//全カメラが動いた後に一度だけ、画像をカメラへ向ける
		cmc++;
		// With playerc 2, the first call stops at cmc 1 and the second resets the counter and
		// turns the images; playerc 0 counts as 1.
		if (cmc < Mathf.Max(Game_FinishJudge.playerc, 1))
		{
			return;
		}
		cmc = 0;
		for (int n = 0; n < rupOB.ruList.Count; n++)
		{
			rupOB.ruList[n].LookCamera();
		}
		for (int n = 0; n < oapOB.oaList.Count; n++)
		{
			oapOB.oaList[n].LookCamera();
		}
		for (int n = 0; n < obpOB.obList.Count; n++)
		{
			obpOB.obList[n].LookCamera();
		}
	}

	public void SetTarget(Game_RunnerCtrl rc)
	{
		tgRC = rc;
	}

	public void sePlayN(int se, Vector3 pos)
	{
		//距離で音量を下げ、12.8(2区間)以上離れたら鳴らさない
		float d = Vector3.Distance(pos, transform.position);
		// At d 6.4 the volume is 0.375 times sevol times 0.5.
		if (d < 12.8f)
		{
			soundM.sePlay(se, 0.375f * Title_ButtonCtrl.sevol * (1 - d / 12.8f));
		}
	}
}
