/*
 * Reply to a subscribe call: a success flag and the resulting IsSubscribed state.
 */
namespace PelmeRex.Models.Response
{
    public class SubscribeResponse
    {
        public bool Success { get; set; }

        public bool IsSubscribed { get; set; }
    }
}
