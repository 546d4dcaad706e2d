/*
 * Fluent builders for the editor's view options. ViewsSettingsBuilder sets the view type and
 * exposes one nested builder for the simple view and one for the print layout view, and the simple
 * view builder in turn owns a paddings builder. Each nested builder is created once, in its
 * parent's constructor, around the matching settings sub-object. Configure callbacks therefore
 * edit the same objects the parent holds.
 */
using System;
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    public class ViewsSettingsBuilder
    {
        protected ViewSettings Settings { get; }
        protected SimpleViewSettingsBuilder SimpleViewSettingsBuilder { get; }
        protected PrintLayoutViewSettingsBuilder PrintLayoutViewSettingsBuilder { get; }

        internal ViewsSettingsBuilder(ViewSettings settings)
        {
            Settings = settings;
            SimpleViewSettingsBuilder = new SimpleViewSettingsBuilder(Settings.SimpleViewSettings);
            PrintLayoutViewSettingsBuilder = new PrintLayoutViewSettingsBuilder(Settings.PrintLayoutViewSettings);
        }

        public ViewsSettingsBuilder ViewType(ViewType viewType)
        {
            Settings.ViewType = viewType;
            return this;
        }

        /// <summary>
        /// The callback runs at once on the single nested builder, so several SimpleView calls all
        /// edit the same settings.
        /// </summary>
        public ViewsSettingsBuilder SimpleView(Action<SimpleViewSettingsBuilder> configure)
        {
            configure(SimpleViewSettingsBuilder);
            return this;
        }

        public ViewsSettingsBuilder PrintLayoutView(Action<PrintLayoutViewSettingsBuilder> configure)
        {
            configure(PrintLayoutViewSettingsBuilder);
            return this;
        }
    }

    public class SimpleViewSettingsBuilder
    {
        protected SimpleViewSettings Settings { get; }

        protected SimpleViewPaddingsBuilder SimpleViewPaddingsBuilder { get; }

        internal SimpleViewSettingsBuilder(SimpleViewSettings settings)
        {
            Settings = settings;
            SimpleViewPaddingsBuilder = new SimpleViewPaddingsBuilder(Settings.Paddings);
        }

        public SimpleViewSettingsBuilder Paddings(Action<SimpleViewPaddingsBuilder> configure)
        {
            configure(SimpleViewPaddingsBuilder);
            return this;
        }

        /// <summary>
        /// The value is nullable, so passing null replaces an earlier width with no value.
        /// </summary>
        public SimpleViewSettingsBuilder FixedWidth(int? value)
        {
            Settings.FixedWidth = value;
            return this;
        }
    }
    
    public class SimpleViewPaddingsBuilder
    {
        protected SimpleViewPaddings Paddings { get; }

        internal SimpleViewPaddingsBuilder(SimpleViewPaddings paddings)
        {
            Paddings = paddings;
        }

        public SimpleViewPaddingsBuilder All(int value)
        {
            Paddings.All = value;
            return this;
        }

        /// <summary>
        /// No padding setter checks its value, so negative numbers are passed on unchanged.
        /// </summary>
        public SimpleViewPaddingsBuilder Left(int value)
        {
            Paddings.Left = value;
            return this;
        }

        public SimpleViewPaddingsBuilder Right(int value)
        {
            Paddings.Right = value;
            return this;
        }

        public SimpleViewPaddingsBuilder Top(int value)
        {
            Paddings.Top = value;
            return this;
        }

        public SimpleViewPaddingsBuilder Bottom(int value)
        {
            Paddings.Bottom = value;
            return this;
        }
    }
    
    public class PrintLayoutViewSettingsBuilder
    {
        protected PrintLayoutViewSettings Settings { get; }

        internal PrintLayoutViewSettingsBuilder(PrintLayoutViewSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Sets only the horizontal ruler flag of the print layout view.
        /// </summary>
        public PrintLayoutViewSettingsBuilder ShowHorizontalRuler(bool value)
        {
            Settings.ShowHorizontalRuler = value;
            return this;
        }
    }
}
