/*
 * Hands out data source builders, each newly created and bound to the context the factory
 * received.
 */
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    public class DataSourceFactory
    {
        /// <summary>
        /// Set only in the constructor, so every builder from this factory gets the same context.
        /// </summary>
        private SettingsOwnerContext context;

        public DataSourceFactory(SettingsOwnerContext context)
        {
            this.context = context;
        }
        public ArrayDataSourceBuilder Array() 
        {
            return new ArrayDataSourceBuilder(context);
        }

        public StaticJsonDataSourceBuilder StaticJson() 
        {
            return new StaticJsonDataSourceBuilder(context); 
        }
    }
}
