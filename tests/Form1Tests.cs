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
        File.Delete(Launcher);
        form = new Form1();
    }

    public void Dispose() => form.Dispose();

    private T Field<T>(string name) => (T)typeof(Form1).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);

    private static string Read(string path)
    {
        try { return File.ReadAllText(path); } catch (IOException) { return null; }
    }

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
        Until(() => Read(Launcher) == Read(AppDomain.CurrentDomain.BaseDirectory + "SOLRITRA-Launcher"));
        Until(() => Field<Button>("InstallBtn").Text == "Update");
    }

    [Fact]
    public void UpdateReplacesLauncherAndUninstallRemovesIt()
    {
        File.WriteAllText(Launcher, "old");
        form.Show();
        Until(() => Field<Button>("InstallBtn").Text == "Update");
        Assert.True(Field<Button>("SettingsBtn").Visible);
        Field<Button>("InstallBtn").PerformClick();
        Until(() => Read(Launcher) == Read(AppDomain.CurrentDomain.BaseDirectory + "SOLRITRA-Launcher"));
        Field<Button>("UninstallBtn").PerformClick();
        Until(() => !File.Exists(Launcher));
        Until(() => !Field<Button>("UninstallBtn").Visible && Field<Button>("InstallBtn").Text == "Install");
    }

    [Fact]
    public void AnimationRepaintsAndStepsFramesToTenThenWrapsToZero()
    {
        form.Show();
        Until(() => Field<int>("bubbleFrame") == 3);
        File.WriteAllText(Launcher, "");
        Until(() => Field<Button>("InstallBtn").Text == "Update");
        Until(() => Field<int>("bubbleFrame") == 10);
        Until(() => Field<int>("bubbleFrame") == 0);
    }
}
