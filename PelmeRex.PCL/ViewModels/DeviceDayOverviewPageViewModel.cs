/*
 * View model for a map page that shows where one device was over a chosen period. It takes the
 * device id from the navigation parameters. Each time the page appears, it fetches that device's
 * logs between the start and end date-plus-time, draws them as one red polyline with a pin per
 * log, and centers the map on the first pin. A progress dialog is shown when navigation starts or
 * the load command runs, and LoadData hides it. Commands toggle a details panel, which is closed
 * after a reload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using PelmeRex.PCL.BaseClasses;
using PelmeRex.PCL.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using PelmeRex.PCL.Helpers;
using PelmeRex.PCL.Services;

namespace PelmeRex.PCL.ViewModels
{
    public class DeviceDayOverviewPageViewModel : ViewModelBaseMap
    {
        #region Private Fields
        private readonly IDialog _dialog;
	    private readonly IDevice _device;
        private string _id;
        private DateTime _startDate;
        private TimeSpan _startTime;
        private DateTime _endDate;
        private TimeSpan _endTime;
        private ObservableCollection<Pin> _pins = new ObservableCollection<Pin>();
        private ObservableCollection<Polyline> _lines = new ObservableCollection<Polyline>();
        private bool _isDetailsVisible;
        #endregion

        #region Constructor
        public DeviceDayOverviewPageViewModel(INavigationService navigationService,
                                    IDialog dialog,
                                    IDevice device)
                                    : base(navigationService)
        {
            _dialog = dialog;
	        _device = device;
            Title = "Route overzicht";
            DefaultHeight = Xamarin.Forms.Application.Current.MainPage.Height;
            // StartTime and EndTime start at zero, so the default range runs from midnight today
            // to midnight tomorrow.
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.AddDays(1).Date;
        }
        #endregion

        #region Public Properties
        public DateTime StartDate
        {
            get => _startDate;
            set
            {
                if (EqualityComparer<DateTime>.Default.Equals(_startDate, value)) return;
                _startDate = value;
                OnPropertyChanged(nameof(StartDate));
            }
        }
	    
	    public TimeSpan StartTime
	    {
		    get => _startTime;
		    set
		    {
			    if (EqualityComparer<TimeSpan>.Default.Equals(_startTime, value)) return;
			    _startTime = value;
			    OnPropertyChanged(nameof(StartTime));
		    }
	    }
	    
	    public DateTime EndDate
	    {
		    get => _endDate;
		    set
		    {
			    if (EqualityComparer<DateTime>.Default.Equals(_endDate, value)) return;
			    _endDate = value;
			    OnPropertyChanged(nameof(EndDate));
		    }
	    }
	    
	    public TimeSpan EndTime
	    {
		    get => _endTime;
		    set
		    {
			    if (EqualityComparer<TimeSpan>.Default.Equals(_endTime, value)) return;
			    _endTime = value;
			    OnPropertyChanged(nameof(EndTime));
		    }
	    }
        public ObservableCollection<Pin> Pins
        {
            get => _pins;
            set
            {
                if (Equals(_pins, value)) return;
                _pins = value;
                OnPropertyChanged(nameof(Pins));
            }
        }
        public ObservableCollection<Polyline> Lines
        {
            get => _lines;
            set
            {
                if (Equals(_lines, value)) return;
                _lines = value;
                OnPropertyChanged(nameof(Lines));
            }
        }
        public bool IsDetailsVisible
        {
            get => _isDetailsVisible;
            set
            {
                if (_isDetailsVisible == value) return;
                _isDetailsVisible = value;
                // The ShowPanelCommand getter builds a new Command each time, so raising its
                // change makes bindings fetch a fresh instance.
                OnPropertyChanged(nameof(ShowPanelCommand));
                OnPropertyChanged(nameof(IsDetailsVisible));
            }
        }
        #endregion

        #region Public Functions
        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // The dialog shown here is only hidden by LoadData, which runs when the page appears.
            _dialog.ShowProgressDialog("Bezig met laden...", null);
            if (parameters.ContainsKey("id"))
        	{
        		// Without an "id" key, _id keeps its previous value, which is null on first
        		// navigation, and is passed to GetDeviceLogs unchanged.
        		_id = (string)parameters["id"];
        	}
        }
        public override async void OnAppearing()
        {
            base.OnAppearing();
			// This runs on every appearance, so returning to the page refetches with the current
			// range.
			await LoadData();
        }

		async Task LoadData()
		{
			// Clearing before the fetch means an empty result leaves the map blank rather than
			// showing the previous route.
			Lines.Clear();
			Pins.Clear();
			// Each bound is the date with any time part stripped, plus the picked time. For
			// example, a StartDate of some day plus a StartTime of 08:30 gives 08:30 on that day.
			var logs = await AppServices.GetDeviceLogs(_id, StartDate.Date + StartTime, EndDate.Date + EndTime);
			if (logs == null || logs.Count == 0)
            {
				_dialog.HideProgressDialog();
                return;
            }
            // A single polyline joins every position in the order the logs were returned.
            var line = new Polyline
            {
                StrokeColor = Color.FromHex("#FF5E5E"),
                StrokeWidth = 4
            };
			foreach (var log in logs)
			{
                var position = new Position(log.Latitude, log.Longitude);
                line.Positions.Add(position);
                Pins.Add(new Pin
                {
                    Label = $"Datum: {log.LogDate:dd-MM-yyyy HH:mm:ss}",
					Icon = ImageHelper.GetImage(_device, "map_fence_anchor"),
                    Anchor = new Point(0.5,0.5),
                    Position = position
                });
            }
            Lines.Add(line);
            // Pins has at least one entry here, because an empty or null result returned earlier.
            await CenterMap(Pins[0].Position, true);
            _dialog.HideProgressDialog();
		}
        #endregion

		#region Commands
		public Command LoadDataCommand => new Command(async () =>
		{
			// LoadData hides the progress dialog but never shows it, so it is shown first.
			_dialog.ShowProgressDialog("Bezig met laden...", null);
			await LoadData();
            // The panel is closed only after the reload completes.
            IsDetailsVisible = false;
		});
        
        public ICommand ShowPanelCommand => new Command(() =>
        {
            // Flips the panel state. The setter then raises changes for both this command and
            // IsDetailsVisible.
            IsDetailsVisible = !IsDetailsVisible;
        });
        public ICommand HideCommand => new Command(() =>
        {
            IsDetailsVisible = false;
        });
        #endregion
    }
}
