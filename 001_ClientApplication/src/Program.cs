/*
 * Runs up to 1000 passes of a pull loop against a WS-Enumeration service, each pass over a fresh
 * channel and its own transaction. Only the first pass opens two enumerations, for "s1" and "s2".
 * Every pass pulls from both by reusing their saved enumeration contexts and prints each reply as
 * XML.
 */
using System;
using System.ServiceModel;
using WSEnumeration;
using WSEnumeration.DataContract;
using System.Transactions;
using EnumerateResponse = WSEnumeration.EnumerateResponse;
using PullResponse = WSEnumeration.PullResponse;
        
namespace ClientApplication
{

    class Program
    {
        static void Main(string[] args)
        {
            // These are kept outside the loop so that pulls in later passes can reuse the contexts
            // returned by the first-pass Enumerate calls.
            EnumerateResponse response = null;
            EnumerateResponse response2 = null;
            try
            {
                for (int i = 0; i < 1000; i++)
                {
                    // The factory is built from the "PublicStorage" endpoint configuration and is
                    // disposed at the end of each pass.
                    using (ChannelFactory<IWSEnumeration> factory = new ChannelFactory<IWSEnumeration>("PublicStorage"))
                    {
                        factory.Open();
                        IWSEnumeration proxy = factory.CreateChannel();
                        // RequiresNew gives each pass its own transaction, which aborts if it runs
                        // past 35 seconds.
                        using (TransactionScope scope = new TransactionScope(TransactionScopeOption.RequiresNew, TimeSpan.FromSeconds(35)))
                        {
                            // Each enumeration has its own fault handler, so a fault on "s1" still
                            // lets "s2" be pulled.
                            try
                            {
                                if (i == 0)
                                    response = proxy.Enumerate(new EnumerateRequest { ResourceUri = "s1", Enumerate = new Enumerate { Expires = "1M" } });

                                PullResponse pullResponse = proxy.Pull(new PullRequest(new Pull { EnumerationContext = response.Response.EnumerationContext, MaxElements = 5 }));
                                Util.ShowMe(pullResponse);
                            }
                            catch (FaultException e)
                            {
                                Console.WriteLine("faulted!!!!!!!!!!!");
                            }

                            try
                            {
                                if (i == 0)
                                    response2 = proxy.Enumerate(new EnumerateRequest { ResourceUri = "s2", Enumerate = new Enumerate { Expires = "2M" } });
                                PullResponse pullResponse = proxy.Pull(new PullRequest(new Pull { EnumerationContext = response2.Response.EnumerationContext, MaxElements = 2 }));
                                Util.ShowMe(pullResponse);
                            }
                            catch (FaultException e)
                            {
                                Console.WriteLine("faulted!!!!!!!!!!!");
                            }

                            // If this is skipped, disposing the scope rolls the transaction back.
                            scope.Complete();
                        }

                        Console.WriteLine("\nDone, Press any key to test again");
                        Console.ReadLine();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception other than a fault ends all remaining passes.
                Console.WriteLine(e);
            }
            Console.ReadLine();
        }
    }
}
