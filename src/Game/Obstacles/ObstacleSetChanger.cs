/*
 * Changes this object's sprite to the obstacle graphic in the portal data whenever the base class
 * asks for a graphic change. RequireComponent guarantees that a SpriteRenderer is present.
 */
using Game.Worlds.Portals;
using UnityEngine;

namespace Game.Obstacles
{
    [RequireComponent(typeof(SpriteRenderer))]
    
    public class ObstacleSetChanger : SetChangerBase<SpriteRenderer>
    {
        protected override void ChangeGraphic(PortalData data)
        {
            SetGraphic(data.obstacleGraphic);
        }

        private void SetGraphic(Sprite sprite)
        {
            TargetRenderer.sprite = sprite;
        }
    }
}
