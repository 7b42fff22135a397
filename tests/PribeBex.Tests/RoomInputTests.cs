/*
 * Parses one hand-written room block with Tools.RoomInput and checks where each key lands:
 * location, texts, one item of each slot, and one spawned monster with its talk and attack. The
 * rat is then killed on a map holding only this room, to show that its loot entry parses into a
 * full item.
 */
using PribeBex;
using Xunit;

namespace PribeBex.Tests
{
    public class RoomInputTests
    {
        [Fact]
        public void EveryFieldOfABlockLandsWhereTheGameReadsIt()
        {
            // Lines are joined with CRLF and the block ends in two empty lines. Loc gives the map
            // indices, and Long keeps its | unchanged. Item fields split by commas and effect
            // parts by semicolons. Inside Spawn each level nests one deeper: monster fields by
            // commas, sub fields by semicolons, and loot effect parts by #.
            string file = string.Join("\r\n",
                "Room",
                "Loc: 12,34",
                "Short: Hall",
                "Long: A long hall.|It goes on.",
                "Event: The door slams.",
                "Item: N:Sword,D:Sharp,E:H:60;D:5,T:weapon",
                "Item: N:Zap,D:A spark,E:H:70;D:8;M:4,T:spell",
                "Item: N:Vest,D:Leather,E:H:10,T:armor",
                "Item: N:Tonic,D:Heals,E:S:hp;B:25,T:potion",
                "Item: N:Key,D:Brass,T:quest",
                "Spawn:Name:Rat,HP:12,State:Angry,AtkOK:no,Talk:InS:Angry;Say:Squeak;Out:Calm,Attk:N:Bite;H:30;D:3,Loot:N:Tail;D:Long;E:S:mp#B:5;T:potion",
                "",
                "");

            GameObj.Room room = Tools.RoomInput(file)[12, 34];

            Assert.Equal("Hall", room.shortDis);
            Assert.Equal("A long hall.|It goes on.", room.longDis);
            Assert.Equal("The door slams.", room.enterEvent);

            Assert.Equal(new[] { "Sword", "Zap", "Vest", "Tonic", "Key" }, System.Array.ConvertAll(room.inventory, i => i.name));
            Assert.Equal(new[] { "weapon", "spell", "armor", "potion", "quest" }, System.Array.ConvertAll(room.inventory, i => i.slot));
            Assert.Equal("Sharp", room.inventory[0].description);
            Assert.Equal((60, 5), (room.inventory[0].effect.toHit, room.inventory[0].effect.damage));
            Assert.Equal((70, 8, 4), (room.inventory[1].effect.toHit, room.inventory[1].effect.damage, room.inventory[1].effect.manaCost));
            Assert.Equal(10, room.inventory[2].effect.toHit);
            Assert.Equal(("hp", 25), (room.inventory[3].effect.stat, room.inventory[3].effect.statBonus));
            // The Key line has no E: part yet still parses, with a count of 1.
            Assert.Equal(1, room.inventory[4].count);

            GameObj.Monster rat = Assert.Single(room.monsterList);
            Assert.Equal("Rat", rat.MonsterName());
            Assert.Equal(12, rat.TotalHP());
            Assert.Equal("Angry", rat.State());
            Assert.False(rat.Attackable());
            GameObj.Attack bite = Assert.Single(rat.attacks);
            Assert.Equal(("Bite", 30, 3), (bite.name, bite.hitChance, bite.damage));
            Assert.Equal("Squeak", rat.Talk());
            Assert.Equal("Calm", rat.State());

            Tools.worldMap = new GameObj.Room[150, 150];
            Tools.worldMap[12, 34] = room;
            Tools.currentPosition = new Tools.PlayerPos(12, 34);
            rat.Damage(12);
            // The room already held five items, so the tail dropped by killing the rat at its full
            // 12 HP lands at index 5.
            GameObj.InventoryItem tail = Tools.worldMap[12, 34].inventory[5];
            Assert.Equal(("Tail", "Long", "potion"), (tail.name, tail.description, tail.slot));
            Assert.Equal(("mp", 5), (tail.effect.stat, tail.effect.statBonus));
        }
    }
}
