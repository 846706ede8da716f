namespace BriteNo.Views.GlobalTournaments
{
    /// <summary>Raised by the registration popups once the player has registered or unregistered (or gone to deposit).</summary>
    public delegate void RegisterCommandDelegate();
}
