/*
 * Resets the engine's static state, builds a GameScene, then alternates between changing the scene
 * by hand and calling Play, which advances frames of 0.25 s and prints each watched line whose
 * text differs from the one last printed. The watches are closures over the scene's objects and
 * components, so each reads live state after every frame, and the first frame prints all of them
 * because seen starts as nulls. Changes come mostly from setting fields and active flags, calls on
 * the MogaManager, and SendMessage, whose default mode throws when no component on the object has
 * a method of that name. The last section calls a MouseSmoother directly, outside any frame.
 */
using System;
using System.Linq;
using UnityEngine;

// Plays the engine's part: builds the scene, runs its frames, acts as the player and the scene's
// other parts would, and prints each thing a player would see or hear as it changes.
Engine.Clear();
// Set after Engine.Clear, which resets multiTouchEnabled to false and empties PlayerPrefs; set
// before it, both would be lost.
Input.multiTouchEnabled = true;
PlayerPrefs.SetInt("RotationControl", 2);
// Built after Clear, which empties the object and pending lists that every new object and
// component joins.
GameScene s = new GameScene();
string[] handClips = { "Place1", "Place2", "Dig1", "Dig2", "HandIdle" };
string[] torchClips = { "Flame", "TorchWalk", "TorchIdle" };
Func<bool, string> onOff = on => on ? "on" : "off";
Func<GameObject, string> shown = o => o.active ? "shown" : "hidden";
GameObject[] sources = { s.mob, s.ambience, s.morning, s.splash, s.underwater, s.suit };
// One watch per sound source, then the fixed ones; their order is the order of lines within a
// frame, and with no step yet LastOrDefault gives null, so nothing follows "the last".
Func<string>[] watches = sources.Select(o => (Func<string>)(() => o.name + " sound: " + (o.audio.isPlaying ? o.audio.clip.name : "silent"))).Concat(new Func<string>[] {
	() => "crosshair: " + shown(s.crosshair),
	() => "MOGA window: " + (s.mogaWindow.active ? "open" : "closed") + ", sprites " + s.mogaSprite.spriteName + "/" + s.settingsSprite.spriteName + ", label \"" + s.mogaLabel.text + "\"",
	() => "touch buttons: " + s.jumpButton.color,
	() => "MOGA look " + onOff(s.mogaLook.enabled) + ", MOGA input " + onOff(s.mogaInput.enabled) + ", touch look " + onOff(s.touchLook.enabled)
		+ ", touch control " + onOff(s.touchControl.enabled) + ", tilt " + onOff(s.touchControl.tiltRotation) + ", joystick " + onOff(s.touchControl.joyRotation),
	() => "steps heard: " + s.walkSource.oneShots.Count + ", the last " + s.walkSource.oneShots.LastOrDefault()?.name,
	() => "hand plays: " + string.Join(", ", handClips.Where(s.hand.animation.IsPlaying)),
	() => "torch plays: " + string.Join(", ", torchClips.Where(s.torch.animation.IsPlaying)),
	() => "swimming " + onOff(s.motor.swimming.swimming) + ", sinking at " + s.motor.swimming.gravity + "/s, breath change " + s.breath.airBreathAdj + "/s",
	() => "diving suit " + shown(s.suitModel) + ", fuel counter " + (s.fuelCounter.active ? s.fuelLabel.text : "hidden"),
	() => "use button " + shown(s.useButton) + ", staff " + shown(s.summonTool) + ", notice \"" + s.noticeLabel.text + "\"",
	() => "scroll panel: " + (s.scrollPanel.active ? "open, scrollbar at " + s.panel.scrollValue : "closed"),
}).ToArray();
string[] seen = new string[watches.Length];

void Say(string line) {
	// Time.time right-aligned in seven characters with two decimals, e.g. 3 s prints as "[
	// 3.00s]".
	Console.WriteLine("[{0,7:F2}s] {1}", Time.time, line);
}
void Play(float seconds) {
	// Runs (int)(seconds * 4) frames, truncating: Play(1.5f) is 6 frames, Play(0.25f) one,
	// anything under 0.25 s none.
	for (int i = (int)(seconds * 4); i > 0; i--) {
		Engine.Frame(0.25f);
		for (int w = 0; w < watches.Length; w++) {
			string line = watches[w]();
			if (line != seen[w])
				Say(seen[w] = line);
		}
	}
}
void ShowPlace() {
	Say("player at " + s.player.transform.position + ", looking " + s.playerCamera.transform.localEulerAngles);
}

Play(3);
Say("-- the gun comes out");
s.gun.active = true;
Play(3);
s.gun.active = false;
Play(3);

Say("-- a MOGA Pro is plugged in, then its window is closed");
s.moga.PlugIn(1);
Play(1);
// Goes to the controller object, which holds both MogaManager and MOGACheck; it throws if neither
// has a CloseMogaWindow method.
s.mogaCheck.gameObject.SendMessage("CloseMogaWindow");
Play(1);

