/*
 * Checks the static Player inventory: stacking by name, equipping weapon, spell and armor items,
 * potion use, and the three quest item rule. The constructor resets every slot before each test.
 * The inventory becomes a single Empty placeholder, weapon and spell are empty, armor is street
 * clothes, and HP is 100 of 100. The asserts show new entries going after the placeholder, which
 * stays at index 0.
 */
using System.Linq;
using PribeBex;
using Xunit;
using static PribeBex.GameObj;

namespace PribeBex.Tests
{
    public class PlayerTests
    {
        public PlayerTests()
        {
            Player.inventory = new[] { new InventoryItem("Empty", "Your backpack is Empty", new ItemEffect(0), "none") };
            Player.weapon = new InventoryItem();
            Player.spell = new InventoryItem();
            Player.armor = new InventoryItem("Street Clothes", "A set of your favorite clothes", new ItemEffect(0), "armor");
            Player.currentHP = Player.totalHP = 100;
        }

        /// <summary>
        /// The description repeats the name, and no test here reads the effect numbers.
        /// </summary>
        static InventoryItem Item(string name, string slot)
        {
            return new InventoryItem(name, name, new ItemEffect(50, 5, 5), slot);
        }

        [Fact]
        public void ASecondItemOfTheSameNameStacks()
        {
            Player.AddItemToInv(Item("Rock", "weapon"));
            Player.AddItemToInv(Item("Rope", "quest"));
            // The second Rock adds no entry. The existing Rock at index 2 rises to a count of 2
            // and keeps its place after Rope.
            Player.AddItemToInv(Item("Rock", "weapon"));

            Assert.Equal(new[] { "Empty", "Rope", "Rock" }, Player.inventory.Select(i => i.name));
            Assert.Equal(2, Player.inventory[2].count);
        }

        [Fact]
        public void UsingWeaponSpellOrArmorEquipsItAndPutsTheOldOneBack()
        {
            Player.AddItemToInv(Item("Sword", "weapon"));
            Player.AddItemToInv(Item("Axe", "weapon"));
            Player.AddItemToInv(Item("Zap", "spell"));
            Player.AddItemToInv(Item("Bolt", "spell"));
            Player.AddItemToInv(Item("Vest", "armor"));

            // Equipping Axe over Sword puts Sword back in the list, Bolt over Zap puts Zap back,
            // and Vest puts the street clothes back. The empty starting weapon and spell never
            // show up in the list.
            Player.UseItemFromInv(Player.inventory.First(i => i.name == "Sword"));
            Player.UseItemFromInv(Player.inventory.First(i => i.name == "Axe"));
            Player.UseItemFromInv(Player.inventory.First(i => i.name == "Zap"));
            Player.UseItemFromInv(Player.inventory.First(i => i.name == "Bolt"));
            Player.UseItemFromInv(Player.inventory.First(i => i.name == "Vest"));

            Assert.Equal(("Axe", "Bolt", "Vest"), (Player.weapon.name, Player.spell.name, Player.armor.name));
            Assert.Equal(new[] { "Empty", "Sword", "Zap", "Street Clothes" }, Player.inventory.Select(i => i.name));
        }

        [Fact]
        public void APotionHealsUpToTheMaximumAndItsStackIsUsedUp()
        {
            var potion = new InventoryItem("Healing Potion", "Heals", new ItemEffect("hp", 25), "potion");
            Player.AddItemToInv(potion);
            // Adding the same potion twice makes one stack of 2 at index 1.
            Player.AddItemToInv(potion);

            Player.currentHP = 90;
            // 90 plus 25 would be 115, so healing stops at the total of 100 and the stack drops to
            // 1.
            Player.UseItemFromInv(Player.inventory[1]);
            Assert.Equal(100, Player.currentHP);
            Assert.Equal(1, Player.inventory[1].count);

            Player.currentHP = 50;
            // 50 plus 25 gives 75. Using the last potion removes the whole entry, leaving only the
            // placeholder.
            Player.UseItemFromInv(Player.inventory[1]);
            Assert.Equal(75, Player.currentHP);
            Assert.Equal("Empty", Assert.Single(Player.inventory).name);
        }

        [Fact]
        public void HasThreeQuestNeedsExactlyThreeQuestItems()
        {
            Player.AddItemToInv(Item("Leaf", "quest"));
            // Compass has slot Quest with a capital Q. The result turns true only once Crystal is
            // added, so the asserts count Compass with the others: two gives false, three gives
            // true, and a fourth, Feather, gives false again.
            Player.AddItemToInv(Item("Compass", "Quest"));
            Player.AddItemToInv(Item("Sword", "weapon"));
            Assert.False(Player.HasThreeQuest());

            Player.AddItemToInv(Item("Crystal", "quest"));
            Assert.True(Player.HasThreeQuest());

            Player.AddItemToInv(Item("Feather", "quest"));
            Assert.False(Player.HasThreeQuest());
        }
    }
}
