/*
 * Sends a Ctrl+C event through WinApiMethods. If the first argument parses as an integer, it
 * detaches from its own console and attaches to the one that value names, then raises the event
 * for group 0. Errors are swallowed.
 */
using System;

namespace BRARANIX.LabCalc.TestData.TerminationProxy
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                if ((args != null) && (args.Length > 0) && Int32.TryParse(args[0], out int handle))
                {
                    try
                    {
                        WinApiMethods.FreeConsole();
                    }
                    catch (Exception)
                    {
                    }

                    if (!WinApiMethods.AttachConsole(handle))
                    {
                        // If attaching fails, stop here so the event is not sent.
                        return;
                    }
                }

                // Without a numeric argument, the event goes to the proxy's current console.
                WinApiMethods.GenerateConsoleCtrlEvent(WinApiMethods.CtrlType.CTRL_C_EVENT, 0);
            }
            catch (Exception e)
            {
                string s = e.Message;
            }
        }
    }
}
