/*
 * Singleton provider whose only job is to create a DefaultTemplateSelectorContainer as the root
 * control. The base class then wraps that control and searches it for the selector and
 * template-container parts.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Filtering.Templates;
namespace CYMENEX.XtraEditors.Filtering
{
    using CYMENEX.Utils.Filtering.Internal;

    public class DefaultCustomUIFiltersTemplateSelectorContainerProvider : CustomUIFiltersTemplateSelectorContainerProviderBase
    {
        public static readonly ICustomUIFiltersTemplateSelectorContainerProvider Instance = new DefaultCustomUIFiltersTemplateSelectorContainerProvider();

        private DefaultCustomUIFiltersTemplateSelectorContainerProvider() { }

        public override Control CreateTemplateSelectorContainer()
        {
            return new DefaultTemplateSelectorContainer();
        }
    }
}
