// Stand-in for the 2D Toolkit plug-in: sprites keep the colour set; nothing is drawn.
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	Color _color = Color.white;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTiledSprite : tk2dBaseSprite
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
