/*
 * Exposes a check-box form field by reading and writing the CheckBoxProperties of the wrapped
 * CheckBoxRun. Every accessor first calls the base CheckValid, so a wrapper marked invalid throws
 * instead of touching the run.
 */
#region #Using
using System;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Localization;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCheckBox
	public class NativeCheckBox : NativeFormField<CheckBoxRun>, CheckBox {
		public NativeCheckBox(NativeSubDocument document, CheckBoxRun checkBoxRun)
			: base(document, checkBoxRun) {
		}
		#region FormField Members
		public override FormFieldType FieldType { get { return FormFieldType.CheckBox; } }
		#endregion
		#region CheckBox Members
		/// <summary>
		/// The run stores the size as a whole number of half units. Setting 10.3 stores Round(20.6)
		/// = 21, which the getter returns as 10.5. Math.Round sends halves to the even number, so
		/// setting 10.25 stores 20.
		/// </summary>
		public float Size {
			get {
				CheckValid();
				return FormFieldRun.CheckBoxProperties.Size / 2f;
			}
			set {
				CheckValid();
				FormFieldRun.CheckBoxProperties.Size = (int)Math.Round(value * 2f);
			}
		}
		public CheckBoxState State {
			get {
				CheckValid();
				return FormFieldRun.CheckBoxProperties.State;
			}
			set {
				CheckValid();
				FormFieldRun.CheckBoxProperties.State = value;
			}
		}
		public bool DefaultState {
			get {
				CheckValid();
				return FormFieldRun.CheckBoxProperties.DefaultState;
			}
			set {
				CheckValid();
				FormFieldRun.CheckBoxProperties.DefaultState = value;
			}
		}
		public CheckBoxSizeMode SizeMode {
			get {
				CheckValid();
				return FormFieldRun.CheckBoxProperties.SizeMode;
			}
			set {
				CheckValid();
				FormFieldRun.CheckBoxProperties.SizeMode = value;
			}
		}
		#endregion
		/// <summary>
		/// Builds a fresh wrapper over the same document and run; NativeFormFieldCollection.Get
		/// uses it to hand out separate copies.
		/// </summary>
		internal override INativeFormField CreateFormField() {
			return new NativeCheckBox(Document, FormFieldRun);
		}
	}
	#endregion
}
