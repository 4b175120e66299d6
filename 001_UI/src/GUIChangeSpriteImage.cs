using UnityEngine;

/// <summary>Image whose sprite is swapped by name.</summary>
public class GUIChangeSpriteImage : MonoBehaviour
{
    public void SetSprite(string spriteName)
    {
    }
}
