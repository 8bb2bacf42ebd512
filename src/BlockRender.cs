/*
 * Bridges a block's rendered child object to the BlockController on its parent transform. Its
 * methods set that controller's state, destroy the block, or drive this object's Animator through
 * its "State" integer. Two methods swap a locked or frozen block for the controller's prepared
 * tempBlock: grid and movement fields are copied over, the original is destroyed, and the
 * replacement is activated and added to the manager's block list. The SetBlock* methods only
 * record a plain colour in the type field.
 */
using UnityEngine;

public class BlockRender : MonoBehaviour {
	/// <summary>
	/// Written only by the SetBlock* methods below, each storing one plain colour.
	/// </summary>
	public BlockTypes type;

	public BlockRender(){

	}

	public void SetBlockStateNormal(){
		// If the parent carries no BlockController, b is null and the next line throws.
		BlockController b = (BlockController)transform.parent.GetComponent (typeof(BlockController));
		b.state = BlockState.kStateNormal;
	}

	public void SetupZOrder(){
		// A fixed sorting order of 4 draws this renderer above renderers with a lower order in the
		// same sorting layer.
		transform.renderer.sortingOrder = 4;
	}

	public void Destroy(){
		BlockController b = (BlockController)transform.parent.GetComponent (typeof(BlockController));
		b.DestroyBlock();
	}

	/// <summary>
	/// Replaces a colour-locked block with b.tempBlock, which must already be assigned on the
	/// controller.
	/// </summary>
	public void DestroyBlockKhoa(){
		BlockController b = (BlockController)transform.parent.GetComponent (typeof(BlockController));
		BlockTypes bType = b.type;
		string animationName = null;
		if (bType == BlockTypes.kBlockTypeOrangeLock) {
			animationName = "BlockCam";
			bType = BlockTypes.kBlockTypeColorOrange;
		} else if(bType == BlockTypes.kBlockTypeGreenLock){
			animationName = "BlockXanhLa";
			bType = BlockTypes.kBlockTypeColorGreen;
		} else if(bType == BlockTypes.kBlockTypePinkLock){
			animationName = "BlockHong";
			bType = BlockTypes.kBlockTypeColorPink;
		} else if(bType == BlockTypes.kBlockTypeRedLock){
			animationName = "BlockDo";
			bType = BlockTypes.kBlockTypeColorRed;
		} else if(bType == BlockTypes.kBlockTypeYellowLock){
			animationName = "BlockVang";
			bType = BlockTypes.kBlockTypeColorYellow;
		} else if(bType == BlockTypes.kBlockTypePurpleLock){
			animationName = "BlockTim";
			bType = BlockTypes.kBlockTypeColorPurple;
		} else if(bType == BlockTypes.kBlockTypeBlueLock){
			animationName = "BlockXDuong";
			bType = BlockTypes.kBlockTypeColorBlue;
		} else {
			// Any other type only logs here, and the swap below still runs.
			Debug.Log("Failed load temp type of block renderer");
		}

		// Position, grid cell and movement flags are copied before the original is destroyed, so
		// the replacement takes over the same cell and motion.
		b.tempBlock.transform.localPosition = b.transform.localPosition;
		b.tempBlock.row = b.row;
		b.tempBlock.nextRow = b.nextRow;
		b.tempBlock.column = b.column;
		b.tempBlock.isUpdate = b.isUpdate;
		b.tempBlock.isGround = b.isGround;
		b.tempBlock.isMoving = b.isMoving;

		// GameObject.Destroy takes effect at the end of the frame, so b can still be read on the
		// next line to reach tempBlock.
		GameObject.Destroy (b.gameObject);
		
		b = b.tempBlock;
		b.gameObject.SetActive (true);
		GameManager.shareManager.lsBlock.Add (b);
		// Setting loading first means ChangeState is always called from the same starting state,
		// whatever tempBlock held before.
		b.state = BlockState.kStateLoading;
		b.ChangeState (BlockState.kStateNormal);
	}

	public void SwitchStateBang(){
		Animator animator = GetComponent<Animator> ();
		animator.SetInteger ("State", 2);
	}

	/// <summary>
	/// A plain frozen block is simply destroyed; the coloured frozen types are swapped for
	/// tempBlock in the same steps as DestroyBlockKhoa.
	/// </summary>
	public void DestroyBlockBang(){
		BlockController b = (BlockController)transform.parent.GetComponent (typeof(BlockController));
		BlockTypes bType = b.type;
		if (bType == BlockTypes.kBlockTypeFrozen) {
			b.DestroyBlock ();
			return;
		}
		string animationName = null;
		if (bType == BlockTypes.kBlockTypeOrangeFrozen) {
			animationName = "BlockCam";
			bType = BlockTypes.kBlockTypeColorOrange;
		} else if(bType == BlockTypes.kBlockTypeGreenFrozen){
			animationName = "BlockXanhLa";
			bType = BlockTypes.kBlockTypeColorGreen;
		} else if(bType == BlockTypes.kBlockTypePinkFrozen){
			animationName = "BlockHong";
			bType = BlockTypes.kBlockTypeColorPink;
		} else if(bType == BlockTypes.kBlockTypeRedFrozen){
			animationName = "BlockDo";
			bType = BlockTypes.kBlockTypeColorRed;
		} else if(bType == BlockTypes.kBlockTypeYellowFrozen){
			animationName = "BlockVang";
			bType = BlockTypes.kBlockTypeColorYellow;
		} else if(bType == BlockTypes.kBlockTypePurpleFrozen){
			animationName = "BlockTim";
			bType = BlockTypes.kBlockTypeColorPurple;
		} else if(bType == BlockTypes.kBlockTypeBlueFrozen){
			animationName = "BlockXDuong";
			bType = BlockTypes.kBlockTypeColorBlue;
		} else {
			Debug.Log("Failed load temp type of block renderer");
		}

		b.tempBlock.transform.localPosition = b.transform.localPosition;
		b.tempBlock.row = b.row;
		b.tempBlock.nextRow = b.nextRow;
		b.tempBlock.column = b.column;
		b.tempBlock.isUpdate = b.isUpdate;
		b.tempBlock.isGround = b.isGround;
		b.tempBlock.isMoving = b.isMoving;

		GameObject.Destroy (b.gameObject);

		b = b.tempBlock;
		b.gameObject.SetActive (true);
		GameManager.shareManager.lsBlock.Add (b);
		b.state = BlockState.kStateLoading;
		b.ChangeState (BlockState.kStateNormal);
	}

	/// <summary>
	/// Each of these setters maps one name to one colour value in type.
	/// </summary>
	public void SetBlockCam(){
		type = BlockTypes.kBlockTypeColorOrange;
	}

	public void SetBlockDo(){
		type = BlockTypes.kBlockTypeColorRed;
	}

	public void SetBlockHong(){
		type = BlockTypes.kBlockTypeColorPink;
	}

	public void SetBlockTim(){
		type = BlockTypes.kBlockTypeColorPurple;
	}

	public void SetBlockVang(){
		type = BlockTypes.kBlockTypeColorYellow;
	}

	public void SetBlockXDuong(){
		type = BlockTypes.kBlockTypeColorBlue;
	}

	public void SetBlockXanhLa(){
		type = BlockTypes.kBlockTypeColorGreen;
	}

	public void ChangeToStatePhatSang2(){
		Animator animator = (Animator)GetComponent (typeof(Animator));
		// Uses the same "State" Animator integer as SwitchStateBang, here with the value 22.
		animator.SetInteger ("State", 22);
	}
}
