/*
 * Checks monster dialogue, death, loot drops and combat against shared static game state. The
 * constructor resets that state to a 150 by 150 map with a den at 5,6 where the player stands, a
 * tower at 18,48, and a player at 100 of 100 HP. The damage test reads the den's inventory because
 * loot lands in the current room. The defeat test reads the tower because the player is moved
 * there.
 */
using System.Linq;
using PribeBex;
using Xunit;
using static PribeBex.GameObj;

namespace PribeBex.Tests
{
    public class MonsterTests
    {
        public MonsterTests()
        {
            // xUnit builds a new instance for each test, so this map replaces whatever an earlier
            // test left behind.
            Tools.worldMap = new Room[150, 150];
            Tools.worldMap[5, 6] = new Room("Den", "A den.", new Monster[0], "", new InventoryItem[0]);
            Tools.worldMap[18, 48] = new Room("Tower", "A tower.", new Monster[0], "", new InventoryItem[0]);
            Tools.currentPosition = new Tools.PlayerPos(5, 6);
            Player.currentHP = Player.totalHP = 100;
        }

        [Fact]
        public void TalkFollowsTheMonstersStates()
        {
            // Talk uses the first entry whose first field matches the current state, returns its
            // line and moves to its third field. Calm gives Hello. and moves to Helpful, which
            // then repeats Go south. The second Calm entry is never reached.
            var man = new Monster("Old Man", 10, "Calm", new[]
            {
                new Talking("Calm", "Hello.", "Helpful"),
                new Talking("Helpful", "Go south.", "Helpful"),
                new Talking("Calm", "Never said.", "Calm"),
            }, false);

            Assert.Equal("Hello.", man.Talk());
            Assert.Equal("Helpful", man.State());
            Assert.Equal("Go south.", man.Talk());
            Assert.Equal("Go south.", man.Talk());

            var rat = new Monster("Rat", 10, new Attack[0], "Angry", new InventoryItem[0], new[] { new Talking("Calm", "Squeak", "Calm") });
            // The rat is Angry and its only line needs Calm, so with no match Talk returns an
            // empty string.
            Assert.Equal("", rat.Talk());
            rat.Kill();
            Assert.StartsWith("It's dead", rat.Talk());
        }

        [Fact]
        public void DamageBelowOneHPKillsAndDropsTheLootInTheCurrentRoom()
        {
            var crystal = new InventoryItem("Crystal", "Glows", new ItemEffect("relic"), "quest");
            var troll = new Monster("Troll", 10, new Attack[0], "Angry", new[] { crystal });

            // Nine damage from 10 HP leaves 1, so it is still alive and nothing drops. The next 1
            // brings it to 0, and the crystal drops first with any later items being potions.
            troll.Damage(9);
            Assert.True(troll.IsAlive());
            Assert.Empty(Tools.worldMap[5, 6].inventory);

            troll.Damage(1);
            Assert.False(troll.IsAlive());
            Assert.Equal(crystal, Tools.worldMap[5, 6].inventory[0]);
            Assert.All(Tools.worldMap[5, 6].inventory.Skip(1), potion => Assert.Equal("potion", potion.slot));
        }

        [Fact]
        public void ASureHitLowersTheMonstersHP()
        {
            var troll = new Monster("Troll", 50, new[] { new Attack("Club", 0, 30) });

            // The Club's hit chance of 0 leaves the player at 100. The troll loses exactly the 10
            // passed here, going from 50 to 40.
            string text = Tools.Attack(troll, "Sword", 100, 10, 0);

            Assert.Equal(40, troll.CurrentHP());
            Assert.Equal(100, Player.currentHP);
            Assert.Contains("hits dealing 10", text);
        }

        [Fact]
        public void ABlowBelowOneHPWakesThePlayerInTheTower()
        {
            // The Club has a hit chance of 1000 and deals 120 against the player's 100 HP. The
            // player's hit chance of 0 leaves the troll at 50. The asserts show the player
            // restored to full HP, moved to 18,48, and the tower's enter event set to tell of
            // waking there.
            var troll = new Monster("Troll", 50, new[] { new Attack("Club", 1000, 120) });

            Tools.Attack(troll, "Sword", 0, 10, 20);

            Assert.Equal(50, troll.CurrentHP());
            Assert.Equal(Player.totalHP, Player.currentHP);
            Assert.Equal((18, 48), (Tools.currentPosition.x, Tools.currentPosition.y));
            Assert.Contains("you wake up in the tower", Tools.worldMap[18, 48].enterEvent);
        }
    }
}
