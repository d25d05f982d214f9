/*
 * Runs Form1's message loop until the program exits.
 */
using System;
using System.Windows.Forms;

namespace WifiLocations
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
