/*
 * Runs the built Mapmaker program in a new temporary folder and parses the rooms.txt it writes
 * there with Tools.RoomInput. It then checks the room at 10,23 and that an unset cell has no short
 * description.
 */
using System;
using System.Diagnostics;
using System.IO;
using PribeBex;
using Xunit;

// Tools.worldMap, Tools.currentPosition and Player are static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PribeBex.Tests
{
    public class MapmakerTests
    {
        [Fact]
        public void MapmakerWritesRoomsTheGameReads()
        {
            // The folder is new and empty, so the rooms.txt read below can only come from this
            // run.
            string folder = Directory.CreateTempSubdirectory().FullName;
            var start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Mapmaker.dll"));
            using (Process mapmaker = Process.Start(start))
            {
                mapmaker.WaitForExit();
                // A nonzero exit code fails the test before the file is read.
                Assert.Equal(0, mapmaker.ExitCode);
            }

            GameObj.Room[,] rooms = Tools.RoomInput(File.ReadAllText(Path.Combine(folder, "rooms.txt")));
            Directory.Delete(folder, true);

            Assert.Equal("Your Car", rooms[10, 23].shortDis);
            Assert.Equal("Player Start.", rooms[10, 23].longDis);
            Assert.Null(rooms[0, 0].shortDis);
        }
    }
}
