/*
 * Adds style behavior on top of the cached wrapper collection. The read-only layer adds lookup by
 * name and GetStyle. The editable layer backs Count and both indexers with the model's style
 * collection. Derived classes supply that collection and the conversions between public and model
 * styles, and CreateNew, Add, Delete and Restore are built on them.
 */
using System;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyStyleCollectionBase<TStyle, TModelStyle>
	public abstract class NativeReadOnlyStyleCollectionBase<TStyle, TModelStyle> : NativeReadOnlyCollectionBase<TStyle, TModelStyle> 
		where TStyle : class
		where TModelStyle : StyleBase<TModelStyle> {
		internal NativeReadOnlyStyleCollectionBase(NativeDocument document) : base(document) { }
		public abstract TStyle this[string name] { get; }
		protected internal TStyle GetStyle(TModelStyle style) {
			return GetItem(style);
		}
	}
	#endregion
	#region NativeStyleCollectionBase<TStyle, TModelStyle>
	public abstract class NativeStyleCollectionBase<TStyle, TModelStyle> : NativeReadOnlyStyleCollectionBase<TStyle, TModelStyle> where TStyle : class where TModelStyle : StyleBase<TModelStyle> {
		internal NativeStyleCollectionBase(NativeDocument document) : base(document) { }
		#region ICollection<TStyle>
		/// <summary>
		/// If GetStyleByName returns null, GetItem passes it through and the indexer returns null.
		/// </summary>
		public override TStyle this[string name] { get { return GetStyle(InnerStyles.GetStyleByName(name)); } }
		public override TStyle this[int index] { get { return GetStyle(InnerStyles[index]); } }
		public override int Count { get { return InnerStyles.Count; } }
		#endregion
		protected internal abstract CYMENEX.IxriVik.Model.StyleCollectionBase<TModelStyle> InnerStyles { get; }
		protected internal abstract TModelStyle CreateModelStyle();
		protected internal abstract TModelStyle GetModelStyle(TStyle style);
		/// <summary>
		/// Returns the cached wrapper for a newly created model style; placing a style into
		/// InnerStyles is done by Add.
		/// </summary>
		public TStyle CreateNew() {
			TModelStyle style = CreateModelStyle();
			return GetStyle(style);
		}
		public void Add(TStyle style) {
			TModelStyle innerStyle = GetModelStyle(style);
			// Adding a style that is already present does nothing and skips validation.
			// ValidateStyleProperties runs only for new entries and does nothing unless
			// overridden.
			if (!InnerStyles.Contains(innerStyle)) {
				ValidateStyleProperties(style);
				InnerStyles.Add(innerStyle);
			}
		}
		public virtual void ValidateStyleProperties(TStyle style) {
		}
		public void Delete(TStyle style) {
			TModelStyle innerStyle = GetModelStyle(style);
			InnerStyles.Delete(innerStyle);
		}
		public void Restore(TStyle style) {
			TModelStyle innerStyle = GetModelStyle(style);
			// The checks run in order: a null model style throws, then a style from another
			// document model throws, then a style not in InnerStyles returns silently.
			CYMENEX.Utils.Guard.ArgumentNotNull(innerStyle, "item");
			if (innerStyle.DocumentModel != DocumentModel)
				Utils.RichEditExceptions.ThrowInvalidOperationException(Localization.IxriVikStringId.Msg_InvalidDocumentModel);
			int index = InnerStyles.IndexOf(innerStyle);
			if (index < 0)
				return;
			// Only a style marked Deleted is re-added, through AddDeletedStyle, inside one history
			// transaction that is closed even if that call throws.
			DocumentModel.History.BeginTransaction();
			try {
				if (innerStyle.Deleted)
					InnerStyles.AddDeletedStyle(innerStyle);
			}
			finally {
				DocumentModel.History.EndTransaction();
			}
		}
	}
	#endregion
}
