// The start's scene builders: each makes the objects a scene holds, as the engine would load them.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>Builds the named scene's objects; false for a scene whose scripts are not in this project.</summary>
	public static bool Build(string name)
	{
		// The switch picks the builder. An unknown name returns false before FillInspectorFields,
		// so nothing is filled for it.
		switch (name) {
			case "scnRace": Race(); break;
			case "scnLoading": Loading(); break;
			case "GUI": Make("Menu", null, typeof(AudioSource), typeof(MyGameMenu)); break;
			case "MenuSet": Make("MenuSet", null, typeof(AudioSource), typeof(MenuSet)); break;
			case "SelectBarrier": SelectBarrier(); break;
			case "DebugChance": Make("DebugChance", null, typeof(DebugChance)); break;
			case "Score": Score(); break;
			case "MainMenu": MainMenu(); break;
			case "game": Game(); break;
			default: return false;
		}
		// Filling runs after the builder, so blanks land only in fields the builder left null.
		FillInspectorFields();
		return true;
	}

	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		// The constructor adds the listed components. SetParent with false keeps the local
		// position, so a new child starts at its parent's origin.
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject Trigger(string name, Transform parent, Vector3 localPosition)
	{
		// The result is a box trigger whose position is local to the parent, or in world space
		// when the parent is null.
		GameObject go = Make(name, parent, typeof(BoxCollider));
		go.GetComponent<Collider>().isTrigger = true;
		go.transform.localPosition = localPosition;
		return go;
	}

	static Texture2D[] Textures(string name, int count)
	{
		Texture2D[] list = new Texture2D[count];
		// Makes blank 64x64 textures named by index: Textures("num", 10) gives num0 to num9.
		for (int i = 0; i < count; i++) list[i] = new Texture2D(64, 64) { name = name + i };
		return list;
	}

	/// <summary>Inspector fields left empty get blank textures, clips, skins and styles, as assigned assets.</summary>
	static void FillInspectorFields()
	{
		// For each script, every class from its own type up to, but not including, MonoBehaviour
		// is walked. Only public instance fields declared on that class are read, so each
		// inherited field is visited once.
		foreach (GameObject go in Engine.Every())
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
						// Only null fields are filled. Values a builder set, and value-type
						// fields, which never read as null, are left alone.
						if (f.GetValue(mb) != null) continue;
						if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)) f.SetValue(mb, new Texture2D(64, 64) { name = f.Name });
						else if (f.FieldType == typeof(AudioClip)) f.SetValue(mb, new AudioClip { name = f.Name });
						else if (f.FieldType == typeof(GUISkin)) f.SetValue(mb, new GUISkin { name = f.Name });
						else if (f.FieldType == typeof(GUIStyle)) f.SetValue(mb, new GUIStyle { name = f.Name });
						else if (f.FieldType.IsArray) f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					}
	}

	// ---- 001_part ----

	public static readonly string[] RoadPieces = { "Road_I_3", "Road_I_4", "Road_I_5", "Road_I_7", "Road_L_1", "Road_R_1", "Road_L_2", "Road_R_2", "Road_I_6", "Road_T_2" };

	// ScnLoading crops its bar art up to 449 px wide, so the frame and bar are 512-wide art, not the 64-px blanks.
	static void Loading()
	{
		ScnLoading loading = Make("Loading", null, typeof(ScnLoading)).GetComponent<ScnLoading>();
		// The 512-wide textures are set before filling, so FillInspectorFields leaves them as they
		// are.
		loading.loadingFrame = new Texture2D(512, 64) { name = "loadingFrame" };
		loading.loadingBar = new Texture2D(512, 64) { name = "loadingBar" };
	}

	static void Race()
	{
		// The race player carries the movement, status and map-making scripts and is tagged
		// Player.
		GameObject player = Make("Player", null, typeof(CharacterController), typeof(ChController), typeof(ChStatus), typeof(AutoMakeMap));
		player.tag = "Player";
		ChController control = player.GetComponent<ChController>();
		control.speed = 0.5f;
		control.JumpHeight = 40;
		Make("Body", player.transform, typeof(Renderer)).tag = "Body";

		GameObject cam = Make("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(ScnRace), typeof(ScreenHome),
			typeof(ScreenPause), typeof(ScreenGameOver), typeof(SmoothLookAtBlockRun));
		cam.tag = "MainCamera";
		// The camera object carries the race screens and follows the player as
		// SmoothLookAtBlockRun's target.
		cam.GetComponent<SmoothLookAtBlockRun>().target = player.transform;
		cam.transform.position = new Vector3(0, 6, -8);

		Make("StartPosition", null).transform.position = Vector3.zero;
		Make("InitCameraPos", null).transform.position = new Vector3(0, 6, -8);
		Make("gui_Score", null, typeof(GUIText));
		Make("gui_Coin", null, typeof(GUIText));

		// The first piece holds triggers along local z: startFollowMe at 2, then Coin, Magnet,
		// Rocket and Obstacle two apart, enableDirChange_Box at 12, DeadWall at 14 with x 3, and
		// loadMapObj at 20.
		GameObject start = Make("Road_I_1", null);
		Trigger("loadMapObj", start.transform, new Vector3(0, 0, 20));
		Trigger("startFollowMe", start.transform, new Vector3(0, 0, 2));
		// Coin, Magnet and Rocket carry the tags ChStatus.OnTriggerEnter checks. So "trigger
		// Player Road_I_1/Coin" adds a coin and hides it, and after that the path reads as not
		// found.
		Trigger("Coin", start.transform, new Vector3(0, 0, 4)).tag = "Coin";
		Trigger("Magnet", start.transform, new Vector3(0, 0, 6)).tag = "Magnet";
		Trigger("Rocket", start.transform, new Vector3(0, 0, 8)).tag = "Rocket";
		Trigger("Obstacle", start.transform, new Vector3(0, 0, 10)).tag = "Obstacle";
		Trigger("enableDirChange_Box", start.transform, new Vector3(0, 0, 12));
		Trigger("DeadWall", start.transform, new Vector3(3, 0, 14)).tag = "DeadWall";
		// Daylight Water is a root trigger 5 units below the start.
		Trigger("Daylight Water", null, new Vector3(0, -5, 0));

		// Each spare piece waits at y -100 with a loader trigger at local z 20. Pieces named
		// Road_L get loadMapObj_L, Road_R get loadMapObj_R, and the rest, Road_T_2 among them, get
		// loadMapObj.
		foreach (string piece in RoadPieces) {
			GameObject road = Make(piece, null);
			road.transform.position = new Vector3(0, -100, 0);
			string loader = piece.StartsWith("Road_L") ? "loadMapObj_L" : piece.StartsWith("Road_R") ? "loadMapObj_R" : "loadMapObj";
			Trigger(loader, road.transform, new Vector3(0, 0, 20));
		}
	}

	// ---- 002_part ----

	static void SelectBarrier()
	{
		GameObject go = Make("SelectBarrier", null, typeof(AudioSource), typeof(SelectBarriUI));
		go.GetComponent<SelectBarriUI>().score = Textures("score", 8);
	}

	static void Score()
	{
		GameObject go = Make("Score", null, typeof(SocreUI));
		SocreUI ui = go.GetComponent<SocreUI>();
		// There are seven level textures, and scoreSound is an AudioSource added to the same
		// object after Make.
		ui.level = Textures("level", 7);
		ui.scoreSound = go.AddComponent<AudioSource>();
	}

	static void MainMenu()
	{
		// Tagged MainCamera so Camera.main finds it.
		Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
		GameObject menu = Make("MenuManipulator", null, typeof(AudioSource), typeof(SoundManager), typeof(RemoveAdd), typeof(MenuManipulator));
		GameObject entire = Make("EntireMenu", null, typeof(Animation));
		MenuManipulator m = menu.GetComponent<MenuManipulator>();
		m.entireMenu = entire;
		m.back = Make("Back", entire.transform);
		m.howToPlay = Make("HowToPlay", entire.transform);
		m.cloudsPos = Make("CloudsPos", null).transform;
		m.helpPos = Make("HelpPos", null).transform;
		menu.GetComponent<RemoveAdd>()._RemoveAdd = Make("RemoveAdd", entire.transform);
		string[] ids = { "sound", "toNextLevel", "levels", "play", "BackFromHow", "exit", "back1", "back2", "restart", "toMenu" };
		for (int i = 0; i < ids.Length; i++) {
			// Buttons lie in two rows of five, 100 apart from (40, 100). The fourth id, play, sits
			// at (340, 100) and restart at (340, 200), each with an 80 by 80 box around its
			// position. Since the stub camera's ray runs along z at the screen x and y, a ray at
			// (340, 100) hits play.
			GameObject button = Make("Button_" + ids[i], entire.transform, typeof(BoxCollider), typeof(ButtonId));
			button.GetComponent<ButtonId>().id = ids[i];
			button.transform.position = new Vector3(40 + (i % 5) * 100, 100 + (i / 5) * 100, 0);
			button.GetComponent<Collider>().size = new Vector3(80, 80, 1);
		}
	}

	/// <summary>
	/// Each name must be a public field of ChosePlayerInGame, since Game sets the model into that
	/// field by name through reflection.
	/// </summary>
	public static readonly string[] Skins = { "Danbo", "Hulk", "Captain", "Flash", "Ninja", "Hammer", "NinjaLady", "Police", "SuperKid", "Farmer", "SantaClaus" };

	static void Game()
	{
		GameObject player = Make("Danbo", null, typeof(CharacterController), typeof(AudioSource), typeof(FingerEvent),
			typeof(PlayerStatus), typeof(PlayerSound), typeof(ChosePlayerInGame));
		// Danbo starts 4 units up, and the stub controller grounds it at y 0.
		player.transform.position = new Vector3(0, 4, 0);
		// Danbo faces +x: MapCreate lays the first stretch along the heading and shifts it back one tile along -x.
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		player.GetComponent<PlayerSound>().background = Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
		ChosePlayerInGame chose = player.GetComponent<ChosePlayerInGame>();
		foreach (string skin in Skins) {
			// Each skin is a child model with its own Splash prefab for dying in water.
			GameObject model = Make(skin, player.transform, typeof(BoxCollider), typeof(Animation), typeof(PlayerAnimation), typeof(PlayerDie));
			model.GetComponent<PlayerDie>().dieInWaterEffect = Prefab("Splash", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			typeof(ChosePlayerInGame).GetField(skin).SetValue(chose, model);
		}

		// MapCreate and FingerEvent are linked both ways here. FingerEvent.Update calls mapCreate
		// when checking turns, so the link must exist before frames run.
		GameObject map = Make("MapCreate", null, typeof(MAPITEM), typeof(MapCreate), typeof(MapGuide), typeof(Score));
		map.GetComponent<MapCreate>().player = player;
		player.GetComponent<FingerEvent>().mapCreate = map.GetComponent<MapCreate>();
		MAPITEM items = map.GetComponent<MAPITEM>();
		// Nine straight prefabs, road0 to road8.
		items.road = new GameObject[9];
		for (int i = 0; i < 9; i++) items.road[i] = Prefab("road" + i);
		items.Troad = new[] { Prefab("Troad") };
		items.crossRoad = new[] { Prefab("crossRoad") };
		// Props and obstacles are PickItems whose ITEMTYPE is set in Item.
		items.prop = new[] { Item("bambooCopter", ITEMTYPE.BAMBOOCOPTER), Item("medicine", ITEMTYPE.MEDICINE), Item("postpone", ITEMTYPE.POSTPONE) };
		items.obstacle = new[] { Item("mushroom", ITEMTYPE.MUSHROOM), Item("fountain", ITEMTYPE.FOUNTAIN) };
		// FingerEvent.OnTriggerEnter knows the destination by the instance name
		// distination(Clone), so it must be placed as a copy of this prefab. The effect object is
		// its particle child.
		items.distination = Prefab("distination", typeof(BoxCollider));
		Make("effect", items.distination.transform, typeof(ParticleSystem));
		items.coin = Item("coin", ITEMTYPE.COIN);
		items.emptyObject = Prefab("emptyObject");
		items.terrain = new[] { Prefab("Grass") };

		GameObject ui = Make("GameUI", null, typeof(AudioSource), typeof(GameUI), typeof(MessageUI), typeof(PauseUI), typeof(NoTIme));
		ui.GetComponent<GameUI>().num = Textures("num", 10);
		// water and dieTrigger are root triggers at the same spot, 10 units below the origin.
		Trigger("water", null, new Vector3(0, -10, 0));
		Trigger("dieTrigger", null, new Vector3(0, -10, 0));
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		return Make(name, null, components).AsPrefab();
	}

	static GameObject Item(string name, ITEMTYPE type)
	{
		// An Item prefab has a trigger box, an AudioSource, an Animation and a PickItem whose
		// source is that same AudioSource.
		GameObject go = Prefab(name, typeof(BoxCollider), typeof(AudioSource), typeof(Animation), typeof(PickItem));
		go.GetComponent<Collider>().isTrigger = true;
		PickItem pick = go.GetComponent<PickItem>();
		pick.type = type;
		pick.source = go.GetComponent<AudioSource>();
		return go;
	}
}
