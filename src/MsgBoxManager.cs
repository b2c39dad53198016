/*
 * Queues message boxes and shows them one at a time in a shared dialog, recycling message objects
 * through a pool, plus a separate pop-up label placed at a given position. The Insert methods fill
 * pooled MsgValue objects and append them to the queue. A coroutine started in Start wakes every
 * 0.1 seconds and, while the dialog is hidden, shows the oldest queued message. The dialog's
 * buttons call CloseMsgBox, which hides the dialog, runs the matching callback, clears the object
 * and returns it to the pool, so the next message appears on a later tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Carries one message's text, tint, button layout and callbacks; the constructors set only the
/// text and the Yes/No callbacks, while the manager fills pooled instances field by field.
/// </summary>
public class MsgValue
{
    public class ItemInfo
    {
        public int type;
        public int value;

        public ItemInfo(int t, int v)
        {
            type = t;
            value = v;
        }
    }
    public string strmsg;
    public RunFunc YesFunc;
    public RunFunc NoFunc;
    public RunFunc OKFunc;

    public Color color;
    public OBJ.MSGBOX_TYPE msg_type;
    public delegate void RunFunc();

    public MsgValue(string msg, RunFunc F = null)
    {
        strmsg = msg;
        YesFunc = F;
        NoFunc = null;
    }
    public MsgValue(string msg, RunFunc YesF, RunFunc NoF)
    {
        strmsg = msg;
        YesFunc = YesF;
        NoFunc = NoF;
    }
}

public class MsgBoxManager : MonoBehaviour
{
    public GameObject MsgBox;
    public UnityEngine.UI.Image MsgImg;
    public UnityEngine.UI.Text MsgBoxText;
    public UnityEngine.UI.Button OkButton;
    public UnityEngine.UI.Button YesButton;
    public UnityEngine.UI.Button NoButton;
    /// <summary>
    /// The message currently on screen; it is null when nothing is shown and after the object has
    /// gone back to the pool.
    /// </summary>
    private MsgValue CurrentMsgValue;

    WaitForSeconds MsgTime = new WaitForSeconds(0.1f);
    public GameObject PopUp;
    public UnityEngine.UI.Text PopUpText;

    List<MsgValue> MsgValueList = new List<MsgValue>();

    void Start()
    {
        MsgBox.SetActive(false);
        PopUp.SetActive(false);

        OkButton.onClick.AddListener(() =>
        {
            CloseMsgBox(true);
        });

        YesButton.onClick.AddListener(() =>
        {
            CloseMsgBox(true);
        });

        NoButton.onClick.AddListener(() =>
        {
            CloseMsgBox(false);
        });
        StartCoroutine(MsgBoxProcess());
    }
    IEnumerator MsgBoxProcess()
    {
        while (true)
        {
            yield return MsgTime;

            // 메시지 출력창이 비활성되어있고, 메시지 리스트에 메시지가 존재할때
            if (!MsgBox.activeSelf && MsgValueList.Count > 0)
            {
                // The message is removed only after it is shown, which keeps first-in, first-out
                // order.
                RunMsgBox(MsgValueList[0]);
                MsgValueList.RemoveAt(0);
            }
        }
    }

    public void InsertMsgBox(string msg, Color c)
    {
        MsgValue msg_value = Static.GetInstance.GetPoolManager().MsgValuePool.pop();
        msg_value.strmsg = msg;
        msg_value.YesFunc = null;
        msg_value.msg_type = OBJ.MSGBOX_TYPE.OK;
        msg_value.color = c;
        MsgValueList.Add(msg_value);
    }
    /// <summary>
    /// Color is not set here, so a recycled object shows the white that CloseMsgBox left on it.
    /// </summary>
    public void InsertMsgBox(string msg)
    {
        MsgValue msg_value = Static.GetInstance.GetPoolManager().MsgValuePool.pop();
        msg_value.strmsg = msg;
        msg_value.YesFunc = null;
        msg_value.msg_type = OBJ.MSGBOX_TYPE.OK;
        MsgValueList.Add(msg_value);
    }
    public void InsertMsgBox(string msg, OBJ.MSGBOX_TYPE MsgType, MsgValue.RunFunc YesF, MsgValue.RunFunc NoF = null)
    {
        MsgValue msg_value = Static.GetInstance.GetPoolManager().MsgValuePool.pop();
        msg_value.strmsg = msg;
        msg_value.YesFunc = YesF;
        msg_value.NoFunc = NoF;
        msg_value.msg_type = MsgType;
        MsgValueList.Add(msg_value);
    }
    /// <summary>
    /// Only OKFunc is set; YesFunc and NoFunc keep whatever CloseMsgBox cleared them to when the
    /// object was last pooled.
    /// </summary>
    public void InsertOkFunMsgBox(string msg, Color c, MsgValue.RunFunc OkF)
    {
        MsgValue msg_value = Static.GetInstance.GetPoolManager().MsgValuePool.pop();
        msg_value.strmsg = msg;
        msg_value.OKFunc = OkF;
        msg_value.msg_type = OBJ.MSGBOX_TYPE.OK;
        msg_value.color = c;
        MsgValueList.Add(msg_value);
    }

    void RunMsgBox(MsgValue msg_value)
    {

        if (MsgBoxText != null)
        {
            MsgBoxText.text = msg_value.strmsg;
        }

        CurrentMsgValue = msg_value;
        MsgImg.color = msg_value.color;

        if (MsgBox != null)
        {
            MsgBox.SetActive(true);
        }

        // A type other than OK and YES_NO leaves the buttons as the previous message set them.
        if (msg_value.msg_type == OBJ.MSGBOX_TYPE.OK)
        {
            OkButton.gameObject.SetActive(true);
            YesButton.gameObject.SetActive(false);
            NoButton.gameObject.SetActive(false);
        }
        else if (msg_value.msg_type == OBJ.MSGBOX_TYPE.YES_NO)
        {
            OkButton.gameObject.SetActive(false);
            YesButton.gameObject.SetActive(true);
            NoButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Both the OK and Yes buttons pass true, which runs OKFunc and then YesFunc; No passes false
    /// and runs only NoFunc. Example: a YES_NO box answered with No calls NoFunc and skips YesFunc.
    /// </summary>
    public void CloseMsgBox(bool bRun)
    {
        if (MsgBox != null)
        {
            MsgBox.SetActive(false);
        }

        // A second close while nothing is shown only hides the dialog, because CurrentMsgValue is
        // already null.
        if (CurrentMsgValue != null)
        {
            // 메시지 박스 실행
            if (bRun)
            {
                if (CurrentMsgValue.OKFunc != null)
                {
                    CurrentMsgValue.OKFunc();
                }
                if (CurrentMsgValue.YesFunc != null)
                {
                    CurrentMsgValue.YesFunc();
                }
            }
            else
            {
                // 취소함수
                if (CurrentMsgValue.NoFunc != null)
                {
                    CurrentMsgValue.NoFunc();
                }
            }

            // 초기화

            CurrentMsgValue.OKFunc = null;
            // Callbacks and color are cleared before the push, so the next pop of this object
            // starts without old handlers.
            CurrentMsgValue.YesFunc = null;
            CurrentMsgValue.NoFunc = null;
            CurrentMsgValue.color = Color.white;

            Static.GetInstance.GetPoolManager().MsgValuePool.push(CurrentMsgValue);

            CurrentMsgValue = null;
        }

    }
    /// <summary>
    /// Copies the given anchoredPosition onto the pop-up and replaces its text; a call while it is
    /// already open just moves it and changes the text.
    /// </summary>
    public void ShowPopUp(string msg, RectTransform rect_t)
    {
        if (!PopUp.activeSelf)
        {
            PopUp.SetActive(true);
        }
        PopUpText.text = msg;
        PopUp.GetComponent<RectTransform>().anchoredPosition = rect_t.anchoredPosition;
    }
    public void ClosePopUp()
    {
        if (PopUp.activeSelf)
        {
            PopUp.SetActive(false);
        }
    }
}
