using System.Threading.Tasks;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A table popup hands its command (name first, then its fields) to the table, which carries it out.</summary>
    public delegate Task PopupCommandDelegate(params string[] command);
}
