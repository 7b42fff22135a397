/*
 * Holds the game's data types: monsters with attacks, dialog and loot; rooms that hold monsters
 * and items; and items with their effects. Monster tracks its own hit points, life flag and talk
 * state. Damage lowers hit points and calls Kill once they drop below one. Kill adds the monster's
 * loot, plus a possible random potion, to the room at Tools.currentPosition in Tools.worldMap, so
 * it expects the monster to be in the current room. Talk runs the Talking entries as a small state
 * machine. Rooms and items are structs whose array fields keep referring to the same arrays when
 * the struct is copied.
 */
using System.Collections.Generic;
using System.Linq;

namespace PribeBex
{
    class GameObj
    {
        public GameObj()
        {
        }

        /// <summary>
        /// Attack stores hitChance and damage exactly as given; nothing here checks their range.
        /// </summary>
        public struct Attack
        {
            public string name;
            public int hitChance;
            public int damage;
            public Attack(string tempName, int hit, int dam)
            {
                name = tempName;
                hitChance = hit;
                damage = dam;
            }
        }

        /// <summary>
        /// One dialog transition: when a monster's state equals isState, Talk returns dialog and
        /// moves the state to outState. An entry whose outState equals its isState repeats on every
        /// call.
        /// </summary>
        public struct Talking
        {
            public string isState;
            public string dialog;
            public string outState;
            public Talking(string check, string speak, string become)
            {
                isState = check;
                dialog = speak;
                outState = become;
            }
        }

        public class Monster
        {
            string name;
            int totalHP;
            int currentHP;
            /// <summary>
            /// Public, and it can be empty: the talk-only constructor assigns a zero-length array.
            /// </summary>
            public Attack[] attacks;
            bool isAlive;
            bool attackOK;
            /// <summary>
            /// Constructors without a loot argument give an empty array, so Kill can loop over it
            /// without adding anything.
            /// </summary>
            InventoryItem[] lootBag;
            string state;
            Talking[] response;

            /// <summary>
            /// The state starts as "Angry", so talk needs an entry with isState "Angry", or Talk
            /// returns an empty string.
            /// </summary>
            public Monster(string tempName, int hp, Attack[] newAttack, Talking[] talk)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = new InventoryItem[0];
                state = "Angry";
                response = talk;
            }

