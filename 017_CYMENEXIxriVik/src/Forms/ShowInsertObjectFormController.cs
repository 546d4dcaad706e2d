/*
 * Collects the choices made on an insert-object form and hands them to the control's InsertObject
 * command.
 */
namespace CYMENEX.IxriVik.Forms {
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;

#region ShowInsertObjectFormControllerParameters
	public class ShowInsertObjectFormControllerParameters : FormControllerParameters {
		internal ShowInsertObjectFormControllerParameters(IRichEditControl control)
			: base(control) {
		}
	}
	#endregion
	#region ShowInsertObjectFormController
	public class ShowInsertObjectFormController : FormController {
		#region Fields
		readonly ShowInsertObjectFormControllerParameters controllerParameters;
		#endregion
		public ShowInsertObjectFormController(ShowInsertObjectFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			this.controllerParameters = controllerParameters;
		}
		public ShowInsertObjectFormControllerParameters SourceParameters { get { return this.controllerParameters; } }
		/// <summary>
		/// True only when ProgId and FileName are non-empty and IconImage is set; LinkToFile and
		/// DisplayAsIcon do not affect it.
		/// </summary>
		public bool CanApplyChanges { get { return !string.IsNullOrEmpty(this.ProgId) && !string.IsNullOrEmpty(this.FileName) && this.IconImage != null; } }
		public string ProgId { get; set; }
		public string FileName { get; set; }
		public Image IconImage { get; set; }
		public bool LinkToFile { get; set; }
		public bool DisplayAsIcon { get; set; }
		/// <summary>
		/// Does not consult CanApplyChanges: the five values are copied onto the command as they
		/// are, and then it runs. The cast throws InvalidCastException if the control returns a
		/// command of another type for InsertObject.
		/// </summary>
		public override void ApplyChanges() {
			InsertObjectCommand command = (InsertObjectCommand)SourceParameters.Control.CreateCommand(RichEditCommandId.InsertObject);
			command.IconImage = this.IconImage;
			command.FileName = this.FileName;
			command.LinkToFile = this.LinkToFile;
			command.DisplayAsIcon = this.DisplayAsIcon;
			command.ProgId = this.ProgId;
			command.Execute();
		}
	}
	#endregion
}
