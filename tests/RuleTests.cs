/*
 * Pins the single rules behind the end-to-end jobs, grouped by the controller that applies them.
 * These cover map modes and star gates, clouds, background widths, level loading and board
 * building, taps and items, end-of-level stars and unlocking, shop tabs, store purchases and the
 * water camera. Theories tabulate each branch with its boundary values. Several tests write
 * GameManager fields such as winScore, numGift or movePerLevel directly, so the branch they want
 * is taken on the next frame.
 */
using UnityEngine;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void ADesktopPlayerNeitherActivatesFacebookNorSetsUpAStore()
	{
		// Without a Restart onto a phone platform, start-up logs neither Facebook activation nor a
		// store connection.
		Run("frames 2");
		Assert.False(Logged("[facebook]"));
		Assert.False(Logged("Connection Response"));
	}

	// LevelController

	[Theory]
	[InlineData(7, "worm")]
	[InlineData(12, "normal")]
	[InlineData(22, "worm")]
	[InlineData(30, "flood")]
	[InlineData(40, "frozen")]
	[InlineData(48, "normal")]
	public void AnOpenLevelsButtonShowsItsMode(int level, string sprite)
	{
		Map("NEWLEVEL=" + level);
		// The button's normal sprite names the level's mode; levels 12 and 48 use the plain one.
		Assert.Equal(sprite, Get<UIButton>("Level" + level).normalSprite);
	}

	[Fact]
	public void ALockedGateLevelAsksForStarsAndTapsWaitForTheMessageToClose()
	{
		Map("NEWLEVEL=5");
		Run("press Level6 PressedLevel");
		// For level 6 the gate's star message is shown, not the plain not-unlocked one, even
		// though NEWLEVEL is only 5.
		Assert.Equal("Not enough Stars to unlock this level", Get<UILabel>("lblMsg").text);
		// While the message is open, a press on an open level is ignored. 40 frames later the map
		// is still loaded and LEVELPLAY is unset.
		Run("press Level1 PressedLevel", "frames 40");
		Assert.Equal("LevelScene", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("LEVELPLAY"));
	}

	[Fact]
	public void AJustUnlockedGateReleasesItsCloudAndLock()
	{
		// unlock=1 marks the gate just opened at level 11. Its cloud and lock stop being locked,
		// the next cloud stays locked and the first cloud is already gone.
		Map("NEWLEVEL=11 LEVELCOMPLETED=10 unlock=1");
		Assert.False(Get<Animator>("Cloud2").GetBool("isLocked"));
		Assert.True(Get<Animator>("Cloud3").GetBool("isLocked"));
		Assert.False(Find("Level11").transform.FindChild("lock").GetComponent<Animator>().GetBool("isLocked"));
		Assert.Null(Find("Cloud1"));
	}

	// CloudController

	[Theory]
	[InlineData(5, 0, 0)]
	[InlineData(6, 0, 1)]
	[InlineData(6, 1, 0)]
	[InlineData(23, 1, 3)]
	[InlineData(46, 0, 9)]
	[InlineData(46, 1, 8)]
	public void CloudsGoByProgressAndTheUnlockFlag(int newLevel, int unlock, int hidden)
	{
		Map("NEWLEVEL=" + newLevel + " unlock=" + unlock);
		// Cloud i exists only when i is above the hidden count. Reaching level 6 removes one
		// cloud, and unlock=1 keeps one more, so level 46 hides 9 clouds without the flag and 8
		// with it.
		for (int i = 1; i <= 10; i++) Assert.Equal(i > hidden, Find("Cloud" + i) != null);
	}

	// MapAutoScale

	[Fact]
	public void TheBackgroundWidthIsCopiedOnceWhenItChanges()
	{
		Map();
		UI2DSprite background = Get<UI2DSprite>("Background");
		background.width = 900;
		Run("frames 1");
		Assert.Equal(900, Get<UI2DSprite>("BackgroundScroll2").width);
		// Only the first width change is copied: the later 1000 leaves the scroll backgrounds at
		// 900.
		background.width = 1000;
		Run("frames 1");
		Assert.Equal(900, Get<UI2DSprite>("BackgroundScroll1").width);
	}

	// LoadingController and MapCreator

	[Theory]
	[InlineData(7, "GameScene", PlayMode.kPlayWormMode)]
	[InlineData(19, "GameScene", PlayMode.kPlayClassicMode)]
	[InlineData(25, "GameScene", PlayMode.kPlayWormMode)]
	[InlineData(26, "GameScene_TimeWater", PlayMode.kPlayTimeWaterMode)]
	[InlineData(36, "GameScene_TimeWater", PlayMode.kPlayTimeWaterMode)]
	[InlineData(37, "GameScene_Frozen", PlayMode.kPlayClassicMode)]
	[InlineData(46, "GameScene", PlayMode.kPlayClassicMode)]
	public void EachLevelLoadsItsSceneAndMode(int level, string scene, PlayMode mode)
	{
		// Levels 26 and 36 use the water scene and mode, while level 37 uses the frozen scene with
		// classic mode. Scene and mode are therefore checked separately.
		Board(level);
		Assert.Equal(scene, Scene);
		Assert.Equal(mode, Object.FindObjectOfType<MapCreator>().playMode);
		Assert.Equal(GameState.kStatePlaying, Gm.gameState);
		// Every code in the layout must turn into a real block type.
		Assert.DoesNotContain(Gm.lsBlock, b => b.type == BlockTypes.kBlockTypeNone);
	}

	[Fact]
	public void TheTimeWaterBoardGrowsUpFromTheBottomLeftWithColumnsMirrored()
	{
		// In the water scene the board starts at the bottom-left corner. Position (-340, -340) is
		// row 0, column 8, one step of 85 to the right lowers the column, and one step up raises
		// the row.
		Board(26);
		BlockController first = At(-340, -340);
		Assert.Equal(new[] { 0, 8 }, new[] { first.row, first.column });
		Assert.Equal(7, At(-255, -340).column);
		Assert.Equal(1, At(-340, -255).row);
	}

	[Fact]
	public void TheStarRequirementIsTheNextLevelsAndMovesAndThresholdsComeFromTheDatabase()
	{
		Board(5);
		MapCreator creator = Object.FindObjectOfType<MapCreator>();
		// For level 5 the creator holds 8, the requirement shown on level 6's button. Moves and
		// thresholds equal the database rows for level 5.
		Assert.Equal(8, creator.starRequire);
		Assert.Equal(DBManager.shareManager.lsLevel[4].MovePerLevel, Gm.movePerLevel);
		Assert.Equal(DBManager.shareManager.lsStarPerLevel.FindAll(s => s.LevelID == 5).ConvertAll(s => s.Point), creator.lsPointStar);
	}

	[Theory]
	[InlineData(6, 10)]
	[InlineData(38, 110)]
	public void LockAndIceKeepThePermutedColourOfTheirInnerBlock(int level, int offset)
	{
		Board(level);
		MapCreator creator = Object.FindObjectOfType<MapCreator>();
		string[] codes = DBManager.shareManager.lsLevel[level - 1].Material.Split(',');
		int found = 0;
		foreach (BlockController b in Gm.lsBlock)
		{
			int code = int.Parse(codes[80 - (b.row * 9 + b.column)]);
			// Codes from offset + 1 to offset + 7 are locked or iced colours, and subtracting the
			// offset gives the inner colour code, which is permuted like a plain one. For example,
			// with offset 10, code 13 gives type rdMap[3] + 10 and a hidden inner block of type
			// rdMap[3].
			if (code <= offset || code > offset + 7) continue;
			found++;
			Assert.Equal(creator.rdMap[code - offset] + offset, (int)b.type);
			Assert.Equal((int)b.type - offset, (int)b.tempBlock.type);
			Assert.False(b.tempBlock.gameObject.activeSelf);
			// The inner block stays out of the board list until it is released.
			Assert.DoesNotContain(b.tempBlock, Gm.lsBlock);
		}
		// Makes sure the level really has such blocks, so the loop cannot pass without checking
		// anything.
		Assert.True(found > 0);
	}

	// GameManager

	[Fact]
	public void ALoneBlockStays()
	{
		GameManager gm = Board(1);
		Tap(At(0, 255));
		Run("frames 2");
		// A tap on a lone block removes nothing, scores nothing and spends no move.
		Assert.Equal(new[] { 27, 0, 20 }, new[] { gm.lsBlock.Count, gm.winScore, gm.movePerLevel });
	}

	[Theory]
	[InlineData(6, 10)]
	[InlineData(38, 110)]
	public void ALockOrIceBesideAClearedGroupBecomesItsColourBlock(int level, int offset)
	{
		GameManager gm = Board(level);
		BlockController held = gm.lsBlock.Find(b => (int)b.type > offset && (int)b.type <= offset + 7 && GroupBeside(b) != null);
		BlockController inner = held.tempBlock;
		// Clearing a neighbouring group destroys the wrapper and puts its inner block in the list
		// at the same row and column, in the normal state.
		Tap(GroupBeside(held));
		Run("frames 3");
		Assert.True(held == null);
		Assert.Contains(inner, gm.lsBlock);
		Assert.Equal((int)inner.type, (int)held.type - offset);
		Assert.Equal(new[] { held.row, held.column }, new[] { inner.row, inner.column });
		Assert.Equal(BlockState.kStateNormal, inner.state);
	}

	[Fact]
	public void AWormBesideAClearedGroupIsRescued()
	{
		GameManager gm = Board(7);
		BlockController worm = gm.lsBlock.Find(b => b.type == BlockTypes.kBlockTypeWorm && GroupBeside(b) != null);
		int gifts = gm.numGift;
		Tap(GroupBeside(worm));
		Run("frames 2");
		Assert.True(worm == null);
		// The worm is destroyed and counted off the gifts.
		Assert.True(gm.numGift < gifts);
	}

	[Fact]
	public void OutOfMovesOpensTheMovesDialogOnceTheBoardSettlesAndDecliningLoses()
	{
		GameManager gm = Board(1);
		gm.movePerLevel = 1;
		Tap(At(85, 170));
		// The moves dialog waits for the board to settle: it is absent right after the last move
		// and present two frames later. Declining then loses the level, playing the lose sound and
		// showing no win popup.
		Assert.Null(Find("panelShop"));
		Run("frames 2");
		Assert.NotNull(Find("panelShop"));
		Assert.Equal(1000, PlayerPrefs.GetInt("SHOPBUY"));
		Run("press Buttons PressedExitInDiagMove");
		Assert.Equal(GameState.kStateLosing, gm.gameState);
		Assert.NotNull(Find("losePopup"));
		Assert.Null(Find("winPopup"));
		Assert.True(gm.audioLose.isPlaying);
	}

	[Fact]
	public void NoMovesBoughtInTheShopBringsTheDialogBack()
	{
		GameManager gm = Board(1);
		gm.movePerLevel = 0;
		Run("frames 1", "press Buttons PressedPlayOn", "frames 2");
		// With no moves left, the shop opens on the moves tab. Closing it without buying brings
		// the dialog back, since moves are still 0.
		Assert.Equal("more3", Object.FindObjectOfType<ShopController>().imgPack1.spriteName);
		Run("press ShopController PressedX", "frames 2");
		Assert.NotNull(Find("panelShop"));
	}

	// ButtonController

	[Fact]
	public void AnItemIsCancelledByItsButtonAndSwitchedByAnother()
	{
		GameManager gm = Board(1, "NUMITEM1=1 NUMITEM2=1");
		// Pressing the selected item again cancels it, and pressing another item moves both the
		// selection and its highlight.
		Run("press Buttons PressedItem1", "press Buttons PressedItem1");
		Assert.Equal(TouchState.kStateTouchNormal, gm.touchState);
		Assert.Equal(0, gm.imgItem1.transform.localScale.x);
		Run("press Buttons PressedItem1", "press Buttons PressedItem2");
		Assert.Equal(TouchState.kStateTouchUseItem2, gm.touchState);
		Assert.Equal(new[] { 0f, 1f }, new[] { gm.imgItem1.transform.localScale.x, gm.imgItem2.transform.localScale.x });
	}

	[Fact]
	public void AnItemWithNoneLeftOpensTheShopDialogForIt()
	{
		GameManager gm = Board(1);
		Run("press Buttons PressedItem3");
		// An item with none left saves its number as SHOPBUY for the shop tab. PressedExit here
		// must leave time running.
		Assert.Equal(3, PlayerPrefs.GetInt("SHOPBUY"));
		Assert.NotNull(Find("panelShop"));
		Assert.Equal(TouchState.kStateTouchNormal, gm.touchState);
		Run("press Buttons PressedExit");
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(1, TutItemType.kTutTypeBua)]
	[InlineData(2, TutItemType.kTutTypeXeng)]
	[InlineData(3, TutItemType.kTutTypeDoiMau)]
	[InlineData(4, TutItemType.kTutTypeBom)]
	[InlineData(5, TutItemType.kTutTypeDuc)]
	public void AnItemsTutorialStepSelectsItAndKeepsItSelected(int item, TutItemType tutType)
	{
		GameManager gm = Board(1);
		gm.isSetting = true;
		gm.tutState = 1;
		gm.tutType = tutType;
		Run("press Buttons PressedItem" + item);
		// This relies on the five item touch states being consecutive in the enum, so item 3 maps
		// to kStateTouchUseItem1 + 2.
		Assert.Equal(TouchState.kStateTouchUseItem1 + item - 1, gm.touchState);
		Assert.Equal(1, gm.imgItem.transform.localScale.x);
		Assert.Equal(2, gm.tutState);
	}

	[Theory]
	[InlineData(9, BlockTypes.kBlockTypeGrayStone, 1, true)]
	[InlineData(40, BlockTypes.kBlockTypeFrozen, 3, false)]
	public void AnItemOnAStoneOrIceFinishesAndTheLevelCanStillRunOutOfMoves(int level, BlockTypes type, int item, bool removed)
	{
		GameManager gm = Board(level, "NUMITEM" + item + "=1");
		BlockController block = gm.lsBlock.Find(b => b.type == type);
		Run("press Buttons PressedItem" + item);
		Tap(block);
		Run("frames 2");
		// On level 9, item 1 on a gray stone removes it; on level 40, item 3 on ice leaves it and
		// returns it to normal. In both cases the item's action must finish, so running out of
		// moves still opens the dialog.
		Assert.Equal(removed, block == null);
		if (!removed) Assert.Equal(BlockState.kStateNormal, block.state);
		gm.movePerLevel = 0;
		Run("frames 2");
		Assert.NotNull(Find("panelShop"));
	}

	[Fact]
	public void TheOtherGameDialogs()
	{
		GameManager gm = Board(1);
		Get<ButtonController>("Buttons").pTUT.SetActive(true);
		gm.isSetting = true;
		Run("press Buttons PressedExitInTUT");
		// Closing the tutorial clears isSetting, and the lighting dialog's exit starts the
		// lighting skill state.
		Assert.True(Find("pTUT") == null && !gm.isSetting);
		Run("press Buttons PressedExitInDiagLighting");
		Assert.Equal(GameState.kStateSkillLighting, gm.gameState);
		Run("press Buttons PressedReplay", "frames 1");
		Assert.True(gm == null);
		Assert.Equal("GameScene", Scene);
	}

	// EndgameController

	[Theory]
	[InlineData(19, 0)]
	[InlineData(40, 2)]
	[InlineData(60, 3)]
	public void StarsComeFromTheThresholds(int score, int stars)
	{
		// The star count is how many of level 1's thresholds (20, 40, 60) are reached. 19 earns
		// none, 40 reaches exactly two and 60 reaches all three.
		GameManager gm = Board(1);
		gm.winScore = score;
		gm.numGift = 0;
		Run("frames 1");
		Assert.Equal(stars, PlayerPrefs.GetInt("LEVEL1_STAR"));
	}

	[Fact]
	public void AReplayKeepsTheBestStarsAndHighScore()
	{
		GameManager gm = Board(1, "LEVEL1_STAR=3 STARPURCHASE=3 HIGHSCORELEVEL_1=100 LEVELCOMPLETED=1 NEWLEVEL=2");
		gm.winScore = 20;
		gm.numGift = 0;
		Run("frames 1");
		// A replay scoring 20 earns one star, but the saved three stars, the high score of 100 and
		// NEWLEVEL 2 all stay.
		Assert.Equal(new[] { 3, 3, 3, 2 }, new[] { PlayerPrefs.GetInt("LEVEL1_STAR"), PlayerPrefs.GetInt("STARPURCHASE"), PlayerPrefs.GetInt("TOTALSTAR"), PlayerPrefs.GetInt("NEWLEVEL") });
		Assert.Equal(new[] { "20", "100" }, new[] { Get<UILabel>("gScore").text, Get<UILabel>("lblHighScore").text });
	}

	[Theory]
	[InlineData("LEVELCOMPLETED=4", 1, 5, 0)]
	[InlineData("LEVELCOMPLETED=4", 3, 6, 1)]
	[InlineData("LEVELCOMPLETED=5 LEVEL5_STAR=3", 3, 6, 1)]
	public void BeforeAGateTheNextLevelOpensOnlyWithEnoughStars(string prefs, int starsOfEachEarlierLevel, int newLevel, int unlock)
	{
		string earlier = "";
		// Builds " LEVEL1_STAR=n" through " LEVEL4_STAR=n" for the earlier levels.
		for (int i = 1; i <= 4; i++) earlier += " LEVEL" + i + "_STAR=" + starsOfEachEarlierLevel;
		GameManager gm = Board(5, prefs + earlier);
		gm.winScore = 10000;
		gm.numGift = 0;
		Run("frames 1");
		// Level 6 needs 8 stars. With one star on each of levels 1 to 4, even a 10000-point win
		// leaves NEWLEVEL at 5. Three stars each opens the gate and sets unlock, and this also
		// holds when level 5 was already completed with three stars.
		Assert.Equal(new[] { newLevel, unlock }, new[] { PlayerPrefs.GetInt("NEWLEVEL"), PlayerPrefs.GetInt("unlock") });
	}

	[Fact]
	public void NextOnALockedGateShowsTheMessageHidesTheWaterSceneAndReturnPutsItBack()
	{
		GameManager gm = Board(35);
		gm.numGift = 0;
		// Next from level 35 meets the star gate, so the scene stays and the water camera and item
		// panel are hidden behind the message.
		Run("frames 1", "press pEndgame PressedNext", "frames 1");
		Assert.Equal("GameScene_TimeWater", Scene);
		Assert.Equal("Not enough Stars to unlock this level", Get<UILabel>("lblMsg").text);
		Assert.False(Get<Camera>("CameraWater").enabled);
		Assert.Equal(0, Find("pItems").transform.localScale.x);
		// With the message up, Home does not leave the scene either. Return restores the camera,
		// the item label and the end panel.
		Run("press pEndgame PressedHome", "frames 1");
		Assert.Equal("GameScene_TimeWater", Scene);
		Run("press pEndgame PressedReturn");
		Assert.True(Get<Camera>("CameraWater").enabled && Get<UILabel>("lblItem3").enabled);
		Assert.Equal(1, Find("pEndgame").transform.localScale.x);
	}

	// ShopController

	[Theory]
	[InlineData(1, "hammer3")]
	[InlineData(2, "shovel3")]
	[InlineData(3, "brush3")]
	[InlineData(4, "bomb3")]
	[InlineData(5, "chisel3")]
	public void TheShopOverTheGameOpensTheTabOfSHOPBUY(int item, string sprite)
	{
		Board(1, "SHOPBUY=" + item);
		Run("press Buttons PressedPlayOn", "frames 2");
		// SHOPBUY picks the tab: values 1 to 5 map to the five item packs in order.
		Assert.Equal(sprite, Object.FindObjectOfType<ShopController>().imgPack1.spriteName);
	}

	[Fact]
	public void TheScrollArrowsFollowTheScrollBar()
	{
		Map();
		Run("press MapController PressedShop", "frames 2");
		UIScrollBar bar = Get<UIScrollBar>("scrBar");
		Run("frames 1");
		// At the start of the scroll only the next arrow shows, and at value 1 only the back
		// arrow.
		Assert.True(Find("imgBack") == null && Find("imgNext") != null);
		bar.value = 1;
		Run("frames 1");
		Assert.True(Find("imgBack") != null && Find("imgNext") == null);
	}

	[Fact]
	public void XClosesTheDialogBeforeLeavingTheShop()
	{
		Map();
		// The first X closes the buy dialog and keeps the shop, and the second X leaves for the
		// map.
		Run("press MapController PressedShop", "frames 2", "press ShopController PressedBuy", "press ShopController PressedX", "frames 1");
		Assert.Equal("ShopScene", Scene);
		Assert.Null(Find("panelDialog"));
		Run("press ShopController PressedX", "frames 1");
		Assert.Equal("MapScene", Scene);
	}

	// AndroidIAPManager and IOSIAPManager

	[Theory]
	[InlineData("PressedItemHammer", 3, 1, 15)]
	[InlineData("PressedItemShovel", 1, 2, 5)]
	[InlineData("PressedItemBrush", 2, 3, 10)]
	[InlineData("PressedItemBomb", 1, 4, 5)]
	[InlineData("PressedItemChisel", 3, 5, 15)]
	public void APaidPackFromTheMapIsGrantedOnEitherPhone(string tab, int pack, int item, int size)
	{
		foreach (RuntimePlatform platform in new[] { RuntimePlatform.Android, RuntimePlatform.IPhonePlayer })
		{
			ShopFromTheMap(platform);
			AndroidInAppPurchaseManager.instance.AnswerPaidInTest(true);
			// Both managers are told to answer paid because the same loop body runs for each
			// platform. Packs 1, 2 and 3 grant 5, 10 and 15 items.
			IOSInAppPurchaseManager.instance.AnswerPaidInTest(true);
			Buy(tab, pack);
			Assert.Equal(size, PlayerPrefs.GetInt("NUMITEM" + item));
		}
	}

	[Theory]
	[InlineData(RuntimePlatform.Android)]
	[InlineData(RuntimePlatform.IPhonePlayer)]
	public void APaidPackInTheGameGrantsMovesAndItemsToThePlayer(RuntimePlatform platform)
	{
		Restart(platform);
		GameManager gm = Board(1);
		int moves = gm.movePerLevel;
		Run("press Buttons PressedItem1", "press Buttons PressedPlayOn", "frames 2");
		AndroidInAppPurchaseManager.instance.AnswerPaidInTest(true);
		IOSInAppPurchaseManager.instance.AnswerPaidInTest(true);
		Buy("PressedItemHammer", 2);
		Buy("PressedItemMove", 3);
		// Hammer pack 2 adds 10 items to both the running game and the saved key, and move pack 3
		// adds 15 moves.
		Assert.Equal(new[] { 10, 10, moves + 15 }, new[] { gm.numItem1, PlayerPrefs.GetInt("NUMITEM1"), gm.movePerLevel });
	}

	[Fact]
	public void AFailedConsumeShowsItsMessage()
	{
		ShopFromTheMap(RuntimePlatform.Android);
		// Consuming a product the player does not own should show the store's failure as a dialog
		// message.
		AndroidIAPManager.instance.Consume(AndroidIAPManager.HAMMER_PACK_1);
		Run("frames 1");
		Assert.True(Logged("[dialog] Product Consume Failed: 8 Item not owned"));
	}

	// CameraWater

	[Theory]
	[InlineData(768, 1024, 0.12f)]
	[InlineData(640, 960, 0.07f)]
	[InlineData(600, 1000, 0.02f)]
	[InlineData(640, 1024, 0.04f)]
	public void TheWaterCameraViewportFollowsTheAspectRatio(int width, int height, float x)
	{
		Screen.width = width;
		Screen.height = height;
		Board(30);
		// Viewport x grows with width over height: 0.6 gives 0.02, 0.625 gives 0.04, about 0.667
		// gives 0.07 and 0.75 gives 0.12. The comparison is exact, with no tolerance.
		Assert.Equal(x, Get<Camera>("CameraWater").rect.x);
	}
}
