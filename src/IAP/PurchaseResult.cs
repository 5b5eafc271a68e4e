/*
 * Enumerates three purchase outcomes: succeeded, failed or cancelled, valued 0 to 2.
 */
using UnityEngine;

namespace IAP {
    public enum PurchaseResult {
        Succeeded,
        Failed,
        Cancelled
    }
}
