/*
 * Exposes the start and end arrowheads of a line outline to the public API. Each Start property
 * reads or writes the outline's head values, and each End property reads or writes its tail
 * values. Every accessor calls CheckValid first, so an invalidated wrapper cannot touch the model.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeArrowSettings
	internal class NativeArrowSettings : NativeObjectBase, ArrowSettings {
		readonly ShapeProperties shapeProperties;
		public NativeArrowSettings(ShapeProperties shapeProperties) {
			this.shapeProperties = shapeProperties;
		}
		/// <summary>
		/// Read afresh on every access rather than cached, so the accessors reach whatever outline
		/// the shape properties hold at that moment.
		/// </summary>
		protected internal Outline ModelOutline { get { return shapeProperties.Outline; } }
		public ArrowheadType StartArrowheadType {
			get {
				CheckValid();
				return ModelOutline.HeadType;
			}
			set {
				CheckValid();
				ModelOutline.HeadType = value;
			}
		}
		public ArrowheadSize StartArrowheadLength {
			get {
				CheckValid();
				return ModelOutline.HeadLength;
			}
			set {
				CheckValid();
				ModelOutline.HeadLength = value;
			}
		}
		public ArrowheadSize StartArrowheadWidth {
			get {
				CheckValid();
				return ModelOutline.HeadWidth;
			}
			set {
				CheckValid();
				ModelOutline.HeadWidth = value;
			}
		}
		public ArrowheadType EndArrowheadType {
			get {
				CheckValid();
				return ModelOutline.TailType;
			}
			set {
				CheckValid();
				ModelOutline.TailType = value;
			}
		}
		public ArrowheadSize EndArrowheadLength {
			get {
				CheckValid();
				return ModelOutline.TailLength;
			}
			set {
				CheckValid();
				ModelOutline.TailLength = value;
			}
		}
		public ArrowheadSize EndArrowheadWidth {
			get {
				CheckValid();
				return ModelOutline.TailWidth;
			}
			set {
				CheckValid();
				ModelOutline.TailWidth = value;
			}
		}
	}
	#endregion
}
