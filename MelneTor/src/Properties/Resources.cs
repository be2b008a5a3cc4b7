/*
 * Reads the embedded WAV sounds from the assembly's manifest resources and returns them as byte
 * arrays. Each property read opens the stream again and returns a new array.
 */
using System.IO;

namespace MelneTor.Properties
{
    /// <summary>
    /// The built-in sounds, embedded in this assembly as WAV files.
    /// </summary>
    public class Resources
    {
        public static byte[] SUCCESS
        {
            get { return GetResource("SUCCESS.wav"); }
        }

        public static byte[] FAIL
        {
            get { return GetResource("FAIL.wav"); }
        }

        private static byte[] GetResource(string fileName)
        {
            // The resource name must match the embedded resource's full name: the namespace prefix
            // followed by the file name.
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("MelneTor.Properties." + fileName))
            using (MemoryStream content = new MemoryStream())
            {
                stream.CopyTo(content);
                return content.ToArray();
            }
        }
    }
}
