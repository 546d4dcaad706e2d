/*
 * Defines the strategy objects that read and change properties of runs, input positions, pictures,
 * rectangular objects, paragraphs and floating objects. Run modifiers share one contract: apply a
 * value to a run or input position, or read it back. Some modifiers are composed by wrapping an
 * inner one, either to skip null values or to convert values on the way in and out. Case modifiers
 * ignore the value and record a history item per run. Floating-object modifiers carry a new value,
 * fixed at construction, and apply it to a DrawingObjectContainerRun.
 */
namespace CYMENEX.IxriVik.Model
{
    #region RunPropertyAccessor
    /// <summary>
    /// A getter and setter pair for one property of type T. It works on a text run and on an input
    /// position.
    /// </summary>
    public abstract class RunPropertyAccessor<T>
    {
        public abstract T Get(TextRunBase run);
        public abstract void Set(TextRunBase run, T value);

        public abstract T Get(InputPosition pos);
        public abstract void Set(InputPosition pos, T value);
    }
    #endregion

    #region SimpleRunPropertyModifier
    /// <summary>
    /// Adapts an accessor to the modifier contract by forwarding each call. The run index is not
    /// used.
    /// </summary>
    public class SimpleRunPropertyModifier<T> : RunPropertyModifier<T>
    {
        readonly RunPropertyAccessor<T> accessor;

        public SimpleRunPropertyModifier(RunPropertyAccessor<T> accessor)
        {
            this.accessor = accessor;
        }

        #region RunPropertyModifier<T> Members

        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, T value)
        {
            // The runIndex argument is ignored; only the run itself is changed.
            this.accessor.Set(run, value);
        }
        public override T GetRunPropertyValue(TextRunBase run)
        {
            return this.accessor.Get(run);
        }
        public override void ModifyInputPosition(InputPosition pos, T value)
        {
            this.accessor.Set(pos, value);
        }
        public override T GetInputPositionPropertyValue(InputPosition pos)
        {
            return this.accessor.Get(pos);
        }

