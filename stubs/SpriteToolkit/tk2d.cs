// Stand-in for the sprite toolkit (tk2d), not a rebuild: only the members that the game's scripts call.
// Nothing is drawn; a sprite keeps its texture, its scale and the name of the sprite it shows.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public Texture2D texture;
    public string spriteName;

    public void SetSprite(string name) { spriteName = name; }

    /// <summary>Makes a GameObject holding a sprite of that texture, and leaves a root object named
    /// "SpriteCollection" in the scene for the sprite's definition.</summary>
    public static GameObject CreateFromTexture(Texture2D texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
    {
        new GameObject("SpriteCollection");
        var sprite = new GameObject("Sprite").AddComponent<tk2dSprite>();
        sprite.texture = texture;
        return sprite.gameObject;
    }
}

public class tk2dSpriteCollectionSize
{
    public float width, height, pixelsPerMeter = 100f, orthoSize = 1f;

    public static tk2dSpriteCollectionSize Explicit(float width, float height) =>
        new tk2dSpriteCollectionSize { width = width, height = height };
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public bool allowSwipeScrolling = true;
    public float ContentLength;
}

public class tk2dUIItem : MonoBehaviour { }

public class tk2dUILayout : MonoBehaviour { }

public static class tk2dUITime
{
    /// <summary>The frame's time.</summary>
    public static float deltaTime => Host.DeltaTime;
}
