/*
 * Counts down by frame time. Each time the interval runs out, it adds health to every AI agent
 * within range of this object and restarts the countdown.
 */
using Game.Core;
using Game.Utils;
using UnityEngine;

namespace Game.Healing
{
    /// <summary>
    /// Heals the living enemies around this object, its own agent included, as HealingData says.
    /// </summary>
    public class HealingSystem : MonoBehaviour
    {
        private HealingData data;
        private float timeLeft;

        public void SetHealData(HealingData healData)
        {
            data = healData;
            timeLeft = healData.interval;
        }

        private void Update()
        {
            // Nothing heals until SetHealData has been called.
            if (data == null) return;

            timeLeft -= Time.deltaTime;
            if (timeLeft > 0) return;

            // The countdown resets to a full interval, so any overshoot is dropped: with interval
            // 1 and a 1.3 s frame, the next heal still comes a full second later.
            timeLeft = data.interval;
            foreach (var agent in GameplayCore.ObjectManager.GetAiAgents())
            {
                if (MathfUtils.IsInRange(agent.transform.position, transform.position, data.range))
                {
                    agent.Health.Add(data.amount);
                }
            }
        }
    }
}
