using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Every constructor funnels into the full base constructor. Omitted arguments become width 20,
    /// caption equal to the field name, no format, visible, default alignment, no sort order and
    /// default sort permission.
    /// </summary>
    internal class MultiColumnListBoxColumnInfo : LookUpColumnInfo
    {
        /// <summary>
        /// Shared by every instance and only ever incremented, so default names keep counting up
        /// across all columns created in the process and are never reused. The increment is not
        /// synchronized, so columns created at once from several threads can get the same number.
        /// </summary>
        static int generatorIndex;

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo()
            : this(String.Format("{0}{1}", Localizer.Active.GetLocalizedString(StringId.LookUpColumnDefaultName), generatorIndex = generatorIndex + 1))
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName)
            : this(fieldName, 20)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, int width)
            : this(fieldName, fieldName, width)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, int width, string caption)
            : this(fieldName, caption, width)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, string caption)
            : this(fieldName, caption, 20)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, string caption, int width)
            : this(fieldName, caption, width, CYMENEX.Utils.FormatType.None, String.Empty, true, CYMENEX.Utils.HorzAlignment.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, string caption, int width, CYMENEX.Utils.FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, CYMENEX.Data.ColumnSortOrder.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, string caption, int width, CYMENEX.Utils.FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment, CYMENEX.Data.ColumnSortOrder sortOrder)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder, CYMENEX.Utils.DefaultBoolean.Default)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MultiColumnListBoxColumnInfo class.
        /// </summary>
        public MultiColumnListBoxColumnInfo(string fieldName, string caption, int width, CYMENEX.Utils.FormatType formatType, string formatString, bool visible, CYMENEX.Utils.HorzAlignment alignment, CYMENEX.Data.ColumnSortOrder sortOrder, CYMENEX.Utils.DefaultBoolean allowSort)
            : base(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder, allowSort)
        { }
        /// <summary>
        /// Only stored here; this class gives it no effect on layout. It is not a constructor
        /// parameter, so every new column starts with false.
        /// </summary>
        public bool FixedWidth { get; set; }

    }
}
