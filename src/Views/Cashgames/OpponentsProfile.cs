/*
 * Builds the page in code: the current user's picture and name bound straight to
 * App.objMainUserViewModel, a translated winner caption, and a close button.
 */
using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.Cashgames
{
    /// <summary>
    /// The page under the share sheet after a tournament win: the winner (the user) with his
    /// picture; Close (or back) returns to the table.
    /// </summary>
    public class OpponentsProfile : ContentPage
    {
        public OpponentsProfile()
        {
            BackgroundColor = Color.FromHex("#191919");
            var picture = new Image { StyleId = "imgWinnerProfile", HeightRequest = 120, WidthRequest = 120, HorizontalOptions = LayoutOptions.Center };
            // The binding names its own source, so the page needs no BindingContext. The
            // ProfileImageFromURL converter turns the bound value into the image's source.
            picture.SetBinding(Image.SourceProperty, new Binding(nameof(App.objMainUserViewModel.ProfileImageSource), source: App.objMainUserViewModel, converter: new ProfileImageFromURL()));
            var name = new Label { StyleId = "lblWinnerName", TextColor = Color.White, HorizontalOptions = LayoutOptions.Center };
            name.SetBinding(Label.TextProperty, new Binding(nameof(App.objMainUserViewModel.UserName), source: App.objMainUserViewModel));
            var close = new Button { StyleId = "btnCloseOpponentsProfile", Text = App.translateExtension.TranslateTextValue("lblOK") };
            // A failed pop is logged instead of escaping the async lambda.
            close.Clicked += async (s, e) => { try { await Navigation.PopModalAsync(); } catch (Exception ex) { ModCommon.TraceLog("Error OpponentsProfile-Close " + ex.Message); } };
            // The translated texts are looked up once here and do not follow a later language
            // change.
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { picture, name, new Label { Text = App.translateExtension.TranslateTextValue("lblWinner"), TextColor = Color.Gold, HorizontalOptions = LayoutOptions.Center }, close } };
        }
    }
}
