using System;
using System.Collections.Generic;
using System.Linq;
using com.github.valrovia.MonsterHotkeys.Extensions;

namespace com.github.valrovia.MonsterHotkeys.Objects.Enemies
{
    /// <summary>
    /// The data of each valid enemy type of the game.
    /// </summary>
    public class EnemyDatabase
    {
        public List<EnemyData> Enemies { get; }

        public EnemyDatabase(IEnumerable<EnemyType> enemyTypes)
        {
            Enemies = enemyTypes.Where(x => x.IsValid()).Distinct().Select(x => new EnemyData(x)).ToList();
        }

        public EnemyData GetData(EnemyType enemyType)
        {
            return Enemies.FirstOrDefault(x => x.EnemyType == enemyType);
        }

        /// <summary>
        /// Matches the display name, and so the enemy name that differs from it only in case,
        /// ignoring case and spaces.
        /// </summary>
        public bool TryGetDataByName(string name, out EnemyData enemyData)
        {
            var simplifiedName = name.Replace(" ", "");
            enemyData = Enemies.FirstOrDefault(x => x.DisplayName.Replace(" ", "").Equals(simplifiedName, StringComparison.OrdinalIgnoreCase));

            return enemyData != null;
        }
    }
}
