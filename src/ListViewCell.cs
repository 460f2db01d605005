/*
 * Cells subclass this, filling themselves from an object array through FillData.
 */
using UnityEngine;

/// <summary>
/// 列表中每一个Cell的基类，每种Cell自己填充数据
/// </summary>
public abstract class ListViewCell : MonoBehaviour
{
    //是否正在被使用
    public bool IsUsing;

    public abstract void FillData(object[] data);
}
