using UnityEngine;

/// <summary>
/// One cell of the board. Its child "Renderer" holds the Animator and the BlockRender whose animation events
/// call back here. Bounds are in the parent's ("pBlock") space.
/// </summary>
public class BlockController : MonoBehaviour {
	public BlockTypes type;
	public BlockState state;
	public int row;
	public int nextRow;
	public int column;
	public bool isUpdate;
	public bool isGround;
	public bool isMoving;
	/// <summary>
	/// The colour block a lock or frozen block turns into.
	/// </summary>
	public BlockController tempBlock;
	public Animator animator;
	public Transform rTransform;

	public float width{
		get{ return GetComponent<BoxCollider2D>().size.x * transform.localScale.x; }
	}

	public float height{
		get{ return GetComponent<BoxCollider2D>().size.y * transform.localScale.y; }
	}

	public float left{
		get{ return transform.localPosition.x - width * 0.5f; }
	}

	public float right{
		get{ return transform.localPosition.x + width * 0.5f; }
	}

	public float bot{
		get{ return transform.localPosition.y - height * 0.5f; }
	}

	public float top{
		get{ return transform.localPosition.y + height * 0.5f; }
	}

	/// <summary>
	/// The animator's "State" follows the block's state; a state the block is already in changes nothing.
	/// </summary>
	public void ChangeState(BlockState s){
		if (state == s) {
			return;
		}
		state = s;
		animator.SetInteger ("State", (int)s);
	}

	/// <summary>
	/// Called by BlockRender at the end of a destroy animation. A gift or a worm counts as rescued.
	/// </summary>
	public void DestroyBlock(){
		GameManager gm = GameManager.shareManager;
		gm.lsBlock.Remove (this);
		if (type == BlockTypes.kBlockTypeGift || type == BlockTypes.kBlockTypeWorm) {
			gm.numGift--;
		}
		Destroy (gameObject);
	}
}
