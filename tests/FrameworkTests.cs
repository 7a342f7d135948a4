/*
 * Exercises the building blocks that the screens use: the CheckSlider switch bound to a setting,
 * ColorManager palette easing and flashes, ColorFollower and ColorFader colouring, FontChooser
 * font choice and pixel snapping, and EncryptedPlayerPrefs. Each test starts the game through
 * GameTest, sets Input's fields to stand for touches, and steps the game with Engine.Frame.
 */
using System.IO;
using Spine;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest {
	[Fact]
	public void SettingsSwitchTogglesFlashesByTapAndSwipe() {
		Start();
		CheckSlider slider = Find<CheckSlider>("Flashes");
		// On the 1280 by 720 screen the pointer sits at the centre.
		Input.mousePosition = new Vector3(640, 360, 0);
		Tap("Flashes");
		Assert.False(ColorManager.flashes);
		// After sixty frames the knob has eased to the off position, with x at -0.59 and fg1 at
		// 0.2.
		Frames(60);
		Assert.Equal(-.59f, slider.knob.tc.localPosition.x, 2);
		Assert.Equal(.2f, slider.cf.color.fg1, 2);

		// A swipe: the pointer presses over the slider, moves 100 pixels right on a later frame
		// and is released, which turns the setting back on.
		Input.over = slider.gc;
		Input.down = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(740, 360, 0);
		Engine.Frame();
		Input.up = true;
		Frames(60);
		Assert.True(ColorManager.flashes);
		Assert.Equal(.59f, slider.knob.tc.localPosition.x, 2);
		Assert.Equal(.8f, slider.cf.color.fg1, 2);
	}

	[Fact]
	public void SliderWhosePropertyIsNotTypeSlashPropertyChangesNoSetting() {
		Start();
		GameObject g = new GameObject("Bad");
		// The object stays inactive until property and knob are set, so the slider has both when
		// it is enabled.
		g.SetActive(false);
		CheckSlider bad = g.AddComponent<CheckSlider>();
		// A dotted path instead of Type/Property must leave flashes at its default of true.
		bad.property = "Spine.ColorManager.flashes";
		bad.knob = Find<CheckSlider>("Flashes").knob;
		g.SetActive(true);
		Tap("Bad");
		Assert.True(ColorManager.flashes);
	}

	[Fact]
	public void ColorManagerEasesToThePaletteAndFlashesOnlyWhenOn() {
		Start();
		ColorManager.instance.index = 1;
		Frames(120);
		// After 120 frames palette 1 is reached, with bg1.b at 0.4.
		Assert.Equal(.4f, ColorManager.instance.current.bg1.b, 2);
		ColorManager.instance.Flash();
		Frames(2);
		Assert.Equal(Color.white, ColorManager.instance.current.bg1);

		// With flashes off, Flash leaves bg1 at the palette's 0.4.
		ColorManager.flashes = false;
		Frames(120);
		ColorManager.instance.Flash();
		Frames(2);
		Assert.Equal(.4f, ColorManager.instance.current.bg1.b, 2);
	}

	[Fact]
	public void ColorFollowerPaintsButtonTextCameraAndParticles() {
		Start();
		Assert.Equal(Color.white, Find<SpriteRenderer>("Rewarded").color);
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Input.over = GameObject.Find("Rewarded");
		Frames(1);
		// Hovering over the Rewarded button darkens it to half grey.
		Assert.Equal(new Color(.5f, .5f, .5f), Find<SpriteRenderer>("Rewarded").color);

		GameObject g = new GameObject("Effect");
		TextMesh text = g.AddComponent<TextMesh>();
		ParticleSystem particles = g.AddComponent<ParticleSystem>();
		ColorFollower follower = g.AddComponent<ColorFollower>();
		follower.color = new ColorFollower.ColorInfo();
		follower.color.white = 1;
		follower.color.alpha = .5f;
		Frames(1);
		Assert.Equal(new Color(1, 1, 1, .5f), text.color);
		Assert.Equal(new Color(1, 1, 1, .5f), particles.startColor);
		// With a Renderer present and changeParticleMaterial on, the material colour follows as
		// well.
		g.AddComponent<Renderer>().material = new Material();
		follower.changeParticleMaterial = true;
		Frames(1);
		Assert.Equal(new Color(1, 1, 1, .5f), g.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void ColorFaderWaitsItsDelayUnlessTouchedAndResetsOnEnable() {
		Start();
		GameObject g = new GameObject("Fade");
		g.SetActive(false);
		ColorFollower follower = g.AddComponent<ColorFollower>();
		follower.color = new ColorFollower.ColorInfo();
		follower.colorOver = new ColorFollower.ColorInfo();
		ColorFader fader = g.AddComponent<ColorFader>();
		fader.delay = 1;
		fader.resetOnEnable = fader.activateOnTouch = true;
		g.SetActive(true);
		// Within the one-second delay, 30 frames leave alpha at 0, while a held touch brings it to
		// 1 in 60 frames.
		Frames(30);
		Assert.Equal(0, follower.color.alpha);
		Input.held = true;
		Frames(60);
		Assert.Equal(1, follower.color.alpha, 1);

		g.SetActive(false);
		// Disabling and enabling again resets alpha to 0 and restarts the delay.
		g.SetActive(true);
		Frames(30);
		Assert.Equal(0, follower.color.alpha);
		Frames(60);
		Assert.True(follower.color.alpha > .9f);
	}

	[Fact]
	public void FontChooserPicksTheFontThatFitsTheScreenAndSnapsToPixels() {
		UnityEngine.Screen.height = 1440;
		Program.Build();
		FontChooser chooser = Find<FontChooser>("MissionBox");
		chooser.move = chooser.pointFiltering = true;
		chooser.tc.localPosition = new Vector3(.01f, 0, 0);
		Engine.Frame();
		Assert.Equal(64, chooser.txt.font.fontSize);
		Assert.Equal(.05f, chooser.txt.characterSize, 4);
		Assert.Same(chooser.txt.font.material, chooser.rc.material);
		Assert.Equal(FilterMode.Point, chooser.txt.font.material.mainTexture.filterMode);
		// The test takes 144 screen pixels per world unit and expects the position to land on a
		// whole pixel.
		float pixels = chooser.tc.position.x * 144;
		Assert.Equal(System.Math.Round(pixels), pixels, 2);
	}

	[Fact]
	public void EncryptedPrefsRoundTripUnreadableAndReadTheDefaultWhenTheyDoNotDecrypt() {
		EncryptedPlayerPrefs.SetInt("coins", 1234);
		Assert.Equal(1234, EncryptedPlayerPrefs.GetInt("coins", 0));
		// The saved file must not hold the value as plain text.
		Assert.DoesNotContain("1234", File.ReadAllText(Path.Combine(Application.persistentDataPath, "prefs.json")));
		PlayerPrefs.SetString("coins", "not encrypted");
		// A stored value that does not decrypt gives the default, 7.
		Assert.Equal(7, EncryptedPlayerPrefs.GetInt("coins", 7));
	}
}
