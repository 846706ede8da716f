namespace BriteNo.Views.Lobby {
    using System;
    
    
    public partial class NewTourneyLobby : global::Xamarin.Forms.ContentPage, global::System.IDisposable {
        
        /// <summary>
        /// Builds the page tree; TourneyList1 starts visible, TourneyList2 hidden, both share row
        /// 2.
        /// </summary>
        private void InitializeComponent() {
            global::BriteNo.UtilityClasses.GameLobbyColorConverter __GameLobbyColorConverter1 = new global::BriteNo.UtilityClasses.GameLobbyColorConverter();
            global::BriteNo.UtilityClasses.VIPStarImgConverter __VIPStarImgConverter1 = new global::BriteNo.UtilityClasses.VIPStarImgConverter();
            global::BriteNo.UtilityClasses.ConvertTourmentRImage __ConvertTourmentRImage1 = new global::BriteNo.UtilityClasses.ConvertTourmentRImage();
            global::BriteNo.UtilityClasses.UTCDateTimeToDeviceDateTimeConverterClubMTT __UTCDateTimeToDeviceDateTimeConverterClubMTT1 = new global::BriteNo.UtilityClasses.UTCDateTimeToDeviceDateTimeConverterClubMTT();
            global::BriteNo.UtilityClasses.ConvertTourmentLateImage __ConvertTourmentLateImage1 = new global::BriteNo.UtilityClasses.ConvertTourmentLateImage();
            global::BriteNo.UtilityClasses.DSFValueConverter __DSFValue_Converter = new global::BriteNo.UtilityClasses.DSFValueConverter();
            global::BriteNo.UtilityClasses.TourneyListHeaderImageFromURL __TourneyListHeaderImageFromURL1 = new global::BriteNo.UtilityClasses.TourneyListHeaderImageFromURL();
            global::BriteNo.UtilityClasses.TournamentsStatusConverterTournament __TournamentsStatusConverterTournament1 = new global::BriteNo.UtilityClasses.TournamentsStatusConverterTournament();
            global::BriteNo.UtilityClasses.SpanishTextConverter __SpanishTextConverter1 = new global::BriteNo.UtilityClasses.SpanishTextConverter();
            global::BriteNo.UtilityClasses.StartTimeVisibility __StartTimeVisibility1 = new global::BriteNo.UtilityClasses.StartTimeVisibility();
            global::BriteNo.UtilityClasses.CurrencyConverter __CurrencyConverter1 = new global::BriteNo.UtilityClasses.CurrencyConverter();
            global::Xamarin.Forms.ResourceDictionary __resources = new global::Xamarin.Forms.ResourceDictionary();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer1 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition1 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition2 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition3 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.RowDefinition __GeneratedXF_RowDefinition1 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.RowDefinition __GeneratedXF_RowDefinition2 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.RowDefinition __GeneratedXF_RowDefinition3 = new global::Xamarin.Forms.RowDefinition();
            global::Xamarin.Forms.ImageSource __GeneratedXF_ImageSource_HomeLobbyBG = global::BriteNo.UtilityClasses.AnimationCLS.HomeLobbyBG;
            global::Xamarin.Forms.Image BackgroundImage = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition4 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition5 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition6 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition7 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition8 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition9 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition10 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.ColumnDefinition __GeneratedXF_ColumnDefinition11 = new global::Xamarin.Forms.ColumnDefinition();
            global::Xamarin.Forms.Image MenuBackgroundImage = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer2 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgAllGames = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer3 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgAllGamesOn = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer4 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgTexas = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer5 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgTexasOn = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer6 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgOmaha = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer7 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgOmahaOn = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.TapGestureRecognizer __GeneratedXF_TapGestureRecognizer8 = new global::Xamarin.Forms.TapGestureRecognizer();
            global::Xamarin.Forms.Image ImgFilter = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Grid GridMenu = new global::Xamarin.Forms.Grid();
            global::Xamarin.Forms.DataTemplate __GeneratedXF_DataTemplate1 = new global::Xamarin.Forms.DataTemplate();
            global::Xamarin.Forms.ListView TourneyList1 = new global::Xamarin.Forms.ListView(global::Xamarin.Forms.ListViewCachingStrategy.RecycleElementAndDataTemplate);
            global::Xamarin.Forms.DataTemplate __GeneratedXF_DataTemplate2 = new global::Xamarin.Forms.DataTemplate();
            DLToolkit.Forms.Controls.FlowListView TourneyList2 = new DLToolkit.Forms.Controls.FlowListView();
            global::Xamarin.Forms.ActivityIndicator ActPageLoder = new global::Xamarin.Forms.ActivityIndicator();
            global::Xamarin.Forms.BoxView FrameTourn = new global::Xamarin.Forms.BoxView();
            string __GeneratedXF_String_SettingsImplementationChangesLang1 = global::BriteNo.UtilityClasses.SettingsImplementationChanges.Lang;
            global::Xamarin.Forms.Setter __GeneratedXF_Setter1 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.DataTrigger __GeneratedXF_DataTrigger1 = new global::Xamarin.Forms.DataTrigger(typeof(global::Xamarin.Forms.Image));
            string __GeneratedXF_String_SettingsImplementationChangesLang2 = global::BriteNo.UtilityClasses.SettingsImplementationChanges.Lang;
            global::Xamarin.Forms.Setter __GeneratedXF_Setter2 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.DataTrigger __GeneratedXF_DataTrigger2 = new global::Xamarin.Forms.DataTrigger(typeof(global::Xamarin.Forms.Image));
            global::Xamarin.Forms.Image ImgNoDataFound = new global::Xamarin.Forms.Image();
            global::BriteNo.Views.Menu.TourneyFilters TourneyFilterOption = new global::BriteNo.Views.Menu.TourneyFilters();
            global::BriteNo.Views.Menu.MenuOption MenuOption = new global::BriteNo.Views.Menu.MenuOption();
            global::BriteNo.Views.IPhone.IPhoneMenuOption IPhoneMenuOption = new global::BriteNo.Views.IPhone.IPhoneMenuOption();
            double __GeneratedXF_Double_DefaultFontSize15 = global::BriteNo.App.DefaultFontSize15;
            string __GeneratedXF_String_SettingsImplementationChangesLang3 = global::BriteNo.UtilityClasses.SettingsImplementationChanges.Lang;
            global::Xamarin.Forms.Setter __GeneratedXF_Setter3 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.DataTrigger __GeneratedXF_DataTrigger3 = new global::Xamarin.Forms.DataTrigger(typeof(global::Xamarin.Forms.Label));
            string __GeneratedXF_String_SettingsImplementationChangesLang4 = global::BriteNo.UtilityClasses.SettingsImplementationChanges.Lang;
            global::Xamarin.Forms.Setter __GeneratedXF_Setter4 = new global::Xamarin.Forms.Setter();
            global::Xamarin.Forms.DataTrigger __GeneratedXF_DataTrigger4 = new global::Xamarin.Forms.DataTrigger(typeof(global::Xamarin.Forms.Label));
            global::BriteNo.NativeControls.NativeLabel lblGeastureLable = new global::BriteNo.NativeControls.NativeLabel();
            global::Xamarin.Forms.Image IconSwipeDownGesture = new global::Xamarin.Forms.Image();
            global::Xamarin.Forms.Grid MainGrid = new global::Xamarin.Forms.Grid();
            global::MR.Gestures.RelativeLayout __RelativeLayout = new global::MR.Gestures.RelativeLayout();
            NewTourneyLobby root = this;
            global::Xamarin.Forms.Internals.INameScope __namescope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(root);
            if ((__namescope == null)) {
                __namescope = new global::Xamarin.Forms.Internals.NameScope();
            }
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(root, __namescope);
            __namescope.RegisterName("ContentPageLobby", root);
            if ((root.StyleId == null)) {
                root.StyleId = "ContentPageLobby";
            }
            __namescope.RegisterName("MainGrid", MainGrid);
            if ((MainGrid.StyleId == null)) {
                MainGrid.StyleId = "MainGrid";
            }
            __namescope.RegisterName("GameMenuBG", MenuBackgroundImage);
            if ((MenuBackgroundImage.StyleId == null)) {
                MenuBackgroundImage.StyleId = "GameMenuBG";
            }
            __namescope.RegisterName("BtnAllGames", ImgAllGames);
            if ((ImgAllGames.StyleId == null)) {
                ImgAllGames.StyleId = "BtnAllGames";
            }
            __namescope.RegisterName("BtnAllGames_Over", ImgAllGamesOn);
            if ((ImgAllGamesOn.StyleId == null)) {
                ImgAllGamesOn.StyleId = "BtnAllGames_Over";
            }
            __namescope.RegisterName("BtnTexas", ImgTexas);
            if ((ImgTexas.StyleId == null)) {
                ImgTexas.StyleId = "BtnTexas";
            }
            __namescope.RegisterName("BtnTexas_Over", ImgTexasOn);
            if ((ImgTexasOn.StyleId == null)) {
                ImgTexasOn.StyleId = "BtnTexas_Over";
            }
            __namescope.RegisterName("BtnOmaha", ImgOmaha);
            if ((ImgOmaha.StyleId == null)) {
                ImgOmaha.StyleId = "BtnOmaha";
            }
            __namescope.RegisterName("BtnOmaha_Over", ImgOmahaOn);
            if ((ImgOmahaOn.StyleId == null)) {
                ImgOmahaOn.StyleId = "BtnOmaha_Over";
            }
            __namescope.RegisterName("BtnFilter", ImgFilter);
            if ((ImgFilter.StyleId == null)) {
                ImgFilter.StyleId = "BtnFilter";
            }
            __namescope.RegisterName("TourneyList1", TourneyList1);
            if ((TourneyList1.StyleId == null)) {
                TourneyList1.StyleId = "TourneyList1";
            }
            __namescope.RegisterName("TourneyList2", TourneyList2);
            if ((TourneyList2.StyleId == null)) {
                TourneyList2.StyleId = "TourneyList2";
            }
            __namescope.RegisterName("ActPageLoder", ActPageLoder);
            if ((ActPageLoder.StyleId == null)) {
                ActPageLoder.StyleId = "ActPageLoder";
            }
            __namescope.RegisterName("FrameTourn", FrameTourn);
            if ((FrameTourn.StyleId == null)) {
                FrameTourn.StyleId = "FrameTourn";
            }
            __namescope.RegisterName("ImgNoDataFound", ImgNoDataFound);
            if ((ImgNoDataFound.StyleId == null)) {
                ImgNoDataFound.StyleId = "ImgNoDataFound";
            }
            __namescope.RegisterName("TourneyFilterOption", TourneyFilterOption);
            if ((TourneyFilterOption.StyleId == null)) {
                TourneyFilterOption.StyleId = "TourneyFilterOption";
            }
            __namescope.RegisterName("MenuOption", MenuOption);
            if ((MenuOption.StyleId == null)) {
                MenuOption.StyleId = "MenuOption";
            }
            __namescope.RegisterName("IPhoneMenuOption", IPhoneMenuOption);
            if ((IPhoneMenuOption.StyleId == null)) {
                IPhoneMenuOption.StyleId = "IPhoneMenuOption";
            }
            __namescope.RegisterName("lblGeastureLable", lblGeastureLable);
            if ((lblGeastureLable.StyleId == null)) {
                lblGeastureLable.StyleId = "lblGeastureLable";
            }
            __namescope.RegisterName("IconSwipeDownGesture", IconSwipeDownGesture);
            if ((IconSwipeDownGesture.StyleId == null)) {
                IconSwipeDownGesture.StyleId = "IconSwipeDownGesture";
            }
            this.ContentPageLobby = root;
            this.MainGrid = MainGrid;
            this.GameMenuBG = MenuBackgroundImage;
            this.BtnAllGames = ImgAllGames;
            this.BtnAllGames_Over = ImgAllGamesOn;
            this.BtnTexas = ImgTexas;
            this.BtnTexas_Over = ImgTexasOn;
            this.BtnOmaha = ImgOmaha;
            this.BtnOmaha_Over = ImgOmahaOn;
            this.BtnFilter = ImgFilter;
            this.TourneyList1 = TourneyList1;
            this.TourneyList2 = TourneyList2;
            this.ActPageLoder = ActPageLoder;
            this.FrameTourn = FrameTourn;
            this.ImgNoDataFound = ImgNoDataFound;
            this.TourneyFilterOption = TourneyFilterOption;
            this.MenuOption = MenuOption;
            this.IPhoneMenuOption = IPhoneMenuOption;
            this.lblGeastureLable = lblGeastureLable;
            this.IconSwipeDownGesture = IconSwipeDownGesture;
            root.Resources = __resources;
            __resources.Add("TourneyNameColor", __GameLobbyColorConverter1);
            __resources.Add("AssignStarImage", __VIPStarImgConverter1);
            __resources.Add("AssignRImage", __ConvertTourmentRImage1);
            __resources.Add("UTCTimeConverter", __UTCDateTimeToDeviceDateTimeConverterClubMTT1);
            __resources.Add("AssignLate", __ConvertTourmentLateImage1);
            __resources.Add("DSFValueConvert", __DSFValue_Converter);
            __resources.Add("SetTourneyHeaderImage", __TourneyListHeaderImageFromURL1);
            __resources.Add("InverseBoolConverter", __TournamentsStatusConverterTournament1);
            __resources.Add("ObjSpanishTextConverter", __SpanishTextConverter1);
            __resources.Add("StartTimeVisibility", __StartTimeVisibility1);
            __resources.Add("CurrencyConverter", __CurrencyConverter1);
            root.SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            root.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.05882352963089943D, 0.05882352963089943D, 0.05882352963089943D, 1));
            global::Xamarin.Forms.ControlTemplate MasterTemplateLobby = ((global::Xamarin.Forms.ControlTemplate)(global::Xamarin.Forms.Application.Current.Resources["NavigationBarTemplate"]));
            ((global::Xamarin.Forms.TemplatedPage)(root)).ControlTemplate = MasterTemplateLobby;
            root.Resources = __resources;
            __RelativeLayout.Rotated += root.Cell_Rotated;
            MainGrid.RowSpacing = 0;
            MainGrid.ColumnSpacing = 0;
            global::Xamarin.Forms.Constraint HeightConstraintProperty = global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Height);
            MainGrid.SetValue(global::Xamarin.Forms.RelativeLayout.HeightConstraintProperty, HeightConstraintProperty);
            global::Xamarin.Forms.Constraint WidthConstraintProperty = global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Width);
            MainGrid.SetValue(global::Xamarin.Forms.RelativeLayout.WidthConstraintProperty, WidthConstraintProperty);
            __GeneratedXF_TapGestureRecognizer1.Tapped += root.OnImageBGTap;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(MainGrid)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer1);
            __GeneratedXF_ColumnDefinition1.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("50*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition1);
            __GeneratedXF_ColumnDefinition2.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("20*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition2);
            __GeneratedXF_ColumnDefinition3.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("30*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition3);
            __GeneratedXF_RowDefinition1.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("1*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty))).Add(__GeneratedXF_RowDefinition1);
            __GeneratedXF_RowDefinition2.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5.156*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty))).Add(__GeneratedXF_RowDefinition2);
            __GeneratedXF_RowDefinition3.SetValue(global::Xamarin.Forms.RowDefinition.HeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("75.4575*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)(((global::Xamarin.Forms.BindableObject)(MainGrid)).GetValue(global::Xamarin.Forms.Grid.RowDefinitionsProperty))).Add(__GeneratedXF_RowDefinition3);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase1 = new global::Xamarin.Forms.Binding(".", source: __GeneratedXF_ImageSource_HomeLobbyBG);
            BackgroundImage.SetBinding(global::Xamarin.Forms.Image.SourceProperty, __GeneratedXF_BindingBase1);
            BackgroundImage.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.Fill);
            BackgroundImage.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            BackgroundImage.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 4);
            BackgroundImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            BackgroundImage.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            global::Xamarin.Forms.Constraint WidthConstraintProperty0 = global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Width);
            BackgroundImage.SetValue(global::Xamarin.Forms.RelativeLayout.WidthConstraintProperty, WidthConstraintProperty0);
            global::Xamarin.Forms.Constraint HeightConstraintProperty0 = global::Xamarin.Forms.Constraint.RelativeToParent(parent => parent.Height);
            BackgroundImage.SetValue(global::Xamarin.Forms.RelativeLayout.HeightConstraintProperty, HeightConstraintProperty0);
            MainGrid.Children.Add(BackgroundImage);
            GridMenu.ColumnSpacing = 0;
            GridMenu.RowSpacing = 0;
            GridMenu.SetValue(global::Xamarin.Forms.Grid.RowProperty, 1);
            GridMenu.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            GridMenu.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            GridMenu.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            GridMenu.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.FillAndExpand);
            __GeneratedXF_ColumnDefinition4.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("1.94*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition4);
            __GeneratedXF_ColumnDefinition5.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("16.67*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition5);
            __GeneratedXF_ColumnDefinition6.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition6);
            __GeneratedXF_ColumnDefinition7.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("16.67*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition7);
            __GeneratedXF_ColumnDefinition8.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition8);
            __GeneratedXF_ColumnDefinition9.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("16.67*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition9);
            __GeneratedXF_ColumnDefinition10.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("42.1*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition10);
            __GeneratedXF_ColumnDefinition11.SetValue(global::Xamarin.Forms.ColumnDefinition.WidthProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("1.94*"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)(((global::Xamarin.Forms.BindableObject)(GridMenu)).GetValue(global::Xamarin.Forms.Grid.ColumnDefinitionsProperty))).Add(__GeneratedXF_ColumnDefinition11);
            MenuBackgroundImage.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Menubarbg"));
            MenuBackgroundImage.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            MenuBackgroundImage.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            MenuBackgroundImage.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 8);
            MenuBackgroundImage.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.Fill);
            GridMenu.Children.Add(MenuBackgroundImage);
            ImgAllGames.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnAllOff"));
            ImgAllGames.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 0D);
            ImgAllGames.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgAllGames.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ImgAllGames.SetValue(BiDi.WidthProperty, 180D);
            ImgAllGames.SetValue(BiDi.HeightProperty, 80D);
            ImgAllGames.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgAllGames.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgAllGames.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer2.Tapped += root.OnAllTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgAllGames)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer2);
            GridMenu.Children.Add(ImgAllGames);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnAllOn"));
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 1D);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            ImgAllGamesOn.SetValue(BiDi.WidthProperty, 180D);
            ImgAllGamesOn.SetValue(BiDi.HeightProperty, 80D);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgAllGamesOn.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer3.Tapped += root.OnAllTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgAllGamesOn)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer3);
            GridMenu.Children.Add(ImgAllGamesOn);
            ImgTexas.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnTexasOff"));
            ImgTexas.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 1D);
            ImgTexas.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgTexas.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
            ImgTexas.SetValue(BiDi.WidthProperty, 180D);
            ImgTexas.SetValue(BiDi.HeightProperty, 80D);
            ImgTexas.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgTexas.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgTexas.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer4.Tapped += root.OnBtnTexasTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgTexas)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer4);
            GridMenu.Children.Add(ImgTexas);
            ImgTexasOn.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnTexasOn"));
            ImgTexasOn.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 0D);
            ImgTexasOn.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgTexasOn.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 3);
            ImgTexasOn.SetValue(BiDi.WidthProperty, 180D);
            ImgTexasOn.SetValue(BiDi.HeightProperty, 80D);
            ImgTexasOn.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgTexasOn.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgTexasOn.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer5.Tapped += root.OnBtnTexasTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgTexasOn)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer5);
            GridMenu.Children.Add(ImgTexasOn);
            ImgOmaha.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnPLOOff"));
            ImgOmaha.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 1D);
            ImgOmaha.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgOmaha.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 5);
            ImgOmaha.SetValue(BiDi.WidthProperty, 180D);
            ImgOmaha.SetValue(BiDi.HeightProperty, 80D);
            ImgOmaha.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgOmaha.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgOmaha.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer6.Tapped += root.OnBtnOmahaTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgOmaha)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer6);
            GridMenu.Children.Add(ImgOmaha);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnPLOOn"));
            ImgOmahaOn.SetValue(global::Xamarin.Forms.VisualElement.OpacityProperty, 0D);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 5);
            ImgOmahaOn.SetValue(BiDi.WidthProperty, 180D);
            ImgOmahaOn.SetValue(BiDi.HeightProperty, 80D);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.AspectFit);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgOmahaOn.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            __GeneratedXF_TapGestureRecognizer7.Tapped += root.OnBtnOmahaTab_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgOmahaOn)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer7);
            GridMenu.Children.Add(ImgOmahaOn);
            ImgFilter.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("GameLobbyBtnFilter"));
            ImgFilter.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ImgFilter.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 6);
            ImgFilter.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.EndAndExpand);
            ImgFilter.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.CenterAndExpand);
            ImgFilter.SetValue(global::Xamarin.Forms.Image.AspectProperty, global::Xamarin.Forms.Aspect.Fill);
            ImgFilter.SetValue(BiDi.WidthProperty, 50D);
            ImgFilter.SetValue(BiDi.HeightProperty, 50D);
            __GeneratedXF_TapGestureRecognizer8.Tapped += root.OnBtnTourneyFilter_Tapped;
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.IGestureRecognizer>)(((global::Xamarin.Forms.View)(ImgFilter)).GestureRecognizers)).Add(__GeneratedXF_TapGestureRecognizer8);
            GridMenu.Children.Add(ImgFilter);
            MainGrid.Children.Add(GridMenu);
            TourneyList1.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            TourneyList1.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            TourneyList1.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            TourneyList1.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            TourneyList1.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("true"));
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase2 = new global::Xamarin.Forms.Binding("Items");
            TourneyList1.SetBinding(global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemsSourceProperty, __GeneratedXF_BindingBase2);
            TourneyList1.SetValue(global::Xamarin.Forms.ListView.IsPullToRefreshEnabledProperty, true);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase3 = new global::Xamarin.Forms.Binding("IsRefreshing");
            TourneyList1.SetBinding(global::Xamarin.Forms.ListView.IsRefreshingProperty, __GeneratedXF_BindingBase3);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase4 = new global::Xamarin.Forms.Binding("RefreshCommand");
            TourneyList1.SetBinding(global::Xamarin.Forms.ListView.RefreshCommandProperty, __GeneratedXF_BindingBase4);
            TourneyList1.ItemTapped += root.Handle_ItemTapped;
            TourneyList1.SetValue(global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
            TourneyList1.SetValue(global::Xamarin.Forms.ListView.SeparatorColorProperty, global::Xamarin.Forms.Color.Transparent);
            TourneyList1.SetValue(global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
            TourneyList1.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(2D, 10D, 2D, 0D));
            global::Xamarin.Forms.DataTemplate __GeneratedXF_DataTemplate1_LoadTemplate = __GeneratedXF_DataTemplate1;
            TourneyRowTemplate __FallbackTemplateHosting = new TourneyRowTemplate();
            __FallbackTemplateHosting.parentValues = new object[] {
                __GeneratedXF_DataTemplate1,
                TourneyList1,
                MainGrid,
                __RelativeLayout,
                root};
            __FallbackTemplateHosting.root = root;
            ((global::Xamarin.Forms.Internals.IDataTemplate)(__GeneratedXF_DataTemplate1_LoadTemplate)).LoadTemplate = __FallbackTemplateHosting.LoadDataTemplate;
            TourneyList1.SetValue(global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, __GeneratedXF_DataTemplate1);
            MainGrid.Children.Add(TourneyList1);
            TourneyList2.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            TourneyList2.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            TourneyList2.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            TourneyList2.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            TourneyList2.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("false"));
            TourneyList2.SetValue(global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.None);
            TourneyList2.SetValue(global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
            TourneyList2.SetValue(DLToolkit.Forms.Controls.FlowListView.FlowColumnCountProperty, new global::System.Nullable<int>(2));
            TourneyList2.FlowItemTapped += root.Handle_ItemTapped;
            TourneyList2.SetValue(global::Xamarin.Forms.ListView.IsPullToRefreshEnabledProperty, true);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase5 = new global::Xamarin.Forms.Binding("IsRefreshing");
            TourneyList2.SetBinding(global::Xamarin.Forms.ListView.IsRefreshingProperty, __GeneratedXF_BindingBase5);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase6 = new global::Xamarin.Forms.Binding("RefreshCommand");
            TourneyList2.SetBinding(global::Xamarin.Forms.ListView.RefreshCommandProperty, __GeneratedXF_BindingBase6);
            global::Xamarin.Forms.DataTemplate __GeneratedXF_DataTemplate2_LoadTemplate = __GeneratedXF_DataTemplate2;
            TourneyCellTemplate __FallbackTemplateHosting0 = new TourneyCellTemplate();
            __FallbackTemplateHosting0.parentValues = new object[] {
                __GeneratedXF_DataTemplate2,
                TourneyList2,
                MainGrid,
                __RelativeLayout,
                root};
            __FallbackTemplateHosting0.root = root;
            ((global::Xamarin.Forms.Internals.IDataTemplate)(__GeneratedXF_DataTemplate2_LoadTemplate)).LoadTemplate = __FallbackTemplateHosting0.LoadDataTemplate;
            TourneyList2.SetValue(DLToolkit.Forms.Controls.FlowListView.FlowColumnTemplateProperty, __GeneratedXF_DataTemplate2);
            MainGrid.Children.Add(TourneyList2);
            ActPageLoder.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            ActPageLoder.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 3);
            ActPageLoder.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            ActPageLoder.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            ActPageLoder.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            ActPageLoder.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            ActPageLoder.SetValue(global::Xamarin.Forms.ActivityIndicator.ColorProperty, global::Xamarin.Forms.Color.White);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase7 = new global::Xamarin.Forms.Binding("IsBusy");
            ActPageLoder.SetBinding(global::Xamarin.Forms.ActivityIndicator.IsRunningProperty, __GeneratedXF_BindingBase7);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase8 = new global::Xamarin.Forms.Binding("IsBusy");
            ActPageLoder.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __GeneratedXF_BindingBase8);
            MainGrid.Children.Add(ActPageLoder);
            FrameTourn.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            FrameTourn.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            FrameTourn.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            FrameTourn.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            FrameTourn.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 4);
            FrameTourn.SetValue(global::Xamarin.Forms.VisualElement.BackgroundColorProperty, new global::Xamarin.Forms.Color(0.027450980618596077D, 0.0313725508749485D, 0.03921568766236305D, 0.6000000238418579D));
            MainGrid.Children.Add(FrameTourn);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            ImgNoDataFound.SetValue(BiDi.HeightProperty, 177D);
            ImgNoDataFound.SetValue(BiDi.WidthProperty, 385D);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            ImgNoDataFound.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase9 = new global::Xamarin.Forms.Binding(".", source: __GeneratedXF_String_SettingsImplementationChangesLang1);
            __GeneratedXF_DataTrigger1.Binding = __GeneratedXF_BindingBase9;
            __GeneratedXF_DataTrigger1.Value = "en";
            __GeneratedXF_Setter1.Property = global::Xamarin.Forms.Image.SourceProperty;
            __GeneratedXF_Setter1.Value = "NoDataFound.png";
            __GeneratedXF_Setter1.Value = new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("NoDataFound.png");
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.Setter>)(__GeneratedXF_DataTrigger1.Setters)).Add(__GeneratedXF_Setter1);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.TriggerBase>)(((global::Xamarin.Forms.BindableObject)(ImgNoDataFound)).GetValue(global::Xamarin.Forms.VisualElement.TriggersProperty))).Add(__GeneratedXF_DataTrigger1);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase10 = new global::Xamarin.Forms.Binding(".", source: __GeneratedXF_String_SettingsImplementationChangesLang2);
            __GeneratedXF_DataTrigger2.Binding = __GeneratedXF_BindingBase10;
            __GeneratedXF_DataTrigger2.Value = "es";
            __GeneratedXF_Setter2.Property = global::Xamarin.Forms.Image.SourceProperty;
            __GeneratedXF_Setter2.Value = "NoDataFound_es.png";
            __GeneratedXF_Setter2.Value = new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("NoDataFound_es.png");
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.Setter>)(__GeneratedXF_DataTrigger2.Setters)).Add(__GeneratedXF_Setter2);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.TriggerBase>)(((global::Xamarin.Forms.BindableObject)(ImgNoDataFound)).GetValue(global::Xamarin.Forms.VisualElement.TriggersProperty))).Add(__GeneratedXF_DataTrigger2);
            MainGrid.Children.Add(ImgNoDataFound);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 700D);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 1);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.End);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.StartAndExpand);
            TourneyFilterOption.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            TourneyFilterOption.ItemClicked_Reset += root.ItemClicked_Reset;
            TourneyFilterOption.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, -10D, 0D, 10D));
            MainGrid.Children.Add(TourneyFilterOption);
            MenuOption.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            MenuOption.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 3);
            MenuOption.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            MenuOption.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            MenuOption.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
            MenuOption.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
            MenuOption.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0D, 0D, 0D, 50D));
            MenuOption.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            MenuOption.OnMenuClicked += root.MenuOption_OnMenuClicked;
            MainGrid.Children.Add(MenuOption);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.Grid.RowProperty, 0);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.Grid.RowSpanProperty, 3);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 2);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 100D);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 650D);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Start);
            IPhoneMenuOption.SetValue(global::Xamarin.Forms.VisualElement.IsVisibleProperty, new global::Xamarin.Forms.VisualElement.VisibilityConverter().ConvertFromInvariantString("False"));
            IPhoneMenuOption.OnMenuClicked += root.MenuOption_OnMenuClicked;
            MainGrid.Children.Add(IPhoneMenuOption);
            lblGeastureLable.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            lblGeastureLable.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            lblGeastureLable.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            lblGeastureLable.SetValue(global::Xamarin.Forms.Label.TextProperty, "Drag down to change view");
            lblGeastureLable.SetValue(global::Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.White);
            lblGeastureLable.SetValue(global::Xamarin.Forms.Label.FontSizeProperty, __GeneratedXF_Double_DefaultFontSize15);
            lblGeastureLable.SetValue(BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(0D, -310D, 0D, 0D));
            lblGeastureLable.SetValue(global::Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            lblGeastureLable.SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase11 = new global::Xamarin.Forms.Binding("IsVisibleGestureAnimation");
            lblGeastureLable.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __GeneratedXF_BindingBase11);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase12 = new global::Xamarin.Forms.Binding(".", source: __GeneratedXF_String_SettingsImplementationChangesLang3);
            __GeneratedXF_DataTrigger3.Binding = __GeneratedXF_BindingBase12;
            __GeneratedXF_DataTrigger3.Value = "en";
            __GeneratedXF_Setter3.Property = global::Xamarin.Forms.Label.TextProperty;
            __GeneratedXF_Setter3.Value = "Drag down to change view";
            __GeneratedXF_Setter3.Value = "Drag down to change view";
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.Setter>)(__GeneratedXF_DataTrigger3.Setters)).Add(__GeneratedXF_Setter3);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.TriggerBase>)(((global::Xamarin.Forms.BindableObject)(lblGeastureLable)).GetValue(global::Xamarin.Forms.VisualElement.TriggersProperty))).Add(__GeneratedXF_DataTrigger3);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase13 = new global::Xamarin.Forms.Binding(".", source: __GeneratedXF_String_SettingsImplementationChangesLang4);
            __GeneratedXF_DataTrigger4.Binding = __GeneratedXF_BindingBase13;
            __GeneratedXF_DataTrigger4.Value = "es";
            __GeneratedXF_Setter4.Property = global::Xamarin.Forms.Label.TextProperty;
            __GeneratedXF_Setter4.Value = "Arrastre hacia abajo para cambiar la vista";
            __GeneratedXF_Setter4.Value = "Arrastre hacia abajo para cambiar la vista";
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.Setter>)(__GeneratedXF_DataTrigger4.Setters)).Add(__GeneratedXF_Setter4);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.TriggerBase>)(((global::Xamarin.Forms.BindableObject)(lblGeastureLable)).GetValue(global::Xamarin.Forms.VisualElement.TriggersProperty))).Add(__GeneratedXF_DataTrigger4);
            MainGrid.Children.Add(lblGeastureLable);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.Grid.RowProperty, 2);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.Grid.ColumnProperty, 0);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.Grid.ColumnSpanProperty, 3);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.Image.SourceProperty, new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Navigator_DragDown.png"));
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 120D);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 120D);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            IconSwipeDownGesture.SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
            global::Xamarin.Forms.BindingBase __GeneratedXF_BindingBase14 = new global::Xamarin.Forms.Binding("IsVisibleGestureAnimation");
            IconSwipeDownGesture.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, __GeneratedXF_BindingBase14);
            MainGrid.Children.Add(IconSwipeDownGesture);
            ((global::System.Collections.Generic.ICollection<global::Xamarin.Forms.View>)__RelativeLayout.Children).Add(MainGrid);
            root.SetValue(global::Xamarin.Forms.ContentPage.ContentProperty, __RelativeLayout);
        }
    }
}
