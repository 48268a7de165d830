/*
 * A bindable list entry with a display text, an arbitrary value and a selection flag, for lists
 * where the user picks entries. Each setter returns early on an unchanged value, so only real
 * changes raise PropertyChanged.
 */
using System;
using Prism.Mvvm;

namespace PelmeRex.PCL.Models
{
    public class SelectableItem : BindableBase
    {
        #region Fields

        private bool _isSelected;
        private string _text;
        private object _value;

        #endregion

        #region Properties

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Assigning the current flag again raises no notification, so a two-way binding
                // that writes the same value back does not loop.
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        public string Text
        {
            get => _text;
            set
            {
                // Texts are compared ordinally, so a change in letter case alone still counts as a
                // change and notifies.
                if (string.Equals(_text, value, StringComparison.Ordinal))
                {
                    return;
                }

                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        public object Value
        {
            get => _value;
            set
            {
                // Uses object.Equals, so boxed numbers of equal value count as unchanged. Distinct
                // objects of a type without an Equals override always count as changed.
                if (Equals(_value, value))
                {
                    return;
                }

                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        #endregion
    }
}
