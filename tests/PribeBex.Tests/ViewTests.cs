/*
 * Captures what View writes to the console and checks the screen layout line by line. It covers
 * the enter event on the first draw and the room afterwards, breaks at | and wrapping past 63
 * columns, one row per monster, the item line, and the map and position readout.
 */
using System;
using System.IO;
using PribeBex;
using Xunit;
using static PribeBex.GameObj;

namespace PribeBex.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Console.Out is restored in finally even if drawing throws, so later tests still write to
        /// the real console. With no argument, the room screen is drawn.
        /// </summary>
        static string[] Draw(Action build = null)
        {
            TextWriter old = Console.Out;
            var screen = new StringWriter();
            Console.SetOut(screen);
            try { (build ?? View.BuildDisplay)(); }
            finally { Console.SetOut(old); }
            return screen.ToString().Split('\n');
        }

        // The text on a screen row between the left border and the description's right border.
        static string Row(string[] screen, int row) => screen[row].Substring(1, 63).TrimEnd();

        [Fact]
        public void TheEnterEventShowsOnceThenTheRoomItsMapAndThePositionAreDrawn()
        {
            var troll = new Monster("Troll", 40, new Attack[0], "Angry");
            var sword = new InventoryItem("Sword", "Sharp", new ItemEffect("relic"), "weapon");
            Tools.worldMap = new Room[150, 150];
            Tools.worldMap[20, 30] = new Room("Hall", "A long hall.|It goes on.", new[] { troll }, "The door slams.", new[] { sword });
            Tools.worldMap[21, 30] = new Room("Yard", "A yard.", new Monster[0], "", new InventoryItem[0]);
            Tools.currentPosition = new Tools.PlayerPos(20, 30);

            // On the first draw of a room with an enter event, the event shows in the description
            // area and the long description row stays blank.
            string[] first = Draw();
            Assert.Equal(25, first.Length);
            Assert.Equal("The door slams.", Row(first, 1));
            Assert.Equal("", Row(first, 3));

            // Drawing the same room again shows the short description on row 1, then the long one
            // split at | over rows 3 and 4, then the monster rows.
            string[] second = Draw();
            Assert.Equal("Hall", Row(second, 1));
            Assert.Equal("A long hall.", Row(second, 3));
            Assert.Equal("It goes on.", Row(second, 4));
            Assert.Equal("Troll is here Angry", Row(second, 5));
            Assert.Equal("A Sword is here.", Row(second, 7).Trim());
            // The map and the X:20 Y:30 readout sit at fixed columns to the right of the
            // description border.
            Assert.Equal("X@ ", second[7].Substring(71, 3));
            Assert.Equal("X:20 Y:30", second[14].Substring(61, 9));
        }

        [Fact]
        public void LinesLongerThan63ColumnsWrapAndEachMonsterHasItsOwnRow()
        {
            string text = "This hall is so long that its one line of text runs on past the right edge.";
            var monsters = new[] { new Monster("Troll", 40, new Attack[0], "Angry"), new Monster("Imp", 5, new Attack[0], "Sly") };
            Tools.worldMap = new Room[150, 150];
            Tools.worldMap[20, 30] = new Room("Hall", text, monsters, text, new InventoryItem[0]);
            Tools.currentPosition = new Tools.PlayerPos(20, 30);

            string[] eventScreen = Draw();
            // A line longer than 63 columns breaks at exactly 63, with the rest on the next row.
            // The same wrap holds on the event, room and fight screens.
            Assert.Equal(text.Substring(0, 63), Row(eventScreen, 1));
            Assert.Equal(text.Substring(63), Row(eventScreen, 2));

            string[] room = Draw();
            Assert.Equal(text.Substring(0, 63), Row(room, 3));
            Assert.Equal(text.Substring(63), Row(room, 4));
            Assert.Equal("Troll is here Angry", Row(room, 5));
            Assert.Equal("Imp is here Sly", Row(room, 6));

            // The fight text's first line and the blank line made by the two \n characters take
            // rows 1 and 2, so the wrapped text starts on row 3.
            string[] fight = Draw(() => View.BuildFightDisplay("You are fighting Troll\n\n" + text));
            Assert.Equal(text.Substring(0, 63), Row(fight, 3));
            Assert.Equal(text.Substring(63), Row(fight, 4));
        }
    }
}
