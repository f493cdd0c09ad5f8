using System.IO;
using System.Text;
using System.Xml.Schema;

/// <summary>
/// Writes the serialized static data that XslCompiledTransform.Load(Type) reads from a compiled
/// stylesheet's private staticData field: format version 0, the output settings (XML, UTF-8, no
/// indentation requested), no whitespace rules, the names table, no prefix mappings or filters, the
/// types table (strict atomic item types, whose indexes the class hands to XmlILStorageConverter's
/// ...ToAtomicValue calls), and no collations, global names or early-bound types.
/// </summary>
internal static class XmlQueryStaticDataWriter
{
    internal static byte[] Write(string[] names, params XmlTypeCode[] atomicTypes)
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8);
        writer.Write((byte)0);            // format version (7-bit encoded 0)
        writer.Write(65001);              // code page: UTF-8
        writer.Write(false);              // omitXmlDeclaration
        writer.Write((sbyte)0);           // newLineHandling: Replace
        WriteStringQ(writer, "\n");       // newLineChars
        writer.Write((sbyte)-1);          // indent: unknown (xsl:output gives none)
        WriteStringQ(writer, "  ");       // indentChars
        writer.Write(false);              // newLineOnAttributes
        writer.Write(false);              // closeOutput
        writer.Write((sbyte)0);           // conformanceLevel: Auto
        writer.Write(true);               // checkCharacters
        writer.Write((sbyte)0);           // outputMethod: Xml
        writer.Write(0);                  // cdata-section elements
        writer.Write(false);              // mergeCDataSections
        WriteStringQ(writer, null);       // mediaType
        WriteStringQ(writer, null);       // docTypeSystem
        WriteStringQ(writer, null);       // docTypePublic
        writer.Write((sbyte)0);           // standalone: omit
        writer.Write(false);              // autoXmlDeclaration
        writer.Write(true);               // readOnly
        writer.Write(0);                  // whitespace rules
        writer.Write(names.Length);
        foreach (string name in names)
        {
            writer.Write(name);
        }
        writer.Write(0);                  // prefix mapping lists
        writer.Write(0);                  // filters
        writer.Write(atomicTypes.Length); // types
        foreach (XmlTypeCode typeCode in atomicTypes)
        {
            writer.Write((byte)0);        // an item type
            writer.Write((byte)typeCode);
            writer.Write(true);           // strict
        }
        writer.Write(0);                  // collations
        writer.Write(0);                  // global names
        writer.Write(0);                  // early-bound types
        writer.Flush();
        return stream.ToArray();
    }

    private static void WriteStringQ(BinaryWriter writer, string value)
    {
        writer.Write(value != null);
        if (value != null)
        {
            writer.Write(value);
        }
    }
}
