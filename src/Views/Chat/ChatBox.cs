/*
 * A chat popup built in code over a MainChatViewModel. Both incoming paths end in AddMessage,
 * which appends to vm.Messages and scrolls to the new entry on the UI thread, so table code can
 * call them from any thread. Outgoing text leaves only through the ChatCommand event, as a string
 * array whose first element names the command; Dispose clears that event.
 */
using System;
using System.Linq;
using BriteNo.CustomCells;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Chat;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.Chat
{
    /// <summary>
    /// The table chat: the table's CHAT lines (ReceiveChat) and server notices (AddMessagesToChat)
    /// in one list, the user's own lines in the outgoing bubble; Send hands ("CHAT", text) to the
    /// table through ChatCommand, which sends it on the table socket; closing hands ("CLOSECHAT").
    /// </summary>
    public class ChatBox : PopupPage, IDisposable
    {
        readonly MainChatViewModel vm = new MainChatViewModel();
        readonly ListView ChatList;
        readonly Entry ChatEntry;
        /// <summary>
        /// Subscribers get arrays such as ["CHAT", text] or ["CLOSECHAT"]. With no subscriber the
        /// line is dropped, but the entry is still cleared.
        /// </summary>
        public event Action<string[]> ChatCommand;

        public ChatBox()
        {
            BindingContext = vm;
            BackgroundColor = Color.FromHex("#9907080A");
            // Read once, so a later change to the setting does not reach an open chat; each
            // message also keeps its own copy of the size.
            vm.ChatFontSize = SettingsImplementationChanges.ChatFontSize;
            vm.SendCommand = new Command(SendChat);
            ChatList = new ListView { StyleId = "ChatList", HasUnevenRows = true, BackgroundColor = Color.Transparent, SeparatorVisibility = SeparatorVisibility.None, ItemTemplate = new ChatTemplateSelector() };
            ChatList.SetBinding(ListView.ItemsSourceProperty, nameof(MainChatViewModel.Messages));
            ChatEntry = new Entry { StyleId = "ChatEntry", TextColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand };
            // Entry.Text binds two-way by default, so vm.OutGoingText follows typing, and clearing
            // it in SendChat empties the box.
            ChatEntry.SetBinding(Entry.TextProperty, nameof(MainChatViewModel.OutGoingText));
            // The Return key and the send button both reach SendChat.
            ChatEntry.Completed += (s, e) => SendChat();
            var send = new Button { StyleId = "btnSendChat", Text = ">", Command = vm.SendCommand };
            var close = new Button { StyleId = "btnCloseChat", Text = "X", HorizontalOptions = LayoutOptions.End };
            close.Clicked += (s, e) => CloseChat();
            Content = new StackLayout
            {
                Margin = new Thickness(10, 40),
                Padding = new Thickness(5),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { new Label { Text = App.translateExtension.TranslateTextValue("lblPlayerchat"), TextColor = Color.White, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center }, close } },
                    ChatList,
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { ChatEntry, send } },
                }
            };
        }

        void SendChat()
        {
            try
            {
                // Trimming first means blank input sends nothing and leaves the entry as it is; "
                // hi\tyou " goes out as "hi you".
                string text = vm.OutGoingText?.Trim();
                if (string.IsNullOrEmpty(text)) return;
                // A line break is sent as "//n" (the table turns it back), and a tab would split the command.
                ChatCommand?.Invoke(new[] { "CHAT", text.Replace("\n", "//n").Replace("\t", " ") });
                // Cleared only after the hand-off, so the text stays in the entry if a subscriber
                // throws.
                vm.OutGoingText = string.Empty;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatBox-SendChat " + ex.Message);
            }
        }

        void CloseChat()
        {
            ChatCommand?.Invoke(new[] { "CLOSECHAT" });
            // The stack check keeps a second close from removing the page again; the removal is
            // not awaited.
            if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this);
        }

        /// <summary>A CHAT line from the table: display name, message, image; the user's own lines are outgoing.</summary>
        public void ReceiveChat(string[] chat)
        {
            try
            {
                // The first field is compared with the user's email. On a match the caption shows
                // the user's name and the message uses the outgoing bubble; otherwise the field
                // itself is shown. A line with fewer than two fields throws, and the error is only
                // logged.
                bool isOwn = chat[0] == App.objMainUserViewModel.UserEmail;
                AddMessage(new Message
                {
                    Text = chat[1],
                    ChatFontSize = vm.ChatFontSize,
                    TimeNPlayerName = DateTime.Now.ToString("HH:mm") + " " + (isOwn ? App.objMainUserViewModel.UserName : chat[0]),
                    PlayerImage = chat.Length > 2 ? chat[2] : "",
                    IsIncoming = !isOwn,
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatBox-ReceiveChat " + ex.Message);
            }
        }

        /// <summary>A table server's notice (MESSAGE), shown in the chat as the dealer's line.</summary>
        public void AddMessagesToChat(string message)
        {
            try
            {
                // Marshalled to the UI thread. AddMessage queues once more, so the message reaches
                // Messages one dispatch after it reaches AdminMessages.
                Device.BeginInvokeOnMainThread(() =>
                {
                    vm.AdminMessages.Add(new AdminMessage { Text = message, Time = DateTime.Now.ToString("HH:mm") });
                    AddMessage(new Message { Text = message, ChatFontSize = vm.ChatFontSize, TimeNPlayerName = DateTime.Now.ToString("HH:mm") + " " + App.translateExtension.TranslateTextValue("lblDealerchat"), IsIncoming = true });
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatBox-AddMessagesToChat " + ex.Message);
            }
        }

        void AddMessage(Message message)
        {
            // ScrollTo runs in the same dispatch, after the Add, so the new item exists when the
            // list scrolls to it.
            Device.BeginInvokeOnMainThread(() =>
            {
                vm.Messages.Add(message);
                ChatList.ScrollTo(message, ScrollToPosition.End, false);
            });
        }

        protected override bool OnBackButtonPressed()
        {
            CloseChat();
            // Returning true consumes the back button, so the chat closes through CloseChat and
            // not through the default pop.
            return true;
        }

        public void Dispose()
        {
            // With all subscribers dropped, later sends and closes reach no one.
            ChatCommand = null;
        }

        /// <summary>The user's lines in the outgoing bubble, the others' with their name on the left.</summary>
        class ChatTemplateSelector : DataTemplateSelector
        {
            readonly DataTemplate Outgoing = new DataTemplate(typeof(OutgoingViewCell));
            readonly DataTemplate Incoming = new DataTemplate(() =>
            {
                var text = new Label { TextColor = Color.White };
                text.SetBinding(Label.TextProperty, nameof(Message.Text));
                text.SetBinding(Label.FontSizeProperty, nameof(Message.ChatFontSize));
                var name = new Label { TextColor = Color.Gray, FontSize = 9 };
                name.SetBinding(Label.TextProperty, nameof(Message.TimeNPlayerName));
                return new ViewCell { View = new StackLayout { Padding = new Thickness(5), Children = { text, name } } };
            });

            /// <summary>
            /// Each item must be a Message. IsIncoming picks the plain two-label cell; otherwise
            /// the OutgoingViewCell is used.
            /// </summary>
            protected override DataTemplate OnSelectTemplate(object item, BindableObject container) => ((Message)item).IsIncoming ? Incoming : Outgoing;
        }
    }
}
