// Stand-in for the text-animation asset's EffectManager: no text is drawn. An animation waits
// its delay, writes that it plays, lasts one second, then calls back.
using System;
using System.Collections;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public void PlayAnimation(float delay, Action callback)
    {
        StartCoroutine(Play(delay, callback));
    }

    IEnumerator Play(float delay, Action callback)
    {
        yield return new WaitForSeconds(delay);
        Debug.Log(gameObject.name + " animation plays");
        yield return new WaitForSeconds(1f);
        callback();
    }
}
