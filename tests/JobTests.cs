/*
 * Drives the game end to end. Each test enters a scene through the GameTest helpers. It then feeds
 * frame, key and button-press commands to Run, taps blocks found by their board position, and
 * checks scenes, components, PlayerPrefs keys and log lines. Board positions passed to At are
 * local coordinates on an 85-unit grid. The strings given to Map and Board are space-separated
 * KEY=value pairs whose keys are read back as PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, through the start's scenes and commands.
public class JobTests : GameTest
{
	[Fact]
	public void StartUpLoadsTheTablesOnceAndSetsUpFacebookAndTheStoreOnAPhone()
	{
		Restart(RuntimePlatform.Android);
		// Two frames let start-up finish. The four counts are the row counts of the level,
		// requirement, star-threshold and purchase lists.
		Run("frames 2");
		DBManager db = DBManager.shareManager;
		Assert.Equal(new[] { 50, 10, 150, 18 }, new[] { db.lsLevel.Count, db.lsRequire.Count, db.lsStarPerLevel.Count, db.lsIAP.Count });
		Assert.True(Logged("[facebook] app activated"));
		Assert.True(Logged("Connection Response: 3"));
		Run("press Buttons PressedBackInShop", "frames 2");
		Assert.Equal("MenuScene", Scene);
		// Going back to the menu must keep the same DBManager instance and leave only one object
		// of that name, so the tables are neither reloaded nor duplicated.
		Assert.Same(db, DBManager.shareManager);
		Assert.Single(Engine.SceneObjects().FindAll(g => g.name == "DBManager"));
	}

	[Theory]
	[InlineData("PressedStart", "LevelScene")]
	[InlineData("PressedShop", "ShopScene")]
	[InlineData("PressedPlay", "GameScene")]
	[InlineData("PressedBackInShop", "MenuScene")]
	public void HomeButtonsLoadTheirSceneWithTheButtonSound(string button, string scene)
	{
		AudioSource sound = Get<AudioSource>("Buttons");
		Run("frames 1", "press Buttons " + button, "frames 1");
		Assert.Equal(scene, Scene);
		// Every home button except PressedStart is expected to play the button sound.
		Assert.Equal(button != "PressedStart", sound.isPlaying);
	}

	[Fact]
	public void TheMapShowsEachLevelLockedCurrentOrCompletedWithItsStars()
	{
		PlayerPrefs.SetFloat("ScroolX", 10);
		// Levels 1 to 3 are done with 3, 2 and 1 stars, and level 4 is the current one. The saved
		// ScroolX of 10 should come back as the ScrollView's x.
		Map("LEVELCOMPLETED=3 NEWLEVEL=4 LEVEL1_STAR=3 LEVEL2_STAR=2 LEVEL3_STAR=1 TOTALSTAR=6");
		Assert.Equal("6", Get<UILabel>("lblStar").text);
		Transform stars = Find("Level2").transform.FindChild("star");
		// Level 2 earned two stars, so its first two slots show full star sprites and the third
		// shows the empty one.
		Assert.Equal(new[] { "star1", "star2", "starEmpty3" }, new[] { 1, 2, 3 }.Select(j => stars.FindChild("star" + j).GetComponent<SpriteRenderer>().sprite.name));
		Assert.Equal(700, Find("imgCurrLevel").transform.localPosition.y);
		Assert.False(Find("Level4").transform.FindChild("lock").gameObject.activeSelf);
		Assert.Equal("4", Find("Level4").transform.FindChild("lblLevel").GetComponent<UILabel>().text);
		// Level 5 lies past NEWLEVEL, so its number is hidden by a zero x scale and its lock is
		// shown.
		Assert.Equal(0, Find("Level5").transform.FindChild("lblLevel").localScale.x);
		Assert.True(Find("Level5").transform.FindChild("lock").gameObject.activeSelf);
		// Level 6 shows its requirement of 8 stars next to the player's total of 6.
		Assert.Equal("/ 8", Find("Level6").transform.FindChild("lblStarReq").GetComponent<UILabel>().text);
		Assert.Equal("6", Find("Level6").transform.FindChild("lblStarTotal").GetComponent<UILabel>().text);
		Assert.Equal(10, Find("ScrollView").transform.localPosition.x);
	}

	[Fact]
	public void ALockedLevelShowsWhyAndAnOpenOneLoadsAfterTheDelay()
	{
		Map("NEWLEVEL=2");
		MapController map = Get<MapController>("MapController");
		Run("press Level3 PressedLevel");
		Assert.Equal("Not unlock yet", map.lblMsg.text);
		Assert.True(map.pMessege.gameObject.activeSelf);
		// After the message closes, the open level is pressed. After 29 frames the scene is
		// unchanged, and two more frames reach LoadingScene, so the load delay falls between those
		// counts.
		Run("press MapController CloseMessege", "press Level2 PressedLevel", "frames 29");
		Assert.False(map.pMessege.gameObject.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("LEVELPLAY"));
		Assert.Equal("LevelScene", Scene);
		Run("frames 2");
		Assert.Equal("LoadingScene", Scene);
	}

	[Fact]
	public void EscapeLeavesTheMapAndItsShopButtonOpensTheShop()
	{
		Map();
		Run("key Escape");
		Assert.Equal("HomeScene", Scene);
		Map("isPlaying=1");
		Run("press MapController PressedShop", "frames 1");
		Assert.Equal("ShopScene", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("isPlaying"));
	}

	[Fact]
	public void LoadingFillsTheBarThenLoadsTheGame()
	{
		Map();
		// After 33 frames LoadingScene is up with the bar partly filled, and 4 more frames finish
		// loading GameScene.
		Run("press Level1 PressedLevel", "frames 33");
		Assert.Equal("LoadingScene", Scene);
		Assert.True(Get<UISlider>("LoadingBar").value > 0);
		Run("frames 4");
		Assert.Equal("GameScene", Scene);
	}

	[Fact]
	public void TheBoardIsLevelOnesLayoutWithColoursPermuted()
	{
		GameManager gm = Board(1);
		MapCreator creator = Object.FindObjectOfType<MapCreator>();
		string[] codes = DBManager.shareManager.lsLevel[0].Material.Split(',');
		Assert.Equal(codes.Length, gm.lsBlock.Count);
		foreach (BlockController b in gm.lsBlock)
		{
			// The codes run from the last cell backwards, so the index is 80 minus (row * 9 +
			// column). Row 0, column 0 reads codes[80], and row 8, column 8 reads codes[0]. Code 0
			// is a gift, and every other code goes through the creator's rdMap.
			int code = int.Parse(codes[80 - (b.row * 9 + b.column)]);
			Assert.Equal(code == 0 ? BlockTypes.kBlockTypeGift : (BlockTypes)creator.rdMap[code], b.type);
			// Columns run right to left and rows upward from y 340 at row 6. For example, column 8
			// sits at x -340 and row 8 at y 170.
			Assert.Equal(new Vector3(340 - 85 * b.column, 340 - 85 * (b.row - 6), 0).ToString(), b.transform.localPosition.ToString());
		}
		Assert.Equal(new[] { 20, 40, 60 }, creator.lsPointStar);
		Assert.Equal(20, gm.movePerLevel);
		Assert.Equal(3, gm.numGift);
	}

	[Fact]
	public void TappingGroupsRescuesTheGiftsUntilTheWinPopup()
	{
		GameManager gm = Board(1);
		// By that layout, At(85, 170) is row 8, column 3. Its group also takes column 4 of the
		// same row, and one move and one gift are used up.
		Tap(At(85, 170));
		Run("frames 2");
		Assert.Null(At(85, 170));
		Assert.Null(At(0, 170));
		Assert.Equal(new[] { 20, 19, 2 }, new[] { gm.winScore, gm.movePerLevel, gm.numGift });
		// Two more groups bring the gifts to zero, and the test expects that to end in the winning
		// state with the win popup.
		Tap(At(255, 255));
		Tap(At(-170, 340));
		Run("frames 3");
		Assert.Equal(GameState.kStateWinning, gm.gameState);
		Assert.NotNull(Find("winPopup"));
	}

	[Fact]
	public void AChosenItemActsOnTheTappedBlockAndOneIsSpent()
	{
		GameManager gm = Board(1, "NUMITEM1=2");
		Run("press Buttons PressedItem1");
		Assert.Equal(TouchState.kStateTouchUseItem1, gm.touchState);
		// An item image's x scale of 1 marks the selected item, and it drops back to 0 once the
		// item is used.
		Assert.Equal(1, gm.imgItem1.transform.localScale.x);
		BlockController lone = At(0, 255);
		// At(0, 255) is row 7, column 4, a lone block that a normal tap leaves in place. Its
		// removal here therefore comes from the item.
		Tap(lone);
		Assert.Equal(BlockState.kStateDestroyByItem1, lone.state);
		Run("frames 2");
		Assert.Null(At(0, 255));
		Assert.Equal(new[] { 1, 1 }, new[] { gm.numItem1, PlayerPrefs.GetInt("NUMITEM1") });
		Assert.Equal(TouchState.kStateTouchNormal, gm.touchState);
		Assert.Equal(0, gm.imgItem1.transform.localScale.x);
	}

	[Fact]
	public void PauseStopsTimeResumeRestartsItAndQuitGoesToTheMap()
	{
		GameManager gm = Board(1);
		Run("press Buttons PressedExit");
		// Pausing sets the time scale to 0. Resume and quit must both put it back to 1, because
		// Time.timeScale carries over into the next scene.
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("pExit"));
		Run("press Buttons PressedResume");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("pExit"));
		Assert.False(gm.isSetting);
		Run("press Buttons PressedExit", "press Buttons PressedQuit", "frames 1");
		Assert.Equal("MapScene", Scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheShopOpensOverTheGameOnTheDialogsTabAndGoesAway()
	{
		GameManager gm = Board(1);
		// With no NUMITEM2 saved, this button opens the shop dialog instead of selecting the item.
		// PressedPlayOn then opens the shop on that item's tab.
		Run("press Buttons PressedItem2");
		Assert.True(Find("panelShop") != null && gm.isSetting);
		Run("press Buttons PressedPlayOn", "frames 2");
		Assert.Equal("shovel3", Object.FindObjectOfType<ShopController>().imgPack1.spriteName);
		// isPlaying marks a shop opened over a game. The map's shop button resets it to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("isPlaying"));
		Run("press ShopController PressedX", "frames 1");
		Assert.Null(Object.FindObjectOfType<ShopController>());
		Assert.Equal("GameScene", Scene);
		Assert.False(gm.isSetting);
		// PressedEndInShopDiag dismisses the same dialog without opening the shop.
		Run("press Buttons PressedItem2", "press Buttons PressedEndInShopDiag");
		Assert.True(Find("panelShop") == null && !gm.isSetting);
	}

	[Fact]
	public void AWinScoresStarsAndOpensTheNextLevel()
	{
		GameManager gm = Board(1);
		// Forcing the score to 50 and the gifts to 0 ends the level on the next frame. 50 passes
		// the 20 and 40 thresholds but not 60, so 2 is saved under the level, purchase and total
		// keys.
		gm.winScore = 50;
		gm.numGift = 0;
		Run("frames 1");
		Assert.Equal("50", Get<UILabel>("gScore").text);
		Assert.Equal("50", Get<UILabel>("lblHighScore").text);
		foreach (string key in new[] { "LEVEL1_STAR", "STARPURCHASE", "TOTALSTAR" }) Assert.Equal(2, PlayerPrefs.GetInt(key));
		Assert.Equal(new[] { 1, 2 }, new[] { PlayerPrefs.GetInt("LEVELCOMPLETED"), PlayerPrefs.GetInt("NEWLEVEL") });
		Assert.False(Get<Animator>("star1").GetBool("invisible"));
		Assert.True(Get<Animator>("star2").GetBool("invisible"));
		// The stars appear one after another: star2 shows 21 frames after star1, and star3 stays
		// hidden because only two were earned.
		Run("frames 21");
		Assert.False(Get<Animator>("star2").GetBool("invisible"));
		Assert.True(Get<Animator>("star3").GetBool("invisible"));
	}

	[Theory]
	[InlineData("PressedReplay", "GameScene")]
	[InlineData("PressedHome", "MapScene")]
	[InlineData("PressedNext", "LoadingScene")]
	public void EndOfLevelButtons(string button, string scene)
	{
		GameManager gm = Board(1);
		gm.numGift = 0;
		Run("frames 1", "press pEndgame " + button, "frames 2");
		Assert.Equal(scene, Scene);
		// Unity's overloaded == treats a destroyed object as null, so this checks that the old
		// GameManager went away with its scene.
		Assert.True(gm == null);
		// Only Next advances LEVELPLAY; replay and home keep level 1.
		Assert.Equal(button == "PressedNext" ? 2 : 1, PlayerPrefs.GetInt("LEVELPLAY"));
	}

	[Fact]
	public void SharingOnAPhoneLogsInThenPostsTheScreenshot()
	{
		Restart(RuntimePlatform.Android);
		Board(1).numGift = 0;
		// On a phone the first share press only logs in, and the second press posts.
		Run("frames 1", "press pEndgame PressedShareImage");
		Assert.True(Logged("[facebook] logged in"));
		Run("press pEndgame PressedShareImage", "frames 1");
		Assert.True(Logged("[facebook] shared"));
	}

	[Fact]
	public void TheShopShowsStarCostsAndConfirmsABuy()
	{
		Map();
		Run("press MapController PressedShop", "frames 2");
		ShopController shop = Object.FindObjectOfType<ShopController>();
		Assert.Equal("bomb3", shop.imgPack1.spriteName);
		Assert.Equal(new[] { "12", "24", "36" }, new[] { shop.lblCoinPack1.text, shop.lblCoinPack2.text, shop.lblCoinPack3.text });
		Assert.False(shop.item6.activeSelf);
		Run("press ShopController PressedItemMove", "press ShopController PressedPack3", "press ShopController PressedBuy");
		Assert.Equal("10", shop.lblCoinPack1.text);
		Assert.Equal(55, shop.itemID);
		Assert.True(shop.panelDialog.activeSelf);
		Run("press ShopController PressedNOInConfirm", "press ShopController ShowMess true");
		Assert.Equal("Success!", Get<UILabel>("lblText").text);
		Run("press ShopController PressedOKInMess");
		Assert.False(shop.panelDialog.activeSelf);
		Run("key Escape");
		Assert.Equal("MapScene", Scene);
	}

	[Fact]
	public void AnAndroidPurchaseIsAnsweredAndGrantedOnlyWhenPaid()
	{
		ShopFromTheMap(RuntimePlatform.Android);
		// On Android the first purchase is answered but unpaid, so nothing is granted. Once the
		// store answers paid, the product is consumed and five hammers are saved.
		Buy("PressedItemHammer", 1);
		Assert.True(Logged("Purchased Response: 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("NUMITEM1"));
		AndroidInAppPurchaseManager.instance.AnswerPaidInTest(true);
		Buy("PressedItemHammer", 1);
		Assert.True(Logged("Consumed Response: 0"));
		Assert.Equal(5, PlayerPrefs.GetInt("NUMITEM1"));
	}

	[Fact]
	public void AnIPhonePurchaseIsGrantedOnlyWhenPaid()
	{
		ShopFromTheMap(RuntimePlatform.IPhonePlayer);
		Buy("PressedItemHammer", 1);
		Assert.True(Logged("Purchased Response: hammer_pack_1 Unpaid"));
		Assert.Equal(0, PlayerPrefs.GetInt("NUMITEM1"));
		IOSInAppPurchaseManager.instance.AnswerPaidInTest(true);
		Buy("PressedItemHammer", 1);
		Assert.Equal(5, PlayerPrefs.GetInt("NUMITEM1"));
	}

	[Fact]
	public void HomeSpawnsBricksAndBubbles()
	{
		Run("frames 1");
		GameObject brick = Find("Brick(Clone)");
		Vector3 s = brick.transform.localScale;
		// The brick's mass is five times the product of its x and y scale, checked to four decimal
		// places. The brick is gone 30 frames later.
		Assert.Equal(s.x * s.y * 5, brick.rigidbody2D.mass, 4);
		Assert.NotNull(Find("Bongbong(Clone)"));
		Run("frames 30");
		Assert.True(brick == null);
	}

	[Fact]
	public void GameSceneEffectsAndBlockEvents()
	{
		Board(1);
		float angle = Find("Light").transform.rotation.z;
		Run("frames 10");
		// Transform.rotation.z is the quaternion's z component, not an Euler angle. Ten frames are
		// expected to add 50 to it, within two decimal places.
		Assert.Equal(angle + 50, Find("Light").transform.rotation.z, 2);
		Run("press SkillMove SetInvisible", "press SkillMove SetColor");
		Assert.True(Get<Animator>("SkillMove").GetBool("invisible"));
		Assert.Contains(Get<SpriteRenderer>("SkillMove").material.color, new[] { Color.red, Color.blue, Color.cyan, Color.gray, Color.white, Color.yellow });
		BlockController b = At(0, 255);
		BlockRender render = b.rTransform.GetComponent<BlockRender>();
		// SendMessage calls these methods by name, as animation events would, so their effects can
		// be checked without playing the animations.
		foreach (string animationEvent in new[] { "SetupZOrder", "SetBlockTim", "ChangeToStatePhatSang2" }) render.gameObject.SendMessage(animationEvent);
		Assert.Equal(4, render.renderer.sortingOrder);
		Assert.Equal(BlockTypes.kBlockTypeColorPurple, render.type);
		Assert.Equal(22, b.animator.GetInteger("State"));
		b.state = BlockState.kStateIdle;
		// SetBlockStateNormal is expected to move an idle block to the normal state.
		render.gameObject.SendMessage("SetBlockStateNormal");
		Assert.Equal(BlockState.kStateNormal, b.state);
	}
}
