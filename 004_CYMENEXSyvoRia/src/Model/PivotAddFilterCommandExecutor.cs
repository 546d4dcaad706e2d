/*
 * Applies one pivot filter to every pivot table linked with the target through a timeline cache.
 * For each timeline cache containing the target, a copy of the command runs on each of the other
 * tables there. The original command then runs and timeline listeners are notified. Only the
 * original's result is returned; the results of the copies are ignored.
 */
using System.Linq;

namespace CYMENEX.SyvoRia.Model
{
    public static class PivotAddFilterCommandExecutor
    {
        public static bool Execute(PivotAddFilterCommand command)
        {
            var currentTable = command.PivotTable;
            var fieldIndex = command.FieldIndex;
            var filterType = command.FilterType;

            foreach (var cache in currentTable.DocumentModel.TimelineCaches)
            {
                if (cache.PivotTables.Contains(currentTable))
                {
                    foreach (var pivotTable in cache.PivotTables.InnerList.Where(table => table != currentTable))
                    {
                        var command1 = new PivotAddFilterCommand(
                            pivotTable, fieldIndex, filterType, command.ErrorHandler);
                        command1.FirstValue = command.FirstValue;
                        command1.FirstValueIsDate = command.FirstValueIsDate;

                        // The second value and its date flag are copied only when they are set, so
                        // otherwise the copy keeps its own default.
                        if (command.SecondValue != VariantValue.Missing)
                        {
                            command1.SecondValue = command.SecondValue;
                            command1.SecondValueIsDate = command.SecondValueIsDate;
                        }

                        command1.Execute();
                    }
                }
            }

            var result = command.Execute();

            TimelineNotifications.OnPivotFilterChanged(currentTable, fieldIndex, filterType, command.PivotFilter);

            return result;
        }
    }
}
