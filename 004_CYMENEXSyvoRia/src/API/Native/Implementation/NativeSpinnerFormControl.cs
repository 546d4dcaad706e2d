/*
 * Exposes a worksheet spin button through the public API, mapping SmallChange to the model's
 * Increment and the linked cell through expression conversion. Each numeric setter first checks
 * that the value lies in 0..30000; Min and Max are then checked against each other, and Value is
 * clamped into [Min, Max].
 */
using System;
using CYMENEX.Spreadsheet;
using SpinButtonFormControl = CYMENEX.SyvoRia.Model.SpinButtonFormControl;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeSpinnerFormControl
	class NativeSpinnerFormControl : NativeFormControl, SpinnerFormControl {
		internal NativeSpinnerFormControl(SpinButtonFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.SpinButtonFormControl ModelFormControl { get { return (SpinButtonFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.Spinner; } }
		#region SpinnerFormControl members
		public CYMENEX.Spreadsheet.CellRange LinkedCell {
			get {
				CheckValid();
				return ExpressionToRange(ModelFormControl.CellLink);
			}
			set {
				CheckValid();
				ModelFormControl.CellLink = RangeToExpression(value);
			}
		}
		public int Value {
			get { 
				CheckValid();
				return ModelFormControl.Value; 
			} 
			set {
				CheckValid();
				CheckValueInternal(value, "value", "Value");
				// The range check runs first, so a negative value throws; with Min 0 and Max 50,
				// setting 80 stores 50.
				ModelFormControl.Value = Math.Max(Min, Math.Min(Max, value)); 
			}
		}
		public int Min {
			get {
				CheckValid();
				return ModelFormControl.MinValue;
			}
			set {
				CheckValid();
				CheckValueInternal(value, "value", "Min");
				// Min is compared with the current Max, so when widening the range upward, set Max
				// before Min.
				if(value > Max)
					throw new ArgumentException("Min cannot be greater than Max.");
				ModelFormControl.MinValue = value;
			}
		}
		public int Max {
			get {
				CheckValid();
				return ModelFormControl.MaxValue;
			}
			set {
				CheckValid();
				CheckValueInternal(value, "value", "Max");
				if(value < Min)
					throw new ArgumentException("Max cannot be less than Min.");
				ModelFormControl.MaxValue = value;
			}
		}
		public int SmallChange {
			get {
				CheckValid();
				return ModelFormControl.Increment;
			}
			set {
				CheckValid();
				CheckValueInternal(value, "value", "SmallChange");
				ModelFormControl.Increment = value;
			}
		}
		void CheckValueInternal(int value, string paramName, string propertyName) {
			// The bounds 0 and 30000 are inclusive; anything outside them throws
			// ArgumentOutOfRangeException, naming the property in the message.
			if(value < 0 || value > 30000)
				throw new ArgumentOutOfRangeException(paramName, propertyName + " must be between 0 and 30000.");
		}
		public bool Shading3D {
			get { 
				CheckValid();
				return ModelFormControl.Use3DShading; 
			} 
			set { 
				CheckValid();
				ModelFormControl.Use3DShading = value; 
			}
		}
		#endregion
	}
	#endregion
}
