/*
 * Each time the object is enabled, pulses its scale: a coroutine steps from ScaleSize times the
 * original scale down toward the original in Count steps 0.01 s apart. In infinite mode it then
 * grows back and repeats forever; otherwise it restores the original scale and stops.
 */
using UnityEngine;
using System.Collections;

public class UIScaleEffect : MonoBehaviour {

    public bool bInfinity;
    public float ScaleSize;
    public int Count;
    Vector3 OriginScale;
    WaitForSeconds TransSec = new WaitForSeconds(0.01f);


    void Awake()
    {
        // Captured once, so a later enable pulses around the same base even if an infinite pulse
        // was cut off mid-way.
        OriginScale = this.gameObject.transform.localScale;

        // Zero inspector values fall back to 1.1 and 10 steps.
        if (ScaleSize == 0) ScaleSize = 1.1f;
        if (Count == 0) Count = 10;
    }

    void OnEnable()
    {
        StartCoroutine(TransProcess());
    }

    IEnumerator TransProcess()
    {
        float StartScale = ScaleSize;
        float DiffSize = ScaleSize - 1.0f;
        
        if (bInfinity)
        {
            while (true)
            {
                for (int i = 0; i < Count; i++)
                {
                    // With ScaleSize 1.1 and Count 10 the factors are 1.10, 1.09, ... 1.01; the
                    // exact original is reached only by the final assignment.
                    this.gameObject.transform.localScale = OriginScale * (StartScale - (DiffSize / Count) * i);
                    yield return TransSec;
                }

                // Runs i from Count down to 1, giving factors 1.00 up to 1.01, before the shrink
                // restarts at 1.10.
                for (int i = Count; i > 0; i--)
                {
                    this.gameObject.transform.localScale = OriginScale * (StartScale - (DiffSize / Count) * i);
                    yield return TransSec;
                }
            }
        }
        else
        {
            for (int i = 0; i < Count; i++)
            {
                this.gameObject.transform.localScale = OriginScale * (StartScale - (DiffSize / Count) * i);
                yield return TransSec;
            }
        }

        this.gameObject.transform.localScale = OriginScale;
    }
}
