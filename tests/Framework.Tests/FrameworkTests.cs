/*
 * Covers three framework services: mapping DataTable rows onto objects by column name, strict
 * command-line parsing into an options object, and the Logger writing both to a file and to a
 * callback, filtered by its owner's level. Dto and Options carry the attributes that the mapper
 * and the parser read, and Owner supplies the logger's context.
 */
using System;
using System.Data;
using System.IO;
using prineTia.Framework;
using prineTia.Framework.CommandLine;
using Xunit;

public class FrameworkTests
{
    class Dto
    {
        public int id { get; set; }
        public int? count { get; set; }
        public string name { get; set; }
        public bool active { get; set; }
        public kvDeviceType dev_type { get; set; }
        [Skip(true)]
        public string shown { get; set; } = "kept";
    }

    [Fact]
    public void ConvertToList_fills_matching_properties_and_leaves_Skip_ones_alone()
    {
        var t = new DataTable();
        t.Columns.Add("ID", typeof(long));
        t.Columns.Add("count", typeof(int));
        t.Columns.Add("name", typeof(string));
        t.Columns.Add("active", typeof(sbyte));
        t.Columns.Add("dev_type", typeof(int));
        t.Columns.Add("shown", typeof(string));
        // Each value differs in type from its property: a long goes into an int, DBNull into an
        // int?, an sbyte into a bool and an int into an enum; the column ID matches the property
        // id even though the case differs.
        t.Rows.Add(5L, DBNull.Value, "a", (sbyte)1, 9, "db");

        var dto = Assert.Single(t.ConvertToList<Dto>());

        Assert.Equal(5, dto.id);
        Assert.Null(dto.count);
        Assert.Equal("a", dto.name);
        Assert.True(dto.active);
        Assert.Equal(kvDeviceType.Fax, dto.dev_type);
        // Skip(true) leaves the property at its initializer, even though the row holds db for
        // shown.
        Assert.Equal("kept", dto.shown);
    }

    class Options
    {
        [Option("interactive", HelpText = "Run interactively")]
        public bool IsInteractive { get; set; }
    }

    [Fact]
    public void ParseArgumentsStrict_sets_known_switches_and_rejects_others_with_the_usage()
    {
        var help = new StringWriter();
        // Usage text goes to the StringWriter, so the output of the rejected call can be checked.
        var parser = new Parser(s => s.HelpWriter = help);
        var ok = new Options();
        var bad = new Options();

        Assert.True(parser.ParseArgumentsStrict(new[] { "--interactive" }, ok, () => { }));
        Assert.True(ok.IsInteractive);
        Assert.False(parser.ParseArgumentsStrict(new[] { "--nonsense" }, bad, () => { }));
        Assert.Contains("--interactive", help.ToString());
    }

    class Owner : IProvideLoggerContext
    {
        public string CallerName { get { return "test"; } }
        public string LogDirectory { get { return "test"; } }
        public LL MaxLogLevel { get { return LL.Info; } }
    }

    [Fact]
    public void Logger_writes_lines_up_to_the_owners_level_to_the_file_and_the_callback()
    {
        string file = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N") + ".log");
        // FixedLogFile is static, so the finally block clears it before deleting the file;
        // otherwise other loggers would keep writing to this path.
        Logger.Options.FixedLogFile = file;
        var seen = new System.Collections.Generic.List<string>();
        try
        {
            // Owner's MaxLogLevel is Info, so Error and Info are written and Debug2 is dropped
            // from both the file and the callback, which therefore gets 2 lines.
            var log = new Logger(new Owner(), seen.Add);
            log.Error("bad");
            log.Info("note");
            log.Debug2("noise");

            string text = File.ReadAllText(file);
            Assert.Contains("bad", text);
            Assert.Contains("note", text);
            Assert.DoesNotContain("noise", text);
            Assert.Equal(2, seen.Count);
        }
        finally
        {
            Logger.Options.FixedLogFile = null;
            File.Delete(file);
        }
    }
}
