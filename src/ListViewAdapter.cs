/*
 * Base for the list data sources a ListView queries. Subclasses supply the item count and can
 * override how each cell is filled, which prefab it uses, and which entries are expandable titles.
 */
using UnityEngine;


public abstract class ListViewAdapter : MonoBehaviour
{

    [HideInInspector]
    public ListView listview;

    /// <summary>
    /// 获取一共有多少条数据
    /// </summary>
    /// <returns></returns>
    public abstract int GetCount();
    /// <summary>
    /// 初始化
    /// </summary>

    public virtual void Initialize(){

    }
    /// <summary>
    /// 填充Item的数据
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cellindex"></param>
    public virtual void FillItemData(ListViewCell item,int cellindex)
    {
        // By default, only the cell index is passed, wrapped in a one-element object array.
        item.FillData(new object[1]{cellindex});
    }

    public virtual int GetCellPrefabIndex(int index) {
        return  0;
    }
    public virtual int GetCellPrefabIndex(object data) {
        return 0;
    }

    public virtual bool IsTitleCell(int index) {
        return false ;
    }
    
    // 标题的第一个Cell,从TitleIndex开始的位置生成Item是否展开,标题默认展开
    public virtual bool IsTitleExpandInDefault(int index) {
        return true;
    }
}
