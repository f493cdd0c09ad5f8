/*
 * Writes one HL7 request entry for each requested-service row found under the current source node
 * into the runtime's output. Two forwarders pass a long list of navigator parameters to the
 * per-kind entry writers. Those writers differ only in the request element and classCode they
 * choose. Each of them calls WriteCatalogueEntries with the catalogue OID and version, the four
 * urgency values and the diagnosis pair. WriteCatalogueEntries reads each row's code, description,
 * id and quantity from the source tree. It writes the entry and calls WritePriorityCode and
 * WriteDiagnosisReason inside it, so output order follows call order.
 */
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX {
    
    /// <summary>
    /// Forwards the runtime, the current node and every document parameter unchanged to WriteAidsEntries, and
    /// writes nothing itself. Every parameter after runtime is an XPathNavigator, so the compiler
    /// cannot tell one from another. If two arguments are swapped in the call below, or a parameter
    /// is added, removed or reordered here, the code still builds, and the next step silently
    /// receives the wrong value, such as a doctor's fiscal code in the patient's slot. Any change
    /// to this signature must be matched in every caller and in the call below.
    /// </summary>
    private static void WriteAidsPrescription(
        XmlQueryRuntime runtime, 
        XPathNavigator current, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, 
        XPathNavigator codesystem_esenzione, 
        XPathNavigator codice_esenzione, 
        XPathNavigator codice_nazionale_esenzione, 
        XPathNavigator codice_regionale_esenzione, 
        XPathNavigator otto_per_regione, 
        XPathNavigator descrizione_mw_esenzione, 
        XPathNavigator codice_mw_esenzione, 
        XPathNavigator riquadro_numero_esenzione, 
        XPathNavigator barcode, 
        XPathNavigator assistito_regione, 
        XPathNavigator tipo_di_prescrizione, 
        XPathNavigator CodDiagnosi, 
        XPathNavigator DescrizioneDiagnosi, 
        XPathNavigator motivo, 
        XPathNavigator sintesi, 
        XPathNavigator tipo_impegnativa, 
        XPathNavigator titolare_codice_fiscale, 
        XPathNavigator code_specializzazione_displayname, 
        XPathNavigator code_specializzazione, 
        XPathNavigator referring_doctor_contratto,
        XPathNavigator medico_codice_fiscale, 
        XPathNavigator medico_codice_regionale_mmg, 
        XPathNavigator offset_rispetto_ora_di_greenwich, 
        XPathNavigator ora_compilazione, 
        XPathNavigator data_compilazione, 
        XPathNavigator confidentiality_code, 
        XPathNavigator urgenza_della_prestazione_translation_descrizione, 
        XPathNavigator urgenza_della_prestazione_translation_codice, 
        XPathNavigator urgenza_della_prestazione_descrizione, 
        XPathNavigator urgenza_della_prestazione_codice, 
        XPathNavigator tipologia_della_ricetta_amb_dom, 
        XPathNavigator tipologia_della_ricetta_descrizione, 
        XPathNavigator tipologia_della_ricetta_codice, 
        XPathNavigator tipologia_della_prescrizione_descrizione, 
        XPathNavigator tipologia_della_prescrizione_codice, 
        XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, 
        XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, 
        XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, 
        XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, 
        XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, 
        XPathNavigator OID_HL7_IT_codice_regionale_mmg, 
        XPathNavigator OID_HL7_IT_codice_fiscale, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, 
        XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, 
        XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, 
        XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, 
        XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
        XPathNavigator catalogo_accertamenti_versione, 
        XPathNavigator catalogo_accertamenti_nome, 
        XPathNavigator descrizione_generatore_identificativo_impegnativa, 
        XPathNavigator id_univoco_delle_revisioni, 
        XPathNavigator id_univoco_del_documento, 
        XPathNavigator nome_regione, 
        XPathNavigator codice_asl_di_convenzione, 
        XPathNavigator codice_regione_di_convenzione, 
        XPathNavigator assistito_provincia, 
        XPathNavigator assistito_asl) {
        // Nothing between this line and the call below touches the writer. All writing down this
        // chain happens in WriteCatalogueEntries and in the two methods it calls, and each of them
        // takes the writer from runtime.Output itself. Passing runtime along is therefore enough
        // to keep every entry in the same output stream, in the order the rows are visited.
        XmlQueryOutput output = runtime.Output;
        // The argument order here is not the declaration order above. The first two parameters
        // after current keep their place, but the rest are passed in roughly reverse order, from
        // assistito_asl back to codesystem_esenzione. That order is fixed by WriteAidsEntries's signature. Match
        // each argument to WriteAidsEntries's parameter by name, not by position relative to this method's list.
        // Lining the two lists up side by side is exactly how a mismatch would slip in.
        WriteAidsEntries(
            runtime, 
            current, 
            codeSystemVersion_catalogo_locale_prestazioni, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, 
            assistito_asl, 
            assistito_provincia, 
            codice_regione_di_convenzione, 
            codice_asl_di_convenzione, 
            nome_regione, 
            id_univoco_del_documento, 
            id_univoco_delle_revisioni, 
            descrizione_generatore_identificativo_impegnativa, 
            catalogo_accertamenti_nome, 
            catalogo_accertamenti_versione, 
            codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
            codice_LOINC_relativo_alla_prescrizione_specialistica, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, 
            codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
            codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
            codice_LOINC_relativo_a_presidi_e_ausili, 
            descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, 
            codice_LOINC_relativo_a_richiesta_trasporto, 
            descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, 
            codice_LOINC_relativo_a_section_Esenzioni, 
            descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, 
            codice_LOINC_relativo_a_section_Prescrizioni, 
            descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, 
            OID_HL7_IT_codice_fiscale, 
            OID_HL7_IT_codice_regionale_mmg, 
            OID_HL7_IT_codeSystem_esenzioni_regionali, 
            OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, 
            codeSystemVersion_catalogo_prestazioni_specialistiche, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, 
            codeSystemVersion_catalogo_locale_prestazioni_riabilitative, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, 
            codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, 
            codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, 
            codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, 
            OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, 
            identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, 
            OID_HL7_IT_codeSystem_note_AIFA, 
            tipologia_della_prescrizione_codice, 
            tipologia_della_prescrizione_descrizione, 
            tipologia_della_ricetta_codice, 
            tipologia_della_ricetta_descrizione, 
            tipologia_della_ricetta_amb_dom, 
            urgenza_della_prestazione_codice, 
            urgenza_della_prestazione_descrizione, 
            urgenza_della_prestazione_translation_codice, 
            urgenza_della_prestazione_translation_descrizione, 
            confidentiality_code, 
            data_compilazione, 
            ora_compilazione, 
            offset_rispetto_ora_di_greenwich,
            medico_codice_regionale_mmg,
            medico_codice_fiscale, 
            referring_doctor_contratto, 
            code_specializzazione, 
            code_specializzazione_displayname,
            titolare_codice_fiscale, 
            tipo_impegnativa, 
            sintesi, 
            motivo, 
            DescrizioneDiagnosi, 
            CodDiagnosi, 
            tipo_di_prescrizione,
            assistito_regione, 
            barcode, 
            riquadro_numero_esenzione, 
            codice_mw_esenzione, 
            descrizione_mw_esenzione, 
            otto_per_regione, 
            codice_regionale_esenzione, 
            codice_nazionale_esenzione, 
            codice_esenzione, 
            codesystem_esenzione);
    }
    
    /// <summary>
    /// The same hand-off as WriteAidsPrescription, but it carries one more value, classCode, just after current, and it
    /// passes everything on to WriteAdmissionEntries instead of WriteAidsEntries. Keep WriteAidsPrescription and WriteAdmissionPrescription in step. A document parameter added
    /// to one and not the other reaches only one of the two branches. The same rule holds as for WriteAidsPrescription:
    /// every argument is an XPathNavigator, so only the names show whether a position is right.
    /// </summary>
    private static void WriteAdmissionPrescription(
        XmlQueryRuntime runtime, 
        XPathNavigator current, 
        XPathNavigator classCode, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, 
        XPathNavigator codesystem_esenzione, 
        XPathNavigator codice_esenzione, 
        XPathNavigator codice_nazionale_esenzione, 
        XPathNavigator codice_regionale_esenzione, 
        XPathNavigator otto_per_regione, 
        XPathNavigator descrizione_mw_esenzione, 
        XPathNavigator codice_mw_esenzione, 
        XPathNavigator riquadro_numero_esenzione, 
        XPathNavigator barcode, 
        XPathNavigator assistito_regione, 
        XPathNavigator tipo_di_prescrizione, 
        XPathNavigator CodDiagnosi, 
        XPathNavigator DescrizioneDiagnosi, 
        XPathNavigator motivo, 
        XPathNavigator sintesi, 
        XPathNavigator tipo_impegnativa, 
        XPathNavigator titolare_codice_fiscale, 
        XPathNavigator code_specializzazione_displayname, 
        XPathNavigator code_specializzazione, 
        XPathNavigator referring_doctor_contratto,
        XPathNavigator medico_codice_fiscale, 
        XPathNavigator medico_codice_regionale_mmg, 
        XPathNavigator offset_rispetto_ora_di_greenwich, 
        XPathNavigator ora_compilazione, 
        XPathNavigator data_compilazione, 
        XPathNavigator confidentiality_code, 
        XPathNavigator urgenza_della_prestazione_translation_descrizione, 
        XPathNavigator urgenza_della_prestazione_translation_codice, 
        XPathNavigator urgenza_della_prestazione_descrizione, 
        XPathNavigator urgenza_della_prestazione_codice, 
        XPathNavigator tipologia_della_ricetta_amb_dom, 
        XPathNavigator tipologia_della_ricetta_descrizione, 
        XPathNavigator tipologia_della_ricetta_codice, 
        XPathNavigator tipologia_della_prescrizione_descrizione, 
        XPathNavigator tipologia_della_prescrizione_codice, 
        XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, 
        XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, 
        XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, 
        XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, 
        XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, 
        XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, 
        XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, 
        XPathNavigator OID_HL7_IT_codice_regionale_mmg, 
        XPathNavigator OID_HL7_IT_codice_fiscale, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, 
        XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, 
        XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, 
        XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, 
        XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, 
        XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
        XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
        XPathNavigator catalogo_accertamenti_versione, 
        XPathNavigator catalogo_accertamenti_nome, 
        XPathNavigator descrizione_generatore_identificativo_impegnativa, 
        XPathNavigator id_univoco_delle_revisioni, 
        XPathNavigator id_univoco_del_documento, 
        XPathNavigator nome_regione, 
        XPathNavigator codice_asl_di_convenzione, 
        XPathNavigator codice_regione_di_convenzione, 
        XPathNavigator assistito_provincia, 
        XPathNavigator assistito_asl) {
        // As in WriteAidsPrescription, the writer is not used before the call below. Here
        // classCode also travels on, and it must be a non-null navigator because
        // WriteAdmissionEntries reads classCode.Value. That string becomes the classCode attribute
        // of every act element written for this prescription. An empty value gives classCode="" on
        // each entry rather than an error.
        XmlQueryOutput output = runtime.Output;
        // classCode stays in third place, right after current, and the rest follow the same
        // reordered sequence as in WriteAidsPrescription's call. If WriteAdmissionEntries's signature changes, this call and WriteAidsPrescription's call to
        // WriteAidsEntries must both be checked argument by argument, because a wrong slot still compiles.
        WriteAdmissionEntries(
            runtime, 
            current, 
            classCode, 
            codeSystemVersion_catalogo_locale_prestazioni, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, 
            assistito_asl, 
            assistito_provincia, 
            codice_regione_di_convenzione, 
            codice_asl_di_convenzione, 
            nome_regione, 
            id_univoco_del_documento, 
            id_univoco_delle_revisioni, 
            descrizione_generatore_identificativo_impegnativa, 
            catalogo_accertamenti_nome, 
            catalogo_accertamenti_versione, 
            codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, 
            codice_LOINC_relativo_alla_prescrizione_specialistica, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, 
            codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, 
            codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
            descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, 
            codice_LOINC_relativo_a_presidi_e_ausili, 
            descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, 
            codice_LOINC_relativo_a_richiesta_trasporto, 
            descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, 
            codice_LOINC_relativo_a_section_Esenzioni, 
            descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, 
            codice_LOINC_relativo_a_section_Prescrizioni, 
            descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, 
            OID_HL7_IT_codice_fiscale, 
            OID_HL7_IT_codice_regionale_mmg, 
            OID_HL7_IT_codeSystem_esenzioni_regionali, 
            OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, 
            codeSystemVersion_catalogo_prestazioni_specialistiche, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, 
            codeSystemVersion_catalogo_locale_prestazioni_riabilitative, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, 
            codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, 
            codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, 
            OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, 
            codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, 
            OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, 
            identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, 
            OID_HL7_IT_codeSystem_note_AIFA, 
            tipologia_della_prescrizione_codice, 
            tipologia_della_prescrizione_descrizione, 
            tipologia_della_ricetta_codice, 
            tipologia_della_ricetta_descrizione, 
            tipologia_della_ricetta_amb_dom, 
            urgenza_della_prestazione_codice, 
            urgenza_della_prestazione_descrizione, 
            urgenza_della_prestazione_translation_codice, 
            urgenza_della_prestazione_translation_descrizione, 
            confidentiality_code, 
            data_compilazione, 
            ora_compilazione, 
            offset_rispetto_ora_di_greenwich,
            medico_codice_regionale_mmg,
            medico_codice_fiscale, 
            referring_doctor_contratto, 
            code_specializzazione, 
            code_specializzazione_displayname,
            titolare_codice_fiscale, 
            tipo_impegnativa, 
            sintesi, 
            motivo, 
            DescrizioneDiagnosi, 
            CodDiagnosi, 
            tipo_di_prescrizione,
            assistito_regione, 
            barcode, 
            riquadro_numero_esenzione, 
            codice_mw_esenzione, 
            descrizione_mw_esenzione, 
            otto_per_regione, 
            codice_regionale_esenzione, 
            codice_nazionale_esenzione, 
            codice_esenzione, 
            codesystem_esenzione);
    }
    
    /// <summary>
    /// Entries of a medical-aids prescription (reached through WriteAidsPrescription): one supply request per service
    /// row, coded against the catalogue WriteAidsPrescription hands on.
    /// </summary>
    private static void WriteAidsEntries(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
        // Only runtime, current, the catalogue pair, the four urgency values and the diagnosis
        // pair are read in this method. Because every position in the list is an XPathNavigator,
        // check any edit to this signature by name against the forwarding call in
        // WriteAidsPrescription.
        XmlQueryOutput output = runtime.Output;
        // The element name "supply" is what makes WriteCatalogueEntries add a quantity child to
        // each entry, because it tests the element name and not the classCode "SPLY". The
        // catalogue values go in version-then-OID order to match the codeSystemVersion and
        // codeSystem slots. A swap would still compile, and the OID would land in the
        // codeSystemVersion attribute.
        WriteCatalogueEntries(runtime, current, "supply", "SPLY", codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, DescrizioneDiagnosi, CodDiagnosi);
    }
    
    /// <summary>
    /// Entries of an admission prescription (reached through WriteAdmissionPrescription): one act request per service row,
    /// with the classCode WriteAdmissionPrescription hands on, coded against its catalogue.
    /// </summary>
    private static void WriteAdmissionEntries(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator classCode, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
        // WriteCatalogueEntries takes DescrizioneDiagnosi before CodDiagnosi, which is the reverse
        // of WriteDiagnosisReason's order. The call below follows the callee's order. Swapping the
        // two would write the description into the ICD code attribute and would make the presence
        // test in WriteDiagnosisReason look at the code instead.
        XmlQueryOutput output = runtime.Output;
        // Passing "act" means no quantity child is written, so the row's quantity lookup in
        // WriteCatalogueEntries has no effect on this output. classCode.Value is read once here
        // and applied to every entry of this call.
        WriteCatalogueEntries(runtime, current, "act", classCode.Value, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, DescrizioneDiagnosi, CodDiagnosi);
    }
    
    /// <summary>
    /// Entries of a transport prescription (reached through WriteTransportPrescription): as WriteAdmissionEntries, with WriteTransportPrescription's classCode and
    /// catalogue.
    /// </summary>
    private static void WriteTransportEntries(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator classCode, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
        // The four urgency values go on in the order codice, descrizione, translation codice,
        // translation descrizione. WriteCatalogueEntries hands them to WritePriorityCode in that
        // same order, so the order must match at both call sites.
        XmlQueryOutput output = runtime.Output;
        // This call matches WriteAdmissionEntries's call argument for argument. A transport entry
        // differs from an admission entry only through the classCode navigator and catalogue
        // values its caller hands in, so both produce the same element shape.
        WriteCatalogueEntries(runtime, current, "act", classCode.Value, codeSystemVersion_catalogo_locale_prestazioni, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, DescrizioneDiagnosi, CodDiagnosi);
    }
    
    /// <summary>
    /// The entries WriteAidsEntries, WriteAdmissionEntries and WriteTransportEntries write, in the pattern of WriteRehabilitationEntries: for each service row under current
    /// (prestazioni/prestazione), an entry holding the given element as a request, its code in
    /// the catalogue handed on with a reference to the narrative item prest_N, the urgency, the
    /// quantity (supply only; the row's quantita under prescrizioni by id) and the diagnosis.
    /// </summary>
    private static void WriteCatalogueEntries(XmlQueryRuntime runtime, XPathNavigator current, string element, string classCode, XPathNavigator codeSystemVersion, XPathNavigator codeSystem, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi) {
        // One writer serves the whole walk. WritePriorityCode and WriteDiagnosisReason fetch the
        // same writer from runtime and write into the request element that is still open here when
        // they are called.
        XmlQueryOutput output = runtime.Output;
        // These three navigators live outside the row loop. Each one is passed back into
        // SyncToNavigator on the next row together with that row's node. Their moves to an
        // attribute or up to an ancestor are done on them and not on itemIterator.Current, which
        // the later steps read again.
        XPathNavigator idNavigator = null;
        XPathNavigator grandParent = null;
        XPathNavigator rigaNavigator = null;
        // position counts rows across the whole walk, not per container. It is incremented before
        // use, so the first row is 1. With two containers holding two and three rows, the last row
        // gets 5. The prest_N references written below only resolve if the narrative numbers its
        // items the same way.
        int position = 0;
        // Every ElementContentIterator here yields the child elements of one node that match a
        // local name and a namespace taken by index from the runtime's atomized name table. Each
        // lookup in this method, attribute lookups included, uses the same second index for the
        // namespace.
        ElementContentIterator outerIterator = default(ElementContentIterator);
        outerIterator.Create(current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
        // When current has no matching container, or a container has no matching rows, the loops
        // do not run and nothing is written. No empty entry is produced.
        while (outerIterator.MoveNext()) {
            ElementContentIterator itemIterator = default(ElementContentIterator);
            // The rows are the children of each container. Each row becomes exactly one entry, and
            // its fields are read from itemIterator.Current before anything is written.
            itemIterator.Create(outerIterator.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
            while (itemIterator.MoveNext()) {
                // No code path below skips a row, so every counted row produces an entry. The
                // entry count and the highest prest_N number therefore always agree for one call.
                position++;
                // code starts empty. A row with no code child still gets an entry, with code="" in
                // its code element, rather than being dropped.
                string code = "";
                ElementContentIterator metaIterator = default(ElementContentIterator);
                metaIterator.Create(itemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                // The first child group that holds a code child wins, and the break ends the
                // search. Later groups are not read. For example, if a row has groups A with no
                // code child and B with code child X, then code is X, and a third group C is never
                // looked at.
                while (metaIterator.MoveNext()) {
                    ElementContentIterator codeIterator = default(ElementContentIterator);
                    codeIterator.Create(metaIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                    // This is an if, not a while, so within a group only the first code child
                    // counts and any later code children are ignored.
                    if (codeIterator.MoveNext()) {
                        // Value on an element navigator is its whole text content, including the
                        // text of descendants. A code child with nested markup gives the
                        // concatenated text.
                        code = codeIterator.Current.Value;
                        break;
                    }
                }
                ElementContentIterator descriptionIterator = default(ElementContentIterator);
                descriptionIterator.Create(itemIterator.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
                // Only the first matching child supplies the description. If there is none, the
                // description is empty and the entry carries displayName="".
                string description = !descriptionIterator.MoveNext() ? "" : descriptionIterator.Current.Value;
                idNavigator = SyncToNavigator(idNavigator, itemIterator.Current);
                // The row's id attribute is read on the separate navigator, so
                // itemIterator.Current stays on the row element. If the attribute is absent, id is
                // empty. The id is the only key that links this row to its quantity elsewhere in
                // the tree.
                string id = idNavigator.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) ? idNavigator.Value : "";
                // The quantity is looked up for every row, whatever element is being written. It
                // only reaches the output when the element is "supply"; for other elements the
                // result is discarded.
                string quantity = "";
                grandParent = SyncToNavigator(grandParent, itemIterator.Current);
                // The search starts two levels above the row. If the row has fewer than two
                // ancestors, the && short-circuits, the search is skipped and quantity stays
                // empty, so a supply entry then gets value="".
                if (grandParent.MoveToParent() && grandParent.MoveToParent()) {
                    // found stops all four nested loops at once. Each while tests !found before
                    // calling MoveNext, so after a match no iterator advances any further. The
                    // first match in document order wins, even if later candidates carry the same
                    // id.
                    bool found = false;
                    ElementContentIterator iter7 = default(ElementContentIterator);
                    // The walk goes down four element levels from the grandparent, one child name
                    // per level. Any element reached at the fourth level is a candidate, so
                    // candidates under every branch of each level are checked until a match is
                    // found.
                    iter7.Create(grandParent, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                    while (!found && iter7.MoveNext()) {
                        ElementContentIterator iter8 = default(ElementContentIterator);
                        iter8.Create(iter7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                        while (!found && iter8.MoveNext()) {
                            ElementContentIterator iter76 = default(ElementContentIterator);
                            iter76.Create(iter8.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                            while (!found && iter76.MoveNext()) {
                                ElementContentIterator iter77 = default(ElementContentIterator);
                                iter77.Create(iter76.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                                while (!found && iter77.MoveNext()) {
                                    // The candidate is synced onto rigaNavigator so that moving it
                                    // to the id attribute leaves iter77.Current on the candidate
                                    // element, which the quantity lookup below starts from.
                                    rigaNavigator = SyncToNavigator(rigaNavigator, iter77.Current);
                                    // A candidate matches only if it has the id attribute and its
                                    // value equals the row's id exactly. string.Equals is ordinal
                                    // and case-sensitive, so ids that differ in case or in
                                    // surrounding spaces do not match.
                                    if (rigaNavigator.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(rigaNavigator.Value, id)) {
                                        ElementContentIterator iter79 = default(ElementContentIterator);
                                        iter79.Create(iter77.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                                        // A candidate with the right id but no quantity child
                                        // leaves found false. The search then continues to later
                                        // candidates with the same id, and only a match that has
                                        // that child ends it.
                                        if (iter79.MoveNext()) {
                                            // As with the code, Value is the child's full text
                                            // content. It is copied into the value attribute
                                            // verbatim, with no check that it is numeric.
                                            quantity = iter79.Current.Value;
                                            found = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The entry opens with the checked WriteStartElement under prefix p. The two
                // namespace declarations right after it are part of the start tag, so each entry
                // carries its own default and xsi namespace declarations.
                output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // element is chosen by the caller, "supply" from WriteAidsEntries or "act" from
                // the other two. It is written under the same prefix and namespace as entry.
                output.WriteStartElement("p", element, "urn:hl7-org:v3epre");
                // classCode and the fixed moodCode RQO are attributes. They must be written before
                // StartElementContentUnchecked closes the start tag, and moving either below that
                // call would no longer attach it to this element.
                output.WriteStartAttributeUnchecked("classCode");
                output.WriteStringUnchecked(classCode);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("moodCode");
                output.WriteStringUnchecked("RQO");
                output.WriteEndAttributeUnchecked();
                // This closes the request's start tag. From here on only child elements follow:
                // code, then whatever WritePriorityCode writes, then quantity, then the reason.
                output.StartElementContentUnchecked();
                // The code element's attributes come from three sources. The code and displayName
                // come from the row, while codeSystem and codeSystemVersion come from the caller's
                // navigators and are the same on every entry of one call.
                output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("code");
                output.WriteStringUnchecked(code);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystem");
                // codeSystem and codeSystemVersion are dereferenced through Value for each row, so
                // both must be non-null navigators. A navigator with empty text writes an empty
                // attribute.
                output.WriteStringUnchecked(codeSystem.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("codeSystemVersion");
                output.WriteStringUnchecked(codeSystemVersion.Value);
                output.WriteEndAttributeUnchecked();
                output.WriteStartAttributeUnchecked("displayName");
                output.WriteStringUnchecked(description);
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                // originalText holds nothing but an empty reference element. The link to the
                // narrative is carried entirely by the reference's value attribute.
                output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                output.StartElementContentUnchecked();
                output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteStartAttributeUnchecked("value");
                // The position is converted with XSLT number-to-string rules, which write whole
                // numbers as plain digits without a decimal point. Position 3 becomes "3", giving
                // "prest_3".
                output.WriteStringUnchecked(string.Concat("prest_", XsltConvert.ToString(XsltConvert.ToDouble(position))));
                output.WriteEndAttributeUnchecked();
                output.StartElementContentUnchecked();
                output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                // code is closed before WritePriorityCode runs, so the priority output becomes a
                // sibling of code inside the request and not a child of it.
                output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                // Whatever WritePriorityCode writes lands between code and quantity. The order of
                // these calls is the order of the request's children in the output.
                WritePriorityCode(runtime, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione);
                // The comparison is ordinal, so only the exact string "supply" adds a quantity.
                // "Supply" or "act" do not.
                if (string.Equals(element, "supply")) {
                    output.WriteStartElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("value");
                    // quantity is empty when the lookup above found no match, and the element is
                    // then written with value="".
                    output.WriteStringUnchecked(quantity);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "quantity", "urn:hl7-org:v3epre");
                }
                // The reason is written inside the request, after quantity. Its two values come
                // from parameters and not from the row, so every entry of one call carries the
                // same reason, or none at all.
                WriteDiagnosisReason(runtime, CodDiagnosi, DescrizioneDiagnosi);
                // The first close ends the request element and the second ends entry. The checked
                // WriteEndElement closes whatever element is innermost, so an unbalanced write in
                // WritePriorityCode or WriteDiagnosisReason would shift which element each of
                // these calls ends.
                output.WriteEndElement();
                output.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// The ICD-9-CM reason of an entry (entryRelationship RSON), when the prescription has a
    /// diagnosis description; WriteReasonAndAccessType, WriteDrugEntries and WriteCatalogueEntries write it inside their open entry.
    /// </summary>
    private static void WriteDiagnosisReason(XmlQueryRuntime runtime, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi) {
        XmlQueryOutput output = runtime.Output;
        // Only the description decides whether anything is written. An empty description writes
        // nothing even if a code is present, while a description with an empty code writes
        // code="". DescrizioneDiagnosi must be a non-null navigator because its Value is read.
        if (DescrizioneDiagnosi.Value != "") {
            // entryRelationship with typeCode RSON wraps the observation. It is written into
            // whatever element the caller has open, which in WriteCatalogueEntries is the request
            // element before it is closed.
            output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("typeCode");
            output.WriteStringUnchecked("RSON");
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The observation uses the fixed classCode OBS and moodCode EVN, unlike the request it
            // sits in, which uses moodCode RQO.
            output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("classCode");
            output.WriteStringUnchecked("OBS");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("moodCode");
            output.WriteStringUnchecked("EVN");
            output.WriteEndAttributeUnchecked();
            // This closes the observation's start tag. Its only child is the code element below.
            output.StartElementContentUnchecked();
            // The codeSystem value and the codeSystemName ICD-9CM are literals written as a pair,
            // while code and displayName come from the two parameters. Note the parameter order
            // here, CodDiagnosi first, when editing callers.
            output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.6.103");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("ICD-9CM");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // CodDiagnosi is dereferenced only inside this branch, so it is read only when a
            // description is present.
            output.WriteStringUnchecked(CodDiagnosi.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(DescrizioneDiagnosi.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            // The three closes end code, observation and entryRelationship, in the reverse of the
            // order they were opened. The unchecked forms are given the same prefix, name and
            // namespace that were used when each element was opened.
            output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
        }
    }
}
