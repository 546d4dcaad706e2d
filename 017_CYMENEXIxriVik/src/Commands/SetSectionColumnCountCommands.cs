/*
 * Defines three menu commands that set a section to one, two or three columns. Each subclass
 * supplies only constants: a fixed ActualColumnCount, a command Id, string resource ids for the
 * caption and description, and an image resource name. Each constructor passes the control
 * straight to SetSectionColumnCountCommandBase, and all behaviour beyond these overrides is
 * inherited from it. None of the classes keeps state of its own.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native.Implementation;
using ComponentModel = System.ComponentModel;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Ruler;
namespace CYMENEX.IxriVik.Commands {
	#region SetSectionOneColumnCommand
	/// <summary>
	/// The one-column command. Its Id, string ids, image name and count must all refer to the same
	/// option, since nothing here checks that they agree.
	/// </summary>
	public class SetSectionOneColumnCommand : SetSectionColumnCountCommandBase {
		public SetSectionOneColumnCommand(IRichEditControl control)
			: base(control) {
		}
		#region MenuCaptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionOneColumnCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionOneColumn; } }
		#endregion
		#region DescriptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionOneColumnDescription; } }
		#endregion
		#region ActualColumnCount
		/// <summary>
		/// The column count this command applies. It is 1 here and 2 and 3 in the sibling classes,
		/// and it is the only value that differs in effect between them.
		/// </summary>
		protected internal override int ActualColumnCount { get { return 1; } }
		#endregion
		#region Id
		[ComponentModel.Description("Gets the ID of the SetSectionOneColumnCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionOneColumn; } }
		#endregion
		#region ImageName
		/// <summary>
		/// The image is named by a plain string, so a misspelled name compiles without error.
		/// </summary>
		[ComponentModel.Description("Gets the name of the resource image corresponding to SetSectionOneColumnCommand.")]
		public override string ImageName { get { return "ColumnsOne"; } }
		#endregion
	}
	#endregion
	#region SetSectionTwoColumnsCommand
	/// <summary>
	/// The two-column command, with the same constant overrides as the one-column command.
	/// </summary>
	public class SetSectionTwoColumnsCommand : SetSectionColumnCountCommandBase {
		public SetSectionTwoColumnsCommand(IRichEditControl control)
			: base(control) {
		}
		#region MenuCaptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionTwoColumnsCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionTwoColumns; } }
		#endregion
		#region DescriptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionTwoColumnsDescription; } }
		#endregion
		#region ActualColumnCount
		/// <summary>
		/// Fixed at 2, which matches the SetSectionTwoColumns Id and string ids below.
		/// </summary>
		protected internal override int ActualColumnCount { get { return 2; } }
		#endregion
		#region Id
		[ComponentModel.Description("Gets the ID of the SetSectionTwoColumnsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionTwoColumns; } }
		#endregion
		#region ImageName
		/// <summary>
		/// The name follows the same Columns-plus-count pattern used by the sibling commands.
		/// </summary>
		[ComponentModel.Description("Gets the name of the resource image corresponding to SetSectionTwoColumnsCommand.")]
		public override string ImageName { get { return "ColumnsTwo"; } }
		#endregion
	}
	#endregion
	#region SetSectionThreeColumnsCommand
	/// <summary>
	/// The three-column command and the highest count defined in this file. A further count would
	/// need its own subclass with its own id, string ids and image name.
	/// </summary>
	public class SetSectionThreeColumnsCommand : SetSectionColumnCountCommandBase {
		public SetSectionThreeColumnsCommand(IRichEditControl control)
			: base(control) {
		}
		#region MenuCaptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a menu caption corresponding to SetSectionThreeColumnsCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionThreeColumns; } }
		#endregion
		#region DescriptionStringId
		[ComponentModel.Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetSectionThreeColumnsDescription; } }
		#endregion
		#region ActualColumnCount
		/// <summary>
		/// Fixed at 3, which matches the SetSectionThreeColumns Id and string ids.
		/// </summary>
		protected internal override int ActualColumnCount { get { return 3; } }
		#endregion
		#region Id
		[ComponentModel.Description("Gets the ID of the SetSectionThreeColumnsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetSectionThreeColumns; } }
		#endregion
		#region ImageName
		[ComponentModel.Description("Gets the name of the resource image corresponding to SetSectionThreeColumnsCommand.")]
		public override string ImageName { get { return "ColumnsThree"; } }
		#endregion
	}
	#endregion
}
