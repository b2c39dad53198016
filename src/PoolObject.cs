/*
 * Deactivates its GameObject AliveTime seconds after Run is called, first passing the object to an
 * optional callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class PoolObject : MonoBehaviour {

    public float AliveTime;
    public delegate void PopFunc(GameObject obj);



    void OnEnable()
    {
    }



    void OnDisable()
    {
    }

    public void Run(PopFunc pf = null)
    {
        StartCoroutine(AliveProcess(pf));
    }

    /// <summary>
    /// The callback runs while the object is still active, just before it is deactivated.
    /// </summary>
    IEnumerator AliveProcess(PopFunc pf)
    {
        yield return new WaitForSeconds(AliveTime);
        if (pf != null)
        {
            pf(gameObject);
        }
        gameObject.SetActive(false);
    }
}
