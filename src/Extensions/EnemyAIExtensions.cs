/*
 * Stuns an enemy by writing its stun timer and stunning player directly, and does nothing for
 * enemy types that cannot be stunned.
 */
using GameNetcodeStuff;

namespace com.github.valrovia.MonsterHotkeys.Extensions
{
    internal static class EnemyAIExtensions
    {
        public static void ForceStun(this EnemyAI enemyAI, float duration, PlayerControllerB fromPlayerScript = null)
        {
            if (!enemyAI.enemyType.canBeStunned)
            {
                return;
            }

            enemyAI.stunNormalizedTimer = duration;
            enemyAI.stunnedByPlayer = fromPlayerScript;
        }
    }
}
