/*
 * Service entry point: it hands the service control manager one VelvaLixService instance.
 */
using System.ServiceProcess;

namespace VelvaLixService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new VelvaLixService());
        }
    }
}
