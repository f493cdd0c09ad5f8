using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;
using System.CodeDom.Compiler;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
    
    private static System.Type[] ebTypes;
    
    // The names table: index N is runtime.GetAtomizedName(N). Index 1 is the namespace "" of every input name;
    // "" entries are indexes that no code of this class reads.
    private static byte[] staticData = XmlQueryStaticDataWriter.Write(new string[] {
        "tipo_ricetta",                    // 0
        "",                                // 1
        "id_prescrizione",                 // 2
        "",                                // 3
        "MW_PUBL_IMPEGNATIVA",             // 4
        "testata",                         // 5
        "software",                        // 6
        "nome",                            // 7
        "nota_prescrizione",               // 8
        "quesito_diagnostico",             // 9
        "prescrizioni",                    // 10
        "prescrizione",                    // 11
        "quesito",                         // 12
        "tipo_ricetta_siss",               // 13
        "codice_fiscale",                  // 14
        "opzioni",                         // 15
        "cognome",                         // 16
        "assistiti",                       // 17
        "assistito",                       // 18
        "recapiti",                        // 19
        "nascita",                         // 20
        "data",                            // 21
        "",                                // 22
        "",                                // 23
        "",                                // 24
        "indirizzi",                       // 25
        "indirizzo",                       // 26
        "via_piazza",                      // 27
        "id",                              // 28
        "numero_civico",                   // 29
        "codice_comune_istat",             // 30
        "cap",                             // 31
        "sigla_provincia",                 // 32
        "medici",                          // 33
        "medico",                          // 34
        "telefono",                        // 35
        "cellulare",                       // 36
        "specializzazione",                // 37
        "numero_iscrizione_albo",          // 38
        "pai",                             // 39
        "contatore_pai",                   // 40
        "numero_protocollo",               // 41
        "farmaci",                         // 42
        "farmaco",                         // 43
        "codice_aic",                      // 44
        "descrizione",                     // 45
        "modo_stampa",                     // 46
        "codice_equivalenza",              // 47
        "nome_equivalenza",                // 48
        "nome_equivalenza_breve",          // 49
        "righe",                           // 50
        "riga",                            // 51
        "quantita",                        // 52
        "nota_stampa",                     // 53
        "posologia",                       // 54
        "tdl",                             // 55
        "validita",                        // 56
        "numero_ripetizioni",              // 57
        "codice_icd9",                     // 58
        "accertamenti",                    // 59
        "accertamento",                    // 60
        "per_patologia",                   // 61
        "asl",                             // 62
        "regione",                         // 63
        "sasn",                            // 64
        "esenzione",                       // 65
        "codice_istituzione",              // 66
        "numero_tessera",                  // 67
        "priorita",                        // 68
        "tipo_visita",                     // 69
        "progressivo_autocertificazione",  // 70
        "codice_fiscale_titolare",         // 71
        "tipo_medico",                     // 72
        "ricetta_elettronica",             // 73
        "tipo_modulo",                     // 74
        "concessa",                        // 75
        "tipologia_prescrizione",          // 76
        "",                                // 77
        "",                                // 78
        "",                                // 79
        "",                                // 80
        "",                                // 81
        "",                                // 82
        "",                                // 83
        "",                                // 84
        "",                                // 85
        "",                                // 86
        "",                                // 87
        "",                                // 88
        "",                                // 89
        "data_compilazione",               // 90
        "suggerita",                       // 91
        "ospedaliera",                     // 92
        "urgente",                         // 93
        "assenza_esenzione",               // 94
        "codice",                          // 95
        "esenzione_reddito",               // 96
        "oscuramento",                     // 97
        "oscurata",                        // 98
        "causale_10",                      // 99
        "causale_20",                      // 100
        "causale_30",                      // 101
        "causale_40",                      // 102
        "causale_50",                      // 103
        "",                                // 104
        "",                                // 105
        "codifica",                        // 106
        "riferimento",                     // 107
        "valore",                          // 108
        "ambulatoriale",                   // 109
        "numero_sedute",                   // 110
        "pacchetti",                       // 111
        "pacchetto",                       // 112
        "prestazioni",                     // 113
        "prestazione",                     // 114
        "nota_mef",                        // 115
        "descrizione_nota_mef",            // 116
        "nota",                            // 117
        "tipo_quantita",                   // 118
        "quantita_confezione",             // 119
        "tipo_accesso",                    // 120
        "accesso",                         // 121
        "condizione_erogabilita",          // 122
        "appropriatezza_prescrittiva",     // 123
        "patologia",                       // 124
        "",                                // 125
        "comune"                           // 126
    },
    // The types table: WriteReplacingNodeValue and WriteReplacingAll make atomic values of type 0 (StringToAtomicValue(…, 0, runtime)),
    // WritePaddedLeft and WritePaddedRight of type 1 (DoubleToAtomicValue(…, 1, runtime)).
    XmlTypeCode.String,                    // 0
    XmlTypeCode.Double);                   // 1
    
    private static XPathNavigator SyncToNavigator(XPathNavigator navigatorThis, XPathNavigator navigatorTo)
    {
        if (((navigatorThis != null) 
                    && navigatorThis.MoveTo(navigatorTo)))
        {
            return navigatorThis;
        }
        return navigatorTo.Clone();
    }
    
    private static void Execute(XmlQueryRuntime runtime)
    {
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.Root(runtime);
    }
    
    private static void Root(XmlQueryRuntime runtime)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteMessage(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    private static void WriteDematerialisedEnvelope(XmlQueryRuntime runtime, XPathNavigator document)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("a", "AppContext", "http://www.crs.lombardia.it/schemas/mw/2004-01/appcontext/");
        ElementContentIterator level1 = default(ElementContentIterator);
        ElementContentIterator level2 = default(ElementContentIterator);
        ElementContentIterator level3 = default(ElementContentIterator);
        ElementContentIterator level4 = default(ElementContentIterator);
        string miraFlag = "N";
        level1.Create(document, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        while (System.String.Equals(miraFlag, "N") && level1.MoveNext())
        {
            level2.Create(level1.Current, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (System.String.Equals(miraFlag, "N") && level2.MoveNext())
            {
                level3.Create(level2.Current, runtime.GetAtomizedName(6), runtime.GetAtomizedName(1));
                while (System.String.Equals(miraFlag, "N") && level3.MoveNext())
                {
                    level4.Create(level3.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (level4.MoveNext())
                    {
                        if (System.String.Equals(level4.Current.Value, "Mira MMG"))
                        {
                            miraFlag = "S";
                            break;
                        }
                    }
                }
            }
        }
        if (System.String.Equals(runtime.TextRtfConstruction(miraFlag, "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl").Value, "N"))
        {
            output.WriteStartElementLocalName("Request");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("\n\t\t\t\tpinFEA=[\"\"]\n\t\t\t\tclientProd = [\"MILLEWIN\"]\n\t\t\t\tclientVer =[\"13.39" +
                    ".028\"]\n\t\t\t\t\t\t\t");
            output.WriteEndElement();
        }
        else
        {
            output.WriteStartElementLocalName("Request");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("\n\t\t\t\tpinFEA=[\"\"]\n\t\t\t\tclientProd = [\"MIRAPICO\"]\n\t\t\t\tclientVer =[\"5.2.8" +
                    "\"] \n\t\t\t\t\t\t\t");
            output.WriteEndElement();
        }
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("m", "GSSC.registraPrescrizioniPrescrittoreDC", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPresc" +
                "rittoreDC/");
        output.WriteStartAttributeUnchecked("dataSetVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteDematerialisedBody(runtime, document);
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteEndElement();
    }
    
    private static void WriteWhiteEnvelope(XmlQueryRuntime runtime, XPathNavigator document)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("soap-env", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteStartAttributeUnchecked("soap-env", "encodingStyle", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStringUnchecked("http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("a", "AppContext", "http://www.crs.lombardia.it/schemas/mw/2004-01/appcontext/");
        output.WriteStartElementLocalName("Request");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("\n            pinFEA=[\"\"]\n            clientProd = [\"MILLEWIN\"]\n            clientVer =[\"13.39" +
                ".028\"]\n          ");
        output.WriteEndElement();
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Header", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteStartElement("m", "GSSC.registraPrescrizioniBianche", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche" +
                "/");
        output.WriteStartAttributeUnchecked("dataSetVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWhiteBody(runtime, document);
        output.WriteEndElement();
        output.WriteEndElementUnchecked("soap-env", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteEndElement();
    }
    
    private static void WriteReplacingNodeValue(XmlQueryRuntime runtime, IList<XPathItem> pText, IList<XPathNavigator> pOld, IList<XPathNavigator> pNew)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltConvert.ToBoolean(pText))
        {
            string oldValue = (pOld.Count == 0) ? "" : pOld[0].Value;
            output.WriteString(XsltFunctions.SubstringBefore((XsltConvert.ToString(pText) + oldValue), oldValue));
            if (XsltFunctions.Contains(XsltConvert.ToString(pText), oldValue))
            {
                output.WriteString((pNew.Count == 0) ? "" : pNew[0].Value);
                XmlQueryItemSequence seq = null;
                seq = XmlQueryItemSequence.CreateOrReuse(seq, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(pText), oldValue), 0, runtime));
                MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteReplacingNodeValue(runtime, seq, pOld, pNew);
            }
        }
    }
    
    private static void WriteCompactDate(XmlQueryRuntime runtime, IList<XPathNavigator> data_mw)
    {
        XmlQueryOutput output = runtime.Output;
        string dataValue = (data_mw.Count == 0) ? "" : data_mw[0].Value;
        if ((dataValue.Length > 0))
        {
            output.WriteString(((XsltFunctions.Substring(dataValue, 1, 4) + XsltFunctions.Substring(dataValue, 6, 2)) 
                            + XsltFunctions.Substring(dataValue, 9, 2)));
        }
    }
    
    private static void WriteReplacingAll(XmlQueryRuntime runtime, IList<XPathItem> sString, string sFrom, string sTo)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(XsltConvert.ToString(sString), sFrom))
        {
            output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), sFrom));
            output.WriteString(sTo);
            XmlQueryItemSequence seq = null;
            seq = XmlQueryItemSequence.CreateOrReuse(seq, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), sFrom), 0, runtime));
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteReplacingAll(runtime, seq, sFrom, sTo);
        }
        else
        {
            output.WriteString(XsltConvert.ToString(sString));
        }
    }
    
    private static void WriteReplacingString(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> with)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, XsltConvert.ToString(replace)))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, XsltConvert.ToString(replace)));
            output.WriteString(XsltConvert.ToString(with));
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteReplacingString(runtime, XsltFunctions.SubstringAfter(@string, XsltConvert.ToString(replace)), replace, with);
        }
        else
        {
            output.WriteString(@string);
        }
    }
    
    private static void WriteWithLineBreaks(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.Contains(@string, "\r\n"))
        {
            output.WriteString(XsltFunctions.SubstringBefore(@string, "\r\n"));
            output.WriteStartElementLocalName("br");
            output.WriteEndElement();
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWithLineBreaks(runtime, XsltFunctions.SubstringAfter(@string, "\r\n"));
        }
        else
        {
            output.WriteString(@string);
        }
    }
    
    private static void WriteUpperCase(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "abcdefghijklmnopqrstuvwxyz", "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }
    
    private static void WriteLowerCase(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "abcdefghijklmnopqrstuvwxyz"));
    }
    
    private static void WriteWithoutLeading(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        if (XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWithoutLeading(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"));
        }
        else
        {
            output.WriteString(@string.Value);
        }
    }
    
    private static void WriteWithoutLeadingToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if ((XsltFunctions.StartsWith(@string.Value, substring_to_remove.Value) 
                    && (XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWithoutLeadingToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value, substring_to_remove.Value), "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"));
        }
        else
        {
            output.WriteString(@string.Value);
        }
    }
    
    private static void WriteWithoutTrailing(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove)
    {
        XmlQueryOutput output = runtime.Output;
        if (System.String.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, ((XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1))))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWithoutTrailing(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length))), "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"));
        }
        else
        {
            output.WriteString(@string.Value);
        }
    }
    
    private static void WriteWithoutTrailingToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length)
    {
        XmlQueryOutput output = runtime.Output;
        if ((System.String.Equals(substring_to_remove.Value, XsltFunctions.Substring(@string.Value, ((XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length)) + 1))) 
                    && (XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWithoutTrailingToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.Substring(@string.Value, 1, (XsltConvert.ToDouble(@string.Value.Length) - XsltConvert.ToDouble(substring_to_remove.Value.Length))), "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value, "file:///c:/build/Sources/_mw_/tools.add.template.xsl"));
        }
        else
        {
            output.WriteString(@string.Value);
        }
    }
    
    private static void WritePaddedLeft(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        if ((XsltConvert.ToString(pad_char).Length != 1))
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary lib = runtime.XsltFunctions;
            double double0 = 2;
            XmlQueryItemSequence seq = null;
            seq = XmlQueryItemSequence.CreateOrReuse(seq, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, runtime));
            if (lib.RelationalOperator(double0, seq, final_length))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WritePaddedLeft(runtime, (XsltConvert.ToString(pad_char) + @string), final_length, pad_char);
            }
            else
            {
                output.WriteString(@string);
            }
        }
    }
    
    private static void WritePaddedRight(XmlQueryRuntime runtime, string @string, IList<XPathItem> final_length, IList<XPathItem> pad_char)
    {
        XmlQueryOutput output = runtime.Output;
        if ((XsltConvert.ToString(pad_char).Length != 1))
        {
            output.WriteString(@string);
        }
        else
        {
            XsltLibrary lib = runtime.XsltFunctions;
            double double0 = 2;
            XmlQueryItemSequence seq = null;
            seq = XmlQueryItemSequence.CreateOrReuse(seq, XmlILStorageConverter.DoubleToAtomicValue(XsltConvert.ToDouble(@string.Length), 1, runtime));
            if (lib.RelationalOperator(double0, seq, final_length))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WritePaddedRight(runtime, (@string + XsltConvert.ToString(pad_char)), final_length, pad_char);
            }
            else
            {
                output.WriteString(@string);
            }
        }
    }
    
    private static void WriteCapitalisedWords(XmlQueryRuntime runtime, string input_string)
    {
        XmlQueryOutput output = runtime.Output;
        XmlQueryOutput tmp_output = output;
        runtime.StartRtfConstruction("file:///c:/build/Sources/_mw_/tools.add.template.xsl", out tmp_output);
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteUpperCase(runtime, XsltFunctions.Substring(input_string, 1, 1));
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteLowerCase(runtime, XsltFunctions.Substring(input_string, 2));
        XPathNavigator tmp_RTF = runtime.EndRtfConstruction(out tmp_output);
        if ((XsltFunctions.SubstringAfter(tmp_RTF.Value, " ").Length != 0))
        {
            output.WriteStringUnchecked(XsltFunctions.SubstringBefore(tmp_RTF.Value, " "));
            output.WriteStringUnchecked(" ");
            XmlQueryOutput tmp_output0 = output;
            runtime.StartRtfConstruction("file:///c:/build/Sources/_mw_/tools.add.template.xsl", out output);
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteCapitalisedWords(runtime, XsltFunctions.SubstringAfter(tmp_RTF.Value, " "));
            tmp_output0.WriteStringUnchecked(runtime.EndRtfConstruction(out output).Value);
        }
        else
        {
            output.WriteStringUnchecked(tmp_RTF.Value);
        }
    }
    
    private static void WriteHexCodes(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if ((@string.Length != 0))
        {
            XPathNavigator tmp_RTF = runtime.TextRtfConstruction("0123456789ABCDEF", "file:///c:/build/Sources/_mw_/tools.add.template.xsl");
            double charCode = (XsltConvert.ToDouble(XsltFunctions.SubstringBefore(runtime.TextRtfConstruction(" !\"#$%&\'()*+," +
                    "-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~", "file:///c:/build/Sources/_mw_/tools.add.template.xsl").Value, XsltFunctions.Substring(@string, 1, 1)).Length) + 32);
            output.WriteString((XsltFunctions.Substring(tmp_RTF.Value, (Math.Floor((charCode / 16)) + 1), 1) + XsltFunctions.Substring(tmp_RTF.Value, ((charCode % 16) + 1), 1)));
            if ((@string.Length > 1))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteHexCodes(runtime, XsltFunctions.Substring(@string, 2));
            }
        }
    }
    
    private static void WriteDigitsOnly(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, "0123456789", ""), ""));
    }
    
    private static void WriteDigitsAndAllowed(XmlQueryRuntime runtime, XPathNavigator @string, string not_digits_allowed)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(XsltFunctions.Translate(@string.Value, XsltFunctions.Translate(@string.Value, ("0123456789" + not_digits_allowed), ""), ""));
    }
    
    private static void WriteWhetherAllDigits(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteString(((System.String.Equals(XsltFunctions.NormalizeSpace(@string), "") == false) 
                        ? ((System.String.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(@string, "0123456789", "          ")), "") == false) 
                            ? "false"
                            : "true")
                        : "false"));
    }
    
    private static void WriteLastWord(XmlQueryRuntime runtime, string @string)
    {
        XmlQueryOutput output = runtime.Output;
        if ((XsltFunctions.SubstringAfter(@string, " ").Length != 0))
        {
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteLastWord(runtime, XsltFunctions.SubstringAfter(@string, " "));
        }
        else
        {
            if ((XsltFunctions.SubstringAfter(@string, ",").Length != 0))
            {
                MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteLastWord(runtime, XsltFunctions.SubstringAfter(@string, ","));
            }
            else
            {
                output.WriteString(@string);
            }
        }
    }
    
    private static void WriteWhetherStartsWithDigit(XmlQueryRuntime runtime, XPathNavigator @string)
    {
        XmlQueryOutput output = runtime.Output;
        output.WriteStringUnchecked(((System.String.Equals(XsltFunctions.NormalizeSpace(@string.Value), "") == false) 
                        ? ((System.String.Equals(XsltFunctions.NormalizeSpace(XsltFunctions.Translate(XsltFunctions.Substring(@string.Value, 1, 1), "0123456789", "          ")), "") == false) 
                            ? "false"
                            : "true")
                        : "false"));
    }
}
