// Stand-in for Android.App.Activity and ActivityAttribute (Mono.Android): activities the stand-in OS (AndroidOS) creates and stacks.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    /// <summary>The OS calls OnCreate (without saved state) and then OnStart, once.</summary>
    public class Activity : Context
    {
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        /// <summary>The phone's back button; by default the activity finishes.</summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>The activity starts after the current main-thread work.</summary>
        public void StartActivity(Intent intent)
        {
            AndroidOS.Post(() => AndroidOS.Launch(intent.Component));
        }

        public void Finish()
        {
            AndroidOS.Remove(this);
        }

        internal void Create()
        {
            OnCreate(null);
            OnStart();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        /// <summary>The activity leaves the back stack as soon as it starts another one.</summary>
        public bool NoHistory { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }
}
