/*
 * Copies every drawing object of a source container into a target container on a given sheet by
 * double dispatch. Execute asks each source object to visit this copier, and the matching Visit
 * overload builds a new object over a fresh DrawingObject, copies the source into it and leaves it
 * in targetObject. Execute then replaces the form control id when a generator is present and
 * inserts the copy at the source's collection index and z-order. Chart, slicer and timeline links
 * are remapped through the reference processor, and group shapes also receive the processor and
 * the id generator.
 */
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model.CopyOperation;

namespace CYMENEX.SyvoRia.Model {
    class DrawingObjectsCopier : IDrawingObjectVisitor {
        readonly IDrawingObjectsContainer source;
        readonly IDrawingObjectsContainer target;
        readonly InternalSheetBase targetSheet;
        readonly IRangeCopyReferenceProcessor referenceProcessor;
        readonly DrawingObjectIdGenerator idGenerator;
        /// <summary>
        /// Holds the result of the latest Visit call for Execute to read; it is the only state
        /// shared between the loop and the visitor methods.
        /// </summary>
        IDrawingObject targetObject;
        public DrawingObjectsCopier(InternalSheetBase targetSheet, IDrawingObjectsContainer target, IDrawingObjectsContainer source, IRangeCopyReferenceProcessor referenceProcessor) : this(targetSheet, target, source, referenceProcessor, null) { }
        /// <summary>
        /// The reference processor and id generator are not checked and may be null; the shorter
        /// constructor passes a null generator, so form control ids stay as copied.
        /// </summary>
        public DrawingObjectsCopier(InternalSheetBase targetSheet, IDrawingObjectsContainer target, IDrawingObjectsContainer source, IRangeCopyReferenceProcessor referenceProcessor, DrawingObjectIdGenerator idGenerator) {
            Guard.ArgumentNotNull(targetSheet, "targetSheet");
            Guard.ArgumentNotNull(target, "target");
            Guard.ArgumentNotNull(source, "source");
            this.targetSheet = targetSheet;
            this.target = target;
            this.source = source;
            this.referenceProcessor = referenceProcessor;
            this.idGenerator = idGenerator;
        }
        public void Execute() {
            foreach (IDrawingObject obj in source.DrawingObjects) {
                // Index and z-order are read from the source before visiting, so the copy lands in
                // the same slot and stacking position in the target.
                int podIndex = obj.IndexInCollection;
                int zIndex = source.GetZOrder(obj);
                // Cleared on each pass so that a visit that yields nothing, such as a form control
                // of an unlisted type, is skipped rather than inserting the previous object a
                // second time.
                targetObject = null;
                obj.Visit(this);
                if (targetObject != null) {
                    CorrectDrawingObjectId();
                    target.DrawingObjects.Insert(podIndex, targetObject, zIndex);
                }
            }
        }
        /// <summary>
        /// Only form controls get a new id, and only when a generator was supplied; other types
        /// keep whatever id the copy carries.
        /// </summary>
        void CorrectDrawingObjectId() {
            if (idGenerator != null && targetObject.DrawingType == DrawingObjectType.FormControl)
                targetObject.DrawingObject.Properties.Id = idGenerator.CreateNewFormControlId();
        }
        public void Visit(Picture picture) {
            Picture newObject = new Picture(CreateDrawingObject());
            newObject.CopyFrom(picture);
            targetObject = newObject;
        }
        public void Visit(Chart chart) {
            Chart newObject = new Chart(CreateDrawingObject());
            newObject.CopyFrom(chart);
            // Chart references are updated only when a processor was given; without one the copy
            // keeps the references it copied.
            if (referenceProcessor != null)
                referenceProcessor.UpdateChartReferences(newObject);
            targetObject = newObject;
        }
        public void Visit(ModelShape shape) {
            ModelShape newObject = new ModelShape(CreateDrawingObject());
            newObject.CopyFrom(shape);
            targetObject = newObject;
        }
        public void Visit(GroupShape groupShape) {
            GroupShape newObject = new GroupShape(CreateDrawingObject());
            // Unlike the other types, the group's CopyFrom also receives the reference processor
            // and the id generator.
            newObject.CopyFrom(groupShape, referenceProcessor, idGenerator);
            targetObject = newObject;
        }
        public void Visit(ConnectionShape connectionShape) {
            ConnectionShape newObject = new ConnectionShape(CreateDrawingObject());
            newObject.CopyFrom(connectionShape);
            targetObject = newObject;
        }
        public void Visit(FormControlBase formControl) {
            // Properties are created fresh against the target sheet's workbook instead of being
            // taken over from the source control.
            FormControlProperties properties = new FormControlProperties(targetSheet.Workbook);
            FormControlBase newObject = CreateFormControl(formControl.FormControlType, CreateDrawingObject(), properties);
            // A null result from CreateFormControl leaves targetObject null, so Execute inserts
            // nothing for that control.
            if (newObject != null)
                newObject.CopyFrom(formControl);
            targetObject = newObject;
        }
        public void Visit(SmartArtDiagram smartArt) {
            SmartArtDiagram newObject = new SmartArtDiagram(CreateDrawingObject());
            newObject.CopyFrom(smartArt);
            targetObject = newObject;
        }

