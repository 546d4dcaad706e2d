/*
 * Edits a calculated field's expression as text, kept in step with a Value property. Typing sets
 * Value, and setting Value rewrites Text and raises ValueChanged. Clicking the button opens the UI
 * type editor of the bound model's Expression property and stores its result as Value. The button
 * does nothing until SetModel supplies a ChartCalculatedFieldModel.
 */
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using System.Windows.Forms;
using CYMENEX.XtraCharts.Design;

namespace CYMENEX.XtraCharts.Designer.Native {
	[ToolboxItem(false)]
	public class ChartCalculatedFieldExpressionEditorControl : ButtonEdit, IModelBinded {
		string value;
		ChartElementModel model;
		IContainer components;

		public string Value {
			get { return value; }
			set {
				// This check ends the loop: OnValueChanged sets Text, which raises TextChanged and
				// sets Value to the same string, which stops here.
				if(!string.Equals(value, this.value)) {
					this.value = value;
					OnValueChanged();
				}
			}
		}

		public event EventHandler ValueChanged;

		public ChartCalculatedFieldExpressionEditorControl() {
			InitializeComponent();
			TextChanged += new EventHandler(button_TextChanged);
			ButtonClick += new ButtonPressedEventHandler(button_ButtonClick);
		}

		void button_TextChanged(object sender, EventArgs e) {
			Value = Text;
		}
		void OnValueChanged() {
			Text = value;
			if(ValueChanged != null)
				ValueChanged(this, new EventArgs());
		}
		void button_ButtonClick(object sender, ButtonPressedEventArgs e) {
			ChartCalculatedFieldModel model = this.model as ChartCalculatedFieldModel;
			if(model != null) {
				PropertyDescriptor propertyDescriptor = ChartElementPropertyDescriptor.GetPropertyDescriptorWithAttributes(TypeDescriptor.GetProperties(model)["Expression"]);
				UITypeEditor uiEditor = (propertyDescriptor != null) ? propertyDescriptor.GetEditor(typeof(UITypeEditor)) as UITypeEditor : null;
				// A result that is not a string sets Value to null.
				if(uiEditor != null)
					Value = uiEditor.EditValue(new CYMENEX.XtraPrinting.Native.RuntimeTypeDescriptorContext(propertyDescriptor, model), null, model.Expression) as string;
			}
		}
		void IModelBinded.SetModel(ChartElementModel model) {
			this.model = model;
		}
		protected override void Dispose(bool disposing) {
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		/// <summary>
		/// Adds the single default button that raises ButtonClick.
		/// </summary>
		void InitializeComponent() {
			SuspendLayout();
			Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
			AutoSize = true;
			Margin = new Padding(0);
			Name = "ChartCalculatedFieldExpressionEditorControl";
			Size = new Size(162, 20);
			ResumeLayout(false);
		}
	}
}
