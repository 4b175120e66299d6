/// <summary>Runs coroutines for objects that are not MonoBehaviours.</summary>
public class CoroutineManager : SingletonMonoBehaviour<CoroutineManager>
{
}
