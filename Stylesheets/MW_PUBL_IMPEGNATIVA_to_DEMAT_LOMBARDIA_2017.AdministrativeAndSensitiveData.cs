public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 {
    /// <summary>
    /// Writes nothing itself and forwards every parameter to WriteAdministrativeData in the same order. A change to WriteAdministrativeData's
    /// signature must be mirrored here.
    /// </summary>
    private static void WriteAdministrativeAndSensitiveData(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
            System.Xml.XPath.XPathNavigator context,
            System.Xml.XPath.XPathNavigator codiceEsenzione,
            System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
            System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
            System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
            System.Xml.XPath.XPathNavigator oscurata,
            System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
            System.Xml.XPath.XPathNavigator nota_prescizione,
            System.Xml.XPath.XPathNavigator quesito_diagnostico,
            System.Xml.XPath.XPathNavigator quesito,
            System.Xml.XPath.XPathNavigator codice_asl_assistito,
            System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
            System.Xml.XPath.XPathNavigator data_nascita_assistito,
            string codice_identificativo_istituzione,
            string numero_tessera,
            System.Xml.XPath.XPathNavigator urgenza_codice,
            System.Xml.XPath.XPathNavigator tipo_visita,
            System.Xml.XPath.XPathNavigator medico_firmatario_cf,
            System.Xml.XPath.XPathNavigator medico_titolare_cf,
            System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
            System.Xml.XPath.XPathNavigator flagRicElettronica,
            System.Xml.XPath.XPathNavigator tipo_modulo,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
            System.Xml.XPath.XPathNavigator concessa,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
            System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
            System.Xml.XPath.XPathNavigator id_prescrizione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // This call is the only statement that produces output, so the result is exactly
        // WriteAdministrativeData's: datiAmministrativiPrescrizione followed by
        // datiSensibiliPrescrizione at the same level.
        WriteAdministrativeData(runtime, context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
    
    /// <summary>
    /// Writes the datiAmministrativiPrescrizione element, with WritePatientIdentity's output nested inside it, then
    /// hands off to WriteSensitiveData for the sibling sensitive block. Every value parameter is written through
    /// .Value, so each navigator must be non-null.
    /// </summary>
    private static void WriteAdministrativeData(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
            System.Xml.XPath.XPathNavigator context,
            System.Xml.XPath.XPathNavigator codiceEsenzione,
            System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
            System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
            System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
            System.Xml.XPath.XPathNavigator oscurata,
            System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
            System.Xml.XPath.XPathNavigator nota_prescizione,
            System.Xml.XPath.XPathNavigator quesito_diagnostico,
            System.Xml.XPath.XPathNavigator quesito,
            System.Xml.XPath.XPathNavigator codice_asl_assistito,
            System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
            System.Xml.XPath.XPathNavigator data_nascita_assistito,
            string codice_identificativo_istituzione,
            string numero_tessera,
            System.Xml.XPath.XPathNavigator urgenza_codice,
            System.Xml.XPath.XPathNavigator tipo_visita,
            System.Xml.XPath.XPathNavigator medico_firmatario_cf,
            System.Xml.XPath.XPathNavigator medico_titolare_cf,
            System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
            System.Xml.XPath.XPathNavigator flagRicElettronica,
            System.Xml.XPath.XPathNavigator tipo_modulo,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
            System.Xml.XPath.XPathNavigator concessa,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
            System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
            System.Xml.XPath.XPathNavigator id_prescrizione) {
        // Each ElementContentIterator is a struct that Create resets before use. There is one per
        // nesting level of each search, because an inner level is recreated for every node the
        // outer level visits and must not disturb the outer level's position.
        System.Xml.Xsl.Runtime.ElementContentIterator dateGroups = default;
        System.Xml.Xsl.Runtime.ElementContentIterator dateItems = default;
        System.Xml.Xsl.Runtime.ElementContentIterator suggeritaLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator suggeritaLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator suggeritaLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator ospedalieraLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator urgenzaLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator urgenzaLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator urgenzaLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator urgenzaLevel4 = default;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Opened with the checked WriteStartElementLocalName and later closed with the plain
        // WriteEndElement. Elements opened with WriteStartElementUnchecked are instead closed with
        // WriteEndElementUnchecked and their name. Keep each pair matched when editing.
        output.WriteStartElementLocalName("datiAmministrativiPrescrizione");
        // The namespace declarations have to come right after the start tag, before any content or
        // child element. The same set is written again on datiSensibiliPrescrizione because that
        // element is a sibling of this one and is outside this element's scope.
        output.WriteNamespaceDeclaration("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration("tool", "http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclaration("my", "my:my");
        // dataEmissione uses the checked open/close pair because its content comes from
        // WriteCompactDate rather than from a string written here.
        output.WriteStartElementLocalName("dataEmissione");
        // Clones of every matching grandchild of context are gathered in document order and passed
        // to WriteCompactDate, which writes dataEmissione's content. When nothing matches, WriteCompactDate receives an empty
        // sequence.
        System.Xml.Xsl.Runtime.XmlQueryNodeSequence dateNodes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null);
        // Selects the element children of context whose local name and namespace are the runtime's
        // atomized names at indexes 5 and 1. Every lookup in these methods passes index 1 as the
        // namespace.
        dateGroups.Create(context, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
        while (dateGroups.MoveNext()) {
            dateItems.Create(dateGroups.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
            while (dateItems.MoveNext()) {
                // AddClone stores a copy of the navigator. Without the clone, every entry would
                // follow the iterator's single Current navigator and would end up on its last
                // position.
                dateNodes.AddClone(dateItems.Current);
            }
        }
        // If several grandchildren match, all of them are passed in document order, and
        // WriteCompactDate decides what to do with more than one.
        WriteCompactDate(runtime, dateNodes);
        output.WriteEndElement();
        // The unchecked pattern (start tag, StartElementContentUnchecked to end the attribute
        // phase, text, closing name) writes a plain text element. The value is copied as-is, so an
        // empty tipo_di_prescrizione gives an empty tipologiaPrescrizione.
        output.WriteStartElementUnchecked("tipologiaPrescrizione");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_di_prescrizione.Value);
        output.WriteEndElementUnchecked("tipologiaPrescrizione");
        output.WriteStartElementLocalName("tipoRicetta");
        // tipoRicetta is always written, but it gets text only when tipo_modulo is exactly "09" by
        // ordinal comparison. For example, "9" or "09 " leaves it empty.
        if (string.Equals(tipo_modulo.Value, "09")) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked(tipologia_della_ricetta_siss.Value);
        }
        // The checked close works whether or not content was started in the branch above.
        output.WriteEndElement();
        output.WriteStartElementUnchecked("tipoModulo");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_modulo.Value);
        output.WriteEndElementUnchecked("tipoModulo");
        // tipoModulo and tipoVisita copy their navigator values verbatim, with no check or
        // mapping.
        output.WriteStartElementUnchecked("tipoVisita");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(tipo_visita.Value);
        output.WriteEndElementUnchecked("tipoVisita");
        output.WriteStartElementUnchecked("flagSuggerita");
        output.StartElementContentUnchecked();
        // Three-level search: children named by index 10, then their children named by 11, then
        // those nodes' children named by 91. The found flag in every loop condition stops all
        // three loops at the first node whose value is exactly "true". For example, values
        // "false", "TRUE", "true" match on the third node. No nodes, or no exact "true", gives N.
        bool suggeritaFound = false;
        suggeritaLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!suggeritaFound && suggeritaLevel1.MoveNext()) {
            suggeritaLevel2.Create(suggeritaLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!suggeritaFound && suggeritaLevel2.MoveNext()) {
                suggeritaLevel3.Create(suggeritaLevel2.Current, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
                while (!suggeritaFound && suggeritaLevel3.MoveNext()) {
                    suggeritaFound = string.Equals(suggeritaLevel3.Current.Value, "true");
                }
            }
        }
        output.WriteStringUnchecked(suggeritaFound ? "S" : "N");
        output.WriteEndElementUnchecked("flagSuggerita");
        output.WriteStartElementUnchecked("flagOspedaliera");
        output.StartElementContentUnchecked();
        // Same three-level search as flagSuggerita, with the last step using atomized name 92. The
        // result is S on the first exact "true" and N otherwise.
        bool ospedalieraFound = false;
        ospedalieraLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!ospedalieraFound && ospedalieraLevel1.MoveNext()) {
            ospedalieraLevel2.Create(ospedalieraLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!ospedalieraFound && ospedalieraLevel2.MoveNext()) {
                ospedalieraLevel3.Create(ospedalieraLevel2.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
                while (!ospedalieraFound && ospedalieraLevel3.MoveNext()) {
                    ospedalieraFound = string.Equals(ospedalieraLevel3.Current.Value, "true");
                }
            }
        }
        output.WriteStringUnchecked(ospedalieraFound ? "S" : "N");
        output.WriteEndElementUnchecked("flagOspedaliera");
        output.WriteStartElementUnchecked("flagRicEl");
        output.StartElementContentUnchecked();
        output.WriteStringUnchecked(flagRicElettronica.Value);
        output.WriteEndElementUnchecked("flagRicEl");
        output.WriteStartElementUnchecked("flagUrgenza");
        output.StartElementContentUnchecked();
        // Four-level search: children named by 10, then 11, then 15, then 93, stopping at the
        // first exact "true". Unlike the two flags above, no match writes an empty string, so
        // flagUrgenza is an empty element rather than N.
        bool urgenzaFound = false;
        urgenzaLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!urgenzaFound && urgenzaLevel1.MoveNext()) {
            urgenzaLevel2.Create(urgenzaLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!urgenzaFound && urgenzaLevel2.MoveNext()) {
                urgenzaLevel3.Create(urgenzaLevel2.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                while (!urgenzaFound && urgenzaLevel3.MoveNext()) {
                    urgenzaLevel4.Create(urgenzaLevel3.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
                    while (!urgenzaFound && urgenzaLevel4.MoveNext()) {
                        urgenzaFound = string.Equals(urgenzaLevel4.Current.Value, "true");
                    }
                }
            }
        }
        output.WriteStringUnchecked(urgenzaFound ? "S" : "");
        output.WriteEndElementUnchecked("flagUrgenza");
        output.WriteStartElementUnchecked("classePriorita");
        output.StartElementContentUnchecked();
        // classePriorita takes urgenza_codice as given, independently of the flagUrgenza search
        // result just written.
        output.WriteStringUnchecked(urgenza_codice.Value);
        output.WriteEndElementUnchecked("classePriorita");
        // flagRipetibile and ricettaInterna are always emitted as empty elements: content is
        // started but no text is written before the close.
        output.WriteStartElementUnchecked("flagRipetibile");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("flagRipetibile");
        output.WriteStartElementUnchecked("ricettaInterna");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("ricettaInterna");
        // WritePatientIdentity runs before the closing WriteEndElement, so whatever it writes lands inside
        // datiAmministrativiPrescrizione. Its parameters are in the reverse order of this
        // method's, so the arguments are listed backwards. Keep them aligned with WritePatientIdentity's signature
        // when adding one.
        WritePatientIdentity(runtime, context, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
        // This closes datiAmministrativiPrescrizione, pairing with the checked start at 85, after
        // WritePatientIdentity's output.
        output.WriteEndElement();
        // WriteSensitiveData is called after the block is closed, so datiSensibiliPrescrizione becomes a sibling
        // of datiAmministrativiPrescrizione, not a child. It takes the same reversed parameter
        // order as WritePatientIdentity.
        WriteSensitiveData(runtime, context, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
    
    /// <summary>
    /// Writes datiSensibiliPrescrizione. It derives the diagnostic text and criterion from
    /// quesito_diagnostico, maps the exemption fields, runs child-path searches on context for the
    /// S/N flags and the income progressive, and then nests WriteSensitiveDataTail's output. Its
    /// parameters are in the reverse order of WriteAdministrativeData's. quesito_diagnostico,
    /// codiceEsenzione, flagEsenzionePatologia and oscurata are read through .Value, so they must
    /// be non-null.
    /// </summary>
    private static void WriteSensitiveData(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
            System.Xml.XPath.XPathNavigator context,
            System.Xml.XPath.XPathNavigator id_prescrizione,
            System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
            System.Xml.XPath.XPathNavigator concessa,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
            System.Xml.XPath.XPathNavigator tipo_modulo,
            System.Xml.XPath.XPathNavigator flagRicElettronica,
            System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
            System.Xml.XPath.XPathNavigator medico_titolare_cf,
            System.Xml.XPath.XPathNavigator medico_firmatario_cf,
            System.Xml.XPath.XPathNavigator tipo_visita,
            System.Xml.XPath.XPathNavigator urgenza_codice,
            string numero_tessera,
            string codice_identificativo_istituzione,
            System.Xml.XPath.XPathNavigator data_nascita_assistito,
            System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
            System.Xml.XPath.XPathNavigator codice_asl_assistito,
            System.Xml.XPath.XPathNavigator quesito,
            System.Xml.XPath.XPathNavigator quesito_diagnostico,
            System.Xml.XPath.XPathNavigator nota_prescizione,
            System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
            System.Xml.XPath.XPathNavigator oscurata,
            System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
            System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
            System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
            System.Xml.XPath.XPathNavigator codiceEsenzione) {
        // As in WriteAdministrativeData, each search gets its own set of iterators, one per
        // nesting level.
        System.Xml.Xsl.Runtime.ElementContentIterator assenzaLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator assenzaLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator assenzaLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator autocertLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator autocertLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator autocertLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator autocertLevel4 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoValueLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoValueLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator progressivoValueLevel3 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator redditoLevel1 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator redditoLevel2 = default;
        System.Xml.Xsl.Runtime.ElementContentIterator redditoLevel3 = default;
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // This element is written after datiAmministrativiPrescrizione has been closed, so it
        // repeats the same namespace declarations.
        output.WriteStartElementLocalName("datiSensibiliPrescrizione");
        output.WriteNamespaceDeclaration("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration("tool", "http://www.tools.example/xslt-tools");
        output.WriteNamespaceDeclaration("my", "my:my");
        output.WriteStartElementLocalName("testoQuesitoDiagnostico");
        // XSLT substring is 1-based, so (1, 2) is the first two characters. The element is left
        // empty when those characters occur anywhere in "1.2.3.4.". For example, "2.Dolore" gives
        // "2." and empty text, and ".3x" also matches. An empty value gives an empty substring,
        // which is always contained, so it stays empty too. "Dolore" gives "Do", which is not
        // contained, so the text is written.
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains("1.2.3.4.", System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1d, 2d))) {
        }
        else  {
            output.StartElementContentUnchecked();
            // Writes at most the first 256 characters. A leading "[...]" part stays in this text
            // even though criterioErogabilita extracts it separately below.
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1d, 256d));
        }
        output.WriteEndElement();
        // codQuesitoDiagnostico is always written as an empty element.
        output.WriteStartElementUnchecked("codQuesitoDiagnostico");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("codQuesitoDiagnostico");
        output.WriteStartElementUnchecked("criterioErogabilita");
        output.StartElementContentUnchecked();
        // When the first character is "[", the text between the first "[" and the first "]" is
        // written; otherwise nothing is. For example, "[ABC]dolore" becomes "[ABC" before "]" and
        // then "ABC" after "[". With no "]", as in "[ABC", SubstringBefore yields "" and the
        // element is empty.
        output.WriteStringUnchecked(!string.Equals(System.Xml.Xsl.Runtime.XsltFunctions.Substring(quesito_diagnostico.Value, 1d, 1d), "[") ? "" : System.Xml.Xsl.Runtime.XsltFunctions.SubstringAfter(System.Xml.Xsl.Runtime.XsltFunctions.SubstringBefore(quesito_diagnostico.Value, "]"), "["));
        output.WriteEndElementUnchecked("criterioErogabilita");
        output.WriteStartElementUnchecked("flagEsenzionePatologia");
        output.StartElementContentUnchecked();
        // Codes exactly "E30" or "E40" force "N". Every other code, including an empty one, passes
        // flagEsenzionePatologia's value through unchanged.
        output.WriteStringUnchecked(!string.Equals(codiceEsenzione.Value, "E30") && !string.Equals(codiceEsenzione.Value, "E40") ? flagEsenzionePatologia.Value : "N");
        output.WriteEndElementUnchecked("flagEsenzionePatologia");
        output.WriteStartElementUnchecked("codiceEsenzione");
        output.StartElementContentUnchecked();
        // Only the exact code "VT432" is rewritten, to "VT43.2". All other codes are copied
        // verbatim.
        output.WriteStringUnchecked(!string.Equals(codiceEsenzione.Value, "VT432") ? codiceEsenzione.Value : "VT43.2");
        output.WriteEndElementUnchecked("codiceEsenzione");
        output.WriteStartElementUnchecked("flagAssenzaEsenzione");
        output.StartElementContentUnchecked();
        // Same three-level "true" search as the flags in WriteAdministrativeData, with the last
        // step using atomized name 94. It writes S or N.
        bool assenzaFound = false;
        assenzaLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!assenzaFound && assenzaLevel1.MoveNext()) {
            assenzaLevel2.Create(assenzaLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!assenzaFound && assenzaLevel2.MoveNext()) {
                assenzaLevel3.Create(assenzaLevel2.Current, runtime.GetAtomizedName(94), runtime.GetAtomizedName(1));
                while (!assenzaFound && assenzaLevel3.MoveNext()) {
                    assenzaFound = string.Equals(assenzaLevel3.Current.Value, "true");
                }
            }
        }
        output.WriteStringUnchecked(assenzaFound ? "S" : "N");
        output.WriteEndElementUnchecked("flagAssenzaEsenzione");
        output.WriteStartElementLocalName("progrAutocertReddito");
        // The accepted codes are one pipe-joined string, and the check at 310 is a substring test
        // on it. RE16 matches, but so do fragments such as "RE" or "E1". So does the initial empty
        // code, which is what remains when no node is found.
        string autocertCodes = "RE1|RE2|RE3|RE4|REI|REP|RE7|RE16|RE17";
        string autocertCode = "";
        bool autocertFound = false;
        autocertLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        // Path 10, 11, 65, 95. Only the first level-4 child of each level-3 node is examined (if,
        // not while). The first level-3 node that has one ends the search, even if its value is
        // empty or not in the list.
        while (!autocertFound && autocertLevel1.MoveNext()) {
            autocertLevel2.Create(autocertLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!autocertFound && autocertLevel2.MoveNext()) {
                autocertLevel3.Create(autocertLevel2.Current, runtime.GetAtomizedName(65), runtime.GetAtomizedName(1));
                while (!autocertFound && autocertLevel3.MoveNext()) {
                    autocertLevel4.Create(autocertLevel3.Current, runtime.GetAtomizedName(95), runtime.GetAtomizedName(1));
                    if (autocertLevel4.MoveNext()) {
                        autocertCode = autocertLevel4.Current.Value;
                        autocertFound = true;
                    }
                }
            }
        }
        if (System.Xml.Xsl.Runtime.XsltFunctions.Contains(autocertCodes, autocertCode)) {
            string progressivo = "";
            bool progressivoFound = false;
            // Reads the value of the first node on path 10, 11, 70, taking only the first level-3
            // child of each level-2 node. It stays empty when none exists.
            progressivoLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
            while (!progressivoFound && progressivoLevel1.MoveNext()) {
                progressivoLevel2.Create(progressivoLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                while (!progressivoFound && progressivoLevel2.MoveNext()) {
                    progressivoLevel3.Create(progressivoLevel2.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                    if (progressivoLevel3.MoveNext()) {
                        progressivo = progressivoLevel3.Current.Value;
                        progressivoFound = true;
                    }
                }
            }
            // Text is written only when that value is longer than 4 UTF-16 characters. Otherwise
            // progrAutocertReddito is closed empty: for example, "1234" gives nothing, while
            // "1234567" passes.
            if (progressivo.Length > 4) {
                output.StartElementContentUnchecked();
                string progressivoValue = "";
                bool progressivoValueFound = false;
                // Runs the same path search again, so it reaches the same first node and value as
                // the check above.
                progressivoValueLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                while (!progressivoValueFound && progressivoValueLevel1.MoveNext()) {
                    progressivoValueLevel2.Create(progressivoValueLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    while (!progressivoValueFound && progressivoValueLevel2.MoveNext()) {
                        progressivoValueLevel3.Create(progressivoValueLevel2.Current, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
                        if (progressivoValueLevel3.MoveNext()) {
                            progressivoValue = progressivoValueLevel3.Current.Value;
                            progressivoValueFound = true;
                        }
                    }
                }
                // Writes the first six characters of that value. For example, "1234567" becomes
                // "123456", and a five-character value is written whole.
                output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(progressivoValue, 1d, 6d));
            }
        }
        output.WriteEndElement();
        output.WriteStartElementLocalName("flagEsenzioneReddito");
        // Three-level search with the last step using atomized name 96. An exact "true" writes S;
        // otherwise flagEsenzioneReddito is closed with no content rather than N.
        bool redditoFound = false;
        redditoLevel1.Create(context, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
        while (!redditoFound && redditoLevel1.MoveNext()) {
            redditoLevel2.Create(redditoLevel1.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
            while (!redditoFound && redditoLevel2.MoveNext()) {
                redditoLevel3.Create(redditoLevel2.Current, runtime.GetAtomizedName(96), runtime.GetAtomizedName(1));
                while (!redditoFound && redditoLevel3.MoveNext()) {
                    redditoFound = string.Equals(redditoLevel3.Current.Value, "true");
                }
            }
        }
        if (redditoFound) {
            output.StartElementContentUnchecked();
            output.WriteStringUnchecked("S");
        }
        output.WriteEndElement();
        output.WriteStartElementUnchecked("flagRiservata");
        output.StartElementContentUnchecked();
        // flagRiservata copies oscurata's value with no mapping.
        output.WriteStringUnchecked(oscurata.Value);
        output.WriteEndElementUnchecked("flagRiservata");
        // flagStampaIniziali is always written as an empty element.
        output.WriteStartElementUnchecked("flagStampaIniziali");
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("flagStampaIniziali");
        // WriteSensitiveDataTail is called before the final WriteEndElement, so its output stays inside
        // datiSensibiliPrescrizione. Its parameter order is this method's order reversed.
        WriteSensitiveDataTail(runtime, context, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
        // This closes datiSensibiliPrescrizione, pairing with the checked start at 245, after the
        // tail's output.
        output.WriteEndElement();
    }
    
    /// <summary>
    /// Forwards everything to WritePrivacyBlocking with the order reversed again, so WritePrivacyBlocking receives the same order WriteSensitiveData
    /// did.
    /// </summary>
    private static void WriteSensitiveDataTail(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime,
            System.Xml.XPath.XPathNavigator context,
            System.Xml.XPath.XPathNavigator codiceEsenzione,
            System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9,
            System.Xml.XPath.XPathNavigator flagEsenzionePatologia,
            System.Xml.XPath.XPathNavigator isEsenzionePerPatologia,
            System.Xml.XPath.XPathNavigator oscurata,
            System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile,
            System.Xml.XPath.XPathNavigator nota_prescizione,
            System.Xml.XPath.XPathNavigator quesito_diagnostico,
            System.Xml.XPath.XPathNavigator quesito,
            System.Xml.XPath.XPathNavigator codice_asl_assistito,
            System.Xml.XPath.XPathNavigator codice_regione_asl_assistito,
            System.Xml.XPath.XPathNavigator data_nascita_assistito,
            string codice_identificativo_istituzione,
            string numero_tessera,
            System.Xml.XPath.XPathNavigator urgenza_codice,
            System.Xml.XPath.XPathNavigator tipo_visita,
            System.Xml.XPath.XPathNavigator medico_firmatario_cf,
            System.Xml.XPath.XPathNavigator medico_titolare_cf,
            System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa,
            System.Xml.XPath.XPathNavigator flagRicElettronica,
            System.Xml.XPath.XPathNavigator tipo_modulo,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss,
            System.Xml.XPath.XPathNavigator concessa,
            System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw,
            System.Xml.XPath.XPathNavigator tipo_di_prescrizione,
            System.Xml.XPath.XPathNavigator id_prescrizione) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // WritePrivacyBlocking writes at the current output position, which is inside
        // datiSensibiliPrescrizione when this is reached from WriteSensitiveData.
        WritePrivacyBlocking(runtime, context, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
}
