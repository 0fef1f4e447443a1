using System.Threading;
using Selnevel.IJ.SmartConnect.FullTrust.APIService;
using Selnevel.IJ.SmartConnect.FullTrust.RedirectService;

namespace Selnevel.IJ.SmartConnect.FullTrust
{
    /// <summary>
    /// The full-trust process the store app starts: with the argument "Redirect" it opens the link
    /// of a tapped notification; otherwise it serves the app's requests over the app's pipe until
    /// the app closes the connection.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "Redirect")
            {
                RedirectController.RedirectAsync();
                return;
            }

            using (var closed = new CountdownEvent(1))
            {
                APIController.StartAsync(closed);
                closed.Wait();
            }
        }
    }
}
