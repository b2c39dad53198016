using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A floating text waiting in CommonLogic's queue; kept in PoolManager.ViewInfoPool.
/// </summary>
public class ViewInfo
{
    public OBJ.VIEW_TYPE type;
    public string str;
    public Vector3 pos;
    public Color color;
}

/// <summary>
/// Floating texts (damage, gold, jewel, point) and hit effects: each is taken from PoolManager's
/// view or effect pool, placed, run, and given back after its PoolObject.AliveTime. A child of
/// Static.
/// </summary>
public class CommonLogic : MonoBehaviour {

    List<ViewInfo> ViewInfoList = new List<ViewInfo>();
    WaitForSeconds ViewTime = new WaitForSeconds(0.1f);

    void Start()
    {
        StartCoroutine(ViewInfoProcess());
    }

    /// <summary>
    /// Queued texts are shown one every 0.1 s, so gains at the same spot do not cover each other.
    /// </summary>
    public void AddViewInfo(OBJ.VIEW_TYPE type, string str, Vector3 pos, Color color)
    {
        ViewInfo info = Static.GetInstance.GetPoolManager().ViewInfoPool.pop();
        info.type = type;
        info.str = str;
        info.pos = pos;
        info.color = color;
        ViewInfoList.Add(info);
    }

    IEnumerator ViewInfoProcess()
    {
        while (true)
        {
            yield return ViewTime;

            if (ViewInfoList.Count > 0)
            {
                ViewInfo info = ViewInfoList[0];
                ViewInfoList.RemoveAt(0);
                ViewPrint(info.type, info.str, info.pos, info.color, 1.0f);
                Static.GetInstance.GetPoolManager().ViewInfoPool.push(info);
            }
        }
    }

    public static void DamageViewPrint(string str, Vector3 pos, Color color, float scale)
    {
        ViewPrint(OBJ.VIEW_TYPE.DAMAGE, str, pos, color, scale);
    }

    public static void GoldViewPrint(string str, Vector3 pos, Color color)
    {
        ViewPrint(OBJ.VIEW_TYPE.GOLD, str, pos, color, 1.0f);
    }

    public static void JewelViewPrint(string str, Vector3 pos, Color color)
    {
        ViewPrint(OBJ.VIEW_TYPE.JEWEL, str, pos, color, 1.0f);
    }

    /// <summary>
    /// The view object's Text (itself or a child) gets the text and color.
    /// </summary>
    static void ViewPrint(OBJ.VIEW_TYPE type, string str, Vector3 pos, Color color, float scale)
    {
        GameObjectPool<GameObject> pool = Static.GetInstance.GetPoolManager().GetViewObjPool(type);
        GameObject obj = pool.pop();
        Text text = obj.GetComponentInChildren<Text>(true);
        text.text = str;
        text.color = color;
        Run(pool, obj, pos, scale, true);
    }

    /// <summary>
    /// scale is the effect's size (localScale); with bPush the effect goes back to its pool when
    /// it ends, otherwise it is only hidden (by its own Run).
    /// </summary>
    public static void EffectPrint(OBJ.EFFECT_TYPE type, Vector3 pos, float scale, bool bPush)
    {
        GameObjectPool<GameObject> pool = Static.GetInstance.GetPoolManager().GetEffectPool(type);
        Run(pool, pool.pop(), pos, scale, bPush);
    }

    static void Run(GameObjectPool<GameObject> pool, GameObject obj, Vector3 pos, float scale, bool bPush)
    {
        obj.transform.position = pos;
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one * scale;

        PoolObject pool_obj = obj.GetComponent<PoolObject>();
        pool_obj.Run();
        // CommonLogic gives the object back itself rather than through Run's callback: an Effect's
        // Start hides a fresh copy on its first run, which would stop that callback.
        if (bPush)
            Static.GetInstance.GetCommonLogic().StartCoroutine(PushProcess(pool, obj, pool_obj.AliveTime));
    }

    static IEnumerator PushProcess(GameObjectPool<GameObject> pool, GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        pool.push(obj);
    }
}
