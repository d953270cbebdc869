/*
 * Copies a UI slider's value into the cross-platform input axis named by vehicleInputs whenever
 * the slider changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class CustomAxisHandler : MonoBehaviour
    {
        public Slider testValue;
        public VehicleInputs vehicleInputs;

        private void Start()
        {
            testValue.onValueChanged.AddListener(a => { AxisValueChanged(); });
        }

        public void AxisValueChanged()
        {
            CrossPlatformInputManager.SetAxis(vehicleInputs.ToString(), testValue.value);
        }
    }
}
