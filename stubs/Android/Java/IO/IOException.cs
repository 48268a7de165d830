// Stand-in for Java.IO.IOException and Java.IO.FileNotFoundException (Mono.Android).
namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    /// <summary>What Context.OpenFileInput throws for a file that does not exist.</summary>
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
