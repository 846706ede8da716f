/*
 * Loads the game types shared through ModCommon, fetching them only when they are not yet loaded,
 * and binds a copy to the menu's ListView through the GameList bindable property. The constructor
 * starts that load and also clears each row selection straight away. A tapped row's GameList item
 * is passed to OnSelectGameType subscribers, and any exception is written to the trace log.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Menu
{
    public delegate void SelectedGameTypeDelegate(GameList objGameList);
    /// <summary>
    /// Class is used to bind list of game types in menu
    /// </summary>
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTypeList : ContentView
    {
        #region Event

        /// <summary>
        /// Raised from Handle_ItemTapped with the tapped row's GameList item.
        /// </summary>
        public event SelectedGameTypeDelegate OnSelectGameType;

        #endregion

        #region Public Properties
        public ObservableCollection<GameList> GameList
        {
            get { return (ObservableCollection<GameList>)GetValue(GameListProperty); }
            set { SetValue(GameListProperty, value); }
        }

        /// <summary>
        /// The default value is a new empty collection, and OnGameListChanged runs when the value
        /// changes.
        /// </summary>
        public static readonly BindableProperty GameListProperty =
            BindableProperty.Create("GameList", typeof(ObservableCollection<GameList>), typeof(GameTypeList), new ObservableCollection<GameList>(), BindingMode.OneWay, null, OnGameListChanged);

        #endregion

        /// <summary>
        /// Holds the most recently tapped cell that had a view, so the next tap can reset its
        /// background.
        /// </summary>
        ViewCell lastCell;

        #region Constructor
        public GameTypeList()
        {
            InitializeComponent();
            BindingContext = this;
            // This call is not awaited, so the constructor returns before the list is filled, and
            // load errors are only logged inside ShowGameList.
            ShowGameList();

            ListGameType.ItemSelected += (sender, e) =>
                {
                    // Clearing SelectedItem raises ItemSelected again with a null item, and this
                    // return ends that second call.
                    if (ListGameType.SelectedItem == null && e.SelectedItem == null)
                        return;
                    ((ListView)sender).SelectedItem = null;
                };
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Method is used to set selected cell color.
        /// </summary>
        /// <param name="sender">Contains object of viewcell.</param>
        /// <param name="e">Contains event arguments.</param>
        void ViewCell_Tapped(object sender, EventArgs e)
         {
               if (lastCell != null)
               {
                  (lastCell.View).BackgroundColor = Color.Transparent;
               }
               ViewCell viewCell = (ViewCell)sender;
               if (viewCell.View != null)
               {
                  (viewCell.View).BackgroundColor = Color.Transparent;
                  lastCell = viewCell;
               }
        }

        /// <summary>
        /// Method is used to show game type list.
        /// </summary>
        public async Task ShowGameList()
        {
            try
            {
                // The shared list is fetched only once, and later calls reuse it.
                if (ModCommon.ObjGameTypeList == null)
                {
                    await ModCommon.GetGameList();
                }
                // Assigning a new collection replaces the bound property value.
                GameList = new ObservableCollection<GameList>(
                    ModCommon.ObjGameTypeList.ObjGameListDetails);
            }
            catch (Exception ex)
         {
                ModCommon.TraceLog("Error ShowSettingList : " + ex.Message);
         }
        }

        private static void OnGameListChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }
        #endregion

        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Taps that carry no item are ignored.
                if (e.Item == null)
                    return;
                OnSelectGameType.Invoke((GameList)e.Item);
            }
            catch (Exception ex)
         {
                ModCommon.TraceLog("Error Visualizer-Handle_ItemTapped " + ex.Message.ToString());
         }
        }
    }
}
