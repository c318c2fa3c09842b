/*
 * Exposes a COM entry point that opens a form modally, passing the caller's string argument to it.
 */
using System;

namespace CppInterface
{
    [System.Runtime.InteropServices.Guid("6D643B00-3490-4769-AAA9-1321E42811F6")]
    public interface ICsharp
    {
        [System.Runtime.InteropServices.DispId(1)]
        void RunCSharp(string args);
    }

    /// <summary>
    /// With no class interface generated, COM clients reach this class only through ICsharp.
    /// </summary>
    [System.Runtime.InteropServices.Guid("32482889-93AA-4EDA-8FD7-79877EF6F022")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Csharp : ICsharp
    {
        public void RunCSharp(string args)
        {
            InsuranceBrowserLib.MainForm form = new InsuranceBrowserLib.MainForm(args);
            // ShowDialog blocks, so RunCSharp returns only after the form closes.
            form.ShowDialog();
            form.Dispose();
        }
    }
}
