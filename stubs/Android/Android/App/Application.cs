// Stand-in for Android.App.Application (Mono.Android): the application context.
namespace Android.App
{
    public class Application : Android.Content.Context
    {
        private static readonly Application Instance = new Application();

        public static Android.Content.Context Context => Instance;
    }
}
