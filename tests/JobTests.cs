/*
 * Scene-level tests drive the example game and check what the player sees and hears. Each test
 * class derives from SceneTest, which gives it a freshly cleared engine with the scene already
 * through its first frame. Tests push input through the controller stub, the motor or SendMessage,
 * advance time with Run or Engine.Frame, and then assert on object state. Engine, GameSettings,
 * Input and Time are static and shared by every test, so parallel test runs are switched off.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene from a cleared engine, after its first frame.
public abstract class SceneTest {
	protected GameScene s;

	/// <summary>
	/// xUnit builds a new instance for every test, so each test starts from Engine.Clear.
	/// SplitTouchControls is static and some tests change it, so it is reset here before the scene
	/// is built.
	/// </summary>
	protected SceneTest() {
		Engine.Clear();
		GameSettings.SplitTouchControls = false;
		s = new GameScene();
		// Runs one frame so that the scene's start-up work has happened before any test code runs.
		Engine.Frame(0.25f);
	}

	/// <summary>
	/// Always passes the same 0.25 s step as the constructor's frame. Test timings such as 4.75
	/// followed by 0.25 are multiples of that step, so each threshold falls on a step boundary.
	/// </summary>
	protected static void Run(float seconds) {
		Engine.Run(seconds, 0.25f);
	}

	protected void Walk(float x, float z) {
		s.motor.SetInputMoveDirection("Test", new Vector3(x, 0, z));
	}
}

// Writes down the messages that reach its object.
public class Receiver : MonoBehaviour {
	/// <summary>
	/// Holds message names in the order they arrived, so a test can check both the order and that
	/// no message came twice.
	/// </summary>
	public List<string> heard = new List<string>();
	void OnJumped() { heard.Add("OnJumped"); }
	/// <summary>
	/// SendMessage finds these methods by name, so they can stay private.
	/// </summary>
	void Enable() { heard.Add("Enable"); }
	void Disable() { heard.Add("Disable"); }
}

public class JobTests : SceneTest {
	[Fact]
	public void CrosshairFollowsTheWeaponsEveryThreeSeconds() {
		Input.multiTouchEnabled = true;
		// Three seconds are allowed so that at least one periodic check runs before each
		// assertion.
		Run(3);
		Assert.False(s.crosshair.active);
		s.bow.active = true;
		Run(3);
		Assert.True(s.crosshair.active);
	}

	[Fact]
	public void ControllerSwitchesBetweenMogaAndTouch() {
		s.moga.PlugIn(0);
		// The jump button takes one of mogaCheck's two colours: the inactive colour while the
		// controller is plugged in and the active colour after it is unplugged.
		Assert.Equal(s.mogaCheck.inActive, s.jumpButton.color);
		Assert.True(s.mogaLook.enabled && s.mogaInput.enabled && s.mogaWindow.active && s.mogaSprite.gameObject.active);
		Assert.False(s.touchLook.enabled || s.touchControl.enabled);
		Assert.Equal("Pocket", s.mogaSprite.spriteName);
		Assert.Equal("Pocket", s.settingsSprite.spriteName);
		Assert.Equal("MOGA Pocket connected", s.mogaLabel.text);
		// The window is closed by message, the same way the scene's own UI would close it.
		s.mogaCheck.gameObject.SendMessage("CloseMogaWindow");
		Assert.False(s.mogaWindow.active);

		s.moga.PlugIn(1);
		Assert.Equal("MOGA Pro connected", s.mogaLabel.text);
		s.moga.Unplug();
		Assert.Equal(s.mogaCheck.active, s.jumpButton.color);
		Assert.False(s.mogaLook.enabled || s.mogaInput.enabled || s.mogaWindow.active);
		Assert.True(s.touchLook.enabled && s.touchControl.enabled);
	}

	[Fact]
	public void ControllerStickMovesAndButtonJumpsOnce() {
		Receiver receiver = s.player.AddComponent<Receiver>();
		s.moga.PlugIn(1);
		s.moga.SetAxis(1, -1);
		// The button is held down for the whole second, yet the receiver must hear OnJumped only
		// once.
		s.moga.Hold(96, true);
		Run(1);
		Assert.Equal(1, s.motor.GetDirection().z);
		// With the stick fully forward for one second, the player ends 1.25 units along z.
		Assert.Equal(1.25f, s.player.transform.position.z);
		Assert.Equal(new[] { "OnJumped" }, receiver.heard);
	}

	[Fact]
	public void ControllerTurnsTheViewUntilTheInventoryOpens() {
		s.moga.PlugIn(1);
		s.moga.SetAxis(11, 1);
		Run(1);
		// The yaw reached so far is saved, so the test can show it stays unchanged while the
		// inventory is open.
		float turned = s.playerCamera.transform.localEulerAngles.y;
		Assert.True(turned > 0);
		s.inventoryWindow.active = true;
		Run(1);
		Assert.Equal(turned, s.playerCamera.transform.localEulerAngles.y);
	}

	[Fact]
	public void MobSoundsAfterFiveSeconds() {
		Run(4.75f);
		Assert.False(s.mob.audio.isPlaying);
		Run(0.25f);
		Assert.True(s.mob.audio.isPlaying);
		Assert.Contains(s.mob.audio.clip, s.mob.GetComponent<MobsSoundController>().sounds);
	}

	[Fact]
	public void WeightedSmootherAveragesAndAccelerates() {
		MouseSmoother smoother = new MouseSmoother();
		// Reset runs before the first update so that the weighted history starts empty.
		smoother.Reset();
		Time.deltaTime = 1 / 60f;
		// Each older move weighs half the one after it; the average's own size adds to the sensitivity.
		Assert.Equal(6.007, smoother.UpdateMouseLook(new Vector2(2, 0)).x, 3);
		Assert.Equal(9.762, smoother.UpdateMouseLook(new Vector2(2, 0)).x, 3);
	}

	[Fact]
	public void TimeAveragedSmootherBlendsBySeconds() {
		MouseSmoother2 smoother = new MouseSmoother2();
		// Half of 0.5 a frame for 0.05 s, times sensitivity 5 plus the 0.5 of acceleration.
		Assert.Equal(2.75, smoother.UpdateMouseLook(new Vector2(1, 0), 0.05f).x, 4);
		// The same input after Reset must give the same 2.75, which shows Reset brings back the
		// starting state.
		smoother.Reset();
		Assert.Equal(2.75, smoother.UpdateMouseLook(new Vector2(1, 0), 0.05f).x, 4);
	}

	[Fact]
	public void PauseTurnsTouchControlOffAndOn() {
		s.player.SendMessage("PauseGame");
		Assert.False(s.touchControl.enabled);
		s.player.SendMessage("ResumeGame");
		Assert.True(s.touchControl.enabled);
	}

	[Fact]
	public void HandPlacesAndDigsWithTheAssignedDigger() {
		Animation hand = s.hand.animation;
		s.hand.SendMessage("PlaceAnim");
		Assert.True(hand.IsPlaying("Place1") || hand.IsPlaying("Place2"));
		// A digger at 0.01 must not start a dig animation, and the hand should fall back to idle.
		s.digger.percentage = 0.01f;
		Run(1);
		Assert.False(hand.IsPlaying("Dig1") || hand.IsPlaying("Dig2"));
		Assert.True(hand.IsPlaying("HandIdle"));
		// The idle clip is expected on layer -1.
		Assert.Equal(-1, hand["HandIdle"].layer);

		GameObject shovel = new GameObject("Shovel");
		shovel.AddComponent<Digger>().percentage = 0.5f;
		s.hand.GetComponent<PlaceAnimation>().AssignDigger(shovel);
		Engine.Frame(0.25f);
		// Dig1 or Dig2 can play, so the test records whichever one started and then checks that it
		// is still playing two seconds later.
		string dig = hand.IsPlaying("Dig1") ? "Dig1" : "Dig2";
		Run(2);
		Assert.True(hand.IsPlaying(dig));
	}

	[Fact]
	public void StepsSoundAsTheBlockUnderFoot() {
		Walk(0, 1);
		Run(1.5f);
		// TrimEnd strips a trailing 1 or 2 so that numbered variants of the same step clip compare
		// as one name.
		Assert.Equal(new[] { "GrassStep", "GrassStep", "StoneStep" }, s.walkSource.oneShots.Select(c => c.name.TrimEnd('1', '2')));
	}

	[Fact]
	public void OpenedPanelUpdatesItsScrollbarAtTheFrameEnd() {
		s.panel.contentHeight = 600;
		s.panel.scrolled = 100;
		s.scrollPanel.active = true;
		// The scrollbar only updates at the end of a frame, so one frame must pass before the
		// value can be read.
		Engine.Frame(0.25f);
		Assert.Equal(0.25f, s.panel.scrollValue);
	}

	[Fact]
	public void DivingSuitDrivesOnFuel() {
		s.player.SendMessage("OnEnterWater");
		s.summoner.tool = s.suit;
		s.summoner.enabled = true;
		// One frame lets the suit take effect, and it then starts with 2 units of fuel.
		Engine.Frame(0.25f);
		Assert.Equal("Fuel: [00FF00]2", s.fuelLabel.text);
		Assert.Equal(100, s.breath.airBreathAdj);
		Assert.True(s.suitModel.active && s.fuelCounter.active && s.suit.audio.isPlaying);
		Assert.Equal(0.25f, s.motor.swimming.gravity);
		// Ten seconds of driving use up exactly one unit of fuel.
		Run(10);
		Assert.Equal("Fuel: [00FF00]1", s.fuelLabel.text);
	}

	[Fact]
	public void SummonerShowsItsToolAndOnlyNotifies() {
		Receiver tool = s.summonTool.AddComponent<Receiver>();
		GameObject glow = new GameObject("Glow");
		glow.transform.parent = s.summonTool.transform;
		Receiver child = glow.AddComponent<Receiver>();
		// Turning the summoner on must show both the use button and the tool.
		s.summoner.enabled = true;
		Assert.True(s.useButton.active && s.summonTool.active);
		s.summoner.gameObject.SendMessage("Summon");
		Assert.Equal("Only in the full version", s.noticeLabel.text);
		Assert.Equal(Color.red, s.noticeLabel.color);
		s.summoner.enabled = false;
		Assert.False(s.useButton.active);
		// The tool hears Enable and then Disable, but its child hears only Disable, so only
		// Disable reaches objects below the tool.
		Assert.Equal(new[] { "Enable", "Disable" }, tool.heard);
		Assert.Equal(new[] { "Disable" }, child.heard);
	}

	[Fact]
	public void TorchBurnsWalksAndGoesOutInWater() {
		Animation torch = s.torch.animation;
		Assert.Equal(1, torch["Flame"].layer);
		Assert.True(torch.IsPlaying("Flame") && torch.IsPlaying("TorchIdle"));
		Walk(0, 1);
		Engine.Frame(0.25f);
		Assert.True(torch.IsPlaying("Flame") && torch.IsPlaying("TorchWalk") && !torch.IsPlaying("TorchIdle"));
		s.player.SendMessage("OnEnterWater");
		Assert.False(torch.IsPlaying("Flame"));
		s.player.SendMessage("OnLeaveWater");
		Assert.True(torch.IsPlaying("Flame"));
	}
}
