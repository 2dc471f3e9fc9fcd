// Stand-in for the NGUI plug-in: UIWidget, UILabel and UISprite keep the colour, size and text set; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	Color _color = Color.white;
	int _width = 100;
	int _height = 100;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public virtual float alpha
	{
		get { return _color.a; }
		set { _color.a = value; }
	}

	public int width
	{
		get { return _width; }
		set { _width = value; }
	}

	public int height
	{
		get { return _height; }
		set { _height = value; }
	}

	public virtual void SetDimensions(int w, int h)
	{
		_width = w;
		_height = h;
	}
}

public class UILabel : UIWidget
{
	string _text = "";
	Color _effectColor = Color.black;

	public string text
	{
		get { return _text; }
		set { _text = value ?? ""; }
	}

	public Color effectColor
	{
		get { return _effectColor; }
		set { _effectColor = value; }
	}
}

public class UISprite : UIWidget
{
}
