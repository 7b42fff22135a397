/*
 * Draws the whole text-mode screen into one 80-by-25 character buffer and writes it to the console
 * in a single pass. BuildDisplay and BuildFightDisplay fill the buffer region by region, then call
 * OutputDisplay. The regions are a starred border, a map of the area around the player at the top
 * right, a description or combat text area at the top left, and below them a menu with the cursor
 * and stats. Each region is first laid out in its own array and then copied into display at a
 * fixed offset. The public menu fields are only read here, while a tile's enter event is cleared
 * after it is shown.
 */
using PribeBex;
using System;
using System.Text;

namespace PribeBex
{
class View
{

	static char[,] display = new char[80, 25];//The array of all characters
	static char[,] menu = new char[78, 8];//Menu characters
	static char[,] description = new char[63, 13];//Description area
	static char[,] map = new char[13, 13]; //Map area

	/// <summary>
	/// A single space means no column. BuildMenu draws selectedMenu only when currentMenu differs
	/// from " ", and thirdMenu only when subMenu does.
	/// </summary>
	public static string currentMenu = " ", subMenu = " ";
	public static string[] thirdMenu = new string[0];
	public static string[] selectedMenu = new string[0];
	/// <summary>
	/// Cursor position as {column, row} inside the menu area. Column 0 sits left of the basic menu,
	/// 10 left of the second column and 20 left of the third.
	/// </summary>
	public static int[] cursorLocation = new int[] { 0, 0 };
	public static string[] basicMenu = new string[] { "Interact", "Take", "Use", "Attack", "Move", "Inventory" }; //The basic menu
	public static string[] combatMenu = new string[] { "Melee", "Magic", "Flee" }; //The combat menu
	public static string[] itemMenu;
	public static string[] backpack;
	public static string[] monsterMenu;
	public static string[] move = new string[] { "Press an arrow Key to move in a direction.", "   Press Any Other Key to access Menu.    " }; //The derivative menu

	private static void BuildBorder()//Border
	{
		for (int x = 0; x < 80; x++)
		{for (int y = 0; y < 25; y++)
			{
				// Row 13 separates the top areas from the menu. Above it, column 65 splits the
				// description area from the map.
				if (x == 0 || x == 79 || y == 0 || y == 24 || y == 13 || (x == 65 && y < 13) )
					{display[x,y] = '*';}
				else {display[x,y] = ' ';}
			}
		}
	}

	private static void BuildMenu()//Menu
	{
		int ML1 = 1; int ML2 = 11; int ML3 = 21; int statsX = 60;//The x locations of the 3 sub menus

		char cursor = '>'; //The cursor

		// Stats sit at column 60 of the menu. For example, "HP: 100/100" fills columns 60–70,
		// within the 76 columns that are copied out.
		string stat1 = "X:" + Tools.currentPosition.x + " Y:" + Tools.currentPosition.y;
		string stat2 = "HP: " + Player.currentHP + "/" + Player.totalHP;
		string stat3 = "MP: " + Player.currentMP + "/" + Player.totalMP;

		for (int x = 0; x < 76; x++) //Clean up the menu
		{ for (int y = 0; y < 6; y++)
			{
				menu[x, y] = ' ';
			}
		}

		for (int y = 0; y < 6; y++)//the full comannd
		{ for (int x = 0; x < 76; x++)
			{
				// Every text write goes to a column to the right of x. Text for this cell was
				// therefore written in earlier passes, and the cursor, written now, stays visible
				// over it.
				if (cursorLocation[0] == x && cursorLocation[1] == y) { menu[x, y] = cursor; } //The cursor

				if ( basicMenu.Length > y) {if (basicMenu[y].Length > x) { menu[x + ML1, y] = basicMenu[y][x]; } } //The basic menu

				if (currentMenu != " ") { if ( selectedMenu != null ) { if (y < selectedMenu.Length) { if (selectedMenu[y] != null) { if (selectedMenu[y].Length > x) { menu[x + ML2, y] = selectedMenu[y][x]; } } } } }//The drill down menu

				if (subMenu != " ") { if (thirdMenu != null) { if (y < thirdMenu.Length) { if (thirdMenu[y].Length > x) { menu[x + ML3, y] = thirdMenu[y][x]; } } } }//The 3rd menu

				if (y == 0) { if (x < stat1.Length) { menu[x + statsX, y] = stat1[x]; } }
				if (y == 1) { if (x < stat2.Length) { menu[x + statsX, y] = stat2[x]; } }
				if (y == 2) { if (x < stat3.Length) { menu[x + statsX, y] = stat3[x]; } }
			}
		}
		// Menu rows 0–5 land on display rows 14–19, one column in from the border.
		for (int x = 0; x < 76; x++)
		{ for (int y = 0; y < 6;y++ )
			{ display[x+1, y+14] = menu[x, y]; }
		}
	}

