// Stands in for the Unity player and the game's scenes: each scene's objects that carry the game's scripts.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] touchn = { "Touch_Up", "Touch_Down", "Touch_Left", "Touch_Right", "Touch_Accel", "Touch_Jump", "Touch_Attack", "Touch_Item", "Touch_Boost", "Touch_Pause" };

	public static void Build(string scene)
	{
		var fade = new GameObject("Fade");
		fade.AddComponent<SpriteRenderer>();
		fade.AddComponent<FadeChange>();
		if (!Engine.Objects.Any(o => o.name == "SoundManager")) {
			var sm = new GameObject("SoundManager").AddComponent<SoundManager>();
			sm.bgmClip = Named<AudioClip>("bgm", 19);
			sm.seClip = Named<AudioClip>("se", 51);
		}
		switch (scene) {
		case "rogo":
			new GameObject("rogo").AddComponent<RogoTimer>().Chr = Named<Sprite>("rogo", 12);
			break;
		case "title":
			new GameObject("BG").AddComponent<Title_ButtonCtrl>();
			Button("PrivacyLink", "Untagged", 6.5f, -4.5f, 4f, 0.8f).AddComponent<Title_PrivacyLink>();
			break;
		case "modesel": case "charasel": case "coursesel": case "missionsel":
			new GameObject("BG").AddComponent<ModeSel_ButtonCtrl>();
			new GameObject("HowTo").AddComponent<ModeSel_HowToDraw>();
			float[] mx = { 0f, -6f, 6f, -6f, 6f }, my = { 0f, -1.5f, -1.5f, 1.5f, 1.5f };
			for (int i = 0; i < 5; i++) { Button("Button_" + i, "Button_" + i, mx[i], my[i], i == 0 ? 4f : 2f, i == 0 ? 4f : 2f); }
			break;
		case "option": case "configq": case "sound": case "staff":
			new GameObject("SelectCircle").AddComponent<SelectCircleCtrl>();
			new GameObject("BG").AddComponent<Option_ButtonCtrl>();
			new GameObject("HowTo").AddComponent<Option_HowToDraw>();
			for (int i = 0; i < 7; i++) { Button("Button_" + i, "Button_" + i, 0f, (3 - i) * 1.1f, 6f, 1f); }
			break;
		case "gamei": Game(1, false); break;
		case "gameii": Game(2, false); break;
		case "gameiii": Game(1, true); break;
		case "result_0": case "result_1": case "result_2": case "result_3":
			var rb = new GameObject("BG").AddComponent<Result_ButtonCtrl>();
			rb.numsChr = Named<Sprite>("nums", 10);
			rb.numlChr = Named<Sprite>("numl", 10);
			break;
		case "ceremony":
			new GameObject("BG").AddComponent<Ceremony_ButtonCtrl>();
			for (int i = 0; i < 3; i++) {
				var ru = new GameObject("Runner_" + i);
				ru.transform.parent = new GameObject("Place_" + i).transform;
				ru.AddComponent<Ceremony_RunnerCtrl>().cupChr = Named<Sprite>("cup", 6);
			}
			break;
		case "ban":
			new GameObject("BG").AddComponent<Ban_ButtonCtrl>();
			break;
		}
	}

	// レースの場面: BGParent_Main の部品は Unity と同じ順に動く
	static void Game(int pc, bool touch)
	{
		var bg = new GameObject("BGParent_Main");
		var fj = bg.AddComponent<Game_FinishJudge>();
		fj.numlChr = Named<Sprite>("numl", 13);
		fj.numsChr = Named<Sprite>("nums", 10);
		fj.itemChr = Named<Sprite>("item", 18);
		fj.cocpChr = Named<Sprite>("cocp", 4);
		bg.AddComponent<Game_StageInit>();
		bg.AddComponent<Game_RunnerBorn>();
		bg.AddComponent<Game_ObjectABorn>();
		bg.AddComponent<Game_ObjectBBorn>();
		bg.AddComponent<Game_SpHitSp>();
		bg.AddComponent<Game_GetButton>().ckLM = Enumerable.Range(8, 10).Select(l => (LayerMask)(1 << l)).ToArray();
		for (int i = 0; i < pc; i++) {
			new GameObject("Message_" + i).AddComponent<Game_MessageDraw>().Chr = Named<Sprite>("mes", 14);
			var cp = new GameObject((i + 1) + "PW_Camera_CP");
			cp.AddComponent<Game_CameraCtrl>();
			var cam = new GameObject((i + 1) + "PW_Camera");
			cam.transform.parent = cp.transform;
			cam.AddComponent<LowResolutionCamera>();
		}
		new GameObject("Pause").AddComponent<Game_PauseDraw>();
		for (int j = 0; touch && j < 10; j++) { Button(touchn[j], "Untagged", -7.65f + j * 1.7f, -4f, 1.5f, 1.5f).layer = 8 + j; }
	}

	static GameObject Button(string name, string tag, float x, float y, float w, float h)
	{
		var go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0f);
		go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		return go;
	}

	// 名前だけの空の絵や音 (name_0, name_1, ...)
	static T[] Named<T>(string name, int n) where T : Object, new()
	{
		return Enumerable.Range(0, n).Select(i => new T { name = name + "_" + i }).ToArray();
	}
}