Say("-- the left stick pushed forward: walking from grass onto stone, then ice, then past the blocks");
ShowPlace();
s.moga.SetAxis(1, -1);
Play(5);
ShowPlace();
s.moga.SetAxis(1, -0.5f);
Play(1);
// GetDirection sums the latest direction of every input source, so this magnitude includes any
// other source still set.
Say("half stick: the motor moves at " + s.motor.GetDirection().magnitude + " of its speed");
s.moga.SetAxis(1, 0);
Say("-- the right stick turns the view, up as far as it goes");
s.moga.SetAxis(11, 1);
s.moga.SetAxis(14, -2);
Play(2);
ShowPlace();
Say("-- the inventory window opens with both sticks held");
s.moga.SetAxis(1, -1);
s.inventoryWindow.active = true;
Play(1);
Say("inventory window open:");
ShowPlace();
s.inventoryWindow.active = false;
s.moga.SetAxis(1, 0);
s.moga.SetAxis(11, 0);
s.moga.SetAxis(14, 0);
Play(1);

Say("-- climbing a ladder off the ground");
// CameraEffect counts steps only when grounded or climbing, and SetInputJump starts no jump while
// not grounded.
s.motor.grounded = false;
s.motor.climb.climb = true;
// Kept under its own "Ladder" key and added to the other sources: at speed 1, (0, 1, 0) over 6
// frames of 0.25 s lifts the player 1.5 units if the others are zero.
s.motor.SetInputMoveDirection("Ladder", new Vector3(0, 1, 0));
Play(1.5f);
// The motor keeps each source's last direction, so without this zero the player would keep rising.
s.motor.SetInputMoveDirection("Ladder", Vector3.zero);
s.motor.grounded = true;
s.motor.climb.climb = false;

Say("-- button 96 pressed ten times");
for (int i = 0; i < 10; i++) {
	// Held for one frame, then released for three, so every press starts with the button up.
	s.moga.Hold(96, true);
	Play(0.25f);
	Say("jump " + (i + 1) + ": " + (s.walkSource.isPlaying ? s.walkSource.clip.name + " sound" : "silent"));
	s.moga.Hold(96, false);
	Play(0.75f);
}

Say("-- the MOGA is unplugged (the saved rotation scheme is the joystick)");
s.moga.Unplug();
Play(1);
Say("-- MOGA keys hidden in the settings, a MOGA Pocket is plugged in and out");
// Engine.Call passes false only because the receiving method takes a parameter; a parameterless
// one would get no argument.
s.mogaCheck.gameObject.SendMessage("ShowKeys", false);
s.moga.PlugIn(0);
Play(0.5f);
s.moga.Unplug();
Play(0.5f);

Say("-- digging, then placing a block");
s.digger.percentage = 0.5f;
Play(0.5f);
s.digger.percentage = 0;
Play(0.5f);
s.hand.SendMessage("PlaceAnim");
Play(0.5f);

Say("-- into the water with the diving suit on, diving, surfacing, out again");
// CharacterMotor handles OnEnterWater by setting swimming, from which Breathe starts changing air
// and the motor sinks the player by swimming.gravity each second.
s.player.SendMessage("OnEnterWater");
s.suit.active = true;
Play(1);
s.player.SendMessage("OnWaterDive");
Play(24);
// Breathe clamps air to 0..100, so this never prints below 0 however long the dive.
Say("air left: " + s.breath.air);
s.player.SendMessage("OnWaterSurface");
Play(1);
s.player.SendMessage("OnLeaveWater");
Play(1);
s.suit.active = false;
Play(1);

Say("-- pause and resume buttons");
s.player.SendMessage("PauseGame");
Play(0.5f);
s.player.SendMessage("ResumeGame");
Play(0.5f);

Say("-- the summoner is equipped and used, then put away");
s.summoner.enabled = true;
Play(0.5f);
s.summoner.gameObject.SendMessage("Summon");
Play(0.5f);
s.summoner.enabled = false;
Play(0.5f);

Say("-- a list of 600 grows in the scroll panel, scrolled by 100, and the panel opens");
s.panel.contentHeight = 600;
// If the scrollbars are recalculated, 100 / (600 - 200) puts the bar at 0.25.
s.panel.scrolled = 100;
s.scrollPanel.active = true;
Play(0.5f);

Say("-- morning comes");
s.player.SendMessage("MorningSounds");
Play(4);

Say("-- background sound turned off, then on again for a long while");
s.settings.enableBackSound = false;
Play(2);
s.settings.enableBackSound = true;
// 1680 frames; only changed lines print, so a long run can print little.
Play(420);

Say("-- weighted mouse smoothing of three moves of (2, 0) at 60 frames a second:");
MouseSmoother smoother = new MouseSmoother();
smoother.Reset();
// No frame runs here, so Time.deltaTime is set by hand instead of keeping the 0.25 from the last
// frame, and Time.time stays fixed, giving the three lines one time stamp.
Time.deltaTime = 1 / 60f;
for (int i = 0; i < 3; i++) {
	Vector2 move = smoother.UpdateMouseLook(new Vector2(2, 0));
	Say("smoothed move (" + move.x + ", " + move.y + ")");
}
