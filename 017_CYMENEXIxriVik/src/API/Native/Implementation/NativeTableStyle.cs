/*
 * Exposes the document model's table styles through the public API. The collection reads the
 * model's TableStyles list, wrapping each model style in a NativeTableStyle and unwrapping by cast
 * on the way back. The conditional-properties class keeps one slot per conditional formatting
 * type, filled lazily with wrappers over the owner style's model conditional styles.
 */
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeTableStyleCollection
	public class NativeTableStyleCollection : NativeStyleCollectionBase<TableStyle, IxriVik.Model.TableStyle>, TableStyleCollection {
		internal NativeTableStyleCollection(NativeDocument document)
			: base(document) {
		}
		protected internal override CYMENEX.IxriVik.Model.StyleCollectionBase<CYMENEX.IxriVik.Model.TableStyle> InnerStyles { get { return DocumentModel.TableStyles; } }
		protected internal override TableStyle CreateNew(IxriVik.Model.TableStyle style) {
			return new NativeTableStyle(Document, style);
		}
		protected internal override CYMENEX.IxriVik.Model.TableStyle CreateModelStyle() {
			return new CYMENEX.IxriVik.Model.TableStyle(DocumentModel);
		}
		protected internal override CYMENEX.IxriVik.Model.TableStyle GetModelStyle(TableStyle style) {
			// Assumes every style passed in is a NativeTableStyle; any other TableStyle
			// implementation makes the cast throw InvalidCastException.
			return ((NativeTableStyle)style).InnerStyle;
		}
	}
	#endregion
	#region NativeTableConditionalStyleProperties
	public class NativeTableConditionalStyleProperties : TableConditionalStyleProperties {
		static readonly ConditionalTableStyleFormattingTypes[] styleTypes;
		readonly Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> items;
		readonly TableStyle owner;
		public static ConditionalTableStyleFormattingTypes[] StyleTypes { get { return styleTypes; } }
		/// <summary>
		/// Caches every value of the enum once, so each instance iterates the same fixed set of
		/// types.
		/// </summary>
		static NativeTableConditionalStyleProperties() {
			List<ConditionalTableStyleFormattingTypes> list = new List<ConditionalTableStyleFormattingTypes>();
			foreach (ConditionalTableStyleFormattingTypes type in Enum.GetValues(typeof(ConditionalTableStyleFormattingTypes)))
				list.Add(type);
			styleTypes = list.ToArray();
		}
		public NativeTableConditionalStyleProperties(TableStyle owner) {
			items = new Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle>();
			this.owner = owner;
			// Must run before the loop: CreateConditionalStyle reads items[condition], which would
			// throw KeyNotFoundException if the key were absent.
			InitializeItems();
			foreach (ConditionalTableStyleFormattingTypes type in StyleTypes) {
				// Only types already present in the model get wrappers now; the rest stay null
				// until requested.
				if (((NativeTableStyle)owner).InnerStyle.ConditionalStyleProperties[(IxriVik.Model.ConditionalTableStyleFormattingTypes)type] != null)
					CreateConditionalStyle(type);
			}
		}
		/// <summary>
		/// Returns null for a type whose conditional style has not been created yet.
		/// </summary>
		public TableConditionalStyle this[ConditionalTableStyleFormattingTypes condition] { get { return items[condition]; } }
		internal Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> Items { get { return items; } }
		public TableStyle Owner { get { return owner; } }
		void InitializeItems() {
			foreach (ConditionalTableStyleFormattingTypes item in StyleTypes)
				Items.Add(item, null);
		}
		public TableConditionalStyle CreateConditionalStyle(ConditionalTableStyleFormattingTypes condition) {
			if (items[condition] == null) {
				NativeTableStyle owner = (NativeTableStyle)Owner;
				// The enum is converted by numeric value between the API and model types. A model
				// style is added only if missing, so repeated calls never duplicate it, and later
				// calls return the cached wrapper.
				if (owner.InnerStyle.ConditionalStyleProperties[(IxriVik.Model.ConditionalTableStyleFormattingTypes)condition] == null)
					owner.InnerStyle.ConditionalStyleProperties.AddStyle(new IxriVik.Model.TableConditionalStyle(owner.InnerStyle, (IxriVik.Model.ConditionalTableStyleFormattingTypes)condition));
				items[condition] = new NativeTableConditionalStyle(owner.Document, owner.InnerStyle.ConditionalStyleProperties[(IxriVik.Model.ConditionalTableStyleFormattingTypes)condition]);
			}
			return items[condition];
		}
	}
	#endregion
}
