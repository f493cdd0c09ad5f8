/*
 * Writes parts of an HL7 v2 XML message in the urn:hl7-org:v2xml namespace through the XSLT query
 * runtime's output: patient address, contact and citizenship fields, the prescription note
 * segments, and one OMP_O09.ORDER element per drug item. Values come from accessor methods such as
 * paziente_* and prescription_*, and from navigating the input tree by atomized names. WriteOrders
 * walks the items and builds several small result tree fragments for each one. It then passes them
 * down WriteOrderBody and WriteOrderDetail to the RXO and RXR writers. Every StartRtfConstruction
 * swaps runtime.Output for a fragment writer until the matching EndRtfConstruction hands the
 * previous writer back through its out parameter, so these pairs must stay balanced and correctly
 * nested. Text written between a pair lands in the fragment and not in the message.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    /// <summary>
    /// Writes a home-address PID.11, then a birth-place PID.11, then up to three PID.13 contacts,
    /// then one PID.26 citizenship element, each as a separate element on the current output.
    /// Optional parts are left out only when their source value is the empty string;
    /// whitespace-only values still count as present.
    /// </summary>
    private static void WritePatientAddressesAndContacts(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "PID.11", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // Only the street is tested; the house number is appended after a single space even when
        // empty, so street "S" with number "12" gives "S 12", and with no number gives "S " with a
        // trailing space.
        if (paziente_domicilio_via_piazza(runtime).Value.Length > 0) {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(string.Concat(paziente_domicilio_via_piazza(runtime).Value, " ", paziente_domicilio_numero_civico(runtime).Value));
            output.WriteEndElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
        }
        // The checked WriteStartElement is needed here because, when the street is empty, no
        // StartElementContentUnchecked has run for PID.11 yet, and the checked writer closes the
        // PID.11 start tag itself before opening XAD.3.
        output.WriteStartElement("", "XAD.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // The municipality is written unconditionally, so an empty value still produces an empty
        // XAD.3 element.
        output.WriteStringUnchecked(paziente_domicilio_comune(runtime).Value);
        output.WriteEndElement();
        output.WriteStartElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_domicilio_codice_regione(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
        // The postal code, like the province code further down, is written only when non-empty.
        if (paziente_domicilio_cap(runtime).Value.Length > 0) {
            output.WriteStartElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_domicilio_cap(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
        }
        // In the HL7 address type, "H" marks this repetition as the home address; the second
        // PID.11 below uses "N" for the birth place.
        output.WriteStartElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("H");
        output.WriteEndElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        if (paziente_domicilio_sigla_provincia(runtime).Value.Length > 0) {
            output.WriteStartElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_domicilio_sigla_provincia(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
        }
        output.WriteStartElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_domicilio_codice_comune_istat(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        // Closes the first PID.11 with the checked writer, matching its checked start.
        output.WriteEndElement();
        // The birth-place PID.11 is always written and has no emptiness checks, so missing birth
        // data yields empty XAD.3 and XAD.9 elements instead of omitting them.
        output.WriteStartElement("", "PID.11", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XAD.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_nascita_comune(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("N");
        output.WriteEndElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_nascita_codice_comune_istat(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        output.WriteEndElement();
        // Each non-empty contact gets its own PID.13 element, in the fixed order phone, mobile,
        // email. Phone and mobile both use "PRN" and email uses "NET", so a patient with only an
        // email gets a single PID.13 with "NET".
        if (paziente_telefono(runtime).Value.Length > 0) {
            output.WriteStartElement("", "PID.13", "urn:hl7-org:v2xml");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("PRN");
            output.WriteEndElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_telefono(runtime).Value);
            output.WriteEndElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.WriteEndElement();
        }
        if (paziente_cellulare(runtime).Value.Length > 0) {
            output.WriteStartElement("", "PID.13", "urn:hl7-org:v2xml");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("PRN");
            output.WriteEndElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_cellulare(runtime).Value);
            output.WriteEndElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.WriteEndElement();
        }
        if (paziente_email(runtime).Value.Length > 0) {
            output.WriteStartElement("", "PID.13", "urn:hl7-org:v2xml");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("NET");
            output.WriteEndElementUnchecked("", "XTN.2", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_email(runtime).Value);
            output.WriteEndElementUnchecked("", "XTN.4", "urn:hl7-org:v2xml");
            output.WriteEndElement();
        }
        // PID.26 is always written, and its content depends only on the birth ISTAT code read
        // through the accessor.
        output.WriteStartElement("", "PID.26", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        // XPath substring positions start at 1, so (1, 3) is the first three characters. An empty
        // or shorter code can never equal "999" and takes this branch, writing "100" and
        // "ITALIANA".
        if (!string.Equals(XsltFunctions.Substring(paziente_nascita_codice_comune_istat(runtime).Value, 1, 3), "999")) {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("100");
            output.WriteEndElementUnchecked("", "CE.4", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.5", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("ITALIANA");
            output.WriteEndElementUnchecked("", "CE.5", "urn:hl7-org:v2xml");
        } else {
            // For a code whose first three characters are "999", characters four to six go into
            // CE.4; for example, "999XYZ" gives "XYZ", and CE.5 is written as an empty element.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "CE.4", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltFunctions.Substring(paziente_nascita_codice_comune_istat(runtime).Value, 4, 3));
            output.WriteEndElementUnchecked("", "CE.4", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "CE.5", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "CE.5", "urn:hl7-org:v2xml");
        }
        // CE.6 is written after either branch, so both forms of PID.26 end with "ISTAT".
        output.WriteStartElementUnchecked("", "CE.6", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("ISTAT");
        output.WriteEndElementUnchecked("", "CE.6", "urn:hl7-org:v2xml");
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes the standard-prescription NTE every time and a follow-up NTE only under the condition
    /// below; the order of the two calls fixes their order in the message.
    /// </summary>
    private static void WriteStandardPrescriptionAndFollowUp(XmlQueryRuntime runtime, IList<XPathItem> piano_terapeutico_FOLLOW_UP) {
        XmlQueryOutput output = runtime.Output;
        XmlQueryNodeSequence standardPrescription = null;
        // CreateOrReuse with a null first argument creates a new sequence holding the accessor's
        // result, which WriteNteSegment receives as its content.
        standardPrescription = XmlQueryNodeSequence.CreateOrReuse(standardPrescription, prescription_prescrizione_standard(runtime));
        WriteNteSegment(
            runtime,
            standardPrescription,
            "PrescrizioneStandard",
            "Prescrizione Standard");
        // Both conditions are needed: the prescription type must be exactly "TER", and the
        // follow-up's string value must stay non-empty after space normalization, so
        // whitespace-only follow-up data writes no second NTE.
        if (string.Equals(prescription_type(runtime).Value, "TER") && XsltFunctions.NormalizeSpace(XsltConvert.ToString(piano_terapeutico_FOLLOW_UP)).Length > 0)
            WriteNteSegment(
                runtime,
                piano_terapeutico_FOLLOW_UP,
                "DataFU",
                "Data Follow Up");
    }
    /// <summary>
    /// Emits one OMP_O09.ORDER for each atom-40 child of each atom-39 child of context. Each
    /// contains an ORC, a TIMING with TQ1, and the RXO/RXR content from WriteOrderDetail. The
    /// iterators and navigators are declared once and re-created with Create or SyncToNavigator for
    /// every item.
    /// </summary>
    private static void WriteOrders(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator piano_terapeutico_FOLLOW_UP) {
        ElementContentIterator drugGroups = default(ElementContentIterator);
        ElementContentIterator drugs = default(ElementContentIterator);
        XmlQueryNodeSequence ids = null;
        XPathNavigator idNav = null;
        XPathNavigator parentNav = null;
        XPathNavigator grandParentNav = null;
        ElementContentIterator prescriptionsIter = default(ElementContentIterator);
        ElementContentIterator prescriptionIter = default(ElementContentIterator);
        ElementContentIterator examsIter = default(ElementContentIterator);
        ElementContentIterator examIter = default(ElementContentIterator);
        XPathNavigator examIdNav = null;
        ElementContentIterator quantitaIter = default(ElementContentIterator);
        ElementContentIterator planIter = default(ElementContentIterator);
        ElementContentIterator protocolIter = default(ElementContentIterator);
        ElementContentIterator protocolValueIter = default(ElementContentIterator);
        ElementContentIterator generatedProtocolIter = default(ElementContentIterator);
        XmlQueryNodeSequence protocolSequence = null;
        ElementContentIterator extendedDescriptionIter = default(ElementContentIterator);
        ElementContentIterator notaCufIter = default(ElementContentIterator);
        XmlQueryNodeSequence notaCuf = null;
        ElementContentIterator notaCufCopyIter = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // position is never reset between groups, so two groups with 2 and 3 items number their
        // orders 1 to 5.
        int position = 0;
        drugGroups.Create(context, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
        while (drugGroups.MoveNext()) {
            drugs.Create(drugGroups.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
            while (drugs.MoveNext()) {
                position++;
                output.WriteStartElement("", "OMP_O09.ORDER", "urn:hl7-org:v2xml");
                output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                output.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools");
                // ids holds at most the item's own atom-83 attribute. If that attribute is
                // missing, ids is empty, nothing can match below, and quantita stays "".
                ids = XmlQueryNodeSequence.CreateOrReuse(ids);
                // idNav is moved onto the attribute, so it must be re-synced to the current item
                // on every pass.
                idNav = SyncToNavigator(idNav, drugs.Current);
                if (idNav.MoveToAttribute(runtime.GetAtomizedName(83), runtime.GetAtomizedName(1))) {
                    ids.AddClone(idNav);
                }
                // quantita receives the atom-86 text of the first matching exam in document order;
                // found stops all four nested loops at once.
                string quantita = "";
                bool found = false;
                parentNav = SyncToNavigator(parentNav, drugs.Current);
                // The lookup is limited to the item's grandparent. An item with no parent or
                // grandparent keeps an empty quantita.
                if (parentNav.MoveToParent()) {
                    grandParentNav = SyncToNavigator(grandParentNav, parentNav);
                    if (grandParentNav.MoveToParent()) {
                        // The search path is grandparent, then atom-16, atom-17, atom-84 and
                        // atom-85 children, with each level's iterator rebuilt for every parent
                        // node.
                        prescriptionsIter.Create(grandParentNav, runtime.GetAtomizedName(16), runtime.GetAtomizedName(1));
                        while (!found && prescriptionsIter.MoveNext()) {
                            prescriptionIter.Create(prescriptionsIter.Current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
                            while (!found && prescriptionIter.MoveNext()) {
                                examsIter.Create(prescriptionIter.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
                                while (!found && examsIter.MoveNext()) {
                                    examIter.Create(examsIter.Current, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
                                    while (!found && examIter.MoveNext()) {
                                        examIdNav = SyncToNavigator(examIdNav, examIter.Current);
                                        // Exams without an atom-83 attribute cannot match and are
                                        // skipped.
                                        if (!examIdNav.MoveToAttribute(runtime.GetAtomizedName(83), runtime.GetAtomizedName(1)))
                                            continue;
                                        bool matches = false;
                                        // The exam's attribute value is compared as a string
                                        // against each collected id.
                                        for (int index = 0; index < ids.Count; index++) {
                                            if (string.Equals(examIdNav.Value, ids[index].Value)) {
                                                matches = true;
                                                break;
                                            }
                                        }
                                        if (!matches)
                                            continue;
                                        // A matching exam without an atom-86 child leaves found
                                        // false, so the search goes on to later exams.
                                        quantitaIter.Create(examIter.Current, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
                                        if (quantitaIter.MoveNext()) {
                                            quantita = quantitaIter.Current.Value;
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Built before the next StartRtfConstruction, so this text fragment is independent
                // of the output swap; for example, "  2  x " becomes "2 x".
                XPathNavigator quantitaRtf = runtime.TextRtfConstruction(XsltFunctions.NormalizeSpace(quantita), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
                // From here to line 251, output is the RTF writer, so anything written ends up in
                // protocolRtf and not in the message.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                bool isPlan = false;
                // isPlan is true when any atom-81 child is exactly "true"; "True" or " true" do
                // not count.
                planIter.Create(drugs.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                while (planIter.MoveNext()) {
                    if (string.Equals(planIter.Current.Value, "true")) {
                        isPlan = true;
                        break;
                    }
                }
                if (isPlan) {
                    protocolIter.Create(drugs.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
                    string protocol;
                    // A non-empty first atom-87 child is used. Otherwise the first atom-88 child
                    // is used, so an empty atom-87 with an atom-88 of "P1" gives "P1", and neither
                    // child gives "".
                    if ((protocolIter.MoveNext() ? protocolIter.Current.Value : "").Length > 0) {
                        protocolValueIter.Create(drugs.Current, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
                        protocol = protocolValueIter.MoveNext() ? protocolValueIter.Current.Value : "";
                    } else {
                        generatedProtocolIter.Create(drugs.Current, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
                        protocol = generatedProtocolIter.MoveNext() ? generatedProtocolIter.Current.Value : "";
                    }
                    // protocolRtf stays empty unless some atom-81 child is exactly "true".
                    output.WriteStringUnchecked(protocol);
                }
                // The out parameter returns the message writer into output, which is what the ORC
                // and TIMING writes below need.
                XPathNavigator protocolRtf = runtime.EndRtfConstruction(out output);
                protocolSequence = XmlQueryNodeSequence.CreateOrReuse(protocolSequence, protocolRtf);
                // The ORC writer receives the protocol fragment wrapped as a one-item sequence,
                // even when the fragment is empty.
                WriteOrcSegment(runtime, protocolSequence);
                // TIMING wraps the TQ1 segment built from the normalized quantity; its checked
                // start and end pair around the call.
                output.WriteStartElement("", "OMP_O09.TIMING", "urn:hl7-org:v2xml");
                WriteTq1Segment(runtime, quantitaRtf);
                output.WriteEndElement();
                extendedDescriptionIter.Create(drugs.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
                // "true" when the first atom-89 child contains "®", otherwise "false", including
                // when there is no atom-89 child.
                XPathNavigator nonSubstitutable = runtime.TextRtfConstruction(XsltFunctions.Contains(extendedDescriptionIter.MoveNext() ? extendedDescriptionIter.Current.Value : "", "®") ? "true" : "false", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
                XPathNavigator currentDrug = drugs.Current;
                // Positions are handed on as doubles, the XPath number type.
                double drugPosition = XsltConvert.ToDouble(position);
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                // The reason code is the first character of the synthesis when it is 1, 2, 3 or 4,
                // and "4" otherwise. "2. text" gives "2", while "" or "7" give "4"; substitutable
                // items get an empty code.
                if (string.Equals(nonSubstitutable.Value, "true")) {
                    XPathNavigator reasonDigit = runtime.TextRtfConstruction(XsltFunctions.Substring(prescription_sintesi(runtime), 1, 1), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
                    output.WriteStringUnchecked(!string.Equals(reasonDigit.Value, "1") && !string.Equals(reasonDigit.Value, "2") && !string.Equals(reasonDigit.Value, "3") && !string.Equals(reasonDigit.Value, "4") ? "4" : reasonDigit.Value);
                }
                XPathNavigator reasonCode = runtime.EndRtfConstruction(out output);
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                // isNonSubstitutable holds "1" for non-substitutable items and is empty otherwise.
                if (string.Equals(nonSubstitutable.Value, "true"))
                    output.WriteStringUnchecked("1");
                XPathNavigator isNonSubstitutable = runtime.EndRtfConstruction(out output);
                // This RTF stays open through the nota_cuf handling. It is closed inside the
                // WriteOrderBody argument list, and that close also restores output for line 305.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                bool hasNotaCuf = false;
                notaCufIter.Create(drugs.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                while (notaCufIter.MoveNext()) {
                    // An entry of "." does not count as a note. Items whose atom-90 entries
                    // are all "." leave this RTF empty and skip WriteLeftPadded.
                    if (!string.Equals(notaCufIter.Current.Value, ".")) {
                        hasNotaCuf = true;
                        break;
                    }
                }
                // Without a real note the fragment stays empty, and WriteOrderDetail receives an
                // empty nota_cuf_assegnata.
                if (hasNotaCuf) {
                    notaCuf = XmlQueryNodeSequence.CreateOrReuse(notaCuf);
                    notaCufCopyIter.Create(drugs.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
                    while (notaCufCopyIter.MoveNext()) {
                        // Once one real note exists, all atom-90 entries are copied,
                        // including any "." ones.
                        notaCuf.AddClone(notaCufCopyIter.Current);
                    }
                    // WriteLeftPadded is called while the RTF from line 271 is runtime's current output, so
                    // anything it writes there becomes nota_cuf_assegnata.
                    WriteLeftPadded(
                        runtime,
                        notaCuf,
                        3d,
                        0d);
                }
                // The arguments are positional: the nota_cuf RTF goes to nota_cuf_assegnata,
                // protocolRtf to piano_terapeutico_PROTOCOLLO, and quantitaRtf to
                // prescrizioni_quantita.
                WriteOrderBody(
                    runtime,
                    currentDrug,
                    drugPosition,
                    reasonCode,
                    isNonSubstitutable,
                    nonSubstitutable,
                    runtime.EndRtfConstruction(out output),
                    protocolRtf,
                    quantitaRtf,
                    ids,
                    piano_terapeutico_FOLLOW_UP
                );
                // Closes the OMP_O09.ORDER element opened at the top of this item's loop, after
                // all its segments have been written.
                output.WriteEndElement();
            }
        }
    }
    /// <summary>
    /// Writes nothing itself and forwards every argument unchanged, in the same order, to
    /// WriteOrderDetail.
    /// </summary>
    private static void WriteOrderBody(XmlQueryRuntime runtime, XPathNavigator farmaco, double position, XPathNavigator codice_motivazione, XPathNavigator is_nonSost, XPathNavigator non_sostituibile, XPathNavigator nota_cuf_assegnata, XPathNavigator piano_terapeutico_PROTOCOLLO, XPathNavigator prescrizioni_quantita, IList<XPathNavigator> io_id_prescrizione_accertamento, XPathNavigator piano_terapeutico_FOLLOW_UP) {
        XmlQueryOutput output = runtime.Output;
        WriteOrderDetail(
            runtime,
            farmaco,
            position,
            codice_motivazione,
            is_nonSost,
            non_sostituibile,
            nota_cuf_assegnata,
            piano_terapeutico_PROTOCOLLO,
            prescrizioni_quantita,
            io_id_prescrizione_accertamento,
            piano_terapeutico_FOLLOW_UP
        );
    }
    /// <summary>
    /// Gathers the per-item values and the reason-dependent texts, then passes them to WriteRxoSegment and calls
    /// WriteRxrSegment.
    /// </summary>
    private static void WriteOrderDetail(XmlQueryRuntime runtime, XPathNavigator farmaco, double position, XPathNavigator codice_motivazione, XPathNavigator is_nonSost, XPathNavigator non_sostituibile, XPathNavigator nota_cuf_assegnata, XPathNavigator piano_terapeutico_PROTOCOLLO, XPathNavigator prescrizioni_quantita, IList<XPathNavigator> io_id_prescrizione_accertamento, XPathNavigator piano_terapeutico_FOLLOW_UP) {
        ElementContentIterator flagIter = default(ElementContentIterator);
        ElementContentIterator valueIter = default(ElementContentIterator);
        XmlQueryNodeSequence firstChildren = null;
        ElementContentIterator firstChildrenIter = default(ElementContentIterator);
        XmlQueryNodeSequence secondChildren = null;
        ElementContentIterator secondChildrenIter = default(ElementContentIterator);
        XmlQueryNodeSequence thirdChildren = null;
        ElementContentIterator thirdChildrenIter = default(ElementContentIterator);
        ElementContentIterator firstTextIter = default(ElementContentIterator);
        ElementContentIterator secondTextIter = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        bool isFlagged = false;
        // isFlagged becomes true when any atom-91 child is exactly "A", checked across all such
        // children.
        flagIter.Create(farmaco, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
        while (flagIter.MoveNext()) {
            if (string.Equals(flagIter.Current.Value, "A")) {
                isFlagged = true;
                break;
            }
        }
        string selectedValue;
        // A flagged item sends an empty value; otherwise the first atom-92 child is sent, or "" if
        // none exists. Children "B" and "A" under atom-91 therefore give "".
        if (isFlagged) {
            selectedValue = "";
        } else {
            valueIter.Create(farmaco, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
            selectedValue = valueIter.MoveNext() ? valueIter.Current.Value : "";
        }
        XPathNavigator selectedValueRtf = runtime.TextRtfConstruction(selectedValue, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
        // All atom-93, atom-94 and atom-41 children are copied into separate sequences, which are
        // empty when the item has none.
        firstChildren = XmlQueryNodeSequence.CreateOrReuse(firstChildren);
        firstChildrenIter.Create(farmaco, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
        while (firstChildrenIter.MoveNext()) {
            firstChildren.AddClone(firstChildrenIter.Current);
        }
        secondChildren = XmlQueryNodeSequence.CreateOrReuse(secondChildren);
        secondChildrenIter.Create(farmaco, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
        while (secondChildrenIter.MoveNext()) {
            secondChildren.AddClone(secondChildrenIter.Current);
        }
        thirdChildren = XmlQueryNodeSequence.CreateOrReuse(thirdChildren);
        thirdChildrenIter.Create(farmaco, runtime.GetAtomizedName(41), runtime.GetAtomizedName(1));
        while (thirdChildrenIter.MoveNext()) {
            thirdChildren.AddClone(thirdChildrenIter.Current);
        }
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        // An empty reason code, as substitutable items have, is not "4", so both texts are filled.
        // Only code "4" leaves these two fragments empty.
        if (!string.Equals(codice_motivazione.Value, "4")) {
            firstTextIter.Create(farmaco, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(firstTextIter.MoveNext() ? firstTextIter.Current.Value : "");
        }
        XPathNavigator firstTextRtf = runtime.EndRtfConstruction(out output);
        runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
        if (!string.Equals(codice_motivazione.Value, "4")) {
            secondTextIter.Create(farmaco, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(secondTextIter.MoveNext() ? secondTextIter.Current.Value : "");
        }
        XPathNavigator secondTextRtf = runtime.EndRtfConstruction(out output);
        // The synthesis is used unless the code is "4" and the synthesis is blank after
        // normalization; only then does the fixed default text take its place.
        XPathNavigator motivationText = runtime.TextRtfConstruction(!string.Equals(codice_motivazione.Value, "4") || XsltFunctions.NormalizeSpace(prescription_sintesi(runtime)).Length != 0 ? prescription_sintesi(runtime) : "4. Non art.15, comma 11-bis (Linee guida TS 25/2/2013)", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
        WriteRxoSegment(
            runtime,
            position,
            selectedValueRtf,
            firstChildren,
            secondChildren,
            prescrizioni_quantita,
            nota_cuf_assegnata,
            thirdChildren,
            non_sostituibile,
            firstTextRtf,
            secondTextRtf,
            codice_motivazione,
            motivationText
        );
        // RXR is written after RXO returns, so it follows the RXO content inside the same order
        // element.
        WriteRxrSegment(runtime);
    }
    /// <summary>
    /// Writes the first note left-padded with pad_char to final_length characters: "4" gives "004".
    /// </summary>
    private static void WriteLeftPadded(XmlQueryRuntime runtime, IList<XPathNavigator> nota_cuf, double final_length, double pad_char) {
        XmlQueryOutput output = runtime.Output;
        // Only the first note is used; any later notes in the list are ignored.
        string nota = (nota_cuf.Count == 0) ? "" : nota_cuf[0].Value;
        // The length is compared as a number, and pad_char 0 converts to the string "0". An empty
        // list gives "000", "1234" stays unchanged and is not truncated, and notes "." then "74"
        // from WriteOrders give "00.".
        while (XsltConvert.ToDouble(nota.Length) < final_length) {
            nota = XsltConvert.ToString(pad_char) + nota;
        }
        // The checked WriteString is used because this writes into whatever output is current,
        // which in WriteOrders is a text fragment.
        output.WriteString(nota);
    }
}
