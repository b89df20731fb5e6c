// Stand-in for 2D Toolkit: a sprite keeps its colour and the name of its sprite, a text mesh its text.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = new Color(1, 1, 1, 1);
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}
