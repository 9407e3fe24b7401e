// Stand-in for UnityEngine.Input, KeyCode, Screen and SystemInfo (Unity 4 API). There is no device:
// Input reads a state that the host or a test sets (Input.SetKey: GetKeyDown/GetKeyUp hold for the
// next frame only); Screen is 1280x720 unless set; SystemInfo answers plain values, and the device
// id is stable per machine unless set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly Dictionary<KeyCode, int> s_DownFrame = new Dictionary<KeyCode, int>();
        private static readonly Dictionary<KeyCode, int> s_UpFrame = new Dictionary<KeyCode, int>();

        /// <summary>
        /// Unity's Input.mousePosition and Input.acceleration are read-only and come from the
        /// device. Here they are plain settable properties that keep whatever the host last
        /// assigned, and Reset puts both back to zero.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static Vector3 acceleration { get; set; }

        // Host API: press (down = true) or release a key; GetKeyDown / GetKeyUp answer true during
        // the next frame.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down == s_Held.Contains(key))
            {
                return;
            }
            if (down)
            {
                s_Held.Add(key);
                s_DownFrame[key] = Time.frameCount + 1;
            }
            else
            {
                s_Held.Remove(key);
                s_UpFrame[key] = Time.frameCount + 1;
            }
        }

        public static bool GetKey(KeyCode key)
        {
            return s_Held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int frame;
            return s_DownFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            int frame;
            return s_UpFrame.TryGetValue(key, out frame) && frame == Time.frameCount;
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_DownFrame.Clear();
            s_UpFrame.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        Escape = 27,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        A = 97,
        D = 100,
        J = 106,
        P = 112,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;

        public static int height { get; set; } = 720;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unity's SystemInfo properties are read-only. Here deviceUniqueIdentifier, deviceModel
        /// and operatingSystem have setters, so a host or test can change them for the whole
        /// process.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = MachineId();

        public static string deviceModel { get; set; } = "StandIn Device";

        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Handheld; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static string processorType
        {
            get { return "unknown"; }
        }

        public static int systemMemorySize
        {
            get { return 2048; }
        }

        public static string graphicsDeviceName
        {
            get { return "none"; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "none"; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "none"; }
        }

        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        public static int graphicsDeviceVendorID
        {
            get { return 0; }
        }

        public static int graphicsMemorySize
        {
            get { return 256; }
        }

        public static int graphicsPixelFillrate
        {
            get { return -1; }
        }

        public static int graphicsShaderLevel
        {
            get { return 30; }
        }

        public static int maxTextureSize
        {
            get { return 4096; }
        }

        public static NPOTSupport npotSupport
        {
            get { return NPOTSupport.Full; }
        }

        public static int supportedRenderTargetCount
        {
            get { return 1; }
        }

        public static int supportsStencil
        {
            get { return 1; }
        }

        public static bool supports3DTextures { get { return false; } }

        public static bool supportsAccelerometer { get { return false; } }

        public static bool supportsComputeShaders { get { return false; } }

        public static bool supportsGyroscope { get { return false; } }

        public static bool supportsImageEffects { get { return false; } }

        public static bool supportsInstancing { get { return false; } }

        public static bool supportsLocationService { get { return false; } }

        public static bool supportsRenderTextures { get { return false; } }

        public static bool supportsRenderToCubemap { get { return false; } }

        public static bool supportsShadows { get { return false; } }

        public static bool supportsVertexPrograms { get { return true; } }

        public static bool supportsVibration { get { return false; } }

        // A hex digest of the machine id (or the machine and user name), the same on every run.
        private static string MachineId()
        {
            string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName + "/" + Environment.UserName;
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
        }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public enum NPOTSupport
    {
        None = 0,
        Restricted = 1,
        Full = 2
    }
}
