/*
 * Tests the HtmlBuild program end to end. Run writes the given files into an html folder under a
 * new temp directory, makes that the working directory, captures console output, calls the
 * assembly's entry point with no arguments and returns index.html with the captured text. The
 * facts check include replacement and handling of a missing fragment.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace HtmlBuild.Tests
{
    public class ProgramTests
    {
        static (string Index, string Console) Run(params (string Name, string Text)[] files)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "html"));
            foreach (var (name, text) in files)
                File.WriteAllText(Path.Combine(folder, "html", name), text);
            string before = Directory.GetCurrentDirectory();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            try
            {
                Directory.SetCurrentDirectory(folder);
                Console.SetOut(output);
                Assembly.Load("HtmlBuild").EntryPoint.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Restored in finally so that a throwing entry point does not leave later tests
                // with a redirected console or a changed process-wide working directory.
                Console.SetOut(console);
                Directory.SetCurrentDirectory(before);
            }
            return (File.ReadAllText(Path.Combine(folder, "index.html")), output.ToString());
        }

        [Fact]
        public void ReplacesEachIncludeWithItsFragmentsRoot()
        {
            var (index, _) = Run(
                ("input.html", "<html><body><include src=\"a.html\"/><p>mid</p><include src=\"b.html\"/></body></html>"),
                ("a.html", "<h1>A</h1>"),
                ("b.html", "<div><b>B</b></div>"));

            // Line breaks and spaces are stripped first, so only the element order and content are
            // compared, not the formatting.
            Assert.Equal("<html><body><h1>A</h1><p>mid</p><div><b>B</b></div></body></html>",
                index.Replace("\r", "").Replace("\n", "").Replace(" ", ""));
        }

        [Fact]
        public void MissingFileIsReportedAndKeptWhileOthersAreReplaced()
        {
            var (index, console) = Run(
                ("input.html", "<html><include src=\"missing.html\"/><include src=\"a.html\"/></html>"),
                ("a.html", "<h1>A</h1>"));

            // The unresolved include is expected to stay in the output, written with a space
            // before "/>".
            Assert.Contains("<include src=\"missing.html\" />", index);
            Assert.Contains("missing.html", console);
            Assert.Contains("<h1>A</h1>", index);
            // No trace of the resolved include's src may remain in the output.
            Assert.DoesNotContain("a.html", index);
        }
    }
}
