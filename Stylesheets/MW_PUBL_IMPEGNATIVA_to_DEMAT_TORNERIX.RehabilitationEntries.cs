    /*
     * Turns each item element found two child levels below the source node into an HL7 request
     * entry. For every item it reads a code, an id, a problem id and an access type, then finds a
     * repeat count and a problem code elsewhere under the source by matching those ids. It writes
     * a p:entry/p:observation holding the code, an optional priority, the repeat number and an
     * optional diagnosis reason. It then calls WriteAccessTypeRelationship, which writes further
     * content inside the still-open observation, and the loop closes observation and entry
     * afterwards. The iterators and navigators are created once and re-pointed for each item, and
     * one position counter runs across all groups.
     */
    using System;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using System.Xml.Xsl.Runtime;
    
    
    public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX {
        /// <summary>
        /// Writes one HL7 "entry"/"observation" request for each item found two levels below the
        /// source node, in document order. Items get ids "prest_1", "prest_2", … numbered across
        /// all outer groups, and the numbering is not restarted per group. Most parameters are not
        /// read here and are handed on unchanged to WriteAccessTypeRelationship.
        /// </summary>
        private static void WriteRehabilitationEntries(XmlQueryRuntime runtime, XPathNavigator source, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
            // All of these iterators are allocated once, before the loops, and each is reset by
            // its Create call for every node it walks. The state from one item therefore never
            // carries into the next, as long as every use starts with Create.
            ElementContentIterator outerIterator = new ElementContentIterator();
            ElementContentIterator itemIterator = new ElementContentIterator();
            ElementContentIterator firstMetaIterator = new ElementContentIterator();
            ElementContentIterator firstCodeIterator = new ElementContentIterator();
            ElementContentIterator metaIterator = new ElementContentIterator();
            ElementContentIterator codeIterator = new ElementContentIterator();
            // These navigators start as null and are re-pointed with SyncToNavigator just before
            // each use. The later MoveToParent and MoveToAttribute calls then move a separate
            // navigator rather than the iterators' Current.
            XPathNavigator idNavigator = null;
            XPathNavigator repeatParent = null;
            XPathNavigator repeatGrandParent = null;
            ElementContentIterator ruleSetIterator = new ElementContentIterator();
            ElementContentIterator ruleGroupIterator = new ElementContentIterator();
            ElementContentIterator ruleIterator = new ElementContentIterator();
            ElementContentIterator ruleContextIterator = new ElementContentIterator();
            XPathNavigator ruleContextNavigator = null;
            ElementContentIterator repeatIterator = new ElementContentIterator();
            XPathNavigator problemIdNavigator = null;
            XPathNavigator problemParent = null;
            XPathNavigator problemGrandParent = null;
            ElementContentIterator problemsIterator = new ElementContentIterator();
            ElementContentIterator problemIterator = new ElementContentIterator();
            XPathNavigator problemNavigator = null;
            ElementContentIterator problemCodeIterator = new ElementContentIterator();
            ElementContentIterator accessTypeIterator = new ElementContentIterator();
            // Every element and attribute in this method goes through this single writer. The
            // unchecked calls below depend on being made in a valid order: all attributes of an
            // element first, then StartElementContentUnchecked, then children, then the matching
            // end call.
            XmlQueryOutput output = runtime.Output;
            // The counter is declared outside both loops, so it is shared by every outer group and
            // is never reset between them.
            int position = 0;
            // Walks the child elements of source that match the runtime's atomized name entry 18
            // in namespace entry 1. Each match is one outer group.
            outerIterator.Create(source, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (outerIterator.MoveNext()) {
                // For each outer group, walks its children that match name entry 19. These
                // grandchildren of source are the items that each produce one entry.
                itemIterator.Create(outerIterator.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (itemIterator.MoveNext()) {
                    // Example: if the first group has two items and the second has one, the items
                    // get positions 1, 2 and 3, and the third item is "prest_3", not "prest_1".
                    position = (position + 1);
                    // The integer is converted through an XPath double and back to a string, so
                    // whole numbers come out without a decimal part ("3", not "3.0").
                    // TextRtfConstruction wraps the string as a text fragment whose Value returns
                    // it, and the second argument is the fragment's base URI.
                    XPathNavigator positionText = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // This reference becomes the value attribute of originalText/reference and is
                    // also passed on to WriteAccessTypeRelationship.
                    XPathNavigator referenceValue = runtime.TextRtfConstruction(string.Concat("prest_", positionText.Value), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // Searches the item's children named by entry 80, in order, and for each one
                    // looks at its first child named by entry 81. The search stops at the first
                    // such child it finds, even if that child's text is empty.
                    string firstCode = "";
                    firstMetaIterator.Create(itemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                    while (firstMetaIterator.MoveNext()) {
                        firstCodeIterator.Create(firstMetaIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                        // A child matching entry 80 that has no child matching entry 81 is
                        // skipped, and the search moves on to the next one.
                        if (firstCodeIterator.MoveNext()) {
                            firstCode = firstCodeIterator.Current.Value;
                            break;
                        }
                    }
                    string code;
                    // Because the search above stops at the first child found, an empty first code
                    // is treated the same as no code at all. When firstCode is non-empty, the
                    // second pass walks the same children with the same rule and so yields that
                    // same value.
                    if (firstCode.Length > 0) {
                        code = "";
                        metaIterator.Create(itemIterator.Current, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
                        while (metaIterator.MoveNext()) {
                            codeIterator.Create(metaIterator.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
                            if (codeIterator.MoveNext()) {
                                code = codeIterator.Current.Value;
                                break;
                            }
                        }
                    }
                    else {
                        code = "TODO";
                    }
                    // codeValue fills the code attribute of p:code below and is also passed on to
                    // WriteAccessTypeRelationship.
                    XPathNavigator codeValue = runtime.TextRtfConstruction(code, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    idNavigator = SyncToNavigator(idNavigator, itemIterator.Current);
                    // The item's attribute for name entry 78 is its id. If the item has no such
                    // attribute the id is "", and "" then matches any rule context whose attribute
                    // of that name is empty.
                    XPathNavigator idValue = runtime.TextRtfConstruction(idNavigator.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) ? idNavigator.Value : "", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    repeatParent = SyncToNavigator(repeatParent, itemIterator.Current);
                    string repeatText = "";
                    // Items are children of the outer groups, which are children of source. So the
                    // first MoveToParent reaches the group and the second reaches the source node
                    // itself. The repeat search below therefore runs over children of the source.
                    if (repeatParent.MoveToParent()) {
                        repeatGrandParent = SyncToNavigator(repeatGrandParent, repeatParent);
                        if (repeatGrandParent.MoveToParent()) {
                            bool repeatFound = false;
                            // The search walks four levels down from source, using name entries 7,
                            // 8, 76 and 77, and looks for a node at the last level whose attribute
                            // for entry 78 equals the item's id.
                            ruleSetIterator.Create(repeatGrandParent, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                            // Every loop level checks repeatFound, so the first match ends all
                            // four loops at once. Later rule contexts with the same id are never
                            // read.
                            while (!repeatFound && ruleSetIterator.MoveNext()) {
                                ruleGroupIterator.Create(ruleSetIterator.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                                while (!repeatFound && ruleGroupIterator.MoveNext()) {
                                    ruleIterator.Create(ruleGroupIterator.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                                    while (!repeatFound && ruleIterator.MoveNext()) {
                                        ruleContextIterator.Create(ruleIterator.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                                        while (!repeatFound && ruleContextIterator.MoveNext()) {
                                            ruleContextNavigator = SyncToNavigator(ruleContextNavigator, ruleContextIterator.Current);
                                            if (ruleContextNavigator.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1))) {
                                                // string.Equals is an ordinal, case-sensitive
                                                // comparison, so "A1" does not match "a1" and
                                                // surrounding spaces count.
                                                if (string.Equals(ruleContextNavigator.Value, idValue.Value)) {
                                                    repeatIterator.Create(ruleContextIterator.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                                                    // Only the first child matching entry 79 is read. A
                                                    // matching context without such a child leaves
                                                    // repeatFound false, and the search continues with
                                                    // the next context.
                                                    if (repeatIterator.MoveNext()) {
                                                        repeatText = repeatIterator.Current.Value;
                                                        repeatFound = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // If no rule context matches, repeatText stays "" and the repeatNumber element
                    // is still written, with an empty value attribute.
                    XPathNavigator repeatNumber = runtime.TextRtfConstruction(repeatText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // The problem id lookup follows the same pattern as the id. A missing
                    // attribute gives the empty string, and the empty string can match problems that
                    // carry an empty attribute.
                    problemIdNavigator = SyncToNavigator(problemIdNavigator, itemIterator.Current);
                    XPathNavigator problemId = runtime.TextRtfConstruction(problemIdNavigator.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)) ? problemIdNavigator.Value : "", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // Uses the same parent and grandparent climb as the repeat lookup, so this
                    // search also starts from the source node.
                    problemParent = SyncToNavigator(problemParent, itemIterator.Current);
                    string problemCodeText = "";
                    if (problemParent.MoveToParent()) {
                        problemGrandParent = SyncToNavigator(problemGrandParent, problemParent);
                        if (problemGrandParent.MoveToParent()) {
                            bool problemFound = false;
                            // Walks the source's children matching entry 25, then their children
                            // matching entry 26, and compares each one's attribute for entry 82
                            // with the item's problem id.
                            problemsIterator.Create(problemGrandParent, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                            // First match wins, as in the repeat lookup. A problem with a matching
                            // attribute but no code child is passed over.
                            while (!problemFound && problemsIterator.MoveNext()) {
                                problemIterator.Create(problemsIterator.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                                while (!problemFound && problemIterator.MoveNext()) {
                                    problemNavigator = SyncToNavigator(problemNavigator, problemIterator.Current);
                                    if (problemNavigator.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1))) {
                                        // This is an ordinal comparison, as in the repeat lookup.
                                        // A matching problem contributes the text of its first
                                        // child matching entry 27.
                                        if (string.Equals(problemNavigator.Value, problemId.Value)) {
                                            problemCodeIterator.Create(problemIterator.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                                            if (problemCodeIterator.MoveNext()) {
                                                problemCodeText = problemCodeIterator.Current.Value;
                                                problemFound = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // An empty problemCode is kept as it is here, and the "799.9" default is
                    // applied only to the separate value built for the call below.
                    XPathNavigator problemCode = runtime.TextRtfConstruction(problemCodeText, "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // Only the first access-type child is read. A missing child gives "", which
                    // maps to an empty description in WriteAccessTypeRelationship.
                    accessTypeIterator.Create(itemIterator.Current, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
                    XPathNavigator accessType = runtime.TextRtfConstruction(accessTypeIterator.MoveNext() ? accessTypeIterator.Current.Value : "", "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
                    // The document-level elements use prefix "p" in the v3epre namespace. The
                    // default namespace is also declared as urn:hl7-org:v3 on each entry, so
                    // content written by WriteAccessTypeRelationship without a prefix lands in urn:hl7-org:v3.
                    output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
                    output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
                    output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                    // The observation's classCode is OBS and its moodCode is RQO, so each item is
                    // emitted as a requested observation.
                    output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("classCode");
                    output.WriteStringUnchecked("OBS");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("moodCode");
                    output.WriteStringUnchecked("RQO");
                    output.WriteEndAttributeUnchecked();
                    // This closes the observation's start tag. Any attribute written after this
                    // point would be invalid for the writer.
                    output.StartElementContentUnchecked();
                    // The code system and its version come from the specialistiche parameters,
                    // OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche and
                    // codeSystemVersion_catalogo_prestazioni_specialistiche. codeSystemName is a
                    // fixed string.
                    output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("code");
                    output.WriteStringUnchecked(codeValue.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystem");
                    output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche.Value);
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemName");
                    output.WriteStringUnchecked("Catalogo Regione Tornerix");
                    output.WriteEndAttributeUnchecked();
                    output.WriteStartAttributeUnchecked("codeSystemVersion");
                    output.WriteStringUnchecked(codeSystemVersion_catalogo_prestazioni_specialistiche.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                    output.StartElementContentUnchecked();
                    // The value here is referenceValue, so the first item written carries
                    // "prest_1" in this attribute.
                    output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked(referenceValue.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
                    output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
                    // The end calls run innermost first (reference, then originalText, then code),
                    // which mirrors the order in which the elements were opened.
                    output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                    // The urgency values are method parameters and are the same for every item. So
                    // either every entry gets a priorityCode or none does.
                    if ((urgenza_della_prestazione_codice.Value != "")) {
                        output.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                        output.WriteStartAttributeUnchecked("code");
                        output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("codeSystem");
                        output.WriteStringUnchecked("2.16.840.1.113883.5.7");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("codeSystemName");
                        output.WriteStringUnchecked("Act Priority");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("displayName");
                        output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        // translation carries the regional priority code and description beside
                        // the Act Priority code. It sits under the fixed code system
                        // "2.16.840.1.113883.2.9.5.2.3".
                        output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                        output.WriteStartAttributeUnchecked("codeSystemName");
                        output.WriteStringUnchecked("Priorita\'\' Ricetta");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("code");
                        output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("codeSystem");
                        output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("displayName");
                        output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
                        output.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
                    }
                    // repeatNumber is written for every item, whether or not the repeat lookup
                    // found a value.
                    output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                    output.WriteStartAttributeUnchecked("value");
                    output.WriteStringUnchecked(repeatNumber.Value);
                    output.WriteEndAttributeUnchecked();
                    output.StartElementContentUnchecked();
                    output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
                    // Only the description is tested here. With a description but an empty
                    // CodDiagnosi, the diagnosis code element is still written, with an empty code
                    // attribute.
                    if ((DescrizioneDiagnosi.Value != "")) {
                        output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                        output.WriteStartAttributeUnchecked("typeCode");
                        output.WriteStringUnchecked("RSON");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                        output.WriteStartAttributeUnchecked("classCode");
                        output.WriteStringUnchecked("OBS");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("moodCode");
                        // The nested observation uses moodCode EVN with typeCode RSON on its
                        // relationship. The diagnosis is therefore recorded as an event that gives
                        // the reason for the requested observation.
                        output.WriteStringUnchecked("EVN");
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                        output.WriteStartAttributeUnchecked("codeSystem");
                        output.WriteStringUnchecked("2.16.840.1.113883.6.103");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("codeSystemName");
                        output.WriteStringUnchecked("ICD-9CM");
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("code");
                        // CodDiagnosi and DescrizioneDiagnosi are parameters, so every entry in
                        // one call carries the same diagnosis.
                        output.WriteStringUnchecked(CodDiagnosi.Value);
                        output.WriteEndAttributeUnchecked();
                        output.WriteStartAttributeUnchecked("displayName");
                        output.WriteStringUnchecked(DescrizioneDiagnosi.Value);
                        output.WriteEndAttributeUnchecked();
                        output.StartElementContentUnchecked();
                        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
                        output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
                        output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
                    }
                    // The access type becomes a description: "1" gives "Primo Accesso", "0" gives
                    // "Altra tipologia di Accesso", anything else gives an empty string. An empty
                    // problem code becomes the default "799.9". The raw accessType and
                    // problemCode are passed as well, so WriteAccessTypeRelationship sees both the mapped and the
                    // unmapped values.
                    WriteAccessTypeRelationship(runtime, runtime.TextRtfConstruction(((accessType.Value == "1") ? "Primo Accesso" : ((accessType.Value == "0") ? "Altra tipologia di Accesso" : "")), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl"), accessType, runtime.TextRtfConstruction(((problemCode.Value.Length > 0) ? problemCode.Value : "799.9"), "file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl"), problemCode, problemId, repeatNumber, idValue, codeValue, referenceValue, positionText, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni, codeSystemVersion_catalogo_locale_prestazioni);
                    // These two calls close observation and then entry. WriteAccessTypeRelationship has to leave the writer
                    // at the observation's content level, or the elements nest wrongly.
                    output.WriteEndElement();
                    // After this call the writer is back at the level it had before the item, so
                    // the next item's entry is written as a sibling of this one.
                    output.WriteEndElement();
                }
            }
        }
    }
