/*
 * Puts the launcher file shipped beside the program into the user profile, replacing an older one.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace CyraRel
{
    internal class Installer
    {
        public Task RunAsync() => Task.Run(() => File.Copy($"{AppDomain.CurrentDomain.BaseDirectory}SOLRITRA-Launcher", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher"), true));
    }
}
