/*
 * Runs the cave microgame. On begin it resets the sprite, every goal and the player; each frame it
 * recomputes success from the goals; on end it switches off the player's collider.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Microgames.TheCave
{
    public class TheCaveManager : MicrogameManager
    {
        [SerializeField] private List<TheCaveGoal> goals = new();
        [SerializeField] private TheCavePlayer player;
        [SerializeField] private SpriteRenderer guys;
        [SerializeField] private Sprite guysStartSprite;

        public void Update()
        {
            // All returns true for an empty list, so with no goals the game counts as succeeded.
            Succeeded = goals.All(g => g.entered);
        }

        protected override void OnBegin()
        {
            guys.sprite = guysStartSprite;
            goals.ForEach(g => g.Initialize());
            player.Initialize();
        }

        protected override void OnEnd()
        {
            player.col.enabled = false;
        }
    }
}
