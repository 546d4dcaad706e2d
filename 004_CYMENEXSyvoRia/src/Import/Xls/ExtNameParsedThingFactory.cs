/*
 * Holds a single lazily built factory that ties the one-byte token codes of external-name formulas
 * to token types and their creators. The reader creates tokens from it and the writer gets codes
 * back from it, so both directions share the same table. Double-checked locking on syncRoot builds
 * the instance once.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public static class ExtNameParsedThingFactory {
		static readonly object syncRoot = new object();
		class ExtNameParsedThingFactoryImpl : ParsedThingFactoryBase {
			protected override void InitializeFactory() {
				AddProduct(28, typeof(ParsedThingError), new ParsedThingFactoryBase.ParsedThingErrorCreator());
				AddProduct(0x3a, typeof(ParsedThingRef3dRel), new ParsedThingFactoryBase.ParsedThingRef3dRelCreator());
				AddProduct(0x3b, typeof(ParsedThingArea3dRel), new ParsedThingFactoryBase.ParsedThingArea3dRelCreator());
				AddProduct(0x3c, typeof(ParsedThingErr3d), new ParsedThingFactoryBase.ParsedThingErr3dCreator());
				AddProduct(0x3d, typeof(ParsedThingAreaErr3d), new ParsedThingFactoryBase.ParsedThingAreaErr3dCreator());
			}
		}
		static ExtNameParsedThingFactoryImpl instance;
		public static IParsedThingFactory Instance {
			get {
				if(instance == null) {
					lock(syncRoot) {
						if(instance == null)
							instance = new ExtNameParsedThingFactoryImpl();
					}
				}
				return instance;
			}
		}
	}
}
