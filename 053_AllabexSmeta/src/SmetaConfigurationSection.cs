/*
 * Platform configuration for Smeta that fixes three settings instead of reading them from
 * configuration.
 */
using Allabex.Core.Configuration;
using Allabex.Core.Utils.TypeConverters;
using System.ComponentModel;

namespace Allabex.Smeta
{
    public class SmetaConfigurationSection : PlatformConfigSection
    {
        /// <summary>
        /// Always false. Browsable(false) and ReadOnly(true) hide it from a property grid and lock
        /// it there.
        /// </summary>
        [DisplayName("Панель инструментов навигатора")]
        [Description("Показывать панель инструментов навигатора")]
        [Category("Разное")]
        [TypeConverter(typeof(BooleanTypeConverter))]
        [Browsable(false)]
        [ReadOnly(true)]
        public override bool NavigatorToolbarEnabled => false;

        /// <summary>
        /// Always true, and hidden from a property grid.
        /// </summary>
        [Browsable(false)]
        public override bool UseMessageManager => true;

        public override string UpdAdminSpName => "APPUPDATE_ADMINSP";
    }
}
