// Stand-in for the DynamicBone plug-in component (only enabled/lookup are used by the game).
using UnityEngine;

public class DynamicBone : MonoBehaviour
{
}
