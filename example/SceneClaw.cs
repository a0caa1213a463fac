// The main scene's claw machine: the 3D machine the UI camera shows, and its manager.
using UnityEngine;

public static partial class Scenes
{
	static ClawMachine BuildClawMachine(Transform managers)
	{
		Add<ClawMachineManager>("ClawMachineManager", managers).costToPlay = 100;

		// The 3D UI, high above the level: an orthographic camera looking along -z at the machine's front.
		var ui = Kept("UI3D");
		ui.position = new Vector3(0f, 500f, 0f);
		var cameraObject = Part("UICamera", ui, new Vector3(0f, 0f, 10f), typeof(Camera));
		cameraObject.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		var camera = cameraObject.GetComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 2f;
		camera.clearFlags = CameraClearFlags.Depth;
		camera.cullingMask = 1 << LayerMask.NameToLayer("UI3D");
		AnimationClip zoomIn = Clip("ClawZoomIn", 0.5f), zoomOut = Clip("ClawZoomOut", 0.5f);
		Anim(cameraObject, zoomIn, zoomOut);
		var perspective = cameraObject.AddComponent<PerspectiveUICamera>();
		perspective.clawZoomInClip = zoomIn;
		perspective.clawZoomOutClip = zoomOut;
		Add<InputManager>("InputManager", managers).uiCamera3D = camera;

		// The machine (local units: the floor of boxes at y -1, the hand's rail at y 1, the front at z 1);
		// its grab animation's event makes the claw take the box nearest to it.
		var machineObject = Obj("ClawMachine", ui);
		Anim(machineObject, Clip("Grab", 2f, new AnimationEvent { time = 1.2f, functionName = "OnClawGrab" }));
		var machine = machineObject.AddComponent<ClawMachine>();
		var body = machineObject.transform;
		machine.shakeAnimation = Anim(Obj("Cabinet", body), Clip("Shake", 1f));
		machine.joystick = Part("Joystick", body, new Vector3(0.5f, -1.6f, 1f), typeof(ClawJoystick)).GetComponent<ClawJoystick>();
		var button = Part("PlayButton", body, new Vector3(-0.5f, -1.6f, 1f), typeof(BoxCollider)).GetComponent<BoxCollider>();
		button.size = new Vector3(0.4f, 0.4f, 0.1f);
		machine.playButton = button;
		machine.showGiftAnimation = Anim(Part("Gift", body, new Vector3(-0.7f, -1.5f, 1.2f)), Clip("ShowGift", 1.5f));
		machine.playButtonPressSound = Sound("ClawButtonPress");
		machine.playButtonReleaseSound = Sound("ClawButtonRelease");
		machine.drumrollSound = Sound("Drumroll", 1.5f);

		var handObject = Part("ClawHand", body, new Vector3(0f, 1f, 0f));
		Anim(handObject, Clip("Release", 0.3f));
		var hand = machine.clawHand = handObject.AddComponent<ClawHand>();
		hand.xLimits = hand.zLimits = new Vector2(-0.8f, 0.8f);
		hand.xDeadZoneLimit = hand.zDeadZoneLimit = -0.4f;
		hand.dropBoxPosition = new Vector2(-0.7f, -0.7f);
		hand.moveToDropPositionSeed = 2f;

		// The claw reaches the floor from anywhere on the rail; it is kept out of the UI camera's raycasts.
		var clawObject = Obj("Claw", handObject.transform, typeof(SphereCollider));
		clawObject.layer = 2;
		var reach = clawObject.GetComponent<SphereCollider>();
		reach.center = new Vector3(0f, -2f, 0f);
		reach.radius = 1.5f;
		var claw = machine.claw = clawObject.AddComponent<Claw>();
		var boxes = Part("Boxes", body, new Vector3(0f, -1f, 0f)).transform;
		claw.originalParent = boxes;
		claw.spawnPoint = Part("SpawnPoint", boxes, new Vector3(0.25f, 0f, 0.25f)).transform;
		for (int i = 0; i < 6; i++)
		{
			// Two rows of three away from the drop chute (the corner at -x, -z); the middle column is rare.
			var box = Part("MysteryBox" + i, boxes, new Vector3(0.5f * (i % 3 - 1), 0f, i < 3 ? 0.5f : 0f), typeof(BoxCollider));
			box.GetComponent<BoxCollider>().size = Vector3.one * 0.4f;
			box.layer = LayerMask.NameToLayer("MysteryBox");
			box.tag = i % 3 == 1 ? "RareMysteryBox" : "MysteryBox";
		}
		foreach (var t in ui.GetComponentsInChildren<Transform>(true))
			if (t.gameObject.layer == 0) t.gameObject.layer = LayerMask.NameToLayer("UI3D");

		// The screenshot rig: its camera renders into a texture; the character and the captions stand before it.
		var rig = Kept("ScreenshotCamera", typeof(ScreenshotCamera));
		rig.position = new Vector3(0f, 800f, 0f);
		var shotCamera = Add<Camera>("Camera", rig);
		shotCamera.targetTexture = new RenderTexture(512, 512, 24);
		shotCamera.clearFlags = CameraClearFlags.SolidColor;
		shotCamera.backgroundColor = new Color(0.53f, 0.81f, 0.92f, 1f);
		var at = shotCamera.transform;
		var spot = Part("CharacterSpot", at, new Vector3(0f, -1f, 4f));
		spot.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		Transform top = Part("TopScore", at, new Vector3(0f, 1.5f, 4f)).transform, fresh = Part("NewCharacter", at, new Vector3(0f, 1.5f, 4f)).transform;
		var shot = rig.GetComponent<ScreenshotCamera>();
		Set(shot, "screenshotCamera", shotCamera);
		Set(shot, "characterSpot", spot.transform);
		Set(shot, "topScoreContainer", top);
		Set(shot, "scoreText", Label(top, "TopScoreText"));
		Set(shot, "newCharContainer", fresh);
		Set(shot, "charNameText", Label(fresh, "NewCharacterName"));
		return machine;
	}
}
