using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game scene's own logic: taps on the board, items, the win and out-of-moves checks, the popups and the
/// shop over the game. Each game scene has its own instance; MapCreator builds the board into lsBlock.
/// </summary>
public class GameManager : MonoBehaviour {
	public GameState gameState;
	public TouchState touchState;
	public bool isSetting;
	public float timeIdle;
	public int tutState;
	public TutItemType tutType;
	public GameObject tutItem;
	public GameObject imgItem;
	public GameObject imgItem1;
	public GameObject imgItem2;
	public GameObject imgItem3;
	public GameObject imgItem4;
	public GameObject imgItem5;
	public Vector3 orginPos;
	public GameObject itmLighting;
	public GameObject panelShop;
	public GameObject pEndgame;
	public AudioSource audioLose;
	public int numItem1;
	public int numItem2;
	public int numItem3;
	public int numItem4;
	public int numItem5;
	public int movePerLevel;
	public List<BlockController> lsBlock;
	public int numGift;
	public int levelPlay;
	public int winScore;
	private static GameManager _instance;

	/// <summary>
	/// MapCreator.Start counts numGift and sets movePerLevel later, so neither is reset here.
	/// </summary>
	void Awake(){
		_instance = this;
		levelPlay = PlayerPrefs.GetInt("LEVELPLAY");
		numItem1 = PlayerPrefs.GetInt("NUMITEM1");
		numItem2 = PlayerPrefs.GetInt("NUMITEM2");
		numItem3 = PlayerPrefs.GetInt("NUMITEM3");
		numItem4 = PlayerPrefs.GetInt("NUMITEM4");
		numItem5 = PlayerPrefs.GetInt("NUMITEM5");
		touchState = TouchState.kStateTouchNormal;
		// The very list MapCreator fills, so the blocks BlockRender adds and BlockController removes are the board.
		lsBlock = FindObjectOfType<MapCreator>().lsBlock;
	}

	public static GameManager shareManager{
		get{
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}

	void Update () {
		if (gameState != GameState.kStatePlaying || isSetting) {
			return;
		}
		// Lock and frozen blocks are destroyed by BlockRender but left in the list.
		lsBlock.RemoveAll (b => b == null);
		if (numGift <= 0) {
			gameState = GameState.kStateWinning;
			isSetting = true;
			ShowPopUp ();
			return;
		}
		if (movePerLevel <= 0) {
			// The last move's rescues count first.
			if (lsBlock.TrueForAll (b => b.state == BlockState.kStateNormal || b.state == BlockState.kStateLoading)) {
				ShowDiagShop (true);
			}
			return;
		}
		if (!Input.GetMouseButtonDown (0)) {
			return;
		}
		Vector3 p = GameObject.Find ("pBlock").transform.InverseTransformPoint (Camera.main.ScreenToWorldPoint (Input.mousePosition));
		BlockController block = lsBlock.Find (b => b.state == BlockState.kStateNormal && p.x >= b.left && p.x <= b.right && p.y >= b.bot && p.y <= b.top);
		if (block == null) {
			return;
		}
		timeIdle = 0.0f;
		if (touchState == TouchState.kStateTouchNormal) {
			DestroyGroup (block);
		} else {
			UseItem (block);
		}
	}

	List<BlockController> Neighbours(BlockController b){
		return lsBlock.FindAll (n => n.state == BlockState.kStateNormal
		                        && ((n.row == b.row && System.Math.Abs (n.column - b.column) == 1) || (n.column == b.column && System.Math.Abs (n.row - b.row) == 1)));
	}

	/// <summary>
	/// Clears the tapped colour block with every same-coloured block joined to it, for one move and 10 points a
	/// block; gifts and worms beside the group are rescued, locks opened and ice broken by their animations.
	/// </summary>
	void DestroyGroup(BlockController block){
		if (block.type < BlockTypes.kBlockTypeColorOrange || block.type > BlockTypes.kBlockTypeColorBlue) {
			return;
		}
		List<BlockController> group = new List<BlockController> { block };
		for (int i = 0; i < group.Count; i++) {
			foreach (BlockController n in Neighbours (group[i])) {
				if (n.type == block.type && !group.Contains (n)) {
					group.Add (n);
				}
			}
		}
		if (group.Count < 2) {
			return;
		}
		movePerLevel--;
		foreach (BlockController b in group) {
			winScore += 10;
			b.ChangeState (BlockState.kStateDestroyNormal);
		}
		foreach (BlockController b in group) {
			foreach (BlockController n in Neighbours (b)) {
				if (n.type == BlockTypes.kBlockTypeGift) {
					n.ChangeState (BlockState.kStateGiftDestroy);
				} else if (n.type == BlockTypes.kBlockTypeWorm || n.type == BlockTypes.kBlockTypeFrozen
				           || (n.type >= BlockTypes.kBlockTypeOrangeLock && n.type <= BlockTypes.kBlockTypeBlueLock)
				           || (n.type >= BlockTypes.kBlockTypeOrangeFrozen && n.type <= BlockTypes.kBlockTypeBlueFrozen)) {
					n.ChangeState (BlockState.kStateDestroyNormal);
				}
			}
		}
	}

	/// <summary>
	/// The chosen item acts on the tapped block (item n puts it in block state n), one is spent, and the item is
	/// put down as ButtonController cancels it.
	/// </summary>
	void UseItem(BlockController block){
		int item = touchState - TouchState.kStateTouchUseItem1 + 1;
		block.ChangeState ((BlockState)item);
		if (item == 1) {
			numItem1--;
		} else if (item == 2) {
			numItem2--;
		} else if (item == 3) {
			numItem3--;
		} else if (item == 4) {
			numItem4--;
		} else {
			numItem5--;
		}
		PlayerPrefs.SetInt ("NUMITEM" + item, PlayerPrefs.GetInt ("NUMITEM" + item) - 1);
		imgItem.transform.localScale = new Vector3 (0.0f, 1.0f, 0.0f);
		imgItem.transform.position = orginPos;
		touchState = TouchState.kStateTouchNormal;
	}

	/// <summary>
	/// Out of moves, the dialog offers moves (SHOPBUY 1000); ButtonController sets SHOPBUY itself for an item.
	/// </summary>
	public void ShowDiagShop(bool outOfMoves){
		isSetting = true;
		if (outOfMoves) {
			PlayerPrefs.SetInt ("SHOPBUY", 1000);
		}
		panelShop.SetActive (true);
	}

	public void ShowShop(){
		PlayerPrefs.SetInt ("isPlaying", 1);
		panelShop.SetActive (false);
		Application.LoadLevelAdditive ("ShopScene");
		StartCoroutine (RefreshShopWhenLoaded ());
	}

	IEnumerator RefreshShopWhenLoaded(){
		ShopController shop = null;
		while (shop == null) {
			yield return null;
			shop = FindObjectOfType<ShopController> ();
		}
		shop.RefreshShop ();
	}

	/// <summary>
	/// Takes the shop over the game away; play goes on, or the moves dialog comes back if none were bought.
	/// </summary>
	public void HideShop(){
		Destroy (FindObjectOfType<ShopController> ().transform.root.gameObject);
		PlayerPrefs.SetInt ("isPlaying", 0);
		isSetting = false;
	}

	public void ShowPopUp(){
		pEndgame.SetActive (true);
		pEndgame.GetComponent<EndgameController> ().SetupPopup (gameState);
	}

	public void PlayLoseMusic(){
		audioLose.Play ();
	}

	public void SetupTutType(TutItemType type){
		tutType = type;
	}
}
