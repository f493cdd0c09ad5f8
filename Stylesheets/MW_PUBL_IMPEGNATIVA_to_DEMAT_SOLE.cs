[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    private const string Hl7Namespace = "urn:hl7-org:v2xml";
    private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
    private const string ToolNamespace = "http://www.vendor.example/xslt-tools";
    private const string StylesheetUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl";

    private static System.Type[] ebTypes;
    // The names table: GetAtomizedName(N) reads the N-th name. The input has no namespace (index 1).
    private static byte[] staticData = XmlQueryStaticDataWriter.Write(new string[] {
        "MW_PUBL_IMPEGNATIVA",             // 0
        "",                                // 1  namespace of every input name
        "testata",                         // 2
        "data_compilazione",               // 3
        "ora_compilazione",                // 4
        "medici",                          // 5
        "medico",                          // 6
        "codice_fiscale",                  // 7
        "cognome",                         // 8
        "nome",                            // 9
        "codice_regionale",                // 10
        "asl",                             // 11
        "regione",                         // 12
        "firmatario",                      // 13
        "assistiti",                       // 14
        "assistito",                       // 15
        "prescrizioni",                    // 16
        "prescrizione",                    // 17
        "titolo",                          // 18
        "sesso",                           // 19
        "nascita",                         // 20
        "data",                            // 21
        "comune",                          // 22
        "codice_comune_istat",             // 23
        "recapiti",                        // 24
        "indirizzi",                       // 25
        "indirizzo",                       // 26
        "residenza",                       // 27
        "via_piazza",                      // 28
        "numero_civico",                   // 29
        "codice_regione",                  // 30
        "cap",                             // 31
        "sigla_provincia",                 // 32
        "telefono",                        // 33
        "cellulare",                       // 34
        "email",                           // 35
        "asl_assistenza",                  // 36
        "asl_appartenenza",                // 37
        "id_prescrizione",                 // 38
        "farmaci",                         // 39
        "farmaco",                         // 40
        "codice_atc",                      // 41
        "nre",                             // 42
        "sole",                            // 43
        "esenzione",                       // 44
        "tipo_prescrizione",               // 45
        "tipo_ricetta",                    // 46
        "condizione",                      // 47
        "priorita",                        // 48
        "accesso",                         // 49
        "livello_consenso",                // 50
        "prescrizione_standard",           // 51
        "opzioni",                         // 52
        "oscuramento",                     // 53
        "oscurata",                        // 54
        "otto_per_regione",                // 55
        "quantita_totale",                 // 56
        "sintesi",                         // 57
        "scadenza",                        // 58
        "cataloghi",                       // 59
        "catalogo",                        // 60
        "versione",                        // 61
        "accertamenti",                    // 62
        "accertamento",                    // 63
        "codice_asl",                      // 64
        "codice_mw",                       // 65
        "branca",                          // 66
        "codice_dmr",                      // 67
        "codice_pacchetto_sole",           // 68
        "proposta",                        // 69
        "tempistica_min",                  // 70
        "tempistica_max",                  // 71
        "tempistica_tipo",                 // 72
        "nota",                            // 73
        "",                                // 74  (not read by this class)
        "",                                // 75  (not read by this class)
        "",                                // 76  (not read by this class)
        "",                                // 77  (not read by this class)
        "",                                // 78  (not read by this class)
        "esenzioni",                       // 79
        "codice",                          // 80
        "piano_terapeutico",               // 81
        "data_follow_up",                  // 82
        "id",                              // 83
        "righe",                           // 84
        "riga",                            // 85
        "quantita",                        // 86
        "numero_protocollo",               // 87
        "protocollo_generato",             // 88
        "descrizione_estesa",              // 89
        "nota_cuf",                        // 90
        "modo_stampa",                     // 91
        "codice_aic",                      // 92
        "descrizione",                     // 93
        "posologia",                       // 94
        "codice_equivalenza",              // 95
        "nome_equivalenza",                // 96
    },
    // The types table: StringToAtomicValue(value, 0, runtime) makes atomic values of type 0.
    System.Xml.Schema.XmlTypeCode.String); // 0
    
    private static System.Xml.XPath.XPathNavigator SyncToNavigator(System.Xml.XPath.XPathNavigator navigator, System.Xml.XPath.XPathNavigator target) {
        if (navigator != null && navigator.MoveTo(target)) {
            return navigator;
        }
        return target.Clone();
    }
    
    private static void Execute(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        Root(runtime);
    }
    
    private static void Root(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartRoot();
        WriteDocument(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    private static void WriteMessage(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if (string.Equals(prescription_type(runtime).Value, "ACC") || string.Equals(prescription_type(runtime).Value, "RIA")) {
            WriteMessageStart(output, "OMG_O19");
            WriteMshSegment(runtime, "OMG", "O19");
            WriteMessageNotes(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime)));
            WritePatient(runtime, current, "OMG_O19");
            WriteServiceOrders(runtime, current);
            output.WriteEndElement();
        } else {
            WriteMessageStart(output, "OMP_O09");
            WriteMshSegment(runtime, "OMP", "O09");
            runtime.StartRtfConstruction(StylesheetUri, out output);
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence requested = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null);
            System.Xml.Xsl.Runtime.ElementContentIterator groups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            groups.Create(current, runtime.GetAtomizedName(39), runtime.GetAtomizedName(1));
            while (groups.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator items = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                items.Create(groups.Current, runtime.GetAtomizedName(40), runtime.GetAtomizedName(1));
                while (items.MoveNext()) {
                    if (!HasChildWithValue(runtime, items.Current, 81, "true")) {
                        continue;
                    }
                    System.Xml.Xsl.Runtime.ElementContentIterator values = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                    values.Create(items.Current, runtime.GetAtomizedName(82), runtime.GetAtomizedName(1));
                    while (values.MoveNext()) {
                        requested.AddClone(values.Current);
                    }
                }
            }
            WriteFollowUpDate(runtime, requested);
            System.Xml.XPath.XPathNavigator fragment = runtime.EndRtfConstruction(out output);
            WriteMessageNotes(runtime, System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, fragment));
            WritePatient(runtime, current, "OMP_O09");
            WriteOrders(runtime, current, fragment);
            output.WriteEndElement();
        }
    }
    
    private static void WriteDocument(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        // From the document node to the document element (name 0), which WriteMessage takes as current.
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(current, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            WriteMessage(runtime, documents.Current);
        }
    }
    
    private static void WriteServiceOrders(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        System.Xml.Xsl.Runtime.ElementContentIterator groups = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator items = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.XPath.XPathNavigator idNav = null;
        System.Xml.XPath.XPathNavigator rowIdNav = null;
        int position = 0;
        // One OMG_O19.ORDER per service: accertamenti(62)/accertamento(63) of the document element,
        // numbered across groups as WriteOrders numbers the drugs.
        groups.Create(current, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
        while (groups.MoveNext()) {
            items.Create(groups.Current, runtime.GetAtomizedName(63), runtime.GetAtomizedName(1));
            while (items.MoveNext()) {
                position++;
                output.WriteStartElement("", "OMG_O19.ORDER", Hl7Namespace);
                // The quantity is the 86 child of the prescrizioni/prescrizione/righe/riga row whose
                // @id equals the service's @id; no row leaves it empty.
                string quantita = "";
                idNav = SyncToNavigator(idNav, items.Current);
                if (idNav.MoveToAttribute(runtime.GetAtomizedName(83), runtime.GetAtomizedName(1))) {
                    foreach (System.Xml.XPath.XPathNavigator row in SelectPath(runtime, current, 16, 17, 84, 85)) {
                        rowIdNav = SyncToNavigator(rowIdNav, row);
                        if (rowIdNav.MoveToAttribute(runtime.GetAtomizedName(83), runtime.GetAtomizedName(1)) && string.Equals(rowIdNav.Value, idNav.Value)) {
                            System.Xml.Xsl.Runtime.XmlQueryNodeSequence amounts = SelectPath(runtime, row, 86);
                            if (amounts.Count > 0) {
                                quantita = amounts[0].Value;
                                break;
                            }
                        }
                    }
                }
                // ORC.8 is TER-only, so services pass no protocol.
                WriteOrcSegment(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime)));
                output.WriteStartElement("", "OMG_O19.TIMING", Hl7Namespace);
                WriteTq1Segment(runtime, runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(quantita), StylesheetUri));
                output.WriteEndElement();
                WriteObrSegment(runtime, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position),
                    SelectPath(runtime, items.Current, 64),
                    SelectPath(runtime, items.Current, 65),
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(SelectPath(runtime, items.Current, 93)),
                    SelectPath(runtime, items.Current, 66),
                    SelectPath(runtime, items.Current, 67),
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(SelectPath(runtime, items.Current, 68)),
                    prescription_sintesi(runtime),
                    System.Xml.Xsl.Runtime.XsltConvert.ToString(SelectPath(runtime, items.Current, 69)),
                    SelectPath(runtime, items.Current, 70),
                    SelectPath(runtime, items.Current, 71),
                    SelectPath(runtime, items.Current, 72));
                WriteNteSegment(runtime, SelectPath(runtime, items.Current, 73), "NotaPrestazione", "Nota Prestazione");
                output.WriteEndElement();
            }
        }
    }
    
    private static void WriteFollowUpDate(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Collections.Generic.IList<System.Xml.XPath.XPathNavigator> data_follow_up) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // The first follow-up date, YYYY-MM-DD, in HL7 form YYYYMMDD.
        string dataValue = (data_follow_up.Count == 0) ? "" : data_follow_up[0].Value;
        if (dataValue.Length > 0) {
            output.WriteString(System.Xml.Xsl.Runtime.XsltFunctions.Substring(dataValue, 1, 4) + System.Xml.Xsl.Runtime.XsltFunctions.Substring(dataValue, 6, 2) + System.Xml.Xsl.Runtime.XsltFunctions.Substring(dataValue, 9, 2));
        }
    }
    
    private static void WriteMessageStart(System.Xml.Xsl.Runtime.XmlQueryOutput output, string messageName) {
        output.WriteStartElement("", messageName, Hl7Namespace);
        output.WriteNamespaceDeclaration("xsi", XsiNamespace);
        output.WriteNamespaceDeclaration("tool", ToolNamespace);
        output.WriteStartAttributeUnchecked("xsi", "schemaLocation", XsiNamespace);
        output.WriteStringUnchecked("urn:hl7-org:v2xml ../hl7/hl7v2xsd/2.5/" + messageName + ".xsd");
        output.WriteEndAttributeUnchecked();
    }
    
    private static void WritePatient(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, string messageName) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", messageName + ".PATIENT", Hl7Namespace);
        WritePidSegment(runtime);
        WritePd1Segment(runtime);
        WriteNteSegment(runtime, System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, prescription_privacy(runtime)), "LivCons", "Livello Consenso SOLE");
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_esenzione(runtime).Value).Length == 0) {
            WriteIncomeBands(runtime, current);
        }
        output.WriteStartElement("", messageName + ".PATIENT_VISIT", Hl7Namespace);
        WritePv1Segment(runtime);
        output.WriteEndElement();
        output.WriteEndElement();
    }
    
    private static void WriteIncomeBands(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Collections.Generic.List<System.Xml.XPath.XPathNavigator> bands = new System.Collections.Generic.List<System.Xml.XPath.XPathNavigator>();
        CollectBandsWithCode(runtime, current, "RE1", bands);
        CollectBandsWithCode(runtime, current, "RE2", bands);
        CollectBandsWithCode(runtime, current, "RE3", bands);
        CollectBandsWithCode(runtime, current, "QB", bands);
        CollectBandsWithCode(runtime, current, "QM", bands);
        foreach (System.Xml.XPath.XPathNavigator band in runtime.DocOrderDistinct(new System.Xml.Xsl.Runtime.XmlQueryNodeSequence(bands))) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null);
            System.Xml.Xsl.Runtime.ElementContentIterator codeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            codeIterator.Create(band, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (codeIterator.MoveNext()) {
                codes.AddClone(codeIterator.Current);
            }
            WriteNteSegment(runtime, codes, "FasciaReddito", "Fascia di Reddito");
        }
    }
    
    private static void CollectBandsWithCode(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, string code, System.Collections.Generic.List<System.Xml.XPath.XPathNavigator> bands) {
        System.Xml.XPath.XPathNavigator root = SyncToNavigator(null, current);
        root.MoveToRoot();
        System.Xml.Xsl.Runtime.ElementContentIterator documents = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        documents.Create(root, runtime.GetAtomizedName(0), runtime.GetAtomizedName(1));
        while (documents.MoveNext()) {
            System.Xml.Xsl.Runtime.ElementContentIterator sections = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            sections.Create(documents.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
            while (sections.MoveNext()) {
                System.Xml.Xsl.Runtime.ElementContentIterator entries = default(System.Xml.Xsl.Runtime.ElementContentIterator);
                entries.Create(sections.Current, runtime.GetAtomizedName(44), runtime.GetAtomizedName(1));
                while (entries.MoveNext()) {
                    if (HasChildWithValue(runtime, entries.Current, 80, code)) {
                        bands.Add(entries.Current.Clone());
                    }
                }
            }
        }
    }
    
    private static bool HasChildWithValue(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator parent, int nameIndex, string value) {
        System.Xml.Xsl.Runtime.ElementContentIterator children = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        children.Create(parent, runtime.GetAtomizedName(nameIndex), runtime.GetAtomizedName(1));
        while (children.MoveNext()) {
            if (string.Equals(children.Current.Value, value)) {
                return true;
            }
        }
        return false;
    }
    
    private static void WriteMshSegment(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string msg_1, string msg_2) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        output.WriteStartElement("", "MSH", Hl7Namespace);
        output.WriteNamespaceDeclarationUnchecked("tool", ToolNamespace);
        output.StartElementContentUnchecked();
        WriteTextElement(output, "MSH.1", "|");
        WriteTextElement(output, "MSH.2", "^~\\&");
        OpenElement(output, "MSH.3");
        WriteTextElement(output, "HD.1", prescription_sending_application(runtime));
        CloseElement(output, "MSH.3");
        OpenElement(output, "MSH.7");
        WriteTextElement(output, "TS.1", prescription_timestamp(runtime).Value);
        CloseElement(output, "MSH.7");
        OpenElement(output, "MSH.9");
        WriteTextElement(output, "MSG.1", msg_1);
        WriteTextElement(output, "MSG.2", msg_2);
        WriteTextElement(output, "MSG.3", string.Concat(msg_1, "_", msg_2));
        CloseElement(output, "MSH.9");
        WriteTextElement(output, "MSH.10", prescription_id(runtime).Value);
        OpenElement(output, "MSH.11");
        WriteTextElement(output, "PT.1", "P");
        OpenElement(output, "PT.2");
        CloseElement(output, "PT.2");
        CloseElement(output, "MSH.11");
        OpenElement(output, "MSH.12");
        WriteTextElement(output, "VID.1", "2.5");
        if (string.Equals(msg_1, "OMG")) {
            OpenElement(output, "VID.3");
            WriteTextElement(output, "CE.1", "0.5");
            CloseElement(output, "VID.3");
        }
        CloseElement(output, "MSH.12");
        output.WriteEndElement();
    }
    
    private static void OpenElement(System.Xml.Xsl.Runtime.XmlQueryOutput output, string localName) {
        output.WriteStartElementUnchecked("", localName, Hl7Namespace);
        output.StartElementContentUnchecked();
    }
    
    private static void CloseElement(System.Xml.Xsl.Runtime.XmlQueryOutput output, string localName) {
        output.WriteEndElementUnchecked("", localName, Hl7Namespace);
    }
    
    private static void WriteTextElement(System.Xml.Xsl.Runtime.XmlQueryOutput output, string localName, string text) {
        OpenElement(output, localName);
        output.WriteStringUnchecked(text);
        CloseElement(output, localName);
    }
}
