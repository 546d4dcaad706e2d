using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.Utils;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.WinViews.Abstract.BaseControls.RoundedGroupBox;
using Allabex.Core.WinViews.Abstract.WinHostContainer;

namespace Allabex.Smeta.WinViews.Controls
{
	/// <summary>
	/// контейнер для элементов управления типа Grid (с документом внутри) используемый в разделе
	/// </summary>
	public class GridDocListContainer : UserControl, IKSControl, IProfileControl, IWinMonoControl
	{
		#region поля

		/// <summary>
		/// Контейнер компонентов
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Контейнер для размещения содержимого
		/// </summary>
		public Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer WinHostContainer;

		#endregion

		#region конструктор

		/// <summary>
		/// конструктор
		/// </summary>
		public GridDocListContainer()
		{
			// InitializeComponent creates WinHostContainer and docks it to Fill. The public
			// WinHostContainer field stays null until this call returns, so nothing may touch it
			// before construction finishes.
			InitializeComponent();
		}

		#endregion

		#region свойства

		/// <summary>
		/// Возвращает признак что контрол пуст
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty => false;

		/// <summary>
		/// Активирует/деактивирует отображение и сохранение профиля для данного грида
		/// и связанных с ним дополнительных элементов
		/// </summary>
		[Description("Профиль разрешен")]
		[DefaultValue(true)]
		public bool ProfileEnabled { get; set; }

		/// <summary>
		/// Загружает состояний этого контрола и вложенных в него контролов
		/// </summary>
		public void LoadProfile()
		{
		}

		/// <summary>
		/// Сохраняет состояния этого контрола и вложенных в него контролов
		/// </summary>
		public void SaveProfile()
		{
		}

		/// <summary>
		/// Сбрасывает состояния этого контрола и вложенных в него контролов
		/// </summary>
		public void ClearProfile()
		{
		}

		/// <summary>
		/// Удаляет хранящиеся настройки
		/// </summary>
		public void DeleteProfile()
		{
		}

		/// <summary>
		/// Префикс имени профиля, внутри которого хранится состояние этого контрола.
		/// Если ключ не установлен, то состояние не сохраняется
		/// </summary>
		[Description("Ключ профиля")]
		[DefaultValue("")]
		public string ProfileKey { get; set; }

		/// <summary>
		/// Backing field for Schema. While it is null, ObjectCode returns null instead of throwing.
		/// </summary>
		private ControlSchema2 _schema;

		/// <summary>
		/// Стили вывода объекта документа
		/// </summary>
		[Browsable(false)]
		public ControlSchema2 Schema
		{
			get => _schema;
			// Only the reference is stored. Nothing is re-applied to the hosted content here, and
			// ObjectCode picks up the new schema on its next read.
			set => _schema = value;
		}

		/// <summary>
		/// Модель данных для редактирования документа
		/// </summary>
		[Browsable(false)]
		public IDocumentEditModel DocumentEditModel { get; private set; }

		/// <summary>
		/// Вид документа
		/// </summary>
		[Browsable(false)]
		public IBaseDocumentEditView View { get; private set; }

		/// <summary>
		/// Устанавливает модель и вид редатирования документа
		/// </summary>
		/// <param name="model">Модель данных для редактирования документа</param>
		/// <param name="view">Вид документа</param>
		public void SetModelAndView(IDocumentEditModel model, IBaseDocumentEditView view)
		{
			// Model and view have private setters, so this method is the only way to change them,
			// and it always replaces both together. Neither argument is checked, so passing null
			// clears the stored value.
			DocumentEditModel = model;
			View = view;
		}

		/// <summary>
		/// Контролы, составляющие гридовую строку
		/// </summary>
		[Browsable(false)]
		public KSControlsCollection KSControls { get; set; }

		/// <summary>
		/// Контрола "Заголовок" колонки
		/// </summary>
		[Browsable(false)]
		public IKSControl LabelControl { get; set; }

