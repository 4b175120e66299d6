/*
 * Hides ShowDemo when play starts, then shows it again after delayTime seconds (1.5 by default)
 * through a coroutine; ShowDemo must be assigned.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIAnimationEvent : MonoBehaviour
{

    public GameObject ShowDemo;

    public float delayTime = 1.5f;

    void Start()
    {

        ShowDemo.active = false;

        StartCoroutine(PlayAnim(delayTime));

        


    }


    private IEnumerator PlayAnim(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        ShowDemo.active = true;
        yield return 0;
    }
}
