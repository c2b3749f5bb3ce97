using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace HtmlBuild
{
    class Program
    {
        static void Main(string[] args)
        {
            // Load the HTML file
            string htmlDirectory = "html";
            string inputFilePath = Path.Combine(htmlDirectory, "input.html");
            string outputFilePath = "index.html";

            // Load the input HTML file
            string xmlContent = File.ReadAllText(inputFilePath);
            // The template must be well-formed XML; a parse error here is not caught and stops the
            // whole build.
            XDocument xmlDocument = XDocument.Parse(xmlContent);

            // Find all <include> elements
            var includes = xmlDocument.Descendants("include").ToList();

            // The list is taken before the loop because ReplaceWith changes the tree, and
            // enumerating Descendants lazily while replacing would break.
            foreach (var include in includes)
            {
                try
                {
                    // Get the src attribute from the include element
                    var srcAttribute = include.Attribute("src");

                    // Load the src file
                    string srcFilePath = Path.Combine(htmlDirectory, srcAttribute.Value);
                    string srcFileContent = File.ReadAllText(srcFilePath);
                    // Each fragment needs a single root element, and only that root is inserted.
                    XDocument srcDocument = XDocument.Parse(srcFileContent);

                    // Replace the include element with the contents of the src file
                    include.ReplaceWith(srcDocument.Root);
                }
                catch (Exception ex)
                {
                    // A missing src attribute, a missing file or malformed XML only gets reported,
                    // and that include element stays in the output unchanged.
                    Console.WriteLine(ex);
                }
            }

            // Save the output HTML file
            string outputHtml = xmlDocument.ToString();
            File.WriteAllText(outputFilePath, outputHtml);
        }
    }
}
