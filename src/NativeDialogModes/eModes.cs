/*
 * Lists two dialog modes; the second implicitly takes the value one.
 */
namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0, FAST_APP_SWITCH_SHARE_DIALOG
	};
}
