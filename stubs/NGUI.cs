// Stand-in for NGUI's widgets: only the members the game's scripts use. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = new Color(1, 1, 1, 1);
	public void MakePixelPerfect() { }
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UITable : MonoBehaviour
{
}
