/*
 * Declares three internal contracts for API-level wrappers around model objects. The first lets a
 * wrapper release its model object. The second exposes a fill's type and its underlying drawing
 * fill. The third extends the public FormField with its model run, a settable validity flag, a
 * test for membership in a range, and a method that creates another form field.
 */
using System;
using System.Drawing.Printing;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Design;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Doc;
using CYMENEX.IxriVik.Export.Html;
using CYMENEX.IxriVik.Export.Image;
using CYMENEX.IxriVik.Export.Mht;
using CYMENEX.IxriVik.Export.OpenDocument;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export.PlainText;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.WordML;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.View;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Layout;

namespace CYMENEX.IxriVik.API.Native.Implementation {
    #region IModelObjectWrapper
    interface IModelObjectWrapper {
        void ReleaseModelObject();
    }
    #endregion

    #region INativeFill
    /// <summary>
    /// INativeFill inherits IDisposable, so whoever holds an instance is expected to dispose it.
    /// </summary>
    interface INativeFill : IDisposable {
        FillType Type { get; }
        IDrawingFill ModelFill { get; }
    }
    #endregion

    #region INativeFormField
    interface INativeFormField : FormField {
        Model.FormFieldRun Run { get; }
        bool IsValid { get; set; }
        bool IsBelongToRange(DocumentRange range);
        INativeFormField CreateFormField();
    }
    #endregion
}
