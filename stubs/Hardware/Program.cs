// Stand-in for Hardware.exe, which the client runs to read this machine's hardware id: prints
// the machine id that the system keeps in /etc/machine-id.
using System;
using System.IO;

namespace Hardware
{
    class Program
    {
        static void Main()
        {
            Console.WriteLine(File.ReadAllText("/etc/machine-id").Trim());
        }
    }
}
