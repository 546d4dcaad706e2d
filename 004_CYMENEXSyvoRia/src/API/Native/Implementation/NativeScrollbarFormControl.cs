/*
 * Exposes a worksheet scroll bar through the public API, mapping LargeChange to the model's Page,
 * SmallChange to Increment and Orientation to the Horizontal flag. Each numeric setter first
 * checks that the value lies in 0..30000; Min and Max are then checked against each other, and
 * Value is clamped into [Min, Max].
 */
using System;
using CYMENEX.Spreadsheet;
using ScrollBarFormControl = CYMENEX.SyvoRia.Model.ScrollBarFormControl;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeScrollbarFormControl
	class NativeScrollbarFormControl : NativeFormControl, ScrollbarFormControl {
		internal NativeScrollbarFormControl(ScrollBarFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.ScrollBarFormControl ModelFormControl { get { return (ScrollBarFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.Scrollbar; } }
		#region ScrollbarFormControl members
		public int LargeChange {
			get {
				CheckValid();
				return ModelFormControl.Page;
			}
			set {
				CheckValid();
				CheckValueInternal(value, "value", "LargeChange");
				ModelFormControl.Page = value;
			}
		}
		public FormControlOrientation Orientation {
			get {
				CheckValid();
				// Vertical is reported whenever the model's Horizontal flag is false.
				return ModelFormControl.Horizontal ? FormControlOrientation.Horizontal : FormControlOrientation.Vertical;
			}
			set {
				CheckValid();
				// Any orientation other than Horizontal clears the flag.
				ModelFormControl.Horizontal = value == FormControlOrientation.Horizontal;
			}
		}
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
				// The range check runs before clamping, so -5 throws; with Min 10 and Max 100,
				// setting 150 stores 100 and setting 5 stores 10.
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
				// Min is compared with the current Max, so to raise both bounds past the old Max,
				// set Max first.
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
			// The bounds are inclusive: 0 and 30000 pass, while -1 and 30001 throw
			// ArgumentOutOfRangeException.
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
