// Stand-in for Unity's UIBehaviour: the base of UI components, with overridable messages.
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; the engine calls these messages by reflection.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>True when enabled on an active object.</summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
