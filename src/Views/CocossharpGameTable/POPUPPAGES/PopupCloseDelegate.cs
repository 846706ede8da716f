using System.Threading.Tasks;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A table popup tells its owner that it closed.</summary>
    public delegate Task PopupCloseDelegate();
}
