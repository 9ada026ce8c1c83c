/*
 * Windows service host for the agent. On start it takes the instance suffix from the first start
 * argument and points the registry path at that instance. It then loads all settings and starts
 * the agent; on stop it stops the agent.
 */
using AgentLib;
using System.ServiceProcess;

namespace VelvaLixService
{
    public class VelvaLixService : ServiceBase
    {
        private string _serviceName;

        public VelvaLixService()
        {
            ServiceName = "VelvaLixService";
        }

        /// <summary>
        /// net start VelvaLixService{N} /{N}
        /// </summary>
        protected override void OnStart(string[] args)
        {
            // "/2" gives the suffix "2"; no argument, or one made only of slashes, gives "1".
            Helper.VelvaLix = args.Length > 0 && args[0].TrimStart('/').Length > 0 ? args[0].TrimStart('/') : "1";
            // This must run before the settings loads below, so that they read this instance's
            // registry path.
            Helper.RegPath = Helper.RegPath.Replace("VelvaLix", "VelvaLix" + Helper.VelvaLix);
            _serviceName = "VelvaLixService" + Helper.VelvaLix;

            Helper.GetSqlSettings();
            LogoHelper.GetLogoSettings();
            Helper.GetServiceSettings();
            Helper.GetParameters();
            Helper.AddLogger.Info(_serviceName + " başlatılıyor.");
            Agent.StartService();
        }

        protected override void OnStop()
        {
            Agent.StopService();
            Helper.AddLogger.Info(_serviceName + " durduruldu.");
        }
    }
}