        public void Visit(SlicerFloatingObject slicerFloatingObject)
        {
            SlicerFloatingObject newObject = new SlicerFloatingObject(CreateDrawingObject(), targetSheet as Worksheet);
            newObject.CopyFrom(slicerFloatingObject);
            // After copying, the slicer link is replaced by the target slicer looked up under the
            // source slicer's name, so the copy points at the destination's slicer.
            Slicer targetSlicer = referenceProcessor.GetTargetSlicerBySourceSlicerName(slicerFloatingObject.Slicer.Name);
            newObject.Slicer = targetSlicer;
            targetObject = newObject;
        }
        public void Visit(TimelineFloatingObject timelineFloatingObject)
        {
            TimelineFloatingObject newObject = new TimelineFloatingObject(CreateDrawingObject(), targetSheet as Worksheet);
            newObject.CopyFrom(timelineFloatingObject);
            // The timeline link is remapped the same way, by the source timeline's name.
            Timeline targetTimeline = referenceProcessor.GetTargetTimelineBySourceTimelineName(timelineFloatingObject.Timeline.Name);
            newObject.Timeline = targetTimeline;
            targetObject = newObject;
        }

        public void Visit(ChartEx chartEx) {
            ChartEx newObject = new ChartEx(CreateDrawingObject());
            newObject.CopyFrom(chartEx);
            targetObject = newObject;
        }

        public void Visit(SimpleTextBox simpleTextBox) {
            SimpleTextBox newObject = new SimpleTextBox(CreateDrawingObject());
            newObject.CopyFrom(simpleTextBox);
            targetObject = newObject;
        }

        /// <summary>
        /// When the target container is itself a floating container, the new DrawingObject is
        /// attached to it as well as to the sheet; otherwise it belongs to the sheet alone.
        /// </summary>
        DrawingObject CreateDrawingObject() {
            IFloatingContainer floatingContainer = target as IFloatingContainer;
            if (floatingContainer != null)
                return new DrawingObject(targetSheet, floatingContainer);
            return new DrawingObject(targetSheet);
        }
        /// <summary>
        /// Maps the control type to its concrete class, using the sheet of the given DrawingObject;
        /// ActiveX takes a Worksheet, so the sheet is cast with "as", and any type not listed
        /// returns null.
        /// </summary>
        FormControlBase CreateFormControl(FormControlType formControlType, DrawingObject drawingObject, FormControlProperties properties) {
            InternalSheetBase sheet = drawingObject.Sheet;
            switch (formControlType) {
                case FormControlType.Button:
                    return new ButtonFormControl(drawingObject, sheet, properties);
                case FormControlType.ComboBox:
                    return new ComboBoxFormControl(drawingObject, sheet, properties);
                case FormControlType.CheckBox:
                    return new CheckBoxFormControl(drawingObject, sheet, properties);
                case FormControlType.SpinButton:
                    return new SpinButtonFormControl(drawingObject, sheet, properties);
                case FormControlType.ListBox:
                    return new ListBoxFormControl(drawingObject, sheet, properties);
                case FormControlType.OptionButton:
                    return new OptionButtonFormControl(drawingObject, sheet, properties);
                case FormControlType.GroupBox:
                    return new GroupBoxFormControl(drawingObject, sheet, properties);
                case FormControlType.Label:
                    return new LabelFormControl(drawingObject, sheet, properties);
                case FormControlType.ScrollBar:
                    return new ScrollBarFormControl(drawingObject, sheet, properties);
                case FormControlType.ActiveX:
                    return new ActiveXFormControl(drawingObject, sheet as Worksheet, properties);
                default:
                    return null;
            }
        }
    }
}