	private static void BuildDescription()//Description
	{
		string shortDescription = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].shortDis;//has the short description
		string longDescription = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].longDis;//has the long description
		string enterMessage = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].enterEvent;//hus the enter message

		for (int x = 0; x < 63; x++)//Erases the old description
		{ for (int y = 0; y < 12; y++)
			{
				description[x, y] = ' ';
			}
		}

		// An enter event replaces the normal description. A '|' starts a new line, and text wraps
		// after 63 characters.
		if (enterMessage != "")//Overides description with enter event
		{
			int ELine = 0;
			int ECharacter = 0;

			for (int eChar = 0;eChar < enterMessage.Length;eChar++)
			{
				if (enterMessage[eChar] == '|') { ELine++; ECharacter = -1; }
				else { description[ECharacter, ELine] = enterMessage[eChar]; }

				ECharacter++;
				if (ECharacter > 62) { ECharacter = 0; ELine++; }

				if (ELine == 11)
				{
					string pleasePress = "                        Please Press any key for the next page";
					for (int line = 0; line < pleasePress.Length; line++)
					{
						description[line, ELine] = pleasePress[line];
					}
					ELine = 0;
					for (int x = 0; x < 63; x++)
					{for (int y = 0; y < 12;y++ )
						{
							display[x + 1, y + 1] = description[x, y];
						}
					}
					OutputDisplay();
					Tools.KeyPress();
					for (int x = 0; x < 63; x++)//Erases the old description
					{ for (int y = 0; y < 12; y++)
						{
							description[x, y] = ' ';
						}
					}
					enterMessage = enterMessage.Remove(0,eChar);
					eChar = 0;
				}
			}
			for (int x = 0; x < 63; x++)
			{ for (int y = 0; y < 12; y++)
				{
					display[x + 1, y + 1] = description[x, y];
				}
			}
			// Clearing the event means it is shown on the first visit only, and later visits show
			// the normal description.
			Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].enterEvent = "";
		}
		else //short description
		{
			// The normal view puts the title on row 0 and the long description from row 2, then
			// one row per monster and one per item.
			for (int y = 0; y < 12; y++)
			{
				if (y == 0)//title
				{for (int x = 0; x < shortDescription.Length;x++)
					{
						description[x, y] = shortDescription[x];
					}
				}
				if (y == 2)//description
				{
					int character = 0;
					for (int x = 0; x < longDescription.Length; x++)
					{
						// A '|' in the long description starts a new row. The outer y is advanced
						// directly, so the later sections follow the text.
						if (longDescription[x] == '|') { y++; character = -1; }
						else { description[character, y] = longDescription[x]; }

						character++;
						if (character > 62) { character = 0; y++; }
					}
					y++;

					if (Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].HasMonsters())
					{
						for (int m = 0; m < Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].monsterList.Length; m++)
						{
							if (m > 0) { y++; }//each monster on its own row
							if (Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].monsterList[m].IsAlive())
							{
								string states = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].monsterList[m].MonsterName();
								states = states + " is here " + Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].monsterList[m].State();
								for (int c = 0; c < states.Length; c++)
								{
									description[c, y] = states[c];
								}
							}
							else
							{
								string death = Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].monsterList[m].MonsterName();
								death = death + "'s corpse is here.";
								for (int c = 0; c < death.Length; c++)
								{
									description[c, y] = death[c];
								}
							}
						}
					}
					y++;

					if (Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].HasItems())
					{
						for (int i = 0; i < Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].inventory.Length; i++)
						{
								// The leading '|' moves each item to a new row and is skipped. So
								// "|A Sword is here." prints "A Sword is here." starting at column
								// 1.
								string items = "|A " + Tools.worldMap[Tools.currentPosition.x, Tools.currentPosition.y].inventory[i].name + " is here.";

								for (int c = 0; c < items.Length; c++)
								{
									if (items[c] == '|') {
										y++;
										c++;
									}
									description[c, y] = items[c];
								}

						}
					}
				}
			}
		}

		// Only rows 0–11 are copied, filling display rows 1–12 above the separator.
		for (int x = 0; x < 63; x++)
		{for (int y = 0; y < 12; y++)
			{
				display[x + 1, y + 1] = description[x, y];
			}
		}
	}

	private static void BuildMap()//Map area
	{

		// Cells off the world are never scanned, so they stay 'X' (blocked). Near the edge the
		// counts start past the window's columns and rows that lie off the world.
		for (int x = 0; x < 13; x++)
		{for (int y = 0; y < 13; y++)
			{ map[x, y] = 'X'; }
		}
		// For example, at x = 2 the window covers world columns -4 to 8. mapX starts at 4, so
		// columns 0–3 stay 'X' and world column 0 lands in column 4.
		int mapX = Math.Max(0, 6 - Tools.currentPosition.x);
		// Scans world coordinates 0–149, but only tiles within 6 of the player are drawn. mapX and
		// mapY advance only on those tiles, so they track the position inside the window.
		for (int x = 0; x < 150; x++)
		{
			int mapY = Math.Max(0, 6 - Tools.currentPosition.y);
			for (int y = 0; y < 150;y++ )
			{
				if (x >= Tools.currentPosition.x - 6 && x <= Tools.currentPosition.x + 6 &&//If is incurent map X
					y >= Tools.currentPosition.y - 6 && y <= Tools.currentPosition.y + 6)//If is incurent map Y
				{

					// A tile with no short description counts as blocked and is drawn as 'X'.
					if (Tools.worldMap[x, y].shortDis == null)
						map[mapX, mapY] = 'X';
					else
						map[mapX, mapY] = ' ';

					// The centre cell (6,6) holds the player and is marked '@' once the player's
					// own tile has been drawn as open.
					if (map[6, 6] == ' ')
						map[6, 6] = '@';
					
					if (mapY < 12 && y >= Tools.currentPosition.y - 6 && y <= Tools.currentPosition.y + 6)//12x12 on the display
						mapY++;
					}
			}
			if (mapX < 12 && x >= Tools.currentPosition.x - 6 && x <= Tools.currentPosition.x + 6)//12x12 on the display
				mapX++;
		}

		// Only 12 of the 13 columns and rows are copied, into display columns 66–77 and rows 1–12,
		// so the window's last column and row are not shown.
		for (int x = 0; x < 12;x++)
		{for (int y = 0; y < 12; y++)
			{
				display[x + 66, y + 1] = map[x, y];//Puts the 12x12 on the display
			}
		}
	}

	/// <summary>
	/// Combat text uses '\n' as its line break, unlike the '|' of room text, and wraps after 63
	/// characters.
	/// </summary>
	public static void BuildFight (string combatText){

		for (int x = 0; x < 63; x++)//Erases the old description
		{
			for (int y = 0; y < 13; y++)
			{
				description[x, y] = ' ';
			}
		}

		int line = 0;
		int character = 0;
		for (int x = 0; x < combatText.Length; x++)
		{
			if (combatText[x] == '\n') { line++; character = -1; }
			else { description[character, line] = combatText[x]; }

			character++;
			if (character > 62) { character = 0; line++; }
		}

		for (int x = 0; x < 63; x++)
		{
			for (int y = 0; y < 12; y++)
			{
				display[x + 1, y + 1] = description[x, y];
			}
		}
	}

	/// <summary>
	/// The combat screen puts the fight text where the room description normally goes, and the menu
	/// is drawn after it.
	/// </summary>
	public static void BuildFightDisplay(string combatText)
	{
		BuildBorder();//First the border

		BuildMap();//Second the map

		BuildFight(combatText);//Third the description

		BuildMenu();//Fourth the menu

		OutputDisplay();
	}

	/// <summary>
	/// The description is built last because an enter event longer than one page calls
	/// OutputDisplay itself. The border, map and menu must already be in the buffer for those
	/// pages.
	/// </summary>
	public static void BuildDisplay()
	{

		BuildBorder();//First the border

		BuildMap();//Second the map

		BuildMenu();//Third the menu

		BuildDescription();//fourth the description

		OutputDisplay();
	}

	public static void OutputDisplay()
	{
		// Window width is set only on Windows, to 81 columns, one more than a buffer row.
		if (OperatingSystem.IsWindows()) Console.WindowWidth = 81;
		Console.CursorVisible = false;

		StringBuilder sb = new StringBuilder();

		for (int y = 0; y < 25;y++)
		{
			for (int x = 0; x < 80; x++)
			{
				sb.Append(display[x, y]);
			}
			// No newline follows the last row.
			if (y < 24) sb.Append("\n");
		}

		Console.Write(sb.ToString());

		// Moving the cursor back to the top-left makes the next frame overwrite this one in place.
		Console.SetCursorPosition(0, 0);
	}
}
}
