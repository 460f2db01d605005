/*
 * Data for the skin-offer popup, shaped like DialogInfo, with its own layout enum and the shared
 * OnCancel and OnSure callback types.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public enum OpenMessageTypeSkin
{
    Exit,
    SureandCancle
}
public class DialogPifuPop
{
    public string warnInfo;
    public string sureBtnInfo = "";
    public string cancleBtnInfo = "";
    public OnCancel onCancel;
    public OnSure onSure;
    public OpenMessageTypeSkin openType;
}
