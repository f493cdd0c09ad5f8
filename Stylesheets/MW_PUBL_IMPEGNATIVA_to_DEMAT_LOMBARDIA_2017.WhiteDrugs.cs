/*
 * Builds the pharmaceutical-services part of the output: an elencoPrestazioni element that wraps
 * prestazioniFarmaceutiche, with one prestazioneFarmaceutica for every row element found under the
 * matching children of the context node. For each row, values are read from the row's child
 * elements, trimmed or cleaned, and stored as text fragments that are read back through Value.
 * They are written as AIC code, description, equivalence code and name, quantity, note,
 * non-substitutable flag and reason. The quantity comes from a lookup elsewhere under the row's
 * grandparent. WriteDrugRowTail then forwards the row and every computed value to
 * WriteDrugDosageAndRepeats, which writes further content before the row element is closed.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 {
    /// <summary>
    /// Of the prescription-level navigators, only codice_motivo_per_non_sostituibile and
    /// nota_prescizione are read here. The rest are passed through, unchanged, to WriteDrugRowTail
    /// for each row.
    /// </summary>
    private static void WriteWhiteDrugs(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator id_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione)
    {
        // These sequences and navigators are declared outside the loops so that CreateOrReuse and
        // SyncToNavigator can reuse their storage from one row to the next instead of allocating
        // new ones.
        XmlQueryNodeSequence descriptionNodes = null;
        XmlQueryNodeSequence cleanedDescriptionNodes = null;
        XPathNavigator rowAttributeNavigator = null;
        XPathNavigator parentNavigator = null;
        XPathNavigator grandParentNavigator = null;
        XPathNavigator candidateNavigator = null;
        // results is reassigned by each StartRtfConstruction/EndRtfConstruction pair below, so it
        // only points at the real output again once every started fragment has been ended.
        XmlQueryOutput results = runtime.Output;
        // The two elements opened here stay open across all rows and are closed by the two
        // WriteEndElement calls at the end of the method.
        results.WriteStartElementLocalName(@"elencoPrestazioni");
        // Namespace declarations are written unchecked onto elencoPrestazioni, so they are in
        // scope for every element written beneath it.
        results.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
        results.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        results.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        results.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        results.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        results.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        results.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.millewin.it/xslt-tools");
        results.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        results.WriteStartElementLocalName(@"prestazioniFarmaceutiche");
        // Outer loop over child elements of the context node that match atomized name 42 in
        // namespace 1; each of them may hold any number of rows.
        ElementContentIterator fileIterator = new ElementContentIterator();
        fileIterator.Create(contextNode, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
        while (fileIterator.MoveNext()) {
            ElementContentIterator rowIterator = new ElementContentIterator();
            rowIterator.Create(fileIterator.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
            while (rowIterator.MoveNext()) {
                ElementContentIterator aicIterator = new ElementContentIterator();
                aicIterator.Create(rowIterator.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                // Only the first matching child is read; if there is none the value is the empty
                // string, so codice_aic_farmaco is never null.
                XPathNavigator codice_aic_farmaco = runtime.TextRtfConstruction((!aicIterator.MoveNext())?string.Empty:aicIterator.Current.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                ElementContentIterator truncatedIterator = new ElementContentIterator();
                truncatedIterator.Create(rowIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                // XSLT substring is 1-based, so a 100-character description keeps characters 1 to
                // 70 and a shorter one is kept whole. This copy keeps any ® sign and is what the
                // later ® tests look at.
                XPathNavigator descrizione_farmaco_full = runtime.TextRtfConstruction(XsltFunctions.Substring((!truncatedIterator.MoveNext())?string.Empty:truncatedIterator.Current.Value, 1, 70), @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                // From here until EndRtfConstruction, writes through results go into a temporary
                // fragment rather than into the document.
                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl", out results);
                // Unlike the single-value reads, this collects clones of every matching child, not
                // only the first, and none of them is truncated to 70 characters.
                descriptionNodes = XmlQueryNodeSequence.CreateOrReuse(descriptionNodes);
                ElementContentIterator truncatedNodeIterator = new ElementContentIterator();
                truncatedNodeIterator.Create(rowIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                while (truncatedNodeIterator.MoveNext()) {
                    descriptionNodes.AddClone(truncatedNodeIterator.Current);
                }
                // The first cleaning pass hands the collected nodes, "®" and an empty string to
                // WriteReplacingAll, and whatever it writes becomes descrizione_farmaco_temp.
                WriteReplacingAll(runtime, descriptionNodes, "®", string.Empty);
                XPathNavigator descrizione_farmaco_temp = runtime.EndRtfConstruction(out results);
                runtime.StartRtfConstruction(@"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl", out results);
                // The second pass starts from the fragment produced by the first one, so "®"
                // handling happens before "·" handling and descrizione_farmaco is the result of
                // both.
                cleanedDescriptionNodes = XmlQueryNodeSequence.CreateOrReuse(cleanedDescriptionNodes, descrizione_farmaco_temp);
                WriteReplacingAll(runtime, cleanedDescriptionNodes, "·", string.Empty);
                XPathNavigator descrizione_farmaco = runtime.EndRtfConstruction(out results);
                ElementContentIterator printModeIterator = new ElementContentIterator();
                printModeIterator.Create(rowIterator.Current, runtime.GetAtomizedName(46), runtime.GetAtomizedName(1));
                XPathNavigator modo_farmaco_stampato = runtime.TextRtfConstruction((!printModeIterator.MoveNext())?string.Empty:printModeIterator.Current.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                ElementContentIterator equivalenceCodeIterator = new ElementContentIterator();
                equivalenceCodeIterator.Create(rowIterator.Current, runtime.GetAtomizedName(47), runtime.GetAtomizedName(1));
                XPathNavigator codice_equivalenza = runtime.TextRtfConstruction((!equivalenceCodeIterator.MoveNext())?string.Empty:equivalenceCodeIterator.Current.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                // The equivalence name is chosen from two row children, the full name (48) and the
                // short name (49).
                string nome_equivalenza_text;
                ElementContentIterator fullNameIterator = new ElementContentIterator();
                fullNameIterator.Create(rowIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                ElementContentIterator shortNameIterator = new ElementContentIterator();
                shortNameIterator.Create(rowIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                // The short name is used only when the full name is longer than 70 characters and
                // the short name is not empty; otherwise the full name is cut to 70. For example,
                // an 85-character full name with short name "ABC" gives "ABC", with no short name
                // it gives its first 70 characters, and a 40-character full name is used as is.
                // Fresh iterators are created below because these two have already been advanced.
                if ((((!fullNameIterator.MoveNext())?string.Empty:fullNameIterator.Current.Value).Length>70) && ((((!shortNameIterator.MoveNext())?string.Empty:shortNameIterator.Current.Value).Length>0))) {
                    ElementContentIterator shortNameValueIterator = new ElementContentIterator();
                    shortNameValueIterator.Create(rowIterator.Current, runtime.GetAtomizedName(49), runtime.GetAtomizedName(1));
                    nome_equivalenza_text = (!shortNameValueIterator.MoveNext())?string.Empty:shortNameValueIterator.Current.Value;
                }
                else {
                    ElementContentIterator fullNameValueIterator = new ElementContentIterator();
                    fullNameValueIterator.Create(rowIterator.Current, runtime.GetAtomizedName(48), runtime.GetAtomizedName(1));
                    nome_equivalenza_text = XsltFunctions.Substring((!fullNameValueIterator.MoveNext())?string.Empty:fullNameValueIterator.Current.Value, 1, 70);
                }
                XPathNavigator nome_equivalenza = runtime.TextRtfConstruction(nome_equivalenza_text, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                // This row element stays open until after WriteDrugRowTail, so whatever the tail
                // writes lands inside it.
                results.WriteStartElementLocalName(@"prestazioneFarmaceutica");
                results.StartElementContentUnchecked();
                results.WriteStartElementUnchecked(@"codiceAIC");
                results.StartElementContentUnchecked();
                results.WriteStringUnchecked(codice_aic_farmaco.Value);
                results.WriteEndElementUnchecked(@"codiceAIC");
                results.WriteStartElementUnchecked(@"descrizioneAIC");
                results.StartElementContentUnchecked();
                results.WriteStringUnchecked(descrizione_farmaco.Value);
                results.WriteEndElementUnchecked(@"descrizioneAIC");
                // The equivalence code and name are written when there is no AIC code at all, or
                // when the print mode is exactly "A". A mode such as "AM" does not match here.
                if (((codice_aic_farmaco.Value.Length==0)) || ((string.Equals(modo_farmaco_stampato.Value, @"A")))) {
                    results.WriteStartElementUnchecked(@"codiceGE");
                    results.StartElementContentUnchecked();
                    results.WriteStringUnchecked(codice_equivalenza.Value);
                    results.WriteEndElementUnchecked(@"codiceGE");
                    results.WriteStartElementUnchecked(@"descrizioneGE");
                    results.StartElementContentUnchecked();
                    results.WriteStringUnchecked(nome_equivalenza.Value);
                    results.WriteEndElementUnchecked(@"descrizioneGE");
                }
                else {
                    // Otherwise the equivalence is written only if the print mode contains "M", an
                    // equivalence code exists, and the description either has no ® or the
                    // non-substitutable reason is not "4". For example, mode "M", code present, ®
                    // present and reason "4" falls through to the empty elements.
                    if (((XsltFunctions.Contains(modo_farmaco_stampato.Value, @"M")) && (codice_equivalenza.Value.Length>0)) && (!XsltFunctions.Contains(descrizione_farmaco_full.Value, @"®") || !(string.Equals(codice_motivo_per_non_sostituibile.Value, @"4")))) {
                        results.WriteStartElementUnchecked(@"codiceGE");
                        results.StartElementContentUnchecked();
                        results.WriteStringUnchecked(codice_equivalenza.Value);
                        results.WriteEndElementUnchecked(@"codiceGE");
                        results.WriteStartElementUnchecked(@"descrizioneGE");
                        results.StartElementContentUnchecked();
                        results.WriteStringUnchecked(nome_equivalenza.Value);
                        results.WriteEndElementUnchecked(@"descrizioneGE");
                    }
                    else {
                        // In this branch codiceGE and descrizioneGE are still written, but empty,
                        // so both elements appear in every branch.
                        results.WriteStartElementUnchecked(@"codiceGE");
                        results.StartElementContentUnchecked();
                        results.WriteEndElementUnchecked(@"codiceGE");
                        results.WriteStartElementUnchecked(@"descrizioneGE");
                        results.StartElementContentUnchecked();
                        results.WriteEndElementUnchecked(@"descrizioneGE");
                    }
                }
                // A separate navigator is moved onto the row so that moving to its attribute
                // (atomized name 28) does not disturb rowIterator. A missing attribute yields the
                // empty string.
                rowAttributeNavigator = SyncToNavigator(rowAttributeNavigator, rowIterator.Current);
                XPathNavigator io_id_prescrizione_farmaco = runtime.TextRtfConstruction((!rowAttributeNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)))?string.Empty:rowAttributeNavigator.Value, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                string confezioni_quantita_text = string.Empty;
                // Climbs two levels from the row. If either parent is missing, the search is
                // skipped and the quantity stays empty.
                parentNavigator = SyncToNavigator(parentNavigator, rowIterator.Current);
                if (parentNavigator.MoveToParent()) {
                    grandParentNavigator = SyncToNavigator(grandParentNavigator, parentNavigator);
                    if (grandParentNavigator.MoveToParent()) {
                        // Searches the grandparent's children (name 10), their rows (11), their
                        // groups (50) and the candidates (51) inside them for one whose attribute
                        // 28 equals this row's value. The first match that also has a child 52
                        // supplies the quantity, and found stops every loop.
                        bool found = false;
                        ElementContentIterator otherFileIterator = new ElementContentIterator();
                        otherFileIterator.Create(grandParentNavigator, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (!found && otherFileIterator.MoveNext()) {
                            ElementContentIterator otherRowIterator = new ElementContentIterator();
                            otherRowIterator.Create(otherFileIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                            while (!found && otherRowIterator.MoveNext()) {
                                ElementContentIterator groupIterator = new ElementContentIterator();
                                groupIterator.Create(otherRowIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                while (!found && groupIterator.MoveNext()) {
                                    ElementContentIterator candidateIterator = new ElementContentIterator();
                                    candidateIterator.Create(groupIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                    while (!found && candidateIterator.MoveNext()) {
                                        candidateNavigator = SyncToNavigator(candidateNavigator, candidateIterator.Current);
                                        // A candidate must have the attribute for a match. If the
                                        // row has no such attribute, its value is empty and a
                                        // candidate whose attribute is empty will still match.
                                        if ((candidateNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1))) && (string.Equals(candidateNavigator.Value, io_id_prescrizione_farmaco.Value))) {
                                            ElementContentIterator quantityIterator = new ElementContentIterator();
                                            quantityIterator.Create(candidateIterator.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                                            // A matching candidate without child 52 leaves found
                                            // false, so the search carries on to later candidates.
                                            if (quantityIterator.MoveNext()) {
                                                confezioni_quantita_text = quantityIterator.Current.Value;
                                                found = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                XPathNavigator confezioni_quantita = runtime.TextRtfConstruction(confezioni_quantita_text, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
                // quantitaPrestazione is always written, empty when no candidate matched.
                results.WriteStartElementUnchecked(@"quantitaPrestazione");
                results.StartElementContentUnchecked();
                results.WriteStringUnchecked(confezioni_quantita.Value);
                results.WriteEndElementUnchecked(@"quantitaPrestazione");
                results.WriteStartElementUnchecked(@"notaPrestazione");
                results.StartElementContentUnchecked();
                // noteOutput refers to the same writer as results; the note text goes straight
                // into notaPrestazione.
                XmlQueryOutput noteOutput = results;
                ElementContentIterator printNoteIterator = new ElementContentIterator();
                printNoteIterator.Create(rowIterator.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                string nota_text;
                // The note comes from the first non-empty source in this order: the row's child
                // 53, then the prescription-level nota_prescizione, then the row's child 54. Each
                // is cut to its first 256 characters, and if all are empty the element is left
                // empty.
                if ((((!printNoteIterator.MoveNext())?string.Empty:printNoteIterator.Current.Value).Length>0)) {
                    ElementContentIterator printNoteValueIterator = new ElementContentIterator();
                    printNoteValueIterator.Create(rowIterator.Current, runtime.GetAtomizedName(53), runtime.GetAtomizedName(1));
                    nota_text = XsltFunctions.Substring((!printNoteValueIterator.MoveNext())?string.Empty:printNoteValueIterator.Current.Value, 1, 256);
                }
                else if (nota_prescizione.Value.Length>0) {
                    nota_text = XsltFunctions.Substring(nota_prescizione.Value, 1, 256);
                }
                else {
                    ElementContentIterator aicNoteIterator = new ElementContentIterator();
                    aicNoteIterator.Create(rowIterator.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
                    nota_text = XsltFunctions.Substring((!aicNoteIterator.MoveNext())?string.Empty:aicNoteIterator.Current.Value, 1, 256);
                }
                noteOutput.WriteStringUnchecked(nota_text);
                results.WriteEndElementUnchecked(@"notaPrestazione");
                results.WriteStartElementUnchecked(@"nonSost");
                results.StartElementContentUnchecked();
                // The flag is "S" when the 70-character description still contains ®, otherwise
                // "N". The same test decides whether codMotivazione gets content.
                results.WriteStringUnchecked(XsltFunctions.Contains(descrizione_farmaco_full.Value, @"®")?@"S":@"N");
                results.WriteEndElementUnchecked(@"nonSost");
                // codMotivazione is opened and closed for every row, but holds the reason code
                // only when the description contains ®; otherwise it stays empty.
                results.WriteStartElementLocalName(@"codMotivazione");
                if (XsltFunctions.Contains(descrizione_farmaco_full.Value, @"®")) {
                    results.StartElementContentUnchecked();
                    results.WriteStringUnchecked(codice_motivo_per_non_sostituibile.Value);
                }
                results.WriteEndElement();
                // The row node becomes the context node of the tail, and every per-row fragment is
                // passed along with the prescription-level values received by this method.
                WriteDrugRowTail(runtime, rowIterator.Current, confezioni_quantita, io_id_prescrizione_farmaco, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
                // Closes prestazioneFarmaceutica only after the tail has written into it.
                results.WriteEndElement();
            }
        }
        // Closes prestazioniFarmaceutiche and then elencoPrestazioni, matching the two elements
        // opened before the loops.
        results.WriteEndElement();
        results.WriteEndElement();
    }
    /// <summary>
    /// Forwards everything to WriteDrugDosageAndRepeats with the same values, but with the parameters in a different
    /// order. Keep the two lists aligned by name, not by position.
    /// </summary>
    private static void WriteDrugRowTail(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator confezioni_quantita, XPathNavigator io_id_prescrizione_farmaco, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator modo_farmaco_stampato, XPathNavigator descrizione_farmaco, XPathNavigator descrizione_farmaco_temp, XPathNavigator descrizione_farmaco_full, XPathNavigator codice_aic_farmaco, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator id_prescrizione)
    {
        XmlQueryOutput results = runtime.Output;
        // Here the prescription-level values arrive in reverse order: id_prescrizione moves from
        // last to just after codice_aic_farmaco, and nota_prescizione moves to last.
        WriteDrugDosageAndRepeats(runtime, contextNode, confezioni_quantita, io_id_prescrizione_farmaco, nome_equivalenza, codice_equivalenza, modo_farmaco_stampato, descrizione_farmaco, descrizione_farmaco_temp, descrizione_farmaco_full, codice_aic_farmaco, id_prescrizione, tipologia_della_ricetta_mw, tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
    }
}
