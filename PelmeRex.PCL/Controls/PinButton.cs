/*
 * Makes a 50 by 50 button with a white two-unit outline on a transparent background. Its white
 * OpenSans text is sized 30 on iOS and 20 elsewhere.
 */
namespace PelmeRex.PCL.Controls
{
	public class PinButton : Xamarin.Forms.Button
	{
		public PinButton()
		{
			this.WidthRequest = 50;
			this.HeightRequest = 50;
			this.BackgroundColor = Xamarin.Forms.Color.Transparent;
			this.BorderColor = Xamarin.Forms.Color.White;
			this.BorderWidth = 2;
			this.TextColor = Xamarin.Forms.Color.White;
			this.FontFamily = "OpenSans";
			this.FontSize = Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS ? 30 : 20;
		}

        /// <summary>
        /// The width is truncated before halving, so an allocated width of 51.4 gives a radius of
        /// 51 / 2 = 25.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Half the width makes the corners meet.
            BorderRadius = (int)width / 2;
        }
    }
}
