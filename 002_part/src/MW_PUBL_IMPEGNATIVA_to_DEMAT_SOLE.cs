[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    private const string Hl7Namespace = "urn:hl7-org:v2xml";
    private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
    private const string ToolNamespace = "http://www.vendor.example/xslt-tools";
    private const string StylesheetUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl";

    private static System.Type[] ebTypes;
    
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
        ap(runtime, runtime.ExternalContext.DefaultDataSource);
        output.WriteEndRoot();
    }
    
    private static void b(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current) {
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        if (string.Equals(prescription_type_1(runtime).Value, "ACC") || string.Equals(prescription_type_1(runtime).Value, "RIA")) {
            WriteMessageStart(output, "OMG_O19");
            c(runtime, "OMG", "O19");
            d(runtime, System.Xml.Xsl.Runtime.XmlQueryItemSequence.CreateOrReuse(null, System.Xml.Xsl.Runtime.XmlILStorageConverter.StringToAtomicValue("", 0, runtime)));
            WritePatient(runtime, current, "OMG_O19");
            ao(runtime, current);
            output.WriteEndElement();
        } else {
            WriteMessageStart(output, "OMP_O09");
            c(runtime, "OMP", "O09");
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
            ag(runtime, requested);
            System.Xml.XPath.XPathNavigator fragment = runtime.EndRtfConstruction(out output);
            d(runtime, System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, fragment));
            WritePatient(runtime, current, "OMP_O09");
            al(runtime, current, fragment);
            output.WriteEndElement();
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
        e(runtime);
        f(runtime);
        k(runtime, System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null, prescription_privacy(runtime)), "LivCons", "Livello Consenso SOLE");
        if (System.Xml.Xsl.Runtime.XsltFunctions.NormalizeSpace(codice_esenzione(runtime).Value).Length == 0) {
            WriteIncomeBands(runtime, current);
        }
        output.WriteStartElement("", messageName + ".PATIENT_VISIT", Hl7Namespace);
        g(runtime);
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
        foreach (System.Xml.XPath.XPathNavigator band in runtime.DocOrderDistinct(bands)) {
            System.Xml.Xsl.Runtime.XmlQueryNodeSequence codes = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(null);
            System.Xml.Xsl.Runtime.ElementContentIterator codeIterator = default(System.Xml.Xsl.Runtime.ElementContentIterator);
            codeIterator.Create(band, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
            while (codeIterator.MoveNext()) {
                codes.AddClone(codeIterator.Current);
            }
            k(runtime, codes, "FasciaReddito", "Fascia di Reddito");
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
    
    private static void c(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, string msg_1, string msg_2) {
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
