// Stands in for Unity Ads' show options.
using System;

namespace UnityEngine.Advertisements
{
    public partial class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
