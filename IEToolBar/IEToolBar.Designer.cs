namespace IEToolBar
{
    partial class IEToolBar
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IEToolBar));
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btnHome = new System.Windows.Forms.ToolStripButton();
            this.lbCompAndChannel = new System.Windows.Forms.ToolStripLabel();
            this.lbSplit = new System.Windows.Forms.ToolStripLabel();
            this.btnSubmit = new System.Windows.Forms.ToolStripButton();
            this.btnSubForGB = new System.Windows.Forms.ToolStripButton();
            this.btnSubmit_All = new System.Windows.Forms.ToolStripButton();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.btnMng = new System.Windows.Forms.ToolStripButton();
            this.lbUser = new System.Windows.Forms.ToolStripLabel();
            this.lbVersion = new System.Windows.Forms.ToolStripLabel();
            this.btnMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnClearHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRestoreConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.btnInternetOption = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRunScript = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnGotoWorkWindow = new System.Windows.Forms.ToolStripLabel();
            this.toolBar.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.BackColor = System.Drawing.Color.White;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnHome,
            this.lbCompAndChannel,
            this.lbSplit,
            this.btnSubmit,
            this.btnSubForGB,
            this.btnSubmit_All,
            this.btnHelp,
            this.btnMng,
            this.lbUser,
            this.lbVersion,
            this.btnMenu});
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolBar.Size = new System.Drawing.Size(800, 32);
            this.toolBar.Stretch = true;
            this.toolBar.TabIndex = 14;
            this.toolBar.Text = "toolStrip1";
            this.toolBar.Resize += new System.EventHandler(this.toolBar_Resize);
            // 
            // btnHome
            // 
            this.btnHome.Image = global::IEToolBar.Properties.Resources.home;
            this.btnHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHome.Margin = new System.Windows.Forms.Padding(5, 1, 10, 2);
            this.btnHome.Name = "btnHome";
            this.btnHome.Size = new System.Drawing.Size(52, 29);
            this.btnHome.Text = "主页";
            this.btnHome.ToolTipText = "当前保险公司主页";
            this.btnHome.Click += new System.EventHandler(this.btnHome_Click);
            // 
            // lbCompAndChannel
            // 
            this.lbCompAndChannel.ActiveLinkColor = System.Drawing.Color.DimGray;
            this.lbCompAndChannel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbCompAndChannel.Image = global::IEToolBar.Properties.Resources.menu_block;
            this.lbCompAndChannel.IsLink = true;
            this.lbCompAndChannel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lbCompAndChannel.LinkColor = System.Drawing.SystemColors.ControlText;
            this.lbCompAndChannel.Name = "lbCompAndChannel";
            this.lbCompAndChannel.Size = new System.Drawing.Size(60, 29);
            this.lbCompAndChannel.Text = "未选择";
            this.lbCompAndChannel.ToolTipText = "点击可切换保险公司";
            this.lbCompAndChannel.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.lbCompAndChannel.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // lbSplit
            // 
            this.lbSplit.AutoSize = false;
            this.lbSplit.Name = "lbSplit";
            this.lbSplit.Size = new System.Drawing.Size(20, 33);
            // 
            // btnSubmit
            // 
            this.btnSubmit.BackColor = System.Drawing.Color.White;
            this.btnSubmit.Image = ((System.Drawing.Image)(resources.GetObject("btnSubmit.Image")));
            this.btnSubmit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSubmit.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSubmit.Size = new System.Drawing.Size(76, 29);
            this.btnSubmit.Text = "上传数据";
            this.btnSubmit.ToolTipText = "上传保单数据";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnSubForGB
            // 
            this.btnSubForGB.BackColor = System.Drawing.Color.White;
            this.btnSubForGB.Image = global::IEToolBar.Properties.Resources.submit_gb;
            this.btnSubForGB.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSubForGB.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnSubForGB.Name = "btnSubForGB";
            this.btnSubForGB.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSubForGB.Size = new System.Drawing.Size(76, 29);
            this.btnSubForGB.Text = "共保上传";
            this.btnSubForGB.ToolTipText = "同时上传商业险和交强险";
            this.btnSubForGB.Click += new System.EventHandler(this.btnSubForGB_Click);
            // 
            // btnSubmit_All
            // 
            this.btnSubmit_All.BackColor = System.Drawing.Color.White;
            this.btnSubmit_All.Image = global::IEToolBar.Properties.Resources.submit_All;
            this.btnSubmit_All.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSubmit_All.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnSubmit_All.Name = "btnSubmit_All";
            this.btnSubmit_All.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSubmit_All.Size = new System.Drawing.Size(76, 29);
            this.btnSubmit_All.Text = "批量上传";
            this.btnSubmit_All.ToolTipText = "同时上传商业险和交强险";
            this.btnSubmit_All.Visible = false;
            this.btnSubmit_All.Click += new System.EventHandler(this.btnSubmit_All_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.BackColor = System.Drawing.Color.White;
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnHelp.Size = new System.Drawing.Size(76, 29);
            this.btnHelp.Text = "使用帮助";
            this.btnHelp.ToolTipText = "使用使用帮助";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnMng
            // 
            this.btnMng.BackColor = System.Drawing.Color.White;
            this.btnMng.Image = global::IEToolBar.Properties.Resources.mng;
            this.btnMng.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMng.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnMng.Name = "btnMng";
            this.btnMng.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnMng.Size = new System.Drawing.Size(76, 29);
            this.btnMng.Text = "账户管理";
            this.btnMng.ToolTipText = "管理保险公司的账号信息等";
            this.btnMng.Click += new System.EventHandler(this.btnMng_Click);
            // 
            // lbUser
            // 
            this.lbUser.Image = global::IEToolBar.Properties.Resources.loginUser;
            this.lbUser.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.lbUser.Name = "lbUser";
            this.lbUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbUser.Size = new System.Drawing.Size(84, 29);
            this.lbUser.Text = "用户未登录";
            // 
            // lbVersion
            // 
            this.lbVersion.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbVersion.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.lbVersion.Name = "lbVersion";
            this.lbVersion.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbVersion.Size = new System.Drawing.Size(68, 29);
            this.lbVersion.Text = "出单工作台";
            this.lbVersion.Click += new System.EventHandler(this.lbVersion_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnClearHistory,
            this.btnRestoreConfig,
            this.btnInternetOption,
            this.btnRunScript});
            this.btnMenu.Image = global::IEToolBar.Properties.Resources.menu;
            this.btnMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMenu.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.ShowDropDownArrow = false;
            this.btnMenu.Size = new System.Drawing.Size(20, 29);
            this.btnMenu.Text = "设置";
            // 
            // btnClearHistory
            // 
            this.btnClearHistory.Name = "btnClearHistory";
            this.btnClearHistory.Size = new System.Drawing.Size(149, 22);
            this.btnClearHistory.Text = "删除缓存";
            this.btnClearHistory.Click += new System.EventHandler(this.cleanIECache_Click);
            // 
            // btnRestoreConfig
            // 
            this.btnRestoreConfig.Name = "btnRestoreConfig";
            this.btnRestoreConfig.Size = new System.Drawing.Size(149, 22);
            this.btnRestoreConfig.Text = "清除默认";
            this.btnRestoreConfig.Click += new System.EventHandler(this.restore_Click);
            // 
            // btnInternetOption
            // 
            this.btnInternetOption.Name = "btnInternetOption";
            this.btnInternetOption.Size = new System.Drawing.Size(149, 22);
            this.btnInternetOption.Text = "Internet 选项";
            this.btnInternetOption.Click += new System.EventHandler(this.internetOption_Click);
            // 
            // btnRunScript
            // 
            this.btnRunScript.Name = "btnRunScript";
            this.btnRunScript.Size = new System.Drawing.Size(149, 22);
            this.btnRunScript.Text = "运行脚本";
            this.btnRunScript.Visible = false;
            this.btnRunScript.Click += new System.EventHandler(this.btnRunScript_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.BackColor = System.Drawing.Color.White;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnGotoWorkWindow});
            this.toolStrip.Location = new System.Drawing.Point(0, 32);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStrip.Size = new System.Drawing.Size(800, 32);
            this.toolStrip.Stretch = true;
            this.toolStrip.TabIndex = 15;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnGotoWorkWindow
            // 
            this.btnGotoWorkWindow.ActiveLinkColor = System.Drawing.Color.DimGray;
            this.btnGotoWorkWindow.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnGotoWorkWindow.IsLink = true;
            this.btnGotoWorkWindow.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.btnGotoWorkWindow.LinkColor = System.Drawing.SystemColors.ControlText;
            this.btnGotoWorkWindow.Name = "btnGotoWorkWindow";
            this.btnGotoWorkWindow.Size = new System.Drawing.Size(80, 29);
            this.btnGotoWorkWindow.Text = "进入出单系统";
            this.btnGotoWorkWindow.ToolTipText = "点击进入出单系统";
            this.btnGotoWorkWindow.Visible = false;
            this.btnGotoWorkWindow.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            this.btnGotoWorkWindow.Click += new System.EventHandler(this.btnGotoWorkWindow_Click);
            // 
            // IEToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.toolBar);
            this.Name = "IEToolBar";
            this.Size = new System.Drawing.Size(800, 125);
            this.Load += new System.EventHandler(this.IEToolBar_Load);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripLabel lbCompAndChannel;
        private System.Windows.Forms.ToolStripLabel lbSplit;
        private System.Windows.Forms.ToolStripButton btnSubmit;
        private System.Windows.Forms.ToolStripButton btnSubForGB;
        private System.Windows.Forms.ToolStripButton btnSubmit_All;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripButton btnMng;
        private System.Windows.Forms.ToolStripLabel lbUser;
        private System.Windows.Forms.ToolStripLabel lbVersion;
        private System.Windows.Forms.ToolStripDropDownButton btnMenu;
        private System.Windows.Forms.ToolStripMenuItem btnClearHistory;
        private System.Windows.Forms.ToolStripMenuItem btnRestoreConfig;
        private System.Windows.Forms.ToolStripMenuItem btnInternetOption;
        private System.Windows.Forms.ToolStripMenuItem btnRunScript;
        private System.Windows.Forms.ToolStripButton btnHome;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripLabel btnGotoWorkWindow;
    }
}
