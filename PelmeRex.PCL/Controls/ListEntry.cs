/*
 * Combines a label, a single-line Entry and a multi-line Editor from the XAML part into one
 * labelled text field. Static change callbacks of four bindable properties push values into those
 * views. The title fills both the label and the placeholder, the value fills both inputs,
 * MultiLine shows exactly one input, and IsReadOnly disables both. Typing in either input writes
 * EntryValue, which echoes the text into the other view; the echo comes back once and stops at the
 * setter's ordinal check.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelmeRex.PCL.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListEntry : Grid
    {
        /// <summary>
        /// Title, MultiLine and IsReadOnly set in code are handed on to these bindable properties, so
        /// their change callbacks drive the child views as bindings and SetValue do.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(ListEntry), null, BindingMode.OneWay,
                                    null, TitlePropertyChanged);

        /// <summary>
        /// Two-way, so text that the control writes through SetValue also flows back to a bound
        /// source.
        /// </summary>
        public static readonly BindableProperty EntryValueProperty =
            BindableProperty.Create("EntryValue", typeof(string), typeof(ListEntry), null, BindingMode.TwoWay,
                                    null, ValuePropertyChanged);

        public static readonly BindableProperty MultiLineProperty =
            BindableProperty.Create("MultiLine", typeof(bool), typeof(ListEntry), false, BindingMode.OneWay,
                                    null, MultiLinePropertyChanged);

        public static readonly BindableProperty IsReadOnlyProperty =
            BindableProperty.Create("IsReadOnly", typeof(bool), typeof(ListEntry), false, BindingMode.OneWay,
                                    null, IsReadOnlyPropertyChanged);

        static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ListEntry)bindable;
            control.Label.Text = newValue?.ToString();
            control.Entry.Placeholder = newValue?.ToString();
        }
        static void ValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ListEntry)bindable;
            // Both inputs get the text, so switching MultiLine later shows the current value; a
            // null value clears both.
            control.Entry.Text = newValue?.ToString();
            control.Editor.Text = newValue?.ToString();

        }
        static void MultiLinePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ListEntry)bindable;
            // The callback runs only when the value actually changes, so while MultiLine stays at
            // its false default the views keep the visibility set in the XAML part.
            control.Editor.IsVisible = (bool)newValue;
            // Derived from the Editor so exactly one of the two inputs is visible.
            control.Entry.IsVisible = !control.Editor.IsVisible;
        }
        static void IsReadOnlyPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ListEntry)bindable;
            control.Editor.IsEnabled = !(bool)newValue;
            control.Entry.IsEnabled = !(bool)newValue;
        }
        /// <summary>
        /// Written only by the Title setter, and the getter reads this field rather than
        /// TitleProperty.
        /// </summary>
        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                // Null compared to null also counts as equal, so assigning null first leaves the
                // bindable default untouched.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                SetValue(TitleProperty, value);
            }
        }

        private bool _multiLine;
        public bool MultiLine
        {
            get { return _multiLine; }
            set
            {
                if(_multiLine == value)
                {
                    return;
                }

                _multiLine = value;
                SetValue(MultiLineProperty, value);
            }
        }

        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (_isReadOnly == value)
                {
                    return;
                }

                _isReadOnly = value;
                SetValue(IsReadOnlyProperty, value);
            }
        }

        public string EntryValue
        {
            get
            {
                return (string)GetValue(EntryValueProperty);
            }

            set
            {
                // Trace: typing "a" in Entry sets this to "a", the callback copies "a" into
                // Editor, Editor's TextChanged calls back here with "a", and this check returns,
                // so the echo ends after one round.
                if (string.Equals(EntryValue, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetValue(EntryValueProperty, value);
                OnPropertyChanged("EntryValue");
            }
        }

        public ListEntry()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, which creates Entry and Editor.
            Entry.TextChanged += (sender, args) =>
            {
                EntryValue = args.NewTextValue;
            };

            Editor.TextChanged += (sender, args) =>
            {
                EntryValue = args.NewTextValue;
            };
        }
    }
}
