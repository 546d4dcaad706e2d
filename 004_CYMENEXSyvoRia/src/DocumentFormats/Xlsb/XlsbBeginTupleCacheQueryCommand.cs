/*
 * Reads one tuple cache query, whose body is a single wide MDX string. Initialize creates a
 * PivotTupleCacheQuery and adds it to the current tuple cache's QueryCache. It points CurrentTuple
 * at the query's Tuples for the member records (231) that follow, and clears CurrentTuples.
 */
namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	using System.IO;
	using CYMENEX.DocumentView.Internal;
	using CYMENEX.SyvoRia.Import;
	using CYMENEX.SyvoRia.Import.Xlsb;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.Office.Utils;

	public class XlsbBeginTupleCacheQueryCommand : XlsbBeginCommand {
		readonly XLWideString mdx = new XLWideString();

		protected override XlsbCommandFactory CreateFactory() {
			XlsbCommandFactory factory = new XlsbCommandFactory();
			factory.AddCommandInfo(new XlsCommandInfo(231, typeof(XlsbBeginTupleCacheEntryMembersCommand)));
			factory.AddCommandInfo(new XlsCommandInfo(238, typeof(XlsbEndCommand)));
			return factory;
		}

		public string Mdx {
			get { return this.mdx.Value; }
			set { this.mdx.Value = value; }
		}

		protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
			this.mdx.Read(reader);
		}

		public override void Initialize(XlsbContentBuilder contentBuilder) {
			PivotTupleCacheQuery query = new PivotTupleCacheQuery();
			query.Mdx = this.Mdx;
			contentBuilder.CurrentTuple = query.Tuples;
			contentBuilder.CurrentPivotCacheInfo.TupleCache.QueryCache.Add(query);
			// Clearing CurrentTuples keeps a set's tuple list, stored by an earlier set record,
			// from staying current while this query's records are read.
			contentBuilder.CurrentTuples = null;
		}

		protected override void WriteCore(BinaryWriter writer) {
			this.mdx.Write(writer);
		}

		protected override int GetSize() {
			return this.mdx.Size;
		}

		public override IXlsbCommand GetInstance() {
			return this;
		}
	}
}
