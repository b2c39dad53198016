/*
 * Pooled visual effect that is shown at a given spot, drawn at double scale for a critical hit,
 * and can drift upward. Run puts it back at the position recorded in Start before the rise begins,
 * and disabling the object sets its scale back to one.
 */
using UnityEngine;
using System.Collections;

public class Effect : PoolObject {

    public bool UpMove;
    Vector3 ori_pos;
    Vector3 upvector = new Vector3(0.0f, 0.1f, 0.0f);

    WaitForSeconds WaitSec = new WaitForSeconds(0.1f);

    void Start()
    {
        gameObject.SetActive(false);

        ori_pos = transform.position;
    }

    void OnEnable()
    {
        
    }

    void OnDisable()
    {
        transform.localScale = Vector3.one;
    }

    public void Run(bool bcri, PopFunc pf = null)
    {
        if (bcri == true)
        {
            transform.localScale = Vector3.one * 2.0f;
        }
          
        if (UpMove == true)
        {
            transform.position = ori_pos;
            StartCoroutine(MoveProcess());
        }    

        Run(pf);
    }

    public void Run(Vector3 pos, bool bcri, PopFunc pf = null)
    {
        Run(bcri ,pf);
        transform.position = pos;
    }

    IEnumerator MoveProcess()
    {
        while (true)
        {
            yield return WaitSec;

            // The effect rises 0.05 units every 0.1 seconds until its object is disabled.
            transform.position += upvector / 2.0f;
        }
    }
}
