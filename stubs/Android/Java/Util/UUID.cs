// Stand-in for Java.Util.UUID (Mono.Android).
using System;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
        private readonly Guid _value;

        private UUID(Guid value)
        {
            _value = value;
        }

        /// <summary>Only the 8-4-4-4-12 hex form; anything else throws, as in Java.</summary>
        public static UUID FromString(string name)
        {
            if (name == null || !Guid.TryParseExact(name, "D", out var value))
                throw new Java.Lang.IllegalArgumentException("Invalid UUID string: " + name);
            return new UUID(value);
        }

        public override string ToString() => _value.ToString("D");
    }
}
