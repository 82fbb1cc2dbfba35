/*
 * Pairs a Revit built-in category with a WinForms check box through two plain get/set properties;
 * the loaders in ShortcutStorage fill only Category and leave OptionBox null.
 */
using Autodesk.Revit.DB;
using System.ComponentModel;
using System.Windows.Forms;

namespace CategoryModel
{
    class CategoryItem
    {
        private BuiltInCategory category;
        private CheckBox optionBox;

        /// <summary>
        /// 类型
        /// </summary>
        [Description("类型")]
        [DisplayName("类型")]
        public BuiltInCategory Category
        {
            get { return category; }
            set { category = value; }
        }

        /// <summary>
        /// 组合框
        /// </summary>
        [Description("组合框")]
        [DisplayName("组合框")]
        public CheckBox OptionBox
        {
            get { return optionBox; }
            set { optionBox = value; }
        }
    }
}
