/*
 * Writes HL7 v2 XML order segments for a prescription directly into the transform's output writer:
 * TQ1 for timing and quantity, OBR for a requested service, NTE for a note, RXO for a prescribed
 * drug, and an RXR with empty content. Each segment method opens its own root element on
 * runtime.Output, writes its fields in a fixed order and closes that root itself, so a caller only
 * has to position the writer where a segment may start. OBR and RXO call
 * WriteSupplementalServiceInfo and WriteEquivalenceGroup before closing, and those calls append
 * extra OBR.46 and RXO.24 repetitions inside the root that is still open. Prescription-wide values
 * such as type, access type, priority and totals come from helpers called with the runtime, not
 * from parameters. The remaining methods are recursive or one-step text helpers that write
 * replaced, line-broken, case-mapped or prefix-stripped strings to the same output.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;
using System.Collections.Generic;
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE
{
    /// <summary>
    /// Builds one TQ1 segment. Only the quantity comes from a parameter; every other value is
    /// looked up through the runtime-based helpers, which are called again each time a value is
    /// needed rather than held in locals.
    /// </summary>
    static void WriteTq1Segment(XmlQueryRuntime runtime, XPathNavigator quantity) {
        var d = runtime.Output;
        // The segment root is opened with the checked WriteStartElement and closed by the
        // parameterless WriteEndElement at the end of the method. The children in between use the
        // unchecked calls, so their start and end names must stay balanced whenever fields are
        // added or moved.
        d.WriteStartElement("", "TQ1", "urn:hl7-org:v2xml"); d.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools"); d.StartElementContentUnchecked();
        d.WriteStartElementUnchecked("", "TQ1.2", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
        d.WriteStartElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
        // The quantity is written as given with no blank check, so an empty node still produces an
        // empty CQ.1.
        d.WriteStringUnchecked(quantity.Value);
        d.WriteEndElementUnchecked("", "CQ.1", "urn:hl7-org:v2xml");
        d.WriteEndElementUnchecked("", "TQ1.2", "urn:hl7-org:v2xml");
        
        // Access-type details are written only for prescription types ACC and RIA. The comparison
        // is exact and case-sensitive, so "acc" or " ACC" fall through and no TQ1.9 is written.
        if(String.Equals(prescription_type(runtime).Value,"ACC") || String.Equals(prescription_type(runtime).Value,"RIA"))
        {
            d.WriteStartElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
            d.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
            d.WriteStringUnchecked(tipo_accesso(runtime).Value);
            d.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
            d.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
            d.WriteStringUnchecked("Tipo Accesso");
            d.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
            d.WriteEndElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
            
            // A second TQ1.9 repetition carrying the priority follows only when the access type is
            // exactly "1". For example, type RIA with access "1" gives two TQ1.9 elements, access
            // first and priority second; with access "0" only the first is written.
            if(String.Equals(tipo_accesso(runtime).Value,"1"))
            {
                d.WriteStartElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
                d.WriteStartElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
                d.WriteStringUnchecked(prescription_priority(runtime).Value);
                d.WriteEndElementUnchecked("", "CWE.1", "urn:hl7-org:v2xml");
                d.WriteStartElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
                d.WriteStringUnchecked("Priorita");
                d.WriteEndElementUnchecked("", "CWE.3", "urn:hl7-org:v2xml");
                d.WriteEndElementUnchecked("", "TQ1.9", "urn:hl7-org:v2xml");
            }
        }
        
        // TQ1.10 is skipped when the condition is empty or only whitespace. When it is written,
        // the original value goes out without being normalized.
        if(XsltFunctions.NormalizeSpace(prescription_condizione(runtime).Value).Length > 0)
        {
            d.WriteStartElementUnchecked("", "TQ1.10", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
            d.WriteStringUnchecked(prescription_condizione(runtime).Value);
            d.WriteEndElementUnchecked("", "TQ1.10", "urn:hl7-org:v2xml");
        }
        
        // prescription_otto_per_regione is used directly as a string here, whereas the other
        // helpers have their .Value read. The same blank check controls whether TQ1.11 is written.
        if(XsltFunctions.NormalizeSpace(prescription_otto_per_regione(runtime)).Length > 0)
        {
            d.WriteStartElementUnchecked("", "TQ1.11", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
            d.WriteStringUnchecked(prescription_otto_per_regione(runtime));
            d.WriteEndElementUnchecked("", "TQ1.11", "urn:hl7-org:v2xml");
        }
        // TQ1.14 is written unconditionally, even when the total quantity is an empty string, so
        // the segment always ends with it.
        d.WriteStartElementUnchecked("", "TQ1.14", "urn:hl7-org:v2xml"); d.StartElementContentUnchecked();
        d.WriteStringUnchecked(prescription_total_quantity(runtime));
        d.WriteEndElementUnchecked("", "TQ1.14", "urn:hl7-org:v2xml");
        d.WriteEndElement();
    }
    
    /// <summary>
    /// Builds one OBR segment for a requested service. Each node-list parameter contributes only
    /// its first node, and an empty list stands for an empty string. row_idx becomes the set ID in
    /// OBR.1.
    /// </summary>
    static void WriteObrSegment(XmlQueryRuntime runtime, double row_idx, IList<XPathNavigator> codice_asl, IList<XPathNavigator> codice_mw, string descrizione, IList<XPathNavigator> branca, IList<XPathNavigator> dmr_mw, string codice_pacchetto_sole, string quesito, string proposta, IList<XPathNavigator> tempistica_min, IList<XPathNavigator> tempistica_max, IList<XPathNavigator> tempistica_tipo) {
        // dmr is the value of the first DMR node, or "" when dmr_mw is empty. It feeds the dmrCode
        // filter below.
        var f = runtime.Output;var dmr = dmr_mw.Count > 0 ? dmr_mw[0].Value : "";
        // dmrCode keeps the DMR code only when it is non-empty and starts with neither "MW" nor "DRG".
        // For example, "A123" is kept, while "MW123" or "DRG45" becomes an empty text tree.
        // OBR.46/CE.1 and the CE.2 choice below both read this value.
        var dmrCode = runtime.TextRtfConstruction((dmr.Length > 0 && !XsltFunctions.StartsWith(dmr,"MW") && !XsltFunctions.StartsWith(dmr,"DRG"))?dmr:"","file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE.xsl");
        f.WriteStartElement("", "OBR", "urn:hl7-org:v2xml"); f.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "OBR.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        // XsltConvert.ToString applies XPath number formatting, so a row index of 1.0 is written
        // as "1", not "1.0".
        f.WriteStringUnchecked(XsltConvert.ToString(row_idx));
        f.WriteEndElementUnchecked("", "OBR.1", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "OBR.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "EI.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(prescription_iup(runtime).Value);
        f.WriteEndElementUnchecked("", "EI.1", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "OBR.2", "urn:hl7-org:v2xml");
        // OBR.4 is opened without starting its content. Each branch below starts the content
        // itself, so both paths must keep their StartElementContentUnchecked call before writing
        // CE.1.
        f.WriteStartElementUnchecked("", "OBR.4", "urn:hl7-org:v2xml");
        
        // With a non-empty ASL code, the universal service identifier holds the code, the service
        // description and the fixed catalogue name. An empty or missing code still produces CE.1
        // to CE.3, all empty. This check does not normalize whitespace, so a code made only of
        // blanks takes the first branch.
        if((codice_asl.Count > 0 ? codice_asl[0].Value : "").Length > 0)
        {
            f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.StartElementContentUnchecked();
            f.WriteStringUnchecked(codice_asl.Count > 0 ? codice_asl[0].Value : "");
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(descrizione);
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("Catalogo Unico SOLE");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        }
        else
        {
            f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("");
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("");
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        }
        f.WriteEndElementUnchecked("", "OBR.4", "urn:hl7-org:v2xml");
        // OBR.13 and OBR.18 are written even when empty. OBR.13 gets proposta as given, and OBR.18
        // gets the first branca node or an empty string.
        f.WriteStartElementUnchecked("", "OBR.13", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(proposta);
        f.WriteEndElementUnchecked("", "OBR.13", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "OBR.18", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(branca.Count > 0 ? branca[0].Value : "");
        f.WriteEndElementUnchecked("", "OBR.18", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "OBR.31", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        // XPath substring is 1-based and takes a length, so this keeps at most the first 256
        // characters of quesito. A 300-character text is cut to 256, and a shorter one is written
        // whole. The CE.1 and CE.3 around it are always empty.
        f.WriteStringUnchecked(XsltFunctions.Substring(quesito,1,256));
        f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "OBR.31", "urn:hl7-org:v2xml");
        // The first OBR.46 repetition is always written, and its CE.3 is always "DMR", even when
        // dmrCode is empty.
        f.WriteStartElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(dmrCode.Value);
        f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        f.WriteStartElement("", "CE.2", "urn:hl7-org:v2xml");
        
        // CE.2 is opened with the checked writer because it may end up with no content. If dmrCode is
        // blank, the service description goes here. For an ACC or RIA prescription with access
        // type "0" and a non-blank maximum timing, it holds a bracketed hint instead. For example,
        // max "30" and type "giorni" give "[[ fra 30 giorni ]]". In every other case the element
        // stays empty.
        if(XsltFunctions.NormalizeSpace(dmrCode.Value).Length == 0)
        {
            f.StartElementContentUnchecked();
            f.WriteStringUnchecked(descrizione);
        }
        else if(String.Equals(prescription_type(runtime).Value,"ACC") || String.Equals(prescription_type(runtime).Value,"RIA"))
        {
            if(String.Equals(tipo_accesso(runtime).Value,"0"))
            {
                if(XsltFunctions.NormalizeSpace(tempistica_max.Count > 0 ? tempistica_max[0].Value : "")
                    .Length > 0)
                {
                    f.StartElementContentUnchecked();
                    var hint = new StringConcat();
                    hint.Concat("[[ fra ");hint.Concat(tempistica_max.Count > 0 ? tempistica_max[0].Value : "");hint.Concat(" ");hint.Concat(tempistica_tipo.Count > 0 ? tempistica_tipo[0].Value : "");hint.Concat(" ]]");
                    f.WriteStringUnchecked(hint.GetResult());
                }
            }
        }
        // This parameterless WriteEndElement closes the CE.2 opened with the checked writer above,
        // whether or not content was started.
        f.WriteEndElement();
        f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked("DMR");
        f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        // WriteSupplementalServiceInfo runs after OBR.46 is closed but before OBR itself is closed. Anything it writes
        // therefore lands inside OBR, after OBR.46. It receives the same inputs in reverse order
        // plus dmrCode.
        WriteSupplementalServiceInfo(runtime, dmrCode, tempistica_tipo, tempistica_max, tempistica_min, proposta, quesito, codice_pacchetto_sole, dmr_mw, branca, descrizione, codice_mw, codice_asl);
        // Closes the OBR root opened at the start, after the supplemental OBR.46 repetitions have
        // been added inside it.
        f.WriteEndElement();}
    
    /// <summary>
    /// Writes one NTE segment, or nothing at all when the comment converts to an empty string.
    /// NTE.2 is fixed to "P", and NTE.4 carries the caller's comment type code and description.
    /// </summary>
    static void WriteNteSegment(XmlQueryRuntime runtime, IList<XPathItem> comment, string comment_type_code, string comment_type_description) {
        var f = runtime.Output;
        
        // This test does not normalize space, so a comment made only of blanks still produces a
        // segment. The same string conversion is repeated for NTE.3.
        if(XsltConvert.ToString(comment).Length > 0)
        {
            f.WriteStartElement("", "NTE", "urn:hl7-org:v2xml"); f.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "NTE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("P");
            f.WriteEndElementUnchecked("", "NTE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "NTE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(XsltConvert.ToString(comment));
            f.WriteEndElementUnchecked("", "NTE.3", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "NTE.4", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(comment_type_code);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(comment_type_description);
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "NTE.4", "urn:hl7-org:v2xml");
            f.WriteEndElement();
        }
    }
    
    /// <summary>
    /// Builds one RXO segment for a prescribed drug, writing RXO.1, RXO.6, RXO.7, RXO.20 and then
    /// the RXO.24 repetitions. The single-node parameters are read through .Value with no count or
    /// null check, so each must be an actual navigator.
    /// </summary>
    static void WriteRxoSegment(XmlQueryRuntime runtime, double row_idx, XPathNavigator codice_aic, IList<XPathNavigator> descrizione, IList<XPathNavigator> posologia, XPathNavigator quantity, XPathNavigator nota_aifa, IList<XPathNavigator> codice_atc, XPathNavigator non_sostituibile, XPathNavigator codice_equivalenza, XPathNavigator nome_equivalenza, XPathNavigator codice_motivazione, XPathNavigator motivazione) {
        var f = runtime.Output;
        f.WriteStartElement("", "RXO", "urn:hl7-org:v2xml"); f.WriteNamespaceDeclaration("tool", "http://www.sylenor.it/xslt-tools"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "RXO.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(codice_aic.Value);
        f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        // One specific AIC code replaces the incoming description with a fixed text. Every other
        // code uses the first descrizione node, or an empty string.
        f.WriteStringUnchecked((String.Equals(codice_aic.Value,"983790294"))?"ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)":(descrizione.Count > 0 ? descrizione[0].Value : ""));
        f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        // The coding system "AIC" is named only when the code is non-blank after normalizing, so
        // an empty code yields an empty CE.3.
        f.WriteStringUnchecked((XsltFunctions.NormalizeSpace(codice_aic.Value).Length>0)?"AIC":"");
        f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "RXO.1", "urn:hl7-org:v2xml");
        // RXO.6 and RXO.7 carry their value in CE.2 only. RXO.6 holds the row index, formatted as
        // in OBR.1, and RXO.7 holds the first posologia node or an empty string.
        f.WriteStartElementUnchecked("", "RXO.6", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(XsltConvert.ToString(row_idx));
        f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "RXO.6", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "RXO.7", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(posologia.Count > 0 ? posologia[0].Value : "");
        f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "RXO.7", "urn:hl7-org:v2xml");
        // This first RXO.20 is always written, with the motivation text in CE.2 and CE.1 and CE.3
        // left empty.
        f.WriteStartElementUnchecked("", "RXO.20", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStringUnchecked(motivazione.Value);
        f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
        f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "RXO.20", "urn:hl7-org:v2xml");
        // A second RXO.20 repetition is added for a non-blank AIFA note. It puts the note in CE.1
        // and "AIFA" in CE.2.
        if(XsltFunctions.NormalizeSpace(nota_aifa.Value).Length > 0)
        {
            f.WriteStartElementUnchecked("", "RXO.20", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(nota_aifa.Value);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked((XsltFunctions.NormalizeSpace(nota_aifa.Value).Length>0)?"AIFA":"");
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "RXO.20", "urn:hl7-org:v2xml");
        }
        // This block runs only when the first ATC entry is non-blank. The loop skips entries equal
        // to "Z" and stops at the first other one, so at most one ATC repetition of RXO.24 is
        // written. The value written is the entry the loop picked.
        if(XsltFunctions.NormalizeSpace(codice_atc.Count > 0 ? codice_atc[0].Value : "")
            .Length > 0)
        {
            // For example, entries "Z" and "X1" write one RXO.24 with "X1", while a lone "Z"
            // passes the outer check but writes nothing. The comparison is exact, so " Z" is not
            // skipped.
            for(var index=0;index<codice_atc.Count;index=index+1)
            {
                var atc = codice_atc[index];
                if(!String.Equals(atc.Value,"Z"))
                {
                    f.WriteStartElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
                    f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
                    f.WriteStringUnchecked(atc.Value);
                    f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
                    f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
                    f.WriteStringUnchecked("ATC");
                    f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
                    f.WriteEndElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml");
                    break;
                }
            }
        }
        
        // The non-substitutable flag counts only when its value is exactly "true". Values such as
        // "1" or "True" leave this RXO.24 repetition out.
        if(String.Equals(non_sostituibile.Value,"true"))
        {
            f.WriteStartElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("1");
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("nonSost");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            // CE.4 and CE.6 carry the motivation code and its fixed label, pairing them with the
            // flag held in CE.1 and CE.3 of the same repetition.
            f.WriteStartElementUnchecked("", "CE.4", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(codice_motivazione.Value);
            f.WriteEndElementUnchecked("", "CE.4", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.6", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("codMotivazione");
            f.WriteEndElementUnchecked("", "CE.6", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml");
        }
        // WriteEquivalenceGroup runs after the last RXO.24 and before RXO is closed, so its output becomes the
        // trailing content of RXO. It gets the inputs in reverse order.
        WriteEquivalenceGroup(runtime, motivazione, codice_motivazione, nome_equivalenza, codice_equivalenza, non_sostituibile, codice_atc, nota_aifa, quantity, posologia, descrizione, codice_aic);
        // Closes the RXO root after any equivalence-group repetition has been written inside it.
        f.WriteEndElement();}
    
    /// <summary>
    /// Writes an RXR segment whose only field, RXR.1, holds an empty CE.1. It takes no input, so
    /// every call produces the same element.
    /// </summary>
    static void WriteRxrSegment(XmlQueryRuntime runtime) {
        var f = runtime.Output;
        f.WriteStartElement("", "RXR", "urn:hl7-org:v2xml"); f.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "RXR.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
        f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
        f.WriteEndElementUnchecked("", "RXR.1", "urn:hl7-org:v2xml");
        f.WriteEndElement();}
    
    static void ReplaceAll(XmlQueryRuntime runtime, string @string, IList<XPathItem> replace, IList<XPathItem> with) {
        var f = runtime.Output;
        
        if(XsltFunctions.Contains(@string,XsltConvert.ToString(replace)))
        {
            f.WriteString(XsltFunctions.SubstringBefore(@string,XsltConvert.ToString(replace)));
            f.WriteString(XsltConvert.ToString(with));
            ReplaceAll(runtime, XsltFunctions.SubstringAfter(@string,XsltConvert.ToString(replace)), replace, with);
        }
        else { f.WriteString(@string); }
    }
    
    static void ReplaceLineBreaks(XmlQueryRuntime runtime, string @string) {
        var f = runtime.Output;
        
        if(XsltFunctions.Contains(@string,"\r\n"))
        {
            f.WriteString(XsltFunctions.SubstringBefore(@string,"\r\n"));
            // Only a local name is given, so br is written without a prefix, and the parameterless
            // WriteEndElement closes it immediately with no content.
            f.WriteStartElementLocalName("br"); f.WriteEndElement();
            ReplaceLineBreaks(runtime, XsltFunctions.SubstringAfter(@string,"\r\n"));
        }
        else { f.WriteString(@string); }
    }
    
    /// <summary>
    /// Maps only the ASCII letters a to z, so letters such as è or ß pass through unchanged. For
    /// example, "caffè" becomes "CAFFè".
    /// </summary>
    static void ToUpperCase(XmlQueryRuntime runtime, string @string) {
        var f = runtime.Output;
        f.WriteStringUnchecked(XsltFunctions.Translate (@string,"abcdefghijklmnopqrstuvwxyz","ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
    }
    
    /// <summary>
    /// The reverse mapping is limited to A to Z, so "ÀB" becomes "Àb".
    /// </summary>
    static void ToLowerCase(XmlQueryRuntime runtime, string @string) {
        var f = runtime.Output;
        f.WriteStringUnchecked(XsltFunctions.Translate (@string,"ABCDEFGHIJKLMNOPQRSTUVWXYZ","abcdefghijklmnopqrstuvwxyz"));
    }
    
    /// <summary>
    /// Strips every leading copy of substring_to_remove and writes what remains, so "000123" with
    /// "0" writes "123". Each step wraps the shortened text and the prefix in new text trees,
    /// because the recursive call takes navigators, not strings.
    /// </summary>
    static void RemoveLeading(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove) {
        var f = runtime.Output;
        
        if(XsltFunctions.StartsWith(@string.Value,substring_to_remove.Value))
        {
            RemoveLeading(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value,substring_to_remove.Value),"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value,"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else { f.WriteString(@string.Value); }
    }
    
    /// <summary>
    /// Strips leading copies of the prefix only while the text is longer than final_length. For
    /// example, "000123" with "0" and length 4: length 6 &gt; 4 gives "00123", 5 &gt; 4 gives
    /// "0123", then 4 is not less than 4 and "0123" is written.
    /// </summary>
    static void RemoveLeadingToLength(XmlQueryRuntime runtime, XPathNavigator @string, XPathNavigator substring_to_remove, XPathNavigator final_length) {
        var f = runtime.Output;
        
        // A non-numeric final_length converts to NaN, so the comparison is false and the text is
        // written unchanged on the first call.
        if(XsltFunctions.StartsWith(@string.Value,substring_to_remove.Value) && XsltConvert.ToDouble(final_length.Value) < XsltConvert.ToDouble(@string.Value.Length))
        {
            RemoveLeadingToLength(runtime, runtime.TextRtfConstruction(XsltFunctions.SubstringAfter(@string.Value,substring_to_remove.Value),"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(substring_to_remove.Value,"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"), runtime.TextRtfConstruction(final_length.Value,"file:///c:/My_Projects_GIT/garneno/Eu.Teltaza.GarneNo.Utility/Sources/_mw_/tools.add.template.xsl"));
        }
        else { f.WriteString(@string.Value); }
    }
    
    /// <summary>
    /// The rest of RXO: the AIFA equivalence group as a further RXO.24 repetition, only when its code
    /// is not blank (reason "4" has already emptied code and name).
    /// </summary>
    static void WriteEquivalenceGroup(XmlQueryRuntime runtime, XPathNavigator motivazione, XPathNavigator codice_motivazione, XPathNavigator nome_equivalenza, XPathNavigator codice_equivalenza, XPathNavigator non_sostituibile, IList<XPathNavigator> codice_atc, XPathNavigator nota_aifa, XPathNavigator quantity, IList<XPathNavigator> posologia, IList<XPathNavigator> descrizione, XPathNavigator codice_aic) {
        var f = runtime.Output;
        
        // A blank or whitespace-only equivalence code writes nothing. When the repetition is
        // written, the name goes into CE.2 as is, even if empty, and CE.3 is fixed to
        // "gruppoEquivalenza".
        if(XsltFunctions.NormalizeSpace(codice_equivalenza.Value).Length > 0)
        {
            f.WriteStartElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(codice_equivalenza.Value);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(nome_equivalenza.Value);
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("gruppoEquivalenza");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "RXO.24", "urn:hl7-org:v2xml");
        }
    }
    
    /// <summary>
    /// The rest of OBR: further OBR.46 repetitions for the Mw catalogue code, the SOLE package and the
    /// minimum timing, each only when its value is not blank.
    /// </summary>
    static void WriteSupplementalServiceInfo(XmlQueryRuntime runtime, XPathNavigator dmrCode, IList<XPathNavigator> tempistica_tipo, IList<XPathNavigator> tempistica_max, IList<XPathNavigator> tempistica_min, string proposta, string quesito, string codice_pacchetto_sole, IList<XPathNavigator> dmr_mw, IList<XPathNavigator> branca, string descrizione, IList<XPathNavigator> codice_mw, IList<XPathNavigator> codice_asl) {
        var f = runtime.Output;
        
        // The codice_mw[0] read below depends on this check, because an empty list gives "" here
        // and skips the block. CE.2 repeats the same descrizione that OBR already carries.
        if(XsltFunctions.NormalizeSpace(codice_mw.Count > 0 ? codice_mw[0].Value : "").Length > 0)
        {
            f.WriteStartElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(codice_mw[0].Value);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(descrizione);
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("Catalogo Mw");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        }
        // The package repetition has no CE.2; it holds only the code and the fixed label in CE.3.
        if(XsltFunctions.NormalizeSpace(codice_pacchetto_sole).Length > 0)
        {
            f.WriteStartElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(codice_pacchetto_sole);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("Pacchetto SOLE");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        }
        // For example, a minimum of "10" with type "giorni" gives CE.1 "10", CE.2 "giorni" and
        // CE.3 "Tempistica Min", while a missing type leaves CE.2 empty. Whichever repetitions are
        // written appear in the order Mw code, package, minimum timing.
        if(XsltFunctions.NormalizeSpace(tempistica_min.Count > 0 ? tempistica_min[0].Value : "").Length > 0)
        {
            f.WriteStartElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStartElementUnchecked("", "CE.1", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(tempistica_min[0].Value);
            f.WriteEndElementUnchecked("", "CE.1", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.2", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked(tempistica_tipo.Count > 0 ? tempistica_tipo[0].Value : "");
            f.WriteEndElementUnchecked("", "CE.2", "urn:hl7-org:v2xml");
            f.WriteStartElementUnchecked("", "CE.3", "urn:hl7-org:v2xml"); f.StartElementContentUnchecked();
            f.WriteStringUnchecked("Tempistica Min");
            f.WriteEndElementUnchecked("", "CE.3", "urn:hl7-org:v2xml");
            f.WriteEndElementUnchecked("", "OBR.46", "urn:hl7-org:v2xml");
        }
    }
}
