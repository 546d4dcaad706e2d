/*
 * Lists the notifications a preview control receives from the collection editor: collection
 * changing and changed, item property changes and selection changes, alongside the Control it
 * shows.
 */
using System.Windows.Forms;
using CYMENEX.Utils.Design.Internal;
namespace CYMENEX.Utils.Design {
	public interface IDXCollectionEditorPreviewControl {
		Control Control { get; }
		void OnCollectionChanged(CollectionChangedEventArgs args);
		void OnItemChanged(PropertyItemChangedEventArgs args);
		void OnSelectedItemChanged(SelectedItemChangedEventArgs args);
		void OnCollectionChanging(CollectionChangingEventArgs args);
	}
}
