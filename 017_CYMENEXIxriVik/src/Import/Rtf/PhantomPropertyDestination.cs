/*
 * Reads on/off values for the phantom math object that is current when each destination is
 * created, setting Show, Transparent or one of the zero ascent, descent and width flags. The base
 * class finds the target and parses the text, and each subclass only picks the property that
 * SetValue writes.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region PhantomPropertyDestinationBase
	public abstract class PhantomPropertyDestinationBase : PropertiesDestinationBase {
		 /// <summary>
		 /// Null when there is no current math tag or when its object is not a PhantomFunction.
		 /// </summary>
		 readonly PhantomFunction phantom;
		public PhantomPropertyDestinationBase(RtfImporter importer)
			: base(importer) {
			this.phantom = Importer.CurrentMathTag?.MathObject as PhantomFunction;
		}
		protected abstract void SetValue(bool val);
		protected PhantomFunction Phantom { get { return phantom; } }
		/// <summary>
		/// IsOn(text) is applied only when a phantom was found; otherwise the value is dropped
		/// quietly. This lets subclasses use Phantom in SetValue without a null check.
		/// </summary>
		protected override void ProcessTextCore(string text) {
			if (phantom != null)
				SetValue(IsOn(text));
		}
	}
	#endregion
	#region PhantomShowPropertyDestination
	public class PhantomShowPropertyDestination : PhantomPropertyDestinationBase {
		public PhantomShowPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The clone looks the phantom up again from the importer's current math tag instead of
		/// copying the field, so it targets whatever phantom is current at cloning time.
		/// </summary>
		protected override DestinationBase CreateClone() {
			return new PhantomShowPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Phantom.Show = val;
		}
	}
	#endregion
	#region PhantomTrasparentPropertyDestination
	public class PhantomTrasparentPropertyDestination : PhantomPropertyDestinationBase {
		public PhantomTrasparentPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new PhantomTrasparentPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Phantom.Transparent = val;
		}
	}
	#endregion
	#region PhantomZeroAscPropertyDestination
	public class PhantomZeroAscPropertyDestination : PhantomPropertyDestinationBase {
		public PhantomZeroAscPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new PhantomZeroAscPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Phantom.PhantomZeroAscent = val;
		}
	}
	#endregion
	#region PhantomZeroDescPropertyDestination
	public class PhantomZeroDescPropertyDestination : PhantomPropertyDestinationBase {
		public PhantomZeroDescPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new PhantomZeroDescPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Phantom.PhantomZeroDescent = val;
		}
	}
	#endregion
	#region PhantomZeroWidthPropertyDestination
	public class PhantomZeroWidthPropertyDestination : PhantomPropertyDestinationBase {
		public PhantomZeroWidthPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new PhantomZeroWidthPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			Phantom.PhantomZeroWidth = val;
		}
	}
	#endregion
}
