// Stand-in for Android.Media (Mono.Android): a MediaPlayer made from a raw resource; nothing is heard, each sound started is recorded.
using System;
using System.Collections.Concurrent;

namespace Android.Media
{
    public class MediaPlayer : Java.Lang.Object
    {
        // Stand-in only: the names of the sounds started and not yet printed by the phone.
        public static ConcurrentQueue<string> Played { get; } = new ConcurrentQueue<string>();

        string _sound;
        bool _released;

        public event EventHandler Completion;

        public static MediaPlayer Create(Android.Content.Context context, int resid) => new MediaPlayer { _sound = context.Resources.GetResourceEntryName(resid) };

        // Nothing is heard, at any volume.
        public void SetVolume(float leftVolume, float rightVolume) { }

        // The sound plays at once: it is recorded and the player has completed.
        public void Start()
        {
            if (_released) throw new InvalidOperationException("MediaPlayer released");
            Played.Enqueue(_sound);
            Completion?.Invoke(this, EventArgs.Empty);
        }

        public void Release() => _released = true;
    }
}
