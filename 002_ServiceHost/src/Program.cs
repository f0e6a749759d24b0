/*
 * Runs the WSEnumerationService in a console process, attaching a workflow host extension before
 * opening it, and keeps it running until a line is read from the console. Any exception is
 * printed, then the console waits for input before exiting.
 */
using System;
using WSEnumeration;
using System.ServiceModel;
using ServiceHostExtension;

namespace ServiceHost
{
    class Program
    {
        static void Main(string[] args)
        {

            try
            {
                using (System.ServiceModel.ServiceHost serviceHost = new System.ServiceModel.ServiceHost(typeof(WSEnumerationService)))
                {
                    WFServiceHostExtension wfExt = new WFServiceHostExtension("WorkflowRuntimeConfig", "LocalServicesConfig");
                    // The extension is added before Open so that it is attached when the host
                    // starts.
                    serviceHost.Extensions.Add(wfExt);

                    serviceHost.Open();

                    Console.WriteLine("Press any key to stop server...");
                    Console.ReadLine();
                    serviceHost.Close();
                }
            }
            catch (Exception exp)
            {
                Console.WriteLine(exp);
                // Keeps the console open so the printed exception can be read.
                Console.ReadLine();
            }
        }
    }
}
