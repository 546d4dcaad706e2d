/*
 * Holds one alert moment as a DateTime and gives it value equality, so two alert infos with the
 * same time compare equal even when they are different objects. The == operator handles the
 * reference and null cases itself and then calls the left operand's virtual Equals, so a subclass
 * on the left can add fields to the comparison.
 */
using System;

namespace CYMENEX.XtraScheduler
{
    public class AlertInfoBase
    {
        private DateTime dateTime;


        public static bool operator ==(AlertInfoBase a, AlertInfoBase b)
        {
            if ((object)a == (object)b)
                return true;

            if ((object)a == null || (object)b == null)
                return false;

            return a.Equals(b);
        }

        public static bool operator !=(AlertInfoBase a, AlertInfoBase b)
        {
            return !(a == b);
        }

        public DateTime DateTime { get { return dateTime; } }

        internal AlertInfoBase() { }

        internal AlertInfoBase(DateTime dateTime)
        {
            this.dateTime = dateTime;
        }

        /// <summary>
        /// Derived types override this so the clone keeps their own type and extra data and only
        /// the time changes.
        /// </summary>
        public virtual AlertInfoBase CloneWithNewTime(DateTime value)
        {
            var result = new AlertInfoBase(value);
            return result;
        }

        public override bool Equals(object obj)
        {
            var alertInfo = obj as AlertInfoBase;
            if ((object)alertInfo == null)
                return false;
            return alertInfo.DateTime == this.DateTime;
        }

        public override int GetHashCode()
        {
            return this.DateTime.GetHashCode();
        }
    }
}
