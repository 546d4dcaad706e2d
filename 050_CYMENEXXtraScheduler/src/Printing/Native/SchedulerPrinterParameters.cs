/*
 * Holds the printing system and link used for scheduler printing, plus a GraphicsInfo built with
 * the current scale factor. It rebuilds the link's document whenever the page settings or margins
 * change. The constructor subscribes to the printing system's AfterChange event, and Dispose
 * unsubscribes and releases the graphics.
 */
using System;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraPrinting.NativeBricks;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraPrinting;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraScheduler.Printing.Native {
    public class SchedulerPrinterParameters : IDisposable {
        PrintingSystemBase ps;
        LinkBase link;
        GraphicsInfo gInfo;

        public SchedulerPrinterParameters(PrintingSystemBase ps, LinkBase link) {
            this.ps = ps;
            this.link = link;
            this.gInfo = new GraphicsInfo();
            this.gInfo.AddGraphics(null, Utils.DPI.ScaleHelper.CreateScaleHelper(Utils.ScaleUtils.GetScaleFactor()));
            ps.AfterChange += new ChangeEventHandler(OnPrintingSystem_AfterChange);
        }

        public PrintingSystemBase PS { get { return ps; } }
        public LinkBase Link { get { return link; } }
        public GraphicsInfo GInfo { get { return gInfo; } }


        public void Dispose() {
            // A newly created delegate still removes the handler, because delegates compare equal
            // by target and method.
            ps.AfterChange -= new ChangeEventHandler(OnPrintingSystem_AfterChange);
            if(this.gInfo != null)
                this.gInfo.ReleaseGraphics();
            // Clearing the field makes a second Dispose skip ReleaseGraphics.
            this.gInfo = null;
        }

        void OnPrintingSystem_AfterChange(object sender, ChangeEventArgs e) {
            if(this.ps == null || this.link == null)
                return;
            // Event names other than these two are ignored.
            switch(e.EventName) {
                case "PageSettingsChanged":
                case "AfterMarginsChange":
                    // Margins are copied before CreateDocument so that the rebuilt document uses
                    // the new values.
                    this.link.Margins = this.ps.PageMargins;
                    this.link.CreateDocument();
                    break;
            }
        }
    }
}
