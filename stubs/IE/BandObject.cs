// Stand-in for Internet Explorer's band object base class: a control that IE places in its
// toolbar area and hands the browser it belongs to (Explorer) before showing it.
using System.Windows.Forms;

namespace SHDocVw
{
    public class BandObject : UserControl
    {
        public WebBrowserClass Explorer { get; set; }
    }
}
