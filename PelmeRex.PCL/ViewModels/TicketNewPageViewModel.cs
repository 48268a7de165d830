/*
 * Lets the user type a message for a ticket and attach photos from the camera or the gallery.
 * Saving fetches the ticket by the id received on navigation, replaces its Messages with the one
 * new message and sends an update. The picked photos stay in Images only. OnNavigatingTo must set
 * the id before saving, because the fetch uses it.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using PelmeRex.Models.Models;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using PelmeRex.PCL.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Prism.Navigation;
using Xamarin.Forms;

namespace PelmeRex.PCL.ViewModels
{
    public class TicketNewPageViewModel : ViewModelBase
    {
        private int _id;
        /// <summary>
        /// Created up front, so MakePhoto and PickFromGallery can Add to it without the setter ever
        /// being called.
        /// </summary>
        private ObservableCollection<MediaFile> _images = new ObservableCollection<MediaFile>();
        private string _message;

        public ObservableCollection<MediaFile> Images
        {
            get => _images;
            set
            {
                if (Equals(_images, value))
                {
                    return;
                }
                _images = value;
                OnPropertyChanged();
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                // Ordinal comparison, so a change in case alone still counts as a change.
                if (string.Equals(_message, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _message = value;
                OnPropertyChanged();
            }
        }

        public TicketNewPageViewModel(INavigationService navigationService, IDialog dialog) : base(navigationService)
        {
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // An unboxing cast, so "id" must be present and an int.
            _id = (int) parameters["id"];
        }

        #region Commands

        /// <summary>
        /// Sends a typed message as a new message of the ticket, then navigates back. The images
        /// are not sent: the ticket models carry no pictures.
        /// </summary>
        public ICommand SaveAndCloseCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // An empty or null message skips the fetch entirely. A null ticket also skips
                    // the update, and both cases still navigate back.
                    var ticket = string.IsNullOrEmpty(Message) ? null : await AppServices.GetTicket(_id);
                    if (ticket != null)
                    {
                        // The ticket sent carries only this new message, stamped with the local
                        // time and offset, not its earlier messages.
                        ticket.Messages = new[] { new TicketMessageModel { Message = Message, MessageDate = System.DateTimeOffset.Now } };
                        await AppServices.UpdateTicket(ticket);
                    }
                    await NavigationService.GoBackAsync();
                });
            }
        }

        public ICommand AddMedia
        {
            get
            {
                return new Command(async () =>
                {
                    // The result is the text of the chosen button. Cancel, or anything else,
                    // matches no case and does nothing.
                    var action = await App.Current.MainPage.DisplayActionSheet("Toevoegen media", "Annuleren", null,
                        "Maak foto", "Kies uit gallerij");
                    switch (action)
                    {
                        case "Maak foto":
                          await  MakePhoto();
                            break;
                        case "Kies uit gallerij":
                          await  PickFromGallery();
                            break;
                    }
                });
            }

        }
        #endregion

        private async System.Threading.Tasks.Task MakePhoto()
        {
            // The plugin is initialised before availability is queried, in both paths.
            await CrossMedia.Current.Initialize();

            // Without a usable camera, an alert is shown and no image is added.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("No Camera", ":( No camera available.", "OK");
                return;
            }

            // A null file means no photo was taken, and nothing is added.
            var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { AllowCropping = true });

            if (file == null)
                return;
            Images.Add(file);
        }

        private async System.Threading.Tasks.Task PickFromGallery()
        {
            await CrossMedia.Current.Initialize();
            // As with the camera, a null result from the picker adds nothing.
            var file = await CrossMedia.Current.PickPhotoAsync();

            if (file == null)
                return;
            Images.Add(file);
        }
    }
}
