/*
 * Builds one status image calculator for each of two mask skin elements, the top mask and the left
 * mask, sharing the given look-and-feel and right-to-left flag. It then returns the calculator
 * registered under a requested element name.
 */
using System.Collections;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;
namespace CYMENEX.XtraScheduler.Drawing
{
    public class AppointmentStatusImageCalculatorFactory
    {
        /// <summary>
        /// Keyed by mask skin element name and filled only in the constructor.
        /// </summary>
        Hashtable calculatorsTable = new Hashtable();
        public AppointmentStatusImageCalculatorFactory(UserLookAndFeel lookAndFeel, bool IsRightToLeft)
        {
            calculatorsTable[SchedulerSkins.SkinAppointmentStatusTopMask] =
                new AppointmentStatusAtTopImageCalculator(lookAndFeel, SchedulerSkins.SkinAppointmentStatusTopMask, IsRightToLeft);
            calculatorsTable[SchedulerSkins.SkinAppointmentStatusLeftMask] =
                new AppointmentStatusAtLeftImageCalculator(lookAndFeel, SchedulerSkins.SkinAppointmentStatusLeftMask, IsRightToLeft);
        }
        public AppointmentStatusImageCalculator GetStatusImageCalculator(string maskSkinElementName)
        {
            AppointmentStatusImageCalculator calculator =
                (AppointmentStatusImageCalculator)calculatorsTable[maskSkinElementName];
            // An unregistered name raises an internal exception instead of returning null.
            if (calculator == null)
                Exceptions.ThrowInternalException();

            return calculator;
        }
    }
}
