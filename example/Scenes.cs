// The content Unity's scene files and Resources folder would hold for the game: every object, name, tag and
// inspector field that the scripts look up. Art is a blank placeholder sprite; a sound is an AudioSource.
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Some scene names share one builder: MenuScene is built like HomeScene, LevelScene like
	/// MapScene, and GameScene_Frozen like GameScene, without the time-water layout.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("HomeScene", Home);
		Engine.RegisterScene("MenuScene", Home);
		Engine.RegisterScene("MapScene", Map);
		Engine.RegisterScene("LevelScene", Map);
		Engine.RegisterScene("LoadingScene", Loading);
		Engine.RegisterScene("GameScene", () => Game(false));
		Engine.RegisterScene("GameScene_Frozen", () => Game(false));
		Engine.RegisterScene("GameScene_TimeWater", () => Game(true));
		Engine.RegisterScene("ShopScene", Shop);
		// Each pair is a State value and the event fired for it. Since GameManager.UseItem sets
		// item n as state n, items 1, 2, 4 and 5 fire Destroy on a colour block or worm, and item
		// 3 fires SetBlockStateNormal.
		foreach (string name in new[] { "OrangeBlock", "GreenBlock", "PinkBlock", "RedBlock", "YellowBlock", "PurpleBlock", "BlueBlock", "Worm" })
			Block(name, -1, "Destroy", 1, "Destroy", 2, "Destroy", 4, "Destroy", 5, "Destroy", 3, "SetBlockStateNormal");
		// A lock block fires DestroyBlockKhoa for every listed value, including 3, and has no
		// SetBlockStateNormal entry.
		Block("LockBlock", -1, "DestroyBlockKhoa", 1, "DestroyBlockKhoa", 2, "DestroyBlockKhoa", 3, "DestroyBlockKhoa", 4, "DestroyBlockKhoa", 5, "DestroyBlockKhoa");
		foreach (string name in new[] { "Frozen", "HardFrozen" }) Block(name, -1, "SwitchStateBang", 1, "DestroyBlockBang", 2, "DestroyBlockBang", 4, "DestroyBlockBang", 5, "DestroyBlockBang", 3, "SetBlockStateNormal");
		// The four gift prefabs, Gift1 to Gift4, list 23 and 1 to 5, all firing Destroy, and have
		// no entry for -1.
		for (int i = 1; i <= 4; i++) Block("Gift" + i, 23, "Destroy", 1, "Destroy", 2, "Destroy", 3, "Destroy", 4, "Destroy", 5, "Destroy");
		// The stones have no entry for -1, unlike the colour, lock and frozen blocks.
		foreach (string name in new[] { "GrayStone", "BlackStone" }) Block(name, 1, "Destroy", 2, "Destroy", 4, "Destroy", 5, "Destroy", 3, "SetBlockStateNormal");
	}

	// A block prefab: BlockController and an 85 by 85 collider on the root, a child "Renderer" whose animator
	// fires, for each value of "State", the event its clip would.
	static void Block(string name, params object[] events)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<BlockController>();
		// BlockController multiplies this size by the local scale, so at scale 1 a block is 85
		// wide and its left edge sits 42.5 left of its local x.
		go.AddComponent<BoxCollider2D>().size = new Vector2(85, 85);
		GameObject renderer = Obj("Renderer", go);
		renderer.AddComponent<BlockRender>();
		renderer.AddComponent<SpriteRenderer>().sprite = new Sprite();
		Animator animator = renderer.AddComponent<Animator>();
		// Arguments are read in (int, string) pairs; an odd count or a value of another type
		// throws here, while the prefab is built.
		for (int i = 0; i < events.Length; i += 2) animator.AddEvent("State", (int)events[i], (string)events[i + 1]);
		Resources.Register("Prefabs/Block/" + name, Engine.MakeAsset(go));
	}

	/// <summary>
	/// The parent is set before the local position, so x and y are taken in the parent's space;
	/// SetActive comes last.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Camera.main finds the camera tagged "MainCamera", so each scene that reads Camera.main makes
	/// its camera with that tag first.
	/// </summary>
	static void MakeCamera(string name, string tag = "Untagged")
	{
		Add<Camera>(name).gameObject.tag = tag;
	}

	static void Home()
	{
		MakeCamera("Main Camera", "MainCamera");
		// DBManager and SimpleSQLManager share one object, which is tagged "DBManager".
		GameObject db = Obj("DBManager");
		db.tag = "DBManager";
		db.AddComponent<DBManager>();
		db.AddComponent<SimpleSQLManager>();
		Add<ActivityFB>("ActivityFB");
		ButtonController buttons = Add<ButtonController>("Buttons");
		buttons.audioButton = buttons.gameObject.AddComponent<AudioSource>();
		Clickspawn spawn = Add<Clickspawn>("Clickspawn");
		// Brick and Bongbong are assets made through Engine.MakeAsset rather than placed in the
		// scene; their components are added to the object MakeAsset returns.
		spawn.Brick = Engine.MakeAsset(new GameObject("Brick"));
		spawn.Brick.AddComponent<Rigidbody2D>();
		spawn.Brick.AddComponent<SpriteRenderer>();
		spawn.Bongbong = Engine.MakeAsset(new GameObject("Bongbong"));
		spawn.Bongbong.AddComponent<SpriteRenderer>();
		// Camera.main here is the camera made at the top of this method, so this line must stay
		// after that call.
		spawn.camera = Camera.main;
		// The four corners, at x ±384 and y ±512 around Clickspawn, mark out a 768 by 1024
		// rectangle.
		spawn.topLeft = Obj("topLeft", spawn.gameObject, true, -384, 512).transform;
		spawn.topRight = Obj("topRight", spawn.gameObject, true, 384, 512).transform;
		spawn.botLeft = Obj("botLeft", spawn.gameObject, true, -384, -512).transform;
		spawn.botRight = Obj("botRight", spawn.gameObject, true, 384, -512).transform;
	}

	static void Map()
	{
		MakeCamera("Main Camera", "MainCamera");
		MapController map = Add<MapController>("MapController");
		map.audioButton = map.gameObject.AddComponent<AudioSource>();
		map.lblStar = Add<UILabel>("lblStar", map.gameObject);
		// The panel starts inactive, so lblMsg under it is hidden from Show and from
		// GameObject.Find until the panel is activated.
		map.pMessege = Add<UIPanel>("pMessege", map.gameObject, false);
		map.lblMsg = Add<UILabel>("lblMsg", map.pMessege.gameObject);
		map.lsStarSprite = new Sprite[6];
		// Indices 0 to 2 are named starEmpty1 to starEmpty3 and indices 3 to 5 star1 to star3; i =
		// 4 gives "star2".
		for (int i = 0; i < 6; i++) map.lsStarSprite[i] = new Sprite { name = i < 3 ? "starEmpty" + (i + 1) : "star" + (i - 2) };
		map.scroolBar = Add<UIScrollView>("ScrollView");
		GameObject levels = Obj("Levels", map.scroolBar.gameObject);
		levels.AddComponent<AudioSource>();
		for (int i = 1; i <= 50; i++)
		{
			// Odd levels sit at x 100 and even ones at x -100, each 150 higher than the one
			// before: Level1 at (100, 150), Level2 at (-100, 300), Level50 at (-100, 7500).
			GameObject button = Obj("Level" + i, levels, true, (i % 2) * 200 - 100, i * 150);
			button.AddComponent<LevelController>().level = i;
			button.AddComponent<UIButton>();
			Add<UILabel>("lblLevel", button);
			Add<UILabel>("lblStarReq", button);
			Add<UILabel>("lblStarTotal", button);
			GameObject star = Add<Animator>("star", button).gameObject;
			for (int j = 1; j <= 3; j++) Add<SpriteRenderer>("star" + j, star);
			// Every level button starts with its lock animator's isLocked flag set.
			Add<Animator>("lock", button).SetBool("isLocked", true);
		}
		Add<UISprite>("imgCurrLevel", levels);
		CloudController clouds = Add<CloudController>("CloudController");
		for (int i = 1; i <= 10; i++)
		{
			Animator cloud = Add<Animator>("Cloud" + i, clouds.gameObject);
			cloud.SetBool("isLocked", true);
			// Clouds are added in order, so lsCloud[i] holds Cloud(i+1).
			clouds.lsCloud.Add(cloud.transform);
		}
		MapAutoScale scale = Add<MapAutoScale>("Background");
		scale.gameObject.AddComponent<UI2DSprite>().width = 768;
		for (int i = 1; i <= 2; i++) scale.lsBackgroundScroll.Add(Add<UI2DSprite>("BackgroundScroll" + i, scale.gameObject));
	}

	static void Loading()
	{
		Add<LoadingController>("LoadingController").loadingBar = Add<UISlider>("LoadingBar");
	}

	static void Game(bool timeWater)
	{
		MakeCamera("Main Camera", "MainCamera");
		// pBlock is an empty root found by name in GameManager.Update, which turns a tap into its
		// space; block bounds are measured in that space.
		Obj("pBlock");
		MapCreator creator = Add<MapCreator>("MapCreator");
		UIWidget frame = Add<UIWidget>("khungChoi", creator.gameObject);
		frame.width = 768;
		frame.height = 1054;
		creator.khungChoi = frame.gameObject;
		// The time-water layout swaps the corners: normally firstBlock is at (340, 340) and
		// lastBlock at (-340, -340), and with time water the other way round.
		creator.firstBlock = Obj("firstBlock", creator.gameObject, true, timeWater ? -340 : 340, timeWater ? -340 : 340);
		creator.lastBlock = Obj("lastBlock", creator.gameObject, true, timeWater ? 340 : -340, timeWater ? 340 : -340);

		// MapCreator is added above GameManager, whose Awake takes MapCreator's lsBlock through
		// FindObjectOfType.
		GameManager gm = Add<GameManager>("GameManager");
		gm.audioLose = gm.gameObject.AddComponent<AudioSource>();
		GameObject items = Obj("pItems");
		gm.imgItem1 = Obj("imgItem1", items, true, -300, -480);
		gm.imgItem2 = Obj("imgItem2", items, true, -150, -480);
		gm.imgItem3 = Obj("imgItem3", items, true, 0, -480);
		gm.imgItem4 = Obj("imgItem4", items, true, 150, -480);
		gm.imgItem5 = Obj("imgItem5", items, true, 300, -480);
		// A zero x scale hides the item images, the same scale UseItem gives the chosen item when
		// it is put down.
		foreach (GameObject item in new[] { gm.imgItem1, gm.imgItem2, gm.imgItem3, gm.imgItem4, gm.imgItem5 }) item.transform.localScale = new Vector3(0, 1, 0);
		gm.tutItem = Add<Animator>("tutItem").gameObject;
		gm.itmLighting = Add<Animator>("itmLighting").gameObject;
		gm.panelShop = Obj("panelShop", null, false);

		ButtonController buttons = Add<ButtonController>("Buttons");
		buttons.audioButton = buttons.gameObject.AddComponent<AudioSource>();
		buttons.pExit = Obj("pExit", null, false);
		buttons.pTUT = Obj("pTUT", null, false);

		// pEndgame starts inactive, so its popups, score and stars stay out of sight until
		// ShowPopUp activates it.
		EndgameController end = Add<EndgameController>("pEndgame", null, false);
		gm.pEndgame = end.gameObject;
		end.audioPop = end.gameObject.AddComponent<AudioSource>();
		end.winPopup = Obj("winPopup", end.gameObject, false);
		end.losePopup = Obj("losePopup", end.gameObject, false);
		GameObject score = Obj("pScore", end.gameObject);
		end.gScore = Add<UILabel>("gScore", score).gameObject;
		Add<UILabel>("lblHighScore", score);
		// Index 0 is the win particle and index 1 the lose particle.
		end.lsParticle = new[] { Obj("particleWin", end.gameObject, false), Obj("particleLose", end.gameObject, false) };
		end.lsStar = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Animator star = Add<Animator>("star" + (i + 1), end.winPopup);
			star.SetBool("invisible", true);
			end.lsStar[i] = star.gameObject;
		}
		end.pMessege = Obj("pMessege", end.gameObject, false).transform;
		end.lblMsg = Add<UILabel>("lblMsg", end.pMessege.gameObject);
		end.fxCam = Add<Camera>("fxCam", end.gameObject);

		Add<LightController>("Light");
		GameObject skill = Obj("SkillMove");
		skill.AddComponent<SpriteRenderer>();
		skill.AddComponent<Animator>();
		skill.AddComponent<SkillMoveController>();
		if (timeWater)
		{
			Add<CameraWater>("CameraWater").gameObject.AddComponent<Camera>();
			MakeCamera("CameraFX");
			Add<UILabel>("lblRow");
			// These labels go under pItems, which keeps scale 1, so unlike the item images they
			// are listed by Show.
			for (int i = 1; i <= 5; i++) Add<UILabel>("lblItem" + i, items);
		}
	}

	static void Shop()
	{
		// Everything in the shop hangs under this one root, which is what HideShop destroys
		// through the controller's transform.root, removing the whole shop at once.
		GameObject root = Obj("ShopScene");
		ShopController shop = Add<ShopController>("ShopController", root);
		shop.audioButton = shop.gameObject.AddComponent<AudioSource>();
		shop.listener = shop.gameObject.AddComponent<AudioListener>();
		shop.bgAudio = Add<AudioSource>("bgAudio", root);
		shop.imgPack1 = Add<UISprite>("imgPack1", root);
		shop.imgPack2 = Add<UISprite>("imgPack2", root);
		shop.imgPack3 = Add<UISprite>("imgPack3", root);
		shop.lblCoinPack1 = Add<UILabel>("lblCoinPack1", root);
		shop.lblCoinPack2 = Add<UILabel>("lblCoinPack2", root);
		shop.lblCoinPack3 = Add<UILabel>("lblCoinPack3", root);
		shop.lblPack1 = Add<UILabel>("lblPack1", root);
		shop.lblPack2 = Add<UILabel>("lblPack2", root);
		shop.lblPack3 = Add<UILabel>("lblPack3", root);
		shop.item6 = Obj("item6", root);
		// The dialog starts inactive, hiding its confirm table and its message table with the
		// label Foreground/lblText under them.
		shop.panelDialog = Obj("panelDialog", root, false);
		shop.confirmTable = Obj("confirmTable", shop.panelDialog);
		shop.messTable = Obj("messTable", shop.panelDialog);
		Add<UILabel>("lblText", Obj("Foreground", shop.messTable));
		shop.scrBar = Add<UIScrollBar>("scrBar", root);
		shop.imgNext = Obj("imgNext", root);
		// Only imgBack starts inactive; imgNext is shown from the start.
		shop.imgBack = Obj("imgBack", root, false);
	}
}
