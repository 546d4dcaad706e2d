/*
 * Exposes a sheet's model header/footer options through the WorksheetHeaderFooterOptions API. Flag
 * properties read and write the model directly after a validity check. Each of the six
 * header/footer objects is created on first access and cached in a field. The class listens for
 * header/footer pictures being removed and tells the matching header/footer to drop its picture.
 * When validity changes, it stops listening and passes the new state to whichever of the six
 * children exist.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System;
namespace CYMENEX.SyvoRia.API.Native.Implementation {
	internal class NativeWorksheetHeaderFooterOptions : NativeObjectBase, WorksheetHeaderFooterOptions {
		readonly HeaderFooterOptions modelHeaderFooter;
		/// <summary>
		/// These six fields stay null until their property is first read, or until a picture is
		/// removed from that header/footer.
		/// </summary>
		NativeWorksheetHeaderFooter oddHeader;
		NativeWorksheetHeaderFooter oddFooter;
		NativeWorksheetHeaderFooter evenHeader;
		NativeWorksheetHeaderFooter evenFooter;
		NativeWorksheetHeaderFooter firstHeader;
		NativeWorksheetHeaderFooter firstFooter;
		readonly NativeWorkbook nativeWorkbook;
		readonly InternalSheetBase sheetBase;
		internal static NativeHeaderFooterType ModelToNativeType(HeaderFooterType modelType, HeaderFooterSection section) {
			// The model type value is shifted down by six for each section. For example, a model
			// value of 8 in section 1 gives a native value of 2. NativeToModelType below reverses
			// this.
			return (NativeHeaderFooterType)((int)modelType - (int)section * 6);
		}
		internal static HeaderFooterType NativeToModelType(NativeHeaderFooterType nativeType, HeaderFooterSection section) {
			return (HeaderFooterType)((int)nativeType + (int)section * 6);
		}
		public NativeWorksheetHeaderFooterOptions(HeaderFooterOptions modelHeaderFooter, NativeWorkbook nativeWorkbook, InternalSheetBase sheetBase) {
			// Only these two arguments are checked. sheetBase is stored as given and passed on to
			// every child object.
			Guard.ArgumentNotNull(modelHeaderFooter, "modelHeaderFooter");
			Guard.ArgumentNotNull(nativeWorkbook, "nativeWorkbook");
			this.modelHeaderFooter = modelHeaderFooter;
			this.nativeWorkbook = nativeWorkbook;
			// This subscription lets picture removals in the model reach the cached native
			// objects. It is undone in SetIsValid.
			this.modelHeaderFooter.Pictures.OnRemove += new HFPictureCollectionRemoveEventHandler(OnRemovePicture);
			this.sheetBase = sheetBase;
		}
		#region WorksheetHeaderFooterOptions Members
		public bool AlignWithMargins {
			get {
				// Every member calls CheckValid before touching the model, so a detached object
				// fails on use instead of reading stale data.
				CheckValid();
				return this.modelHeaderFooter.AlignWithMargins;
			}
			set {
				CheckValid();
				this.modelHeaderFooter.AlignWithMargins = value;
			}
		}
		public bool DifferentFirst {
			get {
				CheckValid();
				return this.modelHeaderFooter.DifferentFirst;
			}
			set {
				CheckValid();
				this.modelHeaderFooter.DifferentFirst = value;
			}
		}
		public bool DifferentOddEven {
			get {
				CheckValid();
				return this.modelHeaderFooter.DifferentOddEven;
			}
			set {
				CheckValid();
				this.modelHeaderFooter.DifferentOddEven = value;
			}
		}
		public bool ScaleWithDoc {
			get {
				CheckValid();
				return this.modelHeaderFooter.ScaleWithDoc;
			}
			set {
				CheckValid();
				this.modelHeaderFooter.ScaleWithDoc = value;
			}
		}
		public WorksheetHeaderFooter OddHeader {
			get {
				CheckValid();
				// The object is created once and then reused, so callers always get the same
				// instance for this type.
				if (oddHeader == null)
					oddHeader = CreateNativeObject(NativeHeaderFooterType.OddHeader);
				return oddHeader;
			}
		}
		public WorksheetHeaderFooter OddFooter {
			get {
				CheckValid();
				if (oddFooter == null)
					oddFooter = CreateNativeObject(NativeHeaderFooterType.OddFooter);
				return oddFooter;
			}
		}
		public WorksheetHeaderFooter EvenHeader {
			get {
				CheckValid();
				if (evenHeader == null)
					evenHeader = CreateNativeObject(NativeHeaderFooterType.EvenHeader);
				return evenHeader;
			}
		}
		public WorksheetHeaderFooter EvenFooter {
			get {
				CheckValid();
				if (evenFooter == null)
					evenFooter = CreateNativeObject(NativeHeaderFooterType.EvenFooter);
				return evenFooter;
			}
		}
		public WorksheetHeaderFooter FirstHeader {
			get {
				CheckValid();
				if (firstHeader == null)
					firstHeader = CreateNativeObject(NativeHeaderFooterType.FirstHeader);
				return firstHeader;
			}
		}
		public WorksheetHeaderFooter FirstFooter {
			get {
				CheckValid();
				if (firstFooter == null)
					firstFooter = CreateNativeObject(NativeHeaderFooterType.FirstFooter);
				return firstFooter;
			}
		}
		#endregion
		NativeWorksheetHeaderFooter CreateNativeObject(NativeHeaderFooterType type) {
			return new NativeWorksheetHeaderFooter(modelHeaderFooter, type, nativeWorkbook, sheetBase);
		}
		void OnRemovePicture(object sender, HFPictureCollectionRemoveEventArgs args) {
			// A null args is ignored. Otherwise the removed picture's type gives its section, and
			// the type and section together give the native type, as described in
			// ModelToNativeType.
			if (args != null) {
				HeaderFooterType type = args.Type;
				HeaderFooterSection section = (HeaderFooterSection)HFPicture.GetSection(type);
				NativeHeaderFooterType nativeType = ModelToNativeType(type, section);
				// The lookup goes through the public properties, so the header/footer is created
				// if it has not been accessed yet, and then its picture for that section is
				// invalidated.
				NativeWorksheetHeaderFooter headerFooter = (NativeWorksheetHeaderFooter)GetHeaderFooter(nativeType);
				headerFooter.InvalidatePicture(section);
			}
		}
		WorksheetHeaderFooter GetHeaderFooter(NativeHeaderFooterType nativeType) {
			switch (nativeType) {
				case NativeHeaderFooterType.FirstHeader: return FirstHeader;
				case NativeHeaderFooterType.FirstFooter: return FirstFooter;
				case NativeHeaderFooterType.OddHeader: return OddHeader;
				case NativeHeaderFooterType.OddFooter: return OddFooter;
				case NativeHeaderFooterType.EvenHeader: return EvenHeader;
				case NativeHeaderFooterType.EvenFooter: return EvenFooter;
			}
			// Returns null for any value not matched by the six cases.
			return null;
		}
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			// The handler is removed whether value is true or false, and it is not added back.
			modelHeaderFooter.Pictures.OnRemove -= new HFPictureCollectionRemoveEventHandler(OnRemovePicture);
			// Only children that have already been created are updated. Uncreated ones will be
			// built later, straight from the model.
			if (this.oddHeader != null)
				oddHeader.IsValid = value;
			if (this.oddFooter != null)
				oddFooter.IsValid = value;
			if (this.evenHeader != null)
				evenHeader.IsValid = value;
			if (this.evenFooter != null)
				evenFooter.IsValid = value;
			if (this.firstHeader != null)
				firstHeader.IsValid = value;
			if (this.firstFooter != null)
				firstFooter.IsValid = value;
		}
	}
}
