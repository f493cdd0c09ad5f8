// Example host: does the part of XslCompiledTransform's host and no more.
// Usage: Host <stylesheet class> <input file>; the output goes to standard output.
using System;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: Host <stylesheet class, e.g. MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE> <input.xml>");
    return 2;
}
Type stylesheet = Assembly.Load("Stylesheets").GetType(args[0]);
if (stylesheet == null)
{
    Console.Error.WriteLine("no stylesheet class named " + args[0]);
    return 2;
}
XslCompiledTransform transform = new XslCompiledTransform();
transform.Load(stylesheet);
using (XmlWriter output = XmlWriter.Create(Console.Out, transform.OutputSettings))
{
    transform.Transform(args[1], output);
}
Console.Out.WriteLine();
return 0;
