/*
 * Config asset for continues: the currency id that is charged and one cost per continue tier.
 */
using System.Collections.Generic;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace FenteRa.Gameplay
{
    [CreateAssetMenu(fileName = "ContinueConfig", menuName = "Meta/Configs/ContinueConfig")]
    public class ContinueConfig : AbstractConfig
    {
        [SerializeField] private ContinueData continueData;

        public ContinueData ContinueData => continueData;
    }

    [System.Serializable]
    public class ContinueData
    {
        public string continueCurrencyId;
        public List<int> continueCostList;
        /// <summary>
        /// The tier count is the cost list's length; tier i costs continueCostList[i].
        /// </summary>
        public int ContinueTiers => continueCostList.Count;
    }
}
