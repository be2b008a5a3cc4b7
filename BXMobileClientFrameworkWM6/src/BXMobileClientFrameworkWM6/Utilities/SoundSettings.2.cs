using System;
using System.IO;
using System.Windows.Forms;
using System.Media;

namespace BXMobileClientFrameworkWM6.Utilities
{
    public static partial class SoundSettings
    {
    }
}
