/*
 * Builds the chat settings popup layout in code and wires taps to page handlers.
 */
using TouchEffect.Delegates;
using Xamarin.Forms;
namespace BriteNo.Views.Profile {
    
    
    public partial class ChatSettingPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        private void InitializeComponent() {
            string Translate(string key) {
                global::BriteNo.LanguageHelpers.TranslateExtension translateExtension = new global::BriteNo.LanguageHelpers.TranslateExtension();
                translateExtension.Text = key;
                return ((string)(((global::Xamarin.Forms.Xaml.IMarkupExtension)(translateExtension)).ProvideValue(null)));
            }
            global::Xamarin.Forms.TapGestureRecognizer Tap(global::System.EventHandler handler) {
                global::Xamarin.Forms.TapGestureRecognizer tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
                tapGestureRecognizer.Tapped += handler;
                return tapGestureRecognizer;
            }

            this.CloseWhenBackgroundIsClicked = false;
            this.HasKeyboardOffset = false;
            this.BackgroundColor = new global::Xamarin.Forms.Color(0.027450980618596077D, 0.031372550874948502D, 0.03921568766236305D, 0.6000000238418579D);
            global::Rg.Plugins.Popup.Animations.ScaleAnimation popupPage_Animation_ScaleAnimation = new global::Rg.Plugins.Popup.Animations.ScaleAnimation();
            popupPage_Animation_ScaleAnimation.PositionIn = global::Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center;
            popupPage_Animation_ScaleAnimation.PositionOut = global::Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center;
            popupPage_Animation_ScaleAnimation.ScaleIn = 1.0D;
            popupPage_Animation_ScaleAnimation.ScaleOut = 1.0D;
            popupPage_Animation_ScaleAnimation.DurationIn = 200;
            popupPage_Animation_ScaleAnimation.DurationOut = 200;
            popupPage_Animation_ScaleAnimation.EasingIn = global::Xamarin.Forms.Easing.SinOut;
            popupPage_Animation_ScaleAnimation.EasingOut = global::Xamarin.Forms.Easing.SinIn;
            popupPage_Animation_ScaleAnimation.HasBackgroundAnimation = true;
            this.Animation = popupPage_Animation_ScaleAnimation;

            global::Xamarin.Forms.RelativeLayout MainLayout = new global::Xamarin.Forms.RelativeLayout();

