/*
 * Holds one image-processing step as a serializable record: its type and name strings, a parameter
 * object derived from itemBase, and an enable flag that starts true.
 */
using System;

namespace ZenviNo
{
    /// <summary>
    /// 图像处理项的参数基类
    /// </summary>
    [Serializable]
    class itemBase
    {
    }

    /// <summary>
    /// 图像处理项：类型、名称、参数及是否启用
    /// </summary>
    [Serializable]
    class ItemType
    {
        internal string type;
        internal string itemName;
        internal itemBase item;
        internal bool enable = true;

        public ItemType(string type, string itemName, itemBase item)
        {
            this.type = type;
            this.itemName = itemName;
            this.item = item;
        }
    }
}
