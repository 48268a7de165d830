// Stand-in for the Java exception hierarchy (Mono.Android): Throwable, Exception, RuntimeException, IllegalArgumentException.
namespace Java.Lang
{
    /// <summary>
    /// Only message constructors exist here; Mono.Android also offers parameterless and
    /// cause-taking ones.
    /// </summary>
    public class Throwable : System.Exception
    {
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }
}
