namespace InsuranceClient
{
    partial class Login
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.label3 = new System.Windows.Forms.Label();
            this.lbStatus = new System.Windows.Forms.Label();
            this.tbCompCode = new ALSAVIA.WinFormUI.ZTextBoxEx();
            this.pbClose = new System.Windows.Forms.PictureBox();
            this.tbUserName = new ALSAVIA.WinFormUI.ZTextBoxEx();
            this.tbPassword = new ALSAVIA.WinFormUI.ZTextBoxEx();
            this.btnLogin = new ALSAVIA.WinFormUI.ZButton();
            this.pbDrop = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnCheckNetwork = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRepair = new System.Windows.Forms.ToolStripMenuItem();
            this.btnServerSetting = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDrop)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(68, 149);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 12);
            this.label3.TabIndex = 1;
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(5, 292);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(371, 24);
            this.lbStatus.TabIndex = 18;
            // 
            // tbCompCode
            // 
            this.tbCompCode.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbCompCode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbCompCode.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbCompCode.Image = global::InsuranceClient.Properties.Resources.cord;
            this.tbCompCode.Location = new System.Drawing.Point(47, 77);
            this.tbCompCode.Name = "tbCompCode";
            this.tbCompCode.ShowClose = true;
            this.tbCompCode.Size = new System.Drawing.Size(285, 33);
            this.tbCompCode.TabIndex = 20;
            this.tbCompCode.WaterText = "公司代码";
            // 
            // pbClose
            // 
            this.pbClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbClose.BackColor = System.Drawing.Color.Transparent;
            this.pbClose.BackgroundImage = global::InsuranceClient.Properties.Resources.close_bt;
            this.pbClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbClose.Location = new System.Drawing.Point(331, 0);
            this.pbClose.Name = "pbClose";
            this.pbClose.Size = new System.Drawing.Size(46, 49);
            this.pbClose.TabIndex = 21;
            this.pbClose.TabStop = false;
            this.pbClose.Click += new System.EventHandler(this.pbClose_Click);
            this.pbClose.MouseEnter += new System.EventHandler(this.pbClose_MouseEnter);
            this.pbClose.MouseLeave += new System.EventHandler(this.pbClose_MouseLeave);
            // 
            // tbUserName
            // 
            this.tbUserName.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbUserName.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbUserName.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbUserName.Image = global::InsuranceClient.Properties.Resources.user;
            this.tbUserName.Location = new System.Drawing.Point(47, 133);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.ShowClose = true;
            this.tbUserName.Size = new System.Drawing.Size(285, 34);
            this.tbUserName.TabIndex = 22;
            this.tbUserName.WaterText = "用户名";
            // 
            // tbPassword
            // 
            this.tbPassword.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbPassword.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tbPassword.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbPassword.Image = global::InsuranceClient.Properties.Resources.password;
            this.tbPassword.Location = new System.Drawing.Point(47, 190);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '●';
            this.tbPassword.ShowClose = true;
            this.tbPassword.Size = new System.Drawing.Size(285, 33);
            this.tbPassword.TabIndex = 23;
            this.tbPassword.UseSystemPasswordChar = true;
            this.tbPassword.WaterText = "密码";
            // 
            // btnLogin
            // 
            this.btnLogin.BackColorHover = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(148)))), ((int)(((byte)(222)))));
            this.btnLogin.BackColorMouseDown = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(71)))), ((int)(((byte)(141)))));
            this.btnLogin.BackColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(103)))), ((int)(((byte)(200)))));
            this.btnLogin.BorderColorFocus = System.Drawing.Color.Transparent;
            this.btnLogin.BorderColorNormal = System.Drawing.Color.Transparent;
            this.btnLogin.Font = new System.Drawing.Font("微软雅黑", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnLogin.ForeColor = System.Drawing.Color.White;
            this.btnLogin.Location = new System.Drawing.Point(124, 248);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(120, 40);
            this.btnLogin.TabIndex = 24;
            this.btnLogin.Text = "登  录";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // pbDrop
            // 
            this.pbDrop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDrop.BackColor = System.Drawing.Color.Transparent;
            this.pbDrop.BackgroundImage = global::InsuranceClient.Properties.Resources.more_normal;
            this.pbDrop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbDrop.Location = new System.Drawing.Point(286, 0);
            this.pbDrop.Name = "pbDrop";
            this.pbDrop.Size = new System.Drawing.Size(46, 49);
            this.pbDrop.TabIndex = 21;
            this.pbDrop.TabStop = false;
            this.pbDrop.Click += new System.EventHandler(this.pbDrop_Click);
            this.pbDrop.MouseEnter += new System.EventHandler(this.pbDrop_MouseEnter);
            this.pbDrop.MouseLeave += new System.EventHandler(this.pbDrop_MouseLeave);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckNetwork,
            this.btnRepair,
            this.btnServerSetting});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(137, 70);
            // 
            // btnCheckNetwork
            // 
            this.btnCheckNetwork.Name = "btnCheckNetwork";
            this.btnCheckNetwork.Size = new System.Drawing.Size(136, 22);
            this.btnCheckNetwork.Text = "检查网络";
            this.btnCheckNetwork.Click += new System.EventHandler(this.btnCheckNetwork_Click);
            // 
            // btnRepair
            // 
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(136, 22);
            this.btnRepair.Text = "尝试修复";
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // btnServerSetting
            // 
            this.btnServerSetting.Name = "btnServerSetting";
            this.btnServerSetting.Size = new System.Drawing.Size(136, 22);
            this.btnServerSetting.Text = "服务器设置";
            this.btnServerSetting.Visible = false;
            this.btnServerSetting.Click += new System.EventHandler(this.btnServerSetting_Click);
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CaptionColorEnd = System.Drawing.Color.FromArgb(((int)(((byte)(23)))), ((int)(((byte)(98)))), ((int)(((byte)(197)))));
            this.CaptionColorStart = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(146)))), ((int)(((byte)(229)))));
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CaptionHeight = 50;
            this.CaptionTextColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(380, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.pbDrop);
            this.Controls.Add(this.pbClose);
            this.Controls.Add(this.tbCompCode);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.label3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Login";
            this.Padding = new System.Windows.Forms.Padding(0, 51, 0, 0);
            this.Resizable = false;
            this.ShowIconOnCaptionon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "  保险应用服务平台";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Login_FormClosing);
            this.Load += new System.EventHandler(this.Login_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Login_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pbClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDrop)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbStatus;
        private ALSAVIA.WinFormUI.ZTextBoxEx tbCompCode;
        private System.Windows.Forms.PictureBox pbClose;
        private ALSAVIA.WinFormUI.ZTextBoxEx tbUserName;
        private ALSAVIA.WinFormUI.ZTextBoxEx tbPassword;
        private ALSAVIA.WinFormUI.ZButton btnLogin;
        private System.Windows.Forms.PictureBox pbDrop;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem btnCheckNetwork;
        private System.Windows.Forms.ToolStripMenuItem btnRepair;
        private System.Windows.Forms.ToolStripMenuItem btnServerSetting;
    }
}
