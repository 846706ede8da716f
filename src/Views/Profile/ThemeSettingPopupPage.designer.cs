#pragma warning disable 1591
using DLToolkit.Forms.Controls;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.Views.ActionButton;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    public partial class ThemeSettingPopupPage
    {
        private void InitializeComponent()
        {
            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1d,
                ScaleOut = 1d,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var rootScroll = new ScrollView();
            var relativeLayout = new RelativeLayout();

            var mainGrid = new Grid { RowSpacing = 0d, ColumnSpacing = 0d };
            RelativeLayout.SetHeightConstraint(mainGrid, Constraint.RelativeToParent(parent => parent.Height * 1d + 0d));
            RelativeLayout.SetWidthConstraint(mainGrid, Constraint.RelativeToParent(parent => parent.Width * 1d + 0d));
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(84, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });

            var popupGrid = new Grid();
            Grid.SetRow(popupGrid, 1);
            Grid.SetColumn(popupGrid, 1);
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(45, GridUnitType.Star) });
            popupGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            AddBiDiRow(popupGrid, 125);
            popupGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100, GridUnitType.Star) });
            AddBiDiRow(popupGrid, 125);

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(backgroundImage, 0);
            Grid.SetRowSpan(backgroundImage, 3);
            Grid.SetColumn(backgroundImage, 0);
            Grid.SetColumnSpan(backgroundImage, 4);
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            popupGrid.Children.Add(backgroundImage);

            var headerImage = new Image { Aspect = Aspect.Fill };
            Grid.SetRow(headerImage, 0);
            Grid.SetColumn(headerImage, 0);
            Grid.SetColumnSpan(headerImage, 4);
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            popupGrid.Children.Add(headerImage);

            lblThemeSettHdr = new Label
            {
                StyleId = "lblThemeSettHdr",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lblThemeSettHdr, 0);
            Grid.SetColumn(lblThemeSettHdr, 0);
            Grid.SetColumnSpan(lblThemeSettHdr, 4);
            lblThemeSettHdr.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            lblThemeSettHdr.Text = Translate("lblThemeSettHdr");
            lblThemeSettHdr.FontSize = App.DefaultFontSize20;
            popupGrid.Children.Add(lblThemeSettHdr);

            ImgClosePopup = new Image
            {
                StyleId = "ImgClosePopup",
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            Grid.SetRow(ImgClosePopup, 0);
            Grid.SetColumn(ImgClosePopup, 1);
            Grid.SetColumnSpan(ImgClosePopup, 3);
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.SetValue(BiDi.WidthProperty, 78d);
            ImgClosePopup.SetValue(BiDi.HeightProperty, 78d);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            popupGrid.Children.Add(ImgClosePopup);

            var contentScroll = new ScrollView();
            Grid.SetRow(contentScroll, 1);
            Grid.SetColumn(contentScroll, 1);
            Grid.SetColumnSpan(contentScroll, 2);

            var contentGrid = new Grid { ColumnSpacing = 0d, RowSpacing = 0d };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            AddBiDiRow(contentGrid, 65);
            AddBiDiRow(contentGrid, 65);
            AddBiDiRow(contentGrid, 1000);
            AddBiDiRow(contentGrid, 65);
            AddBiDiRow(contentGrid, 800);
            AddBiDiRow(contentGrid, 65);
            AddBiDiRow(contentGrid, 660);

            var resetAllImage = new Image
            {
                Source = ImageSource.FromFile("IconResetAll"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(resetAllImage, 0);
            Grid.SetColumn(resetAllImage, 0);
            Grid.SetColumnSpan(resetAllImage, 2);
            resetAllImage.SetValue(BiDi.WidthProperty, 55d);
            resetAllImage.SetValue(BiDi.HeightProperty, 55d);
            var resetAllTap = new TapGestureRecognizer();
            resetAllTap.Tapped += OnResetTapClick;
            resetAllImage.GestureRecognizers.Add(resetAllTap);
            contentGrid.Children.Add(resetAllImage);

            var tableLabelBackground = new Image
            {
                Source = ImageSource.FromFile("label_bg"),
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.Fill
            };
            Grid.SetRow(tableLabelBackground, 1);
            Grid.SetColumn(tableLabelBackground, 0);
            Grid.SetColumnSpan(tableLabelBackground, 2);
            contentGrid.Children.Add(tableLabelBackground);

            lbltable = new Label
            {
                StyleId = "lbltable",
                Text = Translate("lbltable"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetRow(lbltable, 1);
            Grid.SetColumn(lbltable, 0);
            Grid.SetColumnSpan(lbltable, 2);
            contentGrid.Children.Add(lbltable);

            var tableResetImage = new Image
            {
                Source = ImageSource.FromFile("IconReset"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(tableResetImage, 1);
            Grid.SetColumn(tableResetImage, 0);
            tableResetImage.SetValue(BiDi.WidthProperty, 55d);
            tableResetImage.SetValue(BiDi.HeightProperty, 55d);
            var tableResetTap = new TapGestureRecognizer();
            tableResetTap.Tapped += OnTableResetClick;
            tableResetImage.GestureRecognizers.Add(tableResetTap);
            contentGrid.Children.Add(tableResetImage);

            TableItemList = new FlowListView
            {
                StyleId = "TableItemList",
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(TableItemList, 2);
            Grid.SetColumn(TableItemList, 0);
            Grid.SetColumnSpan(TableItemList, 2);
            TableItemList.FlowItemTapped += ItemTapped;
            TableItemList.SetValue(FlowListView.FlowColumnCountProperty, (int?)2);
            var tableTemplate = new DataTemplate();
            ((IDataTemplate)tableTemplate).LoadTemplate = new TableItemTemplateLoader
            {
                parentValues = new object[] { tableTemplate, TableItemList, contentGrid, contentScroll, popupGrid, mainGrid, relativeLayout, rootScroll, this },
                root = this
            }.LoadDataTemplate;
            TableItemList.SetValue(FlowListView.FlowColumnTemplateProperty, tableTemplate);
            contentGrid.Children.Add(TableItemList);

            var faceCardLabelBackground = new Image
            {
                Source = ImageSource.FromFile("label_bg"),
                Aspect = Aspect.Fill
            };
            Grid.SetRow(faceCardLabelBackground, 3);
            Grid.SetColumn(faceCardLabelBackground, 0);
            Grid.SetColumnSpan(faceCardLabelBackground, 2);
            contentGrid.Children.Add(faceCardLabelBackground);

            lblFacecard = new Label
            {
                StyleId = "lblFacecard",
                Text = Translate("lblFacecard"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetRow(lblFacecard, 3);
            Grid.SetColumn(lblFacecard, 0);
            Grid.SetColumnSpan(lblFacecard, 2);
            contentGrid.Children.Add(lblFacecard);

            var faceCardResetImage = new Image
            {
                Source = ImageSource.FromFile("IconReset"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(faceCardResetImage, 3);
            Grid.SetColumn(faceCardResetImage, 0);
            faceCardResetImage.SetValue(BiDi.WidthProperty, 55d);
            faceCardResetImage.SetValue(BiDi.HeightProperty, 55d);
            var faceCardResetTap = new TapGestureRecognizer();
            faceCardResetTap.Tapped += OnFaceCardResetClick;
            faceCardResetImage.GestureRecognizers.Add(faceCardResetTap);
            contentGrid.Children.Add(faceCardResetImage);

            FaceCardItemList = new FlowListView
            {
                StyleId = "FaceCardItemList",
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(FaceCardItemList, 4);
            Grid.SetColumn(FaceCardItemList, 0);
            Grid.SetColumnSpan(FaceCardItemList, 2);
            FaceCardItemList.FlowItemTapped += FaceCardTapped;
            FaceCardItemList.SetValue(FlowListView.FlowColumnCountProperty, (int?)2);
            var faceCardTemplate = new DataTemplate();
            ((IDataTemplate)faceCardTemplate).LoadTemplate = new FaceCardTemplateLoader
            {
                parentValues = new object[] { faceCardTemplate, FaceCardItemList, contentGrid, contentScroll, popupGrid, mainGrid, relativeLayout, rootScroll, this },
                root = this
            }.LoadDataTemplate;
            FaceCardItemList.SetValue(FlowListView.FlowColumnTemplateProperty, faceCardTemplate);
            contentGrid.Children.Add(FaceCardItemList);

            var backCardLabelBackground = new Image
            {
                Source = ImageSource.FromFile("label_bg"),
                Aspect = Aspect.Fill
            };
            Grid.SetRow(backCardLabelBackground, 5);
            Grid.SetColumn(backCardLabelBackground, 0);
            Grid.SetColumnSpan(backCardLabelBackground, 2);
            contentGrid.Children.Add(backCardLabelBackground);

            lblBackcard = new Label
            {
                StyleId = "lblBackcard",
                Text = Translate("lblBackcard"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = App.DefaultFontSize14,
                TextColor = Color.White,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetRow(lblBackcard, 5);
            Grid.SetColumn(lblBackcard, 0);
            Grid.SetColumnSpan(lblBackcard, 2);
            contentGrid.Children.Add(lblBackcard);

            var backCardResetImage = new Image
            {
                Source = ImageSource.FromFile("IconReset"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            Grid.SetRow(backCardResetImage, 5);
            Grid.SetColumn(backCardResetImage, 0);
            backCardResetImage.SetValue(BiDi.WidthProperty, 55d);
            backCardResetImage.SetValue(BiDi.HeightProperty, 55d);
            var backCardResetTap = new TapGestureRecognizer();
            backCardResetTap.Tapped += OnBackCardResetClick;
            backCardResetImage.GestureRecognizers.Add(backCardResetTap);
            contentGrid.Children.Add(backCardResetImage);

            BackCardItemList = new FlowListView
            {
                StyleId = "BackCardItemList",
                BackgroundColor = Color.Transparent,
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(BackCardItemList, 6);
            Grid.SetColumn(BackCardItemList, 0);
            Grid.SetColumnSpan(BackCardItemList, 2);
            BackCardItemList.FlowItemTapped += BackCardTapped;
            BackCardItemList.SetValue(FlowListView.FlowColumnCountProperty, (int?)2);
            var backCardTemplate = new DataTemplate();
            ((IDataTemplate)backCardTemplate).LoadTemplate = new BackCardTemplateLoader
            {
                parentValues = new object[] { backCardTemplate, BackCardItemList, contentGrid, contentScroll, popupGrid, mainGrid, relativeLayout, rootScroll, this },
                root = this
            }.LoadDataTemplate;
            BackCardItemList.SetValue(FlowListView.FlowColumnTemplateProperty, backCardTemplate);
            contentGrid.Children.Add(BackCardItemList);

            contentScroll.Content = contentGrid;
            popupGrid.Children.Add(contentScroll);

            ImgFooterBG = new Image
            {
                StyleId = "ImgFooterBG",
                Aspect = Aspect.Fill,
                Margin = new Thickness(1)
            };
            Grid.SetRow(ImgFooterBG, 2);
            Grid.SetColumn(ImgFooterBG, 0);
            Grid.SetColumnSpan(ImgFooterBG, 4);
            ImgFooterBG.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupFooter));
            popupGrid.Children.Add(ImgFooterBG);

            LblBack = new SubmitImage
            {
                StyleId = "LblBack",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(LblBack, 2);
            Grid.SetColumn(LblBack, 1);
            LblBack.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            LblBack.SetValue(BiDi.WidthProperty, 390d);
            LblBack.SetValue(BiDi.HeightProperty, 90d);
            LblBack.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            LblBack.LabelText = Translate("LblBack");
            LblBack.SetValue(SubmitImage.RegularScaleProperty, 1d);
            LblBack.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            LblBack.Completed += CancelHandle_TouchCompleted;
            popupGrid.Children.Add(LblBack);

            lblSaveButton = new SubmitImage
            {
                StyleId = "lblSaveButton",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(lblSaveButton, 2);
            Grid.SetColumn(lblSaveButton, 2);
            lblSaveButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnBlank"));
            lblSaveButton.SetValue(BiDi.WidthProperty, 390d);
            lblSaveButton.SetValue(BiDi.HeightProperty, 90d);
            lblSaveButton.SetValue(SubmitImage.LabelFontSizeProperty, "15");
            lblSaveButton.LabelText = Translate("lblSaveButton");
            lblSaveButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            lblSaveButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            lblSaveButton.Completed += Handle_TouchCompleted;
            popupGrid.Children.Add(lblSaveButton);

            mainGrid.Children.Add(popupGrid);
            ((Layout<View>)relativeLayout).Children.Add(mainGrid);
            rootScroll.Content = relativeLayout;
            Content = rootScroll;
        }

        private static void AddBiDiRow(Grid grid, double height)
        {
            var row = new RowDefinition();
            row.SetValue(BiDi.RowHeightProperty, new GridLength(height));
            grid.RowDefinitions.Add(row);
        }

        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
