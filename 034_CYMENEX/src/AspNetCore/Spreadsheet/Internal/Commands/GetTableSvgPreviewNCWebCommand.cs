/*
 * Collects table style preview data for the client. PopulateSvgResult goes through the light,
 * medium and dark preset sets in that order and draws each preset into an 86 by 66 rectangle with
 * its own TableStyleViewInfoPainter. GetResult returns the resulting TableSvgInfo list under
 * "svg". Only the light set gets an extra "None" entry, and it comes first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal.Commands
{
    public class GetTableSvgPreviewNCWebCommand : NCWebCommandBase
    {
        protected string SvgResult { get; private set; }
        protected List<TableStyleViewInfoPainter.TableSvgInfo> TableSvgInfoes { get; private set; }
        

        protected override string CustomResultProcessingFunction { get { return "onTablePresetsReceived"; } }

        public GetTableSvgPreviewNCWebCommand(WebSpreadsheetCommandContext context) : base(context) {}

        public override DocumentHandlerResponse GetResult(SpreadsheetRenderHelper renderHelper)
        {
            PopulateSvgResult();

            Hashtable result = new Hashtable();
            result["svg"] = this.TableSvgInfoes;
            return PrepareResponse(result);
        }

        protected void PopulateSvgResult()
        {
            // The list is recreated on every call, so repeated requests do not accumulate entries.
            TableSvgInfoes = new List<TableStyleViewInfoPainter.TableSvgInfo>();

            PopulateSvgResultWithStyleSet(new LightTableStyleSet(), true);
            PopulateSvgResultWithStyleSet(new MediumTableStyleSet(), false);
            PopulateSvgResultWithStyleSet(new DarkTableStyleSet(), false);
        }
        protected void PopulateSvgResultWithStyleSet(TableStyleSet styleSet, bool addNone)
        {
            if (addNone)
            {
                // The "None" style name is also the id suffix, which gives the id GroupPrefix +
                // "None".
                PopulateSvgResultWithStyleSetCore(styleSet, "None", "None");
            }
            for (int i = 0; i < styleSet.PresetsCount; i++)
            {
                // Each id is the group prefix plus the preset index, so a set with three presets
                // yields the suffixes "0", "1" and "2".
                PopulateSvgResultWithStyleSetCore(styleSet, styleSet.GetStyleName(i), i.ToString());
            }
        }
        protected void PopulateSvgResultWithStyleSetCore(TableStyleSet styleSet, string styleName, string suffix)
        {
            // A new painter is needed for each style because a painter keeps adding colors and
            // lines to its SvgInfo.
            TableStyleViewInfoPainter table = new TableStyleViewInfoPainter();
            table.Helper = new TableStyleViewInfo(InnerControl.DocumentModel, styleName);
            TableSvgInfoes.Add(table.Draw(new Rectangle(0, 0, 86, 66), styleSet.GroupPrefix + suffix));
        }
    }
}
