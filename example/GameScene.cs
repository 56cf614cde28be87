/*
 * Builds the whole scene in the constructor: Make creates each named object, AddComponent attaches
 * its scripts, and the fields of one script are pointed at objects and components of others.
 * Components added here do not wake until the first Engine.Frame, so every reference and flag set
 * below is in place before any Awake, OnEnable or Start runs. Objects and components that begin
 * off are switched off while still unawake, which sends no OnDisable. Their scripts still get
 * Awake on the first frame, but no OnEnable or Start until they are shown or enabled. The public
 * fields expose what the example pokes and watches.
 */
using UnityEngine;
using Blocksters.Terrain.chunk;

/// <summary>
/// The scene that the scripts are written for, built in code and with its fields set as the engine
/// would load it; the clips are blank placeholders. The example plays it, and so do the tests.
/// </summary>
public class GameScene {
	public GameObject player, playerCamera, inventoryWindow, mogaWindow, crosshair, gun, bow, torch, hand;
	public GameObject suit, suitModel, fuelCounter, summonTool, useButton, scrollPanel, mob;
	public GameObject ambience, morning, underwater, splash;
	public GameSettings settings;
	public InventoryCollector collector;
	public CharacterMotor motor;
	public Breathe breath;
	public TouchControl touchControl;
	public TouchLook touchLook;
	public MOGALook mogaLook;
	public MOGAInput mogaInput;
	public MogaManager moga;
	public MOGACheck mogaCheck;
	public UISlicedSprite jumpButton, mogaSprite, settingsSprite;
	public UILabel mogaLabel, fuelLabel, noticeLabel;
	public AudioSource walkSource;
	public PlayerSoundController sounds;
	public Digger digger;
	public Summoner summoner;
	public UIDraggablePanel panel;

