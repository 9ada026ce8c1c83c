/*
 * Installer picked up by installation tools. It registers the service to run as LocalSystem and
 * start automatically. Both its name and its display name carry Helper.VelvaLix, which gives each
 * instance its own names.
 */
using AgentLib;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace VelvaLixService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller
            {
                ServiceName = "VelvaLixService" + Helper.VelvaLix,
                DisplayName = "ObdaRen Agent " + Helper.VelvaLix,
                StartType = ServiceStartMode.Automatic
            });
        }
    }
}
