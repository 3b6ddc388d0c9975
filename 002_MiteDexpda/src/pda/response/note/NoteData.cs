using System.Collections.Generic;

namespace MiteDex.pda.response.note {
    public class NoteData {
        public List<NoteItem> records { get; set; }
    }

    /// <summary>
    /// With addPriceType 1, addPriceValue is an amount, and with 2 it is a ratio. AnnotateDTO uses
    /// the same int codes, while MenuNoteDTO stores the type as a string.
    /// </summary>
    public class NoteItem {
        /// <summary>
        /// 价格加减类型（1:金额加减 2:比例加减）
        /// </summary>
        public int addPriceType { get; set; }

        /// <summary>
        /// 标签或口味菜单Id 2698xxx
        /// </summary>
        public string itemID { get; set; }

        /// <summary>
        /// 组名称 口味 分量 
        /// </summary>
        public string groupName { get; set; }

        /// <summary>
        /// 备注名字 微辣 大份 
        /// </summary>
        public string notesName { get; set; }

        /// <summary>
        /// 标记类型(数值类 F:加/减 K:加/减/追 C:标签类 U:清除组2/3的数据类 空:不标记标签) 金额加减为F
        /// </summary>
        public string markType { get; set; }

        /// <summary>
        /// 菜品做法要求
        /// </summary>
        public string makeRemark { get; set; }

        /// <summary>
        /// 1:口味组 2：分量组 3：其他组 4:特征加料（清空1和2组） 5：其他特征（清空 3组 和 追加其他组） 
        /// </summary>
        public int notesType { get; set; }

        /// <summary>
        /// 加减比例或者金额
        /// </summary>
        public decimal addPriceValue { get; set; }
    }
}
