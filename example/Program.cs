/*
 * Builds the whole scene under an inactive root and turns it on once at the end of Build, so each
 * component's Awake and OnEnable run with every field already wired. Main then writes stored
 * values, runs frames, taps buttons and raises the dialog event as a person's answer, printing
 * what the home screen shows. The helpers below each make a named child with one component, or
 * fill in placeholder colors, fonts and blank textures.
 */
using System;
using System.Threading;
using UnityEngine;
using Spine;
using Prime31;

// The start: builds in code the scene that the engine would load, runs frames as the engine would
// and taps as a person would, then ends. Art is a blank placeholder.
public static class Program {
	public static int Main () {
		Build();
		// lookup is filled by VarManager.Awake when Build activates the scene, so these writes
		// must come after Build.
		VarManager.lookup["score"].lastValue = 123;
		VarManager.lookup["score"].highestValue = 456;
		// About 120 frames of 1/60 s. The first frame calls Start on each live component;
		// BackBone's Start shows the first screen, Home, and calls the billing and game-services
		// Init.
		Run(2);
		Console.WriteLine("Cross promo: " + (GameObject.Find("Loading") == null ? "shown" : "not loaded"));
		Engine.Tap(GameObject.Find("Rewarded"));
		EtceteraAndroidManager.alertButtonClickedEvent("Yes");
		Run(0.5f);
		Console.WriteLine("Mission: " + HomeScreen.instance.missionBox.txt.text);
		Engine.Tap(GameObject.Find("Tweet"));
		Engine.Tap(GameObject.Find("CrossPromo"));
		// Read through GetKeyUp by BackBone.Update in this one frame, which clears it at its end;
		// the current screen then gets Exit.
		Input.keyUp = KeyCode.Escape;
		Engine.Frame();
		EtceteraAndroidManager.alertButtonClickedEvent("Yes");
		return 0;
	}

	static void Run (float seconds) {
		for(float t = 0; t < seconds; t += 1f / 60) {
			Engine.Frame();
			Thread.Sleep(16);
		}
	}

