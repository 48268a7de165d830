/*
 * Account details returned: the phone number and whether e-mail notifications are on.
 */
namespace PelmeRex.Models.Response
{
    public class AccountDetailsResponse
    {
        public string PhoneNumber { get; set; }

        public bool EmailNotificationsEnabled { get; set; }
    }
}
