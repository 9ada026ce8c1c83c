/*
 * Starts the desktop application: it sets a Turkish culture, loads SQL, logo, service settings and
 * parameters, then picks a service instance number before opening the main form. The number comes
 * from the first argument, or falls back to "1". A second argument "restart" reinstalls the
 * numbered service from VelvaLixService.exe, starts it if it is stopped, and ends the process.
 * With no arguments and no stored number, "1" is saved and the base registry values are copied
 * into the numbered key. Helper.RegPath is then rewritten to that numbered key before the form
 * opens.
 */
using AgentLib;
using System;
using System.Windows.Forms;
using System.Threading;
using NLog;
using System.Globalization;
using System.Diagnostics;
using Microsoft.Win32;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace VelvaLix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Set before any settings load, so culture-sensitive parsing and formatting on this
            // thread follow Turkish rules.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("tr-TR");
            Helper.GetSqlSettings();
            LogoHelper.GetLogoSettings();
            Helper.GetServiceSettings();
            Helper.GetParameters();


            if (args.Length > 0)
            {
                Helper.VelvaLix = args[0];
                // An empty first argument still falls back to instance "1".
                if (string.IsNullOrEmpty(args[0]))
                    Helper.VelvaLix = "1";

                if (args.Length > 1)
                {
                    if (args[1] == "restart")
                    {
                        // Returns only if the service did not end up Stopped or the number failed
                        // validation; otherwise the process exits here.
                        RestartService();
                    }
                }

            }
            else if(string.IsNullOrEmpty(Helper.VelvaLix))
            {
                // Reached only with no arguments and no stored number, so the registry copy runs
                // on that first start only.
                Helper.VelvaLix = "1";
                Helper.SetServiceSettings();
                TransferToNewVersion(Helper.VelvaLix);
            }
            // Every occurrence is replaced; for example, with number "2", "...\VelvaLix\" becomes
            // "...\VelvaLix2\".
            Helper.RegPath = Helper.RegPath.Replace("VelvaLix", ("VelvaLix" + Helper.VelvaLix));


            Application.Run(new FMainForm());
        }

        /// <summary>
        /// Copies every value under HKLM Software\Microsoft\VelvaLix (64-bit view) into the
        /// numbered key, creating it if needed; any exception is logged and stops the remaining
        /// copies.
        /// </summary>
        static void TransferToNewVersion(string VelvaLix)
        {
            try
            {
                string RegPath = "Software\\Microsoft\\VelvaLix\\";
                using (RegistryKey localMachineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                foreach (var valueName in localMachineKey.OpenSubKey(RegPath, true).GetValueNames())
                {
                    using (RegistryKey registryKey = localMachineKey.OpenSubKey(RegPath, true) ?? localMachineKey.CreateSubKey(RegPath))
                    {
                        // For number "1" this gives Software\Microsoft\VelvaLix1\.
                        string TargetRegPath = RegPath.Replace("VelvaLix", "VelvaLix" + VelvaLix);
                        using (RegistryKey targetRegistryKey = localMachineKey.OpenSubKey(TargetRegPath, true) ?? localMachineKey.CreateSubKey(TargetRegPath))
                            targetRegistryKey.SetValue(valueName, registryKey?.GetValue(valueName));
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Info("Hata: " + ex.Message);
            }
        }

        /// <summary>
        /// Uninstalls the service if it is installed, reinstalls it, and when it then reports
        /// Stopped, starts it and exits; install and uninstall failures are only logged.
        /// </summary>
        static void RestartService()
        {
            string agentStatus = Agent.GetServiceStatus(Helper.VelvaLix);
            if (agentStatus != "Service is not installed")
            {
                try
                {
                    // "/u" makes InstallHelper uninstall; the service path is derived by swapping
                    // the executable name in this assembly's location.
                    ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location.Replace("VelvaLix.exe", "VelvaLixService.exe") });
                    Helper.AddLogger.Info("Service Uninstalled");
                }
                catch (Exception ex)
                {
                    Helper.AddLogger.Fatal("Servis silme hatası : " + ex.Message);
                }
            }

            try
            {
                ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location.Replace("VelvaLix.exe", "VelvaLixService.exe") });
                Helper.AddLogger.Info("Service Installed");
            }
            catch (Exception ex)
            {
                Helper.AddLogger.Fatal("Servis yükleme hatası : " + ex.Message);
            }

            string status = Agent.GetServiceStatus(Helper.VelvaLix);
            // Compares against the enum name "Stopped"; any other status leaves the service alone
            // and the caller goes on to open the form.
            if (status != ServiceControllerStatus.Stopped.ToString())
            {
                return;
            }

            // Only letters, digits, underscore and hyphen may reach the cmd.exe argument string.
            if (!Regex.IsMatch(Helper.VelvaLix ?? string.Empty, "^[A-Za-z0-9_-]+$"))
            {
                Helper.AddLogger.Fatal("Geçersiz servis numarası");
                return;
            }

            using (Process p = new Process())
            {
                // For number "1" the command is "net start VelvaLixService1 /1"; the process is
                // not waited on.
                ProcessStartInfo processInfo = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    FileName = "cmd.exe",
                    Arguments = "/C net start VelvaLixService" + Helper.VelvaLix + " /" + Helper.VelvaLix,
                    LoadUserProfile = false,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden
                };
                p.StartInfo = processInfo;
                p.Start();
            }
            Helper.AddLogger.Info("Restart Atıldı!");


            // Ends the application without opening the main form.
            System.Environment.Exit(0); 

        }
    }
}
