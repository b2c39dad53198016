/*
 * Virtual joystick that reads a drag over a background image as a direction vector of length at
 * most one and moves the knob image to match. Release zeroes both the vector and the knob, and
 * other code polls the axes, the angle and the drag state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyStick : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler {

    public Image bgImg;
    public Image JoyStickImg;

    Vector3    inputVecter;
    bool       bDrag = false;

    void Awake()
    {
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        if (bDrag == false)
        {
            bDrag = true;
        }

        Vector2 pos = Vector2.zero;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Dividing by the size and then doubling maps half the background's size to 1; on a
            // 200-wide background, a pointer 50 right of the pivot gives x = 0.5.
            pos.x /= bgImg.rectTransform.sizeDelta.x;
            pos.y /= bgImg.rectTransform.sizeDelta.y;

            inputVecter = new Vector3(pos.x * 2.0f, pos.y * 2.0f, 0.0f);

            inputVecter = (inputVecter.magnitude > 1.0f) ? inputVecter.normalized : inputVecter;

            // The knob moves at most a third of the background size from centre, about 66.7 on a
            // 200-wide background.
            JoyStickImg.rectTransform.anchoredPosition = new Vector3(
                inputVecter.x * (bgImg.rectTransform.sizeDelta.x / 3.0f),
                inputVecter.y * (bgImg.rectTransform.sizeDelta.y / 3.0f));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVecter = Vector3.zero;
        JoyStickImg.rectTransform.anchoredPosition = Vector3.zero;

        bDrag = false;
    }

    public float GetHorizontalValue()
    {
        return inputVecter.x;
    }

    public float GetVerticalValue()
    {
        return inputVecter.y;
    }

    public bool GetAngle(ref float Angle)
    {
        // Below half deflection no angle is given and Angle keeps its previous value.
        if (inputVecter.magnitude < 0.5f)
            return false;

        Angle = Processing.GetAngle(inputVecter.x, inputVecter.y);

        return true;
    }

    public bool IsDrag()
    {
        return bDrag;
    }
}
