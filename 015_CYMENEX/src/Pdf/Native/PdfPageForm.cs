/*
 * Collects what a PDF uses, page by page, by running each page's content stream and annotation
 * appearance forms through a command interpreter. It records what it finds into a single result
 * object instead of rendering. Text is grouped per font, together with its rendering mode, so
 * callers can tell which fonts and codes are used and whether any of that text is visible. Images,
 * graphics-state parameter sets, forms and transparency groups are gathered into flat lists. Path
 * painting, clipping, state updates and shadings are ignored.
 */
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Native {
    internal class PdfContentCollector : PdfLegacyCommandInterpreter {
        /// <summary>
        /// Shared with every other collector created by the same Collect call, so all pages add to
        /// one result.
        /// </summary>
        readonly PdfContentCollectorResult result;

        /// <summary>
        /// The rectangle passed to the base spans the full double range, and the second argument is
        /// fixed at 0.
        /// </summary>
        protected PdfContentCollector(PdfPage page, PdfContentCollectorResult result) : base(page, 0, new PdfRectangle(double.MinValue, double.MinValue, double.MaxValue, double.MaxValue)) {
            this.result = result;
        }

        /// <summary>
        /// Each page gets its own collector, which is disposed right after that page, while one
        /// result object collects for the whole document.
        /// </summary>
        public static PdfContentCollectorResult Collect(PdfDocument doc) {
            PdfContentCollectorResult res = new PdfContentCollectorResult();
            foreach(PdfPage page in doc.Pages) {
                using(PdfContentCollector co = new PdfContentCollector(page, res))
                    co.CollectPage(page);
            }
            return res;
        }

        /// <summary>
        /// The save/restore pair keeps state changes made by the page content from carrying over
        /// into the annotation forms drawn afterwards.
        /// </summary>
        void CollectPage(PdfPage page) {
            base.SaveGraphicsState();
            Execute();
            base.RestoreGraphicsState();
            foreach(PdfAnnotation annotation in page.Annotations)
                CollectAnnotation(annotation);
        }

        /// <summary>
        /// Annotations with no normal appearance form are skipped; the others are drawn with a
        /// matrix that maps the form onto the annotation's rectangle.
        /// </summary>
        void CollectAnnotation(PdfAnnotation annotation) {
            PdfForm appearanceForm = annotation.GetAppearanceForm(PdfAnnotationAppearanceState.Normal);
            if(appearanceForm != null)
                DrawForm(appearanceForm.GetTrasformationMatrix(annotation.Rect), appearanceForm);
        }

        /// <summary>
        /// Records the font and rendering mode in effect when the string is shown, so later text
        /// state changes do not alter what was recorded.
        /// </summary>
        protected override void DrawString(PdfStringData stringData) {
            result.Text.AddStringData(GraphicsState.TextState.Font, stringData, GraphicsState.TextState.RenderingMode);
        }
        /// <summary>
        /// Adds the image each time it is drawn, so an image drawn twice appears twice in the list.
        /// </summary>
        public override void DrawImage(PdfImage image) {
            result.Images.Add(image);
        }

        /// <summary>
        /// Calls the base first so the parameters still take effect on the interpreter state before
        /// being recorded.
        /// </summary>
        public override void ApplyGraphicsStateParameters(PdfGraphicsStateParameters parameters) {
            base.ApplyGraphicsStateParameters(parameters);
            result.ExtGStates.Add(parameters);
        }
        /// <summary>
        /// The base call lets the form's own content run through this collector, so nested content
        /// is collected as well.
        /// </summary>
        public override void DrawForm(PdfForm form) {
            base.DrawForm(form);
            result.Forms.Add(form);
        }
        public override void DrawTransparencyGroup(PdfGroupForm form) {
            base.DrawTransparencyGroup(form);
            result.GroupForms.Add(form);
        }

        /// <summary>
        /// Path and clipping operators are no-ops here, since only the resources drawn are
        /// collected.
        /// </summary>
        protected override void ClipPaths() { }
        protected override void FillPaths(bool useNonzeroWindingRule) { }
        protected override void StrokePaths() { }

        protected override void UpdateGraphicsState(PdfGraphicsStateChange change) { }
        public override void DrawShading(PdfShading shading) { }
    }

    /// <summary>
    /// Each list keeps drawing order and allows duplicates; Text groups string data by font.
    /// </summary>
    class PdfContentCollectorResult {
        public PdfContentCollectorResult() { }

        public PdfTextCollectorResult Text { get; } = new PdfTextCollectorResult();
        public IList<PdfImage> Images { get; } = new List<PdfImage>();
        public IList<PdfGraphicsStateParameters> ExtGStates { get; } = new List<PdfGraphicsStateParameters>();
        public IList<PdfForm> Forms { get; } = new List<PdfForm>();
        public IList<PdfGroupForm> GroupForms { get; } = new List<PdfGroupForm>();
    }

    class PdfTextCollectorItem {
        public PdfStringData StringData { get; }
        public PdfTextRenderingMode RenderingMode { get; }
        /// <summary>
        /// Every mode except Invisible counts as rendered.
        /// </summary>
        public bool IsRendered => RenderingMode != PdfTextRenderingMode.Invisible;

        public PdfTextCollectorItem(PdfStringData stringData, PdfTextRenderingMode renderingMode) {
            StringData = stringData;
            RenderingMode = renderingMode;
        }
    }

    class PdfTextCollectorFont {
        public PdfFont Font { get; }
        public List<PdfTextCollectorItem> Items { get; } = new List<PdfTextCollectorItem>();

        /// <summary>
        /// False when the font has no items.
        /// </summary>
        public bool AnyTextRendered => this.Items.Any(item => item.IsRendered);

        public PdfTextCollectorFont(PdfFont font) {
            this.Font = font;
        }

        /// <summary>
        /// Each value in a string's Str counts as one code; the HashSet drops repeats across all
        /// items, so for strings {1,2} and {2,3} the result is {1,2,3}.
        /// </summary>
        public IEnumerable<short> GetUsedCodepoints() {
            HashSet<short> res = new HashSet<short>();
            foreach(var item in Items) {
                foreach(short code in item.StringData.Str)
                    res.Add(code);
            }
            return res;
        }
    }

    class PdfTextCollectorResult {
        public PdfTextCollectorResult() { }

        public Dictionary<PdfFont, PdfTextCollectorFont> UsedFonts { get; } = new Dictionary<PdfFont, PdfTextCollectorFont>();

        /// <summary>
        /// The first string seen for a font creates its entry, and later strings with the same font
        /// join that entry's item list.
        /// </summary>
        public void AddStringData(PdfFont font, PdfStringData data, PdfTextRenderingMode renderingMode) {
            if(!UsedFonts.ContainsKey(font))
                UsedFonts.Add(font, new PdfTextCollectorFont(font));
            UsedFonts[font].Items.Add(new PdfTextCollectorItem(data, renderingMode));
        }
    }
}
