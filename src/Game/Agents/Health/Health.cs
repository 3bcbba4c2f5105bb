/*
 * Tracks an agent's hit points, clamped between zero and the maximum, and raises events on hits
 * and on death. Setup must run first: until then the maximum is zero, so every write clamps to
 * zero and the agent counts as dead. Damage is scaled by the armor multiplier. Death fires once,
 * on the hit that drops health to zero, because later hits and heals are ignored while not alive.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Game.Agents.Health
{
    public class Health
    {
        public event UnityAction OnDeath;
        public event UnityAction OnHit;
        
        private float maxHealth;
        private float currentHealth;
        private float armorMultiplier;

        public float CurrentHealth
        {
            get => currentHealth;
            // Every assignment is clamped, so heals cannot exceed the maximum and damage cannot
            // push health below zero.
            private set => currentHealth = Mathf.Clamp(value, 0.0f, maxHealth);
        }

        public string LastDamageProviderId { get; private set; }

        public float ArmorMultiplier => armorMultiplier;
        /// <summary>
        /// Divides by maxHealth, so before Setup this is 0/0, which gives NaN.
        /// </summary>
        public float HealthPercentage => CurrentHealth / maxHealth;
        public bool IsAlive => CurrentHealth > 0.0f;

        public void Setup(float maxHealth, float armorMultiplier = 1.0f)
        {
            this.maxHealth = maxHealth;
            this.armorMultiplier = armorMultiplier;
            
            CurrentHealth = this.maxHealth;
        }

        public float Add(float health)
        {
            // Negative amounts are ignored rather than treated as damage, and a dead agent cannot
            // be healed.
            if (IsAlive && health >= 0)
            {
                CurrentHealth += health;
            }

            return CurrentHealth;
        }

        public float Hit(float damage, string damageProviderId = "")
        {
            if (IsAlive && damage >= 0)
            {
                // OnHit fires before health is reduced, so handlers still see the pre-hit value.
                OnHit?.Invoke();
                
                // Example: armor multiplier 0.5 and damage 20 remove 10 health; a multiplier above
                // 1 increases the damage taken.
                CurrentHealth -= ArmorMultiplier * damage;
                // Recorded before Die, so OnDeath handlers can read which provider dealt the
                // killing hit.
                LastDamageProviderId = damageProviderId;
                if (!IsAlive)
                {
                    Die();
                }
            }

            return CurrentHealth;
        }

        private void Die()
        {
            OnDeath?.Invoke();
        }

        public void Kill(string damageProviderId = "")
        {
            // Any positive armor multiplier makes this a hit large enough to clamp health to zero;
            // a multiplier of zero removes nothing.
            Hit(float.MaxValue, damageProviderId);
        }
    }
}
