/*
 * Two abstract bases for adorner element settings, one storing values and one storing defaults
 * tied to a parent property set; on dispose both empty and drop their property and default-value
 * bags before base disposal runs.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.VisualEffects;

namespace CYMENEX.Utils.VisualEffects {
	public abstract class AdornerElementProperties : BaseProperties {
		#region Dispose
		protected override void OnDispose() {
			propertyBag.Clear();
			defaultValueBag.Clear();
			this.propertyBag = this.defaultValueBag = null;
			base.OnDispose();
		}
		#endregion #Dispose
	}
	public abstract class AdornerElementDefaultProperties : BaseDefaultProperties {
		public AdornerElementDefaultProperties(IBaseProperties parentProperties)
			: base(parentProperties) {
		}
		[Browsable(false)]
		public AdornerElementProperties ParentProperties { get { return base.ParentProperties as AdornerElementProperties; } }
		public virtual bool EnsureParentProperties(AdornerElementProperties parentProperties) {
			return base.EnsureParentProperties(parentProperties);
		}
		#region Dispose
		/// <summary>
		/// Detaching from the parent goes through the virtual EnsureParentProperties with null, so
		/// overrides also see the release, and it happens before the bags are set to null.
		/// </summary>
		protected override void OnDispose() {
			this.propertyBag.Clear();
			this.defaultValueBag.Clear();
			EnsureParentProperties(null);
			this.propertyBag = this.defaultValueBag = null;
			base.OnDispose();
		}
		#endregion #Dispose
	}
}
