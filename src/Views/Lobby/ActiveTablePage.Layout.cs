/*
 * Builds the page in code: one full-size grid in a RelativeLayout holds a background,
 * Active/Watcher tab labels with highlight images, a two-column pull-to-refresh table list, a
 * dimming overlay, two hidden menus and an IsBusy-bound spinner.
 */
using System;
using DLToolkit.Forms.Controls;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.Views.IPhone;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Lobby
{
    public partial class ActiveTablePage : ContentPage, IDisposable
    {
        private Grid grdActiveTab;
        /// <summary>
        /// The Active highlight starts at opacity 1 and the Watcher one at 0, so the Active tab
        /// shows as selected when the page opens.
        /// </summary>
        private Image ImgActiveTabBG;
        private Image ImgWatcherTabBG;
        private Label lblActiveTab;
        private Label lblWatcherTab;
        private Label lblActiveTable;
        private FlowListView ActiveTableList;
        private BoxView FrameTourn;
        private BriteNo.Views.Menu.MenuOption MenuOption;
        private IPhoneMenuOption IPhoneMenuOption;
        private ActivityIndicator LoginPageLoder;

        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("LocalDateTimeConverter", new UTCDateTimeToDeviceDateTimeConverterClubMTT());
            Resources.Add("BigNumberToKMBConverter", new BigNumberToKMBConverter());
            Resources.Add("DSFValueConvert", new DSFValueConverter());

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = Color.Black;
            ControlTemplate = (ControlTemplate)Application.Current.Resources["NavigationBarTemplate"];

            var mainLayout = new RelativeLayout();

            grdActiveTab = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Padding = new Thickness(0)
            };
            RelativeLayout.SetHeightConstraint(grdActiveTab, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(grdActiveTab, Constraint.RelativeToParent(parent => parent.Width));

            var backgroundTap = new TapGestureRecognizer();
            backgroundTap.Tapped += OnImageBGTap;
            grdActiveTab.GestureRecognizers.Add(backgroundTap);

            grdActiveTab.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grdActiveTab.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            grdActiveTab.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grdActiveTab.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grdActiveTab.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            grdActiveTab.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            grdActiveTab.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            grdActiveTab.RowDefinitions.Add(new RowDefinition { Height = new GridLength(86, GridUnitType.Star) });
            grdActiveTab.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            // Page background
            var backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.HomeLobbyBG));
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 4);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 5);
            RelativeLayout.SetWidthConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Width));
            RelativeLayout.SetHeightConstraint(backgroundImage, Constraint.RelativeToParent(parent => parent.Height));
            grdActiveTab.Children.Add(backgroundImage);

            // Tab strip
            var tabStripBox = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgba(35, 35, 44, 112),
                CornerRadius = 0
            };
            Grid.SetRow(tabStripBox, 1);
            Grid.SetColumn(tabStripBox, 1);
            Grid.SetColumnSpan(tabStripBox, 3);
            grdActiveTab.Children.Add(tabStripBox);

            ImgActiveTabBG = new Image
            {
                Source = "ImgTabOver",
                Margin = new Thickness(5, 5, 0, 5),
                Aspect = Aspect.Fill,
                Opacity = 1
            };
            Grid.SetRow(ImgActiveTabBG, 1);
            Grid.SetColumn(ImgActiveTabBG, 1);
            grdActiveTab.Children.Add(ImgActiveTabBG);

            ImgWatcherTabBG = new Image
            {
                Source = "ImgTabOver",
                Margin = new Thickness(0, 5, 5, 5),
                Aspect = Aspect.Fill,
                Opacity = 0
            };
            Grid.SetRow(ImgWatcherTabBG, 1);
            Grid.SetColumn(ImgWatcherTabBG, 2);
            Grid.SetColumnSpan(ImgWatcherTabBG, 2);
            grdActiveTab.Children.Add(ImgWatcherTabBG);

            lblActiveTab = new Label
            {
                Text = (string)new TranslateExtension { Text = "lblActive" }.ProvideValue(null),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize12
            };
            Grid.SetRow(lblActiveTab, 1);
            Grid.SetColumn(lblActiveTab, 1);
            var activeTap = new TapGestureRecognizer();
            activeTap.Tapped += Active_Clicked;
            lblActiveTab.GestureRecognizers.Add(activeTap);
            grdActiveTab.Children.Add(lblActiveTab);

            lblWatcherTab = new Label
            {
                Text = (string)new TranslateExtension { Text = "lblWatcher" }.ProvideValue(null),
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = App.DefaultFontSize12
            };
            Grid.SetRow(lblWatcherTab, 1);
            Grid.SetColumn(lblWatcherTab, 2);
            Grid.SetColumnSpan(lblWatcherTab, 2);
            var watcherTap = new TapGestureRecognizer();
            watcherTap.Tapped += Watcher_Clicked;
            lblWatcherTab.GestureRecognizers.Add(watcherTap);
            grdActiveTab.Children.Add(lblWatcherTab);

            // Table list area
            var listBox = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgba(35, 35, 44, 112),
                CornerRadius = 0,
                BorderColor = Color.FromRgba(50, 51, 63, 64),
                BorderThickness = 3,
                Margin = new Thickness(20, 20, 20, 0)
            };
            Grid.SetRow(listBox, 2);
            Grid.SetColumn(listBox, 0);
            Grid.SetColumnSpan(listBox, 5);
            grdActiveTab.Children.Add(listBox);

            lblActiveTable = new Label
            {
                Text = (string)new TranslateExtension { Text = "lblActiveTable" }.ProvideValue(null),
                FontSize = App.DefaultFontSize25,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            lblActiveTable.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            Grid.SetRow(lblActiveTable, 2);
            Grid.SetColumn(lblActiveTable, 0);
            Grid.SetColumnSpan(lblActiveTable, 5);
            grdActiveTab.Children.Add(lblActiveTable);

            ActiveTableList = new FlowListView
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(20, 20, 20, 0),
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                FlowColumnCount = 2,
                IsPullToRefreshEnabled = true
            };
            Grid.SetRow(ActiveTableList, 2);
            Grid.SetColumn(ActiveTableList, 0);
            Grid.SetColumnSpan(ActiveTableList, 5);
            ActiveTableList.FlowItemTapped += Handle_ItemTapped;
            ActiveTableList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            ActiveTableList.SetBinding(ListView.RefreshCommandProperty, "ActiveTableRefreshCommand");

            var tableTemplate = new DataTemplate();
            var tableTemplateLoader = new ActiveTableTemplateLoader { root = this };
            tableTemplateLoader.parentValues = new object[] { tableTemplate, ActiveTableList, grdActiveTab, mainLayout, this };
            ((Xamarin.Forms.Internals.IDataTemplate)tableTemplate).LoadTemplate = tableTemplateLoader.LoadDataTemplate;
            ActiveTableList.FlowColumnTemplate = tableTemplate;
            grdActiveTab.Children.Add(ActiveTableList);

            // Overlay shown behind the menu
            FrameTourn = new BoxView
            {
                IsVisible = false,
                BackgroundColor = Color.FromRgba(7, 8, 10, 153)
            };
            Grid.SetRow(FrameTourn, 1);
            Grid.SetColumn(FrameTourn, 0);
            Grid.SetColumnSpan(FrameTourn, 5);
            Grid.SetRowSpan(FrameTourn, 3);
            grdActiveTab.Children.Add(FrameTourn);

            MenuOption = new BriteNo.Views.Menu.MenuOption
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 0, 50),
                IsVisible = false
            };
            Grid.SetRow(MenuOption, 0);
            Grid.SetRowSpan(MenuOption, 3);
            Grid.SetColumn(MenuOption, 0);
            Grid.SetColumnSpan(MenuOption, 3);
            MenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            grdActiveTab.Children.Add(MenuOption);

            IPhoneMenuOption = new IPhoneMenuOption
            {
                HeightRequest = 100,
                WidthRequest = 550,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false
            };
            Grid.SetRow(IPhoneMenuOption, 0);
            Grid.SetRowSpan(IPhoneMenuOption, 3);
            Grid.SetColumn(IPhoneMenuOption, 0);
            Grid.SetColumnSpan(IPhoneMenuOption, 3);
            IPhoneMenuOption.OnMenuClicked += MenuOption_OnMenuClicked;
            grdActiveTab.Children.Add(IPhoneMenuOption);

            LoginPageLoder = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.White
            };
            Grid.SetRow(LoginPageLoder, 0);
            Grid.SetRowSpan(LoginPageLoder, 4);
            Grid.SetColumn(LoginPageLoder, 0);
            Grid.SetColumnSpan(LoginPageLoder, 5);
            LoginPageLoder.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            LoginPageLoder.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            grdActiveTab.Children.Add(LoginPageLoder);

            ((System.Collections.Generic.ICollection<View>)mainLayout.Children).Add(grdActiveTab);
            Content = mainLayout;
        }
    }
}
