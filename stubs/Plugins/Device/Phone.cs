// Stand-in for the phone itself: the hook through which the device screen sees and drives the plugin stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Plugins.Device
{
    /// <summary>
    /// The phone the plugins run on: its data folder, what it shows (SMS/e-mail sent, local
    /// notifications, the fingerprint prompt), its GPS and its fingerprint sensor.
    /// </summary>
    public static class Phone
    {
        private static readonly object _lock = new object();
        private static readonly List<string> _shown = new List<string>();
        private static string _dataDir;
        private static TaskCompletionSource<bool?> _fingerprint;

        /// <summary>Raised with every text the phone shows.</summary>
        public static event Action<string> Shown;

        internal static event Action<double, double> LocationChanged;

        /// <summary>
        /// The app's data folder: PELMEREX_DEVICE_DIR when set, else ".device/" under the working directory;
        /// created on demand. Setting null goes back to that default.
        /// </summary>
        public static string DataDir
        {
            get
            {
                var dir = _dataDir ?? Environment.GetEnvironmentVariable("PELMEREX_DEVICE_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? ".device" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
            set => _dataDir = value;
        }

        /// <summary>Everything shown so far, oldest first.</summary>
        public static IReadOnlyList<string> ShownTexts
        {
            get { lock (_lock) return _shown.ToArray(); }
        }

        /// <summary>The GPS location, null until one is set.</summary>
        public static (double Latitude, double Longitude)? Location { get; private set; }

        /// <summary>True while the fingerprint sensor waits for a touch.</summary>
        public static bool FingerprintAsking
        {
            get { lock (_lock) return _fingerprint != null; }
        }

        public static void Show(string text)
        {
            lock (_lock) _shown.Add(text);
            Shown?.Invoke(text);
        }

        public static void SetLocation(double latitude, double longitude)
        {
            Location = (latitude, longitude);
            LocationChanged?.Invoke(latitude, longitude);
        }

        /// <summary>Touches the sensor; false when it was not asking.</summary>
        public static bool TouchFingerprint(bool ok) => AnswerFingerprint(ok);

        /// <summary>Dismisses the fingerprint prompt; false when it was not asking.</summary>
        public static bool CancelFingerprint() => AnswerFingerprint(null);

        /// <summary>Shows the prompt and waits for the answer (null: dismissed). A new prompt dismisses an open one.</summary>
        internal static Task<bool?> AskFingerprint(string reason)
        {
            var tcs = new TaskCompletionSource<bool?>();
            AnswerFingerprint(null);
            lock (_lock) _fingerprint = tcs;
            Show("Vingerafdruk: " + reason);
            return tcs.Task;
        }

        private static bool AnswerFingerprint(bool? answer)
        {
            TaskCompletionSource<bool?> tcs;
            lock (_lock)
            {
                tcs = _fingerprint;
                _fingerprint = null;
            }
            return tcs != null && tcs.TrySetResult(answer);
        }
    }
}
