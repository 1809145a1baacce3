/*
 * Sets up the required InControlManager when the object wakes: on mobile devices that fail the
 * power check the whole object is destroyed, and on macOS the manager switches to native input and
 * is then disabled and re-enabled.
 */
using InControl;
using UnityEngine;

[RequireComponent(typeof(InControlManager))]
public class InControlConfigurator : MonoBehaviour {

	void Awake () {
		if (DevUtils.isMobile() && !DevUtils.isPowerfulDevice()) {
			Destroy (gameObject);
			// Returning here skips the macOS setup, because the object is already being destroyed.
			return;
		}

		if (isMac()) {
			GetComponent<InControlManager> ().enableNativeInput = true;
			(GetComponent<InControlManager> ()).enabled=false;
			(GetComponent<InControlManager> ()).enabled=true;
		}
	}

	public void Start() {
	}

	public  bool isMac() {
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer) {
			return true;
		}
		return false;
	}

}
