namespace CYMENEX.XtraScheduler.Internal {
}
