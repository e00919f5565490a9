using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyraRel;
using Xunit;

public class Form1Tests : IDisposable
{
    private static readonly string Launcher = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher");
    private readonly Form1 form;

    public Form1Tests()
    {
        WindowsFormsSynchronizationContext.AutoInstall = false;
        File.Delete(Launcher);
        form = new Form1();
    }

    public void Dispose() => form.Dispose();

    private T Field<T>(string name) => (T)typeof(Form1).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);

    private static async Task Until(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.ElapsedMilliseconds < 5000, "timed out");
            await Task.Delay(20);
        }
    }

    [Fact]
    public async Task StartWithoutLauncherOffersOnlyInstall()
    {
        form.Show();
        await Until(() => !Field<Button>("UninstallBtn").Visible);
        Assert.False(Field<Button>("SettingsBtn").Visible);
        Assert.Equal("Install", Field<Button>("InstallBtn").Text);
        Assert.True(Field<Button>("InstallBtn").Visible);
    }

    [Fact]
    public async Task InstallPutsLauncherInProfileAndRelabelsUpdate()
    {
        form.Show();
        Field<Button>("InstallBtn").PerformClick();
        await Until(() => File.Exists(Launcher));
        Assert.Equal(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "SOLRITRA-Launcher"), File.ReadAllText(Launcher));
        await Until(() => Field<Button>("InstallBtn").Text == "Update");
    }

    [Fact]
    public async Task UpdateReplacesLauncherAndUninstallRemovesIt()
    {
        File.WriteAllText(Launcher, "old");
        form.Show();
        await Until(() => Field<Button>("InstallBtn").Text == "Update");
        Assert.True(Field<Button>("SettingsBtn").Visible);
        Field<Button>("InstallBtn").PerformClick();
        await Until(() => File.ReadAllText(Launcher) != "old");
        Field<Button>("UninstallBtn").PerformClick();
        await Until(() => !File.Exists(Launcher));
        await Until(() => !Field<Button>("UninstallBtn").Visible && Field<Button>("InstallBtn").Text == "Install");
    }

    [Fact]
    public async Task AnimationStepsFramesToTenThenWrapsToZero()
    {
        form.Show();
        await Until(() => Field<int>("bubbleFrame") == 10);
        await Until(() => Field<int>("bubbleFrame") == 0);
    }
}
