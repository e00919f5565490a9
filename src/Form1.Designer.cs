namespace CyraRel
{
    internal partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button SettingsBtn;
        private System.Windows.Forms.Button InstallBtn;
        private System.Windows.Forms.Button UninstallBtn;

        private void InitializeComponent()
        {
            this.SettingsBtn = new System.Windows.Forms.Button();
            this.InstallBtn = new System.Windows.Forms.Button();
            this.UninstallBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.SettingsBtn.Location = new System.Drawing.Point(12, 124);
            this.SettingsBtn.Size = new System.Drawing.Size(120, 30);
            this.SettingsBtn.Text = "Settings";
            this.InstallBtn.Location = new System.Drawing.Point(140, 124);
            this.InstallBtn.Size = new System.Drawing.Size(120, 30);
            this.InstallBtn.Text = "Install";
            this.UninstallBtn.Location = new System.Drawing.Point(268, 124);
            this.UninstallBtn.Size = new System.Drawing.Size(120, 30);
            this.UninstallBtn.Text = "Uninstall";
            this.ClientSize = new System.Drawing.Size(400, 166);
            this.Controls.Add(this.SettingsBtn);
            this.Controls.Add(this.InstallBtn);
            this.Controls.Add(this.UninstallBtn);
            this.Text = "CyraRel";
            this.ResumeLayout(false);
        }
    }
}
