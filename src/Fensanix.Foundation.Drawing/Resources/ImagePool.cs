/*
 * Serves a fixed set of PNG images embedded as manifest resources, loading each one on first
 * request and caching it for later calls. Every property goes through GetImage, which holds one
 * lock while it checks the cache by file name or else opens the resource stream, builds a Bitmap
 * and stores it. Callers get the same Image instance for a given name, so disposing it affects
 * every later caller.
 */
using System.Drawing;
using System.IO;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.Drawing.Resources
{
    public static class ImagePool
    {
        #region Exposed Properties

            public static Image MediaPlayGreen { get { return GetImage(Definitions.FileNames.MEDIA_PLAY_GREEN); } }

            public static Image MediaStop { get { return GetImage(Definitions.FileNames.MEDIA_STOP); } }

            public static Image Message { get { return GetImage(Definitions.FileNames.MESSAGE); } }

            public static Image Hourglass { get { return GetImage(Definitions.FileNames.HOURGLASS); } }

            public static Image Mail { get { return GetImage(Definitions.FileNames.MAIL); } }

            public static Image MailForward { get { return GetImage(Definitions.FileNames.MAIL_FORWARD); } }

            public static Image InboxInto { get { return GetImage(Definitions.FileNames.INBOX_INTO); } }

            public static Image Help2 { get { return GetImage(Definitions.FileNames.HELP2); } }

            public static Image Monitor2 { get { return GetImage(Definitions.FileNames.MONITOR2); } }

        #endregion

        #region Private Members

            private static Image GetImage(string name)
            {
                Validate.IsNotNullOrEmpty(name, "name");

                Image image = null; 

                // The lock covers both the lookup and the load, so only one thread creates and
                // adds the bitmap for a given name.
                lock (s_resourceCacheLock)
                {
                    if (s_loadedImages.TryGetValue(name, out image))
                    {
                        return image;
                    }

                    // This overload scopes the name to the type's namespace, so "mail.png"
                    // resolves to the resource Fensanix.Foundation.Drawing.Resources.mail.png.
                    Stream resourceStream = typeof(ImagePool).Assembly.GetManifestResourceStream(typeof(ImagePool), name);

                    // GetManifestResourceStream returns null when no resource matches, and that
                    // result is checked here before a Bitmap is built.
                    Validate.IsNotNull(resourceStream, "stream");

                    // The stream is kept open, because a Bitmap created from a stream needs it for
                    // the image's whole lifetime.
                    image = new Bitmap(resourceStream);

                    Validate.IsNotNull(image, "image");

                    s_loadedImages.Add(name, image);
                }

                return image;
            }

        #endregion

        #region Static Members
            private static object s_resourceCacheLock = new object();

            private static TordeniaDictionary<string, Image> s_loadedImages = new TordeniaDictionary<string, Image>();

        #endregion

        #region Definitions

            /// <summary>
            /// Each constant has to match the embedded file name exactly, since it is used both as
            /// the resource name and as the cache key.
            /// </summary>
            private static class Definitions
            {
                public static class FileNames
                {
                    public const string MEDIA_PLAY_GREEN = "media_play_green.png";
                    public const string MEDIA_STOP = "media_stop.png";
                    public const string MESSAGE = "message.png";
                    public const string HOURGLASS = "hourglass.png";
                    public const string MAIL = "mail.png";
                    public const string MAIL_FORWARD = "mail_forward.png";
                    public const string INBOX_INTO = "inbox_into.png";

                    public const string HELP2 = "help2.png";
                    public const string MONITOR2 = "monitor2.png";
                }
            }

        #endregion
    }
}
