/*
 * Checks that !devsub and a real sub event spawn enemies on Host credited to the viewer. Subs sent
 * while the ship is away wait in a queue, and !playqueue spawns them once the ship has landed.
 */
using Xunit;
using TwitchChatAPI;
using TwitchChatAPI.Enums;
using TwitchChatAPI.Objects;

namespace MonsterHotkeys.Tests
{
    public class SubTests : GameTest
    {
        [Fact]
        public void DevSubAndRealSubsSpawnEnemiesForTheViewer()
        {
            Assert.Contains("<color=#FFFFFF>valrovia</color> spawned ", Chat("valrovia", "!devsub count=3"));
            Assert.Contains(" on Host by gifting 3 subs", Chat("valrovia", "!devsub count=3"));
            // Each !devsub count=3 adds three enemies, so the two calls leave six.
            Assert.Equal(6, LiveEnemies.Length);

            Assert.Equal("", Chat("valrovia", "!devsub viewer=nobody"));

            var viewer = new TwitchUser { UserId = "1", Username = "subber", DisplayName = "Subber", Color = "#00FF00" };
            var output = Capture(() => API.Receive(new TwitchSubEvent { User = viewer, Type = SubType.Resub, Tier = SubTier.Tier2, CumulativeMonths = 5 }));

            Assert.Contains("<color=#00FF00>Subber</color> spawned 1 ", output);
            Assert.Contains(" on Host by resubscribing for 5 months", output);
            // The Tier2 resub adds only one enemy, taking the count from six to seven.
            Assert.Equal(7, LiveEnemies.Length);
        }

        [Fact]
        public void PlayQueueSpawnsTheSubsQueuedWhileTheShipWasAway()
        {
            StartOfRound.Instance.shipHasLanded = false;
            Chat("valrovia", "!devsub recipient=friend");
            Chat("valrovia", "!playqueue");
            Assert.Empty(LiveEnemies);

            StartOfRound.Instance.shipHasLanded = true;
            Assert.Contains(" by gifting a sub to friend", Chat("valrovia", "!playqueue"));
            Assert.Single(LiveEnemies);

            // The first play after landing empties the queue, so this one adds no enemy.
            Chat("valrovia", "!playqueue");
            Assert.Single(LiveEnemies);
        }
    }
}
