/*
 * Holds save progress in static fields and mirrors it to PlayerPrefs under File_ keys. LoadAll
 * reads every group with defaults and each Save method writes one group. The Delete methods only
 * remove keys and leave the static values as they are until the next LoadAll. AddBanList compares
 * trophies and mission clears with the unlock flags and queues each newly earned unlock in nowbanl
 * as a {kind, index} pair: kind 0 is a runner, 1 a cup, 2 a mission, and any other kind the super
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveDataCtrl{
	public static bool[] runban = new bool[46];
	public static bool[] cupban = new bool[36];
	public static bool[] mrban = new bool[4];
	public static bool superban;
	public static bool[] mrclear = new bool[32];
	public static int[] ctrophy = new int[144];
	public static int ctrophyold;
	public static int[] btime = new int[32], blap = new int[32], btimec = new int[32], blapc = new int[32];
	public static int playc;
	public static List<int[]> nowbanl = new List<int[]>();
	//全て読み込む(無ければ初期値)
	public void LoadAll (){
		// Flags are stored as 1 or 0; by default runners 0 to 9, cup 0 and mission 0 start
		// unlocked.
		for(int i = 0; i < 46; i++){ runban[i] = PlayerPrefs.GetInt("File_RunBan_" + i, i < 10 ? 1 : 0) == 1; }
		for(int i = 0; i < 36; i++){ cupban[i] = PlayerPrefs.GetInt("File_CupBan_" + i, i == 0 ? 1 : 0) == 1; }
		for(int i = 0; i < 4; i++){ mrban[i] = PlayerPrefs.GetInt("File_MrBan_" + i, i == 0 ? 1 : 0) == 1; }
		superban = PlayerPrefs.GetInt("File_SuperBan", 0) == 1;
		// -1 means no trophy; Trophy reads index cup + 36 times level, for cups 0 to 35 and levels
		// 0 to 3.
		for(int i = 0; i < 144; i++){ ctrophy[i] = PlayerPrefs.GetInt("File_CTrophy_" + i, -1); }
		for(int i = 0; i < 32; i++){
			btime[i] = PlayerPrefs.GetInt("File_BTime_" + i, 35999);
			blap[i] = PlayerPrefs.GetInt("File_BLap_" + i, 35999);
			btimec[i] = PlayerPrefs.GetInt("File_BTimeC_" + i, 0);
			blapc[i] = PlayerPrefs.GetInt("File_BLapC_" + i, 0);
			mrclear[i] = PlayerPrefs.GetInt("File_MrClear_" + i, 0) == 1;
		}
		playc = PlayerPrefs.GetInt("File_PlayCount", 0);
		// Clearing drops any unlocks queued before this reload.
		nowbanl.Clear();
	}
	public void SaveBanState (){
		for(int i = 0; i < 46; i++){ PlayerPrefs.SetInt("File_RunBan_" + i, runban[i] ? 1 : 0); }
		for(int i = 0; i < 36; i++){ PlayerPrefs.SetInt("File_CupBan_" + i, cupban[i] ? 1 : 0); }
		for(int i = 0; i < 4; i++){ PlayerPrefs.SetInt("File_MrBan_" + i, mrban[i] ? 1 : 0); }
		PlayerPrefs.SetInt("File_SuperBan", superban ? 1 : 0);
	}
	public void SaveCupTrophy (){
		for(int i = 0; i < 144; i++){ PlayerPrefs.SetInt("File_CTrophy_" + i, ctrophy[i]); }
	}
	public void SaveBestTime (){
		for(int i = 0; i < 32; i++){
			PlayerPrefs.SetInt("File_BTime_" + i, btime[i]);
			PlayerPrefs.SetInt("File_BLap_" + i, blap[i]);
			PlayerPrefs.SetInt("File_BTimeC_" + i, btimec[i]);
			PlayerPrefs.SetInt("File_BLapC_" + i, blapc[i]);
		}
	}
	public void SaveMissionClear (){
		for(int i = 0; i < 32; i++){ PlayerPrefs.SetInt("File_MrClear_" + i, mrclear[i] ? 1 : 0); }
	}
	public void SavePlayCount (){
		PlayerPrefs.SetInt("File_PlayCount", playc);
	}
	//記録だけを消す
	public void DeleteBest (){
		for(int i = 0; i < 32; i++){
			PlayerPrefs.DeleteKey("File_BTime_" + i);
			PlayerPrefs.DeleteKey("File_BLap_" + i);
			PlayerPrefs.DeleteKey("File_BTimeC_" + i);
			PlayerPrefs.DeleteKey("File_BLapC_" + i);
		}
	}
	//全て消す(キー設定と音量は残す)
	public void DeleteAll (){
		DeleteBest();
		for(int i = 0; i < 46; i++){ PlayerPrefs.DeleteKey("File_RunBan_" + i); }
		for(int i = 0; i < 36; i++){ PlayerPrefs.DeleteKey("File_CupBan_" + i); }
		for(int i = 0; i < 4; i++){ PlayerPrefs.DeleteKey("File_MrBan_" + i); }
		PlayerPrefs.DeleteKey("File_SuperBan");
		for(int i = 0; i < 144; i++){ PlayerPrefs.DeleteKey("File_CTrophy_" + i); }
		for(int i = 0; i < 32; i++){ PlayerPrefs.DeleteKey("File_MrClear_" + i); }
		PlayerPrefs.DeleteKey("File_PlayCount");
	}
	public int CountRunner (){ return Count(runban); }
	public int CountCup (){ return Count(cupban); }
	public int CountMission (){ return Count(mrban); }
	//8番(全コース大会)以外の開放大会×4コース
	public int CountCourse (bool t){
		int c = 0;
		for(int a = 0; a < (t ? 9 : 36); a++){
			if(cupban[a] && a % 9 != 8){ c += 4; }
		}
		return c;
	}
	int Count (bool[] b){
		int c = 0;
		for(int i = 0; i < b.Length; i++){ if(b[i]){ c++; } }
		return c;
	}
	//解禁条件を満たしたものをバンリストへ(フラグはBan_ButtonCtrlが立てる)
	public void AddBanList (){
		// A trophy in cup c opens cup c + 1 for c up to 7. Trophies in all of cups 0 to 8 open
		// cups 9 to 17, and trophies in all of cups 9 to 17 open cups 18 to 35.
		for(int c = 0; c < 8; c++){ if(Trophy(c)){ AddBan(1, c + 1); } }
		if(AllTrophy(0)){ for(int i = 9; i < 18; i++){ AddBan(1, i); } }
		if(AllTrophy(9)){ for(int i = 18; i < 36; i++){ AddBan(1, i); } }
		bool s = true;
		// Index c + 72 is level 2 of cup c, so the super unlock needs a level 2 trophy in each of
		// cups 0 to 8.
		for(int c = 0; c < 9; c++){ if(ctrophy[c + 72] < 0){ s = false; } }
		if(s){ AddBan(3, 0); }
		for(int l = 0; l < 3; l++){
			bool m = true;
			// Mission l + 1 needs all eight clears of block l, for example mrclear 8 to 15 for
			// mission 2.
			for(int i = 0; i < 8; i++){ if(!mrclear[l * 8 + i]){ m = false; } }
			if(m){ AddBan(2, l + 1); }
		}
		for(int v = 0; v < 36; v++){ if(Trophy(v)){ AddBan(0, v + 10); } }
	}
	//どこかのレベルでトロフィーあり
	bool Trophy (int v){
		for(int l = 0; l < 4; l++){ if(ctrophy[v + 36 * l] >= 0){ return true; } }
		return false;
	}
	bool AllTrophy (int v){
		for(int c = v; c < v + 9; c++){ if(!Trophy(c)){ return false; } }
		return true;
	}
	//開放済みかリストにあれば足さない
	void AddBan (int k, int i){
		// Pairs already unlocked or already queued are skipped, so repeated calls never add the
		// same unlock twice.
		if(k == 0 ? runban[i] : k == 1 ? cupban[i] : k == 2 ? mrban[i] : superban){ return; }
		foreach(int[] n in nowbanl){ if(n[0] == k && n[1] == i){ return; } }
		nowbanl.Add(new int[]{ k, i });
	}
}
