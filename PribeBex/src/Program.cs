/*
 * Starts the game by handing control to Tools.GameStart.
 */
using PribeBex;

namespace PribeBex
{
     class Program
    {
        static void Main(string[] args)
        {
            Tools.GameStart();
        }
    }
}
