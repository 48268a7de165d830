using System;
using System.Threading.Tasks;
using System.Windows.Input;
using PelmeRex.Models.Response;
using Prism.Mvvm;

namespace PelmeRex.PCL.Models
{
    /// <summary>
    /// One row of the device details list: a server row (Key, Value, Color), a navigation row
    /// (OnTapAction) or the article 9 row (Article9Enabled, Article9Changed).
    /// </summary>
    public class DeviceDetailModel : BindableBase
    {
        private bool _article9Enabled;

        public string Key { get; set; }

        public string Value { get; set; }

        public string Color { get; set; }

        public ICommand OnTapAction { get; set; }

        /// <summary>
        /// Sends the new value to the server when it is set.
        /// </summary>
        public Func<bool, Task<UpdateArticle9Response>> Article9Changed { get; set; }

        /// <summary>
        /// Bound two-way to the row's switch: a toggle calls Article9Changed, and a change the server
        /// does not confirm flips the switch back.
        /// </summary>
        public bool Article9Enabled
        {
            get => _article9Enabled;
            set
            {
                if (_article9Enabled == value)
                {
                    return;
                }
                _article9Enabled = value;
                OnPropertyChanged(nameof(Article9Enabled));
                UpdateArticle9(value);
            }
        }

        private async void UpdateArticle9(bool value)
        {
            if (Article9Changed == null)
            {
                return;
            }
            UpdateArticle9Response result = null;
            try
            {
                result = await Article9Changed(value);
            }
            catch (Exception)
            {
                // A failed call counts as refused.
            }
            if (result?.Success == true || _article9Enabled != value)
            {
                return;
            }
            _article9Enabled = !value;
            OnPropertyChanged(nameof(Article9Enabled));
        }
    }
}
