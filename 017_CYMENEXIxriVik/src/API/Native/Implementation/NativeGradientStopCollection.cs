/*
 * Presents the model's gradient stop list as an API list of GradientStop values. Each read builds
 * a new GradientStop from the model stop's position, converted from a percentage, and its
 * FinalColor. Each write builds a new DrawingGradientStop bound to the same document model, so API
 * items are detached values rather than live views. Add and Insert run inside a
 * BeginUpdate/EndUpdate batch, while the indexer setter, RemoveAt and Clear call the model
 * directly.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	internal class NativeGradientStopCollection : ModelObjectWrapper<CYMENEX.Office.Drawing.GradientStopCollection>, GradientStopCollection {
		internal NativeGradientStopCollection(CYMENEX.Office.Drawing.GradientStopCollection modelCollection) : base(modelCollection) {
		}
		IDocumentModel DocumentModel { get { return ModelObject.DocumentModel; } }
		#region GradientStopCollection Members
		public int Count { get { return ModelObject.Count; } }
		public bool IsReadOnly { get { return false; } }
		public GradientStop this[int index] {
			get { return CreateNativeGradientStop(ModelObject[index]); }
			set { ModelObject[index] = CreateModelGradientStop(value); }
		}
		public void Add(GradientStop gradientStop) {
			DocumentModel.BeginUpdate();
			try {
				ModelObject.Add(CreateModelGradientStop(gradientStop));
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		public void Insert(int index, GradientStop gradientStop) {
			DocumentModel.BeginUpdate();
			try {
				ModelObject.Insert(index, CreateModelGradientStop(gradientStop));
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Position goes in as a model percentage, and the color is set as RGB on OriginalColor;
		/// reading it back later uses FinalColor.
		/// </summary>
		private DrawingGradientStop CreateModelGradientStop(GradientStop gradientStop) {
			DrawingGradientStop result = new DrawingGradientStop(DocumentModel);
			result.Position = DrawingValueConverter.ToPercentage(gradientStop.Position);
			result.Color.OriginalColor.SetColorFromRGB(gradientStop.Color);
			return result;
		}
		private GradientStop CreateNativeGradientStop(DrawingGradientStop gradientStop) {
			return new GradientStop((float)DrawingValueConverter.FromPercentage(gradientStop.Position), gradientStop.Color.FinalColor);
		}
		public void RemoveAt(int index) {
			// Guard checks index against the range from 0 to Count before the model removes the
			// item.
			Guard.ArgumentIsInRange(0, Count, index, "index");
			ModelObject.RemoveAt(index);
		}
		public void Clear() { ModelObject.Clear(); }
		#endregion
		#region IEnumerable Members
		public IEnumerator<GradientStop> GetEnumerator() {
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
		#endregion
		#region IList<GradientStop> Members
		/// <summary>
		/// Converts each model stop in turn and returns the first index whose value compares equal
		/// with ==, or -1.
		/// </summary>
		public int IndexOf(GradientStop item) {
			for (int i = 0; i < Count; i++)
				if (this[i] == item)
					return i;
			return -1;
		}
		#endregion
		#region ICollection<GradientStop> Members
		public bool Contains(GradientStop item) {
			return IndexOf(item) >= 0;
		}
		public void CopyTo(GradientStop[] array, int arrayIndex) {
			// Requires arrayIndex >= 0 and room for all Count items from it onward. For example, 3
			// stops into a length-5 array allow arrayIndex 0 to 2, since at 3 the check is 3 > 5 -
			// 3.
			Guard.ArgumentMatch<int>(arrayIndex, "arrayIndex", delegate(int i) { return i >= 0 && !((Count > (array.Length - i))); });
			for (int i = 0; i < Count; i++)
				array[i + arrayIndex] = this[i];
		}
		/// <summary>
		/// Removes only the first equal stop and reports whether one was found.
		/// </summary>
		public bool Remove(GradientStop item) {
			int index = IndexOf(item);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}
		#endregion
		/// <summary>
		/// Two collections are equal when they have the same count and equal stops at every
		/// position, so order matters.
		/// </summary>
		public override bool Equals(object obj) {
			NativeGradientStopCollection other = obj as NativeGradientStopCollection;
			if (other == null)
				return false;
			if (Count != other.Count)
				return false;
			for (int i = 0; i < Count; i++) {
				if (!this[i].Equals(other[i]))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Hashes the stops this collection enumerates, matching Equals, which compares those same
		/// items.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGenericList<GradientStop>(this);
		}
	}
} // namespace CYMENEX.IxriVik.API.Native.Implementation
