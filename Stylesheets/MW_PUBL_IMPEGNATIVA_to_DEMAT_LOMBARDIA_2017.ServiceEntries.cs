/*
 * Writes, through the XSLT runtime's output writer, the per-service parts of a prescription as XML
 * elements. WriteOtherServices walks two levels of child elements below the context node and emits
 * one prestazioneSpecialistica element for each service found there. Each of those elements gets a
 * code, a description, a quantity and a note, read from the service itself and from a quantity
 * table two ancestors above it, matched by an id attribute. WriteSpecialistServiceFields writes a
 * flat run of sibling elements for a single context node: it picks the quantity and the access
 * type through ordered fallback rules, and copies the other fields from same-named children. Both
 * methods read their input only through ElementContentIterator lookups keyed by atomized names,
 * and write only to runtime.Output. Each element is closed before the next one is started.
 */
#pragma warning disable 1591

using System;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
    
    /// <summary>
    /// Emits one prestazioneSpecialistica element for each service element reached through two
    /// child-name steps below context, in document order. When either step finds no children,
    /// nothing is written.
    /// </summary>
    private static void WriteOtherServices(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
    {
        // ElementContentIterator is a struct, and each Create call resets it, so a single instance
        // serves every pass of its loop level.
        ElementContentIterator groupIterator = default(ElementContentIterator);
        ElementContentIterator serviceIterator = default(ElementContentIterator);
        ElementContentIterator codesIterator = default(ElementContentIterator);
        ElementContentIterator codeTypeIterator = default(ElementContentIterator);
        ElementContentIterator codeValueIterator = default(ElementContentIterator);
        ElementContentIterator descriptionIterator = default(ElementContentIterator);
        // These navigators start as null and are passed to SyncToNavigator together with a node;
        // the result is kept and handed back on the next pass.
        XPathNavigator parentNavigator = null;
        XPathNavigator grandparentNavigator = null;
        ElementContentIterator quantityGroupIterator = default(ElementContentIterator);
        ElementContentIterator quantityItemIterator = default(ElementContentIterator);
        ElementContentIterator quantityEntryIterator = default(ElementContentIterator);
        ElementContentIterator quantityDetailIterator = default(ElementContentIterator);
        XPathNavigator detailNavigator = null;
        XPathNavigator serviceNavigator = null;
        ElementContentIterator quantityValueIterator = default(ElementContentIterator);
        ElementContentIterator noteIterator = default(ElementContentIterator);
        ElementContentIterator notePrescriptionIterator = default(ElementContentIterator);
        ElementContentIterator noteDescriptionIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;

        // The outer step selects children of context by one atomized name, and the inner step
        // selects their children by another; each inner node is one service.
        groupIterator.Create(context, runtime.GetAtomizedName(113), runtime.GetAtomizedName(1));
        while (groupIterator.MoveNext())
        {
            serviceIterator.Create(groupIterator.Current, runtime.GetAtomizedName(114), runtime.GetAtomizedName(1));
            while (serviceIterator.MoveNext())
            {
                // The service element carries its own namespace declarations. Its children are
                // written with the unchecked calls and declare none of their own.
                output.WriteStartElementLocalName("prestazioneSpecialistica");
                output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
                output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
                output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
                output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
                output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
                output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
                output.WriteNamespaceDeclarationUnchecked("my", "my:my");
                output.StartElementContentUnchecked();

                output.WriteStartElementUnchecked("codicePrestazione");
                output.StartElementContentUnchecked();
                // code stays empty when no code child qualifies, and the substring below then
                // produces an empty codicePrestazione.
                string code = "";
                // Scans the service's code children in order and stops at the first one whose type
                // child equals REF_030000 and that also has a value child. A qualifying code with
                // no value child is passed over, and the scan moves on.
                codesIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1));
                while (codesIterator.MoveNext())
                {
                    // typeMatches becomes true when any type child of this code equals the
                    // literal, not only the first one.
                    bool typeMatches = false;
                    codeTypeIterator.Create(codesIterator.Current, runtime.GetAtomizedName(107), runtime.GetAtomizedName(1));
                    while (codeTypeIterator.MoveNext())
                    {
                        // The comparison is an exact, case-sensitive string match, so surrounding
                        // whitespace or a different case does not qualify.
                        if (string.Equals(codeTypeIterator.Current.Value, "REF_030000"))
                        {
                            typeMatches = true;
                            break;
                        }
                    }
                    if (!typeMatches)
                    {
                        continue;
                    }
                    codeValueIterator.Create(codesIterator.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                    // Only the first value child of the chosen code is read.
                    if (codeValueIterator.MoveNext())
                    {
                        code = codeValueIterator.Current.Value;
                        break;
                    }
                }
                // XPath substring starting at position 3 drops the first two characters. A code of
                // AB1234 is written as 1234, and a code shorter than three characters gives an
                // empty string.
                output.WriteStringUnchecked(XsltFunctions.Substring(code, 3d));
                output.WriteEndElementUnchecked("codicePrestazione");

                output.WriteStartElementUnchecked("descrizionePrestazione");
                output.StartElementContentUnchecked();
                descriptionIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
                // Only the first description child is used; when there is none, an empty
                // descrizionePrestazione is written.
                output.WriteStringUnchecked(!descriptionIterator.MoveNext() ? "" : descriptionIterator.Current.Value);
                output.WriteEndElementUnchecked("descrizionePrestazione");

                output.WriteStartElementUnchecked("quantitaPrestazione");
                output.StartElementContentUnchecked();
                // quantity stays empty unless a matching detail with a value child is found. In
                // that case it holds the first value child of that detail.
                string quantity = "";
                // The lookup climbs two ancestors from the service. A service with fewer than two
                // ancestors skips the search and gets an empty quantitaPrestazione.
                parentNavigator = SyncToNavigator(parentNavigator, serviceIterator.Current);
                if (parentNavigator.MoveToParent())
                {
                    grandparentNavigator = SyncToNavigator(grandparentNavigator, parentNavigator);
                    if (grandparentNavigator.MoveToParent())
                    {
                        // quantityFound stops all the nested loops at the first match in document
                        // order, so a later detail with the same id is ignored.
                        bool quantityFound = false;
                        // The table is searched through three child-name steps below the
                        // grandparent, and each detail at the fourth step is compared with the
                        // service.
                        quantityGroupIterator.Create(grandparentNavigator, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                        while (!quantityFound && quantityGroupIterator.MoveNext())
                        {
                            quantityItemIterator.Create(quantityGroupIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                            while (!quantityFound && quantityItemIterator.MoveNext())
                            {
                                quantityEntryIterator.Create(quantityItemIterator.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                                while (!quantityFound && quantityEntryIterator.MoveNext())
                                {
                                    quantityDetailIterator.Create(quantityEntryIterator.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                                    while (quantityDetailIterator.MoveNext())
                                    {
                                        detailNavigator = SyncToNavigator(detailNavigator, quantityDetailIterator.Current);
                                        // Details without the id attribute cannot be matched, so
                                        // they are passed over.
                                        if (!detailNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)))
                                        {
                                            continue;
                                        }
                                        string detailId = detailNavigator.Value;
                                        serviceNavigator = SyncToNavigator(serviceNavigator, serviceIterator.Current);
                                        // A service without the id attribute compares as an empty
                                        // string, so it matches only a detail whose id attribute
                                        // is empty.
                                        string serviceId = !serviceNavigator.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? "" : serviceNavigator.Value;
                                        // The service id goes through a text fragment and is read
                                        // back as its string value before the comparison. The
                                        // match is exact, so id 12 matches 12 but not 012.
                                        if (!string.Equals(detailId, runtime.TextRtfConstruction(serviceId, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl").Value))
                                        {
                                            continue;
                                        }
                                        // A matching detail with no value child does not end the
                                        // search; the next detail is tried.
                                        quantityValueIterator.Create(quantityDetailIterator.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                                        if (quantityValueIterator.MoveNext())
                                        {
                                            quantity = quantityValueIterator.Current.Value;
                                            quantityFound = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The quantity goes through the same text-fragment round trip before it is
                // written, so the output is that fragment's string value.
                output.WriteStringUnchecked(runtime.TextRtfConstruction(quantity, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl").Value);
                output.WriteEndElementUnchecked("quantitaPrestazione");

                output.WriteStartElementUnchecked("notaPrestazione");
                output.StartElementContentUnchecked();
                // The source of note depends on the first child with the note-test name. A
                // non-empty value selects the first prescription-note child; an empty or missing
                // value selects the first description-note child. A missing chosen child gives an
                // empty string.
                string note;
                noteIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
                if ((!noteIterator.MoveNext() ? "" : noteIterator.Current.Value).Length > 0)
                {
                    notePrescriptionIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
                    note = !notePrescriptionIterator.MoveNext() ? "" : notePrescriptionIterator.Current.Value;
                }
                else
                {
                    noteDescriptionIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
                    note = !noteDescriptionIterator.MoveNext() ? "" : noteDescriptionIterator.Current.Value;
                }
                output.WriteStringUnchecked(note);
                output.WriteEndElementUnchecked("notaPrestazione");
                // Closes prestazioneSpecialistica, which was opened with
                // WriteStartElementLocalName; the inner elements were already closed by name.
                output.WriteEndElement();
            }
        }
    }
    
    /// <summary>
    /// Writes seven sibling elements for one service node given as context, in a fixed order:
    /// quantity, note, access type, then four copied fields. prescrizioni_quantita supplies the raw
    /// quantity that the rules below keep or reshape.
    /// </summary>
    private static void WriteSpecialistServiceFields(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
    {
        // kindIterator is created again for each fallback rule, so every rule rescans the kind
        // children from the start.
        ElementContentIterator kindIterator = default(ElementContentIterator);
        ElementContentIterator levelIterator = default(ElementContentIterator);
        ElementContentIterator divisorIterator = default(ElementContentIterator);
        ElementContentIterator remainderIterator = default(ElementContentIterator);
        ElementContentIterator noteIterator = default(ElementContentIterator);
        ElementContentIterator notePrescriptionIterator = default(ElementContentIterator);
        ElementContentIterator noteDescriptionIterator = default(ElementContentIterator);
        ElementContentIterator accessIterator = default(ElementContentIterator);
        ElementContentIterator accessValueIterator = default(ElementContentIterator);
        XPathNavigator parentNavigator = null;
        XPathNavigator grandparentNavigator = null;
        ElementContentIterator groupIterator = default(ElementContentIterator);
        ElementContentIterator itemIterator = default(ElementContentIterator);
        ElementContentIterator typeIterator = default(ElementContentIterator);
        ElementContentIterator valueIterator = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;

        // Each sibling element opened in this method carries the same namespace declarations as
        // prestazioneSpecialistica.
        output.WriteStartElementLocalName("quantitaPrestazione");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // null means no rule has picked a quantity yet. Each later block runs only while it is
        // still null, so the first rule that applies wins: N, then G, then C, then the raw value.
        string quantity = null;
        bool isNormal = false;
        // When any kind child equals N, the raw prescrizioni_quantita value is used unchanged, and
        // the G and C rules are skipped.
        kindIterator.Create(context, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
        while (kindIterator.MoveNext())
        {
            if (string.Equals(kindIterator.Current.Value, "N"))
            {
                isNormal = true;
                break;
            }
        }
        if (isNormal)
        {
            quantity = prescrizioni_quantita.Value;
        }
        if (quantity == null)
        {
            // Only the first kind child equal to G is acted on. The break after the inner loop
            // leaves the outer loop even when no level child qualified, and quantity then stays
            // null for the C rule.
            kindIterator.Create(context, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
            while (kindIterator.MoveNext())
            {
                if (!string.Equals(kindIterator.Current.Value, "G"))
                {
                    continue;
                }
                levelIterator.Create(context, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                while (levelIterator.MoveNext())
                {
                    // A level value that is not a number converts to NaN and fails this test, as
                    // zero and negatives do, so the loop moves on to the next level child.
                    if (!(XsltConvert.ToDouble(levelIterator.Current.Value) > 0d))
                    {
                        continue;
                    }
                    // A non-numeric raw quantity converts to NaN, which carries through the
                    // arithmetic into the written value.
                    double total = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                    divisorIterator.Create(context, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                    // The divisor is read from the first level child in document order, and the
                    // quotient is rounded up. A total of 7 with a level of 3 gives ceiling(2.33) =
                    // 3, written as 3; a total of 6 gives 2.
                    quantity = XsltConvert.ToString(Math.Ceiling(total / XsltConvert.ToDouble(!divisorIterator.MoveNext() ? "" : divisorIterator.Current.Value)));
                    break;
                }
                break;
            }
        }
        if (quantity == null)
        {
            kindIterator.Create(context, runtime.GetAtomizedName(118), runtime.GetAtomizedName(1));
            while (kindIterator.MoveNext())
            {
                if (!string.Equals(kindIterator.Current.Value, "C"))
                {
                    continue;
                }
                // The C rule selects children the same way as the G rule: the first C kind, the
                // first positive level, and a divisor taken from the first level child. Only the
                // arithmetic differs.
                levelIterator.Create(context, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                while (levelIterator.MoveNext())
                {
                    if (!(XsltConvert.ToDouble(levelIterator.Current.Value) > 0d))
                    {
                        continue;
                    }
                    double total = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                    divisorIterator.Create(context, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                    // The quotient is rounded down here, and the remainder is added to it below.
                    double quotient = Math.Floor(total / XsltConvert.ToDouble(!divisorIterator.MoveNext() ? "" : divisorIterator.Current.Value));
                    double dividend = XsltConvert.ToDouble(prescrizioni_quantita.Value);
                    remainderIterator.Create(context, runtime.GetAtomizedName(119), runtime.GetAtomizedName(1));
                    // For example, a total of 7 with a level of 3 gives floor(2.33) = 2 plus 7 mod
                    // 3 = 1, written as 3. A total of 6 gives 2 + 0 = 2, and 8 gives 2 + 2 = 4.
                    quantity = XsltConvert.ToString(quotient + dividend % XsltConvert.ToDouble(!remainderIterator.MoveNext() ? "" : remainderIterator.Current.Value));
                    break;
                }
                break;
            }
        }
        // With no N kind and no applicable G or C rule, the raw quantity is used as it is.
        if (quantity == null)
        {
            quantity = prescrizioni_quantita.Value;
        }
        // As in WriteOtherServices, the chosen quantity passes through a text fragment and its
        // string value is written.
        output.WriteStringUnchecked(runtime.TextRtfConstruction(quantity, "file:///c:/Users/builder/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl").Value);
        output.WriteEndElement();

        output.WriteStartElementLocalName("notaPrestazione");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        string note;
        // Same note selection as in WriteOtherServices, but the children are read from context
        // itself.
        noteIterator.Create(context, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
        if ((!noteIterator.MoveNext() ? "" : noteIterator.Current.Value).Length > 0)
        {
            notePrescriptionIterator.Create(context, runtime.GetAtomizedName(116), runtime.GetAtomizedName(1));
            note = !notePrescriptionIterator.MoveNext() ? "" : notePrescriptionIterator.Current.Value;
        }
        else
        {
            noteDescriptionIterator.Create(context, runtime.GetAtomizedName(117), runtime.GetAtomizedName(1));
            note = !noteDescriptionIterator.MoveNext() ? "" : noteDescriptionIterator.Current.Value;
        }
        output.WriteStringUnchecked(note);
        output.WriteEndElement();

        output.WriteStartElementLocalName("tipoAccesso");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // accessType is chosen by ordered rules, and null means no rule has applied yet.
        string accessType = null;
        // When any access child is non-empty, the value written is that of the first access child
        // in document order.
        accessIterator.Create(context, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
        while (accessIterator.MoveNext())
        {
            if (!string.Equals(accessIterator.Current.Value, ""))
            {
                accessValueIterator.Create(context, runtime.GetAtomizedName(120), runtime.GetAtomizedName(1));
                accessType = !accessValueIterator.MoveNext() ? "" : accessValueIterator.Current.Value;
                break;
            }
        }
        // Second rule: climb two ancestors from context and scan the type children of every item
        // in the table there. A type of 2 anywhere in the table yields access 0.
        if (accessType == null)
        {
            bool hasTypeTwo = false;
            parentNavigator = SyncToNavigator(parentNavigator, context);
            if (parentNavigator.MoveToParent())
            {
                grandparentNavigator = SyncToNavigator(grandparentNavigator, parentNavigator);
                if (grandparentNavigator.MoveToParent())
                {
                    groupIterator.Create(grandparentNavigator, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    // hasTypeTwo stops the group and item loops after the first match, and the
                    // inner break stops the type loop.
                    while (!hasTypeTwo && groupIterator.MoveNext())
                    {
                        itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!hasTypeTwo && itemIterator.MoveNext())
                        {
                            typeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                            while (typeIterator.MoveNext())
                            {
                                if (string.Equals(typeIterator.Current.Value, "2"))
                                {
                                    hasTypeTwo = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (hasTypeTwo)
            {
                accessType = "0";
            }
        }
        // The third rule runs only when no 2 was found. A type of 3 yields access 1, so when both
        // values occur, the 2 takes precedence.
        if (accessType == null)
        {
            bool hasTypeThree = false;
            // The navigators are synced to context again, because the previous rule left them
            // positioned on its ancestors.
            parentNavigator = SyncToNavigator(parentNavigator, context);
            if (parentNavigator.MoveToParent())
            {
                grandparentNavigator = SyncToNavigator(grandparentNavigator, parentNavigator);
                if (grandparentNavigator.MoveToParent())
                {
                    groupIterator.Create(grandparentNavigator, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    while (!hasTypeThree && groupIterator.MoveNext())
                    {
                        itemIterator.Create(groupIterator.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                        while (!hasTypeThree && itemIterator.MoveNext())
                        {
                            typeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(121), runtime.GetAtomizedName(1));
                            while (typeIterator.MoveNext())
                            {
                                if (string.Equals(typeIterator.Current.Value, "3"))
                                {
                                    hasTypeThree = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (hasTypeThree)
            {
                accessType = "1";
            }
        }
        // When no rule applied, an empty tipoAccesso element is written.
        if (accessType == null)
        {
            accessType = "";
        }
        output.WriteStringUnchecked(accessType);
        output.WriteEndElement();

        output.WriteStartElementLocalName("numeroNotaMef");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // numeroNotaMef copies the first child with the same name that the note test uses, so a
        // non-empty value here is what sent notaPrestazione to the prescription-note child.
        valueIterator.Create(context, runtime.GetAtomizedName(115), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
        output.WriteEndElement();

        output.WriteStartElementLocalName("condErogabilitaMef");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // condErogabilitaMef, and the two elements after it, each copy the first child with their
        // own name, or write an empty string when that child is missing.
        valueIterator.Create(context, runtime.GetAtomizedName(122), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
        output.WriteEndElement();

        output.WriteStartElementLocalName("approprPrescrittiva");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // approprPrescrittiva uses the same first-child-or-empty lookup, reusing valueIterator
        // after Create resets it.
        valueIterator.Create(context, runtime.GetAtomizedName(123), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
        output.WriteEndElement();

        output.WriteStartElementLocalName("patologia");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // patologia is the last element written; after it closes, the method returns with no
        // element left open.
        valueIterator.Create(context, runtime.GetAtomizedName(124), runtime.GetAtomizedName(1));
        output.WriteStringUnchecked(!valueIterator.MoveNext() ? "" : valueIterator.Current.Value);
        output.WriteEndElement();
    }
}
#pragma warning restore 1591
