using System;
using System.Reflection;
using UnityEngine;

namespace Start
{
	/// <summary>
	/// The game's two scenes, built in code as the engine's scene files would build them: each
	/// component on its own GameObject, with the inspector fields set right after AddComponent
	/// (the engine stand-in calls Awake once the builder returns).
	/// "Boot" holds the splash and the data download, which both outlive it; the splash starts the
	/// download and then loads "Game" additively, which holds the rest of the game.
	/// </summary>
	public static class Scenes
	{
		public const string Boot = "Boot";
		public const string Game = "Game";

		/// <summary>
		/// The text assets in the android data list, named as the game asks Data.GetText for them.
		/// </summary>
		static readonly string[] dataFiles = new string[] {
			"WBWS_Text", "WBWS_Text_B",
			"config", "config_B",
			"WBWS_puzzle", "WBWS_puzzle_B",
			"QQ_Leveldata",
			"WBWS_Quests", "WBWS_Quests_B",
			"QQ_Questions",
			"WBWS_Exchange", "WBWS_Exchange_B",
		};

		/// <summary>
		/// The data list's name: the downloaded wad's name, its cache file and its path on the bucket.
		/// </summary>
		public const string DataListName = "texts";

		/// <summary>
		/// The one texture atlas description and the font sheet in the Resources folder; the
		/// material of each has the same name and loads as a blank placeholder.
		/// </summary>
		public const string AtlasResource = "Atlas";
		public const string FontResource = "Font";

		/// <summary>
		/// Music slots 3-9 are chosen by level bucket, so the list holds 10 clips.
		/// </summary>
		const int NumMusicClips = 10;

		/// <summary>
		/// The sound effects the game plays by name.
		/// </summary>
		static readonly string[] sfxNames = new string[] {
			"select", "selectletter", "backbutton", "xbutton", "zoom",
			"CORRECT", "InCorrect1", "questprogress",
			"fanfare2", "fanfare3", "fanfare4", "cutscenefanfare", "whoosh",
		};

		/// <summary>
		/// The camera's orthographic size: half the 960 units of the design screen's height.
		/// </summary>
		const float OrthographicSize = 480f;

		/// <summary>
		/// Registers the builders of both scenes with the engine.
		/// </summary>
		public static void Register()
		{
			Engine.RegisterScene(Boot, BuildBoot);
			Engine.RegisterScene(Game, BuildGame);
		}

		/// <summary>
		/// The bucket URL that DataDownload fetches from (env GAME_DATA_URL); empty by default, so
		/// the download fails and the bundled data is used.
		/// </summary>
		public static string DataUrl
		{
			get { return Environment.GetEnvironmentVariable("GAME_DATA_URL") ?? string.Empty; }
		}

		static void BuildBoot()
		{
			Add<Splash>("Splash");

			DataDownload download = Add<DataDownload>("DataDownload");
			download.testBucketUrl = DataUrl;
			download.liveBucketUrl = DataUrl;
			download.versionTimeOut = 10f;
			download.dataTimeOut = 30f;
			download.dataAsset = CreateDataAsset();
			download.developmentSettings = new DataDownload.DevelopmentSettings();
		}

