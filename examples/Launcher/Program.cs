// Stand-in for the native launcher: opens the workbench through the COM entry
// (CppInterface.Csharp.RunCSharp) on the address given, with a logged-in InsuranceClientX running.
using System;

namespace Launcher
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            new CppInterface.Csharp().RunCSharp(args.Length > 0 ? args[0] : "about:blank");
        }
    }
}
