/*
 * Holds one list entry's state: its data index, its top-left position in the view, its title and
 * expanded flags, and the ListViewCell bound to it.
 */
using UnityEngine;
//每一个格子
public class CellInfo
{
    //这条数据对应的是主线关卡的第几关
    public int index;
    //Item在当前Viewd的左上角点的位置
    public Vector3 localPos;

    // 标题这条Item
    private bool isTitle;
    // 这个标题Item是否是展开的
    private bool isExpand;

    // 关联的Cell
    public ListViewCell linkedListviewCell;

    public bool IsTitle
    {
        get { return isTitle; }
        set { this.isTitle = value; }
    }

    public bool IsExpand
    {
        get { return isExpand; }
        set { this.isExpand = value; }
    }


    public CellInfo(int index, Vector3 localPos)
    {
        this.index = index;
        this.localPos = localPos;
    }

    public CellInfo(bool isTitle,bool isExpand)
    {
        this.isTitle = isTitle;
        this.isExpand = isExpand;
    }
     
    public void SetLocalPos(Vector3 localPos)
    {
        this.localPos = localPos;
    }

    public bool IsShowing() {
        // An entry is showing only while it has a bound cell and that cell reports IsUsing.
        return this.linkedListviewCell!=null&&this.linkedListviewCell.IsUsing ;
    }

    public bool CanShow()
    {
         // Reduces to IsTitle or IsExpand: titles always show, and other entries show only when
         // expanded.
         return IsTitle ||(!IsTitle && IsExpand);
    }
}
