/*
 * Draws leveling progress as a radial fill, with one reward icon and one level label per level of
 * the current page, spaced round a circle. OnEnable and each level-up call Refresh. Refresh
 * recomputes the page bounds, then PrepareView either reuses the spawned icons when their count
 * matches the page size or clears and respawns them. Last, it sets the fill. The page bounds are
 * shared state, so PrepareLevelsRange must run before PrepareView and UpdateProgressImage.
 */
using System.Collections.Generic;
using System.Linq;
using FenteRa.Api;
using FenteRa.Leveling.Api;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Widgets.LevelingCircle
{
    public class LevelingCircleWidget : MonoBehaviour
    {
        [SerializeField] private Image progressImage;
        [SerializeField] private RewardInfoWidget rewardImageTemplate;
        [SerializeField] private TextMeshProUGUI rewardLevel;
        [SerializeField] private LevelingCircleConfig config;

        private List<RewardInfoWidget> spawnedRewards = new List<RewardInfoWidget>();
        private List<TextMeshProUGUI> spawnedLevelLabels = new List<TextMeshProUGUI>();

        private int startingLevelIndex;
        private int endingLevelIndex;
        /// <summary>
        /// At least 1, so the fill division and the angle step never divide by zero. Page 20..30
        /// gives 10.
        /// </summary>
        private int LevelsRange => Mathf.Max(1, endingLevelIndex - startingLevelIndex);

        public void PrepareView()
        {   
            // The count is the only reuse test, so a new page of the same size rewrites the
            // existing icons in place.
            if (spawnedRewards != null && spawnedRewards.Count() == LevelsRange)
            {
                UpdateRewardImages();
                return;
            }
            
            CreateRewardImages();
        }

        private void Refresh(int level)
        {
            // At max level the page and icons are kept as they are and only the fill changes,
            // unless no page was built yet.
            if (level != MApi.Leveling.GetMaxLevel() || endingLevelIndex == 0)
            {
                PrepareLevelsRange();
                PrepareView();
            }
            
            UpdateProgressImage(level);
        }

        private void Awake()
        {
            rewardImageTemplate.gameObject.SetActive(false);

            MApi.Leveling.OnLevelUp += Refresh;
        }

        private void OnDestroy()
        {
            MApi.Leveling.OnLevelUp -= Refresh;
        }

        private void OnEnable()
        {            
            Refresh(MApi.Leveling.GetCurrentLevel());
        }

        private void ClearSpawned()
        {
            for (var i = 0; i < spawnedRewards.Count; i++)
            {
                Destroy(spawnedRewards[i].gameObject);
                // Labels are destroyed at the same index as rewards, because both lists are filled
                // in step.
                Destroy(spawnedLevelLabels[i].gameObject);
            }
            
            spawnedRewards.Clear();
            spawnedLevelLabels.Clear();
        }

        private void PrepareLevelsRange()
        {
            // Rounds the level down to a page start, e.g. level 23 with 10 per page starts at 20
            // and ends at 30, or at the max level if that is lower. The max level counts as the
            // level before it, so max level 30 shows the page 20..30 full.
            startingLevelIndex = (Mathf.Min(MApi.Leveling.GetCurrentLevel(), MApi.Leveling.GetMaxLevel() - 1) / config.levelsToShow) * config.levelsToShow;
            endingLevelIndex = Mathf.Min(MApi.Leveling.GetMaxLevel(), startingLevelIndex + config.levelsToShow);
        }
        
        private void UpdateRewardImages()
        {   
            // Page 20..30 shows levels 21 through 30, with level start + i in list slot i - 1.
            for (int i = 1; i <= LevelsRange; i++)
            {
                var level = startingLevelIndex + i;
                SetWidgetValues(level, spawnedRewards[i -1], spawnedLevelLabels[i -1]);
            }
        }
        
        private void UpdateProgressImage(int level)
        {
            // Level 23 on page 20..30 fills 3 / 10 = 0.3. At max level 30 it fills 1.
            progressImage.fillAmount = (float)(level - startingLevelIndex) / LevelsRange;
        }
        
        private void CreateRewardImages()
        {
            ClearSpawned();
            
            // Integer division gives whole degrees. Ten levels give 36° steps, with the last icon
            // at 360°, the top. Seven levels give 51° steps, with the last at 357°.
            var segmentAngle = 360 / LevelsRange;

            for (int i = 1; i <= LevelsRange; i++)
            {
                float angle = segmentAngle * i;
                
                var level = startingLevelIndex + i;
                var spawnedReward = SpawnObjectOnCircle(rewardImageTemplate, config.rewardsRadius, angle);
                var levelText = SpawnObjectOnCircle(rewardLevel, config.rewardLevelRadius, angle);
                
                SetWidgetValues(level, spawnedReward, levelText);
                
                spawnedRewards.Add(spawnedReward);
                spawnedLevelLabels.Add(levelText);
            }
        }

        private void SetWidgetValues(int level, RewardInfoWidget rewardWidget, TextMeshProUGUI levelText)
        {   
            SetRewardInfo(level, rewardWidget);
            levelText.text = level.ToString();
            levelText.gameObject.SetActive(true);
        }
        
        private T SpawnObjectOnCircle<T>(T original, float radius, float angle) where T : MonoBehaviour
        {
            T spawned = Instantiate(original, Vector3.zero, original.transform.rotation, this.transform);
            // Rotates the up vector clockwise by angle around the screen normal, so 0° is straight
            // up and 90° is to the right. The result is then scaled to the radius.
            Vector3 end = Quaternion.AngleAxis(Mathf.Repeat(angle, 360f), -Vector3.forward) * Vector3.up * radius;
            spawned.GetComponent<RectTransform>().anchoredPosition = end;
            return spawned;
        }
        
        private void SetRewardInfo(int level, RewardInfoWidget rewardWidget)
        {
            var isLevelDataExists = MApi.Leveling.TryGetLevelingRewardData(level, out LevelingRewardData rewardInfo);
            
            if (isLevelDataExists)
            {
                rewardWidget.image.sprite = rewardInfo.GetIcon();
            }
            
            // A level with no reward data has its icon hidden but keeps its label, and its sprite
            // is left untouched.
            rewardWidget.gameObject.SetActive(isLevelDataExists);
        }
    }
}
