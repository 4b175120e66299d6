using UnityEngine;
using UnityEngine.UI;

/// <summary>Swaps its Image's sprite by name, loaded from Resources.</summary>
public class GUIChangeSpriteImage : MonoBehaviour
{
    public void SetSprite(string spriteName)
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>(spriteName);
    }
}
