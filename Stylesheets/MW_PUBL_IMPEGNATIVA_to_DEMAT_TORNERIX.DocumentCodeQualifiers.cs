/*
 * Writes prescription-header qualifiers through an XmlQueryOutput, inside a coded element whose
 * start tag the caller has left open. WriteDocumentCodeDetails hands its navigators to
 * WriteDisplayNameAndRegionQualifier. That method adds a displayName attribute chosen from
 * tipo_di_prescrizione, writes one fixed qualifier labelled with the region name, then calls
 * WriteTypologyQualifiers, which adds up to three qualifiers from the tipologia values. All three
 * methods write through the runtime's output, so each must leave the writer where the next expects
 * it: the attribute first, then whole qualifier elements side by side. Of the many navigators,
 * seven are read here and the rest are only passed along.
 */
#pragma warning disable 1591

using System;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX
{
    /// <summary>
    /// Entry step for this part of the document. It only forwards its navigators to WriteDisplayNameAndRegionQualifier; WriteDocumentCodeDetails itself
    /// writes nothing.
    /// </summary>
    private static void WriteDocumentCodeDetails(XmlQueryRuntime runtime, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione) {
        XmlQueryOutput output = runtime.Output;
        // WriteDisplayNameAndRegionQualifier declares its parameters in the reverse of WriteDocumentCodeDetails's order, so the argument list is
        // reversed too, and each value lands on the parameter of the same name. Every parameter is
        // an XPathNavigator, so two swapped arguments still compile and silently write the wrong
        // data.
        WriteDisplayNameAndRegionQualifier(runtime, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);
    }

    /// <summary>
    /// Must be called while the caller's element start tag is still open, because the first write
    /// is an attribute on that element. It then writes a complete p:qualifier element and passes
    /// control to WriteTypologyQualifiers. tipo_di_prescrizione and nome_regione are read through .Value, so passing
    /// null for either throws NullReferenceException.
    /// </summary>
    private static void WriteDisplayNameAndRegionQualifier(XmlQueryRuntime runtime, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione) {
        // The xsi prefix is held in a local and used by the namespace declaration below.
        // WriteTypologyQualifiers spells the same prefix as a literal, so both places must name
        // the same prefix and URI for every qualifier to declare it alike.
        const string xsiPrefix = "xsi";
        // Every method here writes through runtime.Output, so their writes land in one stream in
        // the order the calls run.
        XmlQueryOutput output = runtime.Output;
        // This is written before any element is started in this method, so it becomes an attribute
        // of the caller's open element. Moved below the WriteStartElement for p:qualifier, it
        // would land on the qualifier instead.
        output.WriteStartAttributeLocalName("displayName");
        // Picks the label by exact, case-sensitive ordinal comparison of
        // tipo_di_prescrizione.Value against seven keys, tested in order. Both
        // prescrizione_specialistica and prescrizione_specialistica_A give "Prescrizione
        // specialistica". For example, "prescrizione_di_ricovero" gives "Prescrizione ricovero",
        // while "Prescrizione_di_ricovero" or any other unmatched value falls through to the empty
        // string. In that case the attribute is still written, but with an empty value.
        output.WriteStringUnchecked( string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica") ?  ( "Prescrizione farmaceutica") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica") ?  ( "Prescrizione specialistica") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_specialistica_A") ?  ( "Prescrizione specialistica") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_di_ricovero") ?  ( "Prescrizione ricovero") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_riabilitativa") ?  ( "Prescrizione riabilitativa") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_presidi_e_ausili") ?  ( "Prescrizione presidi e ausili") : ( string.Equals(tipo_di_prescrizione.Value, "prescrizione_richiesta_trasporto") ?  ( "Prescrizione richiesta di trasporto") : ( ""))))))));
        // Closes the attribute. Nothing in this file ends the caller's element, so the qualifier
        // elements that follow become its children.
        output.WriteEndAttribute();
        // Opens p:qualifier with the p prefix bound to urn:hl7-org:v3epre. The name and value
        // children below use the same prefix and namespace. This start is matched by the
        // WriteEndElement just before the call to WriteTypologyQualifiers.
        output.WriteStartElement("p", "qualifier", "urn:hl7-org:v3epre");
        // Declares urn:hl7-org:v3 as the default namespace on p:qualifier itself.
        // WriteTypologyQualifiers repeats both of these declarations, so every qualifier in this
        // part carries them on its own start tag.
        output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
        // Namespace declarations belong to the start tag, so they must come before
        // StartElementContentUnchecked.
        output.WriteNamespaceDeclarationUnchecked(xsiPrefix, "http://www.w3.org/2001/XMLSchema-instance");
        // Ends the start tag of p:qualifier. From here on only child elements may be written to
        // it, so any further attribute or declaration for the qualifier has to go above this call.
        output.StartElementContentUnchecked();
        // No input reaches the name child. Each call writes the same TI name, with the same
        // codeSystem, codeSystemName and codeSystemVersion as its value sibling.
        output.WriteStartElementUnchecked("p", "name", "urn:hl7-org:v3epre");
        // Each attribute is a start, string and end triple. The triples must stay whole, and all
        // must come before StartElementContentUnchecked for p:name.
        output.WriteStartAttributeUnchecked("codeSystem");
        // The same codeSystem literal appears on name and value here and on both elements in
        // WriteTypologyQualifiers, four places in all that must change together.
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        // codeSystemName and codeSystemVersion are fixed text too, repeated in the same four
        // places as codeSystem.
        output.WriteStringUnchecked("Classificazione Prescrizione");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("code");
        // TI names this header qualifier. WriteTypologyQualifiers uses TP, TR and AD as its name
        // codes, so TI appears once per call.
        output.WriteStringUnchecked("TI");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("displayName");
        output.WriteStringUnchecked("Tipologia intestazione");
        output.WriteEndAttributeUnchecked();
        // p:name has attributes but no children, so its content is started and then ended at once,
        // giving an element with no text.
        output.StartElementContentUnchecked();
        // The prefix, local name and namespace here must match those given to the start call for
        // p:name above.
        output.WriteEndElementUnchecked("p", "name", "urn:hl7-org:v3epre");
        // p:value comes after p:name as its sibling inside the qualifier, always in that order:
        // name first, then value.
        output.WriteStartElementUnchecked("p", "value", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("codeSystem");
        output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Classificazione Prescrizione");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemVersion");
        output.WriteStringUnchecked("1.0");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("code");
        // The value code is the literal 090, kept as a string so its leading zero is written as it
        // stands.
        output.WriteStringUnchecked("090");
        output.WriteEndAttributeUnchecked();
        // This displayName is the only attribute of the header qualifier that depends on input.
        // All other attributes of name and value are literals.
        output.WriteStartAttributeUnchecked("displayName");
        // The display label is the literal prefix followed by the region name. For example,
        // nome_regione "Tornerix" gives "Ricetta SSN - Tornerix". An empty region name leaves
        // "Ricetta SSN - " with its trailing space.
        output.WriteStringUnchecked( String.Concat("Ricetta SSN - ",nome_regione.Value));
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        // Like p:name, p:value ends with no content; all its data is in attributes.
        output.WriteEndElementUnchecked("p", "value", "urn:hl7-org:v3epre");
        // After this end, the writer is back in the content of the caller's element. The
        // qualifiers from WriteTypologyQualifiers therefore follow this one as siblings rather
        // than nesting inside it.
        output.WriteEndElement();
        // Hands off to the next part of the document once qualifier is closed. The arguments
        // follow WriteDocumentCodeDetails's parameter order again, not WriteDisplayNameAndRegionQualifier's reversed order. Keep this list in step with
        // WriteTypologyQualifiers's own parameter list, since a misplaced XPathNavigator is not caught by the compiler.
        WriteTypologyQualifiers(runtime, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione);
    }


    /// <summary>
    /// Still inside the document's p:code, after WriteDisplayNameAndRegionQualifier's qualifier: one more qualifier, in WriteDisplayNameAndRegionQualifier's form,
    /// for each tipologia value that is set (prescription type, prescription form, and
    /// ambulatory/home visit). An empty code writes nothing.
    /// </summary>
    private static void WriteTypologyQualifiers(XmlQueryRuntime runtime, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione) {
        // Nothing is written before the loop. If no tipologia code is set, this method leaves the
        // output exactly as WriteDisplayNameAndRegionQualifier left it.
        XmlQueryOutput output = runtime.Output;
        // The four arrays are parallel, and index k pairs a fixed name code and label with the
        // k-th input code and label. For k = 1, the qualifier gets name code TR and name label
        // Tipologia ricetta, with its value code and label taken from
        // tipologia_della_ricetta_codice and tipologia_della_ricetta_descrizione. The loop is
        // bounded by nameCodes.Length, so an entry must be added to all four arrays at the same
        // index. If another array is shorter, indexing it throws IndexOutOfRangeException.
        string[] nameCodes = { "TP", "TR", "AD" };
        string[] nameDisplays = { "Tipologia prescrizione", "Tipologia ricetta", "Ambulatoriale/domiciliare" };
        // All five input values are read here, before any output. A null navigator among them
        // throws NullReferenceException before this method writes a single qualifier, even when
        // its own entry would have been skipped.
        string[] valueCodes = { tipologia_della_prescrizione_codice.Value, tipologia_della_ricetta_codice.Value, tipologia_della_ricetta_amb_dom.Value };
        // The third entry takes its display text from tipologia_della_ricetta_amb_dom, the same
        // navigator that supplies its code. So the AD value's code and displayName are always the
        // same string: a value X gives code X and displayName X.
        string[] valueDisplays = { tipologia_della_prescrizione_descrizione.Value, tipologia_della_ricetta_descrizione.Value, tipologia_della_ricetta_amb_dom.Value };
        // Entries are visited in the fixed order TP, TR, AD, so the output follows the array
        // order, not the input. A skipped entry drops its qualifier without moving the others.
        for (int k = 0; k < nameCodes.Length; k++) {
            // Only the code decides. An empty code skips the entry even when its description is
            // set. A set code with an empty description still writes a qualifier whose value
            // displayName is empty. For codes X, empty and Y, two qualifiers are written, TP then
            // AD. A code made only of spaces has a non-zero length, so it is written.
            if (valueCodes[k].Length <= 0) {
                continue;
            }
            // Each pass opens its own p:qualifier with the checked writer and closes it at the end
            // of the pass. Every set entry yields one complete sibling element, laid out like the
            // header qualifier.
            output.WriteStartElement("p", "qualifier", "urn:hl7-org:v3epre");
            output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
            output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            // This must follow the declarations. After it, only the name and value children go
            // into this qualifier.
            output.StartElementContentUnchecked();
            // The name child carries this slot's fixed label from nameCodes and nameDisplays, with
            // the same code system attributes as the header qualifier.
            output.WriteStartElementUnchecked("p", "name", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Classificazione Prescrizione");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // For k = 0, 1 and 2, this writes TP, TR and AD in turn.
            output.WriteStringUnchecked(nameCodes[k]);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            output.WriteStringUnchecked(nameDisplays[k]);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "name", "urn:hl7-org:v3epre");
            // The value child repeats the fixed code system attributes; only its code and
            // displayName come from the input.
            output.WriteStartElementUnchecked("p", "value", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.1");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Classificazione Prescrizione");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemVersion");
            output.WriteStringUnchecked("1.0");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            // The code is written as read from the navigator, with no mapping. The displayName in
            // WriteDisplayNameAndRegionQualifier, by contrast, is chosen from a fixed table.
            output.WriteStringUnchecked(valueCodes[k]);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            // For TP and TR this is the separate description value; for AD it repeats the code.
            output.WriteStringUnchecked(valueDisplays[k]);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "value", "urn:hl7-org:v3epre");
            // Closes this pass's qualifier. Without it, the next set entry's qualifier would open
            // inside this one instead of beside it.
            output.WriteEndElement();
        }
    }

#pragma warning restore 1591
}
