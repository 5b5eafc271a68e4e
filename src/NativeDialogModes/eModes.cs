/*
 * Gives the two dialog modes fixed values, 0 and 1.
 */
using UnityEngine;
using NativeDialogModes;
using IAP;

namespace NativeDialogModes
{
    public enum eModes { WEBVIEW_DIALOG_MODE = 0, FAST_APP_SWITCH_SHARE_DIALOG = 1 }
}
