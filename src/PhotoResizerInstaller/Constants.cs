/*
 * Holds shared static values: a version string left unset here, plus homepage and support contact
 * strings.
 */
namespace DorvaRo.PhotoResizer
{
    public class Constants
    {
        public static string CurrentVersion;
        public static string Homepage = "http://www.photoresizer.example/photoresizer.aspx";
        public static string MainEmail = "support@photoresizer.example";
    }
}
