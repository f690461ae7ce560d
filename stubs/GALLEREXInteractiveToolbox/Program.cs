// A plain stand-in for the GALLEREX Interactive Toolbox, the document camera's viewer program: the
// program and the camera are not here. It says so, then runs until it is killed (End EIT).
using System;
using System.Threading;

namespace GALLEREXInteractiveToolbox
{
    internal static class Program
    {
        private static void Main()
        {
            Console.WriteLine("Stand-in for the GALLEREX Interactive Toolbox: running until killed.");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
