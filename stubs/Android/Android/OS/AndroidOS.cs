// Stand-in for the Android OS: starts the app's launcher activity, keeps the activity stack and runs the main thread's queue when pumped.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using AltBeaconOrg.BoundBeacon;
using Android.App;
using Activity = Android.App.Activity;

namespace Android.OS
{
    /// <summary>
    /// The stand-in phone. The main thread is the thread that pumps (Start, RunPending, Invoke, Back):
    /// work posted to it (BeginInvokeOnMainThread, await continuations, timers, StartActivity, beacon
    /// callbacks) runs only then.
    /// </summary>
    public static class AndroidOS
    {
        public const int ScreenWidthPixels = 1080, ScreenHeightPixels = 1920;
        public const float ScreenDensity = 2.625f;

        private static readonly object Lock = new object();
        private static readonly Queue<Action> Queue = new Queue<Action>();
        private static readonly List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> Timers = new List<(DateTime, TimeSpan, Func<bool>)>();
        private static readonly AutoResetEvent Posted = new AutoResetEvent(false);
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> Shown = new List<Dialog>();
        private static MainLoop _loop = new MainLoop();
        private static int _mainThread = -1, _requests;

        static AndroidOS()
        {
            // HTTP requests in flight keep RunPending waiting for their answers.
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                    {
                        if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _requests);
                        if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref _requests);
                    }));
            }));
        }

        /// <summary>The folder with the app's Resources/, Assets/ and Properties/AndroidManifest.xml.</summary>
        public static string AppDir { get; set; } = AppContext.BaseDirectory;

        /// <summary>The app Start launched; its Resource class names the resource ids.</summary>
        public static Assembly AppAssembly { get; private set; }

        /// <summary>How long RunPending waits for unfinished async work that posts nothing.</summary>
        public static TimeSpan QuietTime { get; set; } = TimeSpan.FromMilliseconds(500);

        /// <summary>The activity on the screen; null once the app has closed.</summary>
        public static Activity CurrentActivity
        {
            get { lock (Lock) return Stack.LastOrDefault(); }
        }

        /// <summary>The dialogs attached (shown and not dismissed, hidden or not), oldest first.</summary>
        public static IReadOnlyList<Dialog> Dialogs
        {
            get { lock (Lock) return Shown.ToArray(); }
        }

        public static bool IsMainThread => Environment.CurrentManagedThreadId == _mainThread;

        /// <summary>
        /// Boots afresh (the previous app's activities, dialogs, work, timers and beacon service are
        /// forgotten), starts the [Activity(MainLauncher = true)] of app and pumps.
        /// </summary>
        public static Activity Start(Assembly app)
        {
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            // The main loop holds its thread while timers and replies come in on pool threads: enough of
            // them keeps a cold start from delaying an awaited Task.Delay past QuietTime.
            ThreadPool.SetMinThreads(Math.Max(16, Environment.ProcessorCount), 16);
            // The last run's fingerprint prompt goes with it (its answer lands in the queue cleared below).
            Plugins.Device.Phone.CancelFingerprint();
            lock (Lock)
            {
                Queue.Clear();
                Timers.Clear();
                Stack.Clear();
                Shown.Clear();
                _loop = new MainLoop();
            }
            AppAssembly = app;
            BeaconManager.Reset();
            Xamarin.Forms.Application.ClearCurrent();
            Invoke(() => Launch(launcher));
            return CurrentActivity;
        }

        public static void Post(Action action)
        {
            lock (Lock)
                Queue.Enqueue(action);
            Posted.Set();
        }

        /// <summary>Posts action, then pumps.</summary>
        public static bool Invoke(Action action, TimeSpan? quiet = null)
        {
            Post(action);
            return RunPending(quiet);
        }

        /// <summary>
        /// Runs queued work and due timers on the calling thread until nothing is queued, no HTTP request
        /// is in flight and every async void method started here has finished; true then. Async work
        /// that posts nothing for quiet (QuietTime), such as a wait for the user, ends it early: false.
        /// Exceptions of the work propagate (the app crashed). With a limit it also ends (false) once
        /// the app has waited that long in all (no work running, no request in flight), for apps
        /// that keep posting work (a polling loop never settles).
        /// </summary>
        public static bool RunPending(TimeSpan? quiet = null, TimeSpan? limit = null)
        {
            var previous = SynchronizationContext.Current;
            var loop = _loop;
            SynchronizationContext.SetSynchronizationContext(loop);
            _mainThread = Environment.CurrentManagedThreadId;
            var sinceWork = Stopwatch.StartNew();
            var waited = TimeSpan.Zero;
            try
            {
                while (true)
                {
                    Action work = null;
                    lock (Lock)
                    {
                        var due = Timers.FindIndex(t => t.Due <= DateTime.UtcNow);
                        if (Queue.Count > 0)
                            work = Queue.Dequeue();
                        else if (due >= 0)
                        {
                            var timer = Timers[due];
                            Timers.RemoveAt(due);
                            // A timer repeats while its callback returns true.
                            work = () => { if (timer.Callback()) StartTimer(timer.Interval, timer.Callback); };
                        }
                    }
                    if (work != null)
                    {
                        work();
                        sinceWork.Restart();
                    }
                    else if (loop.Operations <= 0 && _requests <= 0)
                        return true;
                    else if (sinceWork.Elapsed >= (_requests > 0 ? TimeSpan.FromSeconds(100) : quiet ?? QuietTime))
                        return false;
                    else
                    {
                        var wait = Stopwatch.StartNew();
                        Posted.WaitOne(10);
                        if (_requests <= 0)
                            waited += wait.Elapsed;
                    }
                    if (limit.HasValue && waited >= limit.Value)
                        return false;
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// The back button, then a pump: the top dialog takes the press (cancelled when cancelable),
        /// else the current activity.
        /// </summary>
        public static bool Back()
        {
            return Invoke(() =>
            {
                var dialog = Dialogs.LastOrDefault(d => d.IsShowing);
                if (dialog == null)
                    CurrentActivity?.OnBackPressed();
                else if (dialog.Cancelable)
                    dialog.Cancel();
            });
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (Lock)
                Timers.Add((DateTime.UtcNow + interval, interval, callback));
        }

        /// <summary>Creates the activity on top; a NoHistory activity below leaves the stack.</summary>
        internal static void Launch(Type type)
        {
            var previous = CurrentActivity;
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Create();
            lock (Lock)
                Stack.Add(activity);
            if (previous?.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                Remove(previous);
        }

        internal static void Remove(Activity activity)
        {
            lock (Lock)
                Stack.Remove(activity);
        }

        internal static void Showing(Dialog dialog, bool showing)
        {
            lock (Lock)
            {
                Shown.Remove(dialog);
                if (showing)
                    Shown.Add(dialog);
            }
        }

        internal static (string PackageName, string VersionName, int VersionCode) Manifest
        {
            get
            {
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(System.IO.Path.Combine(AppDir, "Properties", "AndroidManifest.xml")).Root;
                return ((string)root.Attribute("package"), (string)root.Attribute(android + "versionName"), (int)root.Attribute(android + "versionCode"));
            }
        }

        /// <summary>The value of the app's Resource.KIND.NAME; 0 when there is none.</summary>
        internal static int ResourceId(string kind, string name)
        {
            return (int?)ResourceFields(kind).FirstOrDefault(f => f.Name == name)?.GetValue(null) ?? 0;
        }

        /// <summary>The name of the app's Resource.KIND field with this id; null when there is none.</summary>
        internal static string ResourceName(string kind, int id)
        {
            return ResourceFields(kind).FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
        }

        private static IEnumerable<FieldInfo> ResourceFields(string kind)
        {
            return AppAssembly?.GetTypes().FirstOrDefault(t => t.Name == kind && t.DeclaringType?.Name == "Resource")?.GetFields()
                ?? Enumerable.Empty<FieldInfo>();
        }

        /// <summary>
        /// The main thread's context: continuations go to the queue, unfinished async void methods are
        /// counted. A previous boot's loop drops what it gets.
        /// </summary>
        private sealed class MainLoop : SynchronizationContext
        {
            private int _operations;

            public int Operations => _operations;

            public override void Post(SendOrPostCallback d, object state)
            {
                if (this == _loop)
                    AndroidOS.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (!IsMainThread)
                    throw new InvalidOperationException("Send works on the main thread only.");
                d(state);
            }

            public override void OperationStarted() => Interlocked.Increment(ref _operations);

            public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

            public override SynchronizationContext CreateCopy() => this;
        }

        private sealed class Observer<T> : IObserver<T>
        {
            private readonly Action<T> _onNext;

            public Observer(Action<T> onNext) => _onNext = onNext;

            public void OnNext(T value) => _onNext(value);

            public void OnError(Exception error) { }

            public void OnCompleted() { }
        }
    }
}
