/*
 * Edits game settings in a popup. Each time the popup appears, the saved values in
 * SettingsImplementationChanges are copied into the view model. The sliders are then positioned
 * and shown, the check images and buy-in tabs are set, and every slide is collapsed. Tap handlers
 * flip one view-model value and redraw its image pair. Slide taps hide all slides and then toggle
 * the named one. The constructor binds the view model before InitializeComponent and then hooks
 * each slide's PostFlopCommand to its own handler.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Models;
using Rg.Plugins.Popup.Services;
using System;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using BriteNo.Views.Menu;

namespace BriteNo.Views.Profile
{
    public partial class GameSettingPopupPage : PopupPage
    {
        /// <summary>
        /// Cleared when the popup disappears.
        /// </summary>
        public bool IsPageOpen = false;
        // The last positions of the pre-flop sliders 2 and 3, as their value-changed handlers keep them.
        int BigBlindSlider2, BigBlind3Slider;

        public GameSettingPopupPage()
        {
            // The view model is created and bound before the XAML elements are built.
            vm = new ProfilePageViewModel();
            BindingContext = vm;
            InitializeComponent();
            // Pre-flop slides 1 to 4 report to the PrePostCommand handlers, and post-flop slides 1
            // to 4 report to the PostCommand handlers, matched by number.
            PreFSlide1.PostFlopCommand += PrePostCommand1;
            PreFSlide2.PostFlopCommand += PrePostCommand2;
            PreFSlide3.PostFlopCommand += PrePostCommand3;
            PreFSlide4.PostFlopCommand += PrePostCommand4;
            PostFSlide1.PostFlopCommand += PostCommand1;
            PostFSlide2.PostFlopCommand += PostCommand2;
            PostFSlide3.PostFlopCommand += PostCommand3;
            PostFSlide4.PostFlopCommand += PostCommand4;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The popup opens on the saved settings; unsaved changes of an earlier visit are dropped.
                vm.LoginStatus = SettingsImplementationChanges.APPLOGINSTATUS;
                vm.MuckBlindS = SettingsImplementationChanges.AUTOMUCK;
                vm.MuckPostBlindS = SettingsImplementationChanges.IsAutopPostBlind;
                vm.IsAllIn = SettingsImplementationChanges.IsAllIn;
                vm.PreFlop1 = SettingsImplementationChanges.PreFlopBtn1;
                vm.PreFlop2 = SettingsImplementationChanges.PreFlopBtn2;
                vm.PreFlop3 = SettingsImplementationChanges.PreFlopBtn3;
                vm.PreFlop4 = SettingsImplementationChanges.PreFlopBtn4;
                vm.PostFlopS1 = SettingsImplementationChanges.PostFlopBtn1;
                vm.PostFlopS2 = SettingsImplementationChanges.PostFlopBtn2;
                vm.PostFlopS3 = SettingsImplementationChanges.PostFlopBtn3;
                vm.PostFlopS4 = SettingsImplementationChanges.PostFlopBtn4;
                // A pre-flop slider is shown only when its button reads "Big Blind". For example,
                // PreFlop1 "Big Blind" with PreRange1 "20" puts the slider at 20 and shows it with
                // its label.
                LoadSlider(BigBlind1Slider, lbelBigBlind1, SettingsImplementationChanges.PreRange1, vm.PreFlop1 == "Big Blind");
                LoadSlider(BigBlind2Slider, lbelBigBlind2, SettingsImplementationChanges.PreRange2, vm.PreFlop2 == "Big Blind");
                LoadSlider(BigBlindSlider3, lbelBigBlind3, SettingsImplementationChanges.PreRange3, vm.PreFlop3 == "Big Blind");
                LoadSlider(BigBlind4Slider, lbelBigBlind4, SettingsImplementationChanges.PreRange4, vm.PreFlop4 == "Big Blind");
                // Post-flop sliders use the same rule with the "% of Pot" choice.
                LoadSlider(PostFlop1Slider, lbelPostFlop1, SettingsImplementationChanges.PostRange1, vm.PostFlopS1 == "% of Pot");
                LoadSlider(PostFlop2Slider, lbelPostFlop2, SettingsImplementationChanges.PostRange2, vm.PostFlopS2 == "% of Pot");
                LoadSlider(PostFlop3Slider, lbelPostFlop3, SettingsImplementationChanges.PostRange3, vm.PostFlopS3 == "% of Pot");
                LoadSlider(PostFlop4Slider, lbelPostFlop4, SettingsImplementationChanges.PostRange4, vm.PostFlopS4 == "% of Pot");
                SetCheck(AutoMuckBtn, AutoMuckBtn1, vm.MuckBlindS);
                SetCheck(AutoPostBtn, AutoPostBtn1, vm.MuckPostBlindS);
                SetCheck(AllInBtn, AllInBtn1, vm.IsAllIn);
                SetTabs(SettingsImplementationChanges.DefaultCreditSit);
                // Collapsing every slide means the popup always opens with none expanded.
                HideAllSlides(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // The first failure, such as a non-numeric range string, stops the remaining
                // loading steps, and only the message is logged.
                ModCommon.TraceLog("Error Gamesetting-OnAppearing " + ex.Message);
            }
        }

        void LoadSlider(Slider slider, Label label, string value, bool isShown)
        {
            // A non-numeric string throws here, while a null string gives 0.
            slider.Value = Convert.ToInt32(value);
            // The slider and its label always share one visibility.
            slider.IsVisible = label.IsVisible = isShown;
        }

        static void SetCheck(Image off, Image on, bool isOn)
        {
            // Both images stay in the layout, and opacity alone decides which one is seen, so
            // exactly one of the pair shows.
            off.Opacity = isOn ? 0 : 1;
            on.Opacity = isOn ? 1 : 0;
        }

        void OnShowSlide(object sender, EventArgs args)
        {
            try
            {
                // The tap parameter is the x:Name of a slide. A wrong or missing name leads to an
                // exception that the catch below logs.
                PostFlopSlide slide = this.FindByName<PostFlopSlide>((string)((TappedEventArgs)args).Parameter);
                // The state is read before hiding everything. Tapping an open slide closes it, and
                // tapping a closed one opens it as the only open slide.
                bool isShown = slide.IsVisible;
                HideAllSlides(sender, args);
                slide.IsVisible = !isShown;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-OnShowSlide " + ex.Message);
            }
        }

        void OnLoginStatusTap(object sender, EventArgs args)
        {
            // Any value other than "Online", including null, becomes "Online".
            vm.LoginStatus = vm.LoginStatus == "Online" ? "Invisible" : "Online";
        }

        void OnAutoMuckTap(object sender, EventArgs args)
        {
            vm.MuckBlindS = !vm.MuckBlindS;
            SetCheck(AutoMuckBtn, AutoMuckBtn1, vm.MuckBlindS);
        }

        void OnAutoPostBlindTap(object sender, EventArgs args)
        {
            vm.MuckPostBlindS = !vm.MuckPostBlindS;
            SetCheck(AutoPostBtn, AutoPostBtn1, vm.MuckPostBlindS);
        }

        void OnAllInTap(object sender, EventArgs args)
        {
            vm.IsAllIn = !vm.IsAllIn;
            SetCheck(AllInBtn, AllInBtn1, vm.IsAllIn);
        }

        void OnBuyInTabTap(object sender, EventArgs args)
        {
            // The tapped element passes the tab to select as a string parameter.
            SetTabs((string)((TappedEventArgs)args).Parameter);
        }

        void OnResetTap(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Adapts the touch effect's completion event to the plain click handler.
            OnResetClick(sender, EventArgs.Empty);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the press, so default back-button handling goes
            // ahead.
            return false;
        }
    }
}
