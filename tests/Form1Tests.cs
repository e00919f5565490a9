/*
 * Tests drive a real Form1 and read its private buttons and bubbleFrame counter through
 * reflection, since those fields are not public. Each test starts with no launcher in the user
 * profile and disposes the form afterwards. Until keeps the message loop pumping, so the form's
 * background work and UI updates can finish before a check runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CyraRel;
using Xunit;

public class Form1Tests : IDisposable
{
    private static readonly string Launcher = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher");
    private readonly Form1 form;

    public Form1Tests()
    {
        // File.Delete does not throw when the file is missing, so the first run starts cleanly.
        File.Delete(Launcher);
        form = new Form1();
    }

    public void Dispose() => form.Dispose();

    /// <summary>
    /// The name must match a private instance field exactly, or GetField returns null and GetValue
    /// throws.
    /// </summary>
    private T Field<T>(string name) => (T)typeof(Form1).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);

    // Compares lengths alone, since a read that is open while Mono's File.Copy opens the launcher makes the copy fail.
    private static bool Installed() => File.Exists(Launcher) && new FileInfo(Launcher).Length == new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "SOLRITRA-Launcher").Length;

    /// <summary>
    /// Polls the condition while calling DoEvents, so work queued on this UI thread still runs, and
    /// fails the test after 10 seconds.
    /// </summary>
    private static void Until(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < 10000, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void StartWithoutLauncherOffersOnlyInstall()
    {
        form.Show();
        Until(() => !Field<Button>("UninstallBtn").Visible);
        Assert.False(Field<Button>("SettingsBtn").Visible);
        Assert.Equal("Install", Field<Button>("InstallBtn").Text);
        Assert.True(Field<Button>("InstallBtn").Visible);
    }

    [Fact]
    public void InstallPutsLauncherInProfileAndRelabelsUpdate()
    {
        form.Show();
        Field<Button>("InstallBtn").PerformClick();
        Until(Installed);
        Until(() => Field<Button>("InstallBtn").Text == "Update");
    }

    [Fact]
    public void UpdateReplacesLauncherAndUninstallRemovesIt()
    {
        // The three-byte "old" file differs in length from the shipped launcher, so Installed
        // stays false until the update has really copied over it.
        File.WriteAllText(Launcher, "old");
        form.Show();
        Until(() => Field<Button>("InstallBtn").Text == "Update");
        Assert.True(Field<Button>("SettingsBtn").Visible);
        Field<Button>("InstallBtn").PerformClick();
        Until(Installed);
        Field<Button>("UninstallBtn").PerformClick();
        Until(() => !File.Exists(Launcher));
        Until(() => !Field<Button>("UninstallBtn").Visible && Field<Button>("InstallBtn").Text == "Install");
    }

    [Fact]
    public void AnimationRepaintsAndStepsFramesToTenThenWrapsToZero()
    {
        var frame = AppDomain.CurrentDomain.BaseDirectory + "Images/bubble5.png";
        Exception painted = null;
        ThreadExceptionEventHandler record = (s, e) => painted = e.Exception;
        Application.ThreadException += record;
        // Hiding frame 5's image checks that painting a missing frame raises no exception on the
        // UI thread.
        File.Move(frame, frame + ".gone");
        try
        {
            form.Show();
            Until(() => Field<int>("bubbleFrame") == 3);
            File.WriteAllText(Launcher, "");
            Until(() => Field<Button>("InstallBtn").Text == "Update");
            Until(() => Field<int>("bubbleFrame") == 5);
            var clock = Stopwatch.StartNew();
            Until(() => clock.ElapsedMilliseconds > 300);
            Assert.Null(painted);
        }
        finally
        {
            Application.ThreadException -= record;
            // Restoring the image in finally keeps it available for later runs even if an
            // assertion failed.
            File.Move(frame + ".gone", frame);
        }
        Until(() => Field<int>("bubbleFrame") == 10);
        Until(() => Field<int>("bubbleFrame") == 0);
    }
}
