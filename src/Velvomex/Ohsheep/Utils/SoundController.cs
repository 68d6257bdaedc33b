/*
 * Plays named one-shot sounds at the world origin. Each public method supplies a clip name;
 * PlayTutorialCharacterSound appends its index, so an index of 2 gives "TutorialCharacter2".
 */
namespace Velvomex.Ohsheep.Utils
{
    using UnityEngine;

    public static class SoundController
    {
        public static void PlayDeliveryNotificationClickSound()
        {
            Play("DeliveryNotificationClick");
        }

        public static void PlayFactoryBuildSound()
        {
            Play("FactoryBuild");
        }

        public static void PlayTutorialCharacterSound(int index)
        {
            Play("TutorialCharacter" + index);
        }

        public static void PlayCharacterTypeSound()
        {
            Play("CharacterType");
        }

        private static void Play(string clipName)
        {
            // PlayClipAtPoint creates a temporary audio source at Vector3.zero that plays the clip
            // once.
            AudioSource.PlayClipAtPoint(new AudioClip(clipName), Vector3.zero);
        }
    }
}
