/*
 * Exposes one news record held in a DataRow as typed properties for a property-grid style editor,
 * reading and writing the row's columns directly. Every setter first calls the SetEditState
 * callback with true and then writes the column, so the host hears of an edit before the value
 * lands. The row and the callback come in through the constructor. Four properties are getter-only
 * and marked ReadOnly. ClientType shows its byte through a nested converter that maps 0, 1 and 2
 * to three labels.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using Allabex.Core.Utils.TypeConverters;
namespace Allabex.Smeta.WinViews.UI.News
{
	/// <summary>
	/// Класс, представляющий объект редактирования новостей.
	/// </summary>
	public class NewsEditProperties
	{
		private const string CATEGORY = "Свойства";

        /// <summary>
        /// Nothing checks the row for null. Each getter unboxes the column value with a direct
        /// cast, so a DBNull in a column throws InvalidCastException on read.
        /// </summary>
        private readonly DataRow m_dataRow;

	    /// <summary>
	    /// This is a public field, so it can be replaced or cleared after construction; when it is
	    /// null, setters skip the notification. Setters in this class only ever pass true.
	    /// </summary>
	    public Action<bool> SetEditState;

		[DisplayName("Отключена")]
		[Category(CATEGORY)]
		[TypeConverter(typeof(BooleanTypeConverter))]
		public bool IsDisabled
		{
			get { return (bool)m_dataRow["IS_DISABLED"]; }
            set
            {
                // The callback runs before the assignment, so it has already fired if the column
                // write then throws, for example on a type mismatch or a constraint.
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["IS_DISABLED"] = value;
            }
		}

        [DisplayName("Название")]
        [Category(CATEGORY)]
        public string Name
        {
            get { return (string)m_dataRow["NAME"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["NAME"] = value;
            }
        }

        /// <summary>
        /// Used only by ClientType: it turns the stored byte into one of three labels for display
        /// and turns a chosen label back into a byte.
        /// </summary>
        public class ClientTypeConverter : ByteConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // destinationType is ignored; the result depends only on the runtime type of
                // value.
                return Convert(value);
            }
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                return Convert(value);
            }
            /// <summary>
            /// The direction is chosen by input type: a byte becomes a label and a string becomes a
            /// byte. Example: (byte)1 gives the second label, and (byte)7 gives an empty string. An
            /// unrecognised string gives (byte)0, and any other type gives null.
            /// </summary>
            private object Convert(object value)
            {
                if (value == null) return null;
                if (value is byte)
                {
                    switch ((byte)value)
                    {
                        case 0:
                            return "Любой";
                        case 1:
                            return "Смарт";
                        case 2:
                            return "Веб";
                        default:
                            return string.Empty;
                    }
                }
                if (value is string)
                {
                    switch ((string)value)
                    {
                        case "Любой":
                            return (byte)0;
                        case "Смарт":
                            return (byte)1;
                        case "Веб":
                            return (byte)2;
                        default:
                            return (byte)0;
                    }
                }
                return null;
            }
            /// <summary>
            /// Together with the exclusive flag, this tells the grid to offer a fixed list of
            /// values instead of free text.
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// The list holds raw bytes, so the grid displays each one through ConvertTo, as its
            /// label.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return new StandardValuesCollection(new byte[] { 0, 1, 2 });
            }
        }
        [DisplayName("Тип клиента")]
        [Category(CATEGORY)]
        [TypeConverter(typeof(ClientTypeConverter))]
		public byte ClientType
		{
			// The unbox requires the column to hold a byte; a column storing an int would throw
			// here.
			get { return (byte)m_dataRow["CLIENT_TYPE"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["CLIENT_TYPE"] = value;
            }
		}

        [DisplayName("Глобальная")]
        [Category(CATEGORY)]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [System.ComponentModel.Description("Новость показывается всем пользователям")]
        public bool IsGlobal
        {
            get { return (bool)m_dataRow["IS_GLOBAL"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["IS_GLOBAL"] = value;
            }
        }

        [DisplayName("Важная")]
        [Category(CATEGORY)]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [System.ComponentModel.Description("Новость показывается всегда")]
        public bool IsImportant
        {
            get { return (bool)m_dataRow["IS_IMPORTANT"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["IS_IMPORTANT"] = value;
            }
        }

        [DisplayName("Оперативная")]
        [Category(CATEGORY)]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [System.ComponentModel.Description("Новость будет показываться через заданное время при работе в клиенте, иначе только при старте клиента")]
        public bool IsOperative
        {
            get { return (bool)m_dataRow["IS_OPERATIVE"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["IS_OPERATIVE"] = value;
            }
        }

        [DisplayName("Дата начала")]
        [Category(CATEGORY)]
        public DateTime BeginDate
        {
            get { return (DateTime)m_dataRow["BEGIN_DATE"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["BEGIN_DATE"] = value;
            }
        }

        [DisplayName("Дата окончания")]
        [Category(CATEGORY)]
        public DateTime EndDate
        {
            get { return (DateTime)m_dataRow["END_DATE"]; }
            set
            {
                if (SetEditState != null)
                    SetEditState(true);

                m_dataRow["END_DATE"] = value;
            }
        }

        [DisplayName("Создал")]
        [Category(CATEGORY)]
        [ReadOnly(true)]
        public string Author
        {
            // Audit properties have no setter, so they never raise SetEditState and can only
            // change through the row itself.
            get { return (string)m_dataRow["AUTHOR"]; }
        }

        [DisplayName("Дата создания")]
        [Category(CATEGORY)]
        [ReadOnly(true)]
        public DateTime CreateDate
        {
            get { return (DateTime)m_dataRow["CREATE_DATE"]; }
        }

        [DisplayName("Изменил")]
        [Category(CATEGORY)]
        [ReadOnly(true)]
        public string ModifyAuthor
        {
            get { return (string)m_dataRow["MODIFY_AUTHOR"]; }
        }

        [DisplayName("Дата изменения")]
        [Category(CATEGORY)]
        [ReadOnly(true)]
        public DateTime ModifyDate
        {
            get { return (DateTime)m_dataRow["MODIFY_DATE"]; }
        }

        #region Конструкторы
        /// <summary>
        /// The callback is stored as given, and a null callback is allowed. Properties read the
        /// live row on each access, so changes made elsewhere to the row show up here.
        /// </summary>
        public NewsEditProperties(DataRow row, Action<bool> editAction)
        {
            m_dataRow = row;
            SetEditState = editAction;
        }
        #endregion
	}
}
