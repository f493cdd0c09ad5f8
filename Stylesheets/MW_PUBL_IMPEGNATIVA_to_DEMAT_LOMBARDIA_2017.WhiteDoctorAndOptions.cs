using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 {
    /// <summary>
    /// Writes CAPMedico, provinciaMedico, telefonoMedico and specialClinica in that order, then
    /// hands on to WriteWhiteQuestionAndOptions. The element order in the document is the order of
    /// these calls, so moving a block reorders the output.
    /// </summary>
    private static void WriteWhiteDoctorDetails(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator id_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione) {
        const string baseUri = "file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl";
        // These six iterators are shared by every lookup in the method, and each Create restarts
        // one. A lookup must therefore finish before the next begins; nesting one lookup inside
        // another would corrupt the outer one.
        ElementContentIterator level1 = new ElementContentIterator();
        ElementContentIterator level2 = new ElementContentIterator();
        ElementContentIterator level3 = new ElementContentIterator();
        ElementContentIterator level4 = new ElementContentIterator();
        ElementContentIterator level5 = new ElementContentIterator();
        ElementContentIterator level6 = new ElementContentIterator();
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("CAPMedico");
        // Every element written by these methods declares the same eight prefixes on itself. A
        // change to one URI must be repeated in every block of both methods.
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string capMedico = null;
        level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        // Every lookup follows one fixed element path, tries children in document order and stops
        // at the first node found at the last step. The == null guard is what ends all the
        // enclosing loops. An empty element still counts as found (value ""), so a later non-empty
        // match is never looked at. With no match the value stays null and is written as "".
        while (capMedico == null && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
            while (capMedico == null && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                while (capMedico == null && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (capMedico == null && level4.MoveNext()) {
                        level5.Create(level4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (capMedico == null && level5.MoveNext()) {
                            level6.Create(level5.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                            if (level6.MoveNext()) {
                                capMedico = level6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        // normalize-space trims the ends and collapses inner runs of whitespace, e.g. " 20  121 "
        // becomes "20 121". A missing value gives an empty element.
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(capMedico ?? ""));
        output.WriteEndElement();
        output.WriteStartElementLocalName("provinciaMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string provinciaMedico = null;
        level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (provinciaMedico == null && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
            while (provinciaMedico == null && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                while (provinciaMedico == null && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (provinciaMedico == null && level4.MoveNext()) {
                        level5.Create(level4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (provinciaMedico == null && level5.MoveNext()) {
                            level6.Create(level5.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                            if (level6.MoveNext()) {
                                provinciaMedico = level6.Current.Value;
                            }
                        }
                    }
                }
            }
        }
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(provinciaMedico ?? ""));
        output.WriteEndElement();
        output.WriteStartElementLocalName("telefonoMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        XmlQueryOutput phoneOutput = output;
        string telefonoPrincipale = null;
        level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (telefonoPrincipale == null && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
            while (telefonoPrincipale == null && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                while (telefonoPrincipale == null && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                    while (telefonoPrincipale == null && level4.MoveNext()) {
                        level5.Create(level4.Current, runtime.GetAtomizedName(35), runtime.GetAtomizedName(1));
                        if (level5.MoveNext()) {
                            telefonoPrincipale = level5.Current.Value;
                        }
                    }
                }
            }
        }
        telefonoPrincipale = telefonoPrincipale ?? "";
        string numero;
        // The main number wins whenever it has any non-space character. The alternative is read
        // only when the main one is missing or blank.
        if (XsltFunctions.NormalizeSpace(XsltFunctions.NormalizeSpace(telefonoPrincipale)).Length > 0) {
            // After normalize-space only single spaces remain between groups, and translate
            // deletes them, e.g. " 02  1234 567 " becomes "021234567".
            numero = XsltFunctions.Translate(XsltFunctions.NormalizeSpace(telefonoPrincipale), " ", "");
        } else {
            string telefonoAlternativo = null;
            level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
            while (telefonoAlternativo == null && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
                while (telefonoAlternativo == null && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                    while (telefonoAlternativo == null && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                        while (telefonoAlternativo == null && level4.MoveNext()) {
                            level5.Create(level4.Current, runtime.GetAtomizedName(36), runtime.GetAtomizedName(1));
                            if (level5.MoveNext()) {
                                telefonoAlternativo = level5.Current.Value;
                            }
                        }
                    }
                }
            }
            // A missing alternative also yields "", which then falls through to the "+39|" branch.
            numero = XsltFunctions.Translate(XsltFunctions.NormalizeSpace(telefonoAlternativo ?? ""), " ", "");
        }
        // Wrapped in a text fragment because the formatting helpers take a navigator. baseUri
        // serves only as the base URI of these fragments.
        XPathNavigator numeroRtf = runtime.TextRtfConstruction(numero, baseUri);
        string telefonoMedico;
        // Tested on the fragment's string value, which equals numero. Spaces are already gone, so
        // "+ 39 02" has become "+3902" and takes this branch.
        if (XsltFunctions.StartsWith(numeroRtf.Value, "+")) {
            // StartRtfConstruction swaps `output` for a writer that collects a result-tree
            // fragment, and the helper writes into that fragment through the runtime.
            // EndRtfConstruction must run before anything more is written to the element, or that
            // text would land in the fragment.
            runtime.StartRtfConstruction(baseUri, out output);
            WriteDigitsAndAllowed(runtime, numeroRtf, "+|");
            telefonoMedico = runtime.EndRtfConstruction(out output).Value;
        } else {
            // A number without a leading "+" gets "+39|" in front of the helper's output. When
            // both phone lookups are empty, numero is "" and still takes this branch, so
            // telefonoMedico always starts with "+39|" unless the number itself starts with "+".
            string prefisso = "+39|";
            runtime.StartRtfConstruction(baseUri, out output);
            WriteDigitsOnly(runtime, numeroRtf);
            telefonoMedico = string.Concat(prefisso, runtime.EndRtfConstruction(out output).Value);
        }
        // phoneOutput is the writer that telefonoMedico was opened on. It is captured before
        // StartRtfConstruction replaces `output` with a fragment writer. Writing the finished
        // number through it puts the text inside telefonoMedico rather than into a fragment. By
        // this point EndRtfConstruction has handed the outer writer back to `output`, so the
        // closing tag below goes to the same element.
        phoneOutput.WriteStringUnchecked(telefonoMedico);
        output.WriteEndElement();
        output.WriteStartElementLocalName("specialClinica");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string specialClinica = null;
        level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (specialClinica == null && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
            while (specialClinica == null && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                while (specialClinica == null && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(37), runtime.GetAtomizedName(1));
                    if (level4.MoveNext()) {
                        specialClinica = level4.Current.Value;
                    }
                }
            }
        }
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(specialClinica ?? ""));
        output.WriteEndElement();
        // Called only after specialClinica is closed, so the next elements follow it as siblings.
        WriteWhiteQuestionAndOptions(runtime, contextNode, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
    }
    /// <summary>
    /// Writes numIscrizAlbo through elencoOpzioni, then hands on to WriteWhiteDrugs. Its parameter
    /// order differs from the caller's, so arguments must be matched by name, not position.
    /// </summary>
    private static void WriteWhiteQuestionAndOptions(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator id_prescrizione) {
        ElementContentIterator level1 = new ElementContentIterator();
        ElementContentIterator level2 = new ElementContentIterator();
        ElementContentIterator level3 = new ElementContentIterator();
        ElementContentIterator level4 = new ElementContentIterator();
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("numIscrizAlbo");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string numIscrizAlbo = null;
        level1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (numIscrizAlbo == null && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
            while (numIscrizAlbo == null && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
                while (numIscrizAlbo == null && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(38), runtime.GetAtomizedName(1));
                    if (level4.MoveNext()) {
                        numIscrizAlbo = level4.Current.Value;
                    }
                }
            }
        }
        // Trimmed and collapsed like the doctor fields; with no match the element is empty.
        output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(numIscrizAlbo ?? ""));
        output.WriteEndElement();
        output.WriteStartElementLocalName("testoQuesitoDiagnostico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");

        // XPath substring is 1-based, so this takes the first two characters. Contains checks
        // whether those two occur as a run inside "1.2.3.4.". For example, "2.Cefalea" gives "2.",
        // which matches, so the element stays empty; "Cefalea" gives "Ce", which does not, so the
        // text is written. A value shorter than two characters gives a shorter prefix: "" is
        // always found, and a single character is found only if it occurs in that string.
        if (!XsltFunctions.Contains("1.2.3.4.", XsltFunctions.Substring(quesito_diagnostico.Value, 1, 2))) {
            output.StartElementContentUnchecked();
            // Written untrimmed and cut to its first 256 characters, so a 300-character question
            // keeps characters 1 to 256.
            output.WriteStringUnchecked(XsltFunctions.Substring(quesito_diagnostico.Value, 1, 256));
        }
        // When the prefix matched, the element is closed with no content.
        output.WriteEndElement();
        output.WriteStartElementLocalName("codQuesitoDiagnostico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // codQuesitoDiagnostico, testata1 and testata2 are always emitted empty, carrying only the
        // namespace declarations.
        output.WriteEndElement();
        output.WriteStartElementLocalName("contatorePAI");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        bool contatoreAttivo = false;
        level1.Create(contextNode, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!contatoreAttivo && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!contatoreAttivo && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                while (!contatoreAttivo && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                    while (!contatoreAttivo && level4.MoveNext()) {
                        // The flag turns true as soon as any matching node's value is exactly
                        // "true". The comparison is ordinal and untrimmed, so "True" or " true"
                        // leave it false and contatorePAI stays empty.
                        contatoreAttivo = string.Equals(level4.Current.Value, "true");
                    }
                }
            }
        }
        // Without the flag the element is closed empty, even if a value exists at the counter's
        // own path.
        if (contatoreAttivo) {
            output.StartElementContentUnchecked();
            string contatorePAI = null;
            level1.Create(contextNode, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (contatorePAI == null && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (contatorePAI == null && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                    while (contatorePAI == null && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                        if (level4.MoveNext()) {
                            contatorePAI = level4.Current.Value;
                        }
                    }
                }
            }
            // The raw value is written; unlike the doctor fields, no normalize-space is applied.
            output.WriteStringUnchecked(contatorePAI ?? "");
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("nrProtocollo");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Same path and same test as the contatorePAI flag, so nrProtocollo gets content exactly
        // when contatorePAI does.
        bool protocolloAttivo = false;
        level1.Create(contextNode, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!protocolloAttivo && level1.MoveNext()) {
            level2.Create(level1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!protocolloAttivo && level2.MoveNext()) {
                level3.Create(level2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                while (!protocolloAttivo && level3.MoveNext()) {
                    level4.Create(level3.Current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
                    while (!protocolloAttivo && level4.MoveNext()) {
                        protocolloAttivo = string.Equals(level4.Current.Value, "true");
                    }
                }
            }
        }
        // Without the flag the element is closed empty.
        if (protocolloAttivo) {
            output.StartElementContentUnchecked();
            string nrProtocollo = null;
            level1.Create(contextNode, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (nrProtocollo == null && level1.MoveNext()) {
                level2.Create(level1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (nrProtocollo == null && level2.MoveNext()) {
                    level3.Create(level2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                    while (nrProtocollo == null && level3.MoveNext()) {
                        level4.Create(level3.Current, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
                        if (level4.MoveNext()) {
                            nrProtocollo = level4.Current.Value;
                        }
                    }
                }
            }
            // Raw value as well, with no trimming.
            output.WriteStringUnchecked(nrProtocollo ?? "");
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("testata1");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        output.WriteStartElementLocalName("testata2");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.WriteEndElement();
        output.WriteStartElementLocalName("elencoOpzioni");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.gp-tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // A single opzioniRequest with empty chiave, valore and tipo children is always written.
        // The Unchecked start and end calls each take the local name separately, so every pair
        // must name the same element.
        output.WriteStartElementUnchecked("opzioniRequest");
        output.StartElementContentUnchecked();

        output.WriteStartElementUnchecked("chiave");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("chiave");

        output.WriteStartElementUnchecked("valore");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("valore");

        output.WriteStartElementUnchecked("tipo");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("tipo");

        output.WriteEndElementUnchecked("opzioniRequest");

        output.WriteEndElement();
        WriteWhiteDrugs(runtime, contextNode, id_prescrizione, tipologia_della_ricetta_mw, tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
    }
}
