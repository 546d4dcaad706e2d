/*
 * Holds immutable snapshots of a check box's settings and of a form field's settings. Each
 * constructor copies every value from the model info object once, so later changes to that info
 * are not seen. Both constructors throw through Guard when the info is null.
 */
using CYMENEX.Drawing.Printing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyCheckBoxProperties
	public class NativeReadOnlyCheckBoxProperties : ReadOnlyCheckBoxProperties {
		/// <summary>
		/// State and DefaultState are copied as two separate values; neither is derived from the
		/// other.
		/// </summary>
		readonly CheckBoxState state;
		readonly bool defaultState;
		readonly int size;
		readonly CheckBoxSizeMode sizeMode;
		public NativeReadOnlyCheckBoxProperties(CheckBoxPropertiesInfo info) {
			Guard.ArgumentNotNull(info, nameof(info));
			this.state = info.CheckBoxState;
			this.defaultState = info.DefaultState;
			this.size = info.Size;
			this.sizeMode = info.SizeMode;
		}
		public CheckBoxState State { get { return state; } }
		public bool DefaultState { get { return defaultState; } }
		public int Size { get { return size; } }
		public CheckBoxSizeMode SizeMode { get { return sizeMode; } }
	}
	#endregion
	#region NativeReadOnlyFormFieldProperties
	/// <summary>
	/// Each help and status text is kept together with its FormFieldTextType, and the getters
	/// return both unchanged.
	/// </summary>
	public class NativeReadOnlyFormFieldProperties : ReadOnlyFormFieldProperties {
		readonly string name;
		readonly bool enabled;
		readonly bool calculateOnExit;
		readonly FormFieldTextType helpTextType;
		readonly string helpText;
		readonly FormFieldTextType statusTextType;
		readonly string statusText;
		readonly string entryMacro;
		readonly string exitMacro;
		public NativeReadOnlyFormFieldProperties(FormFieldPropertiesInfo info) {
			Guard.ArgumentNotNull(info, nameof(info));
			this.name = info.Name;
			this.enabled = info.Enabled;
			this.calculateOnExit = info.CalculateOnExit;
			this.helpTextType = info.HelpTextType;
			this.helpText = info.HelpText;
			this.statusTextType = info.StatusTextType;
			this.statusText = info.StatusText;
			this.entryMacro = info.EntryMacro;
			this.exitMacro = info.ExitMacro;
		}
		public string Name { get { return name; } }
		public bool Enabled { get { return enabled; } }
		public bool CalculateOnExit { get { return calculateOnExit; } }
		public FormFieldTextType HelpTextType { get { return helpTextType; } }
		public string HelpText { get { return helpText; } }
		public FormFieldTextType StatusTextType { get { return statusTextType; } }
		public string StatusText { get { return statusText; } }
		public string EntryMacro { get { return entryMacro; } }
		public string ExitMacro { get { return exitMacro; } }
	}
	#endregion
}
