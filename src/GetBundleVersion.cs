using UnityEngine;

namespace Com
{
    /// <summary>
    /// The version of the installed build.
    /// </summary>
    public static class GetBundleVersion
    {
        public static string BundleVersion
        {
            get { return Application.version; }
        }
    }
}
