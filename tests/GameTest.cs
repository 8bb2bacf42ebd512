using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time, each from a fresh start in HomeScene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest() { Commands.Start(RuntimePlatform.LinuxPlayer); }

	protected static void Restart(RuntimePlatform platform) { Commands.Start(platform); }

	protected static string Run(params string[] lines)
	{
		string answer = "";
		foreach (string line in lines) answer = Commands.Run(line);
		return answer;
	}

	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static bool Logged(string text) { return Engine.Log.Exists(l => l.Contains(text)); }
	protected static GameManager Gm { get { return GameManager.shareManager; } }

	// The map, after the home screen's Start button.
	protected static void Map(string prefs = "")
	{
		Run("prefs " + prefs, "press Buttons PressedStart", "frames 2");
	}

	// A level's board, chosen on the map and loaded through the loading scene.
	protected static GameManager Board(int level, string prefs = "")
	{
		Map("LEVELPLAY=" + level + " NEWLEVEL=" + level + " " + prefs);
		Run("press Level" + level + " PressedLevel", "frames 40");
		return Gm;
	}

	protected static void ShopFromTheMap(RuntimePlatform platform)
	{
		Restart(platform);
		Map();
		Run("press MapController PressedShop", "frames 2");
	}

	// A pack bought through the shop's buttons, with the frames its answers take.
	protected static void Buy(string tab, int pack)
	{
		Run("press ShopController " + tab, "press ShopController PressedPack" + pack, "press ShopController PressedBuy", "press ShopController PressedYESInConfirm", "frames 3");
	}

	protected static BlockController At(float x, float y)
	{
		return Gm.lsBlock.Find(b => b.transform.localPosition.x == x && b.transform.localPosition.y == y);
	}

	protected static void Tap(BlockController b)
	{
		Run("click " + b.transform.localPosition.x + " " + b.transform.localPosition.y);
	}

	protected static List<BlockController> Beside(BlockController b)
	{
		return Gm.lsBlock.FindAll(n => n.row == b.row && System.Math.Abs(n.column - b.column) == 1 || n.column == b.column && System.Math.Abs(n.row - b.row) == 1);
	}

	// A colour block beside `target` that has a block of its own colour beside it: tapping it clears a group
	// next to the target.
	protected static BlockController GroupBeside(BlockController target)
	{
		return Beside(target).Find(n => n.type >= BlockTypes.kBlockTypeColorOrange && n.type <= BlockTypes.kBlockTypeColorBlue
			&& Beside(n).Exists(m => m.type == n.type));
	}
}
