/*
 * Holds the bindable state of a chat view. It keeps two message collections, one for player
 * messages and one for admin messages, plus the outgoing text and the chat font size and colour.
 * Every setter except those of the two commands and MySeatNo goes through SetProperty. The
 * commands are never assigned here and stay null until outside code sets them.
 */
using BriteNo.Models;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace BriteNo.ViewModels.Chat
{
    public class MainChatViewModel : ChangePropertyClass
    {
        /// <summary>
        /// Starts empty rather than null, so a bound entry field and any length check on it work
        /// before the user types.
        /// </summary>
        string outgoingText = string.Empty;

        public MainChatViewModel()
        {
         
            // Both collections are created up front, so views can bind to them and add items
            // without a null check.
            Messages = new ObservableCollection<Message>();
            AdminMessages = new ObservableCollection<AdminMessage>();
        }


        private ObservableCollection<Message> messages;
        public ObservableCollection<Message> Messages
        {
            get
            {
                return messages;
            }
            set
            {
                SetProperty(ref messages, value);
            }


        }
        private ObservableCollection<AdminMessage> adminMessages;
        public ObservableCollection<AdminMessage> AdminMessages
        {
            get
            {
                return adminMessages;
            }
            set
            {
                SetProperty(ref adminMessages, value);
            }


        }
        public string OutGoingText
        {
            get
            {
                return outgoingText;
            }
            set
            {
                SetProperty(ref outgoingText, value);
            }
        }

        public ICommand SendCommand { get; set; }

        /// <summary>
        /// Like SendCommand, this is a plain auto-property: assigning it raises no change
        /// notification.
        /// </summary>
        public ICommand LocationCommand { get; set; }

        public int MySeatNo { get; set; }

        /// <summary>
        /// This backing field is public, so writing it directly skips the SetProperty notification
        /// that the ChatFontSize setter sends; the same holds for _PlayerChatColor.
        /// </summary>
        public string _ChatFontSize;

        public string ChatFontSize
        {
            get => _ChatFontSize;
            set => SetProperty(ref _ChatFontSize, value);
        }

        public string _PlayerChatColor;

        public string PlayerChatColor
        {
            get => _PlayerChatColor;
            set => SetProperty(ref _PlayerChatColor, value);
        }
    }
}
