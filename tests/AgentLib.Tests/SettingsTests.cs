using AgentLib;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AgentLib.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SqlSettingsAreSavedAndReadBackWithThePasswordEncrypted()
        {
            var saved = (Helper.RegPath, Helper.ServerName, Helper.UserName, Helper.Password, Helper.DbName);
            Helper.RegPath = @"Software\Microsoft\VelvaLixSettingsTest\";
            Helper.ServerName = "127.0.0.1,14330";
            Helper.UserName = "agent";
            Helper.Password = "Gizli.123";
            Helper.DbName = "Obdaren";
            Helper.SetSqlSettings();

            // Blanking first means the asserted values can only come from the registry.
            Helper.ServerName = Helper.UserName = Helper.Password = Helper.DbName = "";
            Helper.GetSqlSettings();

            Assert.Equal("127.0.0.1,14330", Helper.ServerName);
            Assert.Equal("agent", Helper.UserName);
            Assert.Equal("Gizli.123", Helper.Password);
            Assert.Equal("Obdaren", Helper.DbName);
            // Reads the raw value from the 64-bit HKLM view: it must differ from the clear text
            // and decrypt back to it.
            var stored = (string)RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                .OpenSubKey(Helper.RegPath).GetValue("Password");
            Assert.NotEqual("Gizli.123", stored);
            Assert.Equal("Gizli.123", Helper.DecryptString(stored));
            (Helper.RegPath, Helper.ServerName, Helper.UserName, Helper.Password, Helper.DbName) = saved;
        }
    }
}
