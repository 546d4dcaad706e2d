/*
 * A handler can replace the adorners for an item by assigning Adorners.
 */
using System.Collections.Generic;
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomItemAdornersEventArgs {
		IDiagramItem Item { get; }
		IEnumerable<IAdorner> Adorners { get; set; }
	}
}