        #endregion
    }
    #endregion

    #region InlinePictureRunPropertyModifierBase
    /// <summary>
    /// Contract for changes applied to an inline picture run at a given index.
    /// </summary>
    public abstract class InlinePictureRunPropertyModifierBase
    {
        public abstract void ModifyPictureRun(InlinePictureRun run, RunIndex runIndex);
    }
    #endregion

    #region RectangularObjectPropertyModifierBase
    /// <summary>
    /// Contract for changes applied to any IRectangularObject at a given run index.
    /// </summary>
    public abstract class RectangularObjectPropertyModifierBase
    {
        public abstract void ModifyRectangularObject(IRectangularObject rectangularObject, RunIndex runIndex);
    }
    #endregion

    #region ParagraphPropertyModifierBase
    /// <summary>
    /// Contract for changes applied to a paragraph at a given index.
    /// </summary>
    public abstract class ParagraphPropertyModifierBase
    {
        public abstract void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex);
    }
    #endregion

    #region RunChangeCaseModifierBase
    /// <summary>
    /// Base for commands that change the letter case of text runs. The bool value is never read,
    /// input positions are left alone, and both getters report false. Subclasses only choose the
    /// history item that does the conversion.
    /// </summary>
    public abstract class RunChangeCaseModifierBase : RunPropertyModifier<bool>
    {
        protected internal abstract History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex);

        /// <summary>
        /// Three checks must all pass before anything happens: the run is a TextRun, it allows a
        /// case change, and it is not hidden inside a field. Any other run is skipped silently.
        /// </summary>
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, bool value)
        {
            TextRun textRun = run as TextRun;
            if (textRun != null)
                if (textRun.CanChangeCase)
                    if (run.PieceTable.VisibleTextFilter.GetRunVisibilityInField(runIndex) != RunVisibility.Hidden)
                        ChangeRunCase(textRun, runIndex);
        }

        /// <summary>
        /// First records and executes the history item, then clears caps formatting from the run.
        /// </summary>
        protected internal virtual void ChangeRunCase(TextRun textRun, RunIndex runIndex)
        {
            History.TextRunChangeCaseHistoryItem item = CreateHistoryItem(textRun.Paragraph.PieceTable, runIndex);
            Office.History.DocumentHistory history = textRun.Paragraph.DocumentModel.History;
            history.Add(item);
            item.Execute();

            // If either caps flag is in use, both Use flags are reset in one call.
            if (textRun.CharacterProperties.UseAllCaps || textRun.CharacterProperties.UseSmallCaps)
                textRun.CharacterProperties.ResetUse(CharacterFormattingOptions.Mask.UseAllCaps | CharacterFormattingOptions.Mask.UseSmallCaps);

            // Each setter is called only when its flag is currently on. After this step, neither
            // all caps nor small caps can override the case produced above.
            if (textRun.AllCaps)
            {
                textRun.AllCaps = false;
            }
            if (textRun.SmallCaps)
            {
                textRun.SmallCaps = false;
            }
        }
        /// <summary>
        /// Case changes do not apply to the pending formatting at the input position.
        /// </summary>
        public override void ModifyInputPosition(InputPosition pos, bool value)
        {
        }
        public override bool GetInputPositionPropertyValue(InputPosition pos)
        {
            return false;
        }
        public override bool GetRunPropertyValue(TextRunBase run)
        {
            return false;
        }
    }
    #endregion
    #region EmptyRunCaseModifier
    /// <summary>
    /// Case modifier that changes nothing: ModifyTextRun is empty, so the base checks and history
    /// step never run. CreateHistoryItem throws NotSupportedException if ChangeRunCase is called on
    /// it directly.
    /// </summary>
    public class EmptyRunCaseModifier : RunChangeCaseModifierBase
    {
        protected internal override Model.History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex)
        {
            throw new System.NotSupportedException();
        }
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, bool value)
        {
        }
    }
    #endregion

    #region RunMakeUpperCaseModifier
    /// <summary>
    /// Converts the run's text to upper case through TextRunMakeUpperCaseHistoryItem.
    /// </summary>
    public class RunMakeUpperCaseModifier : RunChangeCaseModifierBase
    {
        protected internal override CYMENEX.IxriVik.Model.History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex)
        {
            return new CYMENEX.IxriVik.Model.History.TextRunMakeUpperCaseHistoryItem(pieceTable, runIndex);
        }
    }
    #endregion

    #region RunMakeLowerCaseModifier
    /// <summary>
    /// Converts the run's text to lower case through TextRunMakeLowerCaseHistoryItem.
    /// </summary>
    public class RunMakeLowerCaseModifier : RunChangeCaseModifierBase
    {
        protected internal override CYMENEX.IxriVik.Model.History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex)
        {
            return new CYMENEX.IxriVik.Model.History.TextRunMakeLowerCaseHistoryItem(pieceTable, runIndex);
        }
    }
    #endregion

    #region RunToggleCaseModifier
    /// <summary>
    /// Toggles the case of the run's text through TextRunToggleCaseHistoryItem.
    /// </summary>
    public class RunToggleCaseModifier : RunChangeCaseModifierBase
    {
        protected internal override CYMENEX.IxriVik.Model.History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex)
        {
            return new CYMENEX.IxriVik.Model.History.TextRunToggleCaseHistoryItem(pieceTable, runIndex);
        }
    }
    #endregion

    #region RunCapitalizeEachWordCaseModifier
    /// <summary>
    /// Capitalizes each word of the run through TextRunCapitalizeEachWordCaseHistoryItem.
    /// </summary>
    public class RunCapitalizeEachWordCaseModifier : RunChangeCaseModifierBase
    {
        protected internal override CYMENEX.IxriVik.Model.History.TextRunChangeCaseHistoryItem CreateHistoryItem(PieceTable pieceTable, RunIndex runIndex)
        {
            return new CYMENEX.IxriVik.Model.History.TextRunCapitalizeEachWordCaseHistoryItem(pieceTable, runIndex);
        }
    }
    #endregion

    #region RunPropertyModifier
    /// <summary>
    /// The shared contract for run modifiers: two writes, to a run by index and to an input
    /// position, and two matching reads.
    /// </summary>
    public abstract class RunPropertyModifier<T>
    {
        public abstract void ModifyTextRun(TextRunBase run, RunIndex runIndex, T value);
        public abstract void ModifyInputPosition(InputPosition pos, T value);
        public abstract T GetRunPropertyValue(TextRunBase run);
        public abstract T GetInputPositionPropertyValue(InputPosition pos);
    }
    #endregion

    #region RunNullablePropertyModifier<T>
    /// <summary>
    /// Lets a modifier of T accept T?, where null means leave the property unchanged. A call with
    /// null returns at once. A call with 5 passes 5 to the inner modifier.
    /// </summary>
    public class RunNullablePropertyModifier<T> : RunPropertyModifier<T?> where T : struct
    {
        readonly RunPropertyModifier<T> innerModifier;

        public RunNullablePropertyModifier(RunPropertyModifier<T> innerModifier)
        {
            // A null inner modifier is rejected here rather than on first use.
            Utils.Guard.ArgumentNotNull(innerModifier, "innerModifier");

            this.innerModifier = innerModifier;
        }

        public override void ModifyInputPosition(InputPosition pos, T? value)
        {
            if (value == null)
                return;
            innerModifier.ModifyInputPosition(pos, value.Value);
        }
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, T? value)
        {
            if (value == null)
                return;
            innerModifier.ModifyTextRun(run, runIndex, value.Value);
        }

        /// <summary>
        /// The inner T converts implicitly to T?, so the getters never return null.
        /// </summary>
        public override T? GetInputPositionPropertyValue(InputPosition pos)
        {
            return innerModifier.GetInputPositionPropertyValue(pos);
        }
        public override T? GetRunPropertyValue(TextRunBase run)
        {
            return innerModifier.GetRunPropertyValue(run);
        }
    }
    #endregion

    #region RunConvertedPropertyModifier<TValue, TInnerValue>
    /// <summary>
    /// Adapts a modifier of TInnerValue to callers that use TValue. Writes pass the value through
    /// converter.Convert first. Reads pass the inner result through ConvertBack, so each round trip
    /// relies on the converter's two directions matching.
    /// </summary>
    public class RunConvertedPropertyModifier<TValue, TInnerValue> : RunPropertyModifier<TValue>
    {
        readonly RunPropertyModifier<TInnerValue> innerModifier;
        readonly IPropertyValueConverter<TValue, TInnerValue> converter;

        public RunConvertedPropertyModifier(RunPropertyModifier<TInnerValue> innerModifier, IPropertyValueConverter<TValue, TInnerValue> converter)
        {
            Utils.Guard.ArgumentNotNull(innerModifier, "innerModifier");
            Utils.Guard.ArgumentNotNull(converter, "converter");

            this.innerModifier = innerModifier;
            this.converter = converter;
        }

        public override void ModifyInputPosition(InputPosition pos, TValue value)
        {
            innerModifier.ModifyInputPosition(pos, converter.Convert(value));
        }
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, TValue value)
        {
            innerModifier.ModifyTextRun(run, runIndex, converter.Convert(value));
        }

        public override TValue GetInputPositionPropertyValue(InputPosition pos)
        {
            return converter.ConvertBack(innerModifier.GetInputPositionPropertyValue(pos));
        }
        public override TValue GetRunPropertyValue(TextRunBase run)
        {
            return converter.ConvertBack(innerModifier.GetRunPropertyValue(run));
        }
    }
    #endregion

    #region InlinePictureRunPropertyModifier
    /// <summary>
    /// Holds the picture value to apply. It is validated once at construction and cannot change
    /// afterwards.
    /// </summary>
    public abstract class InlinePictureRunPropertyModifier<T> : InlinePictureRunPropertyModifierBase
    {
        readonly T newValue;

        protected InlinePictureRunPropertyModifier(T newValue)
        {
            // ValidateNewValue is virtual and called from the base constructor. An override
            // therefore runs before the derived constructor body and must not use fields set
            // there.
            this.newValue = ValidateNewValue(newValue);
        }

        public T NewValue { get { return newValue; } }

        protected internal virtual T ValidateNewValue(T newValue)
        {
            return newValue;
        }
    }
    #endregion

    #region RectangularObjectPropertyModifier
    /// <summary>
    /// Holds the value for a rectangular object, validated once in the constructor through the same
    /// virtual-call pattern as the picture modifier.
    /// </summary>
    public abstract class RectangularObjectPropertyModifier<T> : RectangularObjectPropertyModifierBase
    {
        readonly T newValue;

        protected RectangularObjectPropertyModifier(T newValue)
        {
            this.newValue = ValidateNewValue(newValue);
        }

        public T NewValue { get { return newValue; } }

        protected internal virtual T ValidateNewValue(T newValue)
        {
            return newValue;
        }
    }
    #endregion

    #region FloatingObjectRunPropertyModifierBase
    /// <summary>
    /// Contract for changes applied to a floating drawing object run.
    /// </summary>
    public abstract class FloatingObjectRunPropertyModifierBase
    {
        public abstract void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex);
    }
    #endregion

    #region FloatingObjectRunPropertyModifier
    /// <summary>
    /// Holds the value to apply to a floating object run and can read the run's current value back.
    /// The value is checked once, in the constructor, through a virtual call that runs before any
    /// derived constructor body.
    /// </summary>
    public abstract class FloatingObjectRunPropertyModifier<T> : FloatingObjectRunPropertyModifierBase
    {
        readonly T newValue;

        protected FloatingObjectRunPropertyModifier(T newValue)
        {
            this.newValue = ValidateNewValue(newValue);
        }

        public T NewValue { get { return newValue; } }

        protected internal virtual T ValidateNewValue(T newValue)
        {
            return newValue;
        }

        /// <summary>
        /// Reads the value currently on the run, for comparison with NewValue or for display.
        /// </summary>
        public abstract T GetFloatingObjectValue(DrawingObjectContainerRun anchorRun);
    }
    #endregion

    #region FloatingObjectRunTextWrapTypeModifier
    public class FloatingObjectRunTextWrapTypeModifier : FloatingObjectRunPropertyModifier<DrawingObjectTextWrapType>
    {
        public FloatingObjectRunTextWrapTypeModifier(DrawingObjectTextWrapType newValue)
            : base(newValue)
        {
        }

        /// <summary>
        /// Accepts every wrap type unchanged.
        /// </summary>
        protected internal override DrawingObjectTextWrapType ValidateNewValue(DrawingObjectTextWrapType newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Clears the inline flag before applying the wrap, so any run given a wrap type
            // through this modifier ends up floating.
            run.Inline = false;
            run.ChangeTextWrap(NewValue);
        }
        public override DrawingObjectTextWrapType GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            // Reports the type of the run's current TextWrap, not NewValue.
            return run.TextWrap.Type;
        }
    }
    #endregion

    #region FloatingObjectRunHorizontalPositionAlignmentModifier
    public class FloatingObjectRunHorizontalPositionAlignmentModifier : FloatingObjectRunPropertyModifier<DrawingObjectHorizontalPositionAlignment>
    {
        public FloatingObjectRunHorizontalPositionAlignmentModifier(DrawingObjectHorizontalPositionAlignment newValue)
            : base(newValue)
        {
        }

        protected internal override DrawingObjectHorizontalPositionAlignment ValidateNewValue(DrawingObjectHorizontalPositionAlignment newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Writes straight to the container properties; no history item is created here.
            run.ContainerProperties.HorizontalPositionAlignment = NewValue;
        }
        public override DrawingObjectHorizontalPositionAlignment GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            return run.ContainerProperties.HorizontalPositionAlignment;
        }
    }
    #endregion

    #region FloatingObjectRunVerticalPositionAlignmentModifier
    public class FloatingObjectRunVerticalPositionAlignmentModifier : FloatingObjectRunPropertyModifier<DrawingObjectVerticalPositionAlignment>
    {
        public FloatingObjectRunVerticalPositionAlignmentModifier(DrawingObjectVerticalPositionAlignment newValue)
            : base(newValue)
        {
        }

        protected internal override DrawingObjectVerticalPositionAlignment ValidateNewValue(DrawingObjectVerticalPositionAlignment newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Writes straight to the container properties, like the horizontal alignment modifier.
            run.ContainerProperties.VerticalPositionAlignment = NewValue;
        }

        public override DrawingObjectVerticalPositionAlignment GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            return run.ContainerProperties.VerticalPositionAlignment;
        }
    }
    #endregion

    #region FloatingObjectRunHorizontalPositionTypeModifier
    public class FloatingObjectRunHorizontalPositionTypeModifier : FloatingObjectRunPropertyModifier<DrawingObjectHorizontalPositionType>
    {
        public FloatingObjectRunHorizontalPositionTypeModifier(DrawingObjectHorizontalPositionType newValue)
            : base(newValue)
        {
        }

        protected internal override DrawingObjectHorizontalPositionType ValidateNewValue(DrawingObjectHorizontalPositionType newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Writes straight to the container properties.
            run.ContainerProperties.HorizontalPositionType = NewValue;
        }

        public override DrawingObjectHorizontalPositionType GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            return run.ContainerProperties.HorizontalPositionType;
        }
    }
    #endregion

    #region FloatingObjectRunVerticalPositionTypeModifier
    public class FloatingObjectRunVerticalPositionTypeModifier : FloatingObjectRunPropertyModifier<DrawingObjectVerticalPositionType>
    {
        public FloatingObjectRunVerticalPositionTypeModifier(DrawingObjectVerticalPositionType newValue)
            : base(newValue)
        {
        }

        protected internal override DrawingObjectVerticalPositionType ValidateNewValue(DrawingObjectVerticalPositionType newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Writes straight to the container properties.
            run.ContainerProperties.VerticalPositionType = NewValue;
        }
        public override DrawingObjectVerticalPositionType GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            return run.ContainerProperties.VerticalPositionType;
        }
    }
    #endregion

    #region FloatingObjectRunFillColorModifier
    public class FloatingObjectRunFillColorModifier : FloatingObjectRunPropertyModifier<System.Drawing.Color>
    {
        public FloatingObjectRunFillColorModifier(System.Drawing.Color newValue)
            : base(newValue)
        {
        }

        protected internal override System.Drawing.Color ValidateNewValue(System.Drawing.Color newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Makes a new setter for each call, bound to the run's document model, and applies the
            // color to the run's drawing object.
            new DrawingObjectFillColorSetter(run.DocumentModel).Set(run.DrawingObject, NewValue);
        }

        public override System.Drawing.Color GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            // The getter needs no document model; it reads the fill color from the drawing object
            // alone.
            return new DrawingObjectFillColorGetter().Get(run.DrawingObject);
        }
    }
    #endregion

    #region FloatingObjectRunOutlineColorModifier
    public class FloatingObjectRunOutlineColorModifier : FloatingObjectRunPropertyModifier<System.Drawing.Color>
    {
        public FloatingObjectRunOutlineColorModifier(System.Drawing.Color newValue)
            : base(newValue)
        {
        }

        protected internal override System.Drawing.Color ValidateNewValue(System.Drawing.Color newValue)
        {
            return newValue;
        }

        public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex)
        {
            // Same pattern as the fill color modifier, but for the outline color.
            new DrawingObjectOutlineColorSetter(run.DocumentModel).Set(run.DrawingObject, NewValue);
        }

        public override System.Drawing.Color GetFloatingObjectValue(DrawingObjectContainerRun run)
        {
            return new DrawingObjectOutlineColorGetter().Get(run.DrawingObject);
        }
    }
    #endregion
}
