/*
 * Reply to a PIN check, with Success telling whether the check passed.
 */
namespace PelmeRex.Models.Response
{
    public class ValidatePinResponse
    {
        public bool Success { get; set; }
    }
}
