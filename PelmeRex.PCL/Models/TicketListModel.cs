/*
 * A bindable support ticket for list and detail views, with derived Title and IsClosed values.
 * Each setter skips unchanged values. The Id and StateId setters also raise a notification for the
 * derived property that depends on them, so bindings to Title and IsClosed refresh.
 */
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using PelmeRex.Models.Models;

namespace PelmeRex.PCL.Models
{
    public class TicketListModel : BindableBase
    {
        #region Fields

        private int _id;
        private string _deviceName;
        private string _deviceId;
        private string _description;
        private string _subjectDescription;
        /// <summary>
        /// Subject and state ids start at 1, so a new ticket has those values before anything is
        /// assigned, and setting 1 again raises no notification.
        /// </summary>
        private int _subjectId = 1;
        private string _stateDescription;
        private int _stateId = 1;
        private IEnumerable<TicketMessageModel> _messages;
        #endregion

        #region Properties

        public int Id
        {
            get => _id;
            set
            {
                // An unchanged id returns early, so neither Id nor Title is notified.
                if (_id == value)
                {
                    return;
                }

                _id = value;
                    
                // Title is derived from Id, so it is notified here; without this, a view bound to
                // Title would keep showing "Nieuw" after an id is assigned. For example, changing
                // Id from 0 to 12 makes the title "Ticket 12".
                OnPropertyChanged(nameof(Title));
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// A ticket without a server id, that is 0 or below, is shown as new.
        /// </summary>
        public string Title => Id > 0 ? $"Ticket {Id}" : "Nieuw";
            
        public string DeviceName
        {
            get => _deviceName; 
            set
            {
                // Ordinal comparison: only an exact, case-sensitive match counts as unchanged. A
                // null and an empty string are treated as different.
                if (string.Equals(_deviceName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deviceName = value;
                OnPropertyChanged(nameof(DeviceName));
            }
        }

        public string DeviceId
        {
            get => _deviceId; 
            set
            {
                if (string.Equals(_deviceId, value, StringComparison.Ordinal))
                {
                    return;
                }

                _deviceId = value;
                OnPropertyChanged(nameof(DeviceId));
            }
        }

        public string Description
        {
            get => _description; 
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }

                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string SubjectDescription
        {
            get => _subjectDescription; 
            set
            {
                if (string.Equals(_subjectDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _subjectDescription = value;
                OnPropertyChanged(nameof(SubjectDescription));
            }
        }

        public int SubjectId
        {
            get => _subjectId; 
            set
            {
                // Only a different number notifies. The id is stored as given and not checked
                // against any list of subjects.
                if (_subjectId == value)
                {
                    return;
                }

                _subjectId = value;
                OnPropertyChanged(nameof(SubjectId));
            }
        }

        public string StateDescription
        {
            get  => _stateDescription; 
            set
            {
                if (string.Equals(_stateDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                _stateDescription = value;
                OnPropertyChanged(nameof(StateDescription));
            }
        }

        public int StateId
        {
            get => _stateId; 
            set
            {
                // An unchanged state returns early, so neither IsClosed nor StateId is notified.
                if (_stateId == value)
                {
                    return;
                }

                _stateId = value;
                // IsClosed is derived from StateId, so it is notified together with it.
                OnPropertyChanged(nameof(IsClosed));
                OnPropertyChanged(nameof(StateId));
            }
        }
        /// <summary>
        /// State id 3 counts as closed. For example, changing StateId from 1 to 3 makes IsClosed
        /// true and raises change notifications for both IsClosed and StateId.
        /// </summary>
        public bool IsClosed => StateId == 3;

        public IEnumerable<TicketMessageModel> Messages
        {
            get => _messages;
            set
            {
                // Equals on List<T> and arrays compares references. A new list holding the same
                // messages therefore still notifies, while changes made inside the same list do
                // not.
                if (Equals(_messages, value))
                {
                    return;
                }

                _messages = value;

                OnPropertyChanged(nameof(Messages));
            }
        }

        #endregion
    }
}
