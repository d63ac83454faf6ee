namespace JalreLix.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("JalreLix.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Bitmap input
        {
            get { return (Bitmap)ResourceManager.GetObject("input", Culture); }
        }

        internal static Bitmap audacity_3
        {
            get { return (Bitmap)ResourceManager.GetObject("audacity_3", Culture); }
        }

        internal static Bitmap close
        {
            get { return (Bitmap)ResourceManager.GetObject("close", Culture); }
        }
    }
}
