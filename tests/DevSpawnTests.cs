/*
 * Runs !devspawn as valrovia. A named enemy is spawned in a given count at the target player's
 * position and carries the viewer's nametag. Names match without spaces or case. Named arguments
 * viewer=, reason=, target= and count= are accepted, and no name gives random enemies. Spawns that
 * cannot happen reply with the reason.
 */
using Xunit;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;

namespace MonsterHotkeys.Tests
{
    public class DevSpawnTests : GameTest
    {
        [Fact]
        public void DevSpawnSpawnsTheNamedEnemiesOnThePlayerWithTheViewersNametag()
        {
            GuestPlayer.transform.position = new UnityEngine.Vector3(5, 0, 0);

            // Here the arguments are positional: enemy name, count, then target, and the
            // lower-case guest still finds Guest.
            var output = Chat("valrovia", "!devspawn Butler 2 guest");

            // With no reason given, the line ends with "by being the mod developer".
            Assert.Contains("[HUD] <color=#FFFFFF>valrovia</color> spawned 2 <color=#FF0000>Butler</color> on Guest by being the mod developer", output);
            Assert.Equal(2, LiveEnemies.Length);
            Assert.All(LiveEnemies, enemy =>
            {
                Assert.IsType<ButlerEnemyAI>(enemy);
                Assert.Equal(5, enemy.transform.position.x);
                Assert.True(EnemyNametagManager.Instance.TryGetNametag(enemy, out var nametag));
                Assert.Equal("valrovia", nametag.Viewer.Username);
                Assert.Equal("<color=#FFFFFF>valrovia</color>", nametag.Nametag.name);
            });
        }

        [Fact]
        public void NamesMatchWithoutSpacesAndNestEnemiesSpawnWithoutANest()
        {
            // The @ is dropped from the viewer's shown name, the reason is printed as written, and
            // with no target the spawn goes on Host.
            var output = Chat("valrovia", "!devspawn oldbird viewer=@someone reason=for_fun");

            Assert.Contains("<color=#FFFFFF>someone</color> spawned 1 <color=#FF0000>Old Bird</color> on Host for_fun", output);
            var oldBird = Assert.Single(LiveEnemies);
            Assert.Equal("Old Bird", oldBird.enemyType.enemyName);
            Assert.True(oldBird.enemyType.requireNestObjectsToSpawn);
        }

        [Fact]
        public void DevSpawnWithoutANameSpawnsRandomEnemiesUpToTheCap()
        {
            Chat("valrovia", "!devspawn");
            Assert.Single(LiveEnemies);

            Chat("valrovia", "!devspawn count=40");
            // count=40 adds only 25 to the one enemy already there, 26 in all, so the requested
            // count is capped.
            Assert.Equal(26, LiveEnemies.Length);
        }

        [Fact]
        public void SpawnsThatCannotHappenShowWhyAndSpawnNothing()
        {
            HostPlayer.isInsideFactory = true;
            // Old Bird is an outside enemy in GameHost's setup, so it cannot be spawned on Host
            // while Host is inside the factory.
            Assert.Contains("cannot spawn <color=#FF0000>Old Bird</color> on Host right now", Chat("valrovia", "!devspawn OldBird"));
            Assert.Contains("no enemy was found with the name \"nosuchenemy\"", Chat("valrovia", "!devspawn nosuchenemy"));
            Assert.Contains("no player was found with the name \"nobody\"", Chat("valrovia", "!devspawn Butler target=nobody"));

            GuestPlayer.isPlayerDead = true;
            Assert.Contains("enemies can not be spawned on Guest right now", Chat("valrovia", "!devspawn Butler 1 Guest"));
            // A user who is not the developer gets no reply at all, not even an error line.
            Assert.Equal("", Chat("someviewer", "!devspawn Butler"));

            Assert.Empty(LiveEnemies);
        }
    }
}
