/*
 * Shows debug messages only while DevUtils.IS_DEBUG is set. On Android and in the editor the
 * message goes to the log, and on iOS it appears in a native popup.
 */
using UnityEngine;

namespace utils {
	public class DebugUtils  {
		public DebugUtils () {

		}

		public static void displayMessage(string title, string text) {
			if (!DevUtils.IS_DEBUG) {
				return;
			}
			if (DevUtils.isAndroid ()) {
				Debug.Log (title + " : " + text);
			}
			if (DevUtils.isIOS ()) {
 				IOSNativePopUpManager.showMessage(title, text);
			}
			// These checks are separate ifs, so a message is logged twice whenever both the
			// Android check and the editor check hold.
			if (Application.isEditor) {
				Debug.Log (title + " : " + text);
			}
		}

		static void OnMessageClose() {
			Debug.Log("message closed");
		}

	}
}
