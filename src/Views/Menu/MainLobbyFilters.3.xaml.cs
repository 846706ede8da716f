using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels;
using BriteNo.Views.Menu;

namespace BriteNo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainLobbyFilters : ContentView
    {
        /// <summary>Debug switch of OnPropertyChanged: when set, it reads whether the panel has the focus.</summary>
        bool myfag;
        /// <summary>Raised when the panel asks its page to close it and reload the lobby.</summary>
        public event EventHandler ItemClicked_Reset;
        public MainLobbyFilters()
        {
            // Named elements such as GameTypeMenu stay null until this runs.
            InitializeComponent();
        }
        internal class DataFactory
        {
            /// <summary>
            /// Builds a new list on each call, so callers never share or alter one another's items.
            /// Ids run 1 to 12 and every IsDone starts false.
            /// </summary>
            public List<ItemObj> GetItems()
            {
                var item = new List<ItemObj>()
                {
                    new ItemObj { Id = 1, Name = "Isabelle ", IsDone = false },
                    new ItemObj { Id = 2, Name = "Ernesto", IsDone = false },
                    new ItemObj { Id = 3, Name = "Imani", IsDone = false },
                    new ItemObj { Id = 4, Name = "Sariah", IsDone = false },
                    new ItemObj { Id = 5, Name = "Colten", IsDone = false },
                    new ItemObj { Id = 6, Name = "Marissa ", IsDone = false },
                    new ItemObj { Id = 7, Name = "Byron", IsDone = false },
                    new ItemObj { Id = 8, Name = "Milagros", IsDone = false },
                    new ItemObj { Id = 9, Name = "Tiara", IsDone = false },
                    new ItemObj { Id = 10, Name = "Josephine", IsDone = false },
                    new ItemObj { Id = 11, Name = "Giada", IsDone = false },
                    new ItemObj { Id = 12, Name = "Taniyah", IsDone = false },

                };
                return item;
            }
        }

        public class ItemObj
        {
            public Int32 Id { get; set; }
            public string Name { get; set; }
            public bool IsDone { get; set; }
            /// <summary>
            /// Derived from IsDone with no setter: true gives "Check", false gives "Uncheck". The
            /// class raises no change notification, so a bound image does not refresh when IsDone
            /// changes later.
            /// </summary>
            public string ImageCheckBox
            {
                get
                {
                    if (IsDone) return "Check";
                    return "Uncheck";
                }
            }
        }
    }
}
