/// <summary>Carries the tab bar's selection callback type.</summary>
public class GUITabBar
{
    public delegate void ButtonSelectedChange();
}
