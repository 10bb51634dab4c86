// Stand-in for Eazy Sound Manager (Hellmade.Sound), which plays sound on the speaker: it reports what it
// would play through the engine's log, and gives each sound or track it starts a new id.
using UnityEngine;

namespace Hellmade.Sound
{
    public static class EazySoundManager
    {
        static int lastId;

        public static int PlaySound(AudioClip clip) => PlaySound(clip, 1);

        public static int PlaySound(AudioClip clip, float volume)
        {
            Debug.Log($"Sound {clip.name} at volume {volume}");
            return ++lastId;
        }

        public static int PlayMusic(AudioClip clip, float volume, bool loop, bool persist)
        {
            Debug.Log($"Music {clip.name} at volume {volume}{(loop ? ", looping" : "")}");
            return ++lastId;
        }
    }
}
