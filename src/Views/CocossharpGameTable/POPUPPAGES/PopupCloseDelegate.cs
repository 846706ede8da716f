using System.Threading.Tasks;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>Raised when a popup closes or is confirmed; handlers are async Task methods.</summary>
    public delegate Task PopupCloseDelegate();
}
