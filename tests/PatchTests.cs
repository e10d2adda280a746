/*
 * Checks the plugin's hooks into the game that GameHost starts. At startup the handler prefab is
 * registered, a separate copy of it is spawned, and the HUD, message and nametag managers are
 * made. A killed Butler's bees inherit its viewer's nametag. Killing an enemy hides its nametag
 * and destroying it removes the nametag. A landmine explosion credits its caller on the HUD.
 */
using Unity.Netcode;
using UnityEngine;
using Xunit;
using com.github.valrovia.MonsterHotkeys;
using com.github.valrovia.MonsterHotkeys.Helpers;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours;
using com.github.valrovia.MonsterHotkeys.MonoBehaviours.UI;
using com.github.valrovia.MonsterHotkeys.Objects.Network;

namespace MonsterHotkeys.Tests
{
    public class PatchTests : GameTest
    {
        [Fact]
        public void TheGameStartRegistersThePrefabSpawnsTheHandlerAndMakesTheHud()
        {
            Assert.Contains(Assets.PluginNetworkHandlerPrefab, NetworkManager.Singleton.NetworkPrefabs);
            Assert.NotNull(SpawnEventHandler.Instance);
            // The handler is a spawned instance, not the registered prefab object itself.
            Assert.NotSame(Assets.PluginNetworkHandlerPrefab, SpawnEventHandler.Instance.gameObject);
            Assert.NotNull(PluginHUD.Instance);
            Assert.NotNull(MessageManger.Instance);
            Assert.NotNull(EnemyNametagManager.Instance);
        }

        [Fact]
        public void AKilledButlersBeesCarryItsViewersNametag()
        {
            Chat("valrovia", "!devspawn Butler viewer=someone");
            var butler = Assert.Single(LiveEnemies);

            butler.KillEnemy();

            Assert.Equal(2, LiveEnemies.Length);
            // The butler stays in the list after KillEnemy, so index 1 is the bees spawned after
            // it.
            var bees = LiveEnemies[1];
            Assert.Equal("Butler Bees", bees.enemyType.enemyName);
            Assert.True(EnemyNametagManager.Instance.TryGetNametag(bees, out var nametag));
            Assert.Equal("someone", nametag.Viewer.Username);
        }

        [Fact]
        public void KillingAnEnemyDisablesItsNametagAndDestroyingItRemovesIt()
        {
            Chat("valrovia", "!devspawn HoardingBug");
            var enemy = Assert.Single(LiveEnemies);
            Assert.True(EnemyNametagManager.Instance.TryGetNametag(enemy, out var nametag));

            enemy.KillEnemy();
            // Killing only hides the nametag object. The entry and the nametag object go away only
            // once the enemy's GameObject is destroyed.
            Assert.False(nametag.Nametag.activeSelf);

            Object.Destroy(enemy.gameObject);
            Assert.False(EnemyNametagManager.Instance.TryGetNametag(enemy, out _));
            Assert.DoesNotContain(nametag.Nametag, Resources.FindObjectsOfTypeAll<GameObject>());
        }

        [Fact]
        public void ALandmineExplosionKillsAndDamagesThroughTheCaller()
        {
            GuestPlayer.transform.position = new Vector3(10, 0, 0);
            HostPlayer.transform.position = new Vector3(4, 0, 0);
            LandmineHelper.SpawnExplosionCaller = new ViewerData("1", "someone", "Someone", "#000010");

            // Guest stands at the centre, 0 away and inside the 2 kill range, so Guest dies. Host
            // is 6 away, inside only the 7 damage range, so Host takes the 30 damage and is left
            // with 70 health.
            var output = Capture(() => Landmine.SpawnExplosion(new Vector3(10, 0, 0), 2f, 7f, 30));

            Assert.True(GuestPlayer.isPlayerDead);
            Assert.False(HostPlayer.isPlayerDead);
            Assert.Equal(70, HostPlayer.health);
            // Only the death is announced, credited to the caller set on LandmineHelper. Host's
            // damage gets no line.
            Assert.Contains("[HUD] <color=#FFFFFF>Someone</color> killed Guest", output);
            Assert.DoesNotContain("killed Host", output);
        }
    }
}
