/*
 * Spawns world objects and drives them each frame. The first Awake fills a static table of 18
 * sprite arrays, one per object kind, which every instance shares. ObjectABorn clones a prefab
 * under the "World" transform and hands it to a new Game_ObjectACtrl. Update ticks each
 * controller, then removes the flagged ones. ChrPreset serves sprite sets from the table. Awake
 * must run before ObjectABorn because it sets worldTR.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Game_ObjectABorn : MonoBehaviour
{
	public List<Game_ObjectACtrl> oaList = new List<Game_ObjectACtrl>();
	public static List<Sprite[]> b_Chr = new List<Sprite[]>(18);
	private Transform worldTR;

	private void Awake()
	{
		// Only the first instance loads sprites; later instances reuse the static table.
		if (b_Chr.Count == 0)
		{
			Sprite[] sArray = Resources.LoadAll<Sprite>("Images/gobject/");
			for (int s = 0; s < 18; s++)
			{
				Sprite[] ss;
				switch (s)
				{
					case 0:
					case 1:
					case 2:
					case 3:
						ss = new Sprite[1];
						// Array.Find yields null for a slot when no sprite has the expected name.
						ss[0] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString()));
						break;
					case 4:
					case 5:
						ss = new Sprite[1];
						ss[0] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString() + "_0"));
						break;
					case 6:
						ss = new Sprite[3];
						for (int sx = 0; sx < 3; sx++)
						{
							ss[sx] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString() + "_" + sx.ToString()));
						}
						break;
					case 7:
					case 8:
					case 9:
						ss = new Sprite[16];
						for (int sx = 0; sx < 16; sx++)
						{
							ss[sx] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString() + "_" + sx.ToString()));
						}
						break;
					case 10:
					case 11:
					case 12:
						ss = new Sprite[16];
						for (int sx = 0; sx < 16; sx++)
						{
							// Kinds 10–12 reuse the 16-frame sheets of kinds 7–9, so s = 10 loads
							// oba_7_0 through oba_7_15.
							ss[sx] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + (s - 3).ToString() + "_" + sx.ToString()));
						}
						break;
					case 13:
					case 14:
					case 15:
					case 16:
						ss = new Sprite[1];
						ss[0] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString() + "_1"));
						break;
					case 17:
						ss = new Sprite[2];
						for (int sx = 0; sx < 2; sx++)
						{
							ss[sx] = Array.Find<Sprite>(sArray, sprite => sprite.name.Equals("oba_" + s.ToString() + "_" + sx.ToString()));
						}
						break;
					default:
						ss = new Sprite[0];
						break;
				}
				b_Chr.Add(ss);
			}
		}
		worldTR = GameObject.Find("World").transform;
	}

	private void Update()
	{
		for (int n = 0; n < oaList.Count; n++)
		{
			oaList[n].ListUpdate();
		}
		// Removal runs after every controller has updated, and n-- makes the element that shifts
		// into slot n get checked too.
		for (int n = 0; n < oaList.Count; n++)
		{
			if (oaList[n].GetDestroyFlug())
			{
				oaList[n].DestroyObject();
				oaList.RemoveAt(n);
				n--;
			}
		}
	}

	public void ObjectABorn(int num, bool troadf, float x, float y, float z, float rx, float ry, float rz, float[] settei)
	{
		GameObject O;
		// With fewer than 2 players the Sin prefab is used, otherwise the Dou prefab.
		if (Game_FinishJudge.playerc < 2)
		{
			O = Instantiate(Resources.Load("Prefabs/WObject_Sin") as GameObject);
		}
		else
		{
			O = Instantiate(Resources.Load("Prefabs/WObject_Dou") as GameObject);
		}
		O.transform.parent = worldTR;
		oaList.Add(new Game_ObjectACtrl());
		oaList[oaList.Count - 1].OBorn(O, num, troadf, x, y, z, rx, ry, rz, settei);
	}

	public Sprite[] ChrPreset(int num, int cl)
	{
		// For kinds 7–12, cl 0 returns frames 0–7, cl 1 returns frames 8–15, and any other cl
		// returns all 16.
		if (num == 7 || num == 8 || num == 9 || num == 10 || num == 11 || num == 12)
		{
			if (cl == 0)
			{
				return new Sprite[]{b_Chr[num][0], b_Chr[num][1], b_Chr[num][2], b_Chr[num][3],
									b_Chr[num][4], b_Chr[num][5], b_Chr[num][6], b_Chr[num][7]};
			}
			else if (cl == 1)
			{
				return new Sprite[]{b_Chr[num][8], b_Chr[num][9], b_Chr[num][10], b_Chr[num][11],
									b_Chr[num][12], b_Chr[num][13], b_Chr[num][14], b_Chr[num][15]};
			}
			else
			{
				return b_Chr[num];
			}
		}
		else
		{
			return b_Chr[num];
		}
	}
}
