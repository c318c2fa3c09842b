// Stand-in for ALSAVIA.WinFormUI's tabbed forms: ZFormMdi hosts ZFormChild forms as tabs, with a
// tab strip drawn from each child's TabHeader; a click on a tab activates its child (OnFormActive),
// the × on a tab closes it. OpaqueLayer covers a control with a half-transparent layer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ALSAVIA.WinFormUI
{
    public class TabHeader
    {
        public enum WebPageState
        {
            Normal,
            Downloading,
            Complete
        }

        public WebPageState PageState { get; set; }
    }

    public class ZFormChild : Form
    {
        public ZFormChild()
        {
            TabHeader = new TabHeader();
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
        }

        public TabHeader TabHeader { get; private set; }

        /// <summary>
        /// 承载本窗体的标签窗口
        /// </summary>
        public ZFormMdi MdiForm { get; internal set; }

        public event Action OnFormActive;

        internal void RaiseFormActive()
        {
            if (OnFormActive != null)
                OnFormActive();
        }
    }

    public class ZFormMdi : Form
    {
        private const int TabWidth = 180;
        private readonly List<ZFormChild> children = new List<ZFormChild>();
        private readonly Panel strip = new Panel { Dock = DockStyle.Top, Height = 28, BackColor = Color.FromArgb(222, 232, 246) };
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };

        public ZFormMdi()
        {
            Controls.Add(content);
            Controls.Add(strip);
            strip.Paint += paintStrip;
            strip.MouseClick += clickStrip;
        }

        /// <summary>
        /// 当前标签的窗体
        /// </summary>
        public ZFormChild ActiveChild { get; private set; }

        /// <summary>
        /// 新增标签并激活它
        /// </summary>
        public void AddTableForm(ZFormChild form)
        {
            form.MdiForm = this;
            children.Add(form);
            content.Controls.Add(form);
            form.TextChanged += (s, e) => strip.Invalidate();
            form.FormClosed += (s, e) =>
            {
                int index = children.IndexOf(form);
                children.Remove(form);
                content.Controls.Remove(form);
                if (ActiveChild == form)
                {
                    ActiveChild = null;
                    if (children.Count > 0)
                        Activate(children[Math.Min(index, children.Count - 1)]);
                }
                strip.Invalidate();
            };
            form.Show();
            Activate(form);
        }

        public void Activate(ZFormChild form)
        {
            ActiveChild = form;
            form.BringToFront();
            strip.Invalidate();
            form.RaiseFormActive();
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            strip.Invalidate();
        }

        private void paintStrip(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < children.Count; i++)
            {
                Rectangle tab = new Rectangle(i * TabWidth + 2, 3, TabWidth - 4, strip.Height - 3);
                bool active = children[i] == ActiveChild;
                using (Brush brush = new SolidBrush(active ? Color.White : Color.FromArgb(196, 212, 236)))
                    e.Graphics.FillRectangle(brush, tab);
                string text = (children[i].TabHeader.PageState == TabHeader.WebPageState.Downloading ? "◌ " : "") + children[i].Text;
                TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(tab.X + 4, tab.Y, tab.Width - 24, tab.Height), Color.Black,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
                TextRenderer.DrawText(e.Graphics, "×", Font, new Rectangle(tab.Right - 20, tab.Y, 20, tab.Height), Color.DimGray, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }
        }

        private void clickStrip(object sender, MouseEventArgs e)
        {
            int index = e.X / TabWidth;
            if (index >= children.Count)
                return;
            if (e.X % TabWidth > TabWidth - 22)
                children[index].Close();
            else
                Activate(children[index]);
        }
    }

    public class OpaqueLayer : Control
    {
        private readonly int alpha;
        private readonly bool showLoadingImage;

        public OpaqueLayer(int alpha, bool showLoadingImage)
        {
            this.alpha = alpha;
            this.showLoadingImage = showLoadingImage;
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(Color.FromArgb(alpha, Color.Black)))
                e.Graphics.FillRectangle(brush, ClientRectangle);
            if (showLoadingImage)
                TextRenderer.DrawText(e.Graphics, "正在处理...", Font, ClientRectangle, Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