	public GameScene() {
		settings = Make("Settings", "Settings").AddComponent<GameSettings>();

		GameObject inventoryObject = Make("Inventory", "Inventory");
		inventoryWindow = Make("InventoryWindow");
		// Inventory.isWindowOpen returns this flag, so the inventory starts closed.
		inventoryWindow.active = false;
		Inventory inventory = inventoryObject.AddComponent<Inventory>();
		inventory.window = inventoryWindow;
		collector = inventoryObject.AddComponent<InventoryCollector>();
		// Stores two under the key "Fuel:0"; a later Collect with a negative amount can take at
		// most these two before it returns false.
		collector.Collect("Fuel", 0, 2);

		player = Make("Player", "Player");
		// CharacterMotor.Update moves this position each frame by the summed input direction times
		// speed times Time.deltaTime.
		player.transform.position = new Vector3(0.5f, 1, 0.5f);
		motor = player.AddComponent<CharacterMotor>();
		touchControl = player.AddComponent<TouchControl>();
		player.AddComponent<Pause>();
		// Breathe.Awake takes the CharacterMotor from this same object on the first frame, so the
		// motor has to live on the player.
		breath = player.AddComponent<Breathe>();
		walkSource = player.AddComponent<AudioSource>();

		// Camera.mainCamera returns the Camera on the first active object with this tag.
		playerCamera = Make("Camera", "MainCamera");
		playerCamera.AddComponent<Camera>();
		touchLook = playerCamera.AddComponent<TouchLook>();
		mogaLook = playerCamera.AddComponent<MOGALook>();
		// Switched off before any frame, so no OnDisable is sent; the example prints this flag
		// beside those of the other look and input components.
		mogaLook.enabled = false;
		CameraEffect cameraEffect = playerCamera.AddComponent<CameraEffect>();
		// CameraEffect counts head-bob steps only while this motor has a non-zero direction and is
		// grounded or climbing.
		cameraEffect.motor = motor;

		GameObject controller = Make("MOGA");
		moga = controller.AddComponent<MogaManager>();
		// The look on the camera and the input on the player read the same MogaManager and the
		// same Inventory.
		mogaLook.moga = moga;
		mogaLook.inventory = inventory;
		mogaInput = player.AddComponent<MOGAInput>();
		mogaInput.enabled = false;
		mogaInput.moga = moga;
		mogaInput.inventory = inventory;
		mogaWindow = Make("MogaWindow");
		mogaSprite = Make("MogaSprite", null, mogaWindow).AddComponent<UISlicedSprite>();
		mogaLabel = Make("MogaLabel", null, mogaWindow).AddComponent<UILabel>();
		// Hides the window and both children; setting active on the window alone would leave the
		// sprite and label active, because active covers only an object's own state.
		mogaWindow.SetActiveRecursively(false);
		settingsSprite = Make("SettingsMogaSprite").AddComponent<UISlicedSprite>();
		jumpButton = Make("JumpButton").AddComponent<UISlicedSprite>();
		mogaCheck = controller.AddComponent<MOGACheck>();
		mogaCheck.input = mogaInput;
		mogaCheck.moga = moga;
		mogaCheck.look = new MOGALook[] { mogaLook };
		mogaCheck.touchLook = new TouchLook[] { touchLook };
		mogaCheck.touchControl = touchControl;
		// PlaceButton is reachable only through this array; jumpButton also has a field so the
		// example can print its colour.
		mogaCheck.buttons = new UISlicedSprite[] { jumpButton, Make("PlaceButton").AddComponent<UISlicedSprite>() };
		// Color's constructor defaults alpha to 1, so active is opaque white while inActive is
		// grey at half alpha.
		mogaCheck.active = new Color(1, 1, 1);
		mogaCheck.inActive = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		mogaCheck.mogaWindow = mogaWindow;
		mogaCheck.sprite = mogaSprite;
		mogaCheck.settingsSprite = settingsSprite;
		mogaCheck.lable = mogaLabel;

		GameObject crosshairHolder = Make("Weapons");
		gun = Make("Gun", null, crosshairHolder);
		bow = Make("Bow", null, crosshairHolder);
		// Gun and bow are children of Weapons, which holds the Crosshair; hiding them leaves their
		// parent active, so the Crosshair keeps getting Update.
		gun.active = bow.active = false;
		crosshair = Make("Crosshair");
		Crosshair aim = crosshairHolder.AddComponent<Crosshair>();
		aim.gun = gun;
		aim.bow = bow;
		aim.crosshair = crosshair;

		torch = Make("Torch");
		// The three clip names set below are the ones the example polls with IsPlaying on this
		// Animation.
		torch.AddComponent<Animation>();
		TorchAnimation torchAnimation = torch.AddComponent<TorchAnimation>();
		torchAnimation.walkAnimationName = "TorchWalk";
		torchAnimation.idleAnimationName = "TorchIdle";
		torchAnimation.flameAnimationName = "Flame";
		torchAnimation.motor = motor;

		hand = Make("Hand");
		hand.AddComponent<Animation>();
		PlaceAnimation placeAnimation = hand.AddComponent<PlaceAnimation>();
		// Two names each for placing and digging; the example polls all five on the hand's
		// Animation.
		placeAnimation.placeAnimationName = new string[] { "Place1", "Place2" };
		placeAnimation.digAnimationName = new string[] { "Dig1", "Dig2" };
		placeAnimation.idleAnimationName = "HandIdle";
		GameObject pickaxe = Make("Pickaxe");
		digger = pickaxe.AddComponent<Digger>();
		// The PlaceAnimation gets the Pickaxe object directly; the example drives digging by
		// setting digger.percentage.
		placeAnimation.AssignDigger(pickaxe);

		GameObject terrain = Make("Terrain");
		TerrainLoader loader = terrain.AddComponent<TerrainLoader>();
		// TerrainLoader exposes the world only as IWorld, whose indexer has no setter, so it is
		// cast to World to place the blocks.
		World world = (World)loader.world;
		BlockType grass = new BlockType { solid = true, diggable = true, digSound = BlockType.DigSound.plant };
		BlockType stone = new BlockType { solid = true, diggable = true, digSound = BlockType.DigSound.stone };
		BlockType ice = new BlockType { solid = true, diggable = true, digSound = BlockType.DigSound.ice };
		// Going forward from the player: two of grass, two of stone, one of ice, then open air.
		BlockType[] row = { grass, grass, stone, stone, ice };
		// Fills z = 0 to 4 at x = 0, y = 0; every other place reads back as air.
		for (int z = 0; z < row.Length; z++)
			world[0, 0, z] = new Block(row[z]);

		ambience = Source("Ambience", false);
		morning = Source("Morning", false);
		underwater = Source("Underwater", true);
		// Looping, so once played it reports isPlaying until stopped; the splash below is not
		// looping and ends one second after it is played.
		underwater.audio.clip = new AudioClip("UnderwaterLoop", 10);
		splash = Source("Splash", false);
		splash.audio.clip = new AudioClip("Splash", 1);
		sounds = player.AddComponent<PlayerSoundController>();
		sounds.terrain = loader;
		sounds.motor = motor;
		sounds.cameraEffect = cameraEffect;
		sounds.walkSounds = new PlayerSoundController.WalkSounds {
			grassStep = Clips("GrassStep1", "GrassStep2"), dirtStep = Clips("DirtStep"), stoneStep = Clips("StoneStep1", "StoneStep2"),
			sandStep = Clips("SandStep"), woodStep = Clips("WoodStep"), snowStep = Clips("SnowStep"), glassStep = Clips("GlassStep"),
			iceStep = Clips(), ironStep = Clips("IronStep"), climbStep = Clips("LadderStep") };
		sounds.jumpSound = new AudioClip("Jump", 0.5f);
		sounds.walkSoundsSource = walkSource;
		sounds.backgroundSounds = new AudioClip[] { new AudioClip("Wind", 60), new AudioClip("Birds", 60) };
		sounds.backgroundSoundsSource = ambience;
		sounds.morningSounds = new AudioClip[] { new AudioClip("Rooster", 3) };
		sounds.morningSoundsSource = morning;
		sounds.waterSoundsSource = underwater;
		sounds.waterSplashSoundSource = splash;
		sounds.torch = torch;

		suit = Make("DivingSuit");
		suitModel = Make("SuitModel");
		suitModel.active = false;
		fuelCounter = Make("FuelCounter");
		fuelLabel = fuelCounter.AddComponent<UILabel>();
		fuelCounter.active = false;
		AudioSource engine = suit.AddComponent<AudioSource>();
		engine.clip = new AudioClip("Propeller", 2);
		engine.loop = true;
		SubmarineTool diver = suit.AddComponent<SubmarineTool>();
		diver.breath = breath;
		diver.gravity = 0.25f;
		diver.coalEvery = 10;
		diver.audioSource = engine;
		diver.label = fuelLabel;
		diver.coalCountObj = fuelCounter;
		diver.model = suitModel;
		// Hidden after its scripts are added, so SubmarineTool wakes on the first frame but gets
		// no OnEnable or Start until the example shows the suit.
		suit.active = false;

		GameObject summonerObject = Make("Summoner");
		summonTool = Make("SummonStaff");
		useButton = Make("UseButton");
		// Staff and use button start hidden and the Summoner disabled; the example enables the
		// Summoner before sending it Summon.
		summonTool.active = useButton.active = false;
		summoner = summonerObject.AddComponent<Summoner>();
		summoner.tool = summonTool;
		summoner.useButton = useButton;
		summoner.enabled = false;

		noticeLabel = Make("NoticeLabel").AddComponent<UILabel>();
		// Notify.Awake stores this component in a static field on the first frame;
		// Notify.Notification has no target before then.
		Make("Notify").AddComponent<Notify>().label = noticeLabel;

		scrollPanel = Make("ScrollPanel");
		panel = scrollPanel.AddComponent<UIDraggablePanel>();
		// With viewHeight 200, a recalculated content height of 600 scrolled by 100 puts the
		// scrollbar at 100 / (600 - 200) = 0.25; content no taller than 200 leaves it at 0.
		panel.viewHeight = 200;
		scrollPanel.AddComponent<ResetScrollBar>().mDrag = panel;
		scrollPanel.active = false;

		mob = Source("Cow", false);
		mob.AddComponent<MobsSoundController>().sounds = new AudioClip[] { new AudioClip("Moo", 2), new AudioClip("Moo2", 2) };
	}

	/// <summary>
	/// Without a tag the object keeps "Untagged"; a parent lists it among the parent's transform
	/// children, which SetActiveRecursively and BroadcastMessage follow, but position does not
	/// follow the parent.
	/// </summary>
	static GameObject Make(string name, string tag = null, GameObject parent = null) {
		GameObject o = new GameObject(name);
		if (tag != null)
			o.tag = tag;
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// The clip stays null unless the caller sets one; a looping source plays until stopped,
	/// another for its clip's length.
	/// </summary>
	static GameObject Source(string name, bool loop) {
		GameObject o = Make(name);
		o.AddComponent<AudioSource>().loop = loop;
		return o;
	}

	/// <summary>
	/// Each clip lasts 0.25 s, one frame of the example's Play: a step played at time t is playing
	/// when checked that frame and not at t + 0.25, since isPlaying needs Time.time below t + 0.25.
	/// </summary>
	static AudioClip[] Clips(params string[] names) {
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++)
			clips[i] = new AudioClip(names[i], 0.25f);
		return clips;
	}
}
