// Stand-in for Android.Views.LayoutInflater (Mono.Android): builds a view tree from Resources/layout/NAME.axml.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
    /// <summary>
    /// TextView elements become TextViews (android:text), elements with children ViewGroups, the rest
    /// Views. "@+id/x" and "@id/x" take the value of the app's Resource.Id.x.
    /// </summary>
    internal static class LayoutInflater
    {
        /// <summary>
        /// Reads the layout XML at run time and builds only TextView, ViewGroup and View, unlike
        /// Android, which inflates compiled layouts into the class each element names.
        /// </summary>
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal static View Inflate(int layoutId)
        {
            var name = AndroidOS.ResourceName("Layout", layoutId)
                ?? throw new Java.Lang.RuntimeException($"Resource ID #0x{layoutId:x} not found");
            var folder = Path.Combine(AndroidOS.AppDir, "Resources", "layout");
            var file = new[] { ".axml", ".xml" }.Select(e => Path.Combine(folder, name + e)).FirstOrDefault(File.Exists)
                ?? throw new Java.Lang.RuntimeException("Layout file not found: " + name);
            return Create(XDocument.Load(file).Root);
        }

        private static View Create(XElement element)
        {
            View view;
            if (element.Name.LocalName == "TextView")
                view = new TextView { Text = (string)element.Attribute(AndroidNs + "text") };
            else if (element.HasElements)
            {
                var group = new ViewGroup();
                group.Children.AddRange(element.Elements().Select(Create));
                view = group;
            }
            else
                view = new View();
            var id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
                view.Id = AndroidOS.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            return view;
        }
    }
}
