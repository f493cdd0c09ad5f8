/*
 * Writes the message bodies that the transform builds from one input document. WriteMessage tests
 * the prescription type and hands the document to the white or the dematerialised envelope writer.
 * The two body methods write the patient and prescription fields. Every value is looked up with
 * FirstPathValue, which follows child-element names given as indexes of the runtime's names table.
 * The body methods read each value once, wrap it as a text fragment and pass it down long
 * parameter lists. All methods write through runtime.Output, a single shared writer, so the order
 * of calls is the order of elements in the output.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
    /// <summary>
    /// The root template: from the document node to the document element, then the message. A
    /// prescription whose type in the source program (prescrizioni/prescrizione/tipo_ricetta) is
    /// exactly "bianca" is registered as a white prescription (WriteWhiteEnvelope, registraPrescrizioniBianche); any
    /// other, or none, as a dematerialised one (WriteDematerialisedEnvelope, registraPrescrizioniPrescrittoreDC).
    /// </summary>
    private static void WriteMessage(XmlQueryRuntime runtime, XPathNavigator document)
    {
        // The path starts at the document node, so its first step is the document element.
        // FirstPathValue returns null when the path matches nothing, and string.Equals(null,
        // "bianca") is false, so a missing type falls to the else branch. The comparison is exact
        // and ordinal: "Bianca" or "bianca " also go dematerialised. Only the first match in
        // document order is tested. If the first prescription says "bianca" and a later one says
        // anything else, the whole message is still white.
        if (string.Equals(FirstPathValue(runtime, document, 4, 10, 11, 0), "bianca"))
        {
            // White branch: the envelope for registraPrescrizioniBianche.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWhiteEnvelope(runtime, document);
        }
        else
        {
            // Any other type, an empty type or no type at all ends up here.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteDematerialisedEnvelope(runtime, document);
        }
    }

    /// <summary>
    /// Body of registraPrescrizioniBianche: reads WriteWhiteDomicileAndDoctorAddress's seven values below the document element,
    /// writes the patient's identity and street, then hands the document element and the values
    /// to WriteWhiteDomicileAndDoctorAddress, which goes on with civicoDomicilioCittadino.
    /// </summary>
    private static void WriteWhiteBody(XmlQueryRuntime runtime, XPathNavigator document)
    {
        // ElementContentIterator is a struct. Create must run before the first MoveNext, or the
        // iterator has no context to walk.
        ElementContentIterator documentElement = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        // Walks the element children of the document node named by index 4 in namespace index 1. A
        // document node has at most one element child, so the body runs once. If the root element
        // has another name or namespace, the loop never runs and this body writes nothing.
        documentElement.Create(document, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        while (documentElement.MoveNext())
        {
            // current is the document element. Every path below is relative to it, and it is
            // handed on to WriteWhiteDomicileAndDoctorAddress.
            XPathNavigator current = documentElement.Current;
            // Each value is read once and turned into a text fragment whose .Value the later
            // methods read. The ?? "" turns an absent path into an empty string, so .Value is
            // never null downstream. The file URI is only the fragment's base URI.
            XPathNavigator nota_prescizione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 8) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator quesito_diagnostico = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 9) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Derived from the diagnostic question rather than read from the input. For example,
            // "2. esame" gives "2", while "7. x", "2-x" or an empty question give "4".
            XPathNavigator codice_motivo_per_non_sostituibile = runtime.TextRtfConstruction(NonSubstitutionReason(quesito_diagnostico.Value), "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator quesito = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 12) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipologia_della_ricetta_siss = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 13) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Reads the same type path that WriteMessage tests, but relative to the document
            // element. In this body it therefore holds "bianca" whenever the first match is the
            // one tested.
            XPathNavigator tipologia_della_ricetta_mw = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 0) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator id_prescrizione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 2) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // XmlQueryOutput wants this order: start the element, declare namespaces, start
            // content, write text, end the element. The declarations belong to the open start tag,
            // so they must come before StartElementContentUnchecked. The element name has no
            // prefix. Here the m prefix is bound to the registraPrescrizioniBianche namespace, not
            // to the PrescrittoreDC one the dematerialised writers use.
            output.WriteStartElementLocalName("codiceFiscaleCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            output.StartElementContentUnchecked();
            // The patient's fiscal code, from the patient path (17, 18). If it is missing, the
            // element is written empty rather than left out.
            output.WriteStringUnchecked(FirstPathValue(runtime, current, 17, 18, 14) ?? "");
            output.WriteEndElement();
            output.WriteStartElementLocalName("cognomeCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            output.StartElementContentUnchecked();
            // Surname, from the same patient path; empty when absent.
            output.WriteStringUnchecked(FirstPathValue(runtime, current, 17, 18, 16) ?? "");
            output.WriteEndElement();
            output.WriteStartElementLocalName("nomeCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            output.StartElementContentUnchecked();
            // Given name, from the same patient path.
            output.WriteStringUnchecked(FirstPathValue(runtime, current, 17, 18, 7) ?? "");
            output.WriteEndElement();
            output.WriteStartElementLocalName("dataNascitaCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            // Content must be started before WriteCompactDate runs, because that method writes
            // into this element. The date is read straight from the path here rather than kept in
            // a variable. It is wrapped in a one-item node sequence because WriteCompactDate takes
            // a sequence.
            output.StartElementContentUnchecked();
            // YYYY-MM-DD is written as YYYYMMDD, as dataEmissione is.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteCompactDate(runtime, XmlQueryNodeSequence.CreateOrReuse(null, runtime.TextRtfConstruction(FirstPathValue(runtime, current, 17, 18, 20, 21) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl")));
            // Closes dataNascitaCittadino once WriteCompactDate has written its text. An absent
            // date reaches WriteCompactDate as an empty fragment.
            output.WriteEndElement();
            output.WriteStartElementLocalName("indirizzoDomicilioCittadino");
            output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
            output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
            output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
            output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
            output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
            output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
            output.WriteNamespaceDeclarationUnchecked("my", "my:my");
            output.StartElementContentUnchecked();
            // At most 40 characters, as in the dematerialised message (WritePatientDomicileAndSasnCard).
            output.WriteStringUnchecked(XsltFunctions.Substring(FirstPathValue(runtime, current, 17, 18, 19, 25, 26, 27) ?? "", 1, 40));
            output.WriteEndElement();
            // The elements from civicoDomicilioCittadino onward come after the street, so this
            // call must stay after the block above. The arguments follow the callee's parameter
            // order, in which codice_motivo_per_non_sostituibile comes before quesito_diagnostico.
            // Reordering these same-typed navigators would compile but swap values in the output.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteWhiteDomicileAndDoctorAddress(runtime, current, nota_prescizione, codice_motivo_per_non_sostituibile, quesito_diagnostico, quesito, tipologia_della_ricetta_siss, tipologia_della_ricetta_mw, id_prescrizione);
        }
    }

    /// <summary>
    /// Body of registraPrescrizioniPrescrittoreDC: reads the 26 values of WriteAdministrativeAndSensitiveData's list below the
    /// document element and hands them, with it, to WriteAdministrativeAndSensitiveData (datiAmministrativiPrescrizione and
    /// datiSensibiliPrescrizione), then to WriteServiceSections (prestazioniSpecialistiche for "02",
    /// prestazioniRicovero for "03"). Flags of the input ("true") become S/N here.
    /// </summary>
    private static void WriteDematerialisedBody(XmlQueryRuntime runtime, XPathNavigator document)
    {
        // Same iteration as the white body. Nothing is written unless the document element has the
        // expected name and namespace.
        ElementContentIterator documentElement = default(ElementContentIterator);
        XmlQueryOutput output = runtime.Output;
        documentElement.Create(document, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
        while (documentElement.MoveNext())
        {
            // current is the document element, the base of every path below and the node passed to
            // both writers.
            XPathNavigator current = documentElement.Current;
            // The exemption code, its ICD9 form and the per-pathology flag all sit under the same
            // prescription path (10, 11, 65).
            XPathNavigator codiceEsenzione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 65, 95) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator codiceEsenzioneConICD9 = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 65, 58) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator isEsenzionePerPatologia = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 65, 61) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Only the exact string "true" gives "S". Values such as "TRUE", "1", "" or an absent
            // element give "N". The raw value stays available as isEsenzionePerPatologia beside
            // the flag.
            XPathNavigator flagEsenzionePatologia = runtime.TextRtfConstruction(string.Equals(isEsenzionePerPatologia.Value, "true") ? "S" : "N", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The same "true" to S/N rule, applied straight to the first match of a deeper path. A
            // null from FirstPathValue compares unequal, so a missing element gives "N".
            XPathNavigator oscurata = runtime.TextRtfConstruction(string.Equals(FirstPathValue(runtime, current, 10, 11, 15, 97, 98), "true") ? "S" : "N", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator nota_prescizione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 8) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator quesito_diagnostico = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 9) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Same derivation as in the white body: a leading "1." to "4." keeps that digit, and
            // anything else gives "4".
            XPathNavigator codice_motivo_per_non_sostituibile = runtime.TextRtfConstruction(NonSubstitutionReason(quesito_diagnostico.Value), "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator quesito = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 12) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The ASL code and its region come from the patient path (17, 18, 62) and are written
            // by WritePatientIdentity.
            XPathNavigator codice_asl_assistito = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 17, 18, 62, 95) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator codice_regione_asl_assistito = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 17, 18, 62, 63) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Kept as a fragment here because WritePatientIdentity formats it with
            // WriteCompactDate.
            XPathNavigator data_nascita_assistito = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 17, 18, 20, 21) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The SASN card (seafarers' health service): institution (shipping company) and card number.
            string codice_identificativo_istituzione = FirstPathValue(runtime, current, 17, 18, 64, 66) ?? "";
            // This value and the institution code stay plain strings, not fragments. That is why
            // they travel as string parameters in every list below.
            string numero_tessera = FirstPathValue(runtime, current, 17, 18, 64, 67) ?? "";
            XPathNavigator urgenza_codice = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 68) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipo_visita = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 69) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The three doctor values come from a path that starts at 5, a different branch of the
            // document element than the prescription (10) and patient (17) paths. WriteDoctorCodes
            // writes them.
            XPathNavigator medico_firmatario_cf = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 5, 33, 34, 14) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator medico_titolare_cf = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 5, 33, 34, 71) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipo_medico_firmatario_impegnativa = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 5, 33, 34, 72) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // Same rule as the other flags: only an exact "true" becomes "S".
            XPathNavigator flagRicElettronica = runtime.TextRtfConstruction(string.Equals(FirstPathValue(runtime, current, 10, 11, 73), "true") ? "S" : "N", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipo_modulo = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 74) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipologia_della_ricetta_siss = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 13) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator concessa = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 75) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipologia_della_ricetta_mw = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 0) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator tipo_di_prescrizione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 76) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            XPathNavigator id_prescrizione = runtime.TextRtfConstruction(FirstPathValue(runtime, current, 10, 11, 2) ?? "", "file:///c:/build/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The administrative and sensitive data must be written before the service sections,
            // because the call order is the element order of the output. The 26 values are passed
            // in the order they were read above.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteAdministrativeAndSensitiveData(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
            // Receives the identical list in the identical order. Of the values here, only the
            // shared output writer has changed since the previous call.
            MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteServiceSections(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
        }
    }

    /// <summary>
    /// Patient fields of datiAmministrativiPrescrizione that come before the domicile: fiscal code,
    /// birth date, ASL region and code. Then WritePatientDomicileAndSasnCard goes on with the domicile and the SASN card.
    /// </summary>
    private static void WritePatientIdentity(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione)
    {
        // The writer shared with every other method. Elements written here follow whatever the
        // caller wrote last.
        XmlQueryOutput output = runtime.Output;
        // The first of four elements whose order is fixed. The m prefix on each is bound to the
        // registraPrescrizioniPrescrittoreDC namespace.
        output.WriteStartElementLocalName("codiceFiscaleCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The fiscal code is read again from current rather than passed in, so it follows the
        // first match of the patient path.
        output.WriteStringUnchecked(FirstPathValue(runtime, current, 17, 18, 14) ?? "");
        output.WriteEndElement();
        output.WriteStartElementLocalName("dataNascitaCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The same compact date formatting as the white body, applied to the fragment read in
        // WriteDematerialisedBody.
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WriteCompactDate(runtime, XmlQueryNodeSequence.CreateOrReuse(null, data_nascita_assistito));
        output.WriteEndElement();
        output.WriteStartElementLocalName("codiceRegioneAslCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The region comes before the ASL code. Both are written as read, and empty when the input
        // lacks them.
        output.WriteStringUnchecked(codice_regione_asl_assistito.Value);
        output.WriteEndElement();
        output.WriteStartElementLocalName("codiceAslCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The ASL code, taken as the fragment that WriteDematerialisedBody built from the patient
        // path.
        output.WriteStringUnchecked(codice_asl_assistito.Value);
        output.WriteEndElement();
        // This method's parameter list, and the one it forwards, run in the reverse order of the
        // body methods' list: id_prescrizione first, codiceEsenzione last. Any caller must pass
        // the values reversed to match.
        MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.WritePatientDomicileAndSasnCard(runtime, current, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }

    /// <summary>
    /// The rest of datiSensibiliPrescrizione after oscuramento: the element codiceEsenzioneICD9 alone, holding codiceEsenzioneConICD9.
    /// </summary>
    private static void WriteExemptionIcd9Code(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
    {
        // Takes the list in the body methods' order, unlike WritePatientIdentity.
        XmlQueryOutput output = runtime.Output;
        output.WriteStartElementLocalName("codiceEsenzioneICD9");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The ICD9 form of the exemption code, read under path (10, 11, 65). An absent code gives
        // an empty element, not a missing one.
        output.WriteStringUnchecked(codiceEsenzioneConICD9.Value);
        output.WriteEndElement();
    }

    /// <summary>
    /// The rest of datiAmministrativiPrescrizione after socNavigaz: the signing doctor, the
    /// titular doctor and which of the two signs.
    /// </summary>
    private static void WriteDoctorCodes(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione)
    {
        XmlQueryOutput output = runtime.Output;
        // The doctor who signs, then the titular doctor, then the doctor type. All three are
        // copied unchanged, and each is empty when its path matches nothing.
        output.WriteStartElementLocalName("codiceFiscaleMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(medico_firmatario_cf.Value);
        output.WriteEndElement();
        // The titular doctor's fiscal code, from the same doctor path as the signing doctor.
        output.WriteStartElementLocalName("codiceFiscaleMedicoTitolare");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(medico_titolare_cf.Value);
        output.WriteEndElement();
        // Which of the two doctors signs, as given in the input under the doctor path.
        output.WriteStartElementLocalName("tipoMedico");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://tools.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_medico_firmatario_impegnativa.Value);
        output.WriteEndElement();
    }

    /// <summary>
    /// The reason for non-substitutability: the digit that opens the diagnostic question as "1."
    /// to "4." (the same prefixes that keep testoQuesitoDiagnostico empty), else "4".
    /// </summary>
    private static string NonSubstitutionReason(string quesito_diagnostico)
    {
        // XPath substring is 1-based, so this is the first character. For an empty question it is
        // "".
        string motivo = XsltFunctions.Substring(quesito_diagnostico, 1, 1);
        // Contains("1234", motivo) is true for any single digit 1 to 4, but also for "", because
        // every string contains the empty string. The Length check rules that case out. The second
        // character must be a dot. For example, "3.abc" gives "3", while "3abc", "0.x", "12." and
        // "" give "4".
        return (motivo.Length != 0 && XsltFunctions.Contains("1234", motivo) && string.Equals(XsltFunctions.Substring(quesito_diagnostico, 2, 1), ".")) ? motivo : "4";
    }

    /// <summary>
    /// The string value of the first element, in document order, at the end of the child-element
    /// path names (indexes of the names table, each in namespace 1) below current, as XPath's
    /// string() gives it for that node-set; null when the path matches nothing.
    /// </summary>
    private static string FirstPathValue(XmlQueryRuntime runtime, XPathNavigator current, params int[] names)
    {
        // The path is walked from its first name. names must hold at least one index, or names[0]
        // throws.
        return FirstPathValue(runtime, current, names, 0);
    }

    private static string FirstPathValue(XmlQueryRuntime runtime, XPathNavigator current, int[] names, int step)
    {
        // A fresh iterator on each level. The recursion depth equals the number of names in the
        // path.
        ElementContentIterator children = default(ElementContentIterator);
        // Matches children of current with the name at this step, always in namespace index 1.
        children.Create(current, runtime.GetAtomizedName(names[step]), runtime.GetAtomizedName(1));
        while (children.MoveNext())
        {
            // On the last step the match's string value is the result. XPathNavigator.Value is a
            // string, so a leaf never gives null. On earlier steps the search goes down into this
            // child before trying its later siblings, which yields document order.
            string value = (step == names.Length - 1) ? children.Current.Value : FirstPathValue(runtime, children.Current, names, step + 1);
            // A non-null value ends the whole search. An empty first match therefore wins over a
            // later non-empty one. For example, if the first prescription has an empty type and
            // the second has "bianca", the result is "".
            if (value != null)
            {
                return value;
            }
        }
        // No child at this step led to a match. The caller goes on to its next sibling, or, at
        // step 0, reports that the path matches nothing.
        return null;
    }
}
