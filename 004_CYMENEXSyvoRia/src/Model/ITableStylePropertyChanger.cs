/*
 * Differential format changer with stripe size get and set, each keyed by element index.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Model
{
    #region ITableStylePropertyChanger
    public interface ITableStylePropertyChanger : IDifferentialFormatPropertyChanger {
        int GetStripeSize(int elementIndex);
        void SetStripeSize(int elementIndex, int value);
    }
    #endregion
}
