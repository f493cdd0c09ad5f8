/*
 * Helpers shared by both test classes: Sample reads an input file from the samples folder beside
 * the solution, and Transform runs a compiled stylesheet type over that text and parses what it
 * writes.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;

/// <summary>Runs a compiled stylesheet the way its host does: Load(Type), then Transform.</summary>
internal static class Stylesheet
{
    internal static XDocument Transform(Type stylesheet, string inputXml)
    {
        XslCompiledTransform transform = new XslCompiledTransform();
        transform.Load(stylesheet);
        StringWriter text = new StringWriter();
        using (XmlReader input = XmlReader.Create(new StringReader(inputXml)))
        using (XmlWriter output = XmlWriter.Create(text, transform.OutputSettings))
        {
            transform.Transform(input, output);
        }
        // The writer is disposed at the end of the using block, which flushes it before the
        // buffered text is parsed.
        return XDocument.Parse(text.ToString());
    }

    /// <summary>The text of a file in samples/.</summary>
    internal static string Sample(string fileName)
    {
        DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the test binary folder; if no ancestor holds Impegnativa.sln, Parent
        // becomes null and the loop throws NullReferenceException.
        while (!File.Exists(Path.Combine(directory.FullName, "Impegnativa.sln")))
        {
            directory = directory.Parent;
        }
        return File.ReadAllText(Path.Combine(directory.FullName, "samples", fileName));
    }
}
