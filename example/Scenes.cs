// The scenes the game loads, built out of plain objects as the Unity editor would hold them: boxes
// with colliders, text meshes and silent clips stand in for the art.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>The tappable objects of the loaded scene.</summary>
	public static readonly List<GameObject> Buttons = new List<GameObject>();

	/// <summary>
	/// SelectLevel and LevelsScreen share one builder. The lambdas ignore i, so Level1 to Level3
	/// build the same scene, and so do the three intro scenes, which differ from them only in
	/// isIntro.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("MainMenu", MainMenu);
		Engine.RegisterScene("Help", Help);
		Engine.RegisterScene("SelectLevel", SelectLevelScreen);
		Engine.RegisterScene("LevelsScreen", SelectLevelScreen);
		Engine.RegisterScene("iTweenSamples", Samples);
		for (int i = 1; i <= 3; i++)
		{
			Engine.RegisterScene("IntroVideo_Level" + i, () => Level(true));
			Engine.RegisterScene("Level" + i, () => Level(false));
		}
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent, or world
	/// coordinates for a root object.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Box(string name, GameObject parent, float x, float y, float z, Vector3 size, string tag = null)
	{
		GameObject go = Obj(name, parent, x, y, z, tag);
		// The collider keeps its default centre, so a box is centred on its position.
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// A button is a 1.2 by 1.2 by 0.2 box, registered in Buttons so that Host can tap it and the
	/// level can give it a ButtonPressScript.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		GameObject go = Box(name, parent, x, y, z, new Vector3(1.2f, 1.2f, 0.2f), tag);
		Buttons.Add(go);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text = "")
	{
		TextMesh t = Obj(name, parent, x, y, z).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static AudioSource Source(string name, GameObject parent, float length, bool loop = false)
	{
		AudioSource a = Obj(name, parent, 0, 0, 0).AddComponent<AudioSource>();
		a.clip = new AudioClip(name, length);
		a.loop = loop;
		return a;
	}

	static Camera Cam(string name, GameObject parent, float x, float y, float z, string tag = null)
	{
		return Obj(name, parent, x, y, z, tag).AddComponent<Camera>();
	}

	/// <summary>
	/// Deactivates the object and returns it, so the call can wrap the expression that creates it.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Makes a prefab whose ParticleSystem plays on awake; Engine.Clone starts it when an active
	/// copy is instantiated.
	/// </summary>
	static GameObject Effect(string name)
	{
		GameObject go = Engine.Prefab(name);
		go.AddComponent<ParticleSystem>().playOnAwake = true;
		return go;
	}

	/// <summary>
	/// Creates eight sources as children of one object, and only BackgroundMusic and
	/// EnemyFiringSound loop.
	/// </summary>
	static SoundManager Sounds(string name)
	{
		GameObject go = Obj(name, null, 0, 0, 0);
		SoundManager s = go.AddComponent<SoundManager>();
		s.SniperBulletSound = Source("SniperBulletSound", go, 1);
		s.AK47Sound = Source("AK47Sound", go, 1);
		s.BackgroundMusic = Source("BackgroundMusic", go, 60, true);
		s.ClickSounds = Source("ClickSounds", go, 0.2f);
		s.EnemyFiringSound = Source("EnemyFiringSound", go, 1, true);
		s.ReloadingSound = Source("ReloadingSound", go, 1);
		s.MagazineEject = Source("MagazineEject", go, 0.5f);
		s.MagazineInsert = Source("MagazineInsert", go, 0.5f);
		return s;
	}

	static void MainMenu()
	{
		// Each builder clears Buttons before making its own buttons.
		Buttons.Clear();
		Cam("Main Camera", null, 0, 0, -10, "MainCamera");
		GameObject menu = Obj("MainMenu", null, 0, 0, 0);
		AudioSource music = menu.AddComponent<AudioSource>();
		music.clip = new AudioClip("MenuMusic", 60);
		music.loop = true;
		MainMenuScript m = menu.AddComponent<MainMenuScript>();
		m.ButtonPressSound = new AudioClip("ButtonPress", 0.2f);
		// The loading text sits at z −2, nearer the camera at z −10 than the buttons, and starts
		// hidden.
		m.LoadingLayer = Hidden(Text("LoadingLayer", null, 0, 0, -2, "Loading...").gameObject);
		m.PlayButton = Button("PlayButton", null, 0, 1.5f, 0, "PlayButton");
		Button("HelpButton", null, 0, 0, 0, "HelpButton");
		// The On and Off buttons of each pair share one spot and one tag, and both are created
		// active. tap finds each by its own name.
		m.SoundOnButton = Button("Sound On", null, -4, -3, 0, "SoundButton");
		m.SoundOffButton = Button("Sound Off", null, -4, -3, 0, "SoundButton");
		m.MusicOnButton = Button("Music On", null, -2, -3, 0, "MusicButton");
		m.MusicOffButton = Button("Music Off", null, -2, -3, 0, "MusicButton");
		m.RateButton = Button("Rate", null, 2, -3, 0, "RateButton");
		m.LeaderBoard = Button("LeaderBoard", null, 4, -3, 0, "LeaderboardButton");
		Button("Stats", null, 5, 3, 0, "StatsButton");
		m.RateLayer = Hidden(Text("RateLayer", null, 0, 1.5f, -1, "Rate us").gameObject);
		// These two buttons start inactive along with RateLayer, yet they are in Buttons.
		Button("Like it", m.RateLayer, -1.5f, 0, 0, "LikeItButton");
		Button("Cancel", m.RateLayer, 1.5f, 0, 0, "CancelButton");
		Obj("EventBroadcaster", null, 0, 0, 0).AddComponent<EventBroadcaster>();
		Sounds("Sounds");
		// Host.Show lists this background among the moving objects, because it carries
		// SmoothTouchMovement.
		Obj("Background", null, 0, 0, 5).AddComponent<SmoothTouchMovement>();
	}

	static void Help()
	{
		Buttons.Clear();
		Cam("Main Camera", null, 0, 0, -10, "MainCamera");
		Obj("HelpScreen", null, 0, 0, 0).AddComponent<HelpScreenScript>();
		Button("BackButton", null, -6, 4, 0, "BackButton");
		TextMesh text = Text("HelpText", null, 0, 0, 0, "How to play");
		text.gameObject.AddComponent<TypeWritterText>();
	}

	static void SelectLevelScreen()
	{
		Buttons.Clear();
		// The camera sits closer here, at z −8, with a 40° field of view.
		Cam("Main Camera", null, 0, 0, -8, "MainCamera").fieldOfView = 40;
		GameObject screen = Obj("SelectLevel", null, 0, 0, 0);
		SelectLevel s = screen.AddComponent<SelectLevel>();
		s.levels = Obj("Levels", null, 0, 0.5f, 0);
		// The first three entries are 2.4 apart. A 3.0 gap follows, to 5.4, and then 2.4 steps
		// again.
		float[] xs = { -2.4f, 0, 2.4f, 5.4f, 7.8f, 10.2f };
		for (int i = 0; i < 6; i++)
		{
			// Level entries are plain objects without colliders, added straight to Buttons. Host
			// taps them at their position, since Center falls back to it.
			GameObject level = Obj("Level" + (i + 1), s.levels, xs[i], 0, 0);
			Buttons.Add(level);
			// Each Lock sits 0.1 nearer the camera than its level.
			Obj("Lock", level, 0, 0, -0.1f);
		}
		Button("LeftNavigation", null, -3.8f, -2, 0);
		Button("RightNavigation", null, 3.8f, -2, 0);
		Button("BackButton", null, -3.8f, 2.3f, 0);
		s.LoadingView = Hidden(Text("LoadingView", null, 0, 0, -1, "Loading...").gameObject);
		// The character starts on its initial marker, and the final marker is 6 units to the
		// right.
		s.AnimationCharacter = Obj("AnimationCharacter", null, -3, -2.5f, 0);
		s.AnimaInitialPosition = Obj("AnimaInitialPosition", null, -3, -2.5f, 0);
		s.AnimaFinalPosition = Obj("AnimaFinalPosition", null, 3, -2.5f, 0);
	}

	static void Samples()
	{
		Buttons.Clear();
		Cam("Main Camera", null, 0, 0, -10, "MainCamera");
		Box("MoveSample", null, -2, 0, 0, Vector3.one).AddComponent<MoveSample>();
		Box("RotateSample", null, 2, 0, 0, Vector3.one).AddComponent<RotateSample>();
		Obj("SampleInfo", null, 0, 0, 0).AddComponent<SampleInfo>();
	}
}
