/*
 * Holds the player's state as static fields that the rest of the game reads and changes: hit
 * points, mana, the equipped weapon, armor and spell, and a backpack array. Damage lowers hit
 * points. At zero or below it restores them, sends the player back to a fixed tile with a message
 * and resets the menu state in View. AddItemToInv and UseItemFromInv rebuild the backpack by
 * copying it to a list, changing the list and writing a new array back. HasInventory and
 * HasThreeQuest only read the backpack.
 */
using static PribeBex.GameObj;

using System;
using System.Collections.Generic;
using System.Linq;
using PribeBex;

namespace PribeBex
{
   class Player
    {
        public static int currentHP = 100, totalHP = 100;
        public static int currentMP = 100, totalMP = 100;

        public static GameObj.InventoryItem weapon;
        /// <summary>
        /// Armor starts as a zero-effect item, so equipping the first armor puts these clothes into
        /// the backpack.
        /// </summary>
        public static GameObj.InventoryItem armor = new InventoryItem("Street Clothes","A set of your favorite clothes", new ItemEffect(0), "armor");
        public static GameObj.InventoryItem spell;
        /// <summary>
        /// The backpack starts with one placeholder named "Empty". HasInventory treats anything
        /// beyond this one entry as a non-empty backpack, and UseItemFromInv ignores any item with
        /// this name.
        /// </summary>
        public static GameObj.InventoryItem[] inventory = new InventoryItem[] { new InventoryItem("Empty", "Your backpack is Empty", new ItemEffect(0), "none") };

        public static void Damage(int damage)
        {
            // Any damage that takes hit points below 1 triggers the respawn below. For example, 5
            // HP taking 7 damage leaves -2.
            currentHP -= damage;
            if (currentHP < 1)
            {
                // Respawn refills HP and moves the player to tile (18,48). It also sets that
                // tile's enter event so BuildDescription shows the message once and then clears
                // it. Resetting the menu and the cursor puts the player back on the first basic
                // menu entry.
                currentHP = totalHP;
                Tools.currentPosition = new Tools.PlayerPos(18,48);
                Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].enterEvent = "As the world bleeds away you wake up in the tower.|\"I can't do that a lot\" the old man says.|\"Be more careful next time.\"";
                View.currentMenu = "";
                View.cursorLocation[0] = 0;
                View.cursorLocation[1] = 0;
            }
        }

        //Brute force inventory Management
        public static void AddItemToInv(InventoryItem addMe)
        {
            // Items stack by name. A match raises that entry's count and moves it to the end of
            // the list. Only an item with a new name is appended, keeping whatever count it
            // already has.
            List<InventoryItem> addList = Player.inventory.ToList<InventoryItem>();

            bool added = false;

            for (int i = 0; i < addList.Count; i++)
            {
                if (addList[i].name == addMe.name)
                {
                    InventoryItem another = addList[i];
                    another.count++;
                    addList.RemoveAt(i);
                    addList.Add(another);
                    added = true;
                    break;
                }
            }
            if (added == false)
                addList.Add(addMe);

            inventory = addList.ToArray();
        }

        public static bool HasInventory()
        {
            // True only when something besides the starting placeholder is present.
            if (inventory.Length > 1) { return true; }
            else
                return false;

        }

        public static bool HasThreeQuest()
        {
            // Counts backpack entries whose slot is "quest" in any letter case, not their stack
            // counts. Entries with a null slot are skipped.
            int count = 0; 
            foreach (InventoryItem item in Player.inventory)
            {
                if (item.slot != null)
                {
                    if (item.slot.ToLower() == "quest")
                    {
                        count++;
                    }
                }
            }

            // Exactly three is required, so a fourth quest entry makes this false.
            if (count == 3)
            {
                return true;
            }

            return false;
        }

        public static void UseItemFromInv(InventoryItem useMe)
        {
            // The placeholder is never equipped or consumed, and the name check ignores case.
            if (useMe.name.ToLower() == "empty") { return; }

            List<InventoryItem> myItems = Player.inventory.ToList<InventoryItem>();

            // The slot checks are separate ifs. An item whose slot is none of weapon, spell, armor
            // or potion leaves the backpack unchanged.
            if (useMe.slot.ToLower() == "weapon")
            {
                // When swapping, the current item goes back into the backpack before the new one
                // is equipped and taken out, so nothing that was equipped is lost.
                if (Player.weapon.name != null)
                {
                    myItems.Add(Player.weapon);
                    Player.weapon = useMe;
                    myItems.Remove(useMe);
                }
                else
                {
                    Player.weapon = useMe;
                    myItems.Remove(useMe);
                }
            }

            if (useMe.slot.ToLower() == "spell")
            {
                if (Player.spell.name != null)
                {
                    myItems.Add(Player.spell);
                    Player.spell = useMe;
                    myItems.Remove(useMe);
                }
                else
                {
                    Player.spell = useMe;
                    myItems.Remove(useMe);
                }
            }

            if (useMe.slot.ToLower() == "armor")
            {
                if (Player.armor.name != null)
                {
                    myItems.Add(Player.armor);
                    Player.armor = useMe;
                    myItems.Remove(useMe);
                }
                else
                {
                    Player.armor = useMe;
                    myItems.Remove(useMe);
                }
            }

            if (useMe.slot.ToLower() == "potion")
            {
                // Stats other than hp, heal, mp and mana change nothing, but the potion is still
                // used up below.
                switch (useMe.effect.stat.ToLower())
                {
                    case "hp":
                    case "heal":
                        {
                            // Healing is capped at the maximum. With 80/100 HP, a 30-point potion
                            // gives 100, not 110.
                            if (Player.currentHP + useMe.effect.statBonus > Player.totalHP) { Player.currentHP = Player.totalHP; }
                            else
                                Player.currentHP += useMe.effect.statBonus;
                        }
                        break;
                    case "mp":
                    case "mana":
                        {
                            if (Player.currentMP + useMe.effect.statBonus > Player.totalMP) { Player.currentMP = Player.totalMP; }
                            else
                                Player.currentMP += useMe.effect.statBonus;
                        }
                        break;
                }
                // One use takes one from the stack. The entry moves to the end of the list and is
                // dropped once its count reaches zero, so a count of 1 becomes 0 and the item
                // disappears.
                for (int i = 0; i < myItems.Count; i++)
                {
                    if (myItems[i].name == useMe.name)
                    {
                        InventoryItem another = myItems[i];
                        another.count--;
                        myItems.RemoveAt(i);
                        myItems.Add(another);
                        if (another.count <= 0) { myItems.Remove(another); }
                        break;
                    }
                }
            }

            // Writing the list back as a new array is what makes equips and potion use visible to
            // View and to the other methods.
            inventory = myItems.ToArray();
        }
        
    }
}
