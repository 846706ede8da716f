// Stand-in for Android.Text and Android.Text.Method (Mono.Android): input types and the digits key listener.
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 0x1, ClassNumber = 0x2, ClassPhone = 0x3, MaskClass = 0xF,
        TextVariationPassword = 0x80, TextFlagCapCharacters = 0x1000, NumberFlagDecimal = 0x2000, TextFlagNoSuggestions = 0x80000,
    }
}

namespace Android.Text.Method
{
    public interface IKeyListener { }

    // A key listener that takes only the characters given.
    public class DigitsKeyListener : IKeyListener
    {
        DigitsKeyListener(string accepted) { Accepted = accepted; }

        public string Accepted { get; }

        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
    }
}
