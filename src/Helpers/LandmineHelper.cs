using com.github.valrovia.MonsterHotkeys.Objects.Network;

namespace com.github.valrovia.MonsterHotkeys.Helpers
{
    internal static class LandmineHelper
    {
        /// <summary>
        /// The viewer behind the explosion being spawned; null for the game's own explosions.
        /// </summary>
        public static ViewerData SpawnExplosionCaller { get; set; }
    }
}
