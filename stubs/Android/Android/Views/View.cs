// Stand-in for Android.Views.View and ViewGroup (Mono.Android): the view tree a layout inflates to.
using System.Collections.Generic;
using System.Linq;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        internal int Id { get; set; }

        internal virtual IEnumerable<View> Tree => new[] { this };
    }

    public class ViewGroup : View
    {
        internal List<View> Children { get; } = new List<View>();

        internal override IEnumerable<View> Tree => base.Tree.Concat(Children.SelectMany(c => c.Tree));
    }
}
