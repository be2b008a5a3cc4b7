using System;
using System.IO;
using System.Windows.Forms;
using System.Media;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public static class SoundSettings
    {
        public static bool AllowToPlaySound = false,
            IsBarcodeScanning = false;
        public static Stream SuccessSound,
            FailSound;
        public static bool IsSuccess = true;
        static long s_lastTicks = 0;
        static bool s_isLastPlaySuccess = false;
        public static void PlaySound()
        {
            if (AllowToPlaySound && IsBarcodeScanning)
            {
                // One tick is 100 ns, so 5000000 ticks is half a second; within that a sound plays
                // again only when a success is followed by a failure.
                if (DateTime.Now.Ticks - s_lastTicks > 5000000
                    || (s_isLastPlaySuccess && !IsSuccess))
                {
                    s_isLastPlaySuccess = IsSuccess;
                    PlayStreamSound(IsSuccess ? SuccessSound : FailSound);
                    s_lastTicks = DateTime.Now.Ticks;
                    // Cleared so the next sound needs a new scan to be flagged.
                    IsBarcodeScanning = false;
                }
            }
            // Reset on every call, so a failure must be flagged again before each call.
            IsSuccess = true;
        }

        public static bool PlayStreamSound(Stream sound)
        {
            if (sound != null)
            {
                try
                {
                    //Play sounds
                    SoundPlayer soundPlayer = new SoundPlayer(sound);
                    // The stream is rewound so the same stream plays from its start every time.
                    sound.Position = 0;
                    if (soundPlayer != null)
                        soundPlayer.Play();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
        }
    }
}
