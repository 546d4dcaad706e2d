/*
 * Declares an obsolete controller type that adds no behavior to BarAndDockingController. Both
 * constructors forward to the base class, and the parameterless one passes a null container.
 */
using CYMENEX.XtraBars;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace CYMENEX.XtraPdfViewer.Bars {
    [DXToolboxItem(false)]
    [SuppressMessage("DXCorrectness", "E1001:Inherit from IContainerControl interface", Justification = "Applicable only for 'UserControl', 'ContainerControl', 'Form' base classes and their descendants")]
    [Obsolete("The CYMENEX.XtraPdfViewer.Bars.PdfBarAndDockingController class is now obsolete. Use the CYMENEX.XtraBars.BarAndDockingController class instead.")]
    public class PdfBarAndDockingController : BarAndDockingController {
        public PdfBarAndDockingController() : this(null) { }
        public PdfBarAndDockingController(IContainer container) : base(container) { }
    }
}
