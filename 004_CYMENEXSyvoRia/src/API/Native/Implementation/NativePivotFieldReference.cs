/*
 * Exposes model pivot field references and page fields through the spreadsheet API by wrapping
 * each model item in a native object built on one generic base. That base is typed by the API
 * interface, the native wrapper and the model item. Each wrapper supplies only its own move
 * commands. Both move overloads build the command from the parent table's model item, the model
 * collection, the item's current reference index and the error handler, plus either a target index
 * or a move type.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	using ApiPivotFieldReference = CYMENEX.Spreadsheet.PivotFieldReference;
	using ModelPivotFieldReference = CYMENEX.SyvoRia.Model.PivotFieldReference;
	using ModelPivotPageField = CYMENEX.SyvoRia.Model.PivotPageField;
	using IApiPivotFieldReference = CYMENEX.Spreadsheet.PivotFieldReference;
	using IApiPivotFieldReferenceBase = CYMENEX.Spreadsheet.PivotFieldReferenceBase;
	using ApiPivotFieldReferenceBase = Implementation.NativePivotFieldReferenceBase<CYMENEX.Spreadsheet.PivotFieldReference, NativePivotFieldReference, CYMENEX.SyvoRia.Model.PivotFieldReference>;
	using ApiPivotPageFieldBase = Implementation.NativePivotFieldReferenceBase<CYMENEX.Spreadsheet.PivotPageField, NativePivotPageField, CYMENEX.SyvoRia.Model.PivotPageField>;
	/// <summary>
	/// Wraps one model field reference that sits in a native field reference collection.
	/// </summary>
	class NativePivotFieldReference : ApiPivotFieldReferenceBase, IApiPivotFieldReference {
		public NativePivotFieldReference(NativePivotFieldReferenceCollection nativeCollection, ModelPivotFieldReference modelReference)
			: base(nativeCollection, modelReference) {
		}
		public bool IsValuesReference {
			get {
				// Validity is checked on every read before the flag is taken from the model item.
				CheckValid();
				return ModelItem.IsValuesReference;
			}
		}
		/// <summary>
		/// Moves by absolute position: the current ReferenceIndex is the source and targetIndex is
		/// the destination within ModelCollection.
		/// </summary>
		protected override MovePivotFieldItemCommandBase<ModelPivotFieldReference> CreateMoveCommand(int targetIndex) {
			return new MovePivotFieldReferenceCommand(ParentTable.ModelItem, ModelCollection, ReferenceIndex, targetIndex, ErrorHandler);
		}
		/// <summary>
		/// Moves relative to the current position, chosen by the move type instead of an index.
		/// </summary>
		protected override MovePivotFieldItemCommandBase<ModelPivotFieldReference> CreateMoveCommand(CYMENEX.SyvoRia.Model.PivotItemMoveType moveType) {
			return new MovePivotFieldReferenceCommand(ParentTable.ModelItem, ModelCollection, ReferenceIndex, moveType, ErrorHandler);
		}
	}
	/// <summary>
	/// Follows the same pattern for page fields and also implements the field reference base
	/// interface.
	/// </summary>
	class NativePivotPageField : ApiPivotPageFieldBase, CYMENEX.Spreadsheet.PivotPageField, IApiPivotFieldReferenceBase {
		public NativePivotPageField(NativePivotPageFieldCollection nativeCollection, ModelPivotPageField modelPageField)
			: base(nativeCollection, modelPageField) {
		}
		/// <summary>
		/// Uses the page-field move command, so the move applies to the page field collection.
		/// </summary>
		protected override MovePivotFieldItemCommandBase<ModelPivotPageField> CreateMoveCommand(int targetIndex) {
			return new MovePivotPageFieldCommand(ParentTable.ModelItem, ModelCollection, ReferenceIndex, targetIndex, ErrorHandler);
		}
		protected override MovePivotFieldItemCommandBase<ModelPivotPageField> CreateMoveCommand(CYMENEX.SyvoRia.Model.PivotItemMoveType moveType) {
			return new MovePivotPageFieldCommand(ParentTable.ModelItem, ModelCollection, ReferenceIndex, moveType, ErrorHandler);
		}
	}
}
