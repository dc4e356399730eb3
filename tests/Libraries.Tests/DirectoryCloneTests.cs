/*
 * Exercises CloneDirAsync on throwaway folders under the temp path, each named with a fresh GUID
 * so repeated runs never collide. Every test passes a callback that records only the State
 * argument and blocks on the returned task with Result. It then checks the copied files and the
 * order of the recorded states.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AsyncTypes;
using DirectoryClone;
using Xunit;

public class DirectoryCloneTests
{
    [Fact]
    public void CloneDirAsync_copies_files_and_subfolders_and_reports_progress()
    {
        // The root holds both src and dst, so the single recursive delete at the end removes both
        // trees.
        var root = Path.Combine(Path.GetTempPath(), "clone-" + Guid.NewGuid().ToString("N"));
        var src = Path.Combine(root, "src");
        // CreateDirectory makes every missing level, so sub and deeper exist before files are
        // written at depths zero, one and two.
        Directory.CreateDirectory(Path.Combine(src, "sub", "deeper"));
        File.WriteAllText(Path.Combine(src, "a.txt"), "A");
        File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "B");
        File.WriteAllText(Path.Combine(src, "sub", "deeper", "c.txt"), "C");
        var dst = Path.Combine(root, "dst");
        var states = new List<State>();

        // The callback ignores message, total and done.
        var ok = CloneDirectory.CloneDirAsync(src, dst, (s, msg, total, done) => states.Add(s)).Result;

        Assert.True(ok);
        Assert.Equal("A", File.ReadAllText(Path.Combine(dst, "a.txt")));
        Assert.Equal("B", File.ReadAllText(Path.Combine(dst, "sub", "b.txt")));
        Assert.Equal("C", File.ReadAllText(Path.Combine(dst, "sub", "deeper", "c.txt")));
        Assert.Equal(State.START, states[0]);
        Assert.Contains(State.PROCESSING, states);
        // START must come first and END last, with at least one PROCESSING recorded somewhere in
        // the list.
        Assert.Equal(State.END, states[states.Count - 1]);
        Directory.Delete(root, true);
    }

    [Fact]
    public void CloneDirAsync_starts_and_ends_once_for_a_folder_with_subfolders()
    {
        var src = Path.Combine(Path.GetTempPath(), "clone-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "B");
        var states = new List<State>();

        // The destination is a sibling named with a -dst suffix, outside the tree being read.
        // Recursing into sub must not report START or END a second time, which the two Single
        // checks enforce.
        Assert.True(CloneDirectory.CloneDirAsync(src, src + "-dst", (s, msg, total, done) => states.Add(s)).Result);

        Assert.Single(states, State.START);
        Assert.Single(states, State.END);
        Directory.Delete(src, true);
        Directory.Delete(src + "-dst", true);
    }

    [Fact]
    public void CloneDirAsync_reports_an_error_for_a_missing_source()
    {
        var states = new List<State>();
        var missing = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));

        // The source was never created, so the only report expected is one ERROR, and no
        // destination folder may appear.
        var ok = CloneDirectory.CloneDirAsync(missing, missing + "-dst", (s, msg, total, done) => states.Add(s)).Result;

        Assert.False(ok);
        Assert.Equal(State.ERROR, Assert.Single(states));
        Assert.False(Directory.Exists(missing + "-dst"));
    }
}
