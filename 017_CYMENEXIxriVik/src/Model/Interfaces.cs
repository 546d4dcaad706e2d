/*
 * Declares the shared contracts of the document model: painter and visitor interfaces, owner and
 * container interfaces, read-only views of runs and paragraphs, two event delegates, and the enums
 * these types use. The painter and wrap-visitor interfaces provide one overload per concrete
 * class, so the compiler chooses the matching routine from the argument's static type. Many
 * container and owner interfaces have the same three members: a PieceTable, a factory returning an
 * IndexChangedHistoryItemCore typed by DocumentModelChangeActions, and an On...Changed
 * notification. Each property container links an IPropertiesContainer to its typed owner through
 * an Owner property.
 */
using System;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Native;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Office.Layout;
using System.ComponentModel.Design;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Tables.Native;
namespace CYMENEX.IxriVik.Model {
	/// <summary>
	/// Adds one DrawStrikeout overload for each strikeout class (single and double) to the generic
	/// pattern-line painter. Adding a strikeout class means adding an overload here and
	/// implementing it in each implementing class, or the code will not compile.
	/// </summary>
	public interface IStrikeoutPainter : IPatternLinePainter<StrikeoutType> {
		void DrawStrikeout(StrikeoutSingle Strikeout, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawStrikeout(StrikeoutDouble Strikeout, System.Drawing.RectangleF bounds, System.Drawing.Color color);
	}
	/// <summary>
	/// Has seventeen DrawUnderline overloads, one per underline class. Each takes the target bounds
	/// as a float rectangle and the line color. Overload resolution uses the argument's static
	/// type, so a value held as a base type will not bind to these overloads.
	/// </summary>
	public interface IUnderlinePainter : IPatternLinePainter<UnderlineType> {
		void DrawUnderline(UnderlineSingle underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDashed underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDashSmallGap underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDashDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDashDotDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDouble underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineHeavyWave underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineLongDashed underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickSingle underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickDashed underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickDashDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickDashDotDotted underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineThickLongDashed underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineDoubleWave underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
		void DrawUnderline(UnderlineWave underline, System.Drawing.RectangleF bounds, System.Drawing.Color color);
	}
	/// <summary>
	/// Exposes a single settable flag, so the only choice here is bottom or not bottom.
	/// </summary>
	public interface IVerticalJustificationPr {
		bool IsVerticalJustificationBottom { get; set; }
	}
	/// <summary>
	/// OriginalSize and SourceRect are read-only, while ActualSize can be set through the property
	/// or through SetActualUncroppedSizeInternal, which is a separate member. Callers choose
	/// between these two paths to change the size.
	/// </summary>
	public interface IPictureContainerRun {
		TextRunBase Run { get; }
		System.Drawing.Size OriginalSize { get; }
		System.Drawing.Size ActualSize { get; set; }
		RelativeRect SourceRect { get; }
		DocumentModelChangeActions GetBatchUpdateChangeActions();
		DocumentModel DocumentModel { get; }
		PictureFloatingObjectContent PictureContent { get; }
		void SetActualUncroppedSizeInternal(System.Drawing.Size actualSize); 
	}
	/// <summary>
	/// The PieceTable names the owning table. The factory builds the history item for a columns
	/// change, and OnSectionColumnsChanged is the notification hook. The section interfaces that
	/// follow repeat this shape with their own member names, so one class can implement several of
	/// them without name clashes.
	/// </summary>
	public interface ISectionColumnsContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionColumnsChangedHistoryItem();
		void OnSectionColumnsChanged();
	}
	/// <summary>
	/// Unlike the other section containers, this history-item factory takes the SectionNoteSettings
	/// being changed as its argument.
	/// </summary>
	public interface ISectionFootNoteContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionFootNoteChangedHistoryItem(SectionNoteSettings sectionFootNote);
		void OnSectionFootNoteChanged();
	}
	public interface ISectionLineNumberingContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionLineNumberingChangedHistoryItem();
		void OnSectionLineNumberingChanged();
	}
	public interface ISectionMarginsContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionMarginsChangedHistoryItem();
		void OnSectionMarginsChanged();
	}
	public interface ISectionGeneralSettingsContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionGeneralSettingsChangedHistoryItem();
		void OnSectionGeneralSettingsChanged();
	}
	public interface ISectionPageBordersContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionPageBordersChangedHistoryItem();
		void OnSectionPageBordersChanged();
	}
	public interface ISectionPageContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionPageChangedHistoryItem();
		void OnSectionPageChanged();
	}
	public interface ISectionPageNumberingContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateSectionPageNumberingChangedHistoryItem();
		void OnSectionPageNumberingChanged();
	}
	/// <summary>
	/// The table owners that follow all name their notification OnPropertiesChanged. Each factory
	/// receives the specific property object, here the BorderBase. A class implementing several
	/// owners therefore shares one OnPropertiesChanged implementation.
	/// </summary>
	public interface ITableBordersOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateBorderChangedHistoryItem(BorderBase border);
		void OnPropertiesChanged();
	}
	public interface ITableCellGeneralSettingsOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableCellGeneralSettingsChangedHistoryItem(TableCellGeneralSettings generalSettings);
		void OnPropertiesChanged();
	}
	public interface ITableCellSpacingOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableCellSpacingChangedHistoryItem(CellSpacing cellSpacing);
		void OnPropertiesChanged();
	}
	public interface ITableFloatingPositionOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableFloatingPositionChangedHistoryItem(TableFloatingPosition tableFloatingPosition);
		void OnPropertiesChanged();
	}
	public interface ITableGeneralSettingsOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableGeneralSettingsChangedHistoryItem(TableGeneralSettings generalSettings);
		void OnPropertiesChanged();
	}
	public interface ITableIndentOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableIndentChangedHistoryItem(TableIndent tableIndent);
		void OnPropertiesChanged();
	}
	public interface ITablePreferredWidthOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTablePreferredWidthChangedHistoryItem(PreferredWidth preferredWidth);
		void OnPropertiesChanged();
	}
	public interface ITableRowGeneralSettingsOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableRowGeneralSettingsChangedHistoryItem(TableRowGeneralSettings generalSettings);
		void OnPropertiesChanged();
	}
	public interface ITableRowHeightOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableRowHeightChangedHistoryItem(RowHeight rowHeight);
		void OnPropertiesChanged();
	}
	/// <summary>
	/// This owner and the width-before owner both take a WidthUnit. Only the factory name tells
	/// them apart, so one row class can implement both.
	/// </summary>
	public interface ITableRowWidthAfterOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableRowWidthAfterChangedHistoryItem(WidthUnit widthUnit);
		void OnPropertiesChanged();
	}
	public interface ITableRowWidthBeforeOwner {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTableRowWidthBeforeChangedHistoryItem(WidthUnit widthUnit);
		void OnPropertiesChanged();
	}
	/// <summary>
	/// Each container of this kind pairs IPropertiesContainer with a typed Owner. The owner
	/// supplies the PieceTable, the history item and the change notification for its property
	/// group.
	/// </summary>
	public interface ITableCellGeneralSettingsContainer : IPropertiesContainer {
		ITableCellGeneralSettingsOwner Owner { get; }
	}
	public interface ITableCellSpacingContainer : IPropertiesContainer {
		ITableCellSpacingOwner Owner { get; }
	}
	public interface ITableFloatingPositionContainer : IPropertiesContainer {
		ITableFloatingPositionOwner Owner { get; }
	}
	public interface ITableGeneralSettingsContainer : IPropertiesContainer {
		ITableGeneralSettingsOwner Owner { get; }
	}
	public interface ITableIndentContainer : IPropertiesContainer {
		ITableIndentOwner Owner { get; }
	}
	public interface ITablePreferredWidthContainer : IPropertiesContainer {
		ITablePreferredWidthOwner Owner { get; }
	}
	public interface ITableRowGeneralSettingsContainer : IPropertiesContainer {
		ITableRowGeneralSettingsOwner Owner { get; }
	}
	public interface ITableRowHeightContainer : IPropertiesContainer {
		ITableRowHeightOwner Owner { get; }
	}
	public interface ITableRowWidthAfterContainer : IPropertiesContainer {
		ITableRowWidthAfterOwner Owner { get; }
	}
	public interface ITableRowWidthBeforeContainer : IPropertiesContainer {
		ITableRowWidthBeforeOwner Owner { get; }
	}
	/// <summary>
	/// A read-only view of a run's formatting: six boolean flags plus the font name.
	/// </summary>
	public interface ICharacterFormattingInfo {
		bool Bold { get; }
		bool Italic { get; }
		bool DoubleFont { get; }
		string FontName { get; }
		bool Strikeout { get; }
		bool Underline { get; }
		bool TextColorAuto { get; }
	}
	/// <summary>
	/// Groups what is needed to measure and draw a run: font cache index and FontInfo, sizes,
	/// spacing, scale, line styles, colors and bidi level. Size, bold and italic each have a
	/// separate complex-script variant. The only members that act rather than read are
	/// UpdateRowProcessingFlags, CalculateFontInfo and the two getter methods.
	/// </summary>
	public interface IRunVisual {
		int FontCacheIndex { get; }
		FontInfo FontInfo { get; }
		Paragraph Paragraph { get; }
		PieceTable PieceTable { get; }
		DocumentModel DocumentModel { get; }
		RowProcessingFlags RowProcessingFlags { get; }
		CharacterFormattingScript Script { get; }
		int VerticalOffset { get; }
		int BidiLevel { get; }
		int DoubleFontSize { get; }
		int DoubleFontSizeComplexScript { get; }
		int Spacing { get; }
		int KerningThreshold { get; }
		int Scale { get; }
		UnderlineType UnderlineType { get; }
		StrikeoutType StrikeoutType { get; }
		System.Drawing.Color UnderlineColor { get; }
		System.Drawing.Color StrikeoutColor { get; }
		bool Bold { get; }
		bool BoldComplexScript { get; }
		bool Italic { get; }
		bool ItalicComplexScript { get; }
		System.Drawing.Color BackColor { get; }
		System.Drawing.Color ShadingBackColor { get; }
		System.Drawing.Color ForeColor { get; }
		string FontName { get; }
		AdvancedCharacterMeasuringOptions GetAdvancedCharacterMeasuringOptions();
		IRectangularObject GetRectangularObject();
		void UpdateRowProcessingFlags();
		FontInfo CalculateFontInfo(string fontName);
	}
	/// <summary>
	/// Returns the list index, the level index and the resolved IListLevel together, so callers do
	/// not have to look up the level themselves.
	/// </summary>
	public interface INumberedItem {
		NumberingListIndex NumberingListIndex { get; }
		int ListLevelIndex { get; }
		IListLevel ListLevel { get; }
	}
	/// <summary>
	/// SetNumberingListIndex is the only mutator. Frame properties are read through FrameProperties
	/// and produced by CreateFrameProperties.
	/// </summary>
	public interface IParagraphPropertiesOwner {
		DocumentModel DocumentModel { get; }
		int ParagraphStyleIndex { get; }
		ParagraphStyle ParagraphStyle { get; }
		NumberingListIndex NumberingListIndex { get; }
		int ListLevelIndex { get; }
		FrameProperties FrameProperties { get; }
		TabProperties Tabs { get; }
		void SetNumberingListIndex(NumberingListIndex value);
		FrameProperties CreateFrameProperties();
	}
	/// <summary>
	/// Convert maps T to U, and ConvertBack maps U back to T.
	/// </summary>
	public interface IPropertyValueConverter<T, U> {
		U Convert(T value);
		T ConvertBack(U value); 
	}
	/// <summary>
	/// Adds a CopyFrom overload that also receives the source and target DocumentModel, for copies
	/// between two different models.
	/// </summary>
	public interface ISupportsCopyFromOtherModel<T> : ISupportsCopyFrom<T> {
		void CopyFrom(T value, DocumentModel sourceModel, DocumentModel targetModel);
	}
	public interface IParagraphPropertiesContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateParagraphPropertiesChangedHistoryItem();
		void OnParagraphPropertiesChanged();
	}	
	public interface IParagraphFramePropertiesContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateParagraphFramePropertiesChangedHistoryItem();
		void OnParagraphFramePropertiesChanged();
	}
	public interface ITabPropertiesContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTabPropertiesChangedHistoryItem();
		void OnTabPropertiesChanged();
	}
	/// <summary>
	/// The mergeWithDefaults flag controls whether defaults take part in the merge. The visual
	/// variant returns an integer cache index rather than merged properties. The table-style
	/// overload adds a TableStyle and a useSpecialTableStyle switch.
	/// </summary>
	public interface IRunPropertiesMerger {
		MergedCharacterProperties GetMergedCharacterProperties(CharacterPropertiesMergerFlags flags, bool mergeWithDefaults);
		int GetVisualMergedCharacterFormattingCacheIndex(CharacterPropertiesMergerFlags flags);
		MergedCharacterProperties GetParentMergedCharacterProperties(CharacterPropertiesMergerFlags flags, bool mergeWithDefaults);
		MergedCharacterProperties GetParentMergedCharacterProperties(CharacterPropertiesMergerFlags flags, TableStyle tableStyle, bool useSpecialTableStyle);  
	}
	public interface IPieceTableHistoryItem {
		PieceTable PieceTable { get; }		
	}
	public interface IPieceTableObjectAccessor {
		IPieceTableObject PieceTableObject { get; }
	}
	/// <summary>
	/// A visitor with one Visit overload for each of the five wrap classes. A new wrap class needs
	/// a new overload here and in each visitor.
	/// </summary>
	public interface ITextWrapVisitor {
		void Visit(WrapSquare wrapSquare);
		void Visit(WrapTight wrapTight);
		void Visit(WrapThrough wrapThrough);
		void Visit(WrapTopBottom wrapTopBottom);
		void Visit(WrapNone wrapNone);
	}
	/// <summary>
	/// Offers only Count and an indexer, with no members to add or remove levels.
	/// </summary>
	public interface IReadOnlyIListLevelCollection {
		int Count { get; }
		IListLevel this[int index] { get; }
	}
	public interface IShadingProperties {
		int ShadingInfoIndex { get; set; }
	}
	/// <summary>
	/// Combines list-level, character, shading and paragraph properties. OverrideStart can only be
	/// changed through SetOverrideStart, while NewStart has a setter.
	/// </summary>
	public interface IOverrideListLevel : IListLevel, ICharacterProperties, IShadingProperties, IParagraphProperties {
		bool OverrideStart { get; }
		int NewStart { get; set; }
		void SetOverrideStart(bool value);
	}
	public interface IRectangularObject {
		System.Drawing.Size ActualSize { get; set; }
		bool LockAspectRatio { get; set; }
	}
	/// <summary>
	/// Adds a read-only OriginalSize and SourceRect to the settable size and aspect-ratio lock.
	/// </summary>
	public interface IRectangularScalableObject : IRectangularObject {
		System.Drawing.Size OriginalSize { get; }
		RelativeRect SourceRect { get; }
	}
	public interface IResizeableObject {
		bool Resizeable { get; }
	}
	public interface ITextBoxPropertiesContainer {
		PieceTable PieceTable { get; }
		IndexChangedHistoryItemCore<DocumentModelChangeActions> CreateTextBoxChangedHistoryItem();
		void OnTextBoxChanged();
	}
	public interface IRowSpacingPr {
		int RowSpacing { get; set; }
		int RowSpacingRule { get; set; }
	}
	/// <summary>
	/// ZOrder holds the stacking value, and IsBehindDoc places the object behind the text.
	/// </summary>
	public interface IZOrderedObject {
		int ZOrder { get; set; }
		bool IsBehindDoc { get; set; }
	}
	/// <summary>
	/// Parent has the concrete TableCellStyle type, not this interface.
	/// </summary>
	public interface ITableCellStyle {
		TableCellProperties TableCellProperties { get; }
		CharacterProperties CharacterProperties { get; }
		ParagraphProperties ParagraphProperties { get; }
		TableCellStyle Parent { get; }
	}
	/// <summary>
	/// TOptionsMask must be a value type. GetUse reports whether the options selected by the mask
	/// are in use for this container.
	/// </summary>
	public interface IPropertiesContainerWithMask<TOptionsMask> : IPropertiesContainer where TOptionsMask : struct {
		bool GetUse(TOptionsMask mask);
	}
	public interface ITableColumnWidthCalculator {
		TableGridColumnCollection GetTableGridColumns();		
	}
	public interface IPieceTableObject {
        PieceTable PieceTable { get; }
		DocumentModelPosition GetPosition();
	}
	/// <summary>
	/// Merges the rich edit control with batch updates, service container and provider, and command
	/// handling keyed by RichEditCommandId. It adds the active view type and an AbstractList
	/// property.
	/// </summary>
	public interface ISimpleRichEditControl : IRichEditControl, IBatchUpdateable, IServiceContainer, System.IServiceProvider, ICommandAwareControl<RichEditCommandId> {
		AbstractNumberingList AbstractList { get; set; }
		RichEditViewType ActiveViewType { get; set; }
	}
	public interface ITableCellBorders {
		BorderBase TopBorder { get; }
		BorderBase BottomBorder { get; }
		BorderBase LeftBorder { get; }
		BorderBase RightBorder { get; }
	}
	/// <summary>
	/// Adds the inside horizontal and vertical borders to the four outer edges of the cell-border
	/// interface.
	/// </summary>
	public interface ITableBorders : ITableCellBorders {
		BorderBase InsideHorizontalBorder { get; }
		BorderBase InsideVerticalBorder { get; }
	}
	public interface ITableBordersContainerBase : IPropertiesContainer {
		ITableBordersOwner Owner { get; }
	}
	/// <summary>
	/// Finds a pattern between two log positions under the given options and returns a
	/// SearchResult.
	/// </summary>
	public interface ISearchStrategy {
		SearchResult Match(string pattern, SearchOptions options, DocumentLogPosition start, DocumentLogPosition end);
	}
	/// <summary>
	/// Levels is exposed through the read-only level collection.
	/// </summary>
	public interface NumberingListBase {
		IReadOnlyIListLevelCollection Levels { get; }
		DocumentModel DocumentModel { get; }
	}
	/// <summary>
	/// Both delegates use the standard (sender, event args) shape, so they can back ordinary .NET
	/// events.
	/// </summary>
	public delegate void MathObjectEventHandler(object sender, MathObjectEventArgs e);
	public delegate void ObtainAffectedRangeEventHandler(object sender, ObtainAffectedRangeEventArgs e);
	/// <summary>
	/// States of the infix notation parser. Their meaning comes from the parser that switches on
	/// them.
	/// </summary>
	public enum InfixNotationParserState {
		Start,
		Constant,
		AfterOperand,
		AfterPercentage,
		WaitOperator,
		Operator,
		Operand,
		OpenBracket,
		CloseBracket
	}
	/// <summary>
	/// None is the first member, so default(InlineCustomObjectChangeType) and an unset field both
	/// read as None. The same holds for the next two change enums.
	/// </summary>
	public enum InlineCustomObjectChangeType {
		None,
		State,
		BatchUpdate
	}
	public enum InlineObjectChangeType {
		None,
		ActualSize,
		BatchUpdate,
		Sizing,
		SourceRect
	}
	public enum InlinePictureChangeType {
		None,
		BatchUpdate
	}
	/// <summary>
	/// Values are powers of two so they can be combined with OR. For example, ForceVisible |
	/// DontInheritNumbering is 3, and testing (flags &amp; DontTouchNextParagraphNumbering) != 0
	/// checks the third flag.
	/// </summary>
	[Flags]
	public enum InsertParagraphFlags {
		None = 0,
		ForceVisible = 1,
		DontInheritNumbering = 2,
		DontTouchNextParagraphNumbering = 4
	}
	/// <summary>
	/// Values are implicit and follow member order, from Style = 0 to ColorIndex = 6. Reordering
	/// members changes the numbers that are stored or exchanged. The same holds for the JSON enums
	/// that follow.
	/// </summary>
	public enum JSONBorderBaseProperty {
		Style,
		Color,
		Width,
		Offset,
		Frame,
		Shadow,
		ColorIndex
	}
	public enum JSONFontInfoProperty {
		Name,
		ScriptMultiplier,
		CssString,
		CanBeSet,
		SubScriptOffset
	}
	public enum JSONInlineObjectProperty {
		Scales,
		LockAspectRatio
	}
	public enum JSONLangInfoProperty {
		Latin,
		Bidi,
		EastAsia
	}
	public enum LimitLocationType {
		UnderOverLocation,
		SubscriptSuperscriptLocation
	}
	public enum LineBreakType {
		None,
		All,
		Left,
		Right
	}
	/// <summary>
	/// NewPage is 0, so a default value means restarting line numbers on each new page.
	/// </summary>
	public enum LineNumberingRestart {
		NewPage,
		NewSection,
		Continuous
	}
	/// <summary>
	/// None is 0 and BatchUpdate is 14, counting in declaration order. Inserting a member in the
	/// middle shifts every later value.
	/// </summary>
	public enum ListLevelChangeType {
		None,
		Start,
		Format,
		Alignment,
		ConvertPreviousLevelNumberingToDecimal,
		Separator,
		SuppressRestart,
		SuppressBulletResize,
		DisplayFormatString,
		RelativeRestartLevel,
		TemplateCode,
		Legacy,
		LegacySpace,
		LegacyIndent,
		BatchUpdate
	}
	public enum ListNumberAlignment {
		Left,
		Center,
		Right
	}
	/// <summary>
	/// The default value None is 0.
	/// </summary>
	public enum MailMergeDataMode {
		None,
		ViewMergedData,
		FinalMerging
	}
	public enum MailMergeNumberingRestart {
		None,
		Always,
		AlwaysExceptParagraphStyles
	}
	public enum MathDelimiterShapeType {
		Centered,
		Match
	}
	public enum MathObjectChangeType {
		None,
		View,
		DisplayType,
		Justification,
		Position,
		Size,
		Split,
		Join
	}
	public enum MathObjectDisplayType {
		Display,
		Inline
	}
	/// <summary>
	/// Thirty members, from OMath = 0 to Superscript = 29. Part types such as Numerator,
	/// Denominator and LowerLimit are separate members from their parent objects.
	/// </summary>
	public enum MathObjectType {
		OMath,
		OMathPara,
		Accent,
		Bar,
		BorderBox,
		Box,
		Delimiter,
		Degree,
		Argument,
		EquationArray,
		Fraction,
		Denominator,
		Numerator,
		Function,
		FunctionName,
		GroupCharacter,
		Limit,
		LowerLimit,
		UpperLimit,
		Matrix,
		MatrixRow,
		NAry,
		Phantom,
		Radical,
		SubscriptPart,
		SuperscriptPart,
		PreSubSuperscript,
		Subscript,
		SubSuperscript,
		Superscript
	}
	public enum MathParagraphJustification {
		Default,
		CenterGroup,
		Center,
		Left,
		Right
	}
	public enum MathTokenType {
		Constant,
		Operator
	}
	public enum MatrixColumnJustification {
		Center,
		Left,
		Right
	}
	public enum MatrixVerticalJustification {
		Center,
		Top,
		Bottom
	}
	public enum MergeMode {
		NewParagraph,
		NewSection,
		JoinTables
	}
	public enum MergingState {
		None,
		Continue,
		Restart
	}
	/// <summary>
	/// Continuous is 0 and is the default, which differs from LineNumberingRestart, whose default
	/// is NewPage.
	/// </summary>
	public enum NoteNumberingRestartType {
		Continuous,
		NewPage,
		NewSection
	}
	public enum NotePosition {
		BottomOfPage,
		BelowText,
		EndOfDocument,
		EndOfSection
	}
	public enum NoteType {
		Separator,
		ContinuationSeparator,
		ContinuationNotice,
		Normal
	}
	public enum NotesConvertType {
		ConvertAllFootnoteToEndnote,
		ConvertAllEndnoteToFootnote,
		SwapFootnoteAndEndnote
	}
	/// <summary>
	/// Parser states for number formats, from Start to Finish.
	/// </summary>
	public enum NumberFormatParserState {
		Start,
		IntegerPart,
		FractionPart,
		EmbedText,
		Finish
	}
	/// <summary>
	/// None is 0, so an unclassified range reads as None.
	/// </summary>
	public enum NumberFormatRangeType {
		None,
		Text,
		Sign,
		StartNumberMask,
		NumberMask,
		DecimalSeparator,
		GroupSeparator,
		Terminator
	}
	/// <summary>
	/// Positive, Negative and Zero have the values 0, 1 and 2.
	/// </summary>
	public enum NumberPatternType {
		Positive,
		Negative,
		Zero
	}
	/// <summary>
	/// MultiLevel is 0, so a default NumberingType reads as MultiLevel.
	/// </summary>
	public enum NumberingType {
		MultiLevel,
		Simple,
		Bullet
	}
	/// <summary>
	/// Embed is 0 and is the default connection type.
	/// </summary>
	public enum OleConnectionType {
		Embed,
		Link
	}
	/// <summary>
	/// Bitmap is 0 and is the default link type.
	/// </summary>
	public enum OleLinkType {
		Bitmap,
		EnhancedMetaFile,
		Picture
	}
}
