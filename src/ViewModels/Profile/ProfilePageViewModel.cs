using BriteNo.Models;

namespace BriteNo.ViewModels.Profile
{
    /// <summary>
    /// The profile tab and its settings popups.
    /// </summary>
    public class ProfilePageViewModel : ChangePropertyClass
    {
        string _SelectedLang;
        /// <summary>The language picked in the language choice ("en" or "hi"), stored on save.</summary>
        public string SelectedLang
        {
            get { return _SelectedLang; }
            set { SetProperty(ref _SelectedLang, value); }
        }
    }
}
