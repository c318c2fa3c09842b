// Stand-in for Windows' rundll32.exe, through which the band opens a control panel
// ("shell32.dll,Control_RunDLL inetcpl.cpl"): shows which panel it was asked to open and does
// nothing else.
using System.Windows.Forms;

namespace rundll32
{
    class Program
    {
        static void Main(string[] args)
        {
            MessageBox.Show(string.Join(" ", args), "rundll32");
        }
    }
}