		/// <summary>
		/// Привязан к данным
		/// </summary>
		[Description("Разрешена привязка к данным")]
		[DefaultValue(true)]
		public bool IsBindable { get; set; }

		/// <summary>
		/// Имя свойства привязки
		/// </summary>
		[Browsable(false)]
		public string BindingPropertyName { get; set; }

		/// <summary>
		/// Пустое значение допустимо
		/// </summary>
		[Browsable(false)]
		public bool AllowEmpty { get; set; }

		/// <summary>
		/// Только для чтения
		/// </summary>
		[Description("Только для чтения")]
		[DefaultValue(false)]
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Код таблицы
		/// </summary>
		[Browsable(false)]
		public string ObjectCode => Schema?.ObjectCode;

		/// <summary>
		/// Поле указывает, что элемент управления отображается в классическом (не ленточном) стиле.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsClassicStyle { get; set; }

		/// <summary>
		/// Произвести инициализацию
		/// </summary>
		public void Initialize()
		{

		}

		/// <summary>
		/// Произвести дополнительную настройку
		/// </summary>
		public void AdditionalTune()
		{

		}

		/// <summary>
		/// Произвести привязку данных
		/// </summary>
		public void BindData()
		{

		}

		/// <summary>
		/// Видимость контрола (бработка кнопки сворачивания/развораивания)
		/// </summary>
		public bool AltVisible { get; set; }

		/// <summary>
		/// Состояние кнопки справочника контрола
		/// </summary>
		public bool DictionaryEnabled { get; set; }

		#endregion

		#region члены IKSControl

		/// <summary>
		/// Возвращает коллекцию дочерних элементов управления.
		/// </summary>
		public IList Controls => base.Controls;

		/// <summary>
		/// Задает свойство привязки См. <see cref="Allabex.Core.Views.Controls.IKSControl.Anchor"/>.
		/// </summary>
		public KSAnchorStyles Anchor
		{
			// Anchor goes straight to the base property, while Dock below goes through
			// KSControlUtils conversions in both directions.
			get { return (KSAnchorStyles)base.Anchor; }
			set { base.Anchor = (AnchorStyles)value; }
		}

		/// <summary>
		/// Задает свойство привязки См. <see cref="Allabex.Core.Views.Controls.IKSControl.Dock"/>.
		/// </summary>
		public KSDockStyle Dock
		{
			// The getter and setter use paired conversions between KSDockStyle and the Windows
			// Forms DockStyle. Setting a value and then reading it back depends on those two
			// mappings agreeing.
			get { return KSControlUtils.ToKSDockStyles(base.Dock); }
			set { base.Dock = KSControlUtils.ToDockStyles(value); }
		}

		/// <summary>
		/// Произвести привязку данных
		/// </summary>
		/// <param name="bindingPropertyName">Имя свойства привязки</param>
		/// <param name="dataset">Набор данных</param>
		/// <param name="path">Путь к данным</param>
		/// <param name="defaultBindingPosition">Позиция привязки по умолчанию</param>
		public void BindData(string bindingPropertyName, DataSet dataset, string path, int defaultBindingPosition)
		{
			// Binding logic lives in ControlUtils, and this control adds nothing of its own. This
			// overload and BindData2 call different ControlUtils entry points with the same
			// arguments.
			ControlUtils.BindData(this, bindingPropertyName, dataset, path, defaultBindingPosition);
		}

		/// <summary>
		/// Произвести привязку данных
		/// </summary>
		/// <param name="bindingPropertyName">Имя свойства привязки</param>
		/// <param name="dataset">Набор данных</param>
		/// <param name="path">Путь к данным</param>
		/// <param name="defaultBindingPosition">Позиция привязки по умолчанию</param>
		public void BindData2(string bindingPropertyName, DataSet dataset, string path, int defaultBindingPosition)
		{
			// Calls ControlUtils.BindData2 rather than BindData. Callers choose the variant, and
			// the control does not switch between them.
			ControlUtils.BindData2(this, bindingPropertyName, dataset, path, defaultBindingPosition);
		}

