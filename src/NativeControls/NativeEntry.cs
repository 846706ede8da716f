/*
 * Subclasses Entry with one bindable flag and a set of plain flag properties. None of them carry
 * any logic here, so their effect depends entirely on whatever reads them.
 */
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>
    /// An Entry whose flags tell the Android renderer (NativeEntryRenderer) which background and
    /// which keyboard to give it.
    /// </summary>
    public class NativeEntry : Entry
    {
        /// <summary>
        /// Default false. This is the only flag backed by a BindableProperty, so it alone can be
        /// set through bindings and styles and raises a property change.
        /// </summary>
        public static readonly BindableProperty IsOnlyNumbersProperty = BindableProperty.Create(nameof(IsOnlyNumbers), typeof(bool), typeof(NativeEntry), false);

        public bool IsOnlyNumbers
        {
            get { return (bool)GetValue(IsOnlyNumbersProperty); }
            set { SetValue(IsOnlyNumbersProperty, value); }
        }

        /// <summary>
        /// These are plain auto-properties that raise no change notification, so a change made
        /// after the control is shown is announced to nothing.
        /// </summary>
        public bool IsAllLetersCap { get; set; }
        public bool IsMobileNumbers { get; set; }
        public bool IsCustomtPassword { get; set; }
        public bool IsTxtSearchMember { get; set; }
        public bool IsOnlyDecimal { get; set; }
        public bool IsDecimal { get; set; }
        public bool IsHideBG { get; set; }
        public bool IsShowBG { get; set; }
        public bool IsLoginUserNameBG { get; set; }
        public bool IsBorderless { get; set; }
        public bool IsLoginPassBG { get; set; }
        public bool IsPlaneTextBG { get; set; }
        public bool IsDropDownBG { get; set; }
        public bool IsRegDropDownBG { get; set; }
        public bool IsShowBGC { get; set; }
        public bool IsPlayerEntry { get; set; }
        public bool IsTextAlignFromStart { get; set; }
        public bool IsISDT { get; set; }
    }
}
