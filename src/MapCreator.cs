/*
 * Builds the block grid for the level being played. Awake derives scale factors from khungChoi's
 * widget size and shuffles the seven colors. Start reads LEVELPLAY, picks a play mode from the
 * level range, and calls CreateLevel or, for time-water levels, CreateLevelTimeWater. Both methods
 * read the level's comma-separated codes from DBManager, pad them to 81 cells, remap color codes
 * through the shuffle, and turn each code into a BlockTypes value. They then lay out the cells one
 * by one through CreateBlock, which instantiates prefabs, records row and column, and appends each
 * block to lsBlock. Start finally drops the empty placeholder cells from lsBlock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapCreator : MonoBehaviour
{
    #region MAP CREATOR - resource load/ set size block
    /// <summary>
    /// Parent of every created block; found by name in Start before any block is made.
    /// </summary>
    private GameObject pBlock;

    /// <summary>
    /// Comma-separated block codes of the current level, set by LoadDatabaseLevel.
    /// </summary>
    private string lvlMaterial;

    public List<BlockController> lsBlock = new List<BlockController>();

    /// <summary>
    /// Color shuffle: rdMap[0] is 0 and rdMap[1] to rdMap[7] hold a random order of 1 to 7, so
    /// color code c in the level data becomes rdMap[c].
    /// </summary>
    public List<int> rdMap;

    /// <summary>
    /// Pool drawn from during the shuffle; empty once RandomArray finishes.
    /// </summary>
    public List<int> rdIndex;

    public int levelTest = 1;

    private float minRange = 3;

    /// <summary>
    /// Star thresholds of the level, in the order DBManager lists them.
    /// </summary>
    public List<int> lsPointStar;

    public int starRequire;

    public int timeWater;
	
	
	public DBManager dbManager;

    /// <summary>
    /// Collects every worm block as it is created.
    /// </summary>
    public List<BlockController> lsSauHai;

    /// <summary>
    /// Anchor cell: the first block created takes this local position, and every other block is
    /// placed from it.
    /// </summary>
    public GameObject firstBlock;

    public GameObject lastBlock;

    public List<string> lsBlockType;

    public GameObject khungChoi;

    public float scaleX;

    public float scaleY;

    public PlayMode playMode;

    private GameManager gm;

    void Awake()
    {
        // Scale is relative to a 768 by 1054 layout, so a widget 384 wide gives scaleX 0.5. Every
        // non-empty block uses these factors.
        this.scaleX = khungChoi.GetComponent<UIWidget>().localSize.x / 768;

        this.scaleY = khungChoi.GetComponent<UIWidget>().localSize.y / 1054;

        SetupRandomMapArray();
    }

    private void SetupRandomMapArray()
    {

        // Index 0 is held at 0 so that rdMap can be indexed directly by code. This assumes both
        // lists start empty; otherwise every index would shift.
        this.rdMap.Add(0);

        for (int i = 1; i <= 7; i++)
        {
            this.rdIndex.Add(i);
        }

        this.RandomArray();
    }

    /// <summary>
    /// Draws without replacement. The int overload of Random.Range excludes its upper bound, so
    /// each draw is a valid index, and removing the drawn color keeps the seven picks distinct.
    /// Example: if the first draw gives 5, rdMap becomes [0, 5] and 5 leaves the pool.
    /// </summary>
    private void RandomArray()
    {

        for (int i = 1; i <= 7; i++)
        {

            int color = rdIndex[UnityEngine.Random.Range(0, rdIndex.Count)];

            rdMap.Add(color);

            rdIndex.Remove(color);

        }

    }
    #endregion


    // Use this for initialization
    void Start()
    {

        pBlock = GameObject.Find("pBlock");

        dbManager = DBManager.shareManager;
		

        // Ranges mirror the map's button sprites and the loading scene: level 7 and levels 20 to
        // 25 play worm mode, 26 to 36 time-water mode, and all others classic mode.
        int level = PlayerPrefs.GetInt("LEVELPLAY");
        

        if (level <= 11)
        {

            if (level == 7)
            {
                playMode = PlayMode.kPlayWormMode;
            }
            else
            {
                playMode = PlayMode.kPlayClassicMode;
            }
          
            this.CreateLevel(level);

        }

        else if (level <= 19)
        {
            playMode = PlayMode.kPlayClassicMode;
            this.CreateLevel(level);
        }

        else if (level <= 25)
        {
            playMode = PlayMode.kPlayWormMode;
            this.CreateLevel(level);

        }
        else if (level <= 35)
        {
            playMode = PlayMode.kPlayTimeWaterMode;
            this.CreateLevelTimeWater(level,this.playMode);
        }

        else if (level == 36)
        {
            playMode = PlayMode.kPlayTimeWaterMode;
            this.CreateLevelTimeWater(level, this.playMode);
        }

        else if (level <= 45)
        {
            playMode = PlayMode.kPlayClassicMode;
            this.CreateLevel(level);
        }

        else 
        {
            playMode = PlayMode.kPlayClassicMode;
            this.CreateLevel(level);
        }

        // The game state is set to playing only after the grid exists.
        gm = GameManager.shareManager;

        gm.gameState = GameState.kStatePlaying;

        // Placeholder cells stay in lsBlock only while positions are being laid out; here they are
        // removed. The i-- rechecks the element that RemoveAt shifts into slot i. Their
        // zero-scaled objects remain under pBlock.
        for (int i = 0; i < lsBlock.Count; i++)
        {

            if(lsBlock[i].type == BlockTypes.kBlockTypeNone)
            {
                this.lsBlock.RemoveAt(i);

                i--;
            }
            else if (this.playMode != PlayMode.kPlayWaterMode)
            {
                // Outside water mode, the remaining blocks have their 2D colliders switched off.
                lsBlock[i].GetComponent<BoxCollider2D>().enabled = false;
            }
  
       }


    }

    /// <summary>
    /// Blocks created past this count start in the loading state; set together with visibleRow by
    /// both Create methods.
    /// </summary>
    private int totalVisible;

    /// <summary>
    /// Number of full rows in the level data, at least 9 after padding.
    /// </summary>
    public int totalRow;

    public int visibleRow;


    /// <summary>
    /// Instantiates one block of the given type at a local position under pBlock, fills in its
    /// BlockController and appends it to lsBlock. Row and column come from lsBlock.Count before the
    /// append, so callers must create cells in grid order.
    /// </summary>
    private void CreateBlock(BlockTypes type, Vector3 position)
    {

        string resourceName = null;

        string resourceName2 = null;

        int typeToInt = 0;

        if (type == BlockTypes.kBlockTypeColorOrange)
        {
            resourceName = "OrangeBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorGreen)
        {
            resourceName = "GreenBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorPink)
        {
            resourceName = "PinkBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorRed)
        {
            resourceName = "RedBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorYellow)
        {
            resourceName = "YellowBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorPurple)
        {
            resourceName = "PurpleBlock";
        }
        else if (type == BlockTypes.kBlockTypeColorBlue)
        {
            resourceName = "BlueBlock";
        }
        else if (type >= BlockTypes.kBlockTypeOrangeLock && type <= BlockTypes.kBlockTypeBlueLock)
        {
            resourceName = "LockBlock";

            // The code relies on each lock type being 10 above its plain color, so subtracting 10
            // gives the color of the block underneath: code 14 gives 4 and a red block.
            typeToInt = (int)type - 10;

            if (typeToInt == 1)
            {
                resourceName2 = "OrangeBlock";
            }
            else if (typeToInt == 2)
            {
                resourceName2 = "GreenBlock";
            }
            else if (typeToInt == 3)
            {
                resourceName2 = "PinkBlock";
            }
            else if (typeToInt == 4)
            {
                resourceName2 = "RedBlock";
            }
            else if (typeToInt == 5)
            {
                resourceName2 = "YellowBlock";
            }
            else if (typeToInt == 6)
            {
                resourceName2 = "PurpleBlock";
            }
            else if (typeToInt == 7)
            {
                resourceName2 = "BlueBlock";
            }

        }
        else if (type >= BlockTypes.kBlockTypeOrangeFrozen && type <= BlockTypes.kBlockTypeBlueFrozen)
        {

            resourceName = "Frozen";

            // Same scheme with an offset of 110 for frozen colors: code 113 gives 3 and a pink
            // block.
            typeToInt = (int)type - 110;

            if (typeToInt == 1)
            {
                resourceName2 = "OrangeBlock";
            }
            else if (typeToInt == 2)
            {
                resourceName2 = "GreenBlock";
            }
            else if (typeToInt == 3)
            {
                resourceName2 = "PinkBlock";
            }
            else if (typeToInt == 4)
            {
                resourceName2 = "RedBlock";
            }
            else if (typeToInt == 5)
            {
                resourceName2 = "YellowBlock";
            }
            else if (typeToInt == 6)
            {
                resourceName2 = "PurpleBlock";
            }
            else if (typeToInt == 7)
            {
                resourceName2 = "BlueBlock";
            }
        }
        else if (type == BlockTypes.kBlockTypeFrozen)
        {
            resourceName = "HardFrozen";
        }
        else if (type == BlockTypes.kBlockTypeGift)
        {

            // The int Range excludes 5, so one of Gift1 to Gift4 is chosen.
            int giftNum = UnityEngine.Random.Range(1, 5);
            resourceName = "Gift" + giftNum;

            // Gifts and worms both add to GameManager's numGift count.
            GameManager.shareManager.numGift += 1;
        }
        else if (type == BlockTypes.kBlockTypeGrayStone)
        {
            resourceName = "GrayStone";
        }
        else if (type == BlockTypes.kBlockTypeBlackStone)
        {
            resourceName = "BlackStone";
        }
        else if (type == BlockTypes.kBlockTypeWorm)
        {
            resourceName = "Worm";

            GameManager.shareManager.numGift += 1;
        }
        else if(type == BlockTypes.kBlockTypeNone)
        {
            // Empty cells still get an object so that later cells can be positioned from it; it is
            // scaled to zero below.
            resourceName = "BlackStone";
        }
        else
        {
            Debug.Log(type);
        }

        string resourcePathPre = "Prefabs/Block/";

        string resourcePathSource = resourcePathPre + resourceName;


        // Instantiate takes a world position. After reparenting, the local position is assigned
        // again so the block lands on its grid coordinates.
        GameObject block = (GameObject)Instantiate(Resources.Load(resourcePathSource), position, Quaternion.identity);

        block.transform.parent = pBlock.transform;

        block.transform.localPosition = position;


        if (type != BlockTypes.kBlockTypeNone)
        {
            block.transform.localScale = new Vector3(this.scaleX, this.scaleY, 1f);

        }

        else
        {
            block.transform.localScale = new Vector3(0, 0, 1f);
        }


        BlockController script = (BlockController)block.transform.GetComponent(typeof(BlockController));

		script.type = type;

        // With Count blocks already made, this block is cell number Count: for example, Count 11
        // gives row 1, column 2.
        script.row = lsBlock.Count / 9;

        if (this.playMode != PlayMode.kPlayTimeWaterMode)
        {
            script.column = lsBlock.Count % 9;
        }
        else
        {
            // Time-water grids mirror their columns, so the same cell gets column 8 - 2 = 6.
            script.column = 8 - lsBlock.Count % 9;
        }



        script.animator = (Animator)block.transform.FindChild("Renderer").GetComponent(typeof(Animator));

        script.rTransform = block.transform.FindChild("Renderer");

        if (type == BlockTypes.kBlockTypeWorm)
        {
            lsSauHai.Add(script);
        }


        // Frozen colors, and the plain frozen block below, start their animators in State 0.
        if (type >= BlockTypes.kBlockTypeOrangeFrozen && type <= BlockTypes.kBlockTypeBlueFrozen)
        {
            script.animator.SetInteger("State", 0);
        }


        if (type == BlockTypes.kBlockTypeFrozen)
        {
            script.animator.SetInteger("State", 0);
        }

        // Locked and frozen colors get a second, plain color block at the same cell with the same
        // row and column. It is linked as tempBlock and kept inactive. It is not added to lsBlock,
        // so it does not count toward later rows and columns.
        if ((type >= BlockTypes.kBlockTypeOrangeLock && type <= BlockTypes.kBlockTypeBlueLock) || ((type >= BlockTypes.kBlockTypeOrangeFrozen && type <= BlockTypes.kBlockTypeBlueFrozen)))
        {


            string resourcePath = resourcePathPre + resourceName2;


            GameObject block2 = (GameObject)Instantiate(Resources.Load(resourcePath), position, Quaternion.identity);

            block2.transform.parent = pBlock.transform;

            block2.transform.localPosition = position;



            block2.transform.localScale = new Vector3(this.scaleX, this.scaleY, 1f);



            BlockController script2 = (BlockController)block2.transform.GetComponent(typeof(BlockController));

            // The cast relies on the plain colors having BlockTypes values 1 to 7.
            script2.type = (BlockTypes)typeToInt;

            script2.row = lsBlock.Count / 9;

            if (this.playMode != PlayMode.kPlayTimeWaterMode)
            {
                script2.column = lsBlock.Count % 9;
            }
            else
            {
                script2.column = 8 - lsBlock.Count % 9;
            }

            script2.animator = (Animator)block2.transform.FindChild("Renderer").GetComponent(typeof(Animator));

            script2.rTransform = block2.transform.FindChild("Renderer");

            script.tempBlock = script2;

            block2.gameObject.SetActive(false);

        }


        this.lsBlock.Add(script);


        if (type == BlockTypes.kBlockTypeGift)
        {

            Vector3 lScale = script.rTransform.localScale;

            // Gift art is drawn at a fixed local scale of 80 on its Renderer child.
            script.rTransform.localScale = new Vector3(80, 80, lScale.z);

        }

        // Visibility uses the count after the append. In the 90-cell modes with 99 cells, blocks
        // 82 to 90 fall in row 9 and only enter the loading state, while blocks 91 onward also
        // start inactive. In time-water mode, blocks past totalVisible are left unchanged.
        if (lsBlock.Count > this.totalVisible)
        {
            if (this.playMode != PlayMode.kPlayTimeWaterMode)
            {
                script.ChangeState(BlockState.kStateLoading);

                block.SetActive(false);
            }

        }

        else if (script.row >= this.visibleRow)
        {
            script.ChangeState(BlockState.kStateLoading);
        }

    }


    /// <summary>
    /// Builds a time-water level with the same data steps as CreateLevel, but it creates cells in
    /// data order starting from firstBlock. Each row extends to the right, and each new row starts
    /// from the first block of the row before.
    /// </summary>
    private void CreateLevelTimeWater(int level, PlayMode mode)
    {

        // Only totalVisible and visibleRow depend on the mode; time-water mode takes the else
        // branch, giving 45 cells and 5 rows.
        if (this.playMode == PlayMode.kPlayClassicMode || this.playMode == PlayMode.kPlayVegetableMode || this.playMode == PlayMode.kPlayWaterMode || this.playMode == PlayMode.kPlayWormMode)
        {
            this.totalVisible = 90;
            this.visibleRow = 9;
        }
        else
        {
            this.totalVisible = 45;
            this.visibleRow = 5;
        }



        if (mode == PlayMode.kPlayTimeWaterMode)
        {
            this.LoadDatabaseLevel(level);


            // The requirement is looked up for the level after the newest open one.
            int currRow = PlayerPrefs.GetInt("NEWLEVEL") + 1;

            this.LoadStarRequire(currRow);

            this.LoadStarPerLevel(level);


            string[] arrMaterial = lvlMaterial.Split(',');

            foreach (string str in arrMaterial)
            {
                this.lsBlockType.Add(str);

            }


            // Pads short data to 81 cells, a 9 by 9 grid, with code 1000, which becomes an empty
            // placeholder. Longer data keeps all its cells.
            while (this.lsBlockType.Count < 81)
            {
                this.lsBlockType.Add("1000");

                Debug.Log(this.lsBlockType.Count);
            }


            // A partial last row is not counted: 85 entries give totalRow 9.
            this.totalRow = lsBlockType.Count / 9;

            

            for (int i = 0; i < lsBlockType.Count; i ++)
            {
                

                // int.Parse throws on an entry that is not a number, such as the empty string left
                // by a trailing comma.
                int type = int.Parse(lsBlockType[i]);

                // Colors, locks and frozen colors are remapped through the shuffle while keeping
                // their offsets: if rdMap[2] is 6, code 12 becomes 16, a purple lock.
                if (type >= 1 && type <= 7)
                {
                    type = rdMap[type];
                }

                else if (type >= 11 && type <= 17)
                {
                    type = rdMap[type - 10] + 10;
                }

                else if (type >= 111 && type <= 117)
                {
                    type = rdMap[type - 110] + 110;
                }


                BlockTypes real = BlockTypes.kBlockTypeColorOrange;

                // These codes cover worms, stones, gifts, plain colors, locks and 1000. Any other
                // value, frozen codes included, logs an error and keeps the orange default.
                if (type == -3)
                {

                    real = BlockTypes.kBlockTypeWorm;

                }
                else if (type == -2)
                {
                    real = BlockTypes.kBlockTypeBlackStone;
                }
                else if (type == -1)
                {
                    real = BlockTypes.kBlockTypeGrayStone;
                }
                else if (type == 0)
                {
                    real = BlockTypes.kBlockTypeGift;
                }
                else if (type == 1)
                {
                    real = BlockTypes.kBlockTypeColorOrange;
                }
                else if (type == 2)
                {
                    real = BlockTypes.kBlockTypeColorGreen;
                }
                else if (type == 3)
                {
                    real = BlockTypes.kBlockTypeColorPink;
                }
                else if (type == 4)
                {
                    real = BlockTypes.kBlockTypeColorRed;
                }
                else if (type == 5)
                {
                    real = BlockTypes.kBlockTypeColorYellow;
                }
                else if (type == 6)
                {
                    real = BlockTypes.kBlockTypeColorPurple;
                }
                else if (type == 7)
                {
                    real = BlockTypes.kBlockTypeColorBlue;
                }
                else if (type == 11)
                {
                    real = BlockTypes.kBlockTypeOrangeLock;
                }
                else if (type == 12)
                {
                    real = BlockTypes.kBlockTypeGreenLock;
                }
                else if (type == 13)
                {
                    real = BlockTypes.kBlockTypePinkLock;
                }
                else if (type == 14)
                {
                    real = BlockTypes.kBlockTypeRedLock;
                }
                else if (type == 15)
                {
                    real = BlockTypes.kBlockTypeYellowLock;
                }
                else if (type == 16)
                {
                    real = BlockTypes.kBlockTypePurpleLock;
                }
                else if (type == 17)
                {
                    real = BlockTypes.kBlockTypeBlueLock;
                }

                else if (type == 1000)
                {
                    real = BlockTypes.kBlockTypeNone;
                }

                else
                {
                    Debug.Log("Error type create!");
                }



                if (i == 0)
                {

                    this.CreateBlock(real, this.firstBlock.transform.localPosition);


                }

                else
                {

                    // Every ninth block starts a new row, placed from the first block of the
                    // previous row at its top plus half its height. Other blocks go at the last
                    // block's right edge plus half its width.
                    int tempRow = lsBlock.Count / 9;

                    BlockController tempBlock = null;

                    if (lsBlock.Count % 9 == 0)
                    {
                        tempBlock = lsBlock[(tempRow - 1) * 9];

                        this.CreateBlock(real, new Vector3(tempBlock.transform.localPosition.x, tempBlock.top + tempBlock.height * 0.5f, 0));

                    }
                    else
                    {

                        tempBlock = lsBlock[lsBlock.Count - 1];

                        this.CreateBlock(real, new Vector3(tempBlock.right+ tempBlock.width * 0.5f, tempBlock.transform.localPosition.y, 0));
                    }

                }

            }
        }
    }


    /// <summary>
    /// Builds the grid for levels outside time-water mode. The data is walked from its last entry
    /// to its first: the last entry is placed at firstBlock, the following ones go to its left, and
    /// each new row is placed below. As a result, lsBlock holds cells in reverse data order and the
    /// padding cells come first.
    /// </summary>
    private void CreateLevel(int level)
    {

        if (this.playMode == PlayMode.kPlayClassicMode || this.playMode == PlayMode.kPlayVegetableMode || this.playMode == PlayMode.kPlayWaterMode || this.playMode == PlayMode.kPlayWormMode)
        {
            this.totalVisible = 90;
            this.visibleRow = 9;
        }
        else
        {
            this.totalVisible = 45;
            this.visibleRow = 5;
        }



            this.LoadDatabaseLevel(level);

            

            int currRow = PlayerPrefs.GetInt("NEWLEVEL") + 1;

            this.LoadStarRequire(currRow);

            this.LoadStarPerLevel(level);


            string[] arrMaterial = lvlMaterial.Split(',');

            foreach (string str in arrMaterial)
            {
                this.lsBlockType.Add(str);

            }


            // Same padding as the time-water path: at least 81 cells, with code 1000 as empty.
            while (this.lsBlockType.Count < 81)
            {
                this.lsBlockType.Add("1000");
            }


            this.totalRow = lsBlockType.Count / 9;



            // Example with 81 entries: entry 80 becomes lsBlock[0] at firstBlock, entry 79 sits to
            // its left, and entry 71, the tenth block, starts row 1 under lsBlock[0].
            for (int i = lsBlockType.Count - 1; i >= 0; i--)
            {


                int type = int.Parse(lsBlockType[i]);

                if (type >= 1 && type <= 7)
                {
                    type = rdMap[type];
                }

                else if (type >= 11 && type <= 17)
                {
                    type = rdMap[type-10] + 10;
                }

                else if (type >= 111 && type <= 117)
                {
                    type = rdMap[type-110] + 110;
                }


                BlockTypes real = BlockTypes.kBlockTypeColorOrange;

                if (type == -3)
                {

                    real = BlockTypes.kBlockTypeWorm;

                }
                else if (type == -2)
                {
                    real = BlockTypes.kBlockTypeBlackStone;
                }
                else if (type == -1)
                {
                    real = BlockTypes.kBlockTypeGrayStone;
                }
                else if (type == 0)
                {
                    real = BlockTypes.kBlockTypeGift;
                }
                else if (type == 1)
                {
                    real = BlockTypes.kBlockTypeColorOrange;
                }
                else if (type == 2)
                {
                    real = BlockTypes.kBlockTypeColorGreen;
                }
                else if (type == 3)
                {
                    real = BlockTypes.kBlockTypeColorPink;
                }
                else if (type == 4)
                {
                    real = BlockTypes.kBlockTypeColorRed;
                }
                else if (type == 5)
                {
                    real = BlockTypes.kBlockTypeColorYellow;
                }
                else if (type == 6)
                {
                    real = BlockTypes.kBlockTypeColorPurple;
                }
                else if (type == 7)
                {
                    real = BlockTypes.kBlockTypeColorBlue;
                }
                else if (type == 11)
                {
                    real = BlockTypes.kBlockTypeOrangeLock;
                }
                else if (type == 12)
                {
                    real = BlockTypes.kBlockTypeGreenLock;
                }
                else if (type == 13)
                {
                    real = BlockTypes.kBlockTypePinkLock;
                }
                else if (type == 14)
                {
                    real = BlockTypes.kBlockTypeRedLock;
                }
                else if (type == 15)
                {
                    real = BlockTypes.kBlockTypeYellowLock;
                }
                else if (type == 16)
                {
                    real = BlockTypes.kBlockTypePurpleLock;
                }
                else if (type == 17)
                {
                    real = BlockTypes.kBlockTypeBlueLock;
                }

                

                else if (type == 111)
                {
                    // Unlike the time-water path, this mapping also covers the frozen colors 111
                    // to 117 and code -4 for the plain frozen block.
                    real = BlockTypes.kBlockTypeOrangeFrozen;
                }
                else if (type == 112)
                {
                    real = BlockTypes.kBlockTypeGreenFrozen;
                }
                else if (type == 113)
                {
                    real = BlockTypes.kBlockTypePinkFrozen;
                }
                else if (type == 114)
                {
                    real = BlockTypes.kBlockTypeRedFrozen;
                }
                else if (type == 115)
                {
                    real = BlockTypes.kBlockTypeYellowFrozen;
                }
                else if (type == 116)
                {
                    real = BlockTypes.kBlockTypePurpleFrozen;
                }
                else if (type == 117)
                {
                    real = BlockTypes.kBlockTypeBlueFrozen;
                }

                else if(type == -4)
                {
                    real = BlockTypes.kBlockTypeFrozen;
                }

                else if (type == 1000)
                {
                    real = BlockTypes.kBlockTypeNone;
                }
                else
                {
                    Debug.Log("Error type create!: " + type);
                }



                if (i == lsBlockType.Count - 1)
                {

                    this.CreateBlock(real, this.firstBlock.transform.localPosition);


                }

                else
                {

                    // New rows start from the previous row's first block, at its bottom minus half
                    // its height. Other blocks sit at the last block's left edge minus half its
                    // width.
                    int tempRow = lsBlock.Count / 9;

                    BlockController tempBlock = null;

                    if (lsBlock.Count % 9 == 0)
                    {
                        tempBlock = lsBlock[(tempRow - 1) * 9];

                        this.CreateBlock(real, new Vector3(tempBlock.transform.localPosition.x, tempBlock.bot - tempBlock.height * 0.5f, 0));

                    }
                    else
                    {

                        tempBlock = lsBlock[lsBlock.Count - 1];

                        this.CreateBlock(real, new Vector3(tempBlock.left - tempBlock.width * 0.5f, tempBlock.transform.localPosition.y, 0));
                    }

                }

            }
    }



    /// <summary>
    /// Takes the first level row with a matching ID and sets the material, the time and
    /// GameManager's move count. The ID must exist, or lvlMaterial is still null when the caller
    /// splits it.
    /// </summary>
    private void LoadDatabaseLevel(int level)
    {
		List<Level> lsLevel = dbManager.lsLevel;
		
		foreach (Level lvl in lsLevel)
		{
			
			if (lvl.LevelID == level)
			{
				
				lvlMaterial = lvl.Material;

                this.timeWater = lvl.Time;

                GameManager.shareManager.movePerLevel = lvl.MovePerLevel;

                break;
			}
		}
    }

    /// <summary>
    /// Leaves starRequire unchanged when no row matches.
    /// </summary>
    private void LoadStarRequire(int level)
    {
        List<StarRequireUnlock> lsRequire = dbManager.lsRequire;

        foreach (StarRequireUnlock require in lsRequire)
        {

            if (require.LevelID == level)
            {
                this.starRequire = require.Star;
                break;
            }
        }
    }

    /// <summary>
    /// Collects every matching row, not only the first, and appends to whatever lsPointStar already
    /// holds: three rows for the level give three thresholds.
    /// </summary>
    private void LoadStarPerLevel(int level)
    {
        List<StarPerLevel> lsStar = dbManager.lsStarPerLevel;

        foreach (StarPerLevel starPerLevel in lsStar)
        {
            if (starPerLevel.LevelID == level)
            {
                this.lsPointStar.Add(starPerLevel.Point);
            }
        }
    }
}
