/*
 * Two begin commands that only define how volatile-dependency records nest. The initial command
 * accepts just the begin-volatile-dependencies record. That record in turn accepts dependency-type
 * records and its own end record. Neither class reads or writes data of its own, and each
 * GetInstance returns the same object.
 */
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xls;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbVolatileDependenciesInitialCommand
	class XlsbVolatileDependenciesInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtBeginVolatileDependencies, typeof(XlsbBeginVolatileDependenciesCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
	#region XlsbBeginVolatileDependenciesCommand
	public class XlsbBeginVolatileDependenciesCommand : XlsbBeginCommand {
		/// <summary>
		/// Dependency-type records are handed on to their own command, and
		/// BrtEndVolatileDependencies closes this level.
		/// </summary>
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtBeginVolatileDependencyType, typeof(XlsbBeginVolatileDependencyTypeCommand)));
			factory.AddCommandInfo(new XlsCommandInfo((int)XlsbCommandCode.BrtEndVolatileDependencies, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
	#endregion
}
