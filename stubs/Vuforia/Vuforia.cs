// Stand-in for Vuforia (not Vuforia's code): the AR camera's behaviour and the init result that its callbacks get
// when it is enabled. The host sets that result (INIT_SUCCESS, or an error such as no camera access).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Enabling a VuforiaBehaviour passes the current runtime's preset initResult to a snapshot of
    /// every registered callback at once; NewSession swaps in a fresh runtime with no callbacks and
    /// a success result.
    /// </summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        void OnEnable() => VuforiaRuntime.Instance.Initialize();
    }

    public class VuforiaRuntime
    {
        public static VuforiaRuntime Instance { get; private set; } = new VuforiaRuntime();
        public VuforiaUnity.InitError initResult = VuforiaUnity.InitError.INIT_SUCCESS;
        readonly List<Action<VuforiaUnity.InitError>> callbacks = new List<Action<VuforiaUnity.InitError>>();

        public static void NewSession() => Instance = new VuforiaRuntime();

        public void RegisterVuforiaInitErrorCallback(Action<VuforiaUnity.InitError> callback) => callbacks.Add(callback);
        public void UnregisterVuforiaInitErrorCallback(Action<VuforiaUnity.InitError> callback) => callbacks.Remove(callback);

        internal void Initialize()
        {
            foreach (var callback in callbacks.ToArray()) callback(initResult);
        }
    }

    public class VuforiaUnity
    {
        public enum InitError
        {
            INIT_SUCCESS,
            INIT_ERROR,
            INIT_DEVICE_NOT_SUPPORTED,
            INIT_NO_CAMERA_ACCESS,
            INIT_LICENSE_ERROR_MISSING_KEY,
            INIT_LICENSE_ERROR_INVALID_KEY,
            INIT_LICENSE_ERROR_NO_NETWORK_PERMANENT,
            INIT_LICENSE_ERROR_NO_NETWORK_TRANSIENT,
            INIT_LICENSE_ERROR_CANCELED_KEY,
            INIT_LICENSE_ERROR_PRODUCT_TYPE_MISMATCH,
            INIT_EXTERNAL_DEVICE_NOT_DETECTED,
            INIT_NO_NETWORK_PERMANENT,
            INIT_NO_NETWORK_TRANSIENT,
            INIT_LICENSE_ERROR_INVALID_KEY_BUNDLE_COMBINATION,
            INIT_LICENSE_ERROR_NO_CAMERA_ACCESS
        }
    }

    public class DeviceTracker
    {
        public enum TRACKING_MODE { DEFAULT }
    }

    public class RotationalDeviceTracker : DeviceTracker
    {
        public enum MODEL_CORRECTION_MODE { NONE }
    }
}
