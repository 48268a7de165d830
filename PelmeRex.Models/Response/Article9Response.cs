namespace PelmeRex.Models.Response
{
    public class Article9Response
    {
        public bool Success { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsActivated { get; set; }

        public bool IsSubscribed { get; set; }

        /// <summary>
        /// The time left in seconds, null when none is known.
        /// </summary>
        public double? AvailableTime { get; set; }
    }
}