            global::Xamarin.Forms.Grid innerOuterMainLayout = new global::Xamarin.Forms.Grid();
            innerOuterMainLayout.RowSpacing = 0D;
            innerOuterMainLayout.ColumnSpacing = 0D;
            global::Xamarin.Forms.RelativeLayout.SetHeightConstraint(innerOuterMainLayout, global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Height));
            global::Xamarin.Forms.RelativeLayout.SetWidthConstraint(innerOuterMainLayout, global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Width));
            innerOuterMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3, global::Xamarin.Forms.GridUnitType.Star) });
            innerOuterMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(94, global::Xamarin.Forms.GridUnitType.Star) });
            innerOuterMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(3, global::Xamarin.Forms.GridUnitType.Star) });
            innerOuterMainLayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(20, global::Xamarin.Forms.GridUnitType.Star) });
            innerOuterMainLayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(60, global::Xamarin.Forms.GridUnitType.Star) });
            innerOuterMainLayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(20, global::Xamarin.Forms.GridUnitType.Star) });

            global::Xamarin.Forms.Grid outerlayout = new global::Xamarin.Forms.Grid();
            outerlayout.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            outerlayout.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            outerlayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(5, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(45, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(45, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(5, global::Xamarin.Forms.GridUnitType.Star) });
            global::Xamarin.Forms.RowDefinition rowDefinitionHeader = new global::Xamarin.Forms.RowDefinition();
            rowDefinitionHeader.SetValue(BiDi.RowHeightProperty, new global::Xamarin.Forms.GridLength(125));
            outerlayout.RowDefinitions.Add(rowDefinitionHeader);
            outerlayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            outerlayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(25, global::Xamarin.Forms.GridUnitType.Star) });
            global::Xamarin.Forms.RowDefinition rowDefinitionFooter = new global::Xamarin.Forms.RowDefinition();
            rowDefinitionFooter.SetValue(BiDi.RowHeightProperty, new global::Xamarin.Forms.GridLength(125));
            outerlayout.RowDefinitions.Add(rowDefinitionFooter);

            global::Xamarin.Forms.Image ImgBackground = new global::Xamarin.Forms.Image();
            ImgBackground.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgBackground.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 6);
            ImgBackground.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            ImgBackground.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 4);
            ImgBackground.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::BriteNo.UtilityClasses.AnimationCLS.Icon_PopupBackground));
            ImgBackground.Aspect = global::Xamarin.Forms.Aspect.Fill;
            outerlayout.Children.Add(ImgBackground);

            global::Xamarin.Forms.Image ImgHeaderBar = new global::Xamarin.Forms.Image();
            ImgHeaderBar.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgHeaderBar.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            ImgHeaderBar.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 4);
            ImgHeaderBar.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::BriteNo.UtilityClasses.AnimationCLS.Icon_PopupHeader));
            ImgHeaderBar.Aspect = global::Xamarin.Forms.Aspect.Fill;
            outerlayout.Children.Add(ImgHeaderBar);

            lblchatheader = new global::Xamarin.Forms.Label();
            lblchatheader.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            lblchatheader.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblchatheader.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 4);
            lblchatheader.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblchatheader.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
            lblchatheader.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblchatheader.Text = Translate("lblchatheader");
            lblchatheader.FontSize = App.DefaultFontSize20;
            outerlayout.Children.Add(lblchatheader);

            ImgClosePopup = new global::Xamarin.Forms.Image();
            ImgClosePopup.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgClosePopup.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ImgClosePopup.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            ImgClosePopup.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::BriteNo.UtilityClasses.AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.SetValue(BiDi.WidthProperty, 78D);
            ImgClosePopup.SetValue(BiDi.HeightProperty, 78D);
            ImgClosePopup.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
            ImgClosePopup.VerticalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            ImgClosePopup.Margin = new global::Xamarin.Forms.Thickness(5D, 5D, 5D, 9D);
            ImgClosePopup.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnBtnClosePopup)));
            outerlayout.Children.Add(ImgClosePopup);

            global::Xamarin.Forms.ScrollView scrollview = new global::Xamarin.Forms.ScrollView();
            scrollview.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            scrollview.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 4);
            scrollview.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            scrollview.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 4);
            scrollview.BackgroundColor = global::Xamarin.Forms.Color.Transparent;
            scrollview.VerticalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand;
            scrollview.Margin = new global::Xamarin.Forms.Thickness(10D, 0D, 10D, 0D);

            global::Xamarin.Forms.Grid innerMainLayout = new global::Xamarin.Forms.Grid();
            innerMainLayout.RowSpacing = 0D;
            innerMainLayout.ColumnSpacing = 0D;
            innerMainLayout.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.HideAllSlides)));
            foreach (double rowHeight in new double[] { 30, 50, 50, 50, 50, 30, 30, 50, 50, 30 }) {
                innerMainLayout.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(rowHeight) });
            }
            innerMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(50, global::Xamarin.Forms.GridUnitType.Star) });
            innerMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(40, global::Xamarin.Forms.GridUnitType.Star) });
            innerMainLayout.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(10, global::Xamarin.Forms.GridUnitType.Star) });

            global::Xamarin.Forms.Image ImgReset = new global::Xamarin.Forms.Image();
            ImgReset.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgReset.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ImgReset.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            ImgReset.Source = global::Xamarin.Forms.ImageSource.FromFile("IconReset");
            ImgReset.WidthRequest = 30D;
            ImgReset.HeightRequest = 30D;
            ImgReset.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.EndAndExpand;
            ImgReset.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            ImgReset.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.ResetSetting)));
            innerMainLayout.Children.Add(ImgReset);

            lblDealerchat = new global::Xamarin.Forms.Label();
            lblDealerchat.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            lblDealerchat.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblDealerchat.Text = Translate("lblDealerchat");
            lblDealerchat.FontSize = 15D;
            lblDealerchat.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblDealerchat.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            lblDealerchat.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            innerMainLayout.Children.Add(lblDealerchat);

            DealerChatPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            DealerChatPicker.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            DealerChatPicker.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            DealerChatPicker.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            DealerChatPicker.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "SelectedDealerColor");
            DealerChatPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1D);
            DealerChatPicker.Margin = new global::Xamarin.Forms.Thickness(0D, 10D, 0D, 10D);
            DealerChatPicker.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnDealerChatPicker)));
            innerMainLayout.Children.Add(DealerChatPicker);

            global::Xamarin.Forms.Image ImgArrDealer = new global::Xamarin.Forms.Image();
            ImgArrDealer.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            ImgArrDealer.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
            ImgArrDealer.Source = global::Xamarin.Forms.ImageSource.FromFile("iconmore");
            ImgArrDealer.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            ImgArrDealer.WidthRequest = 25D;
            ImgArrDealer.HeightRequest = 25D;
            ImgArrDealer.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
            ImgArrDealer.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnDealerChatPicker)));
            innerMainLayout.Children.Add(ImgArrDealer);

            lblPlayerchat = new global::Xamarin.Forms.Label();
            lblPlayerchat.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            lblPlayerchat.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblPlayerchat.Text = Translate("lblPlayerchat");
            lblPlayerchat.FontSize = 15D;
            lblPlayerchat.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblPlayerchat.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            lblPlayerchat.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            innerMainLayout.Children.Add(lblPlayerchat);

            PlayerChatPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            PlayerChatPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1D);
            PlayerChatPicker.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            PlayerChatPicker.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            PlayerChatPicker.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            PlayerChatPicker.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "SelectedPlayerColor");
            PlayerChatPicker.Margin = new global::Xamarin.Forms.Thickness(0D, 10D, 0D, 10D);
            PlayerChatPicker.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnPlayerChatPicker)));
            innerMainLayout.Children.Add(PlayerChatPicker);

            global::Xamarin.Forms.Image ImgArrPlayer = new global::Xamarin.Forms.Image();
            ImgArrPlayer.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            ImgArrPlayer.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
            ImgArrPlayer.Source = global::Xamarin.Forms.ImageSource.FromFile("iconmore");
            ImgArrPlayer.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            ImgArrPlayer.WidthRequest = 25D;
            ImgArrPlayer.HeightRequest = 25D;
            ImgArrPlayer.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
            ImgArrPlayer.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnPlayerChatPicker)));
            innerMainLayout.Children.Add(ImgArrPlayer);

            lblWinText = new global::Xamarin.Forms.Label();
            lblWinText.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
            lblWinText.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblWinText.Text = Translate("lblWinText");
            lblWinText.FontSize = 15D;
            lblWinText.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblWinText.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            lblWinText.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            innerMainLayout.Children.Add(lblWinText);

            WinningTextPicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            WinningTextPicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1D);
            WinningTextPicker.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
            WinningTextPicker.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            WinningTextPicker.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            WinningTextPicker.SetBinding(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, "SelectedWinningTextColor");
            WinningTextPicker.Margin = new global::Xamarin.Forms.Thickness(0D, 10D, 0D, 10D);
            WinningTextPicker.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnWinningTextPicker)));
            innerMainLayout.Children.Add(WinningTextPicker);

            global::Xamarin.Forms.Image ImgArrWin = new global::Xamarin.Forms.Image();
            ImgArrWin.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
            ImgArrWin.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
            ImgArrWin.Source = global::Xamarin.Forms.ImageSource.FromFile("iconmore");
            ImgArrWin.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            ImgArrWin.WidthRequest = 25D;
            ImgArrWin.HeightRequest = 25D;
            ImgArrWin.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
            ImgArrWin.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnWinningTextPicker)));
            innerMainLayout.Children.Add(ImgArrWin);

            lblfontsize = new global::Xamarin.Forms.Label();
            lblfontsize.SetValue(global::Xamarin.Forms.Grid.RowProperty, 4);
            lblfontsize.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblfontsize.Text = Translate("lblfontsize");
            lblfontsize.FontSize = 15D;
            lblfontsize.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblfontsize.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            lblfontsize.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            innerMainLayout.Children.Add(lblfontsize);

            FontSizePicker = new global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView();
            FontSizePicker.SetValue(global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView.CornerRadiusProperty, 1D);
            FontSizePicker.SetValue(global::Xamarin.Forms.Grid.RowProperty, 4);
            FontSizePicker.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            FontSizePicker.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            FontSizePicker.BackgroundColor = global::Xamarin.Forms.Color.White;
            FontSizePicker.Margin = new global::Xamarin.Forms.Thickness(0D, 10D, 0D, 10D);
            FontSizePicker.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnFontSizePicker)));
            innerMainLayout.Children.Add(FontSizePicker);

            global::Xamarin.Forms.Label lblFontSizeValue = new global::Xamarin.Forms.Label();
            lblFontSizeValue.SetValue(global::Xamarin.Forms.Grid.RowProperty, 4);
            lblFontSizeValue.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            lblFontSizeValue.SetBinding(global::Xamarin.Forms.Label.TextProperty, "ChatFontSizeText");
            lblFontSizeValue.FontSize = 15D;
            lblFontSizeValue.TextColor = global::Xamarin.Forms.Color.Black;
            lblFontSizeValue.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblFontSizeValue.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblFontSizeValue.Margin = new global::Xamarin.Forms.Thickness(0D, 0D, 15D, 0D);
            lblFontSizeValue.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnFontSizePicker)));
            innerMainLayout.Children.Add(lblFontSizeValue);

            global::Xamarin.Forms.Image ImgArrFontSize = new global::Xamarin.Forms.Image();
            ImgArrFontSize.SetValue(global::Xamarin.Forms.Grid.RowProperty, 4);
            ImgArrFontSize.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
            ImgArrFontSize.Source = global::Xamarin.Forms.ImageSource.FromFile("iconmore");
            ImgArrFontSize.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            ImgArrFontSize.WidthRequest = 25D;
            ImgArrFontSize.HeightRequest = 25D;
            ImgArrFontSize.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
            ImgArrFontSize.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnFontSizePicker)));
            innerMainLayout.Children.Add(ImgArrFontSize);

            Uncheck = new global::Xamarin.Forms.Image();
            Uncheck.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            Uncheck.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            Uncheck.Margin = new global::Xamarin.Forms.Thickness(2D);
            Uncheck.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            Uncheck.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            Uncheck.Source = global::Xamarin.Forms.ImageSource.FromFile("CheckBox1");
            Uncheck.Opacity = 1D;
            Uncheck.WidthRequest = 35D;
            Uncheck.HeightRequest = 35D;
            Uncheck.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnDisableEmo)));
            innerMainLayout.Children.Add(Uncheck);

            Check = new global::Xamarin.Forms.Image();
            Check.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            Check.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            Check.Margin = new global::Xamarin.Forms.Thickness(2D);
            Check.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            Check.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            Check.Source = global::Xamarin.Forms.ImageSource.FromFile("CheckBox2");
            Check.Opacity = 1D;
            Check.WidthRequest = 35D;
            Check.HeightRequest = 35D;
            Check.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnDisableEmo)));
            innerMainLayout.Children.Add(Check);

            lblDisableEmo = new global::Xamarin.Forms.Label();
            lblDisableEmo.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            lblDisableEmo.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblDisableEmo.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            lblDisableEmo.Text = Translate("lblDisableEmo");
            lblDisableEmo.FontSize = 13D;
            lblDisableEmo.SetDynamicResource(global::Xamarin.Forms.VisualElement.StyleProperty, "CommonLabelColor");
            lblDisableEmo.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
            lblDisableEmo.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblDisableEmo.Margin = new global::Xamarin.Forms.Thickness(40D, 0D, 0D, 0D);
            lblDisableEmo.GestureRecognizers.Add(Tap(new global::System.EventHandler(this.OnDisableEmo)));
            innerMainLayout.Children.Add(lblDisableEmo);

            ColorPickerSlide1 = new global::BriteNo.Views.Menu.DealerColorPicker();
            ColorPickerSlide1.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            ColorPickerSlide1.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 4);
            ColorPickerSlide1.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ColorPickerSlide1.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            ColorPickerSlide1.WidthRequest = 150D;
            ColorPickerSlide1.HeightRequest = 170D;
            ColorPickerSlide1.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            ColorPickerSlide1.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            innerMainLayout.Children.Add(ColorPickerSlide1);

            ColorPickerSlide2 = new global::BriteNo.Views.Menu.PlayerColorPicker();
            ColorPickerSlide2.SetValue(global::Xamarin.Forms.Grid.RowProperty, 3);
            ColorPickerSlide2.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 5);
            ColorPickerSlide2.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ColorPickerSlide2.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            ColorPickerSlide2.WidthRequest = 150D;
            ColorPickerSlide2.HeightRequest = 170D;
            ColorPickerSlide2.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            ColorPickerSlide2.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            innerMainLayout.Children.Add(ColorPickerSlide2);

            ColorPickerSlide3 = new global::BriteNo.Views.Menu.WinningTextColorPicker();
            ColorPickerSlide3.SetValue(global::Xamarin.Forms.Grid.RowProperty, 4);
            ColorPickerSlide3.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 5);
            ColorPickerSlide3.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ColorPickerSlide3.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            ColorPickerSlide3.WidthRequest = 150D;
            ColorPickerSlide3.HeightRequest = 170D;
            ColorPickerSlide3.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            ColorPickerSlide3.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            innerMainLayout.Children.Add(ColorPickerSlide3);

            FontSizeSLide = new global::BriteNo.Views.Menu.FontSizeSlide();
            FontSizeSLide.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            FontSizeSLide.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 4);
            FontSizeSLide.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            FontSizeSLide.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            FontSizeSLide.WidthRequest = 150D;
            FontSizeSLide.HeightRequest = 90D;
            FontSizeSLide.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            FontSizeSLide.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
            FontSizeSLide.FontSizeCommand += new global::BriteNo.Views.Menu.FontSizeCommandDelegate(this.FontSizeCommand);
            innerMainLayout.Children.Add(FontSizeSLide);

            scrollview.Content = innerMainLayout;
            outerlayout.Children.Add(scrollview);

            ImgFooterBG = new global::Xamarin.Forms.Image();
            ImgFooterBG.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            ImgFooterBG.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            ImgFooterBG.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 4);
            ImgFooterBG.SetBinding(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.Binding(".", source: global::BriteNo.UtilityClasses.AnimationCLS.Icon_PopupFooter));
            ImgFooterBG.Aspect = global::Xamarin.Forms.Aspect.Fill;
            ImgFooterBG.Margin = new global::Xamarin.Forms.Thickness(1D);
            outerlayout.Children.Add(ImgFooterBG);

            LblBack = new global::BriteNo.Views.ActionButton.SubmitImage();
            LblBack.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            LblBack.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            LblBack.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            LblBack.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            LblBack.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.RegularSourceProperty, global::Xamarin.Forms.ImageSource.FromFile("BtnBlank"));
            LblBack.SetValue(BiDi.WidthProperty, 390D);
            LblBack.SetValue(BiDi.HeightProperty, 90D);
            LblBack.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.LabelFontSizeProperty, "15");
            LblBack.LabelText = Translate("LblBack");
            LblBack.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.RegularScaleProperty, 1D);
            LblBack.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.PressedScaleProperty, 0.9D);
            LblBack.Completed += new TouchViewCompletedHandler(this.CancelHandle_TouchCompleted);
            outerlayout.Children.Add(LblBack);

            lblSaveButton = new global::BriteNo.Views.ActionButton.SubmitImage();
            lblSaveButton.SetValue(global::Xamarin.Forms.Grid.RowProperty, 5);
            lblSaveButton.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 2);
            lblSaveButton.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblSaveButton.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
            lblSaveButton.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.RegularSourceProperty, global::Xamarin.Forms.ImageSource.FromFile("BtnBlank"));
            lblSaveButton.SetValue(BiDi.WidthProperty, 390D);
            lblSaveButton.SetValue(BiDi.HeightProperty, 90D);
            lblSaveButton.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.LabelFontSizeProperty, "15");
            lblSaveButton.LabelText = Translate("lblSaveButton");
            lblSaveButton.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.RegularScaleProperty, 1D);
            lblSaveButton.SetValue(global::BriteNo.Views.ActionButton.SubmitImage.PressedScaleProperty, 0.9D);
            lblSaveButton.Completed += new TouchViewCompletedHandler(this.Handle_TouchCompleted);
            outerlayout.Children.Add(lblSaveButton);

            innerOuterMainLayout.Children.Add(outerlayout);
            ((global::Xamarin.Forms.Layout<global::Xamarin.Forms.View>)MainLayout).Children.Add(innerOuterMainLayout);
            this.Content = MainLayout;
        }
    }
}
