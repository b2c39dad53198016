/*
 * Turns a UI area into a drag handle: while it is dragged, the first child Image follows the
 * pointer inside this object's rectangle, and on release the image snaps back to zero offset.
 * Release calls PointUpFun if any drag event came after the press, and ClickFun otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragUI : MonoBehaviour, IDragHandler , IPointerUpHandler , IPointerDownHandler {

    /// <summary>
    /// Shared callback shape for the press, release and click hooks; each hook is optional and is
    /// skipped when null.
    /// </summary>
    public delegate void RunFun(PointerEventData pos);
    public RunFun PointDownFun;
    public RunFun PointUpFun;
    public RunFun ClickFun;

    RectTransform BaseRect;
    Image           UIImg;
    bool             bDrag;

    void Awake()
    {
        BaseRect = transform.GetComponent<RectTransform>();
        // The first Image below this object; an Image on the drag area itself is its background.
        foreach (Image img in GetComponentsInChildren<Image>())
        {
            if (img.gameObject != gameObject)
            {
                UIImg = img;
                break;
            }
        }
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 localPos;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(BaseRect, ped.position, ped.pressEventCamera, out localPos);

        UIImg.rectTransform.anchoredPosition = new Vector3(localPos.x, localPos.y);
        // Setting this flag is what makes the next release count as a drag rather than a click.
        bDrag = true;
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        if (PointDownFun != null)
        {
            PointDownFun(ped);
        }
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {

        if (bDrag == true)
        {
            if (PointUpFun != null)
            {
                PointUpFun(ped);
            }
        }
        else
        {
            if (ClickFun != null)
            {
                ClickFun(ped);
            }
        }

        // The image is reset only after the callbacks have run, so they still see its dragged
        // position.
        UIImg.rectTransform.anchoredPosition = Vector3.zero;
        bDrag = false;
    }
}
