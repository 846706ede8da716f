using System.Threading.Tasks;

namespace BriteNo.Views.Lobby
{
    /// <summary>The answer of the password popup of a protected table: true when the password matched.</summary>
    public delegate Task ProtectedTableCommandDelegate(bool IsPasswordOK);
}
