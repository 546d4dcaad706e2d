/*
 * Each checker state looks at the iterator's current position and either returns one document
 * element of its kind or null. The three field-part states get the current field and return null
 * when there is none, or when the base helpers report the field's start or end as cut. The check
 * box state wraps the current run's stored property info into read-only objects. The note
 * composites ask a reference checker first and then an empty-reference checker, returning the
 * first non-null result.
 */
namespace CYMENEX.IxriVik.API.Native {
	using CYMENEX.IxriVik.API.Native.Implementation;
	using CYMENEX.IxriVik.Model;
	#region FieldCodeStartRunCheckerState
	class FieldCodeStartRunCheckerState : FieldPartRunCheckerStateBase {
		public FieldCodeStartRunCheckerState()
			: base(DocumentElementType.FieldCodeStart) {
		}
		/// <summary>
		/// A code start only needs the field's end to be intact, so the start-cut test that the
		/// code-end state applies is left out here.
		/// </summary>
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState) {
			Field field = iteratorState.GetCurrentField();
			if (field == null || IsFieldEndCutted(field, iteratorState))
				return null;
			return new DocumentFieldCodeStart(iteratorState.IntCurrentPosition, field);
		}
	}
	#endregion
	#region FieldCodeEndRunCheckerState
	class FieldCodeEndRunCheckerState : FieldPartRunCheckerStateBase {
		public FieldCodeEndRunCheckerState()
			: base(DocumentElementType.FieldCodeEnd) {
		}
		/// <summary>
		/// A code end is produced only when both ends of the field are intact.
		/// </summary>
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState) {
			Field field = iteratorState.GetCurrentField();
			if (field == null || IsFieldStartCutted(field, iteratorState) || IsFieldEndCutted(field, iteratorState))
				return null;
			return new DocumentFieldCodeEnd(iteratorState.IntCurrentPosition);
		}
	}
	#endregion
	#region FieldResultRunCheckerState
	class FieldResultRunCheckerState : FieldPartRunCheckerStateBase {
		public FieldResultRunCheckerState()
			: base(DocumentElementType.FieldResultEnd) {
		}
		/// <summary>
		/// A result end only needs the field's start to be intact; the end-cut test is not applied.
		/// </summary>
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState) {
			Field field = iteratorState.GetCurrentField();
			if (field == null || IsFieldStartCutted(field, iteratorState))
				return null;
			return new DocumentFieldResultEnd(iteratorState.IntCurrentPosition);
		}
	}
	#endregion
	#region CheckBoxRunCheckerState
	class CheckBoxRunCheckerState : SimpleRunCheckerState {
		public CheckBoxRunCheckerState()
			: base(DocumentElementType.CheckBox) {
		}
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState) {
			// Returning null once the iterator is finished stops the cast and property reads below
			// from running.
			if (iteratorState.Finished)
				return null;
			// The cast expects the current run to be a CheckBoxRun; any other run type throws
			// InvalidCastException here.
			CheckBoxRun checkBoxRun = (CheckBoxRun)iteratorState.CurrentRun;
			NativeReadOnlyTextProperties textProperties = iteratorState.GetCurrentRunTextProperties();
			// Both read-only property objects are built from the Info of the run's own property
			// sets.
			NativeReadOnlyFormFieldProperties formFieldProperties = new NativeReadOnlyFormFieldProperties(checkBoxRun.FormFieldProperties.Info);
			NativeReadOnlyCheckBoxProperties checkBoxProperties = new NativeReadOnlyCheckBoxProperties(checkBoxRun.CheckBoxProperties.Info);
			return new DocumentCheckBox(iteratorState.IntCurrentPosition, textProperties, formFieldProperties, checkBoxProperties);
		}
	}
	#endregion
	#region NoteRunCompositeCheckerState
	abstract class NoteRunCompositeCheckerState : RunCheckerStateBase {
		readonly NoteReferenceRunCheckerState referenceRunCheckerState;
		readonly NoteEmptyReferenceRunCheckerState emptyReferenceRunCheckerState;
		protected abstract NoteReferenceRunCheckerState CreateReferenceRunCheckerState();
		protected abstract NoteEmptyReferenceRunCheckerState CreateEmptyReferenceRunCheckerState();
		protected NoteRunCompositeCheckerState(DocumentElementType appropriateElementType)
			: base(appropriateElementType) {
			// The abstract factories run from the base constructor, before any derived constructor
			// body, so overrides must not rely on derived instance fields.
			referenceRunCheckerState = CreateReferenceRunCheckerState();
			emptyReferenceRunCheckerState = CreateEmptyReferenceRunCheckerState();
		}
		/// <summary>
		/// The composite counts as checked when its own base flag is set or both inner checkers are
		/// done; while only one is done, it keeps being asked.
		/// </summary>
		public override bool AlreadyChecked { get { return base.AlreadyChecked || (referenceRunCheckerState.AlreadyChecked && emptyReferenceRunCheckerState.AlreadyChecked); } }
		protected override IDocumentElement CheckCore(DocumentElementType elementType, DocumentIteratorState iteratorState) {
			if (iteratorState.Finished)
				return null;
			// The reference checker goes first, so it wins whenever both inner checkers could
			// return an element.
			if (!referenceRunCheckerState.AlreadyChecked) {
				IDocumentElement result = referenceRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			if (!emptyReferenceRunCheckerState.AlreadyChecked) {
				IDocumentElement result = emptyReferenceRunCheckerState.Check(elementType, iteratorState);
				if (result != null)
					return result;
			}
			// Null here means neither inner checker matched, or both were already checked.
			return null;
		}
	}
	#endregion
	#region FootnoteRunCompositeCheckerState
	class FootnoteRunCompositeCheckerState : NoteRunCompositeCheckerState {
		public FootnoteRunCompositeCheckerState()
			: base(DocumentElementType.FootnoteReference | DocumentElementType.FootnoteEmptyReference) {
		}
		protected override NoteEmptyReferenceRunCheckerState CreateEmptyReferenceRunCheckerState() {
			return new FootnoteEmptyReferenceRunCheckerState();
		}
		protected override NoteReferenceRunCheckerState CreateReferenceRunCheckerState() {
			return new FootnoteReferenceRunCheckerState();
		}
	}
	#endregion
	#region EndnoteRunCompositeCheckerState
	class EndnoteRunCompositeCheckerState : NoteRunCompositeCheckerState {
		public EndnoteRunCompositeCheckerState()
			: base(DocumentElementType.EndnoteReference | DocumentElementType.EndnoteEmptyReference) {
		}
		protected override NoteEmptyReferenceRunCheckerState CreateEmptyReferenceRunCheckerState() {
			return new EndnoteEmptyReferenceRunCheckerState();
		}
		protected override NoteReferenceRunCheckerState CreateReferenceRunCheckerState() {
			return new EndnoteReferenceRunCheckerState();
		}
	}
	#endregion
   }
