/*
 * Defines the insert-sum command as a thin specialization of the aggregate-function command,
 * supplying the function name, caption and description ids, command id and images.
 */
using CYMENEX.SyvoRia.Localization;
 
 
 
 
namespace CYMENEX.SyvoRia.Commands {
	#region FunctionsInsertSumCommand
	public class FunctionsInsertSumCommand : FunctionsSpecificAggregateFunctionCommand {
		/// <summary>
		/// The "SUM" string is handed to the base class, which builds the aggregate formula with
		/// it.
		/// </summary>
		public FunctionsInsertSumCommand(ISpreadsheetControl control) : base(control, "SUM") { }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FunctionsInsertSum; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FunctionsInsertSumDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FunctionsInsertSum; } }
		public override string ImageName { get { return "FunctionSum"; } }
		protected override string SvgImageName => "AutoSum"; 
	}
	#endregion
}
