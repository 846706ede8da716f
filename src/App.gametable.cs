using System.Collections.ObjectModel;
using BriteNo.Models;

namespace BriteNo
{
    public partial class App
    {
        /// <summary>The open tables shown in the small tab strip above the table.</summary>
        public static ObservableCollection<PlayerCards> PlayerCardsList = new ObservableCollection<PlayerCards>();
    }
}
