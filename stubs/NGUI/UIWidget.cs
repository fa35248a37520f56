// Stand-ins for NGUI's UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas and NGUIText: they hold their state.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public float relative, absolute;
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public enum Pivot { Left, Center, Right }

	public Color color = Color.white;
	public int width = 100, height = 100, depth;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public void SetDimensions(int w, int h) { width = w; height = h; }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public enum Effect { None }

	public string text = "";
	public int fontSize = 16, spacingY;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public NGUIText.Alignment alignment;

	/// <summary>
	/// Gives the widget's set size; NGUI measures the printed text, which can be smaller.
	/// </summary>
	public Vector2 printedSize { get { return new Vector2(width, height); } }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour { }

public static class NGUIText
{
	public enum Alignment { Automatic, Right }
}
