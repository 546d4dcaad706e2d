/*
 * Exposes a range's fill settings (background colour, pattern colour, pattern type, fill type) and
 * its gradient sub-part. Each setting is read and written through its own property accessor bound
 * to the owner's model range. Every getter and setter first asks the owner to confirm it is still
 * valid.
 */
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeRangeFormatFillPart
	class NativeRangeFormatFillPart : NativeRangeFormatPartBase, Fill {
		readonly PropertyAccessor<Color> foreColor;
		readonly PropertyAccessor<Color> backColor;
		readonly PropertyAccessor<XlPatternType> patternType;
		readonly PropertyAccessor<ModelFillType> fillType;
		readonly NativeRangeFormatGradientFillPart gradientFillPart;
		public NativeRangeFormatFillPart(NativeRangeFormat owner)
			: base(owner) {
			this.foreColor = new FillForeColorPropertyAccessor(ModelRange);
			this.backColor = new FillBackColorPropertyAccessor(ModelRange);
			this.patternType = new FillPatternTypePropertyAccessor(ModelRange);
			this.fillType = new FillTypePropertyAccessor(ModelRange);
			// The gradient part is built once with the same owner and shared for the life of this
			// object.
			this.gradientFillPart = new NativeRangeFormatGradientFillPart(owner);
		}
		#region Fill Members
		public Color BackgroundColor { 
			get {
				CheckValid();
				return backColor.GetValue();
			}
			set {
				CheckValid();
				backColor.SetValue(value);
			}
		}
		/// <summary>
		/// The pattern colour is stored as the model's foreground colour, not the background one.
		/// </summary>
		public Color PatternColor {
			get {
				CheckValid();
				return foreColor.GetValue();
			}
			set {
				CheckValid();
				foreColor.SetValue(value);
			}
		}
		public PatternType PatternType {
			get { 
				CheckValid();
				// Converts between the public and model enums by their underlying numeric value,
				// so matching members must share the same numbers.
				return (PatternType)patternType.GetValue();
			}
			set {
				CheckValid();
				patternType.SetValue((XlPatternType)value);
			}
		}
		public FillType FillType {
			get {
				CheckValid();
				return (FillType)fillType.GetValue();
			}
			set {
				CheckValid();
				fillType.SetValue((ModelFillType)value);
			}
		}
		public GradientFill Gradient { 
			// Unlike the other members, this does not check validity; checks are left to the
			// gradient part's own members.
			get { return gradientFillPart; }
		}
		#endregion
		protected void CheckValid() {
			Owner.CheckValid();
		}
	}
	#endregion
}
