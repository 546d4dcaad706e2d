/*
 * Defines the button form of a context item: caption, size limits, padding, HTML and hyperlink
 * settings, a hyperlink click event and command binding. Every property setter follows the same
 * pattern. It normalizes the value, returns early when the value is unchanged, and otherwise
 * stores it and calls OnItemChanged with the property name, old value and new value. Assign copies
 * event handlers and command bindings from another button inside an update block, while
 * AssignProperties copies the values. Command support is delegated to a nested holder that maps
 * the command's can-execute state onto the button's Enabled property.
 */
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.MVVM;
using CYMENEX.XtraEditors;
using System;
using System.ComponentModel;

using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace CYMENEX.Utils {
	public class ContextButtonBase : ContextItem, ISupportCommandBinding {
		/// <summary>
		/// Starts as an empty string, so an unset caption matches DefaultValue("") and is not
		/// serialized.
		/// </summary>
		string caption = string.Empty;
		int maxWidth;
		int maxHeight;
		Padding padding = new Padding(0);
		DefaultBoolean allowHtmlText = DefaultBoolean.Default;
		Color hyperLinkColor = Color.Empty;
		/// <summary>
		/// Created once in the constructor and never replaced; Command, CommandParameter and the
		/// three command events all forward to it.
		/// </summary>
		readonly ContextButtonBaseCommandBindingHolder commandBindingHolder;
		public ContextButtonBase() {
			this.commandBindingHolder = new ContextButtonBaseCommandBindingHolder(this);
		}
		/// <summary>
		/// Everything runs between BeginUpdate and CancelUpdate, and the finally block ends the
		/// update even if the base Assign throws. The source's HyperlinkClick delegate is added to
		/// this button's list, so this button keeps its existing subscribers and gains the
		/// source's.
		/// </summary>
		protected override void Assign(ContextItem item) {
			BeginUpdate();
			try {
				base.Assign(item);
				ContextButtonBase button = item as ContextButtonBase;
				if (button != null) {
					Events.AddHandler(hyperlinkClick, button.Events[hyperlinkClick]);
					this.commandBindingHolder.AssignEvents(button.commandBindingHolder);
				}
			}
			finally {
				CancelUpdate();
			}
		}
		/// <summary>
		/// Every value goes through its public setter, so unchanged values raise nothing, Width and
		/// Height are clamped to zero or more, and each real change raises its own OnItemChanged.
		/// </summary>
		protected override void AssignProperties(ContextItem item) {
			base.AssignProperties(item);
			ContextButtonBase button = item as ContextButtonBase;
			if (button == null)
				return;
			this.MaxWidth = button.MaxWidth;
			this.MaxHeight = button.MaxHeight;
			this.Padding = button.Padding;
			this.AllowHtmlText = button.AllowHtmlText;
			this.HyperLinkColor = button.HyperLinkColor;
			this.Caption = button.Caption;
			this.Width = button.Width;
			this.Height = button.Height;
		}
		[DXCategory("Appearance")]
		[DefaultValue("")]
		[Localizable(true),
		Description("Gets or sets the current button’s caption.")]
		public string Caption {
			get { return caption; }
			// Compares before storing, so setting the same caption raises no change notification;
			// null is compared and stored as given.
			set {
				if (Caption == value)
					return;
				string prevValue = Caption;
				this.caption = value;
				OnItemChanged("Caption", prevValue, Caption);
			}
		}
		int width;
		[DXCategory("Layout")]
		[DefaultValue(0),
		Localizable(true),
		Description("Gets or sets the button width.")]
		public int Width {
			get { return width; }
			set {
				// Negative widths are clamped, so setting -5 stores 0; if the width is already 0,
				// the early return below then skips the notification.
				value = Math.Max(0, value);
				if (Width == value)
					return;
				int prevValue = Width;
				this.width = value;
				OnItemChanged("Width", prevValue, Width);
			}
		}
		int height;
		[DXCategory("Layout")]
		[DefaultValue(0),
		Description("Gets or sets the button height.")]
		public int Height {
			get { return height; }
			set {
				// Same clamp as Width: -3 becomes 0 before the equality check.
				value = Math.Max(0, value);
				if (Height == value)
					return;
				int prevValue = Height;
				this.height = value;
				OnItemChanged("Height", prevValue, Height);
			}
		}
		[DXCategory("Layout")]
		[DefaultValue(0),
		Localizable(true),
		Description("Gets or sets the maximum width of the current button.")]
		public int MaxWidth {
			get { return maxWidth; }
			set {
				// 0, the default, is a valid stored value; the clamp only stops negative limits.
				value = Math.Max(0, value);
				if (MaxWidth == value)
					return;
				int prevValue = MaxWidth;
				this.maxWidth = value;
				OnItemChanged("MaxWidth", prevValue, MaxWidth);
			}
		}
		[DXCategory("Layout")]
		[DefaultValue(0),
		Description("Gets or sets the maximum height of the current button.")]
		public int MaxHeight {
			get { return maxHeight; }
			set {
				value = Math.Max(0, value);
				if (MaxHeight == value)
					return;
				int prevValue = MaxHeight;
				this.maxHeight = value;
				OnItemChanged("MaxHeight", prevValue, MaxHeight);
			}
		}
		/// <summary>
		/// ResetPadding and ShouldSerializePadding follow the designer's Reset/ShouldSerialize
		/// naming convention. A padding of zero on every side is therefore the value that is not
		/// serialized and that Reset restores.
		/// </summary>
		void ResetPadding() { Padding = new Padding(0); }
		bool ShouldSerializePadding() { return !IsEmptyPadding; }
		internal bool IsEmptyPadding { get { return Padding == new Padding(0); } }
		[DXCategory("Layout")]
		[Description("Gets or sets the amount of space around the current button.")]
		public Padding Padding {
			get { return padding; }
			set {
				// Padding is a value type, so equality compares all four sides; changing only
				// Bottom from 0 to 4 still counts as a change.
				if (Padding == value)
					return;
				Padding prevValue = Padding;
				padding = value;
				OnItemChanged("Padding", prevValue, Padding);
			}
		}
		[DXCategory("Appearance")]
		[DefaultValue(DefaultBoolean.Default),
		Description("Gets or sets whether the current button’s caption is formatted using HTML tags.")]
		public DefaultBoolean AllowHtmlText {
			get { return allowHtmlText; }
			set {
				if (AllowHtmlText == value)
					return;
				DefaultBoolean prevValue = AllowHtmlText;
				this.allowHtmlText = value;
				OnItemChanged("AllowHtmlText", prevValue, AllowHtmlText);
			}
		}
		/// <summary>
		/// Color.Empty is the unset value: it is not serialized, and Reset restores it.
		/// </summary>
		void ResetHyperLinkColor() { HyperLinkColor = Color.Empty; }
		bool ShouldSerializeHyperLinkColor() { return !HyperLinkColor.IsEmpty; }
		[DXCategory("Appearance"),
		Description("Gets or sets the color of the hyperlink text in the current button’s caption.")]
		public Color HyperLinkColor {
			get { return hyperLinkColor; }
			set {
				if (hyperLinkColor == value)
					return;
				Color prevValue = hyperLinkColor;
				this.hyperLinkColor = value;
				OnItemChanged("HyperLinkColor", prevValue, HyperLinkColor);
			}
		}
		protected internal override ContextItemViewInfo CreateViewInfo(ContextItemCollectionViewInfo collectionViewInfo) {
			return new ContextButtonViewInfoBase(this, collectionViewInfo);
		}
		
		#region Events
		/// <summary>
		/// A single static key shared by all buttons, used to find the HyperlinkClick delegate in
		/// each instance's Events list.
		/// </summary>
		static readonly object hyperlinkClick = new object();
		public event HyperlinkClickEventHandler HyperlinkClick { add { Events.AddHandler(hyperlinkClick, value); } remove { Events.RemoveHandler(hyperlinkClick, value); } }
		/// <summary>
		/// Looks up the combined delegate at raise time; with no subscribers the lookup yields null
		/// and nothing is called.
		/// </summary>
		protected internal void RaiseHyperlinkClick(HyperlinkClickEventArgs e) {
			HyperlinkClickEventHandler handler = Events[hyperlinkClick] as HyperlinkClickEventHandler;
			if (handler != null) handler(this, e);
		}
		#endregion
		#region ISupportCommandBinding implementation
		[Bindable(true), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets the ICommand whose Execute(Object) method will be called when the Click event is invoked.")]
		[DXCategory("Action")]
		public object Command {
			get { return commandBindingHolder.Command; }
			set { commandBindingHolder.Command = value; }
		}
		[Bindable(true), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Gets or sets the parameter that is passed to the command specified by the Command property.")]
		[DXCategory("Action")]
		public object CommandParameter {
			get { return commandBindingHolder.CommandParameter; }
			set { commandBindingHolder.CommandParameter = value; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public event EventHandler CommandChanged {
			add { commandBindingHolder.CommandChanged += value; }
			remove { commandBindingHolder.CommandChanged -= value; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public event EventHandler CommandParameterChanged {
			add { commandBindingHolder.CommandParameterChanged += value; }
			remove { commandBindingHolder.CommandParameterChanged -= value; }
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public event EventHandler CommandCanExecuteChanged {
			add { commandBindingHolder.CommandCanExecuteChanged += value; }
			remove { commandBindingHolder.CommandCanExecuteChanged -= value; }
		}
		/// <summary>
		/// Called from the can-execute callback in each BindCommand overload. Here it only enables
		/// or disables the button, and overrides can change how the state is shown.
		/// </summary>
		protected virtual void UpdateCommandState(bool canExecute) {
			Enabled = canExecute;
		}
		/// <summary>
		/// Passes CommandHelper two callbacks. One subscribes a Click handler that runs the
		/// command, and the other pushes the can-execute result into UpdateCommandState. The
		/// returned IDisposable is whatever CommandHelper.Bind gives back.
		/// </summary>
		public virtual IDisposable BindCommand(object command, Func<object> queryCommandParameter = null) {
			return CommandHelper.Bind<ContextButtonBase>(this, (button, execute) =>
			{
				button.Click += (s, e) => execute();
			}, (button, canExecute) =>
			{
				button.UpdateCommandState(canExecute());
			}, command,
			queryCommandParameter);
		}
		/// <summary>
		/// Same wiring as the overload above, but the command is chosen by an expression evaluated
		/// against the source object instead of being passed directly.
		/// </summary>
		public virtual IDisposable BindCommand(Expression<Action> commandSelector, object source, Func<object> queryCommandParameter = null) {
			return CommandHelper.Bind<ContextButtonBase>(this, (button, execute) =>
			{
				button.Click += (s, e) => execute();
			}, (button, canExecute) =>
			{
				button.UpdateCommandState(canExecute());
			}, commandSelector, source,
			queryCommandParameter);
		}
		/// <summary>
		/// Typed variant. When no parameter query is given, the wrapped query returns default(T),
		/// so for T of int the command receives 0 and for a reference type it receives null.
		/// </summary>
		public virtual IDisposable BindCommand<T>(Expression<Action<T>> commandSelector, object source, Func<T> queryCommandParameter = null) {
			return CommandHelper.Bind<ContextButtonBase, T>(this, (button, execute) =>
			{
				button.Click += (s, e) => execute();
			}, (button, canExecute) =>
			{
				button.UpdateCommandState(canExecute());
			}, commandSelector, source,
			() => queryCommandParameter != null ? queryCommandParameter() : default(T));
		}
		/// <summary>
		/// Passes the button and its Events list to the base holder. It answers the base's enabled
		/// get and set by reading and writing the button's Enabled property.
		/// </summary>
		protected class ContextButtonBaseCommandBindingHolder : CommandBindingHolderBase {
			public ContextButtonBaseCommandBindingHolder(ContextButtonBase button) : base(button, button.Events) { }
			protected override void SetComponentEnabled(bool value) {
				((ContextButtonBase)component).Enabled = value;
			}
			protected override bool GetComponentEnabled() {
				return ((ContextButtonBase)component).Enabled;
			}
		}
		#endregion
	}
}
