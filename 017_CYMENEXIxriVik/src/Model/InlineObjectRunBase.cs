/*
 * Base for inline object runs whose size is kept in a properties object that the subclass builds
 * from the paragraph's piece table. ActualSize reads and writes through that object.
 * SetActualUncroppedSizeInternal crops a full size by SourceRect and stores the result inside one
 * document update.
 */
using CYMENEX.Office;
using System.Drawing;
namespace CYMENEX.IxriVik.Model
{
	#region InlineObjectRunBase<T> (abstract class)
	public abstract class InlineObjectRunBase<T> : InlineObjectRun
		where T : InlineObjectInfo, ICloneable<T>, ISupportsCopyFrom<T>
	{
		readonly InlineObjectProperties<T> properties;
		protected InlineObjectRunBase(Paragraph paragraph, Size originalSize)
			: base(paragraph, originalSize)
		{
			// CreateProperties is called from the base constructor, so it runs before any derived
			// constructor body.
			this.properties = CreateProperties(paragraph.PieceTable);
		}
		#region Properties
		public override Size ActualSize
		{
			get { return Properties.ActualSize; }
			set
			{
				// The Properties setter is not called when the size is unchanged.
				if (ActualSize == value)
					return;
				Properties.ActualSize = value;
			}
		}
		public void SetActualUncroppedSizeInternal(Size actualSize)
		{
			DocumentModel documentModel = Paragraph.DocumentModel;
			documentModel.BeginUpdate();
			try
			{
				// Example: a size of 1000×500 with SourceRect Left=10000 and other edges 0 gives
				// 900×500.
				ActualSize = SourceRect.GetActualRect(actualSize).Size;
			}
			finally
			{
				documentModel.EndUpdate();
			}
		}
		protected internal InlineObjectProperties<T> Properties { get { return properties; } }
		#endregion
		protected internal abstract InlineObjectProperties<T> CreateProperties(PieceTable pieceTable);
	}
	#endregion
}
