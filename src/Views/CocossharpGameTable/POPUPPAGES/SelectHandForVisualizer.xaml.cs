using Xamarin.Forms;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using BriteNo.Utility.Shared;
using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class SelectHandForVisualizer : Rg.Plugins.Popup.Pages.PopupPage
    {

    }
}
