/*
 * Sets up the entry chain for a slicer cache part. The outer command accepts only a SlicerCache
 * record. That record opens a command that sends BeginSlicerCacheDefinition records to the
 * definition reader and stops at EndSlicerCache.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Import.Xlsb;

	class XlsbSlicerCacheInitialCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.SlicerCache, typeof(XlsbBeginSlicerCacheCommand)));
			return factory;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}

	public class XlsbBeginSlicerCacheCommand : XlsbBeginCommand {
		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.BeginSlicerCacheDefinition, typeof(XlsbBeginSlicerCacheDefinitionCommand)));
			// EndSlicerCache maps to the generic end command, which closes this level of nesting.
			factory.AddCommandInfo(new XlsCommandInfo(XlsbRecordType.EndSlicerCache, typeof(XlsbEndCommand)));
			return factory;
		}
		public override IXlsbCommand GetInstance() {
			return this;
		}

	}
}
