/*
 * Builds the configuration page's whole visual tree in code, without XAML markup. The constructor
 * assembles a header, an environment table, environment actions, and import, system, security and
 * sync cards, stacked in that order inside a scroll viewer. Most values come from bindings.
 * Command and data paths resolve against the DataContext the page inherits. Label text resolves
 * against LocalizationService.Instance. Colours come from named resources through BindResource.
 * The remaining static helpers build reusable pieces (buttons, cards, headers, status lines,
 * setting rows) that every section combines in the same way.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using LorroNex.Gui.Controls;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Views.Pages;

public partial class ConfigPage : UserControl
{
    /// <summary>
    /// Builds and installs the content at construction, so the page is complete before it is
    /// attached or given a DataContext.
    /// </summary>
    public ConfigPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The converter is looked up once and handed to every card that shows a status line. It is
    /// null when there is no current Application or the resource is missing or not an
    /// IValueConverter, and it is passed on unchanged in that case.
    /// </summary>
    private void InitializeComponent()
    {
        var notNullToBool = Application.Current?.FindResource("NotNullToBool") as IValueConverter;

        var root = new StackPanel
        {
            Spacing = 16,
            MaxWidth = 900,
            HorizontalAlignment = HorizontalAlignment.Stretch
        };
        root.Children.Add(BuildHeader());
        root.Children.Add(BuildEnvironmentList());
        root.Children.Add(BuildEnvironmentActions());
        root.Children.Add(BuildImportCard(notNullToBool));
        root.Children.Add(BuildSystemCard(notNullToBool));
        root.Children.Add(BuildSecurityCard());
        root.Children.Add(BuildSyncCard(notNullToBool));

        Content = new ScrollViewer
        {
            Padding = new Thickness(24, 20, 24, 20),
            HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
            Content = root
        };
    }

    /// <summary>
    /// The two-column grid pins the title block to the left and the action buttons to the right.
    /// The "*" column takes the spare width and the "Auto" column is exactly as wide as the
    /// buttons.
    /// </summary>
    private static Control BuildHeader()
    {
        var grid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,Auto"),
            Margin = new Thickness(0, 0, 0, 4)
        };

        var title = LocalizedText("ConfigTitle");
        title.Classes.Add("macTitle1");
        var subtitle = LocalizedText("ConfigSubtitle");
        subtitle.Classes.Add("macCaption");
        subtitle.FontSize = 12;
        grid.Children.Add(new StackPanel { Spacing = 2, Children = { title, subtitle } });

        var refreshIcon = new IconPath
        {
            Data = "M14 8a6 6 0 1 1-1.8-4.3 M13 2v3h-3",
            Width = 12,
            Height = 12,
            StrokeThickness = 1.5
        };
        // The refresh icon's stroke follows the enclosing Button's Foreground rather than a fixed
        // colour. A secondary-styled button therefore gets an icon that matches its own text
        // colour in every state.
        refreshIcon.Bind(IconPath.StrokeProperty, new Binding("Foreground")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor) { AncestorType = typeof(Button) }
        });
        // A null label brush leaves the label with its styled foreground, matching the bound icon.
        // The primary button below instead forces white to match its white icon.
        var refreshButton = IconButton("RefreshCommand", "macSecondary", refreshIcon, "Refresh", null);

        var addIcon = WhiteIcon("M8 3v10 M3 8h10", 2);
        var addButton = IconButton("AddEnvironmentCommand", "macPrimary", addIcon, "AddEnvironment", Brushes.White);

        var actions = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            VerticalAlignment = VerticalAlignment.Center,
            Children = { refreshButton, addButton }
        };
        Grid.SetColumn(actions, 1);
        grid.Children.Add(actions);

        return grid;
    }

    /// <summary>
    /// This instance method builds the status column through BuildEnvironmentCell, which this class
    /// declares elsewhere. The table is read-only, so editing happens only through the bound
    /// commands.
    /// </summary>
    private Control BuildEnvironmentList()
    {
        var dataGrid = new DataGrid
        {
            AutoGenerateColumns = false,
            IsReadOnly = true,
            CanUserResizeColumns = true,
            CanUserSortColumns = true,
            GridLinesVisibility = DataGridGridLinesVisibility.Horizontal,
            BorderThickness = new Thickness(0),
            Background = Brushes.Transparent,
            MinHeight = 240
        };
        // Selecting a row feeds SelectedEnvironment, which the Activate and Delete buttons'
        // commands can act on.
        dataGrid.Bind(DataGrid.ItemsSourceProperty, new Binding("Environments"));
        dataGrid.Bind(DataGrid.SelectedItemProperty, new Binding("SelectedEnvironment"));
        BindResource(dataGrid, TemplatedControl.ForegroundProperty, "MacTextPrimaryBrush");

        // Star widths split the space left after the fixed 80-pixel status column in the ratio
        // 1:2. At 900 wide, about 820 remains, giving roughly 273 to Name and 547 to Description,
        // before borders and padding.
        var nameColumn = new DataGridTextColumn
        {
            Binding = new Binding("Name"),
            Width = new DataGridLength(1, DataGridLengthUnitType.Star)
        };
        nameColumn.Bind(DataGridColumn.HeaderProperty, Localized("ColumnName"));
        dataGrid.Columns.Add(nameColumn);

        var descriptionColumn = new DataGridTextColumn
        {
            Binding = new Binding("Description"),
            Width = new DataGridLength(2, DataGridLengthUnitType.Star)
        };
        descriptionColumn.Bind(DataGridColumn.HeaderProperty, Localized("ColumnDescription"));
        dataGrid.Columns.Add(descriptionColumn);

        // Each status cell is produced per row item typed as ConfigEnvironment, with the data item
        // passed straight to BuildEnvironmentCell.
        var statusColumn = new DataGridTemplateColumn
        {
            Width = new DataGridLength(80),
            CellTemplate = new FuncDataTemplate<ConfigEnvironment>((environment, _) => BuildEnvironmentCell(environment))
        };
        statusColumn.Bind(DataGridColumn.HeaderProperty, Localized("ColumnStatus"));
        dataGrid.Columns.Add(statusColumn);

        // Uses zero padding, unlike the Card helper's 20, so the grid's rows run to the card's
        // edges while still taking the macCard style.
        var card = new Border
        {
            Padding = new Thickness(0),
            Child = new Panel { Children = { dataGrid } }
        };
        card.Classes.Add("macCard");
        return card;
    }

    /// <summary>
    /// These buttons carry no selection logic of their own. Whether they do anything for the
    /// current row is left to the bound commands.
    /// </summary>
    private static Control BuildEnvironmentActions()
    {
        var activateButton = IconButton(
            "ActivateEnvironmentCommand",
            "macPrimary",
            WhiteIcon("M5 8l2 2 4-4", 1.6),
            "Activate",
            Brushes.White);

        var deleteButton = IconButton(
            "DeleteEnvironmentCommand",
            "macDanger",
            WhiteIcon("M3 6h10 M5 6v-1a2 2 0 0 1 2-2h2a2 2 0 0 1 2 2v1 M6 9V4 M9 9V4 M4 6l1 9a1.5 1.5 0 0 0 1.5 1.4h3A1.5 1.5 0 0 0 11 15l1-9", 1.5),
            "Delete",
            Brushes.White);

        return new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            Children = { activateButton, deleteButton }
        };
    }

    private static Control BuildImportCard(IValueConverter? notNullToBool)
    {
        var content = new StackPanel { Spacing = 12 };
        content.Children.Add(SectionHeader("M3 5h10M6 8h4M3 11h10", "MacSystemBlueBrush", "ImportSectionTitle"));
        content.Children.Add(Description("ImportSectionDescription"));

        // The text box fills the "*" column and the Import button takes only its own width, offset
        // by an 8-pixel left margin.
        var row = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };

        var urlBox = new TextBox();
        Grid.SetColumn(urlBox, 0);
        // Two-way binding writes typed text back to ImportUrl, so ImportCommand can read the
        // current URL.
        urlBox.Bind(TextBox.TextProperty, new Binding("ImportUrl") { Mode = BindingMode.TwoWay });
        urlBox.Classes.Add("macInput");
        urlBox.Bind(TextBox.WatermarkProperty, Localized("ImportUrlWatermark"));
        row.Children.Add(urlBox);

        var importButton = TextButton("ImportCommand", "macPrimary", "Import");
        Grid.SetColumn(importButton, 1);
        importButton.Margin = new Thickness(8, 0, 0, 0);
        row.Children.Add(importButton);

        content.Children.Add(row);
        content.Children.Add(StatusText("ImportStatus", notNullToBool, false));

        return Card(content);
    }

    private static Control BuildSystemCard(IValueConverter? notNullToBool)
    {
        var content = new StackPanel { Spacing = 14 };
        content.Children.Add(SectionHeader("M2 4h12v8H2z M5 14h6 M8 11v3", "MacSystemPurpleBrush", "SystemSectionTitle"));

        var proxySection = new StackPanel { Spacing = 8 };
        // The title is a localization key, but the description is a view-model path, so the status
        // line under each setting can change at runtime.
        proxySection.Children.Add(SettingRow(
            "SystemProxyTitle",
            "SystemSettings.SystemProxyStatus",
            SettingToggle("SystemSettings.IsSystemProxyEnabled", "SystemSettings.ToggleSystemProxyCommand")));
        content.Children.Add(SeparatedSection(proxySection));

        var bypassSection = new StackPanel { Spacing = 8 };
        bypassSection.Children.Add(SettingRow(
            "BypassTitle",
            "SystemSettings.BypassStatus",
            SettingToggle("SystemSettings.IsBypassEnabled", "SystemSettings.ToggleBypassCommand")));
        var bypassBox = new TextBox();
        // Two-way binding keeps BypassList in sync with what the user types.
        bypassBox.Bind(TextBox.TextProperty, new Binding("SystemSettings.BypassList") { Mode = BindingMode.TwoWay });
        bypassBox.Classes.Add("macInput");
        bypassBox.Bind(TextBox.WatermarkProperty, Localized("BypassListWatermark"));
        bypassSection.Children.Add(bypassBox);
        content.Children.Add(SeparatedSection(bypassSection));

        var shortcutSection = new StackPanel { Spacing = 8 };
        shortcutSection.Children.Add(SettingRow(
            "ShortcutTitle",
            "SystemSettings.ShortcutStatus",
            TextButton("SystemSettings.CreateShortcutCommand", "macSecondary", "CreateShortcut")));
        // The shortcut section is added without SeparatedSection because it is the last setting,
        // so no divider line is drawn above the status message.
        content.Children.Add(shortcutSection);

        content.Children.Add(StatusText("SystemSettings.StatusMessage", notNullToBool, false));

        return Card(content);
    }

    private static Control BuildSecurityCard()
    {
        var content = new StackPanel { Spacing = 12 };
        content.Children.Add(SectionHeader(
            "M8 1.5l5.5 2.5v3.5c0 3-2 5.5-5.5 7-3.5-1.5-5.5-4-5.5-7V4z",
            "MacSystemOrangeBrush",
            "SecuritySectionTitle"));

        var warningTitle = LocalizedText("SecurityWarningTitle");
        warningTitle.FontSize = 12;
        warningTitle.FontWeight = FontWeight.SemiBold;
        BindResource(warningTitle, TextBlock.ForegroundProperty, "MacWarningBarForegroundBrush");

        var warningText = LocalizedText("SecurityWarningDescription");
        warningText.FontSize = 11;
        warningText.TextWrapping = TextWrapping.Wrap;
        BindResource(warningText, TextBlock.ForegroundProperty, "MacWarningBarForegroundBrush");

        var warningBar = new Border
        {
            CornerRadius = new CornerRadius(6),
            Padding = new Thickness(10, 8, 10, 8),
            Child = new StackPanel { Spacing = 4, Children = { warningTitle, warningText } }
        };
        // The warning bar is shown or hidden by the view model, while the install button below
        // stays visible either way.
        warningBar.Bind(Visual.IsVisibleProperty, new Binding("IsSecurityWarningVisible"));
        BindResource(warningBar, Border.BackgroundProperty, "MacWarningBarBackgroundBrush");
        content.Children.Add(warningBar);

        content.Children.Add(TextButton("InstallCertificateCommand", "macSecondary", "InstallCertificate"));

        return Card(content);
    }

    private static Control BuildSyncCard(IValueConverter? notNullToBool)
    {
        var content = new StackPanel { Spacing = 12 };
        content.Children.Add(SectionHeader("M8 2v10 M3 7l5-5 5 5 M3 14h10", "MacSystemBlueBrush", "SyncSectionTitle"));
        content.Children.Add(Description("SyncSectionDescription"));

        var uploadButton = TextButton("UploadCommand", "macPrimary", "Upload");
        // The "!" prefix negates IsSyncing, so both sync buttons are disabled while a sync is in
        // progress and re-enabled when it ends.
        uploadButton.Bind(InputElement.IsEnabledProperty, new Binding("!IsSyncing"));

        var downloadButton = TextButton("DownloadCommand", "macSecondary", "Download");
        downloadButton.Bind(InputElement.IsEnabledProperty, new Binding("!IsSyncing"));

        content.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8,
            Children = { uploadButton, downloadButton }
        });

        // Sync status is the only status line that wraps, so long sync messages break across lines
        // instead of being clipped.
        content.Children.Add(StatusText("SyncStatus", notNullToBool, true));

        return Card(content);
    }

    /// <summary>
    /// The key is used as a property path on the localization service, not on the DataContext, so
    /// every label reads from the same shared instance.
    /// </summary>
    private static Binding Localized(string key)
    {
        return new Binding(key) { Source = LocalizationService.Instance };
    }

    /// <summary>
    /// Binds to a resource observable rather than a one-time lookup, so the property follows the
    /// resource if it changes, for example on a theme switch. The lookup starts from the target
    /// control, so resources in its ancestors are found.
    /// </summary>
    private static void BindResource(Control target, AvaloniaProperty property, string key)
    {
        target.Bind(property, target.GetResourceObservable(key));
    }

    private static TextBlock LocalizedText(string key)
    {
        var text = new TextBlock();
        text.Bind(TextBlock.TextProperty, Localized(key));
        return text;
    }

    /// <summary>
    /// White strokes are fixed rather than bound, so these icons suit only filled button styles
    /// such as macPrimary and macDanger.
    /// </summary>
    private static IconPath WhiteIcon(string data, double strokeThickness)
    {
        return new IconPath
        {
            Data = data,
            Width = 12,
            Height = 12,
            StrokeThickness = strokeThickness,
            Stroke = Brushes.White
        };
    }

    private static Button CommandButton(string commandPath, string styleClass)
    {
        var button = new Button();
        button.Bind(Button.CommandProperty, new Binding(commandPath));
        button.Classes.Add(styleClass);
        return button;
    }

    /// <summary>
    /// The icon and label sit side by side with 6 pixels between them, and the label is centred
    /// vertically against the 12-pixel icon.
    /// </summary>
    private static Button IconButton(string commandPath, string styleClass, IconPath icon, string labelKey, IBrush? labelForeground)
    {
        var button = CommandButton(commandPath, styleClass);
        var label = LocalizedText(labelKey);
        label.VerticalAlignment = VerticalAlignment.Center;
        if (labelForeground != null)
        {
            label.Foreground = labelForeground;
        }
        button.Content = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 6,
            Children = { icon, label }
        };
        return button;
    }

    /// <summary>
    /// Binds the localized string directly as the button's content, so the button shows plain text
    /// with no icon.
    /// </summary>
    private static Button TextButton(string commandPath, string styleClass, string labelKey)
    {
        var button = CommandButton(commandPath, styleClass);
        button.Bind(ContentControl.ContentProperty, Localized(labelKey));
        return button;
    }

    /// <summary>
    /// Gives every section the same 20-pixel padding, 10-pixel corners and macCard style.
    /// </summary>
    private static Border Card(Control content)
    {
        var card = new Border
        {
            Padding = new Thickness(20),
            CornerRadius = new CornerRadius(10),
            Child = content
        };
        card.Classes.Add("macCard");
        return card;
    }

    /// <summary>
    /// The icon's colour is taken from the given resource key, which lets each card carry its own
    /// accent while sharing the 18-pixel size and stroke.
    /// </summary>
    private static StackPanel SectionHeader(string iconData, string iconBrushKey, string titleKey)
    {
        var icon = new IconPath
        {
            Data = iconData,
            Width = 18,
            Height = 18,
            StrokeThickness = 1.6
        };
        BindResource(icon, IconPath.StrokeProperty, iconBrushKey);

        var title = LocalizedText(titleKey);
        title.FontSize = 15;
        title.FontWeight = FontWeight.SemiBold;
        BindResource(title, TextBlock.ForegroundProperty, "MacTextPrimaryBrush");
        title.VerticalAlignment = VerticalAlignment.Center;

        return new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 10,
            Children = { icon, title }
        };
    }

    private static TextBlock Description(string key)
    {
        var text = LocalizedText(key);
        text.FontSize = 11;
        text.TextWrapping = TextWrapping.Wrap;
        BindResource(text, TextBlock.ForegroundProperty, "MacTextTertiaryBrush");
        return text;
    }

    /// <summary>
    /// The same path is bound twice: once for the text, and once through the converter for
    /// visibility. With the converter present, the line's visibility is derived from the status
    /// value itself, so the status hides or shows with its message.
    /// </summary>
    private static TextBlock StatusText(string path, IValueConverter? notNullToBool, bool wrap)
    {
        var text = new TextBlock { FontSize = 11 };
        text.Bind(TextBlock.TextProperty, new Binding(path));
        if (wrap)
        {
            text.TextWrapping = TextWrapping.Wrap;
        }
        BindResource(text, TextBlock.ForegroundProperty, "MacSystemGreenBrush");
        text.Bind(Visual.IsVisibleProperty, new Binding(path) { Converter = notNullToBool });
        return text;
    }

    /// <summary>
    /// A 1-pixel bottom border plus 12 pixels of bottom padding draws a divider line under the
    /// section, spaced away from its content.
    /// </summary>
    private static Border SeparatedSection(Control content)
    {
        var section = new Border
        {
            BorderThickness = new Thickness(0, 0, 0, 1),
            Padding = new Thickness(0, 0, 0, 12),
            Child = content
        };
        BindResource(section, Border.BorderBrushProperty, "MacSeparatorBrush");
        return section;
    }

    /// <summary>
    /// The description uses the secondary brush at 11 points under a 13-point title. The trailing
    /// control sits in the "Auto" column at the row's right edge.
    /// </summary>
    private static Grid SettingRow(string titleKey, string descriptionPath, Control trailing)
    {
        var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto") };

        var title = LocalizedText(titleKey);
        title.FontSize = 13;
        title.FontWeight = FontWeight.Medium;

        var description = new TextBlock { FontSize = 11 };
        description.Bind(TextBlock.TextProperty, new Binding(descriptionPath));
        BindResource(description, TextBlock.ForegroundProperty, "MacTextSecondaryBrush");

        var texts = new StackPanel { Spacing = 2, Children = { title, description } };
        Grid.SetColumn(texts, 0);
        grid.Children.Add(texts);

        Grid.SetColumn(trailing, 1);
        grid.Children.Add(trailing);

        return grid;
    }

    /// <summary>
    /// ToggleSwitch derives from Button, so it accepts a Command. A click both flips IsChecked,
    /// which the two-way binding writes back to the view model, and runs the bound command.
    /// </summary>
    private static ToggleSwitch SettingToggle(string isCheckedPath, string commandPath)
    {
        var toggle = new ToggleSwitch();
        toggle.Bind(ToggleButton.IsCheckedProperty, new Binding(isCheckedPath) { Mode = BindingMode.TwoWay });
        toggle.Bind(Button.CommandProperty, new Binding(commandPath));
        return toggle;
    }
}
