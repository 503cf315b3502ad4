/*
 * Collects the string names of basket events sent through EventManager: spawn, hide, damage,
 * destruction, particle emission, parameter reset and marker randomizing. A sender and its
 * listeners use the same constant.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class maintins events
    /// </summary>
    public class BasketEvents
    {
        public const string BASKET_SPAWN = "BasketSpawn";
        public const string BASKET_HIDE = "BasketHide";
        public const string BASKET_DAMAGED = "BasketDamaged";
        public const string BASKET_DESTROY = "BasketDestroy";
        public const string EMIT_BASKET_PARTICLE = "EmitBascetParticle";
        public const string EMIT_DESTROY_BASKET_PARTICLE = "EmitDestroyBasketParticle";
        public const string BASKET_RESET_PARAMETERS = "BasketResetParameters";
        public const string BASKET_MARKERS_RANDOM = "BasketMarkersRandom";
    }
}
