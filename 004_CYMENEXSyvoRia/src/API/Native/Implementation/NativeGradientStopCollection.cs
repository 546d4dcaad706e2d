/*
 * Exposes a gradient fill's stops as an API collection. Reads such as the indexer and Count use
 * the accessor's actual info. Each change builds a new stop collection from the read-write info
 * and assigns it back to the accessor instead of changing the existing one. Stop infos are
 * resolved through the document model's gradient stop cache.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeGradientStopCollection
	internal class NativeGradientStopCollection : Spreadsheet.GradientStopCollection {
		#region Fields
		readonly DocumentModel documentModel;
		readonly IGradientFillAccessor accessor;
		public NativeGradientStopCollection(DocumentModel documentModel, IGradientFillAccessor accessor) {
			this.accessor = accessor;
			this.documentModel = documentModel;
		}
		#endregion
		IGradientStopCollection ActualInfo { get { return accessor.ActualInfo.GradientStops; } }
		IGradientStopCollection ReadWriteInfo { get { return accessor.ReadWriteInfo.GradientStops; } }
		DocumentModel DocumentModel { get { return documentModel; } }
		GradientStopInfoCache GradientStopInfoCache { get { return DocumentModel.Cache.GradientStopInfoCache; } }
		#region Properties
		/// <summary>
		/// Each call builds a new NativeGradientStop holding a copy of the position and resolved
		/// color at that index, so later edits to the fill do not alter stops already returned.
		/// </summary>
		public override Spreadsheet.GradientStop this[int index] {
			get {
				GradientStopInfo gradientStopInfo = ActualInfo.GetInfo(GradientStopInfoCache, index);
				return new NativeGradientStop(gradientStopInfo.Position, gradientStopInfo.GetColor(DocumentModel));
			}
		}
		public override int Count { get { return ActualInfo.Count; } }
		#endregion
		public override void Add(double position, System.Drawing.Color color) {
			// The new stop is appended to the read-write stops, not the actual ones, and the
			// resulting collection replaces the old one.
			GradientStopInfo gradientStopInfo = GradientStopInfo.Create(DocumentModel, position, color);
			accessor.ReadWriteInfo.GradientStops = GradientStopInfoIndexCollection.GetNewCollectionWithAddedInfo(ReadWriteInfo, GradientStopInfoCache, gradientStopInfo);
		}
		public override void Clear() {
			// Replaces the stops with the shared empty collection rather than removing them one by
			// one.
			accessor.ReadWriteInfo.GradientStops = GradientStopInfoIndexCollection.Empty;
		}
		public override void RemoveAt(int index) {
			accessor.ReadWriteInfo.GradientStops = GradientStopInfoIndexCollection.GetNewCollectionWithRemoveAt(ReadWriteInfo, index);
		}
	}
	#endregion
	#region NativeGradientStop
	/// <summary>
	/// Immutable pair of position and color returned by the collection indexer.
	/// </summary>
	class NativeGradientStop : Spreadsheet.GradientStop {
		#region Fields
		readonly double position;
		readonly System.Drawing.Color color;
		#endregion
		public NativeGradientStop(double position, System.Drawing.Color color) {
			this.position = position;
			this.color = color;
		}
		#region Properties
		public override double Position { get { return position; } }
		public override System.Drawing.Color Color { get { return color; } }
		#endregion
	}
	#endregion
}
