/*
 * Opens the app's embedded string resources once, on first use, and hands the same ResourceManager
 * to every later lookup.
 */
using System.Resources;

namespace BriteNo.LanguageHelpers
{
    /// <summary>
    /// The app's strings: MultilingualResource.resx (English) and its language files.
    /// </summary>
    public static class MultilingualResource
    {
        static ResourceManager resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    // The base name must match the embedded resx's namespace and file name, or
                    // lookups fail.
                    resourceManager = new ResourceManager("BriteNo.LanguageHelpers.MultilingualResource", typeof(MultilingualResource).Assembly);
                }
                return resourceManager;
            }
        }
    }
}
