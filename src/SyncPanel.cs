using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using TMPro;

public class SyncPanel : MonoBehaviour
{
    [SerializeField] List<TextMeshProUGUI> dots;
    readonly WaitForSeconds wait = new WaitForSeconds(0.5f);
    
    public void StartAnimation()
    {
        Reset();
        StartCoroutine(DoAnimation());
    }

    public void StopAnimation()
    {
        StopAllCoroutines();
        Reset();
    }

    IEnumerator DoAnimation()
    {
        var i = 0;
        while (true)
        {
            yield return wait;
            
            if (i == dots.Count)
            {
                i = 0;
                Reset();
            }
            else
            {
                dots[i].enabled = true;
                i++;
            }
        }
    }

    void Reset()
    {
        foreach (var dot in dots)
        {
            dot.enabled = false;
        }
    }
}
