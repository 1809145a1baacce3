// Stand-in for the InControl input library (InputManager, InputDevice, InControlManager): no gamepad is attached.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
    public class InputDevice
    {
        /// <summary>The device answered when none is attached: it has no controls.</summary>
        public static readonly InputDevice Null = new InputDevice("None");
        public string Name;
        public InputDevice(string name) { Name = name; }
    }

    public static class InputManager
    {
        static List<InputDevice> devices = new List<InputDevice>();
        static InputDevice active;

        public static ReadOnlyCollection<InputDevice> Devices { get { return devices.AsReadOnly(); } }
        public static InputDevice ActiveDevice
        {
            get { return active ?? InputDevice.Null; }
            set { active = value; }
        }
        public static bool EnableNativeInput;
        public static void AttachDevice(InputDevice inputDevice) { devices.Add(inputDevice); active = inputDevice; }
    }

    public class InControlManager : MonoBehaviour
    {
        public bool enableNativeInput;

        void OnEnable() { InputManager.EnableNativeInput = enableNativeInput; }
    }
}
