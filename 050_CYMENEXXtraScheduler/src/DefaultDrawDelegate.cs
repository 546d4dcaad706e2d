/*
 * Takes no arguments and returns nothing; the target must capture any state it needs.
 */
namespace CYMENEX.XtraScheduler {
    public delegate void DefaultDrawDelegate();

}
