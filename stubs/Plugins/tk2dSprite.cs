// Stand-in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dClippedSprite)
// and sprite collections (tk2dSpriteCollectionData). Nothing is drawn: a sprite keeps the name
// of the sprite it shows, which the text screen prints as `sprite:NAME`.
using UnityEngine;

// An atlas. Only its name is known here; every sprite name is taken as present.
public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public abstract class tk2dBaseSprite : MonoBehaviour, IScreenItem
{
    [SerializeField]
    private string spriteName = "";

    [SerializeField]
    private Color _color = Color.white;

    [SerializeField]
    private Vector3 _scale = Vector3.one;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public string ScreenText
    {
        get { return spriteName.Length > 0 ? "sprite:" + spriteName : ""; }
    }

    public bool SetSprite(string name)
    {
        spriteName = name ?? "";
        return true;
    }

    // The collection is not kept: sprites are known by name only.
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string name)
    {
        return SetSprite(name);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    [SerializeField]
    private Vector2 _dimensions = new Vector2(50, 50);

    public Vector2 dimensions
    {
        get { return _dimensions; }
        set { _dimensions = value; }
    }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}
