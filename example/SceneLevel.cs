// The main scene's level: layers, the pool, the level builder and its factories, the themes and lighting scenes,
// the effects, the player prefab and the cameras.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A tile's length along a segment and the path's width: segments are 1 to 3 tiles long.</summary>
	const float Tile = 3f, PathWidth = 2f;
	const float Half = PathWidth / 2;
	static GameObject _clouds;

	static string LightingScene(LightingType lighting) { return "Lighting_" + lighting; }

	static readonly Color[] lightColors =
	{
		new Color(1f, 0.95f, 0.8f), new Color(0.35f, 0.45f, 0.85f), new Color(0.5f, 0.5f, 0.6f), new Color(1f, 0.6f, 0.35f),
		new Color(1f, 0.35f, 0.2f), new Color(0.75f, 0.9f, 1f), new Color(0.8f, 0.3f, 0.9f), new Color(0.4f, 0.8f, 0.9f),
		new Color(0.9f, 0.5f, 0.3f),
	};

	/// <summary>One lighting scene a LightingType: its light (set by LightingAttributes) and ambient colour; the storm
	/// strikes lightning and the dance floor cycles colours.</summary>
	static void RegisterLightingScenes()
	{
		foreach (LightingType type in Enum.GetValues(typeof(LightingType)))
		{
			var lighting = type;
			Engine.RegisterScene(LightingScene(lighting), () =>
			{
				var light = Add<Light>("Light " + lighting);
				light.type = LightType.Directional;
				var attributes = light.gameObject.AddComponent<LightingAttributes>();
				attributes.targetlight = light;
				attributes.localRotation = new Vector3(50f, -30f + 10f * (int)lighting, 0f);
				attributes.intensity = lighting == LightingType.ThunderStorm || lighting == LightingType.DarkBlue ? 0.6f : 1.1f;
				attributes.color = lightColors[(int)lighting];
				RenderSettings.ambientLight = attributes.color * 0.5f;
				if (lighting == LightingType.ThunderStorm)
				{
					var fx = light.gameObject.AddComponent<LightningFX>();
					fx.strikeRange = new IntRange(1, 3);
					fx.rampRange = new FloatRange(6f, 12f);
					fx.colorRange = new ColorRange(new Color(0.8f, 0.8f, 0.9f), Color.white);
					fx.intensityRange = new FloatRange(2f, 3.5f);
					fx.frequencyRange = new FloatRange(1f, 4f);
				}
				if (lighting == LightingType.DanceFloor)
				{
					var fx = light.gameObject.AddComponent<DancefloorFX>();
					fx.colorRange = new ColorRange(new Color(0.2f, 0f, 0.2f), Color.white);
					fx.colorChangeSpeedRange = new FloatRange(1.5f, 4f);
				}
			});
		}
	}

	/// <summary>The orthographic main camera that follows the run, the listener, and the parallax clouds that
	/// CameraSky puts under the camera's Sky.</summary>
	static void BuildCameras()
	{
		var camera = Kept("Main Camera", typeof(Camera), typeof(CameraFollow)).GetComponent<Camera>();
		camera.tag = "MainCamera";
		camera.orthographic = true;
		camera.orthographicSize = 7f;
		camera.transform.position = new Vector3(0f, 10f, -10f);
		camera.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		Part("Sky", camera.transform, new Vector3(0f, 0f, 60f));
		Kept("AudioListener", typeof(AudioListener), typeof(SoundListenerFollow));
		var sky = Kept("Parallax Sky", typeof(CameraSky), typeof(ParallaxSpawn)).GetComponent<ParallaxSpawn>();
		var layer = Add<ParallaxLayer>("Clouds", sky.transform);
		layer.cameraFollowAmount = new Vector3(-0.3f, 0f, 0f);
		layer.constantFlow = new Vector3(0f, -0.4f, 0f);
		sky.parallaxLayer = layer;
		sky.objectPrefabs = new[] { Art("Cloud") };
		_clouds = layer.gameObject;
	}

	/// <summary>A blank art placeholder prefab: a mesh of that name.</summary>
	static GameObject Art(string name)
	{
		var art = Prefab(name, typeof(MeshFilter), typeof(MeshRenderer));
		art.GetComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
		return art;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, string layer = null, bool trigger = true)
	{
		var box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		return box;
	}

	/// <summary>Solid ground along local z from z0 to z1, its top the walking surface (y = 0).</summary>
	static void Ground(Transform parent, float z0, float z1)
	{
		Box(Obj("Ground", parent), new Vector3(0f, -0.5f, (z0 + z1) / 2), new Vector3(PathWidth, 1f, z1 - z0), null, false);
	}

	/// <summary>A jump box across the path from z0 to z1.</summary>
	static void JumpBoxAt(Transform parent, float z0, float z1, float jumpSpeed)
	{
		var box = Box(Obj("JumpBox", parent), new Vector3(0f, 0.75f, (z0 + z1) / 2), new Vector3(PathWidth, 1.5f, z1 - z0), "JumpBox");
		box.gameObject.AddComponent<JumpBox>().jumpSpeed = jumpSpeed;
	}

	static void Socket(Transform parent, float x, float z, params PropType[] props)
	{
		Part("PropSocket", parent, new Vector3(x, 0f, z), typeof(PropSocket)).GetComponent<PropSocket>().possibleProps = new List<PropType>(props);
	}

	/// <summary>A segment prefab heading Right with its Left, Right and Center sockets at the far end.</summary>
	static Segment SegmentBase(string name, SegmentID id, Vector3 end, float collapseTime)
	{
		var segment = Prefab(name, typeof(Segment), typeof(Collapse)).GetComponent<Segment>();
		segment.id = id;
		segment.collapseTime = collapseTime;
		segment.transform.rotation = Quaternion.Euler(0f, 45f, 0f);
		segment.variants = new Segment[0];
		segment.segmentSockets = new List<SegmentSocket>();
		foreach (SegmentSocketType type in Enum.GetValues(typeof(SegmentSocketType)))
		{
			var socket = Add<SegmentSocket>(type + " Socket", segment.transform);
			socket.type = type;
			socket.transform.localPosition = end;
			segment.segmentSockets.Add(socket);
		}
		return segment;
	}

	/// <summary>A straight segment along local z: ground reaching half a width past both ends (split by water when
	/// asked, with its jump box), decorations beside the path, path sockets every spacing and an obstacle mid-route, at
	/// least 4 from the start so that its jump box lies past the overlap with the segment before.</summary>
	static Segment Seg(string name, SegmentID id, int tiles, PropType[] path, float spacing = Tile, PropType[] mid = null, bool water = false)
	{
		float length = tiles * Tile, m = length / 2;
		var segment = SegmentBase(name, id, new Vector3(0f, 0f, length), 1f + length / 4f);
		var t = segment.transform;
		if (water)
		{
			float g0 = m - 0.4f, g1 = m + 0.8f;
			Ground(t, -Half, g0);
			Ground(t, g1, length + Half);
			Box(Obj("Water", t), new Vector3(0f, -500.25f, (g0 + g1) / 2), new Vector3(PathWidth, 1000f, g1 - g0), "DrownBox");
			JumpBoxAt(t, g0 - 1.3f, g0 - 0.3f, 10f);
		}
		else Ground(t, -Half, length + Half);
		for (float z = Tile / 2; z < length; z += Tile)
		{
			Socket(t, -Half - 1f, z, PropType.Decorative);
			Socket(t, Half + 1f, z, PropType.Decorative);
		}
		float at = water ? m : Mathf.Max(m, 4f);
		for (float z = spacing / 2; path != null && z < length; z += spacing)
			if (mid == null && !water || Mathf.Abs(z - at) > 1f) Socket(t, 0f, z, path);
		if (mid != null) Socket(t, 0f, at, mid);
		return segment;
	}

	/// <summary>The tutorial's segment: a jump over a log heading Right, a corner, then Left to its end, with its
	/// tutorial boxes (the collider added before TutorialBox, which requires one).</summary>
	static Segment TutorialSegment()
	{
		var segment = SegmentBase("Tutorial Segment", SegmentID.Start_Segment, new Vector3(-6f, 0f, 9f), 120f);
		var t = segment.transform;
		Ground(t, -Half, 9f + Half);
		Box(Obj("Ground", t), new Vector3(-3f, -0.5f, 9f), new Vector3(6f + PathWidth, 1f, PathWidth), null, false);
		JumpBoxAt(t, 2.65f, 3.2f, 10f);
		Log(Obj("Log", t), 4f);
		TutorialBoxAt(t, new Vector3(0f, 0.75f, 3f), false, "Tap to jump over the log!");
		TutorialBoxAt(t, new Vector3(0f, 0.75f, 8.9f), false, "Tap to turn at the corner!");
		TutorialBoxAt(t, new Vector3(-3f, 0.75f, 9f), true, "Well done!", "Now run as far as you can!");
		return segment;
	}

	static void TutorialBoxAt(Transform parent, Vector3 at, bool last, params string[] messages)
	{
		var go = Obj("TutorialBox", parent);
		Box(go, at, last ? new Vector3(0.1f, 1.5f, PathWidth) : new Vector3(PathWidth, 1.5f, 0.1f));
		var box = go.AddComponent<TutorialBox>();
		box.messages = messages;
		box.lastBox = last;
		box.turnOrJumpOnTap = !last;
	}

	/// <summary>A log across the path from z to z + 0.4: a crush box lower than a jump clears, its mesh by theme.</summary>
	static void Log(GameObject go, float z)
	{
		Box(go, new Vector3(0f, 0.175f, z + 0.2f), new Vector3(PathWidth, 0.35f, 0.4f), "CrushBox");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BiomeMesh>().GetComponent<MeshFilter>().sharedMesh = new Mesh { name = "Log" };
	}

	static PropInfo Info(PropType type, int chance, float scaleVariation = 0f, bool randomRotation = false)
	{
		return new PropInfo { type = type, relativeChance = chance, scaleVariation = scaleVariation, randomRotation = randomRotation };
	}

	static PropModels Models(PropType type, params GameObject[] models)
	{
		return new PropModels { type = type, models = models };
	}

	/// <summary>The active obstacles of Segment_2x2: a sweeper turning low arms across the path (jumped with a high
	/// jump), a pusher's beam from one side or the other, and a pounder's head swinging down across the path.</summary>
	static GameObject[] ActiveObstacles()
	{
		var sweeper = Prefab("Sweeper").AddComponent<Sweeper>();
		sweeper.speed = 120f;
		JumpBoxAt(sweeper.transform, -2.1f, -1.7f, 13f);
		sweeper.armsSpin = Add<Spin>("Arms", sweeper.transform);
		sweeper.armsSpin.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);
		Box(Obj("Arm", sweeper.armsSpin.transform), new Vector3(0f, 0f, 0.175f), new Vector3(2f, 0.3f, 0.35f), "CrushBox");
		sweeper.topSpin = Add<Spin>("Top", sweeper.transform);
		sweeper.topSpin.transform.localPosition = new Vector3(0f, 1.2f, 0f);
		sweeper.topSpin.transform.localRotation = Quaternion.Euler(-90f, 0f, 0f);

		var pusher = Prefab("Pusher").AddComponent<Pusher>();
		JumpBoxAt(pusher.transform, -1.35f, -0.8f, 10f);
		pusher.arm1 = Obj("Arm Left", pusher.transform);
		pusher.arm2 = Obj("Arm Right", pusher.transform);
		Box(pusher.arm1, new Vector3(-0.2f, 0.175f, 0.2f), new Vector3(PathWidth + 0.4f, 0.35f, 0.4f), "CrushBox");
		Box(pusher.arm2, new Vector3(0.2f, 0.175f, 0.2f), new Vector3(PathWidth + 0.4f, 0.35f, 0.4f), "CrushBox");

		var pounder = Prefab("Pounder", typeof(AudioSource));
		var wheel = Add<Spin>("Wheel", pounder.transform);
		wheel.transform.localPosition = new Vector3(0f, 2.1f, 0f);
		wheel.speed = new Vector3(0f, 0f, 180f);
		var head = Obj("Head", wheel.transform);
		Box(head, new Vector3(0f, -1.5f, 0f), new Vector3(0.5f, 0.5f, 0.5f), "CrushBox");
		var hit = head.AddComponent<PounderHit>();
		hit.source = pounder.GetComponent<AudioSource>();
		hit.sound = Sound("Pound");
		hit.particles = Fx("PoundDust");
		hit.layers = LayerMask.GetMask("Default", "Character");
		return new[] { sweeper.gameObject, pusher.gameObject, pounder };
	}

	/// <summary>An effect prefab: a short particle system that plays on waking.</summary>
	static GameObject Fx(string name)
	{
		var particles = Prefab(name, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		particles.duration = 0.6f;
		particles.loop = false;
		return particles.gameObject;
	}

	static void BuildLevel(Transform managers)
	{
		var pool = Kept("Pool", typeof(PathologicalGames.SpawnPool));
		var level = Add<LevelBuilder>("LevelBuilder", managers);
		level.pooledProps = Obj("Pooled Props", pool).transform;
		level.bonusSegmentChance = 0.1f;
		level.minSegSpawnDistance = 25f;

		PropType[] gemOrNot = { PropType.Gem, PropType.None };
		var factory = Add<SegmentFactory>("SegmentFactory", managers);
		factory.startSegment = Seg("Start Segment", SegmentID.Start_Segment, 3, null);
		factory.tutorialSegment = TutorialSegment();
		factory.bonusSegment = Seg("Bonus Segment", SegmentID.Segment_Bonus, 3, new[] { PropType.Gem }, 1f);
		factory.segments = new List<Segment>
		{
			Seg("Bridge", SegmentID.Bridge, 1, gemOrNot),
			Seg("Segment_1x1", SegmentID.Segment_1x1, 1, gemOrNot),
			Seg("Segment_2x1", SegmentID.Segment_2x1, 2, gemOrNot),
			Seg("Segment_2x2", SegmentID.Segment_2x2, 2, gemOrNot, Tile, new[] { PropType.ActiveObstacle2x2 }),
			Seg("Segment_3x1", SegmentID.Segment_3x1, 3, gemOrNot),
		};
		factory.segments[2].variants = new[] { Seg("Segment_2x1 Water", SegmentID.Segment_2x1, 2, gemOrNot, Tile, null, true) };
		factory.segments[4].variants = new[] { Seg("Segment_3x1 Log", SegmentID.Segment_3x1, 3, gemOrNot, Tile, new[] { PropType.JumpObstacle }) };

		var gem = Prefab("Gem", typeof(Gem));
		Box(gem, new Vector3(0f, 0.5f, 0f), Vector3.one * 0.6f);
		var jumpObstacle = Prefab("Log Obstacle");
		JumpBoxAt(jumpObstacle.transform, -1.35f, -0.8f, 10f);
		Log(Obj("Log", jumpObstacle.transform), 0f);
		var props = Add<PropFactory>("PropFactory", managers);
		props.propInfo = new List<PropInfo>
		{
			Info(PropType.None, 2), Info(PropType.Decorative, 1, 0.2f, true), Info(PropType.Gem, 1),
			Info(PropType.JumpObstacle, 1), Info(PropType.ActiveObstacle2x2, 1),
		};
		props.propModels = new List<PropModels>
		{
			Models(PropType.Gem, gem), Models(PropType.JumpObstacle, jumpObstacle), Models(PropType.ActiveObstacle2x2, ActiveObstacles()),
		};

		var theme = Add<ThemeManager>("ThemeManager", managers);
		theme.lightingSets = Array.ConvertAll((LightingType[])Enum.GetValues(typeof(LightingType)),
			l => new LightingScenePair { lighting = l, sceneName = LightingScene(l) });
		theme.propSets = Array.ConvertAll((DecorativePropType[])Enum.GetValues(typeof(DecorativePropType)),
			p => new DecorativePropSet { propSet = p, propObjects = new[] { Art(p + " Tree"), Art(p + " Rock") }, logVariant = Art(p + " Log") });
		Func<string, Material> material = name => new Material(Shader.Find("Standard")) { name = name };
		theme.otherMaterialSets = Array.ConvertAll((BiomeType[])Enum.GetValues(typeof(BiomeType)), b => new BiomeMaterialSet
		{
			biome = b, segmentTopMaterial = material(b + " Top"), segmentBottomMaterial = material(b + " Bottom"),
			segmentFluidMaterial = material(b + " Fluid"), segmentBridgeMaterial = material(b + " Bridge"),
		});
		theme.clouds = _clouds;

		var fx = Add<FXManager>("FXManager", managers);
		fx.fxParent = Obj("FX", managers);
		fx.crushFX = Fx("CrushFX");
		fx.drownFX = Fx("SplashFX");
		fx.newCharacterFX = Fx("NewCharacterFX");
		fx.gemPickUpFX = Fx("GemPickUpFX");
	}

	/// <summary>The player prefab (kept across the lighting scene loads) and where it spawns: the start segment's
	/// beginning.</summary>
	static void BuildPlayer(Transform managers)
	{
		var player = Prefab("Player", typeof(Character), typeof(CharLifeCheck), typeof(CharacterController), typeof(CapsuleCollider),
			typeof(CharController), typeof(CharAnimator), typeof(PersistentObject));
		player.layer = LayerMask.NameToLayer("Character");
		player.GetComponent<Character>().aboveHead = Part("AboveHead", player.transform, new Vector3(0f, 1.6f, 0f));
		var spawner = Add<PlayerSpawnManager>("PlayerSpawnManager", managers);
		spawner.playerPrefab = player;
		spawner.spawnPoint = Obj("SpawnPoint", managers).transform;
	}
}
