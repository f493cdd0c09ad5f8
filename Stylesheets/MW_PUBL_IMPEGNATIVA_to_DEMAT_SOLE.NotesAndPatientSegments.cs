/*
 * Builds the HL7 v2 XML segments of a prescription message (namespace urn:hl7-org:v2xml) by
 * streaming element starts, text and element ends to the runtime's shared output writer. Field
 * values come from accessor methods that take the runtime, and constant codes fill the fixed
 * fields. Each segment method opens its root element, writes the nested components in a set order
 * and closes the root, so every open must be matched and the writer must be ready to start an
 * element when a method is called. WriteMessageNotes passes a fixed series of key/label notes
 * through WriteNteSegment and picks the catalogue-version note by prescription type. For SOLE
 * integration it briefly redirects output to capture the date that WriteCatalogueDate reorders.
 * Many optional fields are left out when their source value is empty.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    /// <summary>
    /// Emits the notes in a fixed order: print format, MAC address, one catalogue or formulary
    /// version note chosen by prescription type, then the internal-prescription flag. Each value is
    /// wrapped as an item or node sequence before it is handed to WriteNteSegment together with a
    /// key and a human-readable label.
    /// </summary>
    private static void WriteMessageNotes(XmlQueryRuntime runtime, System.Collections.Generic.IList<XPathItem> piano_terapeutico_FOLLOW_UP) {
        XmlQueryItemSequence formatoStampa = default;
        XmlQueryItemSequence indirizzoMac = default;
        XmlQueryNodeSequence versioneSole = default;
        XmlQueryItemSequence dataCatalogo = default;
        XmlQueryNodeSequence versioneProntuario = default;
        XmlQueryItemSequence ricettaInterna = default;
        XmlQueryOutput output = runtime.Output;
        // The print format is the constant "A5". StringToAtomicValue wraps a plain string as an
        // atomic item so that it can travel as a sequence.
        formatoStampa = XmlQueryItemSequence.CreateOrReuse(formatoStampa, XmlILStorageConverter.StringToAtomicValue("A5", 0, runtime));
        WriteNteSegment(runtime, formatoStampa, "Stampa", "Formato Stampa");
        indirizzoMac = XmlQueryItemSequence.CreateOrReuse(indirizzoMac, XmlILStorageConverter.StringToAtomicValue(prescription_mac_address(runtime), 0, runtime));
        WriteNteSegment(runtime, indirizzoMac, "MAC", "Indirizzo MAC");
        // Types "ACC" and "RIA" get a catalogue-version note whose form depends on SOLE
        // integration. Every other type, including an empty one, takes the formulary branch below.
        // The comparison is exact and case-sensitive.
        if (string.Equals(prescription_type(runtime).Value, "ACC") || string.Equals(prescription_type(runtime).Value, "RIA")) {
            bool integrazioneSole = false;
            // Integration counts as on when any catalogue name equals "Integrazione_SOLE" exactly.
            // The loop stops at the first match.
            foreach (System.Xml.XPath.XPathNavigator nome in catalogo_nome(runtime)) {
                if (string.Equals(nome.Value, "Integrazione_SOLE")) {
                    integrazioneSole = true;
                    break;
                }
            }
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> versioni = catalogo_versione(runtime);
            // Only the first version node supplies the string. With no version nodes it is "", and
            // the key and label below end right after their fixed prefix.
            string versione = (versioni.Count > 0) ? versioni[0].Value : "";
            if (!integrazioneSole) {
                // The value holds all version nodes, while the key and label carry only the first
                // one. For example, a first version "7" gives key "VersioneCatalogo7" and label
                // "Versione Catalogo 7".
                System.Collections.Generic.IList<XPathItem> versioniItems = XmlILStorageConverter.NavigatorsToItems(catalogo_versione(runtime));
                WriteNteSegment(runtime, versioniItems, string.Concat("VersioneCatalogo", versione), string.Concat("Versione Catalogo ", versione));
            }
            else {
                // StartRtfConstruction redirects output into a buffer, so whatever WriteCatalogueDate writes is
                // captured instead of emitted. EndRtfConstruction must run before output is used
                // again. Otherwise later writes land in the buffer rather than in the document.
                runtime.StartRtfConstruction("file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl", out output);
                // XPath substring is 1-based, so start 6 with length 10 takes characters 6 through
                // 15 of the version. A version shorter than 6 characters yields "", and
                // WriteCatalogueDate then writes nothing.
                dataCatalogo = XmlQueryItemSequence.CreateOrReuse(dataCatalogo, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.Substring(versione, 6, 10), 0, runtime));
                WriteCatalogueDate(runtime, dataCatalogo);
                // The captured text from WriteCatalogueDate is ended, every hyphen is turned into a slash, and the
                // result is wrapped as a text node. For example, a captured "ab-cd-ef" becomes
                // "ab/cd/ef".
                versioneSole = XmlQueryNodeSequence.CreateOrReuse(versioneSole, runtime.TextRtfConstruction(XsltFunctions.Translate(runtime.EndRtfConstruction(out output).Value, "-", "/"), "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
                // The note value is the text node built from the captured and slash-separated
                // date, not the raw version string.
                WriteNteSegment(runtime, versioneSole, "VersioneSOLE", "Versione Catalogo SOLE");
            }
        }
        else {
            System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> versioni = catalogo_versione(runtime);
            string versione = (versioni.Count > 0) ? versioni[0].Value : "";
            string testoVersione;
            // The version counts as present only if it holds non-whitespace characters, so "" or "
            // " falls back to "Catalogo Mw". A present version is used as it is, with its spaces
            // kept.
            if (XsltFunctions.NormalizeSpace(versione).Length > 0) {
                testoVersione = versione;
            }
            else {
                testoVersione = "Catalogo Mw";
            }
            // The text is wrapped as a text node, as in the SOLE branch, so WriteNteSegment
            // receives a node sequence here as well.
            versioneProntuario = XmlQueryNodeSequence.CreateOrReuse(versioneProntuario, runtime.TextRtfConstruction(testoVersione, "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl"));
            WriteNteSegment(runtime, versioneProntuario, "VersioneProntuario", "Versione Prontuario Farmaceutico");
        }
        // The internal-prescription note always carries the constant "0".
        ricettaInterna = XmlQueryItemSequence.CreateOrReuse(ricettaInterna, XmlILStorageConverter.StringToAtomicValue("0", 0, runtime));
        WriteNteSegment(runtime, ricettaInterna, "RicettaInterna", "Ricetta Interna");
        // WriteStandardPrescriptionAndFollowUp runs last, after all the key/value entries above, and receives the follow-up plan
        // unchanged.
        WriteStandardPrescriptionAndFollowUp(runtime, piano_terapeutico_FOLLOW_UP);
    }
    /// <summary>
    /// Writes the PID segment: identity, name, birth date, sex and residence. WritePatientAddressesAndContacts is called before
    /// the segment closes, so anything it writes ends up inside PID.
    /// </summary>
    private static void WritePidSegment(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        // PID is opened with the checked call and declares the "tool" prefix. The nested fields
        // that follow use unchecked calls, which rely on the writer already being in the right
        // state, so their start/content/end order must stay as written.
        output.WriteStartElement("", "PID", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclaration("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PID.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CX.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // CX.1 carries the patient's fiscal code. CX.4/HD.1 and CX.5 are constants naming the
        // issuer and the identifier type.
        output.WriteStringUnchecked(paziente_codice_fiscale(runtime).Value);
        output.WriteEndElementUnchecked("", "CX.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CX.4", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Ministero Finanze");
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "CX.4", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CX.5", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NNITA");
        output.WriteEndElementUnchecked("", "CX.5", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PID.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PID.5", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XPN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XPN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XPN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XPN.2", "urn:hl7-org:v2xml");
        // XPN.6 is written only when the title is longer than one character, so an empty or
        // one-character title leaves the field out.
        if (paziente_titolo(runtime).Value.Length > 1) {
            output.WriteStartElementUnchecked("", "XPN.6", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_titolo(runtime).Value);
            output.WriteEndElementUnchecked("", "XPN.6", "urn:hl7-org:v2xml");
        }
        output.WriteEndElementUnchecked("", "PID.5", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PID.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_nascita_data(runtime).Value);
        output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PID.7", "urn:hl7-org:v2xml");
        // Sex "X" is sent as "U". Any other value, including an empty one, is copied unchanged.
        if (string.Equals(paziente_sesso(runtime).Value, "X")) {
            output.WriteStartElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("U");
            output.WriteEndElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
        }
        else {
            output.WriteStartElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_sesso(runtime).Value);
            output.WriteEndElementUnchecked("", "PID.8", "urn:hl7-org:v2xml");
        }
        // PID.11 is always opened, but its content is started only inside the street branch below.
        output.WriteStartElementUnchecked("", "PID.11", "urn:hl7-org:v2xml");
        if (paziente_residenza_via_piazza(runtime).Value.Length > 0) {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            // Street and house number are joined with one space. For example, "Main" and "5" give
            // "Main 5", and an empty number leaves a trailing space.
            output.WriteStringUnchecked(string.Concat(paziente_residenza_via_piazza(runtime).Value, " ", paziente_residenza_numero_civico(runtime).Value));
            output.WriteEndElementUnchecked("", "SAD.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "XAD.1", "urn:hl7-org:v2xml");
        }
        // The checked start and end are used here because, when the street is empty, PID.11's
        // content has not been started yet. The checked writer performs that transition before
        // opening XAD.3.
        output.WriteStartElement("", "XAD.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_residenza_comune(runtime).Value);
        output.WriteEndElement();
        // XAD.4, XAD.7 (constant "L") and XAD.9 are always written, even when empty. XAD.5 and
        // XAD.8 are dropped when their values are empty.
        output.WriteStartElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_residenza_codice_regione(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.4", "urn:hl7-org:v2xml");
        if (paziente_residenza_cap(runtime).Value.Length > 0) {
            output.WriteStartElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_residenza_cap(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.5", "urn:hl7-org:v2xml");
        }
        output.WriteStartElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("L");
        output.WriteEndElementUnchecked("", "XAD.7", "urn:hl7-org:v2xml");
        if (paziente_residenza_sigla_provincia(runtime).Value.Length > 0) {
            output.WriteStartElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(paziente_residenza_sigla_provincia(runtime).Value);
            output.WriteEndElementUnchecked("", "XAD.8", "urn:hl7-org:v2xml");
        }
        output.WriteStartElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(paziente_residenza_codice_comune_istat(runtime).Value);
        output.WriteEndElementUnchecked("", "XAD.9", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PID.11", "urn:hl7-org:v2xml");
        WritePatientAddressesAndContacts(runtime);
        // The checked end closes whatever element is open at this point.
        // WritePatientAddressesAndContacts must therefore close everything it opens, or PID would
        // not be the element ended here.
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes PD1 with two PD1.3 repetitions, then the PD1.12 flag. The first repetition comes from
    /// the asl_assistenza accessors and is tagged "ASLA", the second from the asl_appartenenza
    /// accessors and is tagged "ASLR".
    /// </summary>
    private static void WritePd1Segment(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "PD1", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // XON.1 is opened and closed with no text, so an empty XON.1 is always present.
        output.WriteEndElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // Region and code are joined with no separator. For example, "080" and "101" give
        // "080101".
        output.WriteStringUnchecked(string.Concat(paziente_asl_assistenza_regione(runtime).Value, paziente_asl_assistenza_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("ASLA");
        output.WriteEndElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("", "XON.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(string.Concat(paziente_asl_appartenenza_regione(runtime).Value, paziente_asl_appartenenza_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "XON.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("ASLR");
        output.WriteEndElementUnchecked("", "XON.7", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PD1.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PD1.12", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // "Y" is written only when prescription_oscurata equals "true" exactly. "True", "1" or an
        // empty value all give "N".
        output.WriteStringUnchecked(((!string.Equals(prescription_oscurata(runtime), "true")) ? ("N") : ("Y")));
        output.WriteEndElementUnchecked("", "PD1.12", "urn:hl7-org:v2xml");
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes PV1 with the constant PV1.2 "A", two PV1.8 repetitions for the referring doctor and
    /// the PV1.20 exemption field.
    /// </summary>
    private static void WritePv1Segment(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "PV1", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "PV1.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("A");
        output.WriteEndElementUnchecked("", "PV1.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // The first PV1.8 identifies the doctor by fiscal code, with the same issuer and
        // identifier-type constants as PID.3. It also adds XCN.22 with the doctor's ASL.
        output.WriteStringUnchecked(referring_doctor_codice_fiscale(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("F");
        output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Ministero Finanze");
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NNITA");
        output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.22", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // ASL region and code are concatenated with no separator, as in PD1.
        output.WriteStringUnchecked(string.Concat(referring_doctor_asl_regione(runtime).Value, referring_doctor_asl_codice(runtime).Value));
        output.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Azienda medico prescrittore");
        output.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.22", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        // The second PV1.8 uses the doctor's regional code with type "CODMAT". It repeats the name
        // and has no XCN.9 or XCN.22.
        output.WriteStartElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_codice_regionale(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(referring_doctor_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("F");
        output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("CODMAT");
        output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "PV1.8", "urn:hl7-org:v2xml");
        // PV1.20 is always written. Each branch starts its content itself.
        output.WriteStartElementUnchecked("", "PV1.20", "urn:hl7-org:v2xml");
        if (codice_esenzione(runtime).Value.Length > 0) {
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(codice_esenzione(runtime).Value);
            output.WriteEndElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
            // FC.2's content is not started here. The checked start of TS.1 performs that step,
            // and the checked end at the close of TS.1 works whether or not an expiry was written.
            output.WriteStartElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
            output.WriteStartElement("", "TS.1", "urn:hl7-org:v2xml");
            // With no expiry, TS.1 is closed without text, which gives an empty element.
            if (scadenza_esenzione(runtime).Value.Length > 0) {
                output.StartElementContentUnchecked();
                output.WriteStringUnchecked(scadenza_esenzione(runtime).Value);
            }
            output.WriteEndElement();
            output.WriteEndElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
        }
        else {
            // Without an exemption code, FC.1 is "N" and FC.2 holds an empty TS.1, the same shape
            // as an exemption that has no expiry.
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("N");
            output.WriteEndElementUnchecked("", "FC.1", "urn:hl7-org:v2xml");
            output.WriteStartElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("", "TS.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "FC.2", "urn:hl7-org:v2xml");
        }
        output.WriteEndElementUnchecked("", "PV1.20", "urn:hl7-org:v2xml");
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes ORC as a new order ("NW") with the prescription IUP, an optional plan protocol, the
    /// signing doctor and the prescription kind.
    /// </summary>
    private static void WriteOrcSegment(XmlQueryRuntime runtime, System.Collections.Generic.IList<XPathItem> piano_terapeutico_PROTOCOLLO) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "ORC", "urn:hl7-org:v2xml");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "ORC.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NW");
        output.WriteEndElementUnchecked("", "ORC.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "ORC.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(prescription_iup(runtime).Value);
        output.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "ORC.2", "urn:hl7-org:v2xml");
        // ORC.8 appears only for type "TER" when the protocol has non-whitespace text. The value
        // written is the unnormalized string, so surrounding spaces are kept. For other types the
        // protocol is ignored.
        if (string.Equals(prescription_type(runtime).Value, "TER") && XsltFunctions.NormalizeSpace(XsltConvert.ToString(piano_terapeutico_PROTOCOLLO)).Length > 0) {
            output.WriteStartElementUnchecked("", "ORC.8", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "EIP.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(XsltConvert.ToString(piano_terapeutico_PROTOCOLLO));
            output.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "EIP.1", "urn:hl7-org:v2xml");
            output.WriteEndElementUnchecked("", "ORC.8", "urn:hl7-org:v2xml");
        }
        // ORC.10 identifies the signing doctor with the same layout as the first PV1.8, but
        // without XCN.22.
        output.WriteStartElementUnchecked("", "ORC.10", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(signer_doctor_codice_fiscale(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.1", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(signer_doctor_cognome(runtime).Value);
        output.WriteEndElementUnchecked("", "FN.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.2", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(signer_doctor_nome(runtime).Value);
        output.WriteEndElementUnchecked("", "XCN.3", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("F");
        output.WriteEndElementUnchecked("", "XCN.7", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("Ministero Finanze");
        output.WriteEndElementUnchecked("", "HD.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "XCN.9", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked("NNITA");
        output.WriteEndElementUnchecked("", "XCN.13", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "ORC.10", "urn:hl7-org:v2xml");
        output.WriteStartElementUnchecked("", "ORC.16", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.StartElementContentUnchecked();
        // ORC.16 takes prescription_tipo_ricetta, not the type used in the TER test above.
        output.WriteStringUnchecked(prescription_tipo_ricetta(runtime).Value);
        output.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        output.WriteEndElementUnchecked("", "ORC.16", "urn:hl7-org:v2xml");
        output.WriteEndElement();
    }
    /// <summary>
    /// Writes the catalogue date, YYYY-MM-DD, as DD-MM-YYYY; WriteMessageNotes then turns its hyphens into slashes.
    /// </summary>
    private static void WriteCatalogueDate(XmlQueryRuntime runtime, System.Collections.Generic.IList<XPathItem> data) {
        XmlQueryOutput output = runtime.Output;
        // The sequence is reduced to its XPath string value, which is "" for an empty sequence.
        string dataValue = XsltConvert.ToString(data);
        // Empty input writes nothing, so the buffer captured by WriteMessageNotes yields an empty
        // date.
        if (dataValue.Length > 0) {
            // Fixed positions cut day, month and year. For example, "1111-22-33" gives "33" from
            // position 9, "22" from position 6 and "1111" from position 1, which makes
            // "33-22-1111". A short input still gets both hyphens: "1111" becomes "--1111".
            output.WriteString(XsltFunctions.Substring(dataValue, 9, 2) + "-" + XsltFunctions.Substring(dataValue, 6, 2) + "-" + XsltFunctions.Substring(dataValue, 1, 4));
        }
    }
}