		#endregion

		#region код конструктора

		/// <summary>
		/// Освобождает используемые ресурсы
		/// </summary>
		/// <param name="disposing">Освобождать управляемые ресурсы</param>
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it can be null here. The check
			// keeps Dispose from throwing in that case.
			if (disposing && components != null)
			{
				// Runs only on explicit disposal (disposing is true), not from a finalizer.
				components.Dispose();
			}
			// Always called, even when components is null. The base Dispose releases child
			// controls, including WinHostContainer.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Инициализация компонентов
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GridDocListContainer));
			this.WinHostContainer = new Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer();
			this.SuspendLayout();
			// 
			// WinHostContainer
			// 
			appearance1.AlphaLevel = 100;
			appearance1.BackColor = Color.WhiteSmoke;
			appearance1.BackColorAlpha = Alpha.Transparent;
			appearance1.BorderColor = Color.DarkGray;
			appearance1.ForegroundAlpha = Alpha.Transparent;
			appearance1.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
			appearance1.ImageHAlign = HAlign.Center;
			appearance1.ImageVAlign = VAlign.Middle;
			this.WinHostContainer.Appearance = appearance1;
			appearance2.BackColor = SystemColors.Control;
			appearance2.ForeColor = SystemColors.ControlText;
			this.WinHostContainer.ButtonAppearance = appearance2;
			appearance3.BackColor = SystemColors.Control;
			appearance3.ForeColor = SystemColors.ControlText;
			this.WinHostContainer.ButtonHotTrackAppearance = appearance3;
			appearance4.BackColor = SystemColors.Control;
			appearance4.ForeColor = SystemColors.ControlText;
			this.WinHostContainer.ButtonPressedAppearance = appearance4;
			this.WinHostContainer.ButtonsVisible = false;
			this.WinHostContainer.CaptionVisible = false;
			this.WinHostContainer.ControlBoxBackgroundColor = Color.Transparent;
			this.WinHostContainer.ControlBoxBackgroundGradientMode = GroupBoxGradientMode.None;
			this.WinHostContainer.ControlBoxBorderVisible = false;
			this.WinHostContainer.ControlBoxDropShadowVisible = false;
			this.WinHostContainer.Dock = DockStyle.Fill;
			this.WinHostContainer.FogAlphaLevel = 100;
			this.WinHostContainer.Image = (Image)resources.GetObject("WinHostContainer.Image");
			this.WinHostContainer.ImageAutoSize = false;
			this.WinHostContainer.ImageLayout = Allabex.Core.WinViews.Abstract.WinHostContainer.WinHostContainer.ImageLayoutEnum.None;
			this.WinHostContainer.Location = new Point(0, 0);
			this.WinHostContainer.Margin = new Padding(4, 4, 4, 4);
			this.WinHostContainer.Name = "WinHostContainer";
			this.WinHostContainer.ParentContainer = null;
			this.WinHostContainer.Size = new Size(559, 348);
			this.WinHostContainer.TabIndex = 0;
			this.WinHostContainer.TextColor = SystemColors.ControlText;
			this.WinHostContainer.TextFont = new Font("Courier New", 12F);
			// 
			// GridDocListContainer
			// 
			this.AutoScaleDimensions = new SizeF(8F, 16F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.WinHostContainer);
			this.Name = "GridDocListContainer";
			this.Size = new Size(559, 348);
			this.ResumeLayout(false);
		}

		#endregion

		#region член IWinMonoControl

		/// <summary>
		/// Возвращает и задает индекс позиции, который элемент управления занимает в элементе управления tab stop.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.TabIndex"/>.
		/// </summary>
		int IWinMonoControl.TabIndex
		{
			// The IWinMonoControl members are explicit implementations that forward to the
			// inherited Control members. They are visible only through the interface and keep the
			// same Windows Forms semantics.
			get { return TabIndex; }
			set { TabIndex = value; }
		}

		/// <summary>
		/// Возвращает и задает значение, указывающее, находится ли элемент управления в последовательности обхода клавишей Tab.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.TabStop"/>.
		/// </summary>
		bool IWinMonoControl.TabStop
		{
			get { return TabStop; }
			set { TabStop = value; }
		}

		/// <summary>
		/// Возвращает или задает координату Y верхнего края элемента управления относительно верхнего края его контейнера.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Top"/>.
		/// </summary>
		int IWinMonoControl.Top
		{
			// While the control is docked, the parent's layout repositions it, so a value set
			// through the interface can be overwritten on the next layout pass.
			get { return Top; }
			set { Top = value; }
		}

		/// <summary>
		/// Координата X левого края элемента управления относительно от левого края его контейнера.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Left"/>.
		/// </summary>
		int IWinMonoControl.Left
		{
			get { return Left; }
			set { Left = value; }
		}

		/// <summary>
		/// Возвращает координату X правого края элемента управления относительно левого края его контейнера.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Right"/>.
		/// </summary>
		int IWinMonoControl.Right => Right;

		/// <summary>
		/// Возвращает и задает ширину элемента управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Width"/>.
		/// </summary>
		int IWinMonoControl.Width
		{
			// A width set here is subject to the same docking rule: a Fill- or Top/Bottom-docked
			// parent layout overrides it.
			get { return Width; }
			set { Width = value; }
		}

		/// <summary>
		/// Возвращает и задает высоту элемента управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Height"/>.
		/// </summary>
		int IWinMonoControl.Height
		{
			get { return Height; }
			set { Height = value; }
		}

		/// <summary>
		/// Возвращает или задает координаты верхнего левого угла элемента управления относительно его родительского элемента управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Location"/>.
		/// </summary>
		Point IWinMonoControl.Location
		{
			get { return Location; }
			set { Location = value; }
		}

		/// <summary>
		/// Задает размер элемента управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Size"/>.
		/// </summary>
		Size IWinMonoControl.Size
		{
			get { return Size; }
			set { Size = value; }
		}

		/// <summary>
		/// Возвращает или задает значение, показывающее, отображается ли элемент управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Visible"/>.
		/// </summary>
		bool IWinMonoControl.Visible
		{
			// This is Control.Visible, so reading it returns false whenever any parent is hidden,
			// even if it was set to true.
			get { return Visible; }
			set { Visible = value; }
		}

		/// <summary>
		/// Возвращает или задает значение, показывающее, включен ли элемент управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.Enabled"/>.
		/// </summary>
		bool IWinMonoControl.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

		/// <summary>
		/// Переносит элемент управления на верхнюю часть укладки.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.BringToFront"/>.
		/// </summary>
		void IWinMonoControl.BringToFront()
		{
			// Changes z-order only within the current parent's Controls collection.
			BringToFront();
		}

		/// <summary>
		/// Преобразует координаты клиентской области элемента управления в координаты экрана.
		/// См. <see cref="Allabex.Core.Views.Controls.IWinMonoControl.PointToScreen"/>.
		/// </summary>
		/// <param name="point">Координаты клиентской области элемента управления</param>
		/// <returns>Координаты, заданные параметром point, преобразованные в координаты экрана</returns>
		Point IWinMonoControl.PointToScreen(Point point)
		{
			// Converts relative to this control's client area, not to the hosted
			// WinHostContainer's.
			return PointToScreen(point);
		}

		/// <summary>
		/// Возвращает и задает имя элемента управления.
		/// См. <see cref="Allabex.Core.Views.Controls.IKSControl.Name"/>
		/// </summary>
		string IKSControl.Name
		{
			// IKSControl.Name and Control.Name are the same value. Renaming through either one
			// also changes the name the designer and the Controls collection lookup use.
			get { return Name; }
			set { Name = value; }
		}

		#endregion
	}
}
