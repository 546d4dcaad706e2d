/*
 * Builds the control collection for a document edit form from the model's control schemas.
 * CreateCollection drops some schemas, turns each remaining one into a control through
 * CreateControl, and adds each non-null result together with the model and view. It then hands the
 * whole collection to the shared builder's ConfigureControlCollection for final arrangement.
 * CreateControl makes Smeta-specific containers for three schema types and leaves every other type
 * to the shared builder.
 */
using System.Drawing;
using System.Linq;
using Allabex.Core;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.WinViews.KSControls;

namespace Allabex.Smeta.WinViews.Controls
{
    public static class SmetaControlBuilder
    {
        public static KSControlsCollection CreateCollection(KSWinControlBuilder ksWinControlBuilder, IDocumentEditModel model, IBaseDocumentEditView view, ref Size containerSize, Size formSize, bool useLayout = false)
        {
            var ksControls = new KSControlsCollection();
            // Classic styling is used only when the operating system theme is not active.
            var isClassicStyle = !ApplicationContext.IsOSThemeActive;

            // For a draft document, any schema whose key column or column name is "DATE_EXEC" is
            // skipped. Non-draft documents keep those schemas.
            foreach (var control in model.ControlSchemas.Values.Cast<ControlSchema2>()
                .Where(
                    value =>
                        !(model.IsDocumentDraft &&
                          (value.KeyColumnName == "DATE_EXEC" || value.ColumnName == "DATE_EXEC")))
                .Select(value => CreateControl(ksWinControlBuilder, value, isClassicStyle, useLayout))
                .Where(control => control != null))
            {
                // Only non-null controls reach this call, because the default branch of
                // CreateControl can return null and those results are filtered out.
                KSWinControlBuilder.AddControlToCollection(ksControls, control, model, view);
            }

            // The configured collection replaces the local one. containerSize is passed by ref, so
            // any change made here reaches the caller.
            ksControls = ksWinControlBuilder.ConfigureControlCollection(ksControls, model.DocumentSettings, ref containerSize, formSize);

            return ksControls;
        }

        private static IKSControl CreateControl(KSWinControlBuilder ksWinControlBuilder, ControlSchema2 schema, bool isClassicStyle, bool useLayout)
        {
            IKSControl control;

            // The three container types are built here and then configured with the static
            // ConfigureControl. Any other type is created and configured by the builder instance.
            switch (schema.Type)
            {
                case ControlType.OperationContainer:
                    control = new SmetaOperationContainer();
                    KSWinControlBuilder.ConfigureControl(schema, control, isClassicStyle, useLayout);
                    break;
                case ControlType.DoubleGridContainer:
                    control = new SmetaDoubleGridContainer();
                    KSWinControlBuilder.ConfigureControl(schema, control, isClassicStyle, useLayout);
                    break;
                case ControlType.DocListContainer:
                    control = new GridDocListContainer();
                    KSWinControlBuilder.ConfigureControl(schema, control, isClassicStyle, useLayout);
                    break;
                default:
                    control = ksWinControlBuilder.CreateControl(schema, isClassicStyle, useLayout);
                    break;
            }

            return control;
        }
    }
}
