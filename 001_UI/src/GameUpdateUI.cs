using UnityEngine;

/// <summary>The update screen shown before the root UI exists; its view is the Resources prefab GameUpdateUI.</summary>
public class GameUpdateUI : Singleton<GameUpdateUI>
{
    BaseLoading m_Loading;

    /// <summary>The view's loading display, made from the prefab when missing.</summary>
    public BaseLoading loading
    {
        get
        {
            if (!m_Loading)
            {
                m_Loading = Object.Instantiate(Resources.Load<GameObject>("GameUpdateUI")).GetComponent<BaseLoading>();
            }
            return m_Loading;
        }
    }
}
