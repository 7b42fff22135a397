/*
 * Loads a text map into a 150 by 150 grid of rooms and runs a console game over it, where the
 * player walks between rooms, picks menu entries with arrow keys, fights, talks, takes and uses
 * items. RoomInput parses the text that GetFromFile returns, and PlayerStart, GameStart and
 * BackHome load three maps in turn into worldMap, with currentPosition carried from the first map
 * into the second. Each menu step reads one key in PlayerMenuChoice and changes the cursor and
 * menu state held in static fields of View. It then rebuilds the monster, item and backpack name
 * lists from the current room and Player and runs the chosen action; Update redraws afterwards.
 * Combat goes through PlayerMenuFight, Attack and CheckHit, which all roll on one shared Random.
 * All state lives in static fields, so worldMap must be loaded before any menu or move call.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace PribeBex
{
    /// <summary>
    /// Static holder of game state and logic, so every caller shares one map, one position and one
    /// random generator. worldMap, declared next, holds the map in play and is replaced as a whole
    /// each time a map file is loaded.
    /// </summary>
    class Tools
    {
        //ivars
        public static GameObj.Room[,] worldMap;

        /// <summary>
        /// The player's cell in worldMap as [x, y]. Because this is a static field of struct type,
        /// its x and y can be changed in place, as PlayerMove and the flee choice do.
        /// </summary>
        public static PlayerPos currentPosition;

        /// <summary>
        /// One generator for every roll, created once so that successive calls continue one random
        /// sequence.
        /// </summary>
        private static Random r = new Random();

        /// <summary>
        /// Mutable pair of grid coordinates; x is the first index into worldMap and y the second.
        /// </summary>
        public struct PlayerPos
        {
            public int x, y;

            public PlayerPos(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        /// <summary>
        /// Blocks for one key without echoing it and returns the ConsoleKey member name, such as
        /// "UpArrow", "Enter" or "Escape", which the menu switches compare against. Letter keys
        /// come back as their ConsoleKey name, for example "Q".
        /// </summary>
        public static string KeyPress()
        { 
            return Console.ReadKey(true).Key.ToString();
        } // end KeyPress()

        // input from file
        public static string GetFromFile(string filePath)
        {
            // When opening fails the error is printed and thrown on to the caller.
            StreamReader rd = null;

            // Only the constructor sits inside the try, so only a failure to open the file gets
            // the printed message; the read below runs outside it.
            try
            {
                rd = new StreamReader(filePath);
            }
            catch (Exception err)
            {
                Console.WriteLine("ERROR: File '" + filePath + "' could not be read.");
                Console.WriteLine("Problem: " + err.Message);
                Console.WriteLine("Please Try again.");
                throw;
            }
            // Reads the whole file into one string and closes the reader; the text goes unchanged
            // to RoomInput, which does all the splitting.
            string fContent = rd.ReadToEnd();
            rd.Close();
            return fContent;
        } // end GetFromFile()


        //Room input method
        public static GameObj.Room[,] RoomInput(string inputFile)
        {
            // Fixed grid indexed [x, y]. Cells that no Room block names keep their default value,
            // and later code treats a cell whose shortDis is null as no room. A Loc coordinate
            // outside 0 to 149 throws IndexOutOfRangeException when the room is stored.
            GameObj.Room[,] roomMap = new GameObj.Room[150, 150];

            // Splitting only on '\n' leaves any '\r' at the end of each line; the Trim calls in
            // the block tests and on the field values remove it.
            string[] workingRoomList = inputFile.Split('\n');

            // A room block is a line reading "Room" followed by field lines up to the next blank
            // line; lines outside blocks are ignored.
            for (int k = 0; k < workingRoomList.Length; k++)
            {
                if (workingRoomList[k].Trim() == "Room")
                {
                    // Location defaults to 0,0, so a block with no Loc line, or with a number that
                    // does not parse, lands in cell [0, 0]. A later block with the same location
                    // replaces the earlier room.
                    int x = 0, y = 0;
                    string loc = "", shortDis = "", longDis = "", spawn = "", item = "", eventDis = "";

                    // Each block gets fresh lists, so monsters and items never carry over between
                    // rooms.
                    List<GameObj.Monster> listOfMonsters = new List<GameObj.Monster>();
                    List<GameObj.InventoryItem> listOfItems = new List<GameObj.InventoryItem>();

                    // The inner loop advances the same k as the outer loop, so after a block k
                    // rests on its blank line and the outer k++ steps past it. The block must end
                    // with a blank line, because this test indexes workingRoomList[k] without
                    // checking its length.
                    for (k = k + 1; workingRoomList[k].Trim() != ""; k++)
                    {
                        // Labels are tested with Contains but their values are cut off by removing
                        // a fixed number of leading characters, so each label must start its line.
                        // The tests are independent, so a line that matches several labels feeds
                        // each of them.
                        if (workingRoomList[k].Contains("Loc:"))
                        {
                            // Example: "Loc:10,23" becomes "10,23"; the text before the first
                            // comma gives x = 10 and the text after it gives y = 23. The line
                            // needs a comma, since IndexOf returns -1 without one and Substring
                            // then throws.
                            loc = workingRoomList[k].Remove(0, 4);
                            int tempLocX;
                            if (int.TryParse(loc.Substring(0, loc.IndexOf(',')).Trim(), out tempLocX))
                            {
                                x = tempLocX;
                            }
                            int tempLocY;
                            // A coordinate that fails to parse stays at its default of 0 rather
                            // than stopping the load.
                            if (int.TryParse(loc.Substring(loc.IndexOf(',') + 1).Trim(), out tempLocY))
                            {
                                y = tempLocY;
                            }
                        }//end init location

                        if (workingRoomList[k].Contains("Short:"))
                        {
                            // Short, Long and Event values are trimmed, and a later line with the
                            // same label replaces the earlier value.
                            shortDis = workingRoomList[k].Remove(0, 6).Trim();
                        }//end init short
                        if (workingRoomList[k].Contains("Long:"))
                        {
                            longDis = workingRoomList[k].Remove(0, 5).Trim();
                        }//end init long
                        if (workingRoomList[k].Contains("Event:"))
                        {
                            eventDis = workingRoomList[k].Remove(0, 6).Trim();
                        }//end init eventText

                        //inventory parse
                        //variables needed
                        if (workingRoomList[k].Contains("Item:"))
                        {
                            // An Item line describes one item as comma-separated N:, D:, E: and T:
                            // fields, for example "Item: N:Sword,D:Old blade,E:H:60;D:4,T:weapon".
                            // Because commas separate the fields, no value may contain a comma.
                            item = workingRoomList[k].Remove(0, 5).Trim();
                        //////////start inventory items//////////
                        //split by commas for name, description, effect, type
                        //within effect split by semicolons for number of effects

                            string[] preItemSplit = item.Split(',');
                            // Fallback: if T: names none of the five known types, this default
                            // item is still added to the room.
                            GameObj.InventoryItem tempItem = new GameObj.InventoryItem();

                            //these will be the final values
                            string name = "", description = "", eff = "", type = "";

                            //not final, working values for label types in description/string
                            //---used when making inventoryItem class
                            //---these will be the stats for any items in the class
                            int itemToHit = 0, itemDamage = 0, itemMC = 0;
                            string itemStatus = "";
                            int itemBuf = 0;

                            // The first two characters of each field pick its label, and the
                            // switch reads the untrimmed field, so a label must follow its comma
                            // directly. A non-blank field shorter than two characters throws from
                            // Substring, and unknown labels are skipped.
                            foreach (string commaSplit in preItemSplit)
                            {
                                if (commaSplit.Trim() != "")
                                {//items
                                    switch (commaSplit.Substring(0, 2))
                                    {
                                        case "N:":
                                            name = commaSplit.Trim().Remove(0, 2);
                                            break;
                                        case "D:":
                                            description = commaSplit.Trim().Remove(0, 2);
                                            break;
                                        case "E:":
                                            eff = commaSplit.Trim().Remove(0, 2);
                                            break;
                                        case "T:":
                                            // The type is lower-cased, so "Weapon" and "weapon"
                                            // both match the type switch below.
                                            type = commaSplit.Remove(0, 2).Trim().ToLower();
                                            break;
                                    }//end sub command parse
                                }
                            }//end value set

                            //--sub string data break down (by semicolons)
                            string[] effSplit = eff.Trim().Split(';');

                            //effect stats
                            foreach (string effValue in effSplit)
                            {
                                if (effValue.Trim() != "")
                                {
                                    // As with the item fields, the label is read from the
                                    // untrimmed part, so it must come right after the ';'.
                                    switch (effValue.Substring(0, 2))//label identifiers
                                    {
                                        case "H:":
                                            itemToHit = int.Parse(effValue.Remove(0, 2).Trim());
                                            break;
                                        case "D:":
                                            itemDamage = int.Parse(effValue.Remove(0, 2).Trim());
                                            break;
                                        case "M:":
                                            itemMC = int.Parse(effValue.Remove(0, 2).Trim());
                                            break;
                                        case "S:":
                                            itemStatus = effValue.Trim().Remove(0, 2);
                                            break;
                                        case "B:":
                                            itemBuf = int.Parse(effValue.Remove(0, 2).Trim());
                                            break;
                                    }//end switch
                                }
                            }
                            // The type decides which stats reach ItemEffect: potion takes S: and
                            // B:, weapon H: and D:, armor H: only, spell H:, D: and M:, and quest
                            // S: only. Any other parsed stats are dropped.
                            switch (type.Trim())
                            {
                                case "potion":
                                    tempItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemStatus, itemBuf), type);
                                    break;
                                case "weapon":
                                    tempItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit, itemDamage), type);
                                    break;
                                case "armor":
                                    tempItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit), type);
                                    break;
                                case "spell":
                                    tempItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit, itemDamage, itemMC), type);
                                    break;
                                case "quest":
                                    tempItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemStatus), type);
                                    break;
                            }//end of type switch
                            // Every Item line adds one entry, so repeated lines with the same name
                            // give separate items.
                            listOfItems.Add(tempItem);

                            //////////end inventory items//////////
                        }
                        //end of inventory

                        //start of monster spawn
                        if (workingRoomList[k].Contains("Spawn:"))
                        {
                            // One Spawn line builds exactly one monster from comma-separated
                            // fields. Remove(0, 6) keeps whatever follows "Spawn:" untrimmed, and
                            // since fields are matched by Contains but cut by a fixed-length
                            // Remove, each label, the first included, is expected at the very
                            // start of its field.
                            spawn = workingRoomList[k].Remove(0, 6);

                            //split each monster by comma
                            string[] monsterSplit = spawn.Split(',');
                            // Defaults: a monster with no HP:, Name: or State: field gets 0 or an
                            // empty string. It is attackable unless an AtkOK: field reads "no" in
                            // any letter case.
                            List<GameObj.Attack> tempMonsterAttacks = new List<GameObj.Attack>();

                            List<GameObj.InventoryItem> tempMonsterItems = new List<GameObj.InventoryItem>();
                            int tempMonsterHP = 0;
                            string tempMonsterName = "";
                            string tempMonsterState = "";
                            bool attackable = true;
                            //talk
                            List<string> talkStateStrings = new List<string>();
                            // Talk fields are only collected during the field loop and are turned
                            // into Talking entries after every field has been read.
                            List<GameObj.Talking> tempTalkingList = new List<GameObj.Talking>();

                            foreach (string piece in monsterSplit)
                            {
                                //split by what type of information there is
                                if (piece.Trim() != "")
                                {
                                    //attackable
                                    if (piece.Contains("AtkOK:"))
                                    {
                                        // Any AtkOK: value other than "no" leaves the monster
                                        // attackable.
                                        if (piece.Remove(0, 6).Trim().ToLower() == "no")
                                        {
                                            attackable = false;
                                        }
                                    }
                                    //multiple
                                    //talk
                                    if (piece.Contains("Talk:"))
                                    {
                                        // Several Talk: fields give several dialogue entries; the
                                        // text is kept untrimmed here.
                                        talkStateStrings.Add(piece.Remove(0, 5));
                                    }
                                    //name
                                    if (piece.Contains("Name:"))
                                    {
                                        tempMonsterName = piece.Remove(0, 5).Trim();
                                    }//end init monsterName
                                    // HP must be an integer, or int.Parse throws; a later HP:
                                    // field replaces an earlier one.
                                    if (piece.Contains("HP:"))
                                    {
                                        //convert to int here
                                        tempMonsterHP = int.Parse(piece.Remove(0, 3).Trim());
                                    }//end init monsterHP
                                    if (piece.Contains("State:"))
                                    {
                                        tempMonsterState = piece.Remove(0, 6).Trim();
                                    }//end item monsterState

                                    // Each Attk: field is one attack, given as ';'-separated N:,
                                    // H:, D: and R: parts, for example "Attk:N:Bite;H:50;D:3".
                                    // Several Attk: fields give several attacks. Every part must
                                    // be at least two characters long, because Substring runs
                                    // without a blank check, so a trailing ';' throws.
                                    if (piece.Contains("Attk:"))
                                    {//multiple
                                        //sub string break down
                                        string[] attackSplit = piece.Remove(0, 5).Trim().Split(';');

                                        //not final, working attack values
                                        //these will get reset when making attack class
                                        string attName = "";
                                        int attToHit = 0;
                                        int attDmg = 0;
                                        string attRes = "";

                                        //within effectSplit
                                        foreach (string attack in attackSplit)
                                        {//sub string break down
                                            switch (attack.Substring(0, 2))//label identifiers
                                            {
                                                case "N:":
                                                    attName = attack.Trim().Remove(0, 2);
                                                    break;
                                                case "H:":
                                                    attToHit = int.Parse(attack.Trim().Remove(0, 2));
                                                    break;
                                                case "D:":
                                                    attDmg = int.Parse(attack.Trim().Remove(0, 2));
                                                    break;
                                                case "R:":
                                                    attRes = attack.Remove(0, 2).Trim();
                                                    break;
                                            }//end switch
                                        }
                                        //create attack list
                                        tempMonsterAttacks.Add(new GameObj.Attack(attName, attToHit, attDmg));
                                    }
                                    //monster loot items
                                    if (piece.Contains("Loot:"))
                                    {//break down
                                        // Each Loot: field is one item that goes to the monster,
                                        // shaped like an Item line but with ';' between the N:,
                                        // D:, E: and T: parts and '#' between the effect stats,
                                        // because ',' and ';' are already used at the outer
                                        // levels. Example:
                                        // "Loot:N:Potion;D:Heals;E:S:heal#B:5;T:potion".
                                        string monsterLoot = piece.Remove(0, 5).Trim();

                                        //create item from loot data
                                        string[] lootPiece = monsterLoot.Split(';');

                                        // Same fallback as for room items: an unknown type still
                                        // adds this default item to the loot.
                                        GameObj.InventoryItem tempLootItem = new GameObj.InventoryItem();

                                        //not final, working values for label types in description/string
                                        //these will get reset when making inventoryItem class
                                        string name = "", description = "", eff = "", type = "";

                                        foreach (string lootField in lootPiece)
                                        {//sub string break down
                                            if (lootField.Trim() != "")
                                            {
                                                switch (lootField.Substring(0, 2))//label identifiers
                                                {
                                                    case "N:":
                                                        name = lootField.Trim().Remove(0, 2);
                                                        break;
                                                    case "D:":
                                                        description = lootField.Trim().Remove(0, 2);
                                                        break;
                                                    case "E:":
                                                        eff = lootField.Trim().Remove(0, 2);
                                                        break;
                                                    case "T:":
                                                        type = lootField.Remove(0, 2).Trim().ToLower();
                                                        break;
                                                }
                                            }
                                        }

                                        //not final, working attack values
                                        //these will get reset when making attack class
                                        //effect stats and types
                                        int itemToHit = 0, itemDamage = 0, itemMC = 0;
                                        string itemStatus = "";
                                        int itemBuf = 0;

                                        //within effStringSplit
                                        string[] lootEffStringSplit = eff.Trim().Split('#');

                                        //effect stats
                                        foreach (string effValue in lootEffStringSplit)
                                        {
                                            if (effValue.Trim() != "")
                                            {
                                                switch (effValue.Substring(0, 2))//label identifiers
                                                {
                                                    case "H:":
                                                        itemToHit = int.Parse(effValue.Remove(0, 2).Trim());
                                                        break;
                                                    case "D:":
                                                        itemDamage = int.Parse(effValue.Remove(0, 2).Trim());
                                                        break;
                                                    case "M:":
                                                        itemMC = int.Parse(effValue.Remove(0, 2).Trim());
                                                        break;
                                                    case "S:":
                                                        itemStatus = effValue.Trim().Remove(0, 2);
                                                        break;
                                                    case "B:":
                                                        itemBuf = int.Parse(effValue.Remove(0, 2).Trim());
                                                        break;
                                                }
                                            }
                                        }

                                        // Maps types to ItemEffect constructors exactly as for
                                        // room items above.
                                        switch (type.Trim())
                                        {
                                            case "potion":
                                                tempLootItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemStatus, itemBuf), type);
                                                break;
                                            case "weapon":
                                                tempLootItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit, itemDamage), type);
                                                break;
                                            case "armor":
                                                tempLootItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit), type);
                                                break;
                                            case "spell":
                                                tempLootItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemToHit, itemDamage, itemMC), type);
                                                break;
                                            case "quest":
                                                tempLootItem = new GameObj.InventoryItem(name, description, new GameObj.ItemEffect(itemStatus), type);
                                                break;
                                        }
                                        // Loot is gathered into the monster's own item array,
                                        // passed to its constructor, not into the room's items.
                                        tempMonsterItems.Add(tempLootItem);
                                    }//end loot if
                                }
                            }
                            // These three carry over across Talk fields and are cleared only once
                            // a full triple is stored, so a Talk field that lacks a part is
                            // completed by parts from the next Talk field.
                            string tempInStateTalk = "";
                            string tempSayTalk = "";
                            string tempOutStateTalk = "";
                            //convert to talk after everything
                            //elements in string format
                            foreach (string str in talkStateStrings)
                            {
                                // A Talk field is "InS:...;Say:...;Out:..." with the parts in any
                                // order, matched on their first four characters after trimming.
                                // Every part must be at least four characters long, or Substring
                                // throws, and a part that starts with a space does not match.
                                string[] talkParts = str.Split(';');
                                for (int p = 0; p < talkParts.Length; p++)
                                {
                                    switch (talkParts[p].Substring(0, 4).Trim())
                                    {
                                        case "InS:":
                                            tempInStateTalk = talkParts[p].Remove(0, 4).Trim();
                                            break;
                                        case "Say:":
                                            tempSayTalk = talkParts[p].Remove(0, 4).Trim();
                                            break;
                                        case "Out:":
                                            tempOutStateTalk = talkParts[p].Remove(0, 4).Trim();
                                            break;
                                    }
                                    // Checked after every part, so an entry is stored as soon as
                                    // all three are non-empty. Example:
                                    // "InS:idle;Say:Hello;Out:greeted" yields one Talking entry
                                    // built from idle, Hello and greeted.
                                    if (tempInStateTalk != "" && tempSayTalk != "" && tempOutStateTalk != "")
                                    {
                                        tempTalkingList.Add(new GameObj.Talking(tempInStateTalk, tempSayTalk, tempOutStateTalk));
                                        tempInStateTalk = "";
                                        tempSayTalk = "";
                                        tempOutStateTalk = "";
                                    }
                                }

                            }
                            //add monster to list
                            listOfMonsters.Add(new GameObj.Monster(tempMonsterName, tempMonsterHP, tempMonsterAttacks.ToArray(), tempMonsterState, tempMonsterItems.ToArray(), tempTalkingList.ToArray(), attackable));

                        }//////////end monster spawn
                    }

                    //set room
                    roomMap[x, y] = new GameObj.Room(shortDis, longDis, listOfMonsters.ToArray(), eventDis, listOfItems.ToArray());
                }
            }

            // The grid is returned for the caller to store in worldMap; the method itself never
            // touches worldMap.
            return roomMap;
        }//end RoomInput

        /// <summary>
        /// Handles one key of the menu UI, then acts on the current menu. View.cursorLocation[1] is
        /// the row and [0] a column that moves in steps of 10, and View.currentMenu " " means the
        /// top menu. Enter on the top menu opens the lower-cased entry under the cursor at column
        /// 10, and a second Enter raises the column to 20, which is what the column &gt; 10 tests
        /// below wait for. A top entry that lower-cases to "quit" is handled by no case below, so
        /// it is returned as "quit".
        /// </summary>
        public static string PlayerMenuChoice()
        {
            switch (KeyPress())
            {
                case "UpArrow":
                    // Up stops at row 0 on every menu.
                    View.cursorLocation[1]--;
                    if (View.cursorLocation[1] < 0)
                    {
                        View.cursorLocation[1] = 0;
                    }
                    break;
                case "DownArrow":
                    View.cursorLocation[1]++;
                    // The bound by basicMenu length applies only on the top menu. Inside a submenu
                    // the row can pass the list end, and each menu case below handles that.
                    if (View.cursorLocation[1] >= View.basicMenu.Length && View.currentMenu == " ")
                    {
                        View.cursorLocation[1]--;
                    }
                    break;
                case "RightArrow":
                case "Enter":
                    if (View.currentMenu == " ")
                    {
                        // Example: with the entry "Attack" under the cursor, currentMenu becomes
                        // "attack", which matches the case below.
                        View.currentMenu = View.basicMenu[View.cursorLocation[1]].ToLower();
                        View.cursorLocation[0] = 10;
                        View.cursorLocation[1] = 0;
                    }
                    else
                    {
                        View.cursorLocation[0] = View.cursorLocation[0] + 10;
                    }
                    break;
                case "LeftArrow":
                    // Left steps back one column, never below 0, and always returns to the top
                    // menu.
                    View.cursorLocation[0] = View.cursorLocation[0] - 10;
                    if (View.cursorLocation[0] < 0)
                    {
                        View.cursorLocation[0] = 0;
                    }
                    View.currentMenu = " ";
                    View.subMenu = " ";
                    break;
                case "Escape":
                    // Escape resets the cursor and menus and returns at once, skipping the list
                    // rebuild and the menu actions below.
                    View.cursorLocation[0] = 0;
                    View.cursorLocation[1] = 0;
                    View.currentMenu = " ";
                    View.subMenu = " ";
                    return " ";
                default:
                    break;
            }//end of switch

            // The three name lists are rebuilt after every key from the current room and
            // Player.inventory, so they follow taken items, used items and room changes. Each list
            // is null when its source is empty.
            View.monsterMenu = null;
            if (worldMap[currentPosition.x, currentPosition.y].HasMonsters())
            {
                List<string> tempList = new List<string>();
                for (int index = 0; index < worldMap[currentPosition.x, currentPosition.y].monsterList.Length; index++)
                {
                    tempList.Add(worldMap[currentPosition.x, currentPosition.y].monsterList[index].MonsterName());
                }
                View.monsterMenu = tempList.ToArray();
            }

            View.itemMenu = null;
            if (worldMap[currentPosition.x, currentPosition.y].HasItems())
            {
                List<string> tempList = new List<string>();
                for (int index = 0; index < worldMap[currentPosition.x, currentPosition.y].inventory.Length; index++)
                {
                    tempList.Add(worldMap[currentPosition.x, currentPosition.y].inventory[index].name);
                }
                View.itemMenu = tempList.ToArray();
            }

            View.backpack = null;
            // Built from every slot of Player.inventory, slot 0 included.
            if (Player.inventory.Length > 0)
            {
                List<string> tempList = new List<string>();
                for (int index = 0; index < Player.inventory.Length; index++)
                {
                    tempList.Add(Player.inventory[index].name);
                }
                View.backpack = tempList.ToArray();
            }

            switch (View.currentMenu)
            {
                case "attack":
                    View.selectedMenu = View.monsterMenu;
                    // No monsters, or a row past the list, closes the menu and leaves the cursor
                    // on top-menu row 3.
                    if (!worldMap[currentPosition.x, currentPosition.y].HasMonsters() || View.cursorLocation[1] > View.selectedMenu.Length - 1)
                    {
                        View.cursorLocation[0] = 0;
                        View.cursorLocation[1] = 3;
                        View.currentMenu = " ";
                    }
                    else
                    {
                        // Acts only on the second Enter (column above 10). Row r selects
                        // monsterList[r], since monsterMenu was built in that order.
                        if (View.selectedMenu[View.cursorLocation[1]] == worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]].MonsterName() && View.cursorLocation[0] > 10)
                        {
                            // Choosing a dead monster does nothing and leaves the menu open. A
                            // living monster that is not attackable sets the combat menu state but
                            // skips the fight, and both paths then return to the top menu.
                            if (worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]].IsAlive())
                            {
                                View.thirdMenu = View.combatMenu;
                                View.subMenu = "combat";
                                if (worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]].Attackable())
                                {
                                    PlayerMenuFight(worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]]);
                                }
                                View.cursorLocation[0] = 0;
                                View.cursorLocation[1] = 0;
                                View.currentMenu = " ";
                                View.subMenu = " ";
                            }
                        }
                    }
                    break;
                case "interact":
                    View.selectedMenu = View.monsterMenu;
                    // Same bounds rule as attack, but the cursor goes back to row 0.
                    if (!worldMap[currentPosition.x, currentPosition.y].HasMonsters() || View.cursorLocation[1] > View.selectedMenu.Length - 1)
                    {
                        View.cursorLocation[0] = 0;
                        View.cursorLocation[1] = 0;
                        View.currentMenu = " ";
                    }
                    else
                    {
                        if (View.selectedMenu[View.cursorLocation[1]] == worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]].MonsterName() && View.cursorLocation[0] > 10)
                        {
                            // The monster's Talk() result replaces the room's enterEvent, the
                            // field that BackHome checks for its closing text.
                            worldMap[currentPosition.x, currentPosition.y].enterEvent = worldMap[currentPosition.x, currentPosition.y].monsterList[View.cursorLocation[1]].Talk();
                            View.cursorLocation[0] = 0;
                            View.cursorLocation[1] = 0;
                            View.currentMenu = " ";
                        }
                    }
                    break;
                case "use":
                    // With fewer than two names the list is left as it is, and a single name with
                    // a second Enter closes the menu to top row 2. With two or more names the
                    // first "Empty" name is removed from the displayed list.
                    if (View.backpack.Length < 2)
                    {
                        if (View.backpack.Length == 1 && View.cursorLocation[0] > 10)
                        {
                            View.cursorLocation[0] = 0;
                            View.cursorLocation[1] = 2;
                            View.currentMenu = " ";
                        }
                    }
                    else
                    {
                        List<string> tempStringList = View.backpack.ToList();
                        tempStringList.Remove("Empty");
                        View.backpack = tempStringList.ToArray();
                    }
                    View.selectedMenu = View.backpack;

                    // Needs at least two inventory slots. Row r in the shown list maps to
                    // Player.inventory[r + 1], which lines up when the removed "Empty" name came
                    // from slot 0. Example: slots named Empty, Potion and Key show Potion and Key,
                    // and row 1 selects inventory[2], the Key. The row is first clamped to the
                    // last shown entry.
                    if (Player.inventory.Length > 1)
                    {
                        if (View.cursorLocation[1] > View.selectedMenu.Length - 1)
                        {
                            View.cursorLocation[1] = View.selectedMenu.Length - 1;
                        }
                        if (View.selectedMenu[View.cursorLocation[1]] == Player.inventory[View.cursorLocation[1] + 1].name && View.cursorLocation[0] > 10)
                        {
                            // The item is used, and the menu returns to the top, only on the
                            // second Enter.
                            Player.UseItemFromInv(Player.inventory[View.cursorLocation[1] + 1]);
                            View.cursorLocation[0] = 0;
                            View.cursorLocation[1] = 0;
                            View.currentMenu = " ";
                        }
                    }
                    break;
                case "take":
                    View.selectedMenu = View.itemMenu;
                    // Same bounds rule as attack, but the cursor goes back to top-menu row 1.
                    if (!worldMap[currentPosition.x, currentPosition.y].HasItems() || View.cursorLocation[1] > View.selectedMenu.Length - 1)
                    {
                        View.cursorLocation[0] = 0;
                        View.cursorLocation[1] = 1;
                        View.currentMenu = " ";
                    }
                    else
                    {
                        if (View.selectedMenu[View.cursorLocation[1]] == worldMap[currentPosition.x, currentPosition.y].inventory[View.cursorLocation[1]].name && View.cursorLocation[0] > 10)
                        {
                            // The item is added to the player before it is removed from the room.
                            // The room array is rebuilt from a list copy without that entry, so
                            // the remaining items each move up one row.
                            Player.AddItemToInv(worldMap[currentPosition.x, currentPosition.y].inventory[View.cursorLocation[1]]);

                            List<GameObj.InventoryItem> tempItemList = worldMap[currentPosition.x, currentPosition.y].inventory.ToList();
                            tempItemList.Remove(worldMap[currentPosition.x, currentPosition.y].inventory[View.cursorLocation[1]]);
                            worldMap[currentPosition.x, currentPosition.y].inventory = tempItemList.ToArray();

                            View.cursorLocation[0] = 0;
                            View.cursorLocation[1] = 0;
                            View.currentMenu = " ";
                        }
                    }
                    break;
                case "move":
                    // In move mode each arrow key is one step followed by a redraw. The loop ends
                    // on any non-arrow key, or returns " " at once on entering a room whose
                    // shortDis lower-cases to "portal", or one named exactly "Broken Portal" once
                    // Player.HasThreeQuest() is true. Those early returns leave currentMenu as
                    // "move" for the callers to test.
                    View.currentMenu = "move";
                    View.selectedMenu = View.move;
                    View.monsterMenu = null;
                    Update();
                    while (PlayerMove())
                    {
                        Update();

                        if (worldMap[currentPosition.x, currentPosition.y].shortDis.ToLower() == "portal")//testing load next map
                        {
                            return " ";
                        }

                        if (Player.HasThreeQuest() && worldMap[currentPosition.x, currentPosition.y].shortDis == "Broken Portal")
                        {
                            return " ";
                        }
                    }
                    // Leaving move mode with a non-arrow key puts the cursor back on the top menu.
                    View.cursorLocation[0] = 0;
                    View.cursorLocation[1] = 0;
                    View.currentMenu = " ";
                    Update();
                    break;
                case "inventory":
                    // With more than one slot, slot 0 is skipped and each listed item shows its
                    // count; with exactly one slot, slot 0 is shown without a count. Fields are
                    // joined with '|', and the equipped weapon, spell and armor are appended when
                    // their name is set.
                    if (Player.inventory.Length > 1)
                    {
                        string inventoryDescription = "";
                        for (int i = 1; i < Player.inventory.Length; i++)
                        {
                            inventoryDescription += Player.inventory[i].name + "     x" + Player.inventory[i].count + "|     " + Player.inventory[i].description + "|";
                        }
                        if (Player.weapon.name != null)
                        {
                            inventoryDescription += "Weapon: " + Player.weapon.name + "|     " + Player.weapon.description + "|";
                        }
                        if (Player.spell.name != null)
                        {
                            inventoryDescription += "Spell: " + Player.spell.name + "|     " + Player.spell.description + "|";
                        }
                        if (Player.armor.name != null)
                        {
                            inventoryDescription += "Armor: " + Player.armor.name + "|     " + Player.armor.description;
                        }
                        // The listing replaces the room's enterEvent text.
                        worldMap[currentPosition.x, currentPosition.y].enterEvent = inventoryDescription;
                    }
                    if (Player.inventory.Length == 1)
                    {
                        string inventoryDescription = "";
                        inventoryDescription += Player.inventory[0].name + "|     " + Player.inventory[0].description + "|";
                        if (Player.weapon.name != null)
                        {
                            inventoryDescription += "Weapon: " + Player.weapon.name + "|        " + Player.weapon.description + "|";
                        }
                        if (Player.spell.name != null)
                        {
                            inventoryDescription += "Spell: " + Player.spell.name + "|       " + Player.spell.description + "|";
                        }
                        if (Player.armor.name != null)
                        {
                            inventoryDescription += "Armor: " + Player.armor.name + "|       " + Player.armor.description;
                        }
                        worldMap[currentPosition.x, currentPosition.y].enterEvent = inventoryDescription;
                    }


                    View.cursorLocation[0] = 0;
                    View.cursorLocation[1] = 0;
                    View.currentMenu = " ";
                    // Waits for one key and discards it before returning to the caller, which
                    // redraws.
                    KeyPress();
                    break;
                default:
                    break;
            }//end of main menu switch
            return View.currentMenu;
        }//end PlayerMenuChoice

        /// <summary>
        /// Runs a fight against one monster until it dies, the player flees, or the player stands
        /// at 18,48. Each key is one turn, but only a melee or magic choice that goes through calls
        /// Attack, which also lets the monster strike back, so moving the cursor costs nothing. The
        /// text is rebuilt every turn and drawn with View.BuildFightDisplay while the fight goes
        /// on.
        /// </summary>
        public static void PlayerMenuFight(GameObj.Monster monster)
        {
            bool risingAction = true;
            while (risingAction)
            {
                string textResponse = "You are fighting " + monster.MonsterName() + "\n\n";

                switch (KeyPress())
                {
                    case "UpArrow":
                        View.cursorLocation[1]--;
                        if (View.cursorLocation[1] < 0)
                        {
                            View.cursorLocation[1] = 0;
                        }
                        break;
                    case "DownArrow":
                        View.cursorLocation[1]++;
                        // Down stops at the last combatMenu entry.
                        if (View.cursorLocation[1] >= View.combatMenu.Length)
                        {
                            View.cursorLocation[1]--;
                        }
                        break;
                    case "RightArrow":
                    case "Enter":
                        // The action is picked by the lower-cased name of the combat entry under
                        // the cursor; other entries do nothing but still reset the row below.
                        switch (View.combatMenu[View.cursorLocation[1]].ToLower())
                        {
                            case "melee":
                                // Melee needs an equipped weapon (name set). The armor's toHit is
                                // passed as the player's defense against the monster's answer.
                                if (Player.weapon.name != null)
                                {//to hit, dmg, ch_hit, shild.toHit
                                    textResponse += Attack(monster, Player.weapon.name, Player.weapon.effect.toHit, Player.weapon.effect.damage, Player.armor.effect.toHit);
                                }
                                break;
                            case "magic":
                                if (Player.spell.name != null)
                                {
                                    // The test is strictly less-than, so with manaCost 5 and
                                    // currentMP 5 the spell is refused. Mana is spent before the
                                    // roll, so a miss still costs it, while a refusal gives the
                                    // monster no attack.
                                    if(Player.spell.effect.manaCost < Player.currentMP)
                                    {
                                        Player.currentMP = Player.currentMP - Player.spell.effect.manaCost;
                                        textResponse += Attack(monster, Player.spell.name, Player.spell.effect.toHit, Player.spell.effect.damage, Player.armor.effect.toHit);
                                    }
                                    else
                                    {
                                        textResponse += "Not enough mana";
                                    }
                                    
                                }
                                break;
                            case "flee":
                                // Flee tries the neighbours in the order y+1, x+1, x-1, y-1 and
                                // moves into the first one whose shortDis is set; with none, the
                                // player stays put. Either way the fight ends.
                                if (worldMap[currentPosition.x, currentPosition.y+1].shortDis != null)
                                {
                                    currentPosition.y++;
                                }
                                else
                                {
                                    if (worldMap[currentPosition.x + 1, currentPosition.y].shortDis != null)
                                    {
                                        currentPosition.x++;
                                    }
                                    else
                                    {
                                        if (worldMap[currentPosition.x - 1, currentPosition.y].shortDis != null)
                                        {
                                            currentPosition.x--;
                                        }
                                        else
                                        {
                                            if (worldMap[currentPosition.x, currentPosition.y - 1].shortDis != null)
                                            {
                                                currentPosition.y--;
                                            }
                                        }
                                    }
                                }
                                View.cursorLocation[0] = 0;
                                View.cursorLocation[1] = 0;
                                View.currentMenu = " ";
                                risingAction = false;
                                break;
                            default:
                                break;
                        }
                        // Every Enter puts the row back on the first combat entry.
                        View.cursorLocation[1] = 0;
                        break;
                    // Left and Escape do nothing here; a fight can only be left by fleeing or by
                    // ending it.
                    case "LeftArrow":
                    case "Escape":
                        break;
                    default:
                        break;
                }

                textResponse += "\n\n\n" + monster.MonsterName() + " has " + monster.CurrentHP() + "hp of " + monster.TotalHP() + "hp";

                // 18,48 is the cell PlayerStart sets for the second map, so a fight there ends
                // after its first key. After a flee the fight screen is still drawn once if the
                // monster lives, and then the loop stops because risingAction is already false.
                if (!monster.IsAlive() || (currentPosition.x == 18 && currentPosition.y == 48))
                {
                    risingAction = false;
                }
                else
                {
                    View.BuildFightDisplay(textResponse);
                }
            }//end while(risingAction)
        }//end PlayerMenuFight

        /// <summary>
        /// Reads one key. An arrow tries a one-cell step, Up being y - 1 and Down y + 1, and
        /// returns true, undoing the step when the target cell's shortDis is null, so a blocked
        /// step also returns true. Any other key returns false and ends move mode.
        /// </summary>
        public static bool PlayerMove()
        {
            bool done = false;
            while (!done)
            {
                switch (KeyPress())
                {
                    case "UpArrow":
                        currentPosition.y--;
                        if (worldMap[currentPosition.x, currentPosition.y].shortDis == null)
                        {
                            currentPosition.y++;
                        }
                        return true;
                    case "DownArrow":
                        currentPosition.y++;
                        if (worldMap[currentPosition.x, currentPosition.y].shortDis == null)
                        {
                            currentPosition.y--;
                        }
                        return true;
                    case "RightArrow":
                        currentPosition.x++;
                        if (worldMap[currentPosition.x, currentPosition.y].shortDis == null)
                        {
                            currentPosition.x--;
                        }
                        return true;
                    case "LeftArrow":
                        currentPosition.x--;
                        if (worldMap[currentPosition.x, currentPosition.y].shortDis == null)
                        {
                            currentPosition.x++;
                        }
                        return true;
                    case "q":
                    case "Q":
                        done = true;
                        return false;
                    default:
                        return false;
                }//end main menu sub switch
            }//end main menu loop
            return true;
        }//end PlayerMove

        /// <summary>
        /// Builds the display before writing it out, so the output shows the state current at the
        /// call.
        /// </summary>
        static void Update()
        {
            View.BuildDisplay();
            View.OutputDisplay();
        }


        /// <summary>
        /// First map: loads RealWorld.txt, starts at 10,23 and redraws after each menu step.
        /// Entering a room whose shortDis lower-cases to "portal" moves the player to 18,48, waits
        /// for a key and returns. Returning on quit leaves View.currentMenu as "quit", which
        /// GameStart tests.
        /// </summary>
        static void PlayerStart()
        {
            worldMap = Tools.RoomInput(GetFromFile("RealWorld.txt"));
            currentPosition = new PlayerPos(10, 23);

            Update();
            while (PlayerMenuChoice() != "quit")
            {
                Update();


                if (worldMap[currentPosition.x, currentPosition.y].shortDis.ToLower() == "portal")//testing load next map
                {
                    currentPosition = new PlayerPos(18, 48);
                    KeyPress();
                    return;
                }
            }
        }
        /// <summary>
        /// The last map; the game ends on quit or once a room's enter event reads exactly "Thank
        /// you for playing". Each other menu step is followed by a redraw and a wait for a key.
        /// </summary>
        static void BackHome()
        {
            // Loads RealWorld2.txt and restarts at 10,23, replacing the map and the position from
            // the second map.
            bool quit = false;
            worldMap = Tools.RoomInput(GetFromFile("RealWorld2.txt"));
            currentPosition = new PlayerPos(10, 23);


            Update();
            while (!quit)
            {
                quit = PlayerMenuChoice() == "quit";

                // The test is exact and case-sensitive. It runs before the quit flag is used, so
                // reaching the closing text ends the game even on a quit step.
                if (worldMap[currentPosition.x, currentPosition.y].enterEvent == "Thank you for playing")
                {
                    Update();
                    KeyPress();
                    return;
                }
                Update();
                KeyPress();
            }
        }

        /// <summary>
        /// Order matters: the first map, then the second map keeping the 18,48 position set on
        /// leaving the first, then the home map. Quitting any map ends the game.
        /// </summary>
        public static void GameStart()
        {
            // If PlayerStart returns without a quit, the player reached a portal, and the next map
            // keeps the position it set, 18,48.
            PlayerStart();
            if (View.currentMenu == "quit") return;
            // Unlike the other two maps, this one is loaded here and gets no new start position.
            worldMap = Tools.RoomInput(GetFromFile("OtherWorld.txt"));
            Update();
            while (PlayerMenuChoice() != "quit")
            {
                Update();

                // Repeats the test made inside move mode, because PlayerMenuChoice returns " "
                // rather than "quit" there and this loop would otherwise go on.
                if (Player.HasThreeQuest() && worldMap[currentPosition.x, currentPosition.y].shortDis == "Broken Portal")
                {
                    break;
                }
            }
            // Leaving through the portal leaves currentMenu as "move", set in move mode, so only a
            // real quit stops the game here.
            if (View.currentMenu == "quit") return;
            BackHome();
        }

        /// <summary>
        /// One exchange: the player rolls against the monster with no defense, then the monster
        /// answers with a randomly chosen attack rolled against playerDefense, even if the first
        /// blow killed it. Damage goes through enemy.Damage and Player.Damage, and the returned
        /// text reports both rolls.
        /// </summary>
        public static string Attack(GameObj.Monster enemy, string name, int toHit, int damage, int playerDefense)
        {
            string text = "You attack " + enemy.MonsterName() + " with " + name + " and ";
            if (CheckHit(toHit, 0) == "hit")
            {
                text += "hits dealing " + damage + ".";
                enemy.Damage(damage);
            }
            else
            {
                text += "miss.";
            }

            // For a Length of 1 or more, RandNum gives 0 to Length - 1, so the guard only changes
            // values outside that range. Example: three attacks give an index of 0, 1 or 2.
            int randA = RandNum(enemy.attacks.Length);
            if (randA < 0 || randA == enemy.attacks.Length)
            {
                randA = 0;
            }


            text += "\n" + enemy.MonsterName() + " attacks you with " + enemy.attacks[randA].name + " and ";
            if (CheckHit(enemy.attacks[randA].hitChance, playerDefense) == "hit")
            {
                text += "hits dealing " + enemy.attacks[randA].damage + ".";
                Player.Damage(enemy.attacks[randA].damage);
            }
            else
            {
                text += "misses.";
            }

            return text;
        }
        /// <summary>
        /// A hit is a roll from 0 to 99 that is below toHit - defense. Example: toHit 60 and
        /// defense 20 hit on rolls 0 to 39, a 40 percent chance. A difference of 0 or less never
        /// hits and one of 100 or more always does. Returns the strings "hit" or "miss" that Attack
        /// compares against.
        /// </summary>
        public static string CheckHit(int toHit, int defense)
        {
            if (RandNum(100) < toHit - defense)
            {
                return "hit";
            }
            return "miss";
        }

        /// <summary>
        /// Random.Next(upTo) gives 0 to upTo - 1, and 0 when upTo is 0; a negative upTo throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int RandNum(int upTo)
        {
            return r.Next(upTo);
        }
    }//end Tools class
}//end name space
