/*
 * Holds a list of SegmentedControlOption children and a two-way bindable SelectedValue string. A
 * change notification for Children is raised only when a different list is assigned.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using System;

namespace PelmeRex.PCL.Controls
{
    public class SegmentedControl : View, IViewContainer<SegmentedControlOption>
    {
        public IList<SegmentedControlOption> Children
        {
            get
            {
                return _children;
            }
            set
            {
                // For a List this is reference equality, so adding items to the current list
                // raises no Children change; only assigning another list does.
                if (object.Equals(_children, value))
                {
                    return;
                }

                _children = value;
                OnPropertyChanged("Children");
            }
        }
        public static readonly BindableProperty SelectedValueProperty =
                                    BindableProperty.Create("SelectedValue", typeof(string), typeof(SegmentedControl),
                                    null, BindingMode.TwoWay, null);

        private IList<SegmentedControlOption> _children;

        public SegmentedControl()
        {
            // Starts with an empty list, so Children is not null unless a caller assigns null.
            Children = new List<SegmentedControlOption>();
        }

        public string SelectedValue

        {
            get { return (string)GetValue(SelectedValueProperty); }
            set
            {
                // The ordinal comparison makes assigning the same string, or null over null, a
                // no-op with no change notification.
                if (string.Equals(SelectedValue, value, StringComparison.Ordinal))
                    return;

                SetValue(SelectedValueProperty, value);
                OnPropertyChanged("SelectedValue");
            }
        }
    }
}
