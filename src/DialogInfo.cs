/*
 * Declares the confirm and cancel callback delegates, a dialog layout enum, and a data holder for
 * a dialog's message, button labels, callbacks and layout.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public delegate void OnCancel();
public delegate void OnSure();

public enum OpenMessageType
{
    Exit,
    SureandCancle
}
public class DialogInfo
{
    public string warnInfo;
    public string sureBtnInfo = "";
    public string cancleBtnInfo = "";
    public OnCancel onCancel;
    public OnSure onSure;
    public OpenMessageType openType;
}
