/*
 * Config asset holding one serialized group name, set in the inspector and read through the
 * read-only Group property.
 */
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Core
{
    [CreateAssetMenu(fileName = "AB Group Config", menuName = "AB Group Config")]
    public class ABGroupConfig : AbstractConfig
    {
        [SerializeField]
        private string group;

        public string Group => group;
    }
}