	public static void Build () {
		GameObject scene = new GameObject("Scene");
		// Kept inactive while building, because AddComponent runs Awake and OnEnable only on
		// objects active in the hierarchy; every component waits for SetActive(true) at the end.
		scene.SetActive(false);
		Transform s = scene.transform;

		Camera camera = Add<Camera>("Main Camera", s);
		camera.transform.localPosition = new Vector3(0, 0, -10);
		Paint(camera.gameObject);

		ColorManager colors = Add<ColorManager>("ColorManager", s);
		colors.defaultColor = new ColorManager.Colors();
		ColorManager.Colors blue = new ColorManager.Colors();
		blue.bg1 = new Color(.1f, .2f, .4f);
		colors.colors = new ColorManager.Colors[] { new ColorManager.Colors(), blue };

		BackBone backBone = Add<BackBone>("BackBone", s);
		BackBone.FontSet fontSet = new BackBone.FontSet();
		fontSet.name = "Main";
		fontSet.fonts = new BackBone.FontSet.FontDefinition[] { FontDefinition(16), FontDefinition(32), FontDefinition(64) };
		backBone.fontSets = new BackBone.FontSet[] { fontSet };

		Add<AdManager>("AdManager", s);
		VarManager vars = Add<VarManager>("VarManager", s);
		// Names are set before activation because Awake keys lookup by name.
		vars.vars = new VarManager.Var[] { new VarManager.Var(), new VarManager.Var() };
		vars.vars[0].name = "score";
		vars.vars[1].name = "games";
		string[] missions = { "Score 10 points", "Play 5 games", "Score 50 points" };
		// Missions register in activation order, which follows child order, so "Score 10 points"
		// is mission 0 and the first current one.
		foreach(string m in missions) Add<Mission>(m, s).description = m;
		Add<Unlockable>("Blue palette", s).missionsNeeded = 1;
		Achievement achievement = Add<Achievement>("Achievement", s);
		achievement.id = "YOUR_ACHIEVEMENT_ID";
		achievement.missionsNeeded = 1;

		HomeScreen home = Add<HomeScreen>("Home", s);
		Spine.Screen hud = Add<Spine.Screen>("HUD", s);
		// Turned off before the root turns on, so the HUD's components are not awoken until it is
		// shown.
		hud.gc.SetActive(false);
		backBone.screens = new Spine.Screen[] { home, hud };
		home.scroller = Add<PageScroller>("Pages", home.tc);
		home.scroller.pageSize = 12.8f;
		home.missionBox = Add<MissionBox>("MissionBox", home.scroller.tc);
		// MissionBox.OnEnable writes to this TextMesh, so it must exist before activation;
		// fonts[1] is the size-32 font.
		TextMesh text = home.missionBox.gc.AddComponent<TextMesh>();
		text.font = fontSet.fonts[1].font;
		text.characterSize = .1f;
		home.missionBox.gc.AddComponent<Renderer>();
		home.missionBox.gc.AddComponent<FontChooser>().setName = "Main";

		Button("Rewarded", home.scroller.tc).action = "AdManager/Rewarded";
		Button("Tweet", home.scroller.tc).action = "TwitterWrapper/TweetAction";
		// This button has no action, so a tap sends Click to every component of its object, the
		// CrossPromo included.
		CrossPromo promo = Button("CrossPromo", home.scroller.tc).gc.AddComponent<CrossPromo>();
		promo.loading = Add<BaseClass>("Loading", promo.tc);
		promo.spriteContainer = Add<BaseClass>("PromoImage", promo.tc);
		Paint(promo.spriteContainer.gc);
		promo.fader = promo.spriteContainer.gc.AddComponent<ColorFader>();
		promo.fader.fadeAlphaTo = 0;

		CheckSlider slider = Add<CheckSlider>("Flashes", home.scroller.tc);
		slider.property = "Spine.ColorManager/flashes";
		Paint(slider.gc);
		slider.knob = Add<BaseClass>("Knob", slider.tc);
		Paint(slider.knob.gc);
		slider.colorOn = Info(.8f);
		slider.colorOff = Info(.2f);
		slider.colorKnobOn = Info(1);
		slider.colorKnobOff = Info(.5f);

		ImageComposer composer = Add<ImageComposer>("ImageComposer", s);
		composer.original = Blank(800, 400, Color.black);
		composer.digits = new Sprite[10];
		for(int i = 0; i < 10; i++) composer.digits[i] = Sprite.Create(Blank(20, 30, Color.white), new Rect(0, 0, 20, 30), new Vector2(.5f, .5f));

		scene.SetActive(true);
	}

	static T Add<T> (string name, Transform parent) where T : Component, new() {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g.AddComponent<T>();
	}

	static Button Button (string name, Transform parent) {
		Button button = Add<Button>(name, parent);
		Paint(button.gc);
		return button;
	}

	static void Paint (GameObject g) {
		g.AddComponent<SpriteRenderer>();
		ColorFollower follower = g.AddComponent<ColorFollower>();
		follower.color = Info(1);
		follower.colorOver = Info(.5f);
	}

	static ColorFollower.ColorInfo Info (float fg1) {
		ColorFollower.ColorInfo info = new ColorFollower.ColorInfo();
		info.fg1 = fg1;
		return info;
	}

	static BackBone.FontSet.FontDefinition FontDefinition (int size) {
		BackBone.FontSet.FontDefinition d = new BackBone.FontSet.FontDefinition();
		d.size = size;
		d.font = new Font();
		d.font.fontSize = size;
		d.font.material = new Material();
		// Each texture is a square of 8 × size: 128, 256 and 512 pixels for the three sizes.
		d.font.material.mainTexture = Blank(size * 8, size * 8, Color.white);
		return d;
	}

	public static Texture2D Blank (int width, int height, Color color) {
		Texture2D t = new Texture2D(width, height);
		Color[] pixels = new Color[width * height];
		for(int i = 0; i < pixels.Length; i++) pixels[i] = color;
		t.SetPixels(pixels);
		return t;
	}
}
