/*
 * Forwards pointer events on a UI element to callbacks set from outside. Enter passes this
 * element's index along. Both exit and pointer-up call the same exit callback, so releasing the
 * pointer acts like leaving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PopUpUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    public delegate void RunFun(PointerEventData pos, int index);
    public delegate void RunExitFun(PointerEventData pos);

    public int index;
    public RunFun PointEnterFun;
    public RunExitFun PointExitFun;

    public virtual void OnPointerEnter(PointerEventData ped)
    {
        if (PointEnterFun != null)
        {
            PointEnterFun(ped, index);
        }
    }
    public virtual void OnPointerExit(PointerEventData ped)
    {
        if (PointExitFun != null)
        {
            PointExitFun(ped);
        }

    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        if (PointExitFun != null)
        {
            PointExitFun(ped);
        }
    }


}
