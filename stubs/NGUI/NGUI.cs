// Small replacement for the NGUI widgets the game's scripts use: only the members they call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;

	public Vector2 localSize { get { return new Vector2(width, height); } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UI2DSprite : UIWidget { }

public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
	// Moves the scroll view by the offset it is given.
	public void MoveAbsolute(Vector3 absolute)
	{
		transform.localPosition = transform.localPosition + absolute;
	}
}
