// Stand-in for the maker's Zenlelio.WELVIREL.PiWeb.Common library (Strings, Security.Cryptography, Components,
// ProgressNotification, Enum), which can't be had here. Holds only the members that the serialization library calls.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

namespace Zenlelio.WELVIREL.PiWeb.Common.Strings
{
    /// <summary>
    /// Hex encoding of byte arrays, two digits a byte.
    /// </summary>
    public static class BinHexExtensions
    {
        public static string BinHexEncode(this byte[] data)
        {
            var result = new char[data.Length * 2];
            for (var i = 0; i < data.Length; i++)
            {
                data[i].ToString("X2", CultureInfo.InvariantCulture).CopyTo(0, result, i * 2, 2);
            }

            return new string(result);
        }

        public static byte[] BinHexDecode(this string value)
        {
            var result = new byte[value.Length / 2];
            for (var i = 0; i < result.Length; i++)
            {
                result[i] = byte.Parse(value.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return result;
        }
    }
}

namespace Zenlelio.WELVIREL.PiWeb.Common.Security.Cryptography
{
    /// <summary>
    /// Computes content hashes.
    /// </summary>
    public static class HashBuilder
    {
        /// <summary>
        /// Gets the MD5 hash of the stream's content.
        /// </summary>
        public static Guid? ComputeHash(Stream stream)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(stream));
            }
        }
    }
}

namespace Zenlelio.WELVIREL.PiWeb.Common.Components
{
    /// <summary>
    /// Creates instances of types.
    /// </summary>
    public interface IInstanceResolver
    {
        object Resolve(Type type);
    }

    /// <summary>
    /// Creates instances through their parameterless constructor, public or not.
    /// </summary>
    public class SimpleInstanceResolver : IInstanceResolver
    {
        public object Resolve(Type type)
        {
            return Activator.CreateInstance(type, true);
        }
    }
}

namespace Zenlelio.WELVIREL.PiWeb.Common.ProgressNotification
{
    /// <summary>
    /// Receives the progress of a long operation as nested scopes.
    /// </summary>
    public interface INotifier
    {
        /// <summary>
        /// Starts a scope that covers <paramref name="range" /> of the enclosing scope, split into <paramref name="steps" />.
        /// </summary>
        /// <returns>An object that ends the scope when it is disposed.</returns>
        IDisposable PushScope(double range, double start = 0, int steps = 1);
    }

    /// <summary>
    /// The default notifier when a caller passes none: it reports to no one, so its scopes only open and close.
    /// </summary>
    public class Notifier : INotifier
    {
        public IDisposable PushScope(double range, double start = 0, int steps = 1)
        {
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}

namespace Zenlelio.WELVIREL.PiWeb.Common.Enum
{
    /// <summary>
    /// Parses enum values.
    /// </summary>
    public static class EnumParser<T> where T : struct
    {
        public static T Parse(string value)
        {
            return (T)System.Enum.Parse(typeof(T), value);
        }
    }
}
