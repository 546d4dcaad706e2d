#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Data;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Controls.Buttons;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Meta.DomainModels;
using Allabex.Meta.Views;
using Allabex.Meta.Views.Services;
using Allabex.Meta.Views.Services.EventControl;
using Allabex.Meta.Views.UI;
using Allabex.Meta.Views.UI.Abstract;
using Allabex.Core.Logging;
using Allabex.Core.Utils;
using Allabex.Core.Views.Controls.Forms;
using Allabex.Core.Views.Controls.Panels;
using Allabex.Core.Views.Data;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.Presenters;
using Allabex.Core.Views.Service;
using Allabex.Meta.Views.Events;
using Allabex.Meta.Views.Events.KladrImport;
using Allabex.Smeta.Common;
using Allabex.Smeta.Common.Adapters;
using Allabex.Smeta.Common.Presenters;
using Allabex.Smeta.DomainModels;
using Allabex.Smeta.DomainObjects.Constants;
using Allabex.Smeta.Views.Descriptors;
using Allabex.Smeta.Views.Services;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Smeta.Common.Services;
using Allabex.Smeta.Services;
using Allabex.Smeta.Views.Events;

namespace Allabex.Smeta.Views.UI
{
    public interface IImportKladrView : IView
    {
        event ViewEventHandler<IImportKladrView, EodEventArgs> RunEOD;

        event ViewEventHandler<IImportKladrView, EventArgs> SysLog;

        void SetStatusStart();

        void SetStatusFinish();

        void SetStatus(string text, int progress);

        List<Dictionary<string, object>> SelectRegions(DataTable regions);

        Boolean ShowProtocol(string caption, HtmlResult htmlResult, bool allowIgnoring);
    }
}
