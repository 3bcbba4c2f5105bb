using System;

namespace SELNOMEX.Utils.AndroidManifest
{
    /// <summary>
    /// Marks a member whose value the build writes into the Android manifest: into Attribute of
    /// the Tag element whose value is ValueToReplace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class AndroidManifestAttribute : Attribute
    {
        public string Tag { get; set; }
        public string Attribute { get; set; }
        public string ValueToReplace { get; set; }
    }
}
