/*
 * A shareable winner card: a full-bleed background image with the player's picture, name,
 * tournament, ticket text and winnings stacked on top. AssignProperties fills it from strings that
 * are already formatted and then makes it visible.
 */
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The card a tournament winner shares: his picture and name, the tournament and what he won.
    /// Its Content is what the screenshot captures.
    /// </summary>
    public class TourneyWinnerPublisherPopup : PopupPage
    {
        /// <summary>
        /// The image shares a grid cell with the text stack, so it sits behind the text and fills
        /// the card.
        /// </summary>
        readonly Image background = new Image { Aspect = Aspect.AspectFill };
        readonly Image profile = new Image { WidthRequest = 80, HeightRequest = 80, HorizontalOptions = LayoutOptions.Center };
        readonly Label name = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize15, HorizontalOptions = LayoutOptions.Center };
        readonly Label tourney = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize13, HorizontalOptions = LayoutOptions.Center };
        readonly Label tickets = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize13, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// The winnings stand out in bold gold.
        /// </summary>
        readonly Label amount = new Label { TextColor = Color.Gold, FontSize = App.DefaultFontSize15, FontAttributes = FontAttributes.Bold, HorizontalOptions = LayoutOptions.Center };

        public TourneyWinnerPublisherPopup()
        {
            Content = new Grid
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = 20,
                Children = { background, new StackLayout { Padding = 20, Children = { profile, name, tourney, tickets, amount } } },
            };
        }

        public void AssignProperties(string BackgroundImage, string WinAmount, string TourneyName, string TourneyTickets, string UserName, string ProfileImage)
        {
            // An empty or null background falls back to the "TourneyWinnerBG" image.
            background.Source = string.IsNullOrEmpty(BackgroundImage) ? "TourneyWinnerBG" : BackgroundImage;
            amount.Text = WinAmount;
            tourney.Text = TourneyName;
            tickets.Text = TourneyTickets;
            name.Text = UserName;
            profile.Source = ProfileImage;
            // The card is shown only after its fields are filled.
            IsVisible = true;
        }
    }
}
