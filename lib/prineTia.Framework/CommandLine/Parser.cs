using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace prineTia.Framework.CommandLine
{
    /// <summary>Marks a bool property as the command-line switch --LongName.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OptionAttribute : Attribute
    {
        public OptionAttribute(string longName_)
        {
            LongName = longName_;
        }

        public string LongName { get; private set; }
        public string HelpText { get; set; }
    }

    public class ParserSettings
    {
        /// <summary>Where the usage text goes when the arguments are wrong.</summary>
        public TextWriter HelpWriter { get; set; }
    }

    /// <summary>Sets the [Option] switches of an options object from the command line.</summary>
    public class Parser
    {
        private readonly ParserSettings m_settings = new ParserSettings();

        public Parser(Action<ParserSettings> configure_)
        {
            configure_(m_settings);
        }

        /// <summary>
        /// Every argument must be one of the options' switches; otherwise the usage goes to the
        /// HelpWriter, onFail_ runs and the result is false.
        /// </summary>
        public bool ParseArgumentsStrict(string[] args_, object options_, Action onFail_)
        {
            var switches = options_.GetType().GetProperties()
                .Select(p => new { Property = p, Option = p.GetCustomAttribute<OptionAttribute>() })
                .Where(o => o.Option != null).ToList();

            foreach (string arg in args_)
            {
                var match = switches.FirstOrDefault(s => arg == "--" + s.Option.LongName);
                if (match == null)
                {
                    foreach (var s in switches)
                        m_settings.HelpWriter?.WriteLine("  --" + s.Option.LongName + "\t" + s.Option.HelpText);
                    onFail_();
                    return false;
                }
                match.Property.SetValue(options_, true);
            }
            return true;
        }
    }
}
