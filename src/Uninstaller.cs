/*
 * Removes the launcher file from the user profile.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace CyraRel
{
    internal class Uninstaller
    {
        public Task RunAsync() => Task.Run(() => File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SOLRITRA-Launcher")));
    }
}
