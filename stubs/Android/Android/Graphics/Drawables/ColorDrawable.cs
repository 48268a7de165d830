// Stand-in for Android.Graphics.Drawables.Drawable and ColorDrawable (Mono.Android).
namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }
}
