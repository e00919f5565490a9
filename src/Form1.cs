/*
 * Paints a topmost setup window whose buttons depend on whether a launcher file exists in the user
 * profile, and draws an animated bubble over a banner. AnimateBubbleAsync advances the shared
 * bubbleFrame counter and calls Refresh, and OnPaint then draws that frame's image. Action runs
 * the uninstaller or the installer depending on its string.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CyraRel
{
    internal partial class Form1 : Form
    {
        /// <summary>
        /// Index of the bubble image to draw, cycled 0 through 10 by AnimateBubbleAsync and read by
        /// OnPaint.
        /// </summary>
        private int bubbleFrame;
        public Form1()
        {
            InitializeComponent();
            Load += async (s, e) => await AnimateBubbleAsync();
            InstallBtn.Click += async (s, e) => await Action(InstallBtn.Text);
            UninstallBtn.Click += async (s, e) => await Action(UninstallBtn.Text);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Without the launcher file only install is offered, so settings and uninstall are
            // hidden.
            if (!File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher")))
            {
                SettingsBtn.Visible = false;
                UninstallBtn.Visible = false;
            }
            InstallBtn.Text = File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher")) ? "Update" : "Install";

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // Banner is stretched to the form width at a fixed 112 pixel height.
            using var background = new Bitmap($"{AppDomain.CurrentDomain.BaseDirectory}background.png");
            e.Graphics.DrawImage(background, 0, 0, Width, 112);

            // A missing frame is skipped; AnimateBubbleAsync waits for it.
            if (!File.Exists($"{AppDomain.CurrentDomain.BaseDirectory}/Images/bubble{bubbleFrame}.png")) return;
            using var bubble = new Bitmap($"{AppDomain.CurrentDomain.BaseDirectory}/Images/bubble{bubbleFrame}.png");
            // Centers the frame horizontally, e.g. form width 400 and bubble width 100 give x =
            // 150.
            e.Graphics.DrawImage(bubble, Width / 2 - bubble.Width / 2, 0);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;
                createParams.ExStyle |= 0x00000008; // WS_EX_TOPMOST
                return createParams;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private async Task AnimateBubbleAsync()
        {
            while (true)
            {
                // If the current frame's image is missing, wait and retry the same frame without
                // advancing.
                using (var bubble = File.Exists($"{AppDomain.CurrentDomain.BaseDirectory}/Images/bubble{bubbleFrame}.png") ? new Bitmap($"{AppDomain.CurrentDomain.BaseDirectory}/Images/bubble{bubbleFrame}.png") : null)
                {
                    if (bubble == null)
                    {
                        await Task.Delay(2000); // Wait for 2 sec before retrying
                        continue;
                    }
                }

                // Frames step 70 ms apart; after frame 10 the counter resets to 0 and pauses 5
                // seconds before the repaint.
                if (bubbleFrame < 10)
                {
                    bubbleFrame++;
                    await Task.Delay(70);  // Wait for 70 ms
                }
                else
                {
                    bubbleFrame = 0;
                    await Task.Delay(5000); // Wait for 5 sec
                }
                Refresh();
            }
        }

        private async Task Action(string action)
        {
            // Only the exact string "Uninstall" runs the uninstaller; any other value runs the
            // installer.
            if(action == "Uninstall")
            {
                await new Uninstaller().RunAsync();
                return;
            }

            await new Installer().RunAsync();
        }
    }
}
