/*
 * Declares a document view whose report saves to an XDocument and is checked into an HtmlResult.
 */
using System.Data;
using System.Xml.Linq;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views.Events;
using Allabex.Meta.Views;

namespace Allabex.Smeta.Views.UI
{
    public interface IStatRepFormView : IDocumentView
    {
        XDocument SaveStatReport();

        DataRow GetSaveRow();

        HtmlResult ControlStatReport();

        void GetStatCalc();

        /// <summary>
        /// Receives the calculation as an XML string.
        /// </summary>
        void UpdateGridCalc(string xml);

        event ViewEventHandler<IStatRepFormView, System.EventArgs>
            GetStatCalcXml;

        event ViewEventHandler<IStatRepFormView, System.EventArgs>
     DocumentChanged;
    }
}
