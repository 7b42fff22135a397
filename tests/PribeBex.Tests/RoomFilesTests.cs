/*
 * Loads the room files copied beside the tests and checks that a play through can be done. It
 * looks for the car and a portal in the first world, and in the other world a lone non-attackable,
 * talking monster in the tower. With every attackable monster killed, it expects exactly three
 * distinct quest items there and one Broken Portal. It also expects a closing line in the return
 * world.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PribeBex;
using Xunit;
using static PribeBex.GameObj;

namespace PribeBex.Tests
{
    public class RoomFilesTests
    {
        static Room[,] Load(string name)
        {
            return Tools.RoomInput(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name)));
        }

        /// <summary>
        /// Yields the coordinates of every cell on a 150 by 150 grid whose short description is
        /// set.
        /// </summary>
        static IEnumerable<(int x, int y)> Cells(Room[,] map)
        {
            for (int x = 0; x < 150; x++)
                for (int y = 0; y < 150; y++)
                    if (map[x, y].shortDis != null)
                        yield return (x, y);
        }

        [Fact]
        public void TheShippedFilesHoldThePlayThrough()
        {
            Room[,] real = Load("RealWorld.txt");
            Assert.Equal("Your Car", real[10, 23].shortDis);
            Assert.Equal("portal", real[11, 27].shortDis.ToLower());

            Tools.worldMap = Load("OtherWorld.txt");
            Room tower = Tools.worldMap[18, 48];
            Assert.Equal("Tower", tower.shortDis);
            Assert.False(Assert.Single(tower.monsterList).Attackable());
            Assert.NotEqual("", Assert.Single(tower.monsterList).Talk());

            List<(int x, int y)> rooms = Cells(Tools.worldMap).ToList();
            // Fought monsters drop their loot where they stand.
            foreach ((int x, int y) in rooms)
            {
                // Damage drops loot at currentPosition, so moving there first puts each kill's
                // drops in its own room and not in the last room visited.
                Tools.currentPosition = new Tools.PlayerPos(x, y);
                foreach (Monster monster in Tools.worldMap[x, y].monsterList.Where(m => m.Attackable()))
                    monster.Damage(monster.TotalHP());
            }
            List<string> quests = rooms.SelectMany(c => Tools.worldMap[c.x, c.y].inventory)
                .Where(i => i.slot == "quest").Select(i => i.name).ToList();
            Assert.Equal(3, quests.Distinct().Count());
            Assert.Single(rooms, c => Tools.worldMap[c.x, c.y].shortDis == "Broken Portal");

            Room[,] home = Load("RealWorld2.txt");
            Assert.NotNull(home[10, 23].shortDis);
            Assert.Contains(Cells(home).SelectMany(c => home[c.x, c.y].monsterList), m => m.Talk() == "Thank you for playing");
        }
    }
}
