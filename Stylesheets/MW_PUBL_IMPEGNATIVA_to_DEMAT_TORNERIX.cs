/*
 * Turns each prescription element found under the input root into an HL7 ClinicalDocument,
 * streamed through the runtime's XmlQueryOutput, so every element start must be matched by an end
 * in strict nesting order. Execute and Root open the output root, and WriteClinicalDocument reads
 * the prescription, prescriber and patient values into small text navigators and writes the
 * header. It then hands every value down through WriteStructuredBody, WriteSections and
 * WritePrescriptionAndExemptionSections, which pick a writer for the prescription type and add the
 * exemption section. Input is found by FirstValueOnPath and element iterators using integer
 * positions in the static names table, so those numbers and the table must stay in step.
 */
#pragma warning disable 1591

using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX {
    
    private static System.Type[] ebTypes;
    
    // The names table, index by index; every lookup passes index 1 ("") as the namespace.
    private static byte[] staticData = XmlQueryStaticDataWriter.Write(new string[] {
        "",                                 // 0
        "",                                 // 1
        "testata",                          // 2
        "medici",                           // 3
        "medico",                           // 4
        "codice_fiscale",                   // 5
        "cognome",                          // 6
        "prescrizioni",                     // 7
        "prescrizione",                     // 8
        "nome",                             // 9
        "assistiti",                        // 10
        "assistito",                        // 11
        "sesso",                            // 12
        "nascita",                          // 13
        "data",                             // 14
        "sintesi",                          // 15
        "comune",                           // 16
        "sigla_provincia",                  // 17
        "prestazioni",                      // 18
        "prestazione",                      // 19
        "recapiti",                         // 20
        "indirizzi",                        // 21
        "codice_nomenclatore",              // 22
        "accertamenti",                     // 23
        "accertamento",                     // 24
        "problemi",                         // 25
        "problema",                         // 26
        "codice_icd9_cm",                   // 27
        "indirizzo",                        // 28
        "via_piazza",                       // 29
        "numero_civico",                    // 30
        "cap",                              // 31
        "data_compilazione",                // 32
        "ora_compilazione",                 // 33
        "tipo_di_prescrizione",             // 34
        "opzioni",                          // 35
        "urgente",                          // 36
        "oscuramento",                      // 37
        "oscurata",                         // 38
        "suggerita",                        // 39
        "ospedaliera",                      // 40
        "nre",                              // 41
        "specializzazione",                 // 42
        "descrizione_specializzazione",     // 43
        "codice_fiscale_titolare",          // 44
        "contratto",                        // 45
        "asl",                              // 46
        "regione",                          // 47
        "tipo_ricetta",                     // 48
        "descrizione_tipo_ricetta",         // 49
        "tipo_visita",                      // 50
        "diagnosi",                         // 51
        "motivo",                           // 52
        "tipo_impegnativa",                 // 53
        "fuso_orario",                      // 54
        "nota_cuf",                         // 55
        "",                                 // 56
        "",                                 // 57
        "",                                 // 58
        "",                                 // 59
        "",                                 // 60
        "",                                 // 61
        "MW_PUBL_IMPEGNATIVA",              // 62
        "riquadro_numero_esenzione",        // 63
        "esenzione",                        // 64
        "codice_regionale",                 // 65
        "codice_nazionale",                 // 66
        "otto_per_regione",                 // 67
        "descrizione_mw",                   // 68
        "codice_mw",                        // 69
        "farmaci",                          // 70
        "farmaco",                          // 71
        "codice_aic",                       // 72
        "descrizione",                      // 73
        "",                                 // 74
        "",                                 // 75
        "righe",                            // 76
        "riga",                             // 77
        "id",                               // 78
        "quantita",                         // 79
        "codici",                           // 80
        "codice",                           // 81
        "id_problema",                      // 82
        "tipo_accesso",                     // 83
        "numero_sedute",                    // 84
        "tipo_quantita",                    // 85
        "quantita_confezione",              // 86
        "quantita_totale",                  // 87
        "ambulatoriale",                    // 88
        "pacchetti",                        // 89
        "pacchetto",                        // 90
        "codice_aggiuntivo",                // 91
        "codice_atc",                       // 92
        "codice_equivalenza",               // 93
    },
    // The types table: WriteReplaced makes atomic values of type 0 (StringToAtomicValue(…, 0, runtime)).
    System.Xml.Schema.XmlTypeCode.String);  // 0
    
    /// <summary>
    /// Returns a navigator placed on the same node as navigatorTo. navigatorThis is reused when it
    /// is non-null and MoveTo succeeds; otherwise a fresh clone of navigatorTo is made. In both
    /// cases the caller gets a navigator it may move without moving navigatorTo itself.
    /// </summary>
    private static XPathNavigator SyncToNavigator(XPathNavigator navigatorThis, XPathNavigator navigatorTo) {
        if (navigatorThis != null && navigatorThis.MoveTo(navigatorTo)) {
            return navigatorThis;
        }
        // Reached whenever navigatorThis is null, as in WriteStructuredBody's call, so that call
        // always works on a private copy.
        return navigatorTo.Clone();
    }
    
    /// <summary>
    /// Runs the whole transformation through Root. The runtime argument carries both the input,
    /// through ExternalContext.DefaultDataSource, and the single output writer that every method
    /// below shares.
    /// </summary>
    private static void Execute(XmlQueryRuntime runtime) {
        Root(runtime);
    }
    
    /// <summary>
    /// Every element started by the writers below must be ended before WriteEndRoot, because output
    /// is streamed and nesting is tracked by the writer. If the input has no matching document
    /// element, only an empty root is produced.
    /// </summary>
    private static void Root(XmlQueryRuntime runtime) {
        XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        // DefaultDataSource is passed as the context, so the element search in
        // WriteClinicalDocument looks at the children of the input's root node.
        WriteClinicalDocument(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    /// <summary>
    /// Root template: one ClinicalDocument per document element. Reads the document values from the
    /// input, sets the constants, writes the header (WriteDocumentCodeDetails/WriteDisplayNameAndRegionQualifier/WriteTypologyQualifiers inside p:code, WriteSetIdAndVersion/WriteHeaderParticipants for setId, patient,
    /// prescriber and custodian) and hands the body to WriteStructuredBody.
    /// </summary>
    private static void WriteClinicalDocument(XmlQueryRuntime runtime, XPathNavigator current) {
        // The base URI is given to every TextRtfConstruction call in this method. It labels the
        // text fragments and is never written to the output.
        const string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";
        XmlQueryOutput output = runtime.Output;
        ElementContentIterator documentIter = default(ElementContentIterator);
        // Visits only the element children of the input root whose local name is table entry 62
        // and whose namespace is entry 1, the empty one. A root element with another name, or in
        // any namespace, yields no ClinicalDocument at all. Each match produces one complete
        // ClinicalDocument, and all values below are rebuilt for it inside the loop.
        documentIter.Create(current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
        while (documentIter.MoveNext()) {
            XPathNavigator document = documentIter.Current;
            // Constants. Region code "090" and name "Tornerix": WriteDisplayNameAndRegionQualifier; catalogue name:
            // WriteSpecialistEntries; regional exemptions: WriteStructuredBody. Tax code OID, LOINC codes: HL7 Italia
            // and LOINC tables. The other regional OIDs sit under the region's branch
            // 2.16.840.1.113883.2.9.2.90 that the code's own OIDs use; their leaves, the catalogue
            // versions and the AIFA-note OID are in neither the code nor a public table read here.
            XPathNavigator codice_regione_di_convenzione = runtime.TextRtfConstruction("090", baseUri);
            XPathNavigator nome_regione = runtime.TextRtfConstruction("Tornerix", baseUri);
            XPathNavigator descrizione_generatore_identificativo_impegnativa = runtime.TextRtfConstruction("Ministero dell'Economia e delle Finanze", baseUri);
            // The catalogue name and version are passed on unchanged. The version "1.0" here is
            // its own fragment, distinct from the code-system versions below that also read "1.0".
            XPathNavigator catalogo_accertamenti_nome = runtime.TextRtfConstruction("Catalogo Regione Tornerix", baseUri);
            XPathNavigator catalogo_accertamenti_versione = runtime.TextRtfConstruction("1.0", baseUri);
            // The LOINC codes come in pairs, each code followed by its description. The document
            // code in the header uses only the code of the pair chosen by tipo_di_prescrizione;
            // the pairs are also passed down to the body writers.
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica = runtime.TextRtfConstruction("57833-6", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica = runtime.TextRtfConstruction("Prescription for medication", baseUri);
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica = runtime.TextRtfConstruction("57832-8", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica = runtime.TextRtfConstruction("Prescription for diagnostic or specialist care", baseUri);
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero = runtime.TextRtfConstruction("57830-2", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero = runtime.TextRtfConstruction("Admission request", baseUri);
            XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa = runtime.TextRtfConstruction("57831-0", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa = runtime.TextRtfConstruction("Prescription for rehabilitation", baseUri);
            XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili = runtime.TextRtfConstruction("57829-4", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili = runtime.TextRtfConstruction("Prescription for durable medical equipment", baseUri);
            XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto = runtime.TextRtfConstruction("57834-4", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto = runtime.TextRtfConstruction("Prescription for transportation", baseUri);
            // The two section pairs are used by WritePrescriptionAndExemptionSections for the
            // codes of the Prescrizioni and Esenzioni sections, whatever the prescription type.
            XPathNavigator codice_LOINC_relativo_a_section_Esenzioni = runtime.TextRtfConstruction("57827-8", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni = runtime.TextRtfConstruction("Reason for co-payment exemption", baseUri);
            XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni = runtime.TextRtfConstruction("57828-6", baseUri);
            XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni = runtime.TextRtfConstruction("Prescription list", baseUri);
            // The OIDs are plain dotted strings stored as text. Nothing in this method parses or
            // checks them, so a typo passes through unnoticed.
            XPathNavigator OID_HL7_IT_codice_fiscale = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.4.3.2", baseUri);
            XPathNavigator OID_HL7_IT_codice_regionale_mmg = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.4.2", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.22", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.1", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.2", baseUri);
            // Each catalogue gets its own version fragment. All of them currently read "1.0", but
            // they are separate values, so one can change without the others.
            XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche = runtime.TextRtfConstruction("1.0", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.3", baseUri);
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative = runtime.TextRtfConstruction("1.0", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.4", baseUri);
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero = runtime.TextRtfConstruction("1.0", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.5", baseUri);
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto = runtime.TextRtfConstruction("1.0", baseUri);
            XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90.6.6", baseUri);
            XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili = runtime.TextRtfConstruction("1.0", baseUri);
            // The custodian OID and identifier are only passed on to the header and body writers.
            XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.2.90", baseUri);
            XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale = runtime.TextRtfConstruction("090", baseUri);
            // The AIFA-note OID is only passed on; nothing in this method uses it.
            XPathNavigator OID_HL7_IT_codeSystem_note_AIFA = runtime.TextRtfConstruction("2.16.840.1.113883.2.9.6.1.24", baseUri);

            // Input values. The prescription holds the type, the NRE (which also identifies the
            // document and its revisions) and the flags behind the qualifiers, urgency and privacy.
            XPathNavigator tipo_di_prescrizione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 34), baseUri);
            // An absent nre gives an empty barcode, and the header id and section id are then
            // written with an empty extension rather than being left out.
            XPathNavigator barcode = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 41), baseUri);
            // Both identifiers are separate fragments built from barcode's string, so both always
            // start equal to the NRE. The header id extension reads id_univoco_del_documento,
            // while the Prescrizioni section id reads barcode, so both carry the same text.
            XPathNavigator id_univoco_del_documento = runtime.TextRtfConstruction(barcode.Value, baseUri);
            XPathNavigator id_univoco_delle_revisioni = runtime.TextRtfConstruction(barcode.Value, baseUri);
            XPathNavigator tipo_impegnativa = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 53), baseUri);
            XPathNavigator sintesi = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 15), baseUri);
            XPathNavigator motivo = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 52), baseUri);
            // The diagnosis code and text are two independent lookups,
            // prescrizione/diagnosi/codice and prescrizione/diagnosi/descrizione. With several
            // diagnosi elements, each takes the first match in document order that has that child,
            // so code and text can come from different diagnosi elements when the first lacks one
            // of them.
            XPathNavigator CodDiagnosi = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 51, 81), baseUri);
            XPathNavigator DescrizioneDiagnosi = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 51, 73), baseUri);
            // "S" suggested, "H" hospital prescription, from the two flags; otherwise none.
            string tipologia = string.Equals(FirstValueOnPath(runtime, document, 7, 8, 39), "true") ? "S" : (string.Equals(FirstValueOnPath(runtime, document, 7, 8, 40), "true") ? "H" : "");
            XPathNavigator tipologia_della_prescrizione_codice = runtime.TextRtfConstruction(tipologia, baseUri);
            XPathNavigator tipologia_della_prescrizione_descrizione = runtime.TextRtfConstruction(string.Equals(tipologia, "S") ? "Suggerita" : (string.Equals(tipologia, "H") ? "Ospedaliera" : ""), baseUri);
            // The recipe type code, its description and the visit type are passed through
            // untouched. Each is "" when its element is absent, because FirstValueOnPath returns
            // "" rather than null.
            XPathNavigator tipologia_della_ricetta_codice = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 48), baseUri);
            XPathNavigator tipologia_della_ricetta_descrizione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 49), baseUri);
            XPathNavigator tipologia_della_ricetta_amb_dom = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 50), baseUri);
            // An urgent prescription (opzioni/urgente "true") gets ActPriority "UR" and the
            // prescription priority "U"; any other value leaves all four empty, so no priorityCode.
            bool urgente = string.Equals(FirstValueOnPath(runtime, document, 7, 8, 35, 36), "true");
            XPathNavigator urgenza_della_prestazione_codice = runtime.TextRtfConstruction(urgente ? "UR" : "", baseUri);
            XPathNavigator urgenza_della_prestazione_descrizione = runtime.TextRtfConstruction(urgente ? "Urgente" : "", baseUri);
            XPathNavigator urgenza_della_prestazione_translation_codice = runtime.TextRtfConstruction(urgente ? "U" : "", baseUri);
            XPathNavigator urgenza_della_prestazione_translation_descrizione = runtime.TextRtfConstruction(urgente ? "Urgente" : "", baseUri);
            // A darkened prescription (oscuramento/oscurata "true") is very restricted.
            XPathNavigator confidentiality_code = runtime.TextRtfConstruction(string.Equals(FirstValueOnPath(runtime, document, 7, 8, 35, 37, 38), "true") ? "V" : "N", baseUri);
            // The compilation date, time and offset come from testata. They are later joined into
            // effectiveTime with only "-" and ":" removed, so the offset must already be in the
            // form the output needs.
            XPathNavigator data_compilazione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 32), baseUri);
            XPathNavigator ora_compilazione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 33), baseUri);
            XPathNavigator offset_rispetto_ora_di_greenwich = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 54), baseUri);
            // Each prescriber field is a separate lookup under testata/medici/medico. If the first
            // medico lacks a field, the value comes from the next medico that has it, so the
            // fields can mix prescribers. The ASL code goes one level deeper, to asl/codice.
            XPathNavigator medico_codice_fiscale = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 5), baseUri);
            XPathNavigator medico_codice_regionale_mmg = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 65), baseUri);
            XPathNavigator codice_asl_di_convenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 46, 81), baseUri);
            XPathNavigator referring_doctor_contratto = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 45), baseUri);
            XPathNavigator code_specializzazione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 42), baseUri);
            XPathNavigator code_specializzazione_displayname = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 43), baseUri);
            XPathNavigator titolare_codice_fiscale = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 2, 3, 4, 44), baseUri);
            // The patient's region and ASL come from assistito/asl/regione and
            // assistito/asl/codice. The province is the first sigla_provincia found under
            // recapiti/indirizzi/indirizzo, whatever kind of address that indirizzo is.
            XPathNavigator assistito_regione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 10, 11, 46, 47), baseUri);
            XPathNavigator assistito_asl = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 10, 11, 46, 81), baseUri);
            XPathNavigator assistito_provincia = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 10, 11, 20, 21, 28, 17), baseUri);

            // Every element is written with prefix p, bound to "urn:hl7-org:v3epre". The default
            // namespace and xsi are only declared here; no element in this method is placed in the
            // default namespace.
            output.WriteStartElement("p", "ClinicalDocument", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // The header children are written in this order: realmCode, typeId, id, code,
            // effectiveTime, confidentialityCode, then whatever WriteSetIdAndVersion writes.
            // Because output is streamed, moving a block here moves that element in the output.
            output.WriteStartElement("p", "realmCode", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked("IT");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // The typeId root and extension are fixed literals and do not depend on the input.
            output.WriteStartElement("p", "typeId", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("2.16.840.1.113883.1.3");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked("POCD_HD000040");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // The document id is a fixed root OID with the NRE as its extension and the constant
            // issuer text as assigningAuthorityName. An empty NRE still writes the element, with
            // extension="".
            output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("root");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.3.9");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("extension");
            output.WriteStringUnchecked(id_univoco_del_documento.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("assigningAuthorityName");
            output.WriteStringUnchecked(descrizione_generatore_identificativo_impegnativa.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // The document code follows the prescription type; WriteDocumentCodeDetails adds displayName and qualifiers
            // while the start tag is still open.
            string tipo = tipo_di_prescrizione.Value;
            // tipo is read once and tested through a nested conditional. For example,
            // "prescrizione_specialistica_A" yields "57832-8", the same code as the plain
            // specialist type. An unknown or empty type takes a fresh empty fragment, so code=""
            // is written while codeSystem and codeSystemName still appear.
            XPathNavigator loinc = string.Equals(tipo, "prescrizione_farmaceutica") ? codice_LOINC_relativo_alla_prescrizione_farmaceutica : (string.Equals(tipo, "prescrizione_specialistica") || string.Equals(tipo, "prescrizione_specialistica_A") ? codice_LOINC_relativo_alla_prescrizione_specialistica : (string.Equals(tipo, "prescrizione_di_ricovero") ? codice_LOINC_relativo_alla_prescrizione_di_ricovero : (string.Equals(tipo, "prescrizione_riabilitativa") ? codice_LOINC_relativo_alla_prescrizione_riabilitativa : (string.Equals(tipo, "prescrizione_presidi_e_ausili") ? codice_LOINC_relativo_a_presidi_e_ausili : (string.Equals(tipo, "prescrizione_richiesta_trasporto") ? codice_LOINC_relativo_a_richiesta_trasporto : runtime.TextRtfConstruction("", baseUri))))));
            // The start tag of p:code stays open after these three attributes.
            // WriteDocumentCodeDetails therefore writes into this element, and any further
            // attributes it adds must come before its first child.
            output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(loinc.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("LOINC");
            output.WriteEndAttributeUnchecked();
            // Every header value is passed by position, and all of them are XPathNavigator. A
            // swapped pair would compile and run, writing one value where the other belongs.
            // Unlike WriteSetIdAndVersion, this call does not receive document, so it sees only
            // the values read above.
            WriteDocumentCodeDetails(runtime, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione);
            // p:code is closed only after WriteDocumentCodeDetails returns, so everything that
            // call writes ends up inside p:code.
            output.WriteEndElement();
            output.WriteStartElement("p", "effectiveTime", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("value");
            // Translate deletes every "-" from the date and every ":" from the time, then the
            // offset is appended unchanged. For example, "YYYY-MM-DD", "hh:mm:ss" and "+0100"
            // become "YYYYMMDDhhmmss+0100". A missing part adds nothing, so an absent time leaves
            // only the date digits followed by the offset.
            output.WriteStringUnchecked(string.Concat(XsltFunctions.Translate(data_compilazione.Value, "-", ""), XsltFunctions.Translate(ora_compilazione.Value, ":", ""), offset_rispetto_ora_di_greenwich.Value));
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // The "V" or "N" chosen above is paired with the HL7 Confidentiality code system OID;
            // no other confidentiality values can occur here.
            output.WriteStartElement("p", "confidentialityCode", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(confidentiality_code.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.5.25");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            // This comes after confidentialityCode and before the body. It receives document as
            // well as the derived values, so it can read the input directly. Its arguments follow
            // the same order as the WriteDocumentCodeDetails call, again matched only by position.
            WriteSetIdAndVersion(runtime, document, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione);
            // The body call lists the values in a largely reversed order and ends with
            // assistito_provincia and assistito_asl, which the header calls do not receive. Each
            // argument lines up by position with the WriteStructuredBody parameter of the same
            // name.
            WriteStructuredBody(runtime, document, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
            // This is the only end for the ClinicalDocument started at the top of the loop. It has
            // to follow the body call so that the body nests inside it.
            output.WriteEndElement();
        }
    }
    
    /// <summary>
    /// Opens the component and structuredBody elements, works out the exemption values, then hands
    /// every value to WriteSections so the rest of the body is written inside structuredBody. This method and WriteSections
    /// take the same values in a different parameter order. They are matched by position only, so a
    /// reorder on either side silently swaps values of the same type.
    /// </summary>
    private static void WriteStructuredBody(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator document, System.Xml.XPath.XPathNavigator barcode, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator assistito_asl) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // This is the same base URI as in WriteClinicalDocument, but kept here as a local string;
        // it only labels the fragments built in this method.
        string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";
        // The body component repeats the three namespace bindings written on ClinicalDocument.
        output.WriteStartElement("p", "component", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        // structuredBody gets moodCode EVN and classCode DOCBODY as fixed attributes, written
        // before it has any child.
        output.WriteStartElement("p", "structuredBody", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("moodCode");
        output.WriteStringUnchecked("EVN");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("classCode");
        output.WriteStringUnchecked("DOCBODY");
        output.WriteEndAttributeUnchecked();

        // The box value is looked up from the document root, with one extra leading step. The
        // other lookups start from document itself. Dropping MoveToRoot would make this path relative to
        // document and change what it finds.
        System.Xml.XPath.XPathNavigator rootNavigator = SyncToNavigator(null, document);
        // Because SyncToNavigator was given null, rootNavigator is a clone, so this move leaves
        // document in place and the lookups below still start from it.
        rootNavigator.MoveToRoot();
        // The path runs root, MW_PUBL_IMPEGNATIVA, prescrizioni, prescrizione,
        // riquadro_numero_esenzione. The box value therefore comes from the first prescrizione
        // under a root-level MW_PUBL_IMPEGNATIVA that has one.
        System.Xml.XPath.XPathNavigator riquadroNumeroEsenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, rootNavigator, 62, 7, 8, 63), baseUri);
        // The regional and national codes are read from prescrizione/esenzione/codice_regionale
        // and prescrizione/esenzione/codice_nazionale, relative to document.
        System.Xml.XPath.XPathNavigator codiceRegionaleEsenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 64, 65), baseUri);
        System.Xml.XPath.XPathNavigator codiceNazionaleEsenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 64, 66), baseUri);

        // The blank test runs after NormalizeSpace, so a regional code made only of spaces counts
        // as missing. A missing regional code selects the national OID; a present one selects the
        // OID under the regional branch. That second OID is typed out again here rather than taken
        // from OID_HL7_IT_codeSystem_esenzioni_regionali, so editing one does not change the
        // other.
        bool senzaCodiceRegionale = System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codiceRegionaleEsenzione.Value).Length <= 0;
        System.Xml.XPath.XPathNavigator codesystemEsenzione = runtime.TextRtfConstruction(senzaCodiceRegionale ? "2.16.840.1.113883.2.9.6.1.22" : "2.16.840.1.113883.2.9.2.90.6.22", baseUri);
        // The cases run as follows. A box of "P01" gives the code "P01", whatever the other codes
        // hold. Otherwise a non-blank regional code "R1" gives "R1" and the national code is
        // ignored. A blank regional code with national "N1" gives "N1". The chosen regional value
        // is used raw, not normalized. The code system above ignores the box, so "P01" pairs with
        // whichever OID the regional code selected.
        System.Xml.XPath.XPathNavigator codiceEsenzione = runtime.TextRtfConstruction(!string.Equals(riquadroNumeroEsenzione.Value, "P01") ? (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codiceRegionaleEsenzione.Value).Length <= 0 ? codiceNazionaleEsenzione.Value : codiceRegionaleEsenzione.Value) : riquadroNumeroEsenzione.Value, baseUri);

        // otto_per_regione and the exemption's MW code and description are read only to be passed
        // on. The MW description also becomes the text and displayName in the Esenzioni section.
        System.Xml.XPath.XPathNavigator ottoPerRegione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 67), baseUri);
        System.Xml.XPath.XPathNavigator descrizioneMwEsenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 64, 68), baseUri);
        System.Xml.XPath.XPathNavigator codiceMwEsenzione = runtime.TextRtfConstruction(FirstValueOnPath(runtime, document, 7, 8, 64, 69), baseUri);

        // Must run after structuredBody is opened and before the two end-element calls, so that
        // everything WriteSections writes lands inside structuredBody.
        WriteSections(runtime, document, codesystemEsenzione, codiceEsenzione, codiceNazionaleEsenzione, codiceRegionaleEsenzione, ottoPerRegione, descrizioneMwEsenzione, codiceMwEsenzione, riquadroNumeroEsenzione, assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, assistito_regione, barcode);
        // The first end closes structuredBody and the second closes component, matching the two
        // starts above in reverse.
        output.WriteEndElement();
        output.WriteEndElement();
    }

    // String value of the first element reached by following the given child element names, or "" if none.
    private static string FirstValueOnPath(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, params int[] nameIndexes) {
        // The search starts at level 0. For example, FirstValueOnPath(runtime, document, 2, 32)
        // returns the first testata/data_compilazione under document. An element's string value is
        // all of its descendant text joined together, so a match that has child elements yields
        // their text run together. With no indexes at all, context's own value is returned.
        System.Xml.XPath.XPathNavigator found = FirstNodeOnPath(runtime, context, nameIndexes, 0);
        return found != null ? found.Value : "";
    }

    private static System.Xml.XPath.XPathNavigator FirstNodeOnPath(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, int[] nameIndexes, int level) {
        // This is the base case: every name has been matched, so context is the node sought.
        if (level == nameIndexes.Length) {
            return context;
        }
        System.Xml.Xsl.Runtime.ElementContentIterator children = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Only element children with this level's local name and the empty namespace (entry 1) are
        // visited. Attributes and deeper descendants are not searched at this level.
        children.Create(context, runtime.GetAtomizedName(nameIndexes[level]), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            // The search is depth-first with backtracking: if the first child with the right name
            // has no full path below it, the next sibling is tried. With path 7, 8, 34 and two
            // prescrizione elements where only the second has tipo_di_prescrizione, the second
            // one's value is returned. The recursion depth equals the number of indexes.
            System.Xml.XPath.XPathNavigator found = FirstNodeOnPath(runtime, children.Current, nameIndexes, level + 1);
            if (found != null) {
                return found;
            }
        }
        // null is returned once every candidate at this level has failed, and FirstValueOnPath
        // turns it into "". A missing element and an empty one therefore look the same to every
        // caller.
        return null;
    }
    
    /// <summary>
    /// Passes all values on to WritePrescriptionAndExemptionSections without writing anything itself. The parameter order differs again
    /// between WriteSections and WritePrescriptionAndExemptionSections, and matching is by position only.
    /// </summary>
    private static void WriteSections(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator document, System.Xml.XPath.XPathNavigator codesystem_esenzione, System.Xml.XPath.XPathNavigator codice_esenzione, System.Xml.XPath.XPathNavigator codice_nazionale_esenzione, System.Xml.XPath.XPathNavigator codice_regionale_esenzione, System.Xml.XPath.XPathNavigator otto_per_regione, System.Xml.XPath.XPathNavigator descrizione_mw_esenzione, System.Xml.XPath.XPathNavigator codice_mw_esenzione, System.Xml.XPath.XPathNavigator riquadro_numero_esenzione, System.Xml.XPath.XPathNavigator assistito_asl, System.Xml.XPath.XPathNavigator assistito_provincia, System.Xml.XPath.XPathNavigator codice_regione_di_convenzione, System.Xml.XPath.XPathNavigator codice_asl_di_convenzione, System.Xml.XPath.XPathNavigator nome_regione, System.Xml.XPath.XPathNavigator id_univoco_del_documento, System.Xml.XPath.XPathNavigator id_univoco_delle_revisioni, System.Xml.XPath.XPathNavigator descrizione_generatore_identificativo_impegnativa, System.Xml.XPath.XPathNavigator catalogo_accertamenti_nome, System.Xml.XPath.XPathNavigator catalogo_accertamenti_versione, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, System.Xml.XPath.XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_fiscale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codice_regionale_mmg, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, System.Xml.XPath.XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, System.Xml.XPath.XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_codice, System.Xml.XPath.XPathNavigator tipologia_della_prescrizione_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_codice, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_descrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_amb_dom, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_descrizione, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_codice, System.Xml.XPath.XPathNavigator urgenza_della_prestazione_translation_descrizione, System.Xml.XPath.XPathNavigator confidentiality_code, System.Xml.XPath.XPathNavigator data_compilazione, System.Xml.XPath.XPathNavigator ora_compilazione, System.Xml.XPath.XPathNavigator offset_rispetto_ora_di_greenwich, System.Xml.XPath.XPathNavigator medico_codice_regionale_mmg, System.Xml.XPath.XPathNavigator medico_codice_fiscale, System.Xml.XPath.XPathNavigator referring_doctor_contratto, System.Xml.XPath.XPathNavigator code_specializzazione, System.Xml.XPath.XPathNavigator code_specializzazione_displayname, System.Xml.XPath.XPathNavigator titolare_codice_fiscale, System.Xml.XPath.XPathNavigator tipo_impegnativa, System.Xml.XPath.XPathNavigator sintesi, System.Xml.XPath.XPathNavigator motivo, System.Xml.XPath.XPathNavigator DescrizioneDiagnosi, System.Xml.XPath.XPathNavigator CodDiagnosi, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator assistito_regione, System.Xml.XPath.XPathNavigator barcode) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // After document and the eight exemption values ending with riquadro_numero_esenzione,
        // this list follows WriteStructuredBody's own parameter order exactly, starting with
        // barcode and assistito_regione, which come last in this method's parameter list.
        WritePrescriptionAndExemptionSections(runtime, document, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
    }
    
    /// <summary>
    /// Writes the Prescrizioni section (narrative items prest_N, then the entries of the type) and
    /// the Esenzioni section. Routing by tipo_di_prescrizione, one relay each:
    /// prescrizione_specialistica → WriteSpecialistPrescription → WriteSpecialistEntries; prescrizione_specialistica_A → WriteSpecialistPrescriptionA → WriteSpecialistEntries;
    /// prescrizione_farmaceutica → WriteDrugPrescription → WriteDrugEntries; prescrizione_presidi_e_ausili → WriteAidsPrescription → WriteAidsEntries;
    /// prescrizione_di_ricovero → WriteAdmissionPrescription → WriteAdmissionEntries (classCode ACCM); prescrizione_richiesta_trasporto → WriteTransportPrescription → WriteTransportEntries
    /// (classCode ACT); prescrizione_riabilitativa → WriteRehabilitationPrescription → WriteRehabilitationEntries. Any other type writes no entries.
    /// The narrative walks the same rows, in the same order, as the entry writer of the type
    /// (accertamenti for the specialist types, farmaci for drugs, prestazioni otherwise), so
    /// item N carries the id prest_N that the N-th entry references.
    /// </summary>
    private static void WritePrescriptionAndExemptionSections(XmlQueryRuntime runtime, XPathNavigator document, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl) {
        const string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";
        XmlQueryOutput output = runtime.Output;
        // tipo is read once. specialistica is true for both specialist variants, so they share the
        // narrative source below.
        string tipo = tipo_di_prescrizione.Value;
        bool specialistica = string.Equals(tipo, "prescrizione_specialistica") || string.Equals(tipo, "prescrizione_specialistica_A");
        bool farmaceutica = string.Equals(tipo, "prescrizione_farmaceutica");
        // The group and row element names for the narrative are chosen here: 23 and 24
        // (accertamenti/accertamento) for specialist types, 70 and 71 (farmaci/farmaco) for drugs,
        // and 18 and 19 (prestazioni/prestazione) for everything else. Everything else includes
        // unknown or empty types, which still get a narrative from prestazioni.
        int groupName = specialistica ? 23 : (farmaceutica ? 70 : 18);
        int rowName = specialistica ? 24 : (farmaceutica ? 71 : 19);
        // The Prescrizioni component and section stay open while the per-type writer runs, so its
        // entries land inside this section, after p:text.
        output.WriteStartElement("p", "component", "urn:hl7-org:v3epre");
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartElement("p", "section", "urn:hl7-org:v3epre");
        // The section id reuses the root OID of the document id, with barcode as its extension, so
        // the section and document ids carry the same pair.
        output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("root");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.4.3.9");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("extension");
        output.WriteStringUnchecked(barcode.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // The section code is the Prescrizioni LOINC constant, written with its description as
        // displayName, whatever the prescription type.
        output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked(codice_LOINC_relativo_a_section_Prescrizioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.6.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("LOINC");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked(descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // The title is the fixed Italian text "Prescrizioni", written as element content.
        output.WriteStartElement("p", "title", "urn:hl7-org:v3epre");
        output.WriteString("Prescrizioni");
        output.WriteEndElement();
        // p:text holds one p:list, and the list holds one p:item for each row found below.
        output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
        output.WriteStartElement("p", "list", "urn:hl7-org:v3epre");
        // The counter runs across all groups and counts rows only, so two accertamenti groups of 2
        // and 3 rows yield prest_1 to prest_5. It is incremented before the item is written, so
        // numbering starts at 1.
        int position = 0;
        ElementContentIterator groupIter = default(ElementContentIterator);
        // Groups must be direct children of document, and rows direct children of a group; rows
        // placed anywhere else are not listed.
        groupIter.Create(document, runtime.GetAtomizedName(groupName), runtime.GetAtomizedName(1));
        while (groupIter.MoveNext()) {
            ElementContentIterator rowIter = default(ElementContentIterator);
            rowIter.Create(groupIter.Current, runtime.GetAtomizedName(rowName), runtime.GetAtomizedName(1));
            while (rowIter.MoveNext()) {
                position++;
                ElementContentIterator descriptionIter = default(ElementContentIterator);
                // Only the first descrizione child of a row is used. A row without one still gets
                // an empty item and still takes a number, so the numbering stays aligned with the
                // rows.
                descriptionIter.Create(rowIter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                output.WriteStartElement("p", "item", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("ID");
                output.WriteStringUnchecked(string.Concat("prest_", XsltConvert.ToString(XsltConvert.ToDouble(position))));
                output.WriteEndAttributeUnchecked();
                output.WriteString(!descriptionIter.MoveNext() ? "" : descriptionIter.Current.Value);
                output.WriteEndElement();
            }
        }
        // These calls close the list and then text, before the per-type writer is called, so its
        // output follows the narrative as later children of the section.
        output.WriteEndElement();
        output.WriteEndElement();
        // At most one branch runs. The comparisons are exact and the strings are distinct, so the
        // order of the tests does not change the result.
        if (string.Equals(tipo, "prescrizione_specialistica")) {
            WriteSpecialistPrescription(runtime, document, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (string.Equals(tipo, "prescrizione_specialistica_A")) {
            WriteSpecialistPrescriptionA(runtime, document, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (farmaceutica) {
            WriteDrugPrescription(runtime, document, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (string.Equals(tipo, "prescrizione_presidi_e_ausili")) {
            // The aids call puts its catalogue version and OID in front of the shared list, and
            // those two values appear again later in their usual positions. The admission and
            // transport calls add a classCode fragment before theirs, and the rehabilitation call
            // adds only the pair. The specialist and drug calls take no such prefix.
            WriteAidsPrescription(runtime, document, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (string.Equals(tipo, "prescrizione_di_ricovero")) {
            // "ACCM" is built as a new fragment at call time, rather than as a constant in
            // WriteClinicalDocument.
            WriteAdmissionPrescription(runtime, document, runtime.TextRtfConstruction("ACCM", baseUri), codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (string.Equals(tipo, "prescrizione_richiesta_trasporto")) {
            // "ACT" is built the same way at call time and is passed in the same first position
            // after document as "ACCM" is for admissions.
            WriteTransportPrescription(runtime, document, runtime.TextRtfConstruction("ACT", baseUri), codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        } else if (string.Equals(tipo, "prescrizione_riabilitativa")) {
            WriteRehabilitationPrescription(runtime, document, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
        }
        // These close the Prescrizioni section and then its component, so the Esenzioni component
        // that follows is their sibling inside structuredBody.
        output.WriteEndElement();
        output.WriteEndElement();

        // Esenzioni: the exemption chosen in WriteStructuredBody (P01 box, else regional, else national code) with
        // the code system chosen there; the entry only when there is a code.
        output.WriteStartElement("p", "component", "urn:hl7-org:v3epre");
        // The Esenzioni component repeats the same three namespace bindings as the other
        // components.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
        output.WriteStartElement("p", "section", "urn:hl7-org:v3epre");
        // The section code is the Esenzioni LOINC constant and its description, written for every
        // prescription type.
        output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("code");
        output.WriteStringUnchecked(codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.6.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("LOINC");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked(descrizione_del_codice_LOINC_relativo_a_section_Esenzioni.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteEndElement();
        // Esenzioni always gets a title and a text block, even when there is no exemption, so this
        // section is written for every document.
        output.WriteStartElement("p", "title", "urn:hl7-org:v3epre");
        output.WriteString("Esenzioni");
        output.WriteEndElement();
        output.WriteStartElement("p", "text", "urn:hl7-org:v3epre");
        output.WriteStartElement("p", "content", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("ID");
        // The ID "esenzione" is fixed, and the originalText reference below uses the same literal,
        // so changing one means changing the other.
        output.WriteStringUnchecked("esenzione");
        output.WriteEndAttributeUnchecked();
        // This is a length test without trimming, unlike the blank test in WriteStructuredBody.
        // Code "X" with description "desc" gives "X desc". An empty description leaves "X " with a
        // trailing space. An empty code gives "Nessuna esenzione".
        output.WriteString(codice_esenzione.Value.Length > 0 ? string.Concat(codice_esenzione.Value, " ", descrizione_mw_esenzione.Value) : "Nessuna esenzione");
        output.WriteEndElement();
        output.WriteEndElement();
        // The same test gates the structured entry, so the narrative and the entry agree: an entry
        // is written exactly when the narrative shows a code.
        if (codice_esenzione.Value.Length > 0) {
            output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
            output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("OBS");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            // codeSystem is whichever OID WriteStructuredBody chose, so a "P01" box value is coded
            // under the OID picked by whether a regional code was present.
            output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(codice_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked(codesystem_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(descrizione_mw_esenzione.Value);
            output.WriteEndAttributeUnchecked();
            // originalText and its reference are nested inside p:code. The five ends that follow
            // close reference, originalText, code, observation and entry, in that order.
            output.WriteStartElement("p", "originalText", "urn:hl7-org:v3epre");
            output.WriteStartElement("p", "reference", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked("esenzione");
            output.WriteEndAttributeUnchecked();
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
            output.WriteEndElement();
        }
        // These close the Esenzioni section and its component; WriteStructuredBody then closes
        // structuredBody and its component.
        output.WriteEndElement();
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Drug branch: the AIFA notes of the first and second drug (their nota_cuf) become
    /// nota_cuf_1 and nota_cuf_2, which WriteDrugEntries hands to drugs 1 and 2; every other value goes on.
    /// </summary>
    private static void WriteDrugPrescription(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl) {
        const string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";
        XmlQueryOutput output = runtime.Output;
        // Both notes start empty, so with fewer than two drugs the missing notes are passed on as
        // "".
        string nota1 = "";
        string nota2 = "";
        // The counter covers farmaco rows across all farmaci groups in document order, just as the
        // narrative counter does, so drug 1 here is the row the narrative numbered prest_1.
        int position = 0;
        ElementContentIterator farmaciIter = default(ElementContentIterator);
        farmaciIter.Create(current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
        while (farmaciIter.MoveNext()) {
            ElementContentIterator farmacoIter = default(ElementContentIterator);
            farmacoIter.Create(farmaciIter.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
            // The loop walks every drug, although only the first two are kept; from the third drug
            // on, nota_cuf is read and discarded.
            while (farmacoIter.MoveNext()) {
                position++;
                ElementContentIterator notaIter = default(ElementContentIterator);
                notaIter.Create(farmacoIter.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
                // Only the first nota_cuf child of a drug is used, and "" when it has none.
                string nota = !notaIter.MoveNext() ? "" : notaIter.Current.Value;
                // Only the first drug's note is stored in nota1.
                if (position == 1) {
                    nota1 = nota;
                }
                // Only the second drug's note is stored in nota2; a document with exactly one drug
                // leaves nota2 as "".
                if (position == 2) {
                    nota2 = nota;
                }
            }
        }
        // nota2 is passed first and nota1 second, and WriteDrugEntries matches them by position
        // only. The rest of the list follows the header order, with barcode, assistito_regione and
        // the eight exemption values moved to the end, the exemption values in reverse order.
        WriteDrugEntries(runtime, current, runtime.TextRtfConstruction(nota2, baseUri), runtime.TextRtfConstruction(nota1, baseUri), assistito_asl, assistito_provincia, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione, assistito_regione, barcode, riquadro_numero_esenzione, codice_mw_esenzione, descrizione_mw_esenzione, otto_per_regione, codice_regionale_esenzione, codice_nazionale_esenzione, codice_esenzione, codesystem_esenzione);
    }
}
