/*
 * Holds a named SVG skin color: a color value plus a skin color id, base skin color id, opacity,
 * tone delta, rotation angle and an optional gradient. Every property setter goes through
 * SetValue, which stores the value and raises PropertyChanged only when the value differs and no
 * BeginUpdate lock is open. The color given at construction is kept as a default, so
 * ShouldSerialize tells whether Value has moved away from it and Reset puts it back. Every
 * constructor, the copy constructor included, increments the shared SkinCounters.SvgColorCounter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.Extensions;
namespace CYMENEX.Utils.Svg {
	[DebuggerDisplay("SvgColor(Name={Name}, Color={Value})")]
	public class SvgColor: INotifyPropertyChanged {
		string nameCore, skinColorIdCore, baseSkinColorIdCore;
		Color valueCore;
		/// <summary>
		/// Baseline for ShouldSerialize and Reset. Setting Value never changes it; only
		/// construction or Clone assigns it.
		/// </summary>
		Color defaultColor;
		double opacityCore;
		double toneDeltaCore;
		bool useToneDeltaCore;
		SvgGradient gradientCore;
		int rotationAngleCore;
		/// <summary>
		/// Nesting depth of BeginUpdate calls. Notifications are suppressed while it is not zero.
		/// </summary>
		int lockUpdateCore;
		public SvgColor(string name, Color value) : this(name, value, string.Empty) { }
		/// <summary>
		/// Gradient-only color: Value and the default are Color.Empty, with opacity 1, tone delta
		/// 0, tone delta enabled and rotation 90.
		/// </summary>
		public SvgColor(string name, SvgGradient gradient)
				: this(name, Color.Empty, "", 1d, 0, true, 90, gradient) { }
		public SvgColor(string name, Color value, string skinColorId) : this(name, value, skinColorId, 1d) { }
		public SvgColor(string name, Color value, string skinColorId, double opacity) : this(name, value, skinColorId, opacity, 0d) { }
		public SvgColor(string name, Color value, string skinColorId, double opacity, double toneDelta) : this(name, value, skinColorId, opacity, toneDelta, true) { }
		public SvgColor(string name, Color value, string skinColorId, double opacity, double toneDelta, bool useToneDelta) : this(name, value, skinColorId, opacity, toneDelta, useToneDelta, 90) { }
		public SvgColor(string name, Color value, string skinColorId, double opacity, double toneDelta, bool useToneDelta, int rotationAngle)
			: this(name, value, skinColorId, opacity, toneDelta, useToneDelta, rotationAngle, null) {
		}
		public SvgColor(string name, Color value, string skinColorId, double opacity, double toneDelta, bool useToneDelta, int rotationAngle, SvgGradient gradient)
			: this(name, value, skinColorId, opacity, toneDelta, useToneDelta, rotationAngle, gradient, string.Empty) { }
		/// <summary>
		/// Every public constructor chain ends here, so each new instance is counted exactly once.
		/// </summary>
		public SvgColor(string name, Color value, string skinColorId, double opacity, double toneDelta, bool useToneDelta, int rotationAngle, SvgGradient gradient, string baseSkinColorId) {
			SkinCounters.SvgColorCounter++;
			this.nameCore = name;
			this.valueCore = value;
			defaultColor = value;
			this.skinColorIdCore = skinColorId;
			this.opacityCore = opacity;
			this.toneDeltaCore = toneDelta;
			this.useToneDeltaCore = useToneDelta;
			this.gradientCore = gradient;
			this.rotationAngleCore = rotationAngle;
			this.baseSkinColorIdCore = baseSkinColorId;
		}
		internal SvgColor(SvgColor source) {
			SkinCounters.SvgColorCounter++;
			this.nameCore = source.nameCore;
			this.valueCore = source.valueCore;
			// The default is taken from the source's current Value, not the source's default. A
			// copy of a changed color therefore reports ShouldSerialize false until it changes
			// again.
			defaultColor = source.valueCore;
			this.skinColorIdCore = source.skinColorIdCore;
			this.opacityCore = source.opacityCore;
			this.toneDeltaCore = source.toneDeltaCore;
			this.useToneDeltaCore = source.useToneDeltaCore;
			this.gradientCore = (SvgGradient)MayBe.Get<SvgGradient, SvgElement>(source.gradientCore, x => x.DeepCopy(null), null);
			this.rotationAngleCore = source.rotationAngleCore;
			this.baseSkinColorIdCore = source.baseSkinColorIdCore;
		}
		[DefaultValue("")]
		public string Name {
			get { return nameCore; }
			set { this.SetValue(ref nameCore, value, "Name"); }
		}
		public Color Value {
			get { return valueCore; }
			set { this.SetValue(ref valueCore, value, "Value"); }
		}
		[DefaultValue("")]
		public string BaseSkinColorId {
			get { return baseSkinColorIdCore; }
			set { this.SetValue(ref baseSkinColorIdCore, value, "BaseSkinColorId"); }
		}
		[DefaultValue("")]
		public string SkinColorId {
			get { return skinColorIdCore; }
			set { this.SetValue(ref skinColorIdCore, value, "SkinColorId"); }
		}
		[DefaultValue(1.0), EditorBrowsable(EditorBrowsableState.Never)]
		public double Opacity {
			get { return opacityCore; }
			set { this.SetValue(ref opacityCore, value, "Opacity"); }
		}
		[DefaultValue(0.0), EditorBrowsable(EditorBrowsableState.Advanced)]
		public double ToneDelta {
			get { return toneDeltaCore; }
			set { this.SetValue(ref toneDeltaCore, value, "ToneDelta"); }
		}
		[DefaultValue(true), EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool UseToneDelta {
			get { return useToneDeltaCore; }
			set { this.SetValue(ref useToneDeltaCore, value, "UseToneDelta"); }
		}
		[DefaultValue(true), EditorBrowsable(EditorBrowsableState.Advanced)]
		public SvgGradient Gradient {
			get { return gradientCore; }
			set { this.SetValue(ref gradientCore, value, "Gradient"); }
		}
		[DefaultValue(90), EditorBrowsable(EditorBrowsableState.Never)]
		public int RotationAngle {
			get { return rotationAngleCore; }
			set { this.SetValue(ref rotationAngleCore, value, "RotationAngle"); }
		}
		public event PropertyChangedEventHandler PropertyChanged;
		protected void SetValue<T>(ref T field, T value, string propertyName) {
			// If the new value equals the stored one, no event is raised. For Gradient, the result
			// depends on SvgGradient's Equals.
			if(object.Equals(field, value)) return;
			field = value;
			this.RaisePropertyChanged(propertyName);
		}
		void RaisePropertyChanged(string propertyName) {
			// Notifications suppressed here are dropped, not queued, so EndUpdate raises nothing
			// for changes made during the lock.
			if(lockUpdateCore != 0) return;
			if(this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		public void BeginUpdate() {
			lockUpdateCore++;
		}
		public void EndUpdate() {
			// Calls must pair with BeginUpdate, because the count is only compared with zero.
			lockUpdateCore--;
		}
		public virtual SvgColor Clone() {
			// Unlike the copy constructor, this keeps the source's defaultColor, so
			// ShouldSerialize and Reset behave on the clone as on the original.
			return new SvgColor(Name, Value, SkinColorId, Opacity, ToneDelta, UseToneDelta, RotationAngle, (SvgGradient)MayBe.Get<SvgGradient, SvgElement>(Gradient, x => x.DeepCopy(null), null)) { defaultColor = this.defaultColor, BaseSkinColorId = baseSkinColorIdCore };
		}
		public bool ShouldSerialize() {
			// Color equality also compares name and known-color state, so Color.Red and
			// Color.FromArgb(255, 0, 0) count as different here.
			return Value != defaultColor;
		}
		public void Reset() {
			// This goes through the setter, so it raises PropertyChanged for "Value" when the
			// color actually changes and no lock is open.
			Value = defaultColor;
		}
	}
}
