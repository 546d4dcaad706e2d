namespace CYMENEX.XtraEditors {
    using System;
    using System.Linq;
    using System.Reflection;
    using CYMENEX.Data;
    using CYMENEX.Data.Internal;
    using CYMENEX.Data.Utils;

    /// <summary>
    /// Represents instructions that define how the FilterControl should be shown, 
    /// whether it uses a menu for selecting columns and operators, 
    /// and whether it allows aggregate editing.
    /// </summary>
    public class FilterControlOptions {
        /// <summary>
        /// Represents the full type name of the FilterEditorControl class.
        /// </summary>
        private const string filterEditorControlType = "CYMENEX.XtraFilterEditor.FilterEditorControl";
        /// <summary>
        /// Represents a full type name of the advanced FilterEditorControl class.
        /// </summary>
        private const string advancedFilterEditorControlType = "CYMENEX.DataAccess.UI.FilterEditorControl";
        /// <summary>
        /// Contains default FilterControl options.
        /// </summary>
        public static FilterControlOptions DefaultFilterControlOptions = new FilterControlOptions(FilterEditorViewMode.Visual, true, true, FilterControlAllowAggregateEditing.False);
        /// <summary>
        /// Creates a new <see cref="CYMENEX.XtraEditors.IFilterControl"/> with the specified options.
        /// </summary>
        /// <param name="options">Instructions for creating a filter control.</param>
        /// <returns>A newly created filter control.</returns>
        public static IFilterControl CreateFilterControl(FilterControlOptions options = null) {
            // A null options argument falls back to the shared defaults: visual view, operand
            // icons and menus on, aggregate editing off.
            return CreateFilterControlCore(options ?? DefaultFilterControlOptions);
        }
        /// <summary>
        /// Creates a new filter control that overrides default FilterEditorControl for the text view mode (<see cref="CYMENEX.XtraEditors.FilterEditorViewMode.Text"/>). With this method, you can use the advanced native FilterEditorControl instead of a standard FilterControl when only FilterEditorViewMode.Text is in use.
        /// </summary>
        /// <returns>A newly created filter control.</returns>
        public static IFilterControl CreateFilterEditorControl() {
            // The setting is read on every call, so changing it affects controls created
            // afterwards.
            if (WindowsFormsSettings.GetUseAdvancedFilterEditorControl()) {
                return CreateFilterControl(DXAssemblies.DataAccessUI, advancedFilterEditorControlType);
            }
            else {
                return CreateFilterControl(DXAssemblies.RichEdit, filterEditorControlType);
            }
        }
        /// <summary>
        /// Creates a new advanced filter control that overrides default FilterEditorControl for the text view mode (<see cref="CYMENEX.XtraEditors.FilterEditorViewMode.Text"/>). With this method you can use the native advanced FilterEditorControl instead of a standard FilterControl and specify the FilterControl to use in the IAdvancedFilterEditorControlOwner.CreateLiteFilterControl method when only FilterEditorViewMode.Text is in use.
        /// </summary>
        /// <param name="createFilterControl">A function for constructing filter controls.</param>
        /// <returns>A newly created filter control.</returns>
        public static IFilterControl CreateFilterEditorControl(Func<FilterControl> createFilterControl) {
            if (WindowsFormsSettings.GetUseAdvancedFilterEditorControl()) {
                // Only the advanced editor receives createFilterControl; the other editor is
                // created without it.
                return CreateFilterControl(DXAssemblies.DataAccessUI, advancedFilterEditorControlType, GetCreateParams(createFilterControl));
            } else {
                return CreateFilterControl(DXAssemblies.RichEdit, filterEditorControlType);
            }
        }
        static Tuple<Type, object>[] GetCreateParams(Func<FilterControl> createFilterControl) {
            // The declared type is given explicitly because a null createFilterControl has no
            // runtime type to match the constructor by.
            return new Tuple<Type, object>[] { new Tuple<Type, object>(typeof(Func<FilterControl>), createFilterControl) };
        }
        /// <summary>
        /// Loads the control type by name and calls the public constructor whose parameter types
        /// match parameters exactly; with no parameters the parameterless constructor is used.
        /// Returns null when the type, constructor or interface is absent, and any exception from
        /// loading or construction is swallowed into null so callers can fall back.
        /// </summary>
        static IFilterControl CreateFilterControl(Assembly assembly, string controlTypeName, Tuple<Type, object>[] parameters = null) {
            try {
                System.Type controlType = SafeTypeResolver.GetKnownType(assembly, controlTypeName);
                if (controlType != null) {
                    // Each tuple pairs a declared parameter type with its argument, so the
                    // signature lookup and the invoked arguments stay in the same order.
                    Type[] types = parameters == null ? Type.EmptyTypes : parameters.Select(t => t.Item1).ToArray();
                    ConstructorInfo constructor = controlType.GetConstructor(types);
                    // The as cast returns null when the constructed object does not implement
                    // IFilterControl, which callers treat like a load failure.
                    if (constructor != null) return constructor.Invoke(parameters?.Select(t => t.Item2).ToArray()) as IFilterControl;
                }
                return null;
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CYMENEX.XtraEditors.FilterControlOptions"/> class with the specified settings.
        /// </summary>
        /// <param name="viewMode">The desired filter control view mode.</param>
        /// <param name="showOperandTypeIcon">True to indicate the operand type; otherwise, False.</param>
        /// <param name="useMenuForOperandsAndOperators">True to add menus for selecting columns and operators; otherwise, False.</param>
        /// <param name="allowAggregateEditing">True to allow aggregate filter editing; otherwise, False.</param>
        public FilterControlOptions(FilterEditorViewMode viewMode, bool showOperandTypeIcon, bool useMenuForOperandsAndOperators, FilterControlAllowAggregateEditing allowAggregateEditing) {
            this.ViewMode = viewMode;
            this.ShowOperandTypeIcon = showOperandTypeIcon;
            this.UseMenuForOperandsAndOperators = useMenuForOperandsAndOperators;
            this.AllowAggregateEditing = allowAggregateEditing;
        }
        /// <summary>
        /// Gets or sets the FilterControl view modes.
        /// </summary>
        /// <value>The view mode.</value>
        public FilterEditorViewMode ViewMode { get; set; }
        /// <summary>
        /// Gets or sets a value that indicates whether to display an icon that specifies the current operand type in the filter box.
        /// </summary>
        /// <value>True, to add an icon that specifies the current operand type into filter criteria; otherwise, false.</value>
        public bool ShowOperandTypeIcon { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether the drop-down menu-based selector is used, instead of three labels, in the filter control to specify operand and operator types.
        /// </summary>
        /// <value>True, to add menus for selecting columns and operators into filter criteria; otherwise, false.</value>
        public bool UseMenuForOperandsAndOperators { get; set; }
        /// <summary>
        /// Gets or sets a value that indicates whether <see cref="CYMENEX.XtraEditors.IFilterControl.ActiveFilterCriteria"/> can return aggregate operands for multiple data source columns, or <see cref="CYMENEX.XtraEditors.IFilterControl.ActiveFilterCriteria"/> should return an aggregate function without operands.
        /// </summary>
        /// <value>Whether or not <see cref="CYMENEX.XtraEditors.IFilterControl.ActiveFilterCriteria"/> can return aggregate operands for multiple grid columns.</value>
        public FilterControlAllowAggregateEditing AllowAggregateEditing { get; set; }
        /// <summary>
        /// Gets or sets a context object for the Filter Control.
        /// </summary>
        /// <value>The context object.</value>
        public IDataColumnInfo Context { get; set; }
        static IFilterControl CreateFilterControlCore(FilterControlOptions fcOptions) {
            IFilterControl fc = null;
            // Only non-visual modes try the editor control; visual mode always gets a plain
            // FilterControl. If the editor assembly or type cannot be loaded, fc stays null and
            // the standard control is used instead.
            if (fcOptions != null && fcOptions.ViewMode != FilterEditorViewMode.Visual) fc = CreateFilterEditorControl();
            // The loaded editor receives the requested view mode here; the FilterControl fallback
            // is left in its own default mode, so a text request can silently yield a visual
            // control.
            if (fc != null) fc.SetViewMode(fcOptions.ViewMode);
            else fc = new FilterControl();
            // This check always passes when called from CreateFilterControl, which never passes
            // null.
            if (fcOptions != null) {
                // These settings are applied after the view mode is set and whichever control type
                // was created.
                fc.ShowOperandTypeIcon = fcOptions.ShowOperandTypeIcon;
                fc.UseMenuForOperandsAndOperators = fcOptions.UseMenuForOperandsAndOperators;
                fc.AllowAggregateEditing = fcOptions.AllowAggregateEditing;
                IFilterControlOwner owner = fc as IFilterControlOwner;
                // The context is applied to the FilterControl doing the editing: the result itself
                // when it is one, or the one exposed by an IFilterControlOwner. Controls that are
                // neither get no context.
                FilterControl editControl = fc as FilterControl ?? (owner == null ? null : owner.FilterControl);
                if (editControl != null)
                    editControl.ExpressionContext = fcOptions.Context;
            }
            return fc;
        }
    }
}
