/*
 * Writes an optional oscuramento element to the XSLT query output, then hands control to the next
 * writer in the chain. WritePrivacyBlocking chooses what to emit by asking HasLetterOption whether
 * option elements under the current node hold the text "true". Each check walks the same
 * five-level child path again, so the input is scanned once per option number. Every parameter
 * except runtime and current is only forwarded onward.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.XPath;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
    /// <summary>
    /// Writes at most one oscuramento element holding zero to five tipoOscuramento children, each
    /// with a fixed causale code tied to one option number. For example, if options 98, 99 and 101
    /// are "true", the output is oscuramento containing code "10" then code "30". Children follow
    /// ascending code order whatever order the options have in the input.
    /// </summary>
    private static void WritePrivacyBlocking(XmlQueryRuntime runtime, XPathNavigator current, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, String numero_tessera, String codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione)
    {
      XmlQueryOutput output = runtime.Output;
      // The privacy block is written only when option 98 equals "true" exactly. Otherwise nothing
      // is emitted here and control passes straight to WriteExemptionIcd9Code.
      if (HasLetterOption(runtime, current, 98, "true"))
      {
        // The namespace declarations below must be written while this start tag is still open,
        // before any content call. They attach to oscuramento and are in scope for all of its
        // children.
        output.WriteStartElementLocalName("oscuramento");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        if (HasLetterOption(runtime, current, 99, "true"))
        {
          // Unlike the later branches, this one closes the oscuramento start tag itself before
          // writing its child. It also ends the child with the named unchecked end call instead of
          // WriteEndElement.
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("tipoOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("codiceCausaleOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStringUnchecked("10");
          output.WriteEndElementUnchecked("codiceCausaleOscuramento");
          output.WriteEndElementUnchecked("tipoOscuramento");
        }
        if (HasLetterOption(runtime, current, 100, "true"))
        {
          // This branch and the following ones open tipoOscuramento with the checked
          // WriteStartElementLocalName and close it with WriteEndElement, rather than the
          // unchecked pair used for option 99.
          output.WriteStartElementLocalName("tipoOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("codiceCausaleOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStringUnchecked("20");
          output.WriteEndElementUnchecked("codiceCausaleOscuramento");
          output.WriteEndElement();
        }
        if (HasLetterOption(runtime, current, 101, "true"))
        {
          output.WriteStartElementLocalName("tipoOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("codiceCausaleOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStringUnchecked("30");
          output.WriteEndElementUnchecked("codiceCausaleOscuramento");
          output.WriteEndElement();
        }
        if (HasLetterOption(runtime, current, 102, "true"))
        {
          output.WriteStartElementLocalName("tipoOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("codiceCausaleOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStringUnchecked("40");
          output.WriteEndElementUnchecked("codiceCausaleOscuramento");
          output.WriteEndElement();
        }
        if (HasLetterOption(runtime, current, 103, "true"))
        {
          output.WriteStartElementLocalName("tipoOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("codiceCausaleOscuramento");
          output.StartElementContentUnchecked();
          output.WriteStringUnchecked("50");
          output.WriteEndElementUnchecked("codiceCausaleOscuramento");
          output.WriteEndElement();
        }
        // Closes oscuramento. If no option from 99 to 103 is "true", the element carries only its
        // namespace declarations and has no children.
        output.WriteEndElement();
      }
      // This runs whether or not the privacy block was written. The same values are passed to WriteExemptionIcd9Code
      // in reverse order.
      WriteExemptionIcd9Code(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }

    /// <summary>
    /// Walks child elements named by atomized indexes 10, 11, 15, 97 and then optionName, all in
    /// the namespace of index 1. Returns true at the first leaf whose string value equals expected;
    /// the ordinal, case-sensitive comparison means "True" does not match. Returns false if any
    /// level of the path is missing or no value matches.
    /// </summary>
    private static bool HasLetterOption(XmlQueryRuntime runtime, XPathNavigator current, int optionName, String expected)
    {
      // These are reused structs. Each Create call restarts one over the children of a new parent,
      // so the nested loops visit every branch of the tree.
      ElementContentIterator keys = default(ElementContentIterator);
      ElementContentIterator sections = default(ElementContentIterator);
      ElementContentIterator nodes = default(ElementContentIterator);
      ElementContentIterator options = default(ElementContentIterator);
      ElementContentIterator values = default(ElementContentIterator);
      keys.Create(current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
      while (keys.MoveNext())
      {
        sections.Create(keys.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
        while (sections.MoveNext())
        {
          nodes.Create(sections.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
          while (nodes.MoveNext())
          {
            options.Create(nodes.Current, runtime.GetAtomizedName(97), runtime.GetAtomizedName(1));
            while (options.MoveNext())
            {
              // optionName is used directly as an atomized-name index, so the caller picks the
              // option by passing the index of its element name.
              values.Create(options.Current, runtime.GetAtomizedName(optionName), runtime.GetAtomizedName(1));
              while (values.MoveNext())
              {
                if (String.Equals(values.Current.Value, expected))
                {
                  // Returning at the first match means later duplicates of the same option are
                  // never examined, whatever their values.
                  return true;
                }
              }
            }
          }
        }
      }
      return false;
    }
}
