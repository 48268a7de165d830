/*
 * Binds the sign-in form: Email, Password, the IsPassword masking flag and the error flag.
 * LoginCommand skips the server call when a field is empty and shows the error on any failure. On
 * success it stores the account before opening PincodePage.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Newtonsoft.Json;
using PelmeRex.PCL.BaseClasses;
using Prism.Navigation;
using Xamarin.Auth;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    /// <summary>
    /// Signs in with e-mail and password. The account keeps the password and the token (JSON), as
    /// AccountHelper.CheckToken reads them back, and the PIN page follows.
    /// </summary>
    public class LoginPageViewModel : ViewModelBase
    {
        private string _email;
        private string _password;
        /// <summary>
        /// Starts true so the password is masked; TogglePassword flips it to show the text.
        /// </summary>
        private bool _isPassword = true;
        private bool _isErrorVisible;

        public LoginPageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value))
                {
                    return;
                }
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                if (string.Equals(_password, value))
                {
                    return;
                }
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public bool IsPassword
        {
            get => _isPassword;
            set
            {
                if (_isPassword == value)
                {
                    return;
                }
                _isPassword = value;
                OnPropertyChanged(nameof(IsPassword));
            }
        }

        public bool IsErrorVisible
        {
            get => _isErrorVisible;
            set
            {
                if (_isErrorVisible == value)
                {
                    return;
                }
                _isErrorVisible = value;
                OnPropertyChanged(nameof(IsErrorVisible));
            }
        }

        public ICommand TogglePassword => new Command(() => IsPassword = !IsPassword);

        public ICommand LoginCommand => new Command(async () =>
        {
            // An empty field and refused credentials show the same error, and the page stays.
            var token = string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password) ? null : await AppServices.Login(Email, Password);
            // Set on every attempt, so a success also hides an error left over from an earlier
            // try.
            IsErrorVisible = token == null;
            if (token == null)
            {
                return;
            }
            // Email becomes the account's username, and the token is stored as JSON text because
            // the account properties hold only strings.
            await App.UpdateAccount(new Account(Email, new Dictionary<string, string>
            {
                { "password", Password },
                { "token", JsonConvert.SerializeObject(token) }
            }));
            // Navigation waits for UpdateAccount, so the account is saved before the PIN page
            // opens.
            await NavigationService.NavigateAsync("PincodePage");
        });
    }
}
