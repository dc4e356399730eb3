/*
 * Defines the single command-line switch that runs the program as an interactive process instead
 * of as a service.
 */
using prineTia.Framework.CommandLine;    //For CommandLine parser

namespace DbUpdater
{
    public class CommandLineOptions
    {
        [prineTia.Framework.CommandLine.Option("interactive", HelpText="Run prineTia as an interactive process (vs windows service)")]                                          
        public bool IsInteractive { get; set; }
    }
}
