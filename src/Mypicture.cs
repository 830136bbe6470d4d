/*
 * Loads images and icons embedded as resources in HSPicture.dll in the domain folder. The
 * constructor loads that assembly once. Each getter builds the resource name
 * HSPicture.Resources.<name>.<extension> and decodes its stream, returning null when the resource
 * does not exist or cannot be decoded.
 */
using System.Drawing;
using System.IO;
using System.Reflection;

namespace MemberRiskClient
{
    internal class MyPicture
    {
        private Assembly m_oAssembly = null;

        public MyPicture()
        {
            // Assembly.LoadFrom is outside any try, so a missing or unloadable HSPicture.dll makes
            // the constructor throw. The path is joined without a separator, so g_szDomainPath
            // must end with one.
            m_oAssembly = System.Reflection.Assembly.LoadFrom(GlobalInfo.g_szDomainPath + "HSPicture.dll");
        }

        public Image GetBmp(string name)
        {
            Image image = null;
            try
            {
                // For example, GetBmp("logo") asks for HSPicture.Resources.logo.bmp; the name must
                // match the embedded resource name as stored, including case.
                Stream stream = m_oAssembly.GetManifestResourceStream(string.Format("HSPicture.Resources.{0}.bmp", name));
                if (stream != null)
                {
                    // The stream is not closed here, because Image.FromStream needs it to stay
                    // open for the life of the image.
                    image = Image.FromStream(stream);
                }
            }
            catch
            {
                image = null;
            }
            return image;
        }

        public Image GetPNG(string name)
        {
            Image image = null;
            try
            {
                Stream stream = m_oAssembly.GetManifestResourceStream(string.Format("HSPicture.Resources.{0}.png", name));
                if (stream != null)
                {
                    image = Image.FromStream(stream);
                }
            }
            catch
            {
                image = null;
            }
            return image;
        }

        public Image GetJPG(string name)
        {
            Image image = null;
            try
            {
                Stream stream = m_oAssembly.GetManifestResourceStream(string.Format("HSPicture.Resources.{0}.jpg", name));
                if (stream != null)
                {
                    image = Image.FromStream(stream);
                }
            }
            catch
            {
                image = null;
            }
            return image;
        }

        public Image GetGif(string name)
        {
            Image image = null;
            try
            {
                Stream stream = m_oAssembly.GetManifestResourceStream(string.Format("HSPicture.Resources.{0}.gif", name));
                if (stream != null)
                {
                    image = Image.FromStream(stream);
                }
            }
            catch
            {
                image = null;
            }
            return image;
        }

        public Icon GetIcon(string name)
        {
            Icon icon = null;
            try
            {
                Stream stream = m_oAssembly.GetManifestResourceStream(string.Format("HSPicture.Resources.{0}.ico", name));

                if (stream != null)
                {
                    // A stream that is not a valid icon throws here, and the getter then returns
                    // null.
                    icon = new Icon(stream);
                }
            }
            catch
            {
                icon = null;
            }
            return icon;
        }
    }
}
