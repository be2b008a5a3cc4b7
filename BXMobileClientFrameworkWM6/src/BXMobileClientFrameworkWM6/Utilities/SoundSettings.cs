/*
 * Plays a success or failure sound after a barcode scan, holding back quick repeats but letting a
 * failure through right after a success.
 */
using System;
using System.IO;
using System.Media;
using System.Windows.Forms;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public static partial class SoundSettings
    {
        private static long s_lastTicks = 0;
        public static bool AllowToPlaySound;
        public static bool IsBarcodeScanning;
        public static bool IsSuccess = true;
        public static Stream SuccessSound;
        public static Stream FailSound;
        private static bool s_isLastPlaySuccess;

        public static void PlaySound()
        {
            if (AllowToPlaySound && IsBarcodeScanning)
            {
                // 5,000,000 ticks is half a second; inside that window, only a failure that
                // follows a success plays.
                if (DateTime.Now.Ticks - s_lastTicks > 5000000 ||
                    s_isLastPlaySuccess && !IsSuccess)
                {
                    s_isLastPlaySuccess = IsSuccess;
                    PlayStreamSound(IsSuccess ? SuccessSound : FailSound);
                    s_lastTicks = DateTime.Now.Ticks;

                    // Clearing the flag means a later sound needs a new scan to set
                    // IsBarcodeScanning again.
                    IsBarcodeScanning = false;
                }
            }

            // IsSuccess resets on every call, so a failure must be set before each PlaySound.
            IsSuccess = true;
        }

        public static bool PlayStreamSound(Stream sound)
        {
            if (sound != null)
            {
                try
                {
                    SoundPlayer player = new SoundPlayer(sound);
                    // Rewinding lets the same stream play again; SoundPlayer.Play does not block.
                    sound.Position = 0;
                    if (player != null)
                        player.Play();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        	
            return false;
        }


    }
}
