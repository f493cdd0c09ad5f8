#pragma warning disable 1591

	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.XPath;
	using System.Xml.Xsl;
	using System.Xml.Xsl.Runtime;

	public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX
	{
		/// <summary>
		/// Writes the setId and versionNumber elements, then forwards every parameter to WriteHeaderParticipants. Only
		/// descrizione_generatore_identificativo_impegnativa and id_univoco_delle_revisioni are
		/// read here. Both must be non-null, since reading Value on a null navigator throws
		/// NullReferenceException. An empty Value gives an empty attribute.
		/// </summary>
		private static void WriteSetIdAndVersion(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione)
		{
			// WriteHeaderParticipants receives the parameters in exactly the reverse of this method's order, with
			// current first, tipo_di_prescrizione next and codice_regione_di_convenzione last.
			// Every one is an XPathNavigator, so the compiler cannot catch two swapped arguments.
			// Any change to this list must follow WriteHeaderParticipants's parameter order position by position.
			XmlQueryOutput xmlQueryOutput = runtime.Output;			xmlQueryOutput.WriteStartElement("p", "setId", "urn:hl7-org:v3epre");			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");			xmlQueryOutput.WriteStartAttributeUnchecked("root");			xmlQueryOutput.WriteStringUnchecked("2.16.840.1.113883.2.9.99.99.99.4.8");			xmlQueryOutput.WriteEndAttributeUnchecked();			xmlQueryOutput.WriteStartAttributeUnchecked("assigningAuthorityName");			xmlQueryOutput.WriteStringUnchecked(descrizione_generatore_identificativo_impegnativa.Value);			xmlQueryOutput.WriteEndAttributeUnchecked();			xmlQueryOutput.WriteStartAttributeUnchecked("extension");			xmlQueryOutput.WriteStringUnchecked(id_univoco_delle_revisioni.Value);			xmlQueryOutput.WriteEndAttributeUnchecked();			xmlQueryOutput.WriteEndElement();			xmlQueryOutput.WriteStartElement("p", "versionNumber", "urn:hl7-org:v3epre");			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");			xmlQueryOutput.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");			xmlQueryOutput.WriteStartAttributeUnchecked("value");			xmlQueryOutput.WriteStringUnchecked("1");			xmlQueryOutput.WriteEndAttributeUnchecked();			xmlQueryOutput.WriteEndElement();			WriteHeaderParticipants(runtime, current, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione);		}
	

		/// <summary>
		/// Continues the header after versionNumber: the patient's recordTarget (tax code, home
		/// address, then WritePatient for name, sex and birth), the prescriber as author, the custodian and,
		/// when there is one, the titular doctor as referrer. The patient and doctor names are read
		/// from current, the document element.
		/// </summary>
		private static void WriteHeaderParticipants(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione)
		{
			// Used only as the base URI of each text fragment built just below. No output text is
			// taken from it.
			const string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";
			// Every element and attribute below goes to this single writer. Nesting is kept purely
			// by the order of the start and end calls.
			XmlQueryOutput output = runtime.Output;
			// Each patient field is read once from current with FirstValueOnPath.
			// TextRtfConstruction wraps the string in a navigator, so it can be passed on like the
			// other XPathNavigator parameters, and Value gives the string back. Every patient path
			// starts with the steps 10, 11.
			XPathNavigator assistito_codice_fiscale = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 5), baseUri);
			// The path ends in step 6, the same last step used for the author's family name
			// further down, but under a different prefix.
			XPathNavigator assistito_cognome = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 6), baseUri);
			// The last step 9 matches the one used for the author's given name.
			XPathNavigator assistito_nome = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 9), baseUri);
			// Sex is not written in this method. It is only passed on to WritePatient.
			XPathNavigator assistito_sesso = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 12), baseUri);
			// The birth date is written as an HL7 TS, so "1970-01-31" becomes "19700131".
			XPathNavigator assistito_nascita_data = runtime.TextRtfConstruction(XsltFunctions.Translate(FirstValueOnPath(runtime, current, 10, 11, 13, 14), "-", ""), baseUri);
			// Birth place ends in step 16, the same last step as the domicile city, but it hangs
			// off the birth group (13) rather than the address group.
			XPathNavigator assistito_nascita_comune = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 13, 16), baseUri);
			XPathNavigator assistito_nascita_sigla_provincia = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 13, 17), baseUri);
			// The four domicile fields share the longer prefix 10, 11, 20, 21, 28 and differ only
			// in the last step.
			XPathNavigator assistito_domicilio_via_piazza = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 20, 21, 28, 29), baseUri);
			XPathNavigator assistito_domicilio_numero_civico = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 20, 21, 28, 30), baseUri);
			XPathNavigator assistito_domicilio_comune = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 20, 21, 28, 16), baseUri);
			// All twelve patient values are built before anything is written, so none of the reads
			// are interleaved with output.
			XPathNavigator assistito_domicilio_cap = runtime.TextRtfConstruction(FirstValueOnPath(runtime, current, 10, 11, 20, 21, 28, 31), baseUri);

			// Each top-level element written here (recordTarget, author, custodian, participant)
			// declares the default urn:hl7-org:v3 namespace and xsi itself. Nested elements
			// inherit these declarations and repeat none of them.
			output.WriteStartElement("p", "recordTarget", "urn:hl7-org:v3epre");
			output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStartElement("p", "patientRole", "urn:hl7-org:v3epre");
			// Patient id: root comes from the tax-code OID parameter and extension from the
			// patient's own tax code. An empty tax code still produces the element, with an empty
			// extension.
			output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("root");
			output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("extension");
			output.WriteStringUnchecked(assistito_codice_fiscale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteEndElement();
			// Home address (use "H"). Its four child elements are always written, even when their
			// values are empty.
			output.WriteStartElement("p", "addr", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("use");
			output.WriteStringUnchecked("H");
			output.WriteEndAttributeUnchecked();
			output.WriteStartElement("p", "streetName", "urn:hl7-org:v3epre");
			// Element text goes through WriteString, while attribute values use the Unchecked
			// calls between a start-attribute and an end-attribute call. That three-call order
			// must be kept for every attribute.
			output.WriteString(assistito_domicilio_via_piazza.Value);
			output.WriteEndElement();
			output.WriteStartElement("p", "houseNumber", "urn:hl7-org:v3epre");
			output.WriteString(assistito_domicilio_numero_civico.Value);
			output.WriteEndElement();
			output.WriteStartElement("p", "city", "urn:hl7-org:v3epre");
			output.WriteString(assistito_domicilio_comune.Value);
			output.WriteEndElement();
			output.WriteStartElement("p", "postalCode", "urn:hl7-org:v3epre");
			output.WriteString(assistito_domicilio_cap.Value);
			output.WriteEndElement();
			// Closes addr only. patientRole stays open, so whatever WritePatient writes lands
			// inside patientRole, after the address.
			output.WriteEndElement();
			// The eleven patient values go first, in reverse of the order they were built above
			// (cap first, tax code last). They are followed by the remaining parameters in
			// WriteSetIdAndVersion's order, from codice_regione_di_convenzione to
			// tipo_di_prescrizione. current is not passed. As with every all-navigator list, a
			// swapped pair compiles silently, so any change must follow WritePatient's parameter
			// order.
			WritePatient(runtime, assistito_domicilio_cap, assistito_domicilio_comune, assistito_domicilio_numero_civico, assistito_domicilio_via_piazza, assistito_nascita_sigla_provincia, assistito_nascita_comune, assistito_nascita_data, assistito_sesso, assistito_nome, assistito_cognome, assistito_codice_fiscale, codice_regione_di_convenzione, codice_asl_di_convenzione, nome_regione, id_univoco_del_documento, id_univoco_delle_revisioni, descrizione_generatore_identificativo_impegnativa, catalogo_accertamenti_nome, catalogo_accertamenti_versione, codice_LOINC_relativo_alla_prescrizione_farmaceutica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, OID_HL7_IT_codice_fiscale, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_codeSystem_note_AIFA, tipologia_della_prescrizione_codice, tipologia_della_prescrizione_descrizione, tipologia_della_ricetta_codice, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_amb_dom, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione, confidentiality_code, data_compilazione, ora_compilazione, offset_rispetto_ora_di_greenwich, medico_codice_regionale_mmg, medico_codice_fiscale, referring_doctor_contratto, code_specializzazione, code_specializzazione_displayname, titolare_codice_fiscale, tipo_impegnativa, sintesi, motivo, DescrizioneDiagnosi, CodDiagnosi, tipo_di_prescrizione);
			// Closes patientRole and then recordTarget. Both closings must stay after the
			// WritePatient call, or its output would fall outside the patient role.
			output.WriteEndElement();
			output.WriteEndElement();

			// Author block: compilation time, the prescriber's ids, an optional specialty code and
			// the prescriber's name.
			output.WriteStartElement("p", "author", "urn:hl7-org:v3epre");
			output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStartElement("p", "time", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("value");
			// Hyphens are removed from the date and colons from the time, and the offset is
			// appended unchanged. So YYYY-MM-DD, hh:mm:ss and an offset such as +0100 give
			// YYYYMMDDhhmmss+0100. An empty offset simply leaves the timestamp without a zone.
			output.WriteStringUnchecked(string.Concat(XsltFunctions.Translate(data_compilazione.Value, "-", ""), XsltFunctions.Translate(ora_compilazione.Value, ":", ""), offset_rispetto_ora_di_greenwich.Value));
			output.WriteEndAttributeUnchecked();
			output.WriteEndElement();
			output.WriteStartElement("p", "assignedAuthor", "urn:hl7-org:v3epre");
			// The prescriber's tax-code id is always written, with the same root OID as the
			// patient's id.
			output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("root");
			output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("extension");
			output.WriteStringUnchecked(medico_codice_fiscale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteEndElement();
			// The regional id is written only for a non-empty code, so an empty string drops the
			// whole id element. A null navigator here would throw on Value.
			if (medico_codice_regionale_mmg.Value.Length > 0) {
				output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("root");
				// The root switches to the regional-code OID. The extension is the code tested
				// just above.
				output.WriteStringUnchecked(OID_HL7_IT_codice_regionale_mmg.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("extension");
				output.WriteStringUnchecked(medico_codice_regionale_mmg.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteEndElement();
			}
			// The specialty code element appears only when the code is non-empty. The display name
			// is not tested and is written even when it is empty.
			if (code_specializzazione.Value.Length > 0) {
				output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("code");
				output.WriteStringUnchecked(code_specializzazione.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("displayName");
				output.WriteStringUnchecked(code_specializzazione_displayname.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteEndElement();
			}
			// assignedPerson/name holds family and given as separate children. The four end calls
			// after them close name, assignedPerson, assignedAuthor and author, in that order.
			output.WriteStartElement("p", "assignedPerson", "urn:hl7-org:v3epre");
			output.WriteStartElement("p", "name", "urn:hl7-org:v3epre");
			output.WriteStartElement("p", "family", "urn:hl7-org:v3epre");
			// The prescriber's names are read directly from current under the prefix 2, 3, 4, not
			// from the medico parameters. They are written as plain strings without being wrapped
			// in a navigator.
			output.WriteString(FirstValueOnPath(runtime, current, 2, 3, 4, 6));
			output.WriteEndElement();
			output.WriteStartElement("p", "given", "urn:hl7-org:v3epre");
			// Same prefix as the family name. Only the last step differs, 9 instead of 6.
			output.WriteString(FirstValueOnPath(runtime, current, 2, 3, 4, 9));
			output.WriteEndElement();
			output.WriteEndElement();
			output.WriteEndElement();
			output.WriteEndElement();
			// Closes author. After this the writer is back at the level where recordTarget and
			// author were opened, ready for the sibling custodian.
			output.WriteEndElement();

			// Custodian: the organization's id (root and extension from the two custodian
			// parameters) and a name built from the region.
			output.WriteStartElement("p", "custodian", "urn:hl7-org:v3epre");
			output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
			output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			output.WriteStartElement("p", "assignedCustodian", "urn:hl7-org:v3epre");
			output.WriteStartElement("p", "representedCustodianOrganization", "urn:hl7-org:v3epre");
			output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("root");
			// The root is the OID parameter for the custodian organization, and the extension is
			// its identifier. Neither is checked for emptiness, so the id is always present.
			output.WriteStringUnchecked(OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("extension");
			output.WriteStringUnchecked(identificativo_organizzazione_incaricata_della_custodia_del_documento_originale.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteEndElement();
			output.WriteStartElement("p", "name", "urn:hl7-org:v3epre");
			// The name is the literal "Regione " followed by nome_regione. An empty region name
			// therefore gives "Regione " with a trailing space, not an empty name.
			output.WriteString(string.Concat("Regione ", nome_regione.Value));
			output.WriteEndElement();
			// Closes representedCustodianOrganization, assignedCustodian and custodian, in that
			// order.
			output.WriteEndElement();
			output.WriteEndElement();
			output.WriteEndElement();

			// The titular doctor, when the prescriber stands in for one, with the type of contract.
			if (titolare_codice_fiscale.Value.Length > 0) {
				// The participant is typed REF, and its associatedEntity is classed PROV. When
				// titolare_codice_fiscale is empty, nothing at all is written for this
				// participant.
				output.WriteStartElement("p", "participant", "urn:hl7-org:v3epre");
				output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
				output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				output.WriteStartAttributeUnchecked("typeCode");
				output.WriteStringUnchecked("REF");
				output.WriteEndAttributeUnchecked();
				output.WriteStartElement("p", "associatedEntity", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("classCode");
				output.WriteStringUnchecked("PROV");
				output.WriteEndAttributeUnchecked();
				output.WriteStartElement("p", "id", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("root");
				// Same tax-code root OID as the patient and author ids. The extension carries the
				// titular doctor's tax code.
				output.WriteStringUnchecked(OID_HL7_IT_codice_fiscale.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("extension");
				output.WriteStringUnchecked(titolare_codice_fiscale.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteEndElement();
				// The contract code is nested inside the titular check, so it is written only when
				// both the titular tax code and the contract are non-empty. A contract with no
				// titular is dropped.
				if (referring_doctor_contratto.Value.Length > 0) {
					output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
					output.WriteStartAttributeUnchecked("code");
					output.WriteStringUnchecked(referring_doctor_contratto.Value);
					output.WriteEndAttributeUnchecked();
					output.WriteEndElement();
				}
				// Closes associatedEntity and then participant. Both closings sit inside the
				// titular block, so the start and end calls stay balanced whether or not the block
				// runs.
				output.WriteEndElement();
				output.WriteEndElement();
			}
		}
}
