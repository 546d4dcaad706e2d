/*
 * Two connector positions: Start is 0 and Finish is 1.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public enum ConnectorPosition
    {
        Start,
        Finish
    }
}
