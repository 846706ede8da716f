// Stand-in for the Java parts of Mono.Android (Java.Lang, Java.Security, Java.Interop) and Android.Runtime:
// the base object, string builders, hex text, message digests and the binding attributes.
using System;
using System.Security.Cryptography;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        /// <summary>
        /// Dispose does nothing in this stub; in Xamarin.Android, disposing a Java.Lang.Object
        /// releases its reference to the Java peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
    }

    public class StringBuilder : Object
    {
        readonly System.Text.StringBuilder _text = new System.Text.StringBuilder();
        public StringBuilder Append(string s) { _text.Append(s); return this; }
        public StringBuilder Append(char c) { _text.Append(c); return this; }
        public override string ToString() => _text.ToString();
    }

    public class StringBuffer : StringBuilder { }

    public static class Integer
    {
        public static string ToHexString(int i) => Convert.ToString(i, 16);
    }
}

namespace Java.Security
{
    public class NoSuchAlgorithmException : Exception
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }

    public class MessageDigest : Java.Lang.Object
    {
        readonly HashAlgorithmName _name;
        IncrementalHash _hash;

        MessageDigest(HashAlgorithmName name) { _name = name; Reset(); }

        public static MessageDigest GetInstance(string algorithm) => new MessageDigest(algorithm.ToUpperInvariant() switch
        {
            "MD5" => HashAlgorithmName.MD5,
            "SHA-1" => HashAlgorithmName.SHA1,
            "SHA-256" => HashAlgorithmName.SHA256,
            "SHA-512" => HashAlgorithmName.SHA512,
            _ => throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available"),
        });

        public void Reset() { _hash?.Dispose(); _hash = IncrementalHash.CreateHash(_name); }
        public void Update(byte[] input) => _hash.AppendData(input);
        public byte[] Digest() => _hash.GetHashAndReset();
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}
