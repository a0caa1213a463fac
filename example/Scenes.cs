// The scenes that Unity would load from files, built in code: the splash scene, the main scene (every manager on
// roots kept by PersistentObject, Persistence created last) and the lighting scenes. Art is blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public const string Splash = "Splash", Main = "Main";

	public static void Register()
	{
		Engine.RegisterScene(Splash, () => Add<SplashScreen>("SplashScreen").mainSceneName = Main);
		Engine.RegisterScene(Main, BuildMain);
		RegisterLightingScenes();
	}

	/// <summary>A root that survives scene loads, as the scene's manager objects do.</summary>
	public static Transform Kept(string name, params Type[] components)
	{
		var go = Obj(name, null, components);
		go.AddComponent<PersistentObject>();
		return go.transform;
	}

	static void BuildMain()
	{
		RegisterLayers();
		var managers = Kept("Managers");
		BuildCameras();
		BuildCollection(managers);
		BuildLevel(managers);
		BuildPlayer(managers);
		var clawMachine = BuildClawMachine(managers);
		BuildViews(managers, clawMachine);
		BuildServices(managers);
		Kept("Persistence", typeof(Persistence));
	}

	/// <summary>The project's layer table: the names the scripts ask LayerMask.NameToLayer for.</summary>
	public static void RegisterLayers()
	{
		string[] names = { "JumpBox", "CrushBox", "DrownBox", "Character", "MysteryBox", "UI3D" };
		for (int i = 0; i < names.Length; i++) Engine.RegisterLayer(8 + i, names[i]);
	}

	static void BuildServices(Transform managers)
	{
		Add<GameManager>("GameManager", managers);
		Add<ScoreManager>("ScoreManager", managers);
		Add<GemManager>("GemManager", managers).gemCollectSound = Sound("GemCollect");
		Add<GemStoreManager>("GemStoreManager", managers).products = new[]
		{
			new GemStoreProduct { id = "gems_small", defaultPrice = 0.99f, quantity = 500 },
			new GemStoreProduct { id = "gems_medium", defaultPrice = 2.99f, quantity = 2000 },
			new GemStoreProduct { id = "gems_large", defaultPrice = 4.99f, quantity = 5000 },
		};
		var sound = Add<SoundManager>("SoundManager", managers);
		sound.gameObject.AddComponent<AudioSource>();
		sound.startSound = Sound("Start");
		sound.charTurnLeft = Sound("TurnLeft");
		sound.charTurnRight = Sound("TurnRight");
		sound.prefallSounds = new[] { Sound("PreFall") };
		sound.fallSounds = new[] { Sound("Fall") };
		sound.jumpSounds = new[] { Sound("Jump") };
		sound.splashSounds = new[] { Sound("Splash") };
		sound.crushSounds = new[] { Sound("Crush") };
		Add<TutorialManager>("TutorialManager", managers);
		var slots = Add<SlotMachineManager>("SlotMachineManager", managers);
		Set(slots, "_playTimers", new[] { 300, 900, 3600, 14400 });
		Set(slots, "_rewardRangeBottom", 20);
		Set(slots, "_rewardRangeTop", 60);
		Set(slots, "_rewardNeededDeviationBottom", 5);
		Set(slots, "_rewardNeededDeviationTop", 15);
		Set(slots, "_minimumReward", 10);
		Set(slots, "_bigRewardAmount", 150);
		Set(slots, "_megaRewardAmount", 300);
		Set(slots, "_rewardReadyMessages", new[] { "Your free gems are ready!" });
		Set(slots, "_rewardReadyButtonMessages", new[] { "Play" });
		Set(slots, "_rewardIgnoredMessages", new[] { "Your free gems are still waiting!" });
		Add<IAPManager>("IAPManager", managers);
		Add<AdManager>("AdManager", managers);
		Add<NotificationManager>("NotificationManager", managers);
		Add<RankingManager>("RankingManager", managers);
		Add<ShareManager>("ShareManager", managers);
		Add<AmbientManager>("AmbientManager", managers);
		Add<CrashManager>("CrashManager", managers);
		Add<AndroidManager>("AndroidManager", managers);
		Add<Stats>("Stats", managers);
	}

	/// <summary>A character's model: a blank placeholder with its Animator.</summary>
	static GameObject Model(string name)
	{
		var model = Prefab(name + "Model", typeof(Animator), typeof(RemoveShadows));
		Obj("Body", model.transform, typeof(MeshFilter), typeof(MeshRenderer));
		return model;
	}

	static Unlockable Character(string id, string name, UnlockRequirement requirement, BiomeType biome, LightingType lighting,
		DecorativePropType propSet, bool showClouds = true)
	{
		return new Unlockable
		{
			id = id, name = name, unlockRequirement = requirement, biome = biome, lighting = lighting, propSet = propSet,
			showClouds = showClouds, modelPrefab = Model(name),
			lockedDescription = "Locked: " + (requirement == UnlockRequirement.FacebookLike ? "like us for the code"
				: requirement == UnlockRequirement.UnlockThroughPlay ? "keep playing"
				: requirement == UnlockRequirement.PayToUnlock ? "buy it" : "win it in the claw machine or buy it"),
			unlockedDescription = name + " is ready to run.",
		};
	}

	static void BuildCollection(Transform managers)
	{
		var collection = Add<CollectionManager>("CollectionManager", managers);
		var common = new List<Unlockable>
		{
			Character("fox", "Fox", UnlockRequirement.GambleOrPayToUnlock, BiomeType.Grass, LightingType.Sunny, DecorativePropType.Forest),
			Character("random", "Random", UnlockRequirement.UnlockThroughPlay, BiomeType.Grass, LightingType.Sunny, DecorativePropType.Forest),
			Character("penguin", "Penguin", UnlockRequirement.GambleOrPayToUnlock, BiomeType.Snow, LightingType.Icy, DecorativePropType.FrozenForest),
			Character("camel", "Camel", UnlockRequirement.GambleOrPayToUnlock, BiomeType.Desert, LightingType.SunnySunset, DecorativePropType.Barren, false),
			Character("owl", "Owl", UnlockRequirement.FacebookLike, BiomeType.Grass, LightingType.DarkBlue, DecorativePropType.Grassland),
			Character("lion", "Lion", UnlockRequirement.PayToUnlock, BiomeType.Savannah, LightingType.ThunderStorm, DecorativePropType.Farm),
		};
		Set(collection, "collection", common);
		Set(collection, "randomUnlockable", common[1]);
		Set(collection, "rareCollection", new List<Unlockable>
		{
			Character("dragon", "Dragon", UnlockRequirement.GambleOrPayToUnlock, BiomeType.Mars, LightingType.Volcano, DecorativePropType.GemForest),
			Character("disco", "Disco Bear", UnlockRequirement.GambleOrPayToUnlock, BiomeType.Ocean, LightingType.DanceFloor, DecorativePropType.Beach, false),
		});
		var multiplier = Character("gem_multiplier", "Gem Multiplier", UnlockRequirement.PayToUnlock, BiomeType.Grass,
			LightingType.Sunny, DecorativePropType.GemForest);
		multiplier.defaultPrice = 1.99f;
		Set(collection, "gemMultiplier", multiplier);
	}
}
