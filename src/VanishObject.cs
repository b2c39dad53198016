/*
 * Fades a SpriteRenderer from full alpha toward zero over Runtime seconds once Run is called, in
 * 0.02 s steps. OnEnable restores the color captured in Awake, so a reused object starts visible.
 * Alpha starts at 1 whatever the original alpha was.
 */
using UnityEngine;
using System.Collections;

public class VanishObject : MonoBehaviour {

    public SpriteRenderer SR;
    public float Runtime;
    Color OriginC;
    Color FadeC;
    WaitForSeconds ProcessTime = new WaitForSeconds(0.02f);

    void Awake()
    {
        OriginC = SR.color;
    }

    void OnEnable()
    {
        SR.color = OriginC;
        FadeC = OriginC;
    }

    public void Run()
    {
        StartCoroutine(VanishProcess());
    }

    IEnumerator VanishProcess()
    {
        float time = 0.0f;

        while (time < Runtime)
        {
            FadeC.a = 1 - (1 * (time / Runtime));
            SR.color = FadeC;

            yield return ProcessTime;
            // Time advances by a fixed 0.02 rather than measured time, and the last alpha set
            // stays above zero: with Runtime 0.1 the alphas are 1, 0.8, 0.6, 0.4 and 0.2.
            time += 0.02f;
        }
    }
}
