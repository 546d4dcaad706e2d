/*
 * Autofac module that wires up the Smeta add-in. It registers the startup extension, a data source
 * provider and the Budget and FileArchive modules. Once the container is built, a callback adds
 * the resource assembly, initializes the cache tree and sets up a type-name mapping.
 */
using Autofac;
using Allabex.Budget.Autofac;
using Allabex.Budget.DomainModels.SchedulerTasks.BnkSeek;
using Allabex.Core.DomainModels.CacheTree;
using Allabex.Core.ResourceProvider;
using Allabex.FileArchive.Addin;
using Allabex.Smeta.Addin.Extensions;
using Allabex.Smeta.DomainModels;
using Allabex.Smeta.DomainObjects;
using Allabex.Utilities.Serialization;
using System.Reflection;
using Allabex.Smeta.DomainModels.Triggers;
using Allabex.Smeta.WinViews;

namespace Allabex.Smeta.Addin
{
    public class SmetaSmartModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterBuildCallback(BuildCallback);

            // Single instance, exposed only through the interfaces it implements.
            builder.RegisterType<SmetaStartupExtension>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterInstance(new SmetaDataSourceProvider());
            builder.RegisterModule(new BudgetModule());
            builder.RegisterModule(new FileArchiveModule());

            // Uses Autofac's default lifetime, so each resolution gets a new client.
            builder.RegisterType<BnkSeekClient>().As<IBnkSeekClient>();
        }

        /// <summary>
        /// Runs once after the container is built, so these static registrations are in place
        /// before the add-in runs.
        /// </summary>
        private void BuildCallback(ILifetimeScope container)
        {
            Assembly assembly = typeof(ExcelTasks).Assembly;
            ResourceProvider.AddResourceAssembly(assembly);
            CacheTreeModel.Initialize(typeof(SmetaOutcomeConstants));

            // Maps the DomainControllers type name string to DocsCheckTrigger for
            // TypeSpooferForArrayList.
            TypeSpooferForArrayList.AddMapping(
                SourceType: "Allabex.Smeta.DomainControllers.Tasks.Triggers.DocsCheckTrigger, Allabex.Smeta.DomainControllers", 
                DestinationType: typeof(DocsCheckTrigger));
        }
    }
}
