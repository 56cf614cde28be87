/*
 * Edge-case rules for the same scene: crosshair visibility, restoring the saved control scheme,
 * the controller window, stick and view limits, smoother thresholds, step, jump and ambient
 * sounds, and running out of fuel in the diving suit. Like the job tests, each case starts from
 * the cleared scene that SceneTest provides.
 */
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest {
	[Fact]
	public void CrosshairShowsForTheControllerSplitTouchOrSingleTouch() {
		// Each of the three conditions in turn must keep the crosshair showing: a plugged-in
		// controller, split touch, and single touch.
		Input.multiTouchEnabled = true;
		s.moga.PlugIn(0);
		Run(3);
		Assert.True(s.crosshair.active);
		s.moga.Unplug();
		GameSettings.SplitTouchControls = true;
		Run(3);
		Assert.True(s.crosshair.active);
		GameSettings.SplitTouchControls = false;
		Input.multiTouchEnabled = false;
		Run(3);
		Assert.True(s.crosshair.active);
	}

	[Theory]
	[InlineData(0, true, false, false)]
	[InlineData(1, false, true, false)]
	[InlineData(2, false, false, true)]
	[InlineData(3, false, false, false)]
	public void UnplugRestoresTheSavedRotationScheme(int scheme, bool touchLook, bool tilt, bool joystick) {
		// The saved RotationControl value picks which touch rotation mode comes back after
		// unplugging. Value 3 turns all three modes off.
		PlayerPrefs.SetInt("RotationControl", scheme);
		s.moga.PlugIn(1);
		s.moga.Unplug();
		Assert.Equal(touchLook, s.touchLook.enabled);
		Assert.Equal(tilt, s.touchControl.tiltRotation);
		Assert.Equal(joystick, s.touchControl.joyRotation);
	}

	[Fact]
	public void HiddenKeysOrAnotherVersionOpenNoWindow() {
		// With keys hidden, plugging in must not open the window, though the sprite is still set.
		s.mogaCheck.gameObject.SendMessage("ShowKeys", false);
		s.moga.PlugIn(0);
		Assert.False(s.mogaWindow.active);
		Assert.Equal("Pocket", s.mogaSprite.spriteName);
		s.moga.Unplug();
		s.mogaCheck.gameObject.SendMessage("ShowKeys", true);
		// Version 2 turns on the controller input and look but opens no window, and it is reported
		// as a Pocket.
		s.moga.PlugIn(2);
		Assert.True(s.mogaInput.enabled && s.mogaLook.enabled);
		Assert.False(s.mogaWindow.active);
		Assert.Equal("MOGA Pocket connected", s.mogaLabel.text);
	}

	[Fact]
	public void StickIsSquaredTurnedByTheCameraAndStopsWhileTheInventoryIsOpen() {
		s.moga.PlugIn(1);
		s.mogaLook.enabled = false;
		s.playerCamera.transform.localEulerAngles = new Vector3(0, 90, 0);
		// Look is turned off first so that only the move stick acts. The stick value -0.5 squared
		// gives 0.25 forward, and the 90-degree yaw turns forward onto +x, so z stays at 0.
		s.moga.SetAxis(1, -0.5f);
		Engine.Frame(0.25f);
		Vector3 move = s.motor.GetDirection();
		Assert.Equal(0.25f, move.x, 4);
		Assert.Equal(0, move.z, 4);
		// With the inventory open, the move direction must drop to zero, not just be held at its
		// last value.
		s.inventoryWindow.active = true;
		Engine.Frame(0.25f);
		Assert.Equal(Vector3.zero, s.motor.GetDirection());
	}

	[Fact]
	public void ViewPitchStopsAtSixtyDegrees() {
		s.moga.PlugIn(1);
		// A strong pitch input held for two seconds would pass 60 degrees without a limit, so the
		// result shows the clamp.
		s.moga.SetAxis(14, -5);
		Run(2);
		Assert.Equal(-60, s.playerCamera.transform.localEulerAngles.x);
	}

	[Fact]
	public void SmoothersAccelerateOnlyAboveTheirThresholds() {
		Time.deltaTime = 1 / 60f;
		MouseSmoother weighted = new MouseSmoother();
		weighted.Reset();
		// Averages under 0.4 a frame, and under 0.1, move by the sensitivity alone.
		Assert.Equal(1.752, weighted.UpdateMouseLook(new Vector2(0.7f, 0)).x, 3);
		MouseSmoother2 timed = new MouseSmoother2();
		// 0.25 is 5 times 0.05, so no acceleration term was added here.
		Assert.Equal(0.25, timed.UpdateMouseLook(new Vector2(0.1f, 0), 0.05f).x, 4);
	}

	[Fact]
	public void NoStepSoundOnAnEmptyListOrAirButOnTheLadder() {
		// This position is chosen so that walking from it for two seconds plays no step sound.
		s.player.transform.position = new Vector3(0.5f, 1, 4.1f);
		Walk(0, 1);
		Run(2);
		Assert.Empty(s.walkSource.oneShots);
		// The player is off the ground but on the ladder, and a ladder step must still play.
		s.motor.grounded = false;
		s.motor.climb.climb = true;
		Run(0.5f);
		Assert.Equal("LadderStep", s.walkSource.oneShots[0].name);
	}

	[Fact]
	public void BackgroundSoundStartsAfterTwentySecondsAndStopsWhenTurnedOff() {
		// The last 0.25 s is split off so the test can check both sides of the 20-second mark.
		Run(19.75f);
		Assert.False(s.ambience.audio.isPlaying);
		Run(0.25f);
		Assert.True(s.ambience.audio.isPlaying);
		s.settings.enableBackSound = false;
		Run(1);
		Assert.False(s.ambience.audio.isPlaying);
	}

	[Fact]
	public void WaterAndMorningSounds() {
		s.player.SendMessage("MorningSounds");
		Assert.True(s.morning.audio.isPlaying);
		s.player.SendMessage("OnEnterWater");
		Assert.True(s.splash.audio.isPlaying);
		Run(1);
		// After diving, entering the water again plays the underwater sound in place of the
		// splash.
		s.player.SendMessage("OnWaterDive");
		s.player.SendMessage("OnEnterWater");
		Assert.True(s.underwater.audio.isPlaying);
		Assert.False(s.splash.audio.isPlaying);
		s.player.SendMessage("OnWaterSurface");
		Assert.False(s.underwater.audio.isPlaying);
		s.player.SendMessage("OnWaterDive");
		s.player.SendMessage("OnLeaveWater");
		Assert.False(s.underwater.audio.isPlaying);
	}

	/// <summary>
	/// Counts over 40 jumps how many set a clip on the walk source. The clip is cleared before each
	/// jump, and the loop advances 0.5 s between jumps.
	/// </summary>
	int JumpSounds(System.Action before) {
		int sounds = 0;
		for (int i = 0; i < 40; i++, Run(0.5f)) {
			s.walkSource.clip = null;
			before();
			s.player.SendMessage("OnJumped");
			if (s.walkSource.clip != null)
				sounds++;
		}
		return sounds;
	}

	[Fact]
	public void JumpSoundsOnOneJumpInFiveWhenNothingElsePlays() {
		// At one jump in five, 40 jumps average 8 sounds. The range 3 to 15 allows for the
		// randomness.
		Assert.InRange(JumpSounds(() => {}), 3, 15);
		// A step sound already playing must stop every jump sound.
		Assert.Equal(0, JumpSounds(() => s.walkSource.PlayOneShot(s.sounds.walkSounds.grassStep[0])));
		s.player.SendMessage("OnWaterDive");
		Assert.Equal(0, JumpSounds(() => {}));
		s.player.SendMessage("OnLeaveWater");
		s.settings.enableSound = false;
		Assert.Equal(0, JumpSounds(() => {}));
	}

	[Fact]
	public void DivingSuitStopsWithoutFuelAndPutsAllBackWhenTakenOff() {
		s.player.SendMessage("OnEnterWater");
		s.suit.active = true;
		Engine.Frame(0.25f);
		// Taking 3 fuel from a tank of 2 must fail, while taking exactly 2 empties it.
		Assert.False(s.collector.Collect("Fuel", 0, -3));
		Assert.True(s.collector.Collect("Fuel", 0, -2));
		Run(3);
		Assert.Equal(1, s.motor.swimming.gravity);
		Assert.False(s.suit.audio.isPlaying);
		// Taking the suit off must put breathing back to -5 and hide both the model and the fuel
		// counter.
		s.suit.active = false;
		Assert.Equal(-5, s.breath.airBreathAdj);
		Assert.False(s.suitModel.active || s.fuelCounter.active);
	}
}
