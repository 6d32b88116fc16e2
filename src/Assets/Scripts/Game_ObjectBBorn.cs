/*
 * Loads a static table of sprite sets once, spawns objects from prefabs under the "World"
 * transform, and runs their per-frame update and removal. Awake fills b_Chr only while it is empty
 * and caches the world transform, which ObjectBBorn needs as the parent, so spawning must come
 * after Awake. Update calls ListUpdate on every controller, then removes the ones flagged for
 * destruction. ChrPreset picks sprites from the table by set index and variant.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game_ObjectBBorn : MonoBehaviour
{
	//ワールドの座標
	Transform worldTR;

	//グラフィック
	public static List<Sprite[]> b_Chr = new List<Sprite[]>(18);

	public List<Game_ObjectBCtrl> obList = new List<Game_ObjectBCtrl>();
	
	void Awake()
	{
		// Without this check, each later instance would append another 13 sets and the indexes
		// would no longer match.
		if(b_Chr.Count == 0)
		{
			//スプライト読み込み
			Sprite[] TargetSprite = Resources.LoadAll<Sprite>("Images/gobject/");

			//各動作のスプライト
			for(int i = 0; i < 13; i++)
			{
				Sprite[] b_ChrSet;
				switch(i)
				{
					case 0:
						// Array.Find returns null when no sprite has the exact name, so a missing
						// image leaves a null entry rather than throwing.
						b_ChrSet = new Sprite[]{Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i))};
					break;

					case 1:
						b_ChrSet = new Sprite[32];
						for(int j = 0; j < 32; j++)
						{
							// For example, i = 1 and j = 5 looks for "obb_1_5". Find runs at once,
							// so the lambda uses the current i and j.
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 3:
						b_ChrSet = new Sprite[2];
						for(int j = 0; j < 2; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 4:
						b_ChrSet = new Sprite[4];
						for(int j = 0; j < 4; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 5:
						b_ChrSet = new Sprite[2];
						for(int j = 0; j < 2; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 6:
						b_ChrSet = new Sprite[2];
						for(int j = 0; j < 2; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 7:
						b_ChrSet = new Sprite[5];
						for(int j = 0; j < 5; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 8:
						b_ChrSet = new Sprite[1]{Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i))};
					break;

					case 9:
						b_ChrSet = new Sprite[4];
						for(int j = 0; j < 4; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 10:
						b_ChrSet = new Sprite[2];
						for(int j = 0; j < 2; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					case 11:
						b_ChrSet = new Sprite[6];
						for(int j = 0; j < 6; j++)
						{
							b_ChrSet[j] = Array.Find(TargetSprite, sprite => sprite.name.Equals("obb_" + i + "_" + j));
						}
					break;

					// Indexes 2 and 12 get empty arrays, which keeps each set at the position
					// equal to its index.
					default:
						b_ChrSet = new Sprite[0];
					break;
				}

				b_Chr.Add(b_ChrSet);
			}
		}
		worldTR = GameObject.Find("World").transform;
	}

	void Update()
	{
		for(int i = 0; i < obList.Count; i++)
		{
			obList[i].ListUpdate();
		}

		// Removal runs as a separate pass, so every controller is updated this frame before any is
		// dropped.
		for(int i = 0; i < obList.Count; i++)
		{
			if(obList[i].GetDestroyFlug() == true)
			{
				obList[i].DestroyObject();
				obList.RemoveAt(i);
				// RemoveAt shifts the next element into slot i, and stepping back makes sure it is
				// checked too.
				i--;
			}
		}
	}

	public void ObjectBBorn(int num, bool troadf, float x, float y, float z, float rx, float ry, float rz, float[] settei)
	{
		//オブジェクト生産
		GameObject OB_Copy;
		// Fewer than two players loads the single prefab. Two or more loads the other one.
		if(Game_FinishJudge.playerc < 2)
		{
			OB_Copy = Instantiate(Resources.Load("Prefabs/WObject_Sin") as GameObject);
		}
		else
		{
			OB_Copy = Instantiate(Resources.Load("Prefabs/WObject_Dou") as GameObject);
		}
		OB_Copy.transform.parent = worldTR;

		obList.Add(new Game_ObjectBCtrl());
		// The controller just added sits at Count - 1.
		obList[obList.Count - 1].OBorn(OB_Copy, num, troadf, x, y, z, rx, ry, rz, settei);
	}

	//形態ごとの設定
	public Sprite[] ChrPreset(int num, int cl)
	{
		// For 1 and 7, cl selects one sprite, so it must be 0 to 31 or 0 to 4. For 11, cl = 1
		// gives sprites 2 and 3.
		switch(num)
		{
			case 1:
			case 7:
				return new Sprite[]{b_Chr[num][cl]};

			case 11:
				switch(cl)
				{
					case 0:
						return new Sprite[]{b_Chr[num][0], b_Chr[num][1]};

					case 1:
						return new Sprite[]{b_Chr[num][2], b_Chr[num][3]};

					case 2:
						return new Sprite[]{b_Chr[num][4], b_Chr[num][5]};
					
					default:
						return b_Chr[num];
				}
			
			default:
				// Returns the stored array itself, so changing its elements changes the shared
				// table.
				return b_Chr[num];
		}
	}
}
