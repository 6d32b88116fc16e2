/*
 * Builds a race stage from CSV data and spawns everything on it. MapInit is the entry point:
 * MapLoad fills the static road and object tables, MeshLoad turns the road rows into track meshes
 * and a scaled minimap mesh, and the rest of MapInit picks the runners, resets their per-race
 * state, spawns runners, roadside posts and course objects, and draws the HUD. MissionInit must
 * run before MapInit in mission mode, because MapLoad reads the misorif flag it sets. The static
 * tables are shared with other components, which read them after MapInit returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game_StageInit : MonoBehaviour {

	/// <summary>
	/// The static fields hold the loaded course and are read by other components. road has one row
	/// per road segment: column 0 is the width, column 1 is added to the heading angle and column 2
	/// to the vertical angle. road_w holds each row's world x, y, z and its two accumulated angles.
	/// obj has columns for road row, lateral offset, second offset and type.
	/// </summary>
	static public int bgm;
	static public Color[] roadmc=new Color[2];
	static public int[,] road=new int[2048,3];
	static public float[,] road_w=new float[2048,5];
	static public int[,] obj=new int[2048,4];
	/// <summary>
	/// fademc is used for all three colour channels of the background fade overlay. roadc and objc
	/// are the numbers of rows read from the road and object files.
	/// </summary>
	static public int fademc, roadc, objc, lapc;
	static public float roadlastdiv;
	bool[] ruused=new bool[46]; //走者重複防止
	/// <summary>
	/// One reader is reused for every file, and each read's csvDatas is consumed before the next
	/// read.
	/// </summary>
	CSVReader csvCB=new CSVReader();
	bool misorif;
	GameObject worldGO;
	Game_RunnerBorn rupOB;
	Game_ObjectABorn oapOB;
	Game_ObjectBBorn obpOB;
	Game_FinishJudge bgFJ;
	SoundManager soundM;	

	void Awake(){
		// All four spawner and judge components are looked up on the same BGParent_Main object.
		worldGO=GameObject.Find("World");
		rupOB=GameObject.Find("BGParent_Main").GetComponent<Game_RunnerBorn>();
		oapOB=GameObject.Find("BGParent_Main").GetComponent<Game_ObjectABorn>();
		obpOB=GameObject.Find("BGParent_Main").GetComponent<Game_ObjectBBorn>();
		bgFJ=GameObject.Find("BGParent_Main").GetComponent<Game_FinishJudge>();
		soundM=GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	public void MapInit(int course, bool mirrorf, bool reversef){
		int i,j,k,b,c;
		int csvrand;

		MapLoad(course, mirrorf, reversef);

		// Destroy is deferred to the end of the frame, so the child indices stay valid while this
		// loop runs. Only children tagged "Course" survive.
		for(i=0;i<worldGO.transform.childCount;i++){
			if(worldGO.transform.GetChild(i).gameObject.tag!="Course"){
				Destroy(worldGO.transform.GetChild(i).gameObject);
			}
		}
		MeshLoad();

		for(i=0;i<Mathf.Max(Game_FinishJudge.playerc,1);i++){
			GameObject.Find("backg_"+i).GetComponent<SpriteRenderer>().sprite=Array.Find(Resources.LoadAll<Sprite>("Images/gdistg/"),sprite=>sprite.name.Equals("distg_"+course));
			GameObject.Find("BackColor_"+i).GetComponent<SpriteRenderer>().sprite=Array.Find(Resources.LoadAll<Sprite>("Images/gdistc/"),sprite=>sprite.name.Equals("distc_"+course));
			GameObject.Find("BackFade_"+i).GetComponent<SpriteRenderer>().color=new Color(fademc,fademc,fademc,0.2f);
		}

		// This runs unless mode 0 is continuing a stage above 0. In that case the previous lineup
		// and scores are kept.
		if(Game_FinishJudge.gamem!=0||Game_FinishJudge.stage<=0){
			if(Game_FinishJudge.gamem!=5){
				//出走者キャラクター
				for(i=0;i<Mathf.Max(Game_FinishJudge.playerc,1);i++){
					Game_RunnerBorn.ruchara[i]=Game_FinishJudge.plruchara[i];
				}
				// k counts the pool of candidate CPU characters, which excludes both players'
				// picks. With rudeff the pool is ids 0–9; otherwise it is the runban flags.
				k=0;
				if(Title_ButtonCtrl.rudeff){
					for(i=0;i<46;i++){
						ruused[i]=i<10&&Game_FinishJudge.plruchara[0]!=i&&Game_FinishJudge.plruchara[1]!=i;
						if(ruused[i]){k++;}
					}
				}else{
					for(i=0;i<46;i++){
						ruused[i]=SaveDataCtrl.runban[i]&&Game_FinishJudge.plruchara[0]!=i&&Game_FinishJudge.plruchara[1]!=i;
						if(ruused[i]){k++;}
					}
				}
				// While the pool is still smaller than the number of CPU slots (runnerc minus
				// players), ids 27, 10, 18 and 11 are added in that order, each only if it is
				// unused and not a player's pick.
				if((k<Game_FinishJudge.runnerc-Mathf.Max(Game_FinishJudge.playerc,1))&&Game_FinishJudge.plruchara[0]!=27&&Game_FinishJudge.plruchara[1]!=27&&(!ruused[27])){
					ruused[27]=true;k++;
				}
				if((k<Game_FinishJudge.runnerc-Mathf.Max(Game_FinishJudge.playerc,1))&&Game_FinishJudge.plruchara[0]!=10&&Game_FinishJudge.plruchara[1]!=10&&(!ruused[10])){
					ruused[10]=true;k++;
				}
				if((k<Game_FinishJudge.runnerc-Mathf.Max(Game_FinishJudge.playerc,1))&&Game_FinishJudge.plruchara[0]!=18&&Game_FinishJudge.plruchara[1]!=18&&(!ruused[18])){
					ruused[18]=true;k++;
				}
				if((k<Game_FinishJudge.runnerc-Mathf.Max(Game_FinishJudge.playerc,1))&&Game_FinishJudge.plruchara[0]!=11&&Game_FinishJudge.plruchara[1]!=11&&(!ruused[11])){
					ruused[11]=true;k++;
				}
				// CPU slots draw from the pool without replacement: each hit is cleared so it
				// cannot repeat. Mode 5 skips this block and keeps the lineup written by
				// MissionInit.
				for(i=Mathf.Max(Game_FinishJudge.playerc,1);i<Game_FinishJudge.runnerc;i++){
					do{csvrand=UnityEngine.Random.Range(0,46);}
					while(!ruused[csvrand]);
					ruused[csvrand]=false;
					Game_RunnerBorn.ruchara[i]=csvrand;
				}
			}
		}
		if(Game_FinishJudge.gamem!=0||Game_FinishJudge.stage<=0){
			for(i=0;i<Game_FinishJudge.runnerc;i++){
				Game_RunnerBorn.rurscore[i]=0;
			}
		}
		// In mission genre 12, runner 0 starts with score 1, so the rank loop below places it
		// ahead of runners at 0.
		if(Game_FinishJudge.gamem==5&&Game_FinishJudge.misgenre==12){
			Game_RunnerBorn.rurscore[0]=1;
		}
		for(i=0;i<Game_FinishJudge.runnerc;i++){
			Game_RunnerBorn.ruitem[i]=0;Game_RunnerBorn.ruboost[i]=0;
			Game_RunnerBorn.rupoint[i]=0;Game_RunnerBorn.ruforwardl[i]=0.0f;
			if(Game_FinishJudge.gamem==5){
				switch(Game_FinishJudge.misgenre){
					// lapc is recomputed for every runner but gets the same value each time. Genre
					// 6 with a single runner gives 1 lap; any mode other than 5 gives 3.
					case 6:if(Game_FinishJudge.runnerc<2){lapc=1;}else{lapc=2;}break;
					case 0:case 1:case 2:case 3:case 4:case 5:lapc=128;break;
					case 9:case 10:case 11:lapc=2;break;
					default:lapc=3;break;
				}
			}else{lapc=3;}
			Game_RunnerBorn.rullap[i]=lapc;
		}

		// This scans scores 0–480 in ascending order and hands out ranks from runnerc-1 downward,
		// so a higher score gets a smaller rank number. Among equal scores, the later index gets
		// the smaller number. Example: scores {0,2,1} give ranks {2,0,1}. A score outside 0–480 is
		// never ranked.
		c=Game_FinishJudge.runnerc-1;
		for(i=0;i<481;i++){
			for(b=0;b<Game_FinishJudge.runnerc;b++){
				if(Game_RunnerBorn.rurscore[b]==i){Game_RunnerBorn.rurank[b]=c;c--;}
			}
		}

		for(i=0;i<Game_FinishJudge.runnerc;i++){
			rupOB.RunnerBorn();
		}

		obpOB.ObjectBBorn(0,false,0.0f,0.8f,0.0f,0.0f,0.0f,0.0f,new float[1]);

		// Posts go on every second row and alternate sides: rows 1, 5, 9… are on the left (i%4 is
		// 1), and rows 3, 7… are on the right. They sit 3 units past the road edge. Example: width
		// 20 gives (10+3)*0.16 = 2.08.
		for(i=1;i<roadc-4;i+=2){
			if(i%4<2){obpOB.ObjectBBorn(1,false,((-road[i, 0]/2.0f-3.0f)*0.16f),0.0f,i,0.0f,0.0f,0.0f,new float[1]);}
			else{obpOB.ObjectBBorn(1,false,((road[i, 0]/2.0f+3.0f)*0.16f),0.0f,i,0.0f,0.0f,0.0f,new float[1]);}
		}
		// The last four rows get posts on both sides.
		for(i=roadc-4;i<roadc;i++){
			obpOB.ObjectBBorn(1,false,((-road[i, 0]/2.0f-3.0f)*0.16f),0.0f,i,0.0f,0.0f,0.0f,new float[1]);
			obpOB.ObjectBBorn(1,false,((road[i, 0]/2.0f+3.0f)*0.16f),0.0f,i,0.0f,0.0f,0.0f,new float[1]);
		}

		for(i=0;i<objc;i++){
			// Type-3 objects are spawned only when there are at least two runners. Object offsets
			// from the CSV are scaled by 0.08.
			if(Game_FinishJudge.runnerc>=2||obj[i, 3]!=3){
				oapOB.ObjectABorn(obj[i, 3],false,(obj[i, 1]*0.08f),(obj[i, 2]*0.08f),obj[i, 0],0.0f,0.0f,0.0f,new float[1]);
			}
		}


		for(i=0;i<Mathf.Max(Game_FinishJudge.playerc,1);i++){
			// Camera names are 1-based, so player 0 uses "1PW_Camera_CP".
			j=i+1;
			GameObject.Find(j+"PW_Camera_CP").GetComponent<Game_CameraCtrl>().SetTarget(rupOB.ruList[i]);
		}

		bgFJ.ruiconChr = new Sprite[Game_FinishJudge.runnerc];
		Sprite[] icontextures = Resources.LoadAll<Sprite>("Images/select/");
		for(i=0;i<Game_FinishJudge.runnerc;i++){
			// Icons are matched by sprite name to each runner's character id, so ruchara must be
			// final before this loop.
			bgFJ.ruiconChr[i] = Array.Find(icontextures,sprite=>sprite.name.Equals("iconrunner_"+Game_RunnerBorn.ruchara[i]));
		}

		for(i=0;i<Mathf.Max(Game_FinishJudge.playerc,1);i++){
			bgFJ.DrawRank(i);
			bgFJ.DrawItem(i);
			bgFJ.DrawBoost(i);
			for(b=0;b<2;b++){
				bgFJ.DrawPoint(i,b);
			}
			bgFJ.DrawLLap(i);
		}

		// The rank list, three time fields and two score fields are drawn only with fewer than two
		// players.
		if(Game_FinishJudge.playerc<2){
			bgFJ.DrawRankI();
			for(i=0;i<3;i++){
				bgFJ.DrawTime(i);
			}
			for(i=0;i<2;i++){
				bgFJ.DrawScore(i);
			}
		}
	}

	public void MissionInit(int stage){
		// Row 0 of mh<stage> holds the mission settings. Row 1 lists the characters for runners 1
		// to runnerc-1, while runner 0 is fixed to character 0.
		csvCB.CSVRead("Stages/mh"+ stage );
		Game_FinishJudge.misgenre=int.Parse(csvCB.csvDatas[0][0]);
		Game_FinishJudge.misscore=int.Parse(csvCB.csvDatas[0][1]);
		Game_FinishJudge.mistimel=int.Parse(csvCB.csvDatas[0][2]);
		Game_FinishJudge.runnerc=int.Parse(csvCB.csvDatas[0][3]);
		Game_FinishJudge.comlevel=int.Parse(csvCB.csvDatas[0][4]);
		Game_FinishJudge.course=int.Parse(csvCB.csvDatas[0][5]);
		// Only the exact text "TRUE" sets misorif. MapLoad later reads this flag.
		misorif = csvCB.csvDatas[0][6] == "TRUE" ? true : false;
		Game_RunnerBorn.ruchara[0]=0;
		for(int i=0;i<(Game_FinishJudge.runnerc-1);i++){
			Game_RunnerBorn.ruchara[i+1]=int.Parse(csvCB.csvDatas[1][i]);
		}
	}

	void MapLoad(int course, bool mirrorf, bool reversef){
		int b,c;
		// HN is a staging copy of the object rows, which are regrouped by type before being stored
		// in obj.
		int[,]HN=new int[2048,4];
		int[]SOC={3,2,1,0,4,7,10,5,8,11,6,9,12,13,14,15,16,17};
		csvCB.CSVRead("Stages/h"+ course );
		// Row 0 of h<course> holds the BGM index, two RGB colours as 0–255 integers scaled to 0–1,
		// and the fade value.
		bgm=int.Parse(csvCB.csvDatas[0][0]);
		roadmc=new Color[]{new Color(int.Parse(csvCB.csvDatas[0][1])/255.0f,int.Parse(csvCB.csvDatas[0][2])/255.0f,int.Parse(csvCB.csvDatas[0][3])/255.0f),
			new Color(int.Parse(csvCB.csvDatas[0][4])/255.0f,int.Parse(csvCB.csvDatas[0][5])/255.0f,int.Parse(csvCB.csvDatas[0][6])/255.0f)};
		fademc=int.Parse(csvCB.csvDatas[0][7]);
		csvCB.CSVRead("Stages/r"+ course );
		roadc=csvCB.csvDatas.Count;
		// When reversed, rows are read from last to first, and column 1 is negated only when
		// mirrorf is not set. When not reversed, column 1 is negated only when mirrorf is set.
		// Columns 0 and 2 are never negated.
		if(reversef){
			if(mirrorf){
				for (int i = 0; i < roadc; i++) {
					road[i, 0] = int.Parse(csvCB.csvDatas[roadc - 1 - i][0]);
					road[i, 1] = int.Parse(csvCB.csvDatas[roadc - 1 - i][1]);;
					road[i, 2] = int.Parse(csvCB.csvDatas[roadc - 1 - i][2]);
				}
			}else{
				for(int i=0;i<roadc;i++){
					road[i, 0] = int.Parse(csvCB.csvDatas[roadc - 1 - i][0]);
					road[i, 1] = -int.Parse(csvCB.csvDatas[roadc - 1 - i][1]);;
					road[i, 2] = int.Parse(csvCB.csvDatas[roadc - 1 - i][2]);
				}
			}
		}else{
			if(mirrorf){
				for (int i = 0; i < roadc; i++) {
					road[i, 0] = int.Parse(csvCB.csvDatas[i][0]);
					road[i, 1] = -int.Parse(csvCB.csvDatas[i][1]);;
					road[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
				}
			}else{
				for(int i=0;i<roadc;i++){
					road[i, 0] = int.Parse(csvCB.csvDatas[i][0]);
					road[i, 1] = int.Parse(csvCB.csvDatas[i][1]);;
					road[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
				}
			}
		}

		if(Game_FinishJudge.gamem==5&&misorif){
			// A mission with misorif uses object file mo<cup*8+stage>; for example, cup 1 stage 3
			// reads mo11.
			csvCB.CSVRead("Stages/mo"+ ( Game_FinishJudge.cup * 8 + Game_FinishJudge.stage ));
		}else{
			csvCB.CSVRead("Stages/o"+ course );
		}
		objc=csvCB.csvDatas.Count;
		if(reversef){
			if(mirrorf){
				for (int i = 0; i < objc; i++) {
					// When reversed, each object's row index is remapped to roadc-1-index to match
					// the reversed road. The lateral offset follows the same negation rule as the
					// road's column 1.
					HN[i, 0] = roadc - 1 - int.Parse(csvCB.csvDatas[i][0]);
					HN[i, 1] = int.Parse(csvCB.csvDatas[i][1]);;
					HN[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
					HN[i, 3] = int.Parse(csvCB.csvDatas[i][3]);
				}
			}else{
				for(int i=0;i<objc;i++){
					HN[i, 0] = roadc - 1 - int.Parse(csvCB.csvDatas[i][0]);
					HN[i, 1] = -int.Parse(csvCB.csvDatas[i][1]);;
					HN[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
					HN[i, 3] = int.Parse(csvCB.csvDatas[i][3]);
				}
			}
		}else{
			if(mirrorf){
				for (int i = 0; i < objc; i++) {
					HN[i, 0] = int.Parse(csvCB.csvDatas[i][0]);
					HN[i, 1] = -int.Parse(csvCB.csvDatas[i][1]);;
					HN[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
					HN[i, 3] = int.Parse(csvCB.csvDatas[i][3]);
				}
			}else{
				for(int i=0;i<objc;i++){
					HN[i, 0] = int.Parse(csvCB.csvDatas[i][0]);
					HN[i, 1] = int.Parse(csvCB.csvDatas[i][1]);;
					HN[i, 2] = int.Parse(csvCB.csvDatas[i][2]);
					HN[i, 3] = int.Parse(csvCB.csvDatas[i][3]);
				}
			}
		}
		// Objects are copied into obj grouped by type, in the order listed in SOC. Within a type,
		// file order is kept, and types not in SOC are not copied.
		c=0;
		for(int i=0;i<18;i++){
			for(b=0;b<objc;b++){
				if(SOC[i]==HN[b, 3]){
					obj[c, 0] = HN[b, 0];
					obj[c, 1] = HN[b, 1];
					obj[c, 2] = HN[b, 2];
					obj[c, 3] = HN[b, 3];
					c++;
				}
			}
		}
	}
	void MeshLoad(){
		int i;
		float rotx=0.0f,roty=0.0f;
		Vector3 chapoint = new Vector3(0,0,0),chavec = new Vector3(0,0,0);
		GameObject WCCT, RCCT;
		Mesh[] roadM = new Mesh[]{new Mesh(),new Mesh(),new Mesh(),new Mesh()};
		MeshFilter[] WCT = new MeshFilter[3];
		MeshFilter RCT;
		// Each road row becomes a six-vertex cross-section: outer edge at ±3.84 (6.4*0.6) at y 0,
		// a shoulder 2 units past the road edge and lower, and the two road edges. Example: width
		// 20 puts the edges at ±1.6 and the shoulders at ±1.92. Row 0's section is built at the
		// origin.
		List<Vector3> vertices = new List<Vector3>(){new Vector3(chapoint.x+(-6.4f*0.6f), chapoint.y, chapoint.z),new Vector3(chapoint.x+((-road[0, 0]/2.0f-2.0f)*0.16f), chapoint.y-0.08f, chapoint.z),new Vector3(chapoint.x+(-road[0, 0]/2.0f*0.16f), chapoint.y, chapoint.z),
		new Vector3(chapoint.x+(road[0, 0]/2.0f*0.16f), chapoint.y, chapoint.z),new Vector3(chapoint.x+((road[0, 0]/2.0f+2.0f)*0.16f), chapoint.y-0.08f, chapoint.z),new Vector3(chapoint.x+(6.4f*0.6f), chapoint.y, chapoint.z)};//コースメッシュ用頂点
		List<Vector3> vectorsw = new List<Vector3>();
		List<int> trianglesw = new List<int>();
		// varm and varn track the x and z bounds of the outer vertices, for fitting the minimap.
		float[] varm=new float[]{vertices[vertices.Count-6].x,vertices[vertices.Count-1].x};
		float[] varn=new float[]{vertices[vertices.Count-6].z,vertices[vertices.Count-1].z};
		float os=1;
		WCCT=GameObject.Find("WCourse");
		for(i=0;i<3;i++){WCT[i]=WCCT.transform.Find("WCourse_Chi_"+i).GetComponent<MeshFilter>();}
		RCCT=GameObject.Find("RCourse");
		RCT=RCCT.GetComponent<MeshFilter>();

		road_w[0, 0]=chapoint.x;road_w[0, 1]=chapoint.y;road_w[0, 2]=chapoint.z;road_w[0, 3]=rotx;road_w[0, 4]=roty;
		for(i=1;i<roadc;i++){
			// A row with no turn and no pitch moves chapoint 6.4 further along the current
			// heading. Any other row adds its angles, folds chapoint into chavec, and starts a
			// fresh 6.4 step from there. A row's world position is always chavec+chapoint.
			if(road[i, 2] == 0.0f && road[i, 1] == 0.0f){
				chapoint = new Vector3(chapoint.x + 6.4f * Mathf.Sin(roty * Mathf.Deg2Rad) * Mathf.Cos(rotx * Mathf.Deg2Rad), chapoint.y + 6.4f * Mathf.Sin(rotx * Mathf.Deg2Rad), chapoint.z + 6.4f * Mathf.Cos(roty * Mathf.Deg2Rad) * Mathf.Cos(rotx * Mathf.Deg2Rad));
				// From row 2 on, a straight row first drops the last cross-section, so the new one
				// replaces it instead of adding a section.
				if(i>1){vertices.RemoveRange(vertices.Count-6,6);}
			}else{
				rotx=rotx+road[i, 2];
				// This wraps the angles into [-180,180); for example, 170+20 gives -170.
				if(rotx<-180){rotx=rotx+360;}
				if(rotx>=180){rotx=rotx-360;}
				roty=roty+road[i, 1];
				if(roty<-180){roty=roty+360;}
				if(roty>=180){roty=roty-360;}
				chavec = new Vector3((chavec.x+chapoint.x), (chavec.y+chapoint.y), (chavec.z+chapoint.z));
				chapoint = new Vector3(6.4f * Mathf.Sin(roty * Mathf.Deg2Rad) * Mathf.Cos(rotx * Mathf.Deg2Rad), 6.4f * Mathf.Sin(rotx * Mathf.Deg2Rad), 6.4f * Mathf.Cos(roty * Mathf.Deg2Rad) * Mathf.Cos(rotx * Mathf.Deg2Rad));
			}
			road_w[i, 0]=chavec.x+chapoint.x;road_w[i, 1]=chavec.y+chapoint.y;road_w[i, 2]=chavec.z+chapoint.z;road_w[i, 3]=rotx;road_w[i, 4]=roty;
			// Cross-section offsets use only the heading: they lie along (cos, -sin) in x/z,
			// perpendicular to the travel direction (sin, cos). The outer vertices use an absolute
			// y of 0.
			vertices.Add(new Vector3(chavec.x+(chapoint.x+(-6.4f*0.6f)*Mathf.Cos(roty*Mathf.Deg2Rad)),(0.0f),chavec.z+(chapoint.z+(-6.4f*0.6f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			vertices.Add(new Vector3(chavec.x+(chapoint.x+((-road[i, 0]/2.0f-2.0f)*0.16f)*Mathf.Cos(roty*Mathf.Deg2Rad)),chavec.y+(chapoint.y-0.12f),chavec.z+(chapoint.z+((-road[i, 0]/2.0f-2.0f)*0.16f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			vertices.Add(new Vector3(chavec.x+(chapoint.x+(-road[i, 0]/2.0f*0.16f)*Mathf.Cos(roty*Mathf.Deg2Rad)),chavec.y+(chapoint.y),chavec.z+(chapoint.z+(-road[i, 0]/2.0f*0.16f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			vertices.Add(new Vector3(chavec.x+(chapoint.x+(road[i, 0]/2.0f*0.16f)*Mathf.Cos(roty*Mathf.Deg2Rad)),chavec.y+(chapoint.y),chavec.z+(chapoint.z+(road[i, 0]/2.0f*0.16f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			vertices.Add(new Vector3(chavec.x+(chapoint.x+((road[i, 0]/2.0f+2.0f)*0.16f)*Mathf.Cos(roty*Mathf.Deg2Rad)),chavec.y+(chapoint.y-0.12f),chavec.z+(chapoint.z+((road[i, 0]/2.0f+2.0f)*0.16f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			vertices.Add(new Vector3(chavec.x+(chapoint.x+(6.4f*0.6f)*Mathf.Cos(roty*Mathf.Deg2Rad)),(0.0f),chavec.z+(chapoint.z+(6.4f*0.6f)*-Mathf.Sin(roty*Mathf.Deg2Rad))));
			varm[0] = Mathf.Min(Mathf.Min(varm[0],vertices[vertices.Count-6].x),vertices[vertices.Count-1].x);
			varm[1] = Mathf.Max(Mathf.Max(varm[1],vertices[vertices.Count-6].x),vertices[vertices.Count-1].x);
			varn[0] = Mathf.Min(Mathf.Min(varn[0],vertices[vertices.Count-6].z),vertices[vertices.Count-1].z);
			varn[1] = Mathf.Max(Mathf.Max(varn[1],vertices[vertices.Count-6].z),vertices[vertices.Count-1].z);
			// roadlastdiv is the z gap between the last row and row 0, in units of the 6.4 step
			// length.
			if(i==roadc-1){roadlastdiv=(road_w[0, 2]-road_w[i, 2])/6.4f;}
		}
		vectorsw.Clear();
		// The shoulder mesh uses the four inner vertices of each section. Indices are taken modulo
		// the count, so the last section connects back to the first, closing the loop.
		for(i=0;i<vertices.Count/6;i++){
			vectorsw.Add(vertices[(i*6+1)%vertices.Count]);
			vectorsw.Add(vertices[(i*6+2)%vertices.Count]);
			vectorsw.Add(vertices[(i*6+3)%vertices.Count]);
			vectorsw.Add(vertices[(i*6+4)%vertices.Count]);
		}
		roadM[0].SetVertices(vectorsw);
		trianglesw.Clear();
		// Between neighbouring sections this builds the left shoulder (0,1)-(4,5), the right
		// shoulder (2,3)-(6,7), and faces joining vertices 3 and 0. The road strip 1–2 is left to
		// the next mesh.
		for(i=0;i<vectorsw.Count/2;i++){
			trianglesw.Add((i*4)%vectorsw.Count);
			trianglesw.Add((i*4+4)%vectorsw.Count);
			trianglesw.Add((i*4+1)%vectorsw.Count);
			trianglesw.Add((i*4+1)%vectorsw.Count);
			trianglesw.Add((i*4+4)%vectorsw.Count);
			trianglesw.Add((i*4+5)%vectorsw.Count);
			trianglesw.Add((i*4+2)%vectorsw.Count);
			trianglesw.Add((i*4+6)%vectorsw.Count);
			trianglesw.Add((i*4+3)%vectorsw.Count);
			trianglesw.Add((i*4+3)%vectorsw.Count);
			trianglesw.Add((i*4+6)%vectorsw.Count);
			trianglesw.Add((i*4+7)%vectorsw.Count);
			trianglesw.Add((i*4+3)%vectorsw.Count);
			trianglesw.Add((i*4+7)%vectorsw.Count);
			trianglesw.Add((i*4)%vectorsw.Count);
			trianglesw.Add((i*4)%vectorsw.Count);
			trianglesw.Add((i*4+7)%vectorsw.Count);
			trianglesw.Add((i*4+4)%vectorsw.Count);
		}
		roadM[0].SetTriangles(trianglesw, 0);
		vectorsw.Clear();
		// The road-surface mesh uses just the two edge vertices per section, joined as a closed
		// strip.
		for(i=0;i<vertices.Count/6;i++){
			vectorsw.Add(vertices[(i*6+2)%vertices.Count]);
			vectorsw.Add(vertices[(i*6+3)%vertices.Count]);
		}
		roadM[1].SetVertices(vectorsw);
		trianglesw.Clear();
		for(i=0;i<vectorsw.Count/2;i++){
			trianglesw.Add((i*2)%vectorsw.Count);
			trianglesw.Add((i*2+2)%vectorsw.Count);
			trianglesw.Add((i*2+1)%vectorsw.Count);
			trianglesw.Add((i*2+1)%vectorsw.Count);
			trianglesw.Add((i*2+2)%vectorsw.Count);
			trianglesw.Add((i*2+3)%vectorsw.Count);
		}
		roadM[1].SetTriangles(trianglesw, 0);
		vectorsw.Clear();
		// The outer pair per section forms the mesh given to RCourse.
		for(i=0;i<vertices.Count/6;i++){
			vectorsw.Add(vertices[(i*6)%vertices.Count]);
			vectorsw.Add(vertices[(i*6+5)%vertices.Count]);
		}
		roadM[3].SetVertices(vectorsw);
		trianglesw.Clear();
		for(i=0;i<vectorsw.Count/2;i++){
			trianglesw.Add((i*2)%vectorsw.Count);
			trianglesw.Add((i*2+2)%vectorsw.Count);
			trianglesw.Add((i*2+1)%vectorsw.Count);
			trianglesw.Add((i*2+1)%vectorsw.Count);
			trianglesw.Add((i*2+2)%vectorsw.Count);
			trianglesw.Add((i*2+3)%vectorsw.Count);
		}
		roadM[3].SetTriangles(trianglesw, 0);
		for (i = 0; i < 3; i++) {WCT[i].mesh = roadM[i];}
		RCT.mesh = roadM[3];
		// The road surface takes the first course colour, and the other two filters take the
		// second.
		WCT[0].GetComponent<MeshRenderer>().material.color = roadmc[1];
		WCT[1].GetComponent<MeshRenderer>().material.color = roadmc[0];
		WCT[2].GetComponent<MeshRenderer>().material.color = roadmc[1];
		// os is 1 divided by the larger of the x and z extents, so the longer side of the bounding
		// box maps to 1. Example: extents 200 by 100 give os 0.005.
		if((varm[1]-varm[0])>(varn[1]-varn[0])){
			os=1/(varm[1]-varm[0]);
		}else{
			os=1/(varn[1]-varn[0]);
		}
		// The box is centred on the origin, with course z mapped to local y. The tiny y scale
		// flattens the height.
		RCCT.transform.localPosition=new Vector3(-(varm[0]+varm[1])/2.0f*os,-(varn[0]+varn[1])/2.0f*os,0.0f);
		RCCT.transform.localScale=new Vector3(os,0.0001f,os);
	}
}
