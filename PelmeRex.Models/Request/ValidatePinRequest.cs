/*
 * Request body carrying the PIN hash to be checked.
 */
namespace PelmeRex.Models.Request
{
    public class ValidatePinRequest
    {
        public string PinHash { get; set; }
    }
}