		static void BuildGame()
		{
			// First, so that each frame's touches are converted before the controls read them.
			Add<CustomInput>("CustomInput");

			Camera referenceCamera = AddCamera("Main Camera");
			Camera pcam = AddCamera("Popup Camera");
			Camera mapcam = AddCamera("Map Camera");

			TextureAtlasAsset atlas = ScriptableObject.CreateInstance<TextureAtlasAsset>();
			atlas.name = AtlasResource;
			atlas.loadFromResources = true;
			atlas.materialResource = AtlasResource;
			atlas.textAssetResource = AtlasResource;
			atlas.refresh();

			FontSheetAsset font = ScriptableObject.CreateInstance<FontSheetAsset>();
			font.name = FontResource;
			font.loadFromResources = true;
			font.materialResource = FontResource;
			font.textAssetResource = FontResource;
			font.refresh();

			Example example = Add<Example>("Example");
			example.referenceCamera = referenceCamera;
			example.pcam = pcam;
			example.mapcam = mapcam;
			example.fontRenderer = AddRenderer("fontRenderer", atlas, font);
			example.mainBlendRenderer = AddRenderer("mainBlendRenderer", atlas, font);
			example.mainSolidRenderer = AddRenderer("mainSolidRenderer", atlas, font);
			example.fadeBlendRenderer = AddRenderer("fadeBlendRenderer", atlas, font);
			example.popupBlendRenderer = AddRenderer("popupBlendRenderer", atlas, font);
			example.popupFontRenderer = AddRenderer("popupFontRenderer", atlas, font);
			example.popupFontDigitsRenderer = AddRenderer("popupFontDigitsRenderer", atlas, font);
			example.popupTrophyRenderer = AddRenderer("popupTrophyRenderer", atlas, font);
			example.mapBlendRenderer = AddRenderer("mapBlendRenderer", atlas, font);
			example.mapFontRenderer = AddRenderer("mapFontRenderer", atlas, font);
			example.mapSolidRenderer = AddRenderer("mapSolidRenderer", atlas, font);
			example.mapFadeBlendRenderer = AddRenderer("mapFadeBlendRenderer", atlas, font);
			example.backgroundSolidRenderer = AddRenderer("backgroundSolidRenderer", atlas, font);
			example.mainBlend02Renderer = AddRenderer("mainBlend02Renderer", atlas, font);
			example.mainSolid02Renderer = AddRenderer("mainSolid02Renderer", atlas, font);
			example.characterBlendRenderer = AddRenderer("characterBlendRenderer", atlas, font);
			example.character2BlendRenderer = AddRenderer("character2BlendRenderer", atlas, font);
			example.cutSceneBackgroundFadeBlendRenderer = AddRenderer("cutSceneBackgroundFadeBlendRenderer", atlas, font);

			Add<QuizQuestCreate>("QuizQuestCreate");
			Add<PopupQQ>("PopupQQ");
			Add<PopupQQ2>("PopupQQ2");
			ButtonProcesses buttonProcesses = Add<ButtonProcesses>("ButtonProcesses");
			buttonProcesses.bodgePurchases = false;
			Add<QuizQuestQuestions>("QuizQuestQuestions");
			Add<QuizQuestLeveldata>("QuizQuestLeveldata");
			Add<Quests>("Quests");
			Add<Tutorials>("Tutorials");
			Add<TextDataCreator>("TextDataCreator");
			Add<Exchange>("Exchange");
			Add<Achievements>("Achievements");

			Data data = Add<Data>("Data");
			data.dataAsset = CreateDataAsset();

			// The template of the friends' photos on the map: the clones go under its parent.
			GameObject mapSprites = new GameObject("MapSprites");
			mapSprites.transform.parent = mapcam.transform;
			GameObject spriteObject = new GameObject("MainAtlasSprite");
			spriteObject.transform.parent = mapSprites.transform;
			SuSprite sprite = spriteObject.AddComponent<SuSprite>();
			sprite.meshFilter = spriteObject.AddComponent<MeshFilter>();
			sprite.meshRenderer = spriteObject.AddComponent<MeshRenderer>();
			sprite.size = Vector2.one;
			sprite.maxUV = Vector2.one;
			sprite.color = Color.white;
			SpriteExample spriteExample = Add<SpriteExample>("SpriteExample");
			spriteExample.fontSheetAsset = font;
			spriteExample.MainAtlasSpriteToClone = sprite;

			GameObject sfxObject = new GameObject("Sfx");
			sfxObject.AddComponent<AudioSource>();
			sfxObject.AddComponent<Sfx>().clips = CreateClipList("SfxClips", sfxNames);

			string[] musicNames = new string[NumMusicClips];
			for (int i = 0; i < NumMusicClips; i++)
			{
				musicNames[i] = "music" + i;
			}
			GameObject musicObject = new GameObject("Music");
			musicObject.AddComponent<AudioSource>();
			musicObject.AddComponent<Music>().clips = CreateClipList("MusicClips", musicNames);

			Add<RateThisApp>("RateThisApp");
			Add<LocalNotifications>("LocalNotifications");
			Add<AndroidQuit>("AndroidQuit");

			CBManager cbManager = Add<CBManager>("CBManager");
			cbManager.android_google = new CBManager.Config();
			cbManager.android_google.appId = "placeholder-app-id";
			cbManager.android_google.appSignature = "placeholder-app-signature";

			FlurryManager flurryManager = Add<FlurryManager>("FlurryManager");
			flurryManager.android = new FlurryManager.Config();
			flurryManager.android.key = "placeholder-analytics-key";
			flurryManager.android.ads = Flurry.Ads.Live;
			flurryManager.android.analytics = true;

			IAPManager iapManager = Add<IAPManager>("IAPManager");
			iapManager.android = new IAPManager.Settings();
			iapManager.gameObject.AddComponent<GoogleIAPHelper>();

			TJManager tjManager = Add<TJManager>("TJManager");
			tjManager.android = new TJManager.Config();
			tjManager.android.appId = "placeholder-app-id";
			tjManager.android.appSecretKey = "placeholder-secret-key";

			Add<SocialGamingManager>("SocialGamingManager");
			Add<GoogleSocialGamingLookUpData>("GoogleSocialGamingLookUpData");
			Add<Main>("Main");
		}

