using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mapmaker_for_txt_adventure
{
	class Program
	{
		/// <summary>
		/// Only cells whose character matches one of the tested letters become rooms. 'X' has no
		/// branch, so it produces no entry, and matching is case-sensitive.
		/// </summary>
		static void Main(string[] args)
		{
			string[] map = new string[18]
			{
				//Prepopulated map with square dimentions for centering purposes.
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXGXXGXXXXXXGXXXXXXXXXXXXGXXXXXXXXXXXXX",
				"XXXXXXSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSXXXXXX",
				"XXXXXXRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRXXXXXX",
				"XXXXXXRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRXXXXXX",
				"XXXXXXSSSSSSSSSSSSSSSSSYSSSSSSSSSSSSSSSSSSSSXXXXXX",
				"XXXXXXXXXXXXXXXXXGXXXXXXXXXGXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX",
				"XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX"
			};
			//Map image made up of x, Y, C, R, S, S sets acts as a mask for rooms, roads, portals, and walls.
			List<string> textToWrite = new List<string>();
			//List set up to store information being generated for editing. Translation from mask for rooms to data file for the game engine.
			for (int i = 0; i < map.Length; i++)
			{
				//Loops to read through the characters from the mask every line.
				for (int j = 0; j < map[i].Length; j++)
				{
					//Loops to read through the individual characters on each line from the mask.
					if (map[i][j] == ' ')
					{
						//Blank space
						textToWrite.Add("Room");
						// The location is zero-based row then column, so the 'G' at index 13 of
						// row 6 is written as "Loc:6,13". Other cells produce identical lines
						// here, so every entry shares this five-line layout.
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Short Description Goes here.");
						textToWrite.Add("Long: Long Description goes here.");
						// The empty line ends the entry and separates it from the next one in the
						// file.
						textToWrite.Add("");
					}
					if (map[i][j] == 'Y')
					{
						//Your Car
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Your Car");
						textToWrite.Add("Long: Player Start.");
						textToWrite.Add("");
					}
					// No cell in the current map uses 'T', 'B', 'O', 'I', 'C', 'D', 'P' or a
					// space, so these branches add nothing unless the grid changes.
					if (map[i][j] == 'T')
					{
						//Trees
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Forest");
						textToWrite.Add("Long: Forest Area.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'B')
					{
						//Trees2
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Forest objective room");
						textToWrite.Add("Long: Forest Area.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'O')
					{
						//Trees3
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Tower");
						textToWrite.Add("Long: Tower Area.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'I')
					{
						//Trees4
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Winding Path Objective Room");
						textToWrite.Add("Long: A Winding path.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'C')
					{
						//Cave
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Dark Cave");
						textToWrite.Add("Long: A Dark Cave, Spooky.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'D')
					{
						//Cave2
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Dark Cave objective room");
						textToWrite.Add("Long: A Dark Cave, Spooky.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'S')
					{
						//Sidewalk 
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Sidewalk");
						textToWrite.Add("Long: A cracked and slightly damp sidewalk.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'R')
					{
						//ROAD
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Road");
						textToWrite.Add("Long: An empty stretch of road. Keep an eye out for cars.");
						textToWrite.Add("");
					}
					if (map[i][j] == 'P')
					{
						//Portal
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: Portal");
						// The '|' characters are written to the file literally, like the rest of
						// the text.
						textToWrite.Add("Long: As you step into this slice of nowhere a brilliant blue portal| opens up. Your blinded by the light and when your|vision clears you are somewhere else. ");
						textToWrite.Add("");
					}
					// Each cell holds one character, so the separate ifs can never add two entries
					// for the same cell. Entries are emitted in row-major order.
					if (map[i][j] == 'G')
					{
						//The Grass
						textToWrite.Add("Room");
						textToWrite.Add("Loc:" + i + "," + j);
						textToWrite.Add("Short: A patch of grass");
						textToWrite.Add("Long: A patch of grass surrounded by dense forest.");
						textToWrite.Add("");
					}
				}
			}
			//Once strings are all generated, it will be written to file.
			StreamWriter rooms = null;
			try
			{
				// The relative name resolves against the current working directory, and this
				// StreamWriter constructor replaces any existing file there.
				rooms = new StreamWriter("rooms.txt");
			}
			catch (Exception e)
			{
				Console.WriteLine("ERROR: File 'rooms.txt' could not be written.");
				Console.WriteLine("Problem: " + e.Message);
				// Returning here means nothing is written when the file cannot be opened. The
				// generated entries are discarded.
				return;
			}

			for (int i = 0; i < textToWrite.Count; i++)
			{
				// Each entry is passed as an argument to "{0}", so braces inside the text are
				// written as-is rather than read as format items.
				rooms.WriteLine("{0}", textToWrite.ElementAt(i));
			}
			//Loops through the integers until the textToWrite Count is satisfied.
			rooms.Close();
			//Make sure to close the file to ensure the correct exporting of the file.
		}
	}
}
