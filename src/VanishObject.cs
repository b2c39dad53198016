using UnityEngine;
using System.Collections;

public class VanishObject : MonoBehaviour {

    public SpriteRenderer SR;
    public float Runtime;
    Color OriginC;
    Color TempC;
    WaitForSeconds ProcessTime = new WaitForSeconds(0.02f);

    void Awake()
    {
        OriginC = SR.color;
    }

    void OnEnable()
    {
        SR.color = OriginC;
        TempC = OriginC;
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
            TempC.a = 1 - (1 * (time / Runtime));
            SR.color = TempC;

            yield return ProcessTime;
            time += 0.02f;
        }
    }
}
