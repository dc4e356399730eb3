/*
 * Enums for an isolate's pass/fail status and why a sample awaits collection.
 */
namespace xLab.Common.Models {
    public enum eIsolateStatus {
        P = 0, //passed
        F = 1, //failed
    }
    public enum eToCollectReason : int {
        None = 0,
        Recollect = 1,
        ToBeCollected = 2,

    }
}