		/// <summary>
		/// A new GameObject of that name holding one component of type T.
		/// </summary>
		static T Add<T>(string name)
			where T : Component
		{
			return new GameObject(name).AddComponent<T>();
		}

		static Camera AddCamera(string name)
		{
			Camera camera = Add<Camera>(name);
			camera.orthographicSize = OrthographicSize;
			return camera;
		}

		static NuiControlRenderer AddRenderer(string name, TextureAtlasAsset atlas, FontSheetAsset font)
		{
			NuiControlRenderer renderer = Add<NuiControlRenderer>(name);
			renderer.textureAtlasAsset = atlas;
			renderer.fontSheetAsset = font;
			return renderer;
		}

		/// <summary>
		/// The game's data: the android list holds the bundled text files.
		/// </summary>
		static DataAsset CreateDataAsset()
		{
			DataListAsset list = ScriptableObject.CreateInstance<DataListAsset>();
			list.name = DataListName;
			list.textAssets = new TextAsset[dataFiles.Length];
			for (int i = 0; i < dataFiles.Length; i++)
			{
				list.textAssets[i] = (TextAsset)Resources.Load(dataFiles[i], typeof(TextAsset));
				if (list.textAssets[i] == null)
				{
					Debug.LogError("Missing data file " + dataFiles[i] + " in the Resources folder");
				}
			}

			DataAsset asset = ScriptableObject.CreateInstance<DataAsset>();
			asset.name = "DataAsset";
			asset.android = list;
			return asset;
		}

		/// <summary>
		/// A named list of silent clips, enabled again once its objects are set, as the engine
		/// enables an asset loaded with its serialized fields.
		/// </summary>
		static ObjectListAsset CreateClipList(string name, string[] clipNames)
		{
			ObjectListAsset list = ScriptableObject.CreateInstance<ObjectListAsset>();
			list.name = name;
			list.objects = new UnityEngine.Object[clipNames.Length];
			for (int i = 0; i < clipNames.Length; i++)
			{
				AudioClip clip = new AudioClip();
				clip.name = clipNames[i];
				list.objects[i] = clip;
			}
			Enable(list);
			return list;
		}

		static void Enable(ScriptableObject asset)
		{
			MethodInfo onEnable = asset.GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			onEnable.Invoke(asset, null);
		}
	}
}
