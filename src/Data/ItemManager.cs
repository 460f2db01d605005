/*
 * A ScriptableObject that only holds the skin table as an array of serializable Item rows, each
 * giving an id, names in two languages, a type name, a type id and a needed count.
 */
using UnityEngine;

namespace Data
{
    /// <summary>
    /// 皮肤表，Resources/DataAssets/Item 中的数据，第N项是皮肤N
    /// </summary>
    public class ItemManager : ScriptableObject
    {
        public Item[] dataArray;
    }

    [System.Serializable]
    public class Item
    {
        public int itemId;
        public string itemName;
        public string itemNameEn;
        //免费、通关、主动广告、累积广告、热门皮肤
        public string itemTypeName;
        public int type_id;
        public int need_count;
        public string default_lock_text_en;
    }
}