            /// <summary>
            /// Builds a single "Angry" entry that leads back to "Angry", so a living monster always
            /// answers "It has nothing to say.".
            /// </summary>
            public Monster(string tempName, int hp, Attack[] newAttack)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = new InventoryItem[0];
                state = "Angry";
                List<Talking> responses = new List<Talking>();
                responses.Add(new Talking("Angry", "It has nothing to say.", "Angry"));
                response = responses.ToArray();
            }
            /// <summary>
            /// Builds a monster with no attacks, whose starting state and attackOK flag come from
            /// the caller, for example one that only talks.
            /// </summary>
            public Monster(string tempName, int hp, string status, Talking[] talk, bool atkOk)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = new Attack[0];
                isAlive = true;
                attackOK = atkOk;
                lootBag = new InventoryItem[0];
                state = status;
                response = talk;
            }

            //state, Attack(s)
            public Monster(string tempName, int hp, Attack[] newAttack, string monState)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = new InventoryItem[0];
                state = monState;
                List<Talking> responses = new List<Talking>();
                responses.Add(new Talking(monState, "It has nothing to say.", monState));
                response = responses.ToArray();
            }

            //state, attack, Loot, response
            public Monster(string tempName, int hp, Attack[] newAttack, string monState, InventoryItem[] monLoot, Talking[] talk)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = monLoot;
                state = monState;
                response = talk;
            }

            //state, attack, Loot, response, attackOk
            public Monster(string tempName, int hp, Attack[] newAttack, string monState, InventoryItem[] monLoot, Talking[] talk, bool attackable)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = attackable;
                lootBag = monLoot;
                state = monState;
                if (talk.Length == 0)
                {
                    List<Talking> responses = new List<Talking>();
                    responses.Add(new Talking(monState, "It has nothing to say.", monState));
                    response = responses.ToArray();
                }
                else
                {
                    response = talk;
                }
            }

            //state, attack, Loot
            public Monster(string tempName, int hp, Attack[] newAttack, string monState, InventoryItem[] monLoot)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = monLoot;
                state = monState;
                List<Talking> responses = new List<Talking>();
                responses.Add(new Talking(monState, "It has nothing to say.", monState));
                response = responses.ToArray();
            }

            //state, attack, response
            public Monster(string tempName, int hp, Attack[] newAttack, string monState, Talking[] response)
            {
                name = tempName;
                totalHP = hp;
                currentHP = hp;
                attacks = newAttack;
                isAlive = true;
                attackOK = true;
                lootBag = new InventoryItem[0];
                state = monState;
                this.response = response;
            }

            public int TotalHP()
            {
                return totalHP;
            }

            public int CurrentHP()
            {
                return currentHP;
            }

            public bool IsAlive()
            {
                return isAlive;
            }

            public string MonsterName()
            {
                return name;
            }

            public bool Attackable()
            {
                return attackOK;
            }

            public string State()
            {
                return state;
            }

            /// <summary>
            /// For example, with state "Angry" and entries ("Angry","Go away","Calm") and
            /// ("Calm","Hello","Calm"), the first call returns "Go away" and sets the state to
            /// "Calm". Every later call returns "Hello".
            /// </summary>
            public string Talk()
            {
                if (!IsAlive())
                {
                    return "It's dead, your not surprised that it can't speak.||Or are you?";
                }
                else
                {
                    // The first matching entry wins, so the array order decides which line is
                    // spoken. Later entries with the same isState are never reached.
                    for (int i = 0; i < response.Length; i++)
                    {
                        if (state == response[i].isState)
                        {
                            state = response[i].outState;
                            return response[i].dialog;
                        }
                    }
                    // This is reached when no entry matches the current state, for example after a
                    // transition into a state that has no entries.
                    return "";
                }
                
            }

            /// <summary>
            /// Drops loot into the current room, not into any room stored on the monster.
            /// </summary>
            public void Kill()
            {
                isAlive = false;

                // Copies the room's existing items into a list, because arrays cannot grow. The
                // enlarged array replaces the old one at the end.
                List<InventoryItem> newItem = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].inventory.ToList();
                foreach (InventoryItem loot in lootBag)
                {
                    newItem.Add(loot);
                }

                // If RandNum returns 7 or 8, a healing potion is added; if it returns 9 or 10, a
                // mana potion is added. Any other value adds nothing.
                switch (Tools.RandNum(10))
                {
                    case 7:
                    case 8:
                        // The effect is a stat change: stat "hp" with bonus 50, and slot "potion".
                        newItem.Add(new InventoryItem("Healing Potion", "When drunk heals you for 50hp", new ItemEffect("hp", 50), "potion"));
                        break;
                    case 9:
                    case 10:
                        newItem.Add(new InventoryItem("Mana Potion", "When drunk heals you for 50mp", new ItemEffect("mp", 50), "potion"));
                        break;
                }
                // Writes the new array back into the inventory field of the room at the same map
                // position.
                Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].inventory = newItem.ToArray();
            }

            /// <summary>
            /// For example, at 10 hp, taking 10 damage leaves 0, which is below 1, so Kill runs.
            /// Taking 9 damage leaves 1 and the monster lives.
            /// </summary>
            public void Damage(int damage)
            {
                currentHP -= damage;
                if (currentHP < 1)
                {
                    Kill();
                }
            }

            /// <summary>
            /// Returns true when a roll of RandNum(100) is at least toHit. A larger toHit leaves
            /// fewer passing rolls: with toHit 30, any roll of 30 or more succeeds. The monster's
            /// own attacks are not consulted here.
            /// </summary>
            public bool Attack(int toHit)
            {
                int totalNum = 100;
                if (Tools.RandNum(totalNum) >= toHit)
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// HasMonsters and HasItems read Length, so both arrays must be set, even if empty, before
        /// these are called.
        /// </summary>
        public struct Room
        {
            public string shortDis;
            public string longDis;
            public Monster[] monsterList;
            public string enterEvent;
            public InventoryItem[] inventory;

            public Room(string shortD, string longD, Monster[] inMon, string enterEvent, InventoryItem[] inventory)
            {
                shortDis = shortD;
                longDis = longD;
                monsterList = inMon;
                this.enterEvent = enterEvent;
                this.inventory = inventory;
            }
            
            public bool HasMonsters()
            {
                if (monsterList.Length == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            public bool HasItems()
            {
                if (inventory.Length == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Count starts at 1 for each new item. Slot is a free-form string, such as "potion" in
        /// Kill.
        /// </summary>
        public struct InventoryItem
        {
            public string name;
            public string description;
            public ItemEffect effect;
            public string slot;
            public int count;

            public InventoryItem(string itemName, string itemDes, ItemEffect itemEffect, string slot)
            {
                name = itemName;
                description = itemDes;
                effect = itemEffect;
                this.slot = slot;
                count = 1;
            }
        }

        /// <summary>
        /// Every constructor assigns all five fields, giving unused ones 0 or an empty string.
        /// Which constructor is used decides whether an effect reads as a weapon, a stat change or
        /// a to-hit change.
        /// </summary>
        public struct ItemEffect
        {
            public int toHit;
            public int damage;
            public int manaCost;
            public string stat;
            public int statBonus;

            //toHit, damage, mana
            public ItemEffect(int hit, int dmg)
            {
                toHit = hit;
                damage = dmg;
                stat = "";
                statBonus = 0;
                manaCost = 0;
            }
            /// <summary>
            /// The same as the two-argument form, except that manaCost is set.
            /// </summary>
            public ItemEffect(int hit, int dmg, int mana)
            {
                toHit = hit;
                damage = dmg;
                stat = "";
                statBonus = 0;
                manaCost = mana;
            }

            //StatChange, bonus
            public ItemEffect(string statMod, int bonus)
            {
                toHit = 0;
                damage = 0;
                stat = statMod;
                statBonus = bonus;
                manaCost = 0;
            }
            //toHit
            public ItemEffect(int toHitPenalty)
            {
                toHit = toHitPenalty;
                damage = 0;
                stat = "";
                statBonus = 0;
                manaCost = 0;
            }
            //Stat
            public ItemEffect(string words)
            {
                toHit = 0;
                damage = 0;
                stat = words;
                statBonus = 0;
                manaCost = 0;
            }
        }



    }
}
