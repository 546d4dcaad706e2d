/*
 * Holds one designer option, the loading behavior for object data sources, and exposes it to
 * property editing through a converter type named by string.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.DataAccess;
using CYMENEX.DataAccess.UI.Design;


namespace CYMENEX.DataAccess.UI.Design
{
    [TypeConverter("CYMENEX.DataAccess.Design.DataSourceOptionsContainerTypeConverter, CYMENEX.DataAccess.Design")]
    public class DataSourceOptionsContainer
    {
        public DataSourceOptionsContainer(){
            this.ObjectDataSourceLoadingBehavior=default(DocumentLoadingBehavior);
        }
        
        [DefaultValue(default(DocumentLoadingBehavior))]
        [Description("Specifies whether to trust the object data sources available in the end-user application.")]
        public DocumentLoadingBehavior ObjectDataSourceLoadingBehavior { get; set; }

        
        /// <summary>
        /// Restores the same default that the constructor sets and DefaultValue declares, so the
        /// property shows as unmodified afterwards.
        /// </summary>
        public void Reset(){
            this.ObjectDataSourceLoadingBehavior=default(DocumentLoadingBehavior);
        }
    }
}
