namespace BriteNo.Models
{
    /// <summary>The platform's player of the game's sound effects (AnimationCLS.PlayGameSoundEffect).</summary>
    public interface IGameSound
    {
        void PlaySound(string SoundName, double Volume);
    }
}
