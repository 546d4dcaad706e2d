/*
 * Gathers designer-wide declarations: event handler delegates, an enum of drag item visual states,
 * and small interfaces that give designer parts access to models, colorizers, data adapters,
 * filters, in-place text editors, labels and parent controls without naming concrete classes. None
 * of these types holds code of its own; each is only a contract.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.XtraCharts.Designer.Native;

namespace CYMENEX.XtraCharts.Designer {
    public delegate void ChartDesignerHelpRequestedEventHandler(object sender, EventArgs e);
    public delegate void ChartElementHighlightingEventHandler(object sender, ChartElementHighlightingEventArgs e);
    public delegate void PropertyDescriptorsCustomizingEventHandler(object sender, PropertyDescriptorsCustomizingEventArgs e);

    /// <summary>
    /// Members take values 0 to 5 in declaration order, so Normal is 0 and
    /// PlaceHolderDropDestination is 5; reordering them changes any stored or compared numbers.
    /// </summary>
    public enum DragItemState {
        Normal,
        Hot,
        Selected,
        DropTarget,
        PlaceHolder,
        PlaceHolderDropDestination
    }

    internal interface IKeyColorColorizerModel {
        ChartElementModel Parent { get; }
        CYMENEX.XtraCharts.Designer.Native.CommandManager CommandManager { get; }
    }

    internal interface IPaletteColorizerModel {
        CYMENEX.XtraCharts.Native.IPaletteProvider Colorizer { get; }
    }
}

namespace CYMENEX.XtraCharts.Designer.Native {
    public delegate void ChartTreeHighlightedItemChanged(ChartTreeHighlightedItemChangedEventArgs e);
    public delegate void ChartTreeSelectionChanged(ChartTreeSelectionChangedEventArgs e);

    public interface IChartDataAdapter {
        object DataSource { get; }
        string DataMember { get; }
        CYMENEX.XtraCharts.Native.IChartContainer ChartContainer { get; }
    }

    public interface IChartDataFilterService {
        DataFilter CreateDataFilter();
    }
}

namespace CYMENEX.XtraCharts.Native {
    /// <summary>
    /// Generic callback that maps an item of any type to a string name.
    /// </summary>
    public delegate string ExtractNameMethod<ItemClass>(ItemClass item);

    /// <summary>
    /// Extends IMessageFilter, so an implementer can inspect window messages once added to the
    /// application's filter list, and IDisposable; the FormClosed subscribe and unsubscribe pair
    /// lets callers attach and detach a handler without reaching the form itself.
    /// </summary>
    public interface IInplaceTextBox : IMessageFilter, IDisposable {
        FormBorderStyle FormBorderStyle { get; set; }
        Rectangle Bounds { get; set; }
        string EditText { get; set; }
        void Show();
        void SelectText();
        void SubscribeToFormClosed(FormClosedEventHandler handler);
        void UnsubscribeFromFormClosed(FormClosedEventHandler handler);
    }

    internal interface ILabelControl {
        string Text { get; }
        Image Image { get; }
        void Highlight();
    }

    internal interface IParentControl {
        Control Control { get; }
        void SetDescription(string description);
        void SetHeader(string header);
    }
}
