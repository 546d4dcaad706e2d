namespace CYMENEX.Utils.Filtering {
	using System.Linq;
	using System.Windows.Forms;

	/// <summary>
	/// <para>Provides data for the following events:</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterValueControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterFieldNameControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterConditionControlTemplate"/> event.</para>
	/// </summary>
	/// <remarks>This is an abstract class.</remarks>
	public abstract class FilteringUITemplateEventArgs : System.EventArgs {

		/// <summary>
		/// Initializes a new instance of the <see cref="FilteringUITemplateEventArgs"/> class.
		/// </summary>
		protected FilteringUITemplateEventArgs(string path, Control template) {
			// templateCore is the single store shared by both subclasses. Prepare arguments may
			// replace it, while Customize arguments only expose it.
			PropertyPath = path;
			templateCore = template;
		}

		/// <summary>
		/// <para>Gets the name of a property for which templates are currently being prepared.</para>
		/// </summary>
		public string PropertyPath { get; private set; }

		/// <summary>
		/// <para>Gets the <see cref="Control"/> descendant that represents a template for the control being created by the <see cref="FilteringUIControl"/> control, for example, for the <see cref="FilteringFieldSelectionControl"/> control.</para>
		/// </summary>
		protected System.Windows.Forms.Control templateCore;

		/// <summary>
		/// <para>Gets an object that represents an element within the current template.</para>
		/// </summary>
		/// <typeparam name="TChild">An element type.</typeparam>
		/// <param name="name">An element name.</param>
		/// <returns>An element instance.</returns>
		public TChild GetTemplatedChild<TChild>(string name) where TChild : Control {
			// Searches all nested controls by Name and returns the first match that is a TChild,
			// or null when none matches. It dereferences templateCore, so a Template set to null
			// makes this call throw.
			return templateCore.Controls.Find(name, true).FirstOrDefault(c => c is TChild) as TChild;
		}
	}

	/// <summary>
	/// <para>Provides data for the following events:</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterValueControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterFieldNameControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.PrepareFilterConditionControlTemplate"/> event.</para>
	/// </summary>
	/// <remarks>Unlike the <see cref="FilteringUICustomizeTemplateEventArgs"/> class, you can replace a templated control instance in the event handler.</remarks>
	public class FilteringUIPrepareTemplateEventArgs : FilteringUITemplateEventArgs {

		/// <summary>
		/// Initializes a new instance of the <see cref="FilteringUIPrepareTemplateEventArgs"/> class.
		/// </summary>
		public FilteringUIPrepareTemplateEventArgs(string path, Control template)
			: base(path, template) {

		}

		/// <summary>
		/// <para>Gets or sets the <see cref="Control"/> descendant that represents a template for the control being created by the <see cref="FilteringUIControl"/> control, for example, for the <see cref="FilteringFieldSelectionControl"/> control.</para>
		/// </summary>
		public Control Template {
			// Whatever a Prepare handler assigns here becomes the control that later
			// GetTemplatedChild calls search. The value is not checked for null.
			get { return templateCore; }
			set { templateCore = value; }
		}
	}

	/// <summary>
	/// <para>Provides data for the following events:</para>
	/// <para> * the <see cref="FilteringUIControl.CustomizeFilterControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.CustomizeFilterValueControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.CustomizeFilterFieldNameControlTemplate"/> event;</para>
	/// <para> * the <see cref="FilteringUIControl.CustomizeFilterConditionControlTemplate"/> event.</para>
	/// </summary>
	/// <remarks>Unlike the <see cref="FilteringUIPrepareTemplateEventArgs"/> class, you cannot replace a templated control instance in the event handler.</remarks>
	public class FilteringUICustomizeTemplateEventArgs : FilteringUITemplateEventArgs {

		/// <summary>
		/// Initializes a new instance of the <see cref="FilteringUICustomizeTemplateEventArgs"/> class.
		/// </summary>
		public FilteringUICustomizeTemplateEventArgs(string path, Control template)
			: base(path, template) {

		}

		/// <summary>
		/// <para>Gets an object that represents an editor within the FilteringUIControl. At  runtime, you can set this object's properties to change the editor's customizations.</para>
		/// </summary>
		public Control Template { get { return templateCore; } }
	}
}
