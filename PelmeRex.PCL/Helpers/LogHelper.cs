/*
 * Reports exceptions and named events to App Center Analytics. Log sends the exception text and
 * the stack trace as properties of an "Exception" event.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter.Analytics;

namespace PelmeRex.PCL.Helpers
{
    public class LogHelper
    {
        #region Methods

        public static void Log(Exception ex)
        {
            Dictionary<string, string> err = new Dictionary<string, string>
            {
                { "ExceptionDetails", GetException(ex, string.Empty) },
                { "StackTrace", ex.StackTrace }
            };

            Analytics.TrackEvent("Exception", err);
        }

        public static void Event(string ev)
        {
            Analytics.TrackEvent(ev);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Recurses down the InnerException chain. Because it starts from an empty message, the
        /// result is the ToString of the innermost exception, which carries that exception's own
        /// message and stack.
        /// </summary>
        private static string GetException(Exception ex, string message)
        {
            if (ex.InnerException != null)
            {
                message += GetException(ex.InnerException, message);
            }
            else
            {
                message += ex.ToString();
            }

            return message;
        }

        #endregion
    }
}
