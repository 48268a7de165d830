using PelmeRex.PCL.Models;
using Xamarin.Forms;

namespace PelmeRex.PCL.TemplateSeletors
{
    /// <summary>
    /// Picks the row template of a DeviceDetailModel: the article 9 row gets the switch, app-added
    /// rows with a tap action and no value get the arrow, every other row (also the tappable phone
    /// number row, which has a value) shows key and value.
    /// </summary>
    public class DeviceDetailsSelector : DataTemplateSelector
    {
        public DataTemplate StringTemplate { get; set; }

        public DataTemplate NavigateTemplate { get; set; }

        public DataTemplate Article9Template { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (!(item is DeviceDetailModel row))
            {
                return StringTemplate;
            }

            if (row.Article9Changed != null)
            {
                return Article9Template;
            }

            if (row.OnTapAction != null && string.IsNullOrEmpty(row.Value))
            {
                return NavigateTemplate;
            }

            return StringTemplate;
        }
    }
}
