using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Button helpers.</summary>
public static class ButtonExtension
{
    /// <summary>Adds call to the button's onClick.</summary>
    public static void AddListener(this Button button, UnityAction call)
    {
        button.onClick.AddListener(call);
    }
}
