#pragma warning disable 1591

namespace BriteNo.Views.Profile {
    using System;
    using Xamarin.Forms.Xaml;
    
    
    public partial class GameSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        global::BriteNo.ViewModels.Profile.ProfilePageViewModel vm;
        
        private void PostCommand3(dynamic ObjParameter)
        {
            try
            {
                if ((ObjParameter == "Disable"))
                {
                    this.vm.PostFlopS3 = "Disable";

                    if (PostFlop3Slider.IsVisible)
                    {
                        PostFlop3Slider.IsVisible = false;
                        lbelPostFlop3.IsVisible = false;
                    }
                }
                else if ((ObjParameter == "Min"))
                {
                    this.vm.PostFlopS3 = "Min";
                }
                else if ((ObjParameter == "1/2 Pot"))
                {
                    this.vm.PostFlopS3 = "1/2 Pot";
                }
                else if ((ObjParameter == "2/3 Pot"))
                {
                    this.vm.PostFlopS3 = "2/3 Pot";
                }
                else if ((ObjParameter == "3/4 Pot"))
                {
                    this.vm.PostFlopS3 = "3/4 Pot";
                }
                else if ((ObjParameter == "% of Pot"))
                {
                    this.vm.PostFlopS3 = "% of Pot";

                    if (PostFlop3Slider.IsVisible == false)
                    {
                        PostFlop3Slider.IsVisible = true;
                        lbelPostFlop3.IsVisible = true;
                    }
                }
                this.HideRakeSlide7();
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PostCommand3 " + ex.Message.ToString());
            }
        }
        private void HideRakeSlide7()
        {
            this.PostFSlide3.IsVisible = false;
        }
    }
}
#pragma warning restore 1591
