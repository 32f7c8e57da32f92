// The start of the app on this machine, in place of Android's MainActivity.
using System;
using System.IO;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.Setup(Path.Combine(AppContext.BaseDirectory, "properties.json"));
            Console.WriteLine("The app's start joins in the start issue.");
        }
    }
}
