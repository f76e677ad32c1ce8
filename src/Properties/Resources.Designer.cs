namespace RalbeTia.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx (the splash background).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("RalbeTia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap LCSplash
        {
            get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LCSplash"))); }
        }
    }
}
