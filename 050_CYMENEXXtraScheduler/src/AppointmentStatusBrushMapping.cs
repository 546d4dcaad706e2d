/*
 * Converts an AppointmentStatus brush to and from the form a data source stores it in. The stored
 * form can be the Brush itself, image bytes, an Image, a Color instance, a color string, or an int
 * read as ARGB or OLE. As with the color mappings, an explicit BrushSavingType wins unless it is
 * Default. In that case innerBrushSavingType, derived from SourceType, decides. Image forms expect
 * a TextureBrush and color forms a SolidBrush. When writing, image forms build a new TextureBrush,
 * while color forms fetch a solid brush from GraphicsCachePool's DPI-unsafe cache.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using System.Globalization;

namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusBrushMapping
	public class AppointmentStatusBrushMapping : MappingBase {
		/// <summary>
		/// Fallback used when BrushSavingType is Default; it starts as ArgbColor until SourceType
		/// is assigned.
		/// </summary>
		BrushSavingType innerBrushSavingType = BrushSavingType.ArgbColor;
		BrushSavingType brushSavingType;
		Type sourceType;
		#region Properties
		public BrushSavingType BrushSavingType { get { return brushSavingType; } set { brushSavingType = value; } }
		public override string Name { get { return "Brush"; } set { } }
		public override Type Type { get { return typeof(Brush); } }
		/// <summary>
		/// Unlike AdvColorMapping.SourceType, every assignment re-derives the fallback, even when
		/// the type has not changed.
		/// </summary>
		internal Type SourceType {
			get { return sourceType; }
			set {
				sourceType = value;
				UpdateInnerBrushSavingType();
			}
		}
		#endregion
		#region ConvertMethods
		public override object GetValueCore(object obj) {
			AppointmentStatus childObj = (AppointmentStatus)obj;
			// The lambda's argument is a Brush, so overload resolution picks the private
			// GetValueCore(Brush) rather than this object-typed override.
			return GetValueViaConverter(childObj.Brush, childObj, x => GetValueCore(x));
		}
		public override void SetValueCore(object obj, object val) {
			AppointmentStatus childObj = (AppointmentStatus)obj;
			Brush brush = SetValueViaConverter(val, DataContext, x => GetBrush(x));
			childObj.Brush = brush;
		}
		/// <summary>
		/// The casts tie the stored form to the brush's type: the ImageBytes and Image forms throw
		/// InvalidCastException unless the brush is a TextureBrush, and the color forms do the same
		/// unless it is a SolidBrush.
		/// </summary>
		object GetValueCore(Brush brush) {
			switch (BrushSavingType != BrushSavingType.Default ? BrushSavingType : innerBrushSavingType) {
				case BrushSavingType.Brush: return brush;
				case BrushSavingType.ImageBytes: return SchedulerImageHelper.GetImageBytes(((TextureBrush)brush).Image);
				case BrushSavingType.Image: return ((TextureBrush)brush).Image;
				case BrushSavingType.ColorInstance: return ((SolidBrush)brush).Color;
				case BrushSavingType.ColorString: return Internal.WinColorToStringSerializer.ColorToString(((SolidBrush)brush).Color);
				case BrushSavingType.ArgbColor: return ((SolidBrush)brush).Color.ToArgb();
				default: return ((SolidBrush)brush).Color.ToOle();
			}
		}
		Brush GetBrush(object value) {
			switch (BrushSavingType != BrushSavingType.Default ? BrushSavingType : innerBrushSavingType) {
				// The "as" cast yields null when the value is not a Brush.
				case BrushSavingType.Brush: return value as Brush;
				// The value must already be a byte array; it is turned into an Image first and
				// then wrapped in a brush.
				case BrushSavingType.ImageBytes: return GetBrushFromImageSource(SchedulerImageHelper.CreateImageFromBytes((byte[])value));
				case BrushSavingType.Image: return GetBrushFromImageSource((Image)value);
				// The brush comes from the cache and is not created here.
				case BrushSavingType.ColorInstance: return GraphicsCachePool.GetDPIUnsafeCache().GetSolidBrush((Color)value);
				case BrushSavingType.ColorString: return GraphicsCachePool.GetDPIUnsafeCache().GetSolidBrush(Internal.WinColorToStringSerializer.StringToColor(value.ToString()));
				case BrushSavingType.ArgbColor:
				default: return GraphicsCachePool.GetDPIUnsafeCache().GetSolidBrush(GetColorFromInt(value));
			}
		}
		/// <summary>
		/// Each call allocates a new TextureBrush around the given image.
		/// </summary>
		TextureBrush GetBrushFromImageSource(Image image) {
			return new TextureBrush(image);
		}
		/// <summary>
		/// Same int handling as in AdvColorMapping: the value is widened to Int64, cast to int, and
		/// decoded as ARGB only when that is the effective saving type, otherwise as OLE.
		/// </summary>
		Color GetColorFromInt(object val) {
			int intColor = (int)Convert.ToInt64(val, CultureInfo.InvariantCulture);
			if (BrushSavingType == BrushSavingType.Default ? innerBrushSavingType == BrushSavingType.ArgbColor : BrushSavingType == BrushSavingType.ArgbColor)
				return DXColor.FromArgb(intColor);
			else
				return DXColor.FromOle(intColor);
		}
		/// <summary>
		/// Checks Brush, Image, byte[], Color and string in turn; the first match wins, and any
		/// other type, including null, gives ArgbColor.
		/// </summary>
		void UpdateInnerBrushSavingType() {
			if (sourceType == typeof(Brush)) { innerBrushSavingType = BrushSavingType.Brush; return; }
			if (sourceType == typeof(Image)) { innerBrushSavingType = BrushSavingType.Image; return; }
			if (sourceType == typeof(byte[])) { innerBrushSavingType = BrushSavingType.ImageBytes; return; }
			if (sourceType == typeof(Color)) { innerBrushSavingType = BrushSavingType.ColorInstance; return; }
			if (sourceType == typeof(string)) { innerBrushSavingType = BrushSavingType.ColorString; return; }
			innerBrushSavingType = BrushSavingType.ArgbColor;
		}
		#endregion
	}
	#endregion
}
