/*
 * Writes one HL7 entry per drug item of a prescription: a requested substanceAdministration with
 * its product code, code translations, supply quantity and an optional AIFA note. WriteDrugEntries
 * visits the items of every group in document order and keeps one running position across them.
 * For each item it first builds a set of text values in temporary result trees, including a
 * quantity and a problem code that it finds among the item's grandparent's other elements by
 * matching attributes. Only then does it write the entry elements, in a fixed order. The
 * description, the note normalisation, the removal of X and the final observation go to the
 * smaller helpers, which all write to runtime.Output, so their text lands in whichever temporary
 * tree is open when they are called.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX {

    /// <summary>
    /// Of the many navigators it receives, this method itself reads only tipo_di_prescrizione,
    /// nota_cuf_1, nota_cuf_2, CodDiagnosi and DescrizioneDiagnosi; almost all the others are
    /// passed straight on to WriteAifaNote. When contextNode has no group children, or the groups
    /// have no item children, nothing is written.
    /// </summary>
    private static void WriteDrugEntries(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator nota_cuf_2, XPathNavigator nota_cuf_1, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione) {
      // Iterators and navigators are declared once and re-created or re-synced at each use. A
      // value read from one after its loop, as in the type and quantity lookups, therefore refers
      // to where that loop stopped.
      ElementContentIterator gruppoIter = default(ElementContentIterator), prestazioneIter = default(ElementContentIterator), codiceIter = default(ElementContentIterator);
      XmlQueryNodeSequence notaSeq = default(XmlQueryNodeSequence);
      ElementContentIterator notaIter = default(ElementContentIterator), codiceCheckIter = default(ElementContentIterator), notaValueIter = default(ElementContentIterator), atcIter = default(ElementContentIterator);
      XPathNavigator rootNav = default(XPathNavigator);
      ElementContentIterator rootIter = default(ElementContentIterator), livello1Iter = default(ElementContentIterator), livello2Iter = default(ElementContentIterator), livello3Iter = default(ElementContentIterator);
      ElementContentIterator gruppoEquivalenzaIter = default(ElementContentIterator);
      XPathNavigator idAttrNav = default(XPathNavigator), parentNav = default(XPathNavigator), grandParentNav = default(XPathNavigator);
      ElementContentIterator quantitaIter1 = default(ElementContentIterator), quantitaIter2 = default(ElementContentIterator), quantitaIter3 = default(ElementContentIterator), quantitaIter4 = default(ElementContentIterator);
      XPathNavigator rigaAttrNav = default(XPathNavigator);
      ElementContentIterator quantitaValoreIter = default(ElementContentIterator);
      XmlQueryNodeSequence notaCufSeq = default(XmlQueryNodeSequence);
      XPathNavigator problemaAttrNav = default(XPathNavigator), problemaParentNav = default(XPathNavigator), problemaGrandParentNav = default(XPathNavigator);
      ElementContentIterator problemiIter = default(ElementContentIterator), problemaIter = default(ElementContentIterator);
      XPathNavigator problemaIdAttrNav = default(XPathNavigator);
      ElementContentIterator codiceIcd9Iter = default(ElementContentIterator);
      // output is reassigned by every StartRtfConstruction/EndRtfConstruction pair. Between the
      // two calls it writes into a temporary tree, and after EndRtfConstruction it points back to
      // the real output. The entry elements below must therefore be written only after every
      // construction for the item is closed.
      XmlQueryOutput output = runtime.Output;
      // A 1-based count of items across all groups, never reset per group. It feeds the reference
      // label and decides which of nota_cuf_1 and nota_cuf_2 applies.
      int position = 0;
      gruppoIter.Create(contextNode, runtime.GetAtomizedName(70), runtime.GetAtomizedName(1));
      // The outer loop visits the group children of contextNode and the inner loop visits each
      // group's item children, so numbering follows document order across groups.
      while (gruppoIter.MoveNext()) {
        prestazioneIter.Create(gruppoIter.Current, runtime.GetAtomizedName(71), runtime.GetAtomizedName(1));
        while (prestazioneIter.MoveNext()) {
          // For example, the first item of the second group still gets position 3 if the first
          // group held two items.
          position = position + 1;
          // The position passes through double and the XSLT string conversion, so an integral
          // value prints without a decimal part: 3 becomes "3".
          XPathNavigator posizione = runtime.TextRtfConstruction(System.Xml.Xsl.Runtime.XsltConvert.ToString(System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position)), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // A label such as "prest_3", which is written later as the value of the originalText
          // reference.
          XPathNavigator riferimento = runtime.TextRtfConstruction(string.Concat("prest_", posizione.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          codiceIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
          // Only the first code child is used as the product code. When there is none the value is
          // empty, and the product is then written without a code element.
          XPathNavigator codice_aic = runtime.TextRtfConstruction((!(codiceIter.MoveNext()))?("") : (codiceIter.Current.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // Opens a temporary tree. WriteDrugDescription writes into it through runtime.Output,
          // and EndRtfConstruction below turns that text into nota_desc_rtf.
          runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl", out output);
          // The sequence is reused from the previous item and refilled, so it holds only this
          // item's description nodes.
          notaSeq = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(notaSeq);
          notaIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
          while (notaIter.MoveNext()) notaSeq.AddClone(notaIter.Current);
          // The description nodes are joined with no separator; for example "ABC" and "10 MG" give
          // "ABC10 MG".
          WriteDrugDescription(runtime, notaSeq);
          XPathNavigator nota_desc_rtf = runtime.EndRtfConstruction(out output);
          bool isTampone = false;
          // Any code child counts here, not only the first one used as the product code. The loop
          // stops at the first child equal to the literal.
          codiceCheckIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(72), runtime.GetAtomizedName(1));
          while (!isTampone && codiceCheckIter.MoveNext()) {
            isTampone = string.Equals(codiceCheckIter.Current.Value, "983790294");
          }
          // The fixed text replaces the built description only when that code value is present;
          // every other item keeps nota_desc_rtf.
          XPathNavigator nota_desc = runtime.TextRtfConstruction(isTampone ? "ESECUZIONE TAMPONE RAPIDO RICONOSCIUTO UE PER COVID-19 A STUDENTI DI SCUOLE SECONDARIE DI I E II GRADO SU PRESCRIZIONE PLS O MMG (A CARICO SSN)" : nota_desc_rtf.Value, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          notaValueIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
          // Unlike the joined description, this takes only the first description child. The ®
          // check below looks at this value.
          XPathNavigator nota = runtime.TextRtfConstruction((!(notaValueIter.MoveNext()))?("") : (notaValueIter.Current.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // Only the first child under this name is taken; with none the ATC value is empty.
          atcIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(92), runtime.GetAtomizedName(1));
          XPathNavigator codice_atc = runtime.TextRtfConstruction((!(atcIter.MoveNext()))?("") : (atcIter.Current.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // marchio is "si" only when the prescription type is exactly "prescrizione_farmaceutica"
          // and the first description contains "®". In every other case it is empty, and the whole
          // type lookup below is skipped.
          XPathNavigator marchio = runtime.TextRtfConstruction((!string.Equals(tipo_di_prescrizione.Value, "prescrizione_farmaceutica")) ? "" : (!System.Xml.Xsl.Runtime.XsltFunctions.Contains(nota.Value, "®")) ? "" : "si", @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          string tipo;
          // For branded items the type comes from elements reached from the document root through
          // children at name indices 62, 7, 8 and 15. Up to three passes are made: whether any
          // such element exists, whether any of them is empty, and what the first one holds.
          if (string.Equals(marchio.Value, "si")) {
            bool esisteCodice = false;
            // The navigator is moved to the root of the item's document, so the search covers the
            // whole document and returns the same type for every branded item in it.
            rootNav = SyncToNavigator(rootNav, prestazioneIter.Current);
            rootNav.MoveToRoot();
            rootIter.Create(rootNav, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
            while (!esisteCodice && rootIter.MoveNext()) {
              livello1Iter.Create(rootIter.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
              while (!esisteCodice && livello1Iter.MoveNext()) {
                livello2Iter.Create(livello1Iter.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!esisteCodice && livello2Iter.MoveNext()) {
                  livello3Iter.Create(livello2Iter.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                  // The value is overwritten for each level-2 element, but every enclosing loop
                  // stops once it turns true, so true at the end means at least one element was
                  // found.
                  esisteCodice = livello3Iter.MoveNext();
                }
              }
            }
            // When no such element exists anywhere, the type is "4".
            if (!esisteCodice) {
              tipo = "4";
            } else {
              // Second pass over the same path, looking for an element whose string value is
              // empty.
              bool esisteVuoto = false;
              rootNav = SyncToNavigator(rootNav, prestazioneIter.Current);
              rootNav.MoveToRoot();
              rootIter.Create(rootNav, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
              while (!esisteVuoto && rootIter.MoveNext()) {
                livello1Iter.Create(rootIter.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                while (!esisteVuoto && livello1Iter.MoveNext()) {
                  livello2Iter.Create(livello1Iter.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                  while (!esisteVuoto && livello2Iter.MoveNext()) {
                    livello3Iter.Create(livello2Iter.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                    while (!esisteVuoto && livello3Iter.MoveNext()) {
                      // One empty element anywhere is enough to give "4", even if others hold a
                      // value.
                      esisteVuoto = string.Equals(livello3Iter.Current.Value, "");
                    }
                  }
                }
              }
              if (esisteVuoto) {
                tipo = "4";
              } else {
                // Third pass, which stops at the first element in document order. The first pass
                // already found one, so trovato ends true and livello3Iter is left positioned on
                // that element.
                string primoCodice = "";
                bool trovato = false;
                rootNav = SyncToNavigator(rootNav, prestazioneIter.Current);
                rootNav.MoveToRoot();
                rootIter.Create(rootNav, runtime.GetAtomizedName(62), runtime.GetAtomizedName(1));
                while (!trovato && rootIter.MoveNext()) {
                  livello1Iter.Create(rootIter.Current, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
                  while (!trovato && livello1Iter.MoveNext()) {
                    livello2Iter.Create(livello1Iter.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                    while (!trovato && livello2Iter.MoveNext()) {
                      livello3Iter.Create(livello2Iter.Current, runtime.GetAtomizedName(15), runtime.GetAtomizedName(1));
                      trovato = livello3Iter.MoveNext();
                    }
                  }
                }
                // This guard keeps the iterator from being read when the pass found nothing;
                // primoCodice then stays empty and tipo becomes empty as well.
                if (trovato) {
                  primoCodice = livello3Iter.Current.Value;
                }
                // XPath substring is 1-based, so this takes the first character: a first value of
                // "2B" gives tipo "2", and an empty value gives "".
                tipo = System.Xml.Xsl.Runtime.XsltFunctions.Substring(primoCodice, 1d, 1d);
              }
            }
          } else {
            // Items that are not branded get an empty type. That does not match "4", so their
            // equivalence group is still read.
            tipo = "";
          }
          XPathNavigator tipo_farmaco = runtime.TextRtfConstruction(tipo, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          string gruppo;
          // Type "4" forces an empty equivalence group, which later drops the equivalence
          // translation element.
          if (string.Equals(tipo_farmaco.Value, "4")) {
            gruppo = "";
          } else {
            // Only the first child under this name is read; with none the group is empty.
            gruppoEquivalenzaIter.Create(prestazioneIter.Current, runtime.GetAtomizedName(93), runtime.GetAtomizedName(1));
            gruppo = (!(gruppoEquivalenzaIter.MoveNext()))?("") : (gruppoEquivalenzaIter.Current.Value);
          }
          XPathNavigator gruppo_equivalenza = runtime.TextRtfConstruction(gruppo, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          idAttrNav = SyncToNavigator(idAttrNav, prestazioneIter.Current);
          // id_prestazione stays empty when the item lacks this attribute. The quantity lookup
          // then matches any row whose attribute of the same name is also empty.
          XPathNavigator id_prestazione = runtime.TextRtfConstruction((!(idAttrNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1))))?("") : (idAttrNav.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          string quantita = "";
          // The quantity is searched from the item's grandparent, through its children 7, then 8,
          // then 76, down to rows 77. A row matches when its attribute, under the same name as the
          // item's id, equals id_prestazione. If the item has no parent or no grandparent,
          // quantita stays empty.
          parentNav = SyncToNavigator(parentNav, prestazioneIter.Current);
          if (parentNav.MoveToParent()) {
            grandParentNav = SyncToNavigator(grandParentNav, parentNav);
            if (grandParentNav.MoveToParent()) {
              bool trovataQuantita = false;
              quantitaIter1.Create(grandParentNav, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
              while (!trovataQuantita && quantitaIter1.MoveNext()) {
                quantitaIter2.Create(quantitaIter1.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
                while (!trovataQuantita && quantitaIter2.MoveNext()) {
                  quantitaIter3.Create(quantitaIter2.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
                  while (!trovataQuantita && quantitaIter3.MoveNext()) {
                    quantitaIter4.Create(quantitaIter3.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
                    while (!trovataQuantita && quantitaIter4.MoveNext()) {
                      // Each row gets its own attribute navigator, so moving to the attribute does
                      // not disturb the row iterator.
                      rigaAttrNav = SyncToNavigator(rigaAttrNav, quantitaIter4.Current);
                      // A row that matches but has no value child does not end the search; later
                      // rows are still tried.
                      if (rigaAttrNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(rigaAttrNav.Value, id_prestazione.Value)) {
                        quantitaValoreIter.Create(quantitaIter4.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
                        trovataQuantita = quantitaValoreIter.MoveNext();
                      }
                    }
                  }
                }
              }
              // quantitaValoreIter is read only after a successful MoveNext, so it is positioned
              // on the value of the first matching row.
              if (trovataQuantita) {
                quantita = quantitaValoreIter.Current.Value;
              }
            }
          }
          // An empty quantity, whether no row matched or the value itself was empty, is later
          // written as "1".
          XPathNavigator quantita_rtf = runtime.TextRtfConstruction(quantita, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // numero_nota equals position. Only items 1 and 2 overall can carry a CUF note, taken
          // from nota_cuf_1 and nota_cuf_2 respectively, and only when that value is non-empty.
          double numero_nota = System.Xml.Xsl.Runtime.XsltConvert.ToDouble(position);
          runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl", out output);
          if (numero_nota == 1d && !string.Equals(nota_cuf_1.Value, "")) {
            output.WriteStringUnchecked(nota_cuf_1.Value);
          }
          if (numero_nota == 2d && !string.Equals(nota_cuf_2.Value, "")) {
            output.WriteStringUnchecked(nota_cuf_2.Value);
          }
          // From position 3 on, or when the matching value is empty, nota_cuf is an empty tree.
          // Every later note value is then empty and no AIFA observation is written.
          XPathNavigator nota_cuf = runtime.EndRtfConstruction(out output);
          // The note is processed in two steps, each into its own temporary tree: whitespace
          // normalisation first, then removal of every "X".
          runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl", out output);
          WriteNormalizedNote(runtime, nota_cuf);
          XPathNavigator nota_cuf_elaborata = runtime.EndRtfConstruction(out output);
          runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl", out output);
          // The sequence wraps the normalised tree so WriteReplaced can read its string value. It
          // is reused across items.
          notaCufSeq = System.Xml.Xsl.Runtime.XmlQueryNodeSequence.CreateOrReuse(notaCufSeq, nota_cuf_elaborata);
          // The match is case-sensitive, so only uppercase X is removed: "X13" becomes "13" and
          // "1X3X" becomes "13".
          WriteReplaced(runtime, notaCufSeq, "X", "");
          XPathNavigator nota_cuf_finale = runtime.EndRtfConstruction(out output);
          problemaAttrNav = SyncToNavigator(problemaAttrNav, prestazioneIter.Current);
          // The linked problem is matched the same way as the quantity: through a reference attribute,
          // among siblings under the grandparent, first match only.
          XPathNavigator rif_problema = runtime.TextRtfConstruction((!(problemaAttrNav.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1))))?("") : (problemaAttrNav.Value), @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // Stays empty unless a matching problem with a code child is found. In that empty case
          // codice_diagnosi later falls back to the literal "799.9".
          string codiceIcd9 = "";
          problemaParentNav = SyncToNavigator(problemaParentNav, prestazioneIter.Current);
          if (problemaParentNav.MoveToParent()) {
            problemaGrandParentNav = SyncToNavigator(problemaGrandParentNav, problemaParentNav);
            if (problemaGrandParentNav.MoveToParent()) {
              bool trovatoProblema = false;
              // Problems are children 26 of containers 25 under the grandparent. As in the
              // quantity lookup, a matching problem without a code child lets the search continue.
              problemiIter.Create(problemaGrandParentNav, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
              while (!trovatoProblema && problemiIter.MoveNext()) {
                problemaIter.Create(problemiIter.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                while (!trovatoProblema && problemaIter.MoveNext()) {
                  problemaIdAttrNav = SyncToNavigator(problemaIdAttrNav, problemaIter.Current);
                  // The same attribute name is read on the problem and on the item. An item
                  // without the attribute has an empty rif_problema and matches problems whose
                  // attribute is empty.
                  if (problemaIdAttrNav.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)) && string.Equals(problemaIdAttrNav.Value, rif_problema.Value)) {
                    codiceIcd9Iter.Create(problemaIter.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                    trovatoProblema = codiceIcd9Iter.MoveNext();
                  }
                }
              }
              // codiceIcd9Iter is read only when a match was found; otherwise it may not be
              // positioned.
              if (trovatoProblema) {
                codiceIcd9 = codiceIcd9Iter.Current.Value;
              }
            }
          }
          XPathNavigator codice_icd9_problema = runtime.TextRtfConstruction(codiceIcd9, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // The default namespace declaration maps unprefixed names to urn:hl7-org:v3, while every
          // element written here uses the p prefix bound to urn:hl7-org:v3epre.
          output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
          output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
          output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
          output.WriteStartElement("p", "substanceAdministration", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("classCode");
          output.WriteStringUnchecked("SBADM");
          output.WriteEndAttributeUnchecked();
          output.WriteStartAttributeUnchecked("moodCode");
          output.WriteStringUnchecked("RQO");
          output.WriteEndAttributeUnchecked();
          // Attributes must all be written before StartElementContentUnchecked; after it only
          // child elements and text may follow.
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "consumable", "urn:hl7-org:v3epre");
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "manufacturedProduct", "urn:hl7-org:v3epre");
          // Opened with the checked writer because its content depends on whether a product code
          // exists.
          output.WriteStartElement("p", "manufacturedLabeledDrug", "urn:hl7-org:v3epre");
          // Without an AIC code, manufacturedLabeledDrug is left empty: no code, displayName,
          // reference or translations.
          if (codice_aic.Value.Length > 0) {
            output.WriteStartElement("p", "code", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("codeSystem");
            output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.5");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("codeSystemName");
            output.WriteStringUnchecked("Tabella farmaci AIC");
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("code");
            output.WriteStringUnchecked(codice_aic.Value);
            output.WriteEndAttributeUnchecked();
            output.WriteStartAttributeUnchecked("displayName");
            // displayName is the fixed text when the special code is present; otherwise it is all
            // description children joined together.
            output.WriteStringUnchecked(nota_desc.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
            output.WriteStartAttributeUnchecked("value");
            // The reference ties this product to its position-based label, for example "prest_1".
            output.WriteStringUnchecked(riferimento.Value);
            output.WriteEndAttributeUnchecked();
            output.StartElementContentUnchecked();
            output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
            output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
            // Only the exact value "Z" suppresses the ATC translation; any other value, empty
            // included, is written as its code.
            if (!string.Equals(codice_atc.Value, "Z")) {
              output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
              output.WriteStartAttributeUnchecked("codeSystem");
              output.WriteStringUnchecked("2.16.840.1.113883.6.73");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("codeSystemName");
              output.WriteStringUnchecked("WHO ATC");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("codeSystemVersion");
              output.WriteStringUnchecked("2007");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("code");
              output.WriteStringUnchecked(codice_atc.Value);
              output.WriteEndAttributeUnchecked();
              output.StartElementContentUnchecked();
              output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
            }
            // The equivalence translation appears only when a group value was read, which can
            // never happen for an item of type "4".
            if (!string.Equals(gruppo_equivalenza.Value, "")) {
              output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
              output.WriteStartAttributeUnchecked("codeSystem");
              output.WriteStringUnchecked("2.16.840.1.113883.2.9.6.1.51");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("codeSystemName");
              output.WriteStringUnchecked("DIZ_GruppiEquivalenzaFarmaciAIFA");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("codeSystemVersion");
              output.WriteStringUnchecked("1.00");
              output.WriteEndAttributeUnchecked();
              output.WriteStartAttributeUnchecked("code");
              output.WriteStringUnchecked(gruppo_equivalenza.Value);
              output.WriteEndAttributeUnchecked();
              output.StartElementContentUnchecked();
              output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
            }
            // Closes the code element. It sits inside the AIC check so that it pairs only with a
            // code element that was actually opened.
            output.WriteEndElement();
          }
          // Closes manufacturedLabeledDrug whether or not it has content.
          output.WriteEndElement();
          output.WriteEndElementUnchecked("p", "manufacturedProduct", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "consumable", "urn:hl7-org:v3epre");
          // Receives the same document-level diagnosis values for every entry. Its output falls
          // between the consumable and the supply relationship.
          WriteDiagnosisReason(runtime, CodDiagnosi, DescrizioneDiagnosi);
          // A component relationship that holds the requested supply of the drug.
          output.WriteStartElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("typeCode");
          output.WriteStringUnchecked("COMP");
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("classCode");
          output.WriteStringUnchecked("SPLY");
          output.WriteEndAttributeUnchecked();
          output.WriteStartAttributeUnchecked("moodCode");
          output.WriteStringUnchecked("RQO");
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          output.WriteStartElementUnchecked("p", "independentInd", "urn:hl7-org:v3epre");
          output.WriteStartAttributeUnchecked("value");
          output.WriteStringUnchecked("false");
          output.WriteEndAttributeUnchecked();
          output.StartElementContentUnchecked();
          output.WriteEndElementUnchecked("p", "independentInd", "urn:hl7-org:v3epre");
          // Written with the checked writer; its single value attribute is filled by one of the
          // two branches below.
          output.WriteStartElement("p", "quantity", "urn:hl7-org:v3epre");
          // Falls back to "1" when no quantity was found or the found value is empty.
          if (string.Equals(quantita_rtf.Value, "")) {
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked("1");
            output.WriteEndAttributeUnchecked();
          } else {
            output.WriteStartAttributeUnchecked("value");
            output.WriteStringUnchecked(quantita_rtf.Value);
            output.WriteEndAttributeUnchecked();
          }
          output.WriteEndElement();
          output.WriteEndElementUnchecked("p", "supply", "urn:hl7-org:v3epre");
          output.WriteEndElementUnchecked("p", "entryRelationship", "urn:hl7-org:v3epre");
          // Computed for every item. When no problem code was found it takes the literal "799.9".
          XPathNavigator codice_diagnosi = runtime.TextRtfConstruction((codice_icd9_problema.Value.Length <= 0) ? "799.9" : codice_icd9_problema.Value, @"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl");
          // Left-pads the CUF code with zeros to three characters by prefixing "000" and keeping
          // the last three. For "13" this gives "00013", length 5, start 5 - 2 = 3, result "013";
          // "4" gives "004"; a longer note such as "1234" keeps "234".
          runtime.StartRtfConstruction(@"file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl", out output);
          // An empty final note writes nothing, so nota_cuf_codice is empty and WriteAifaNote
          // emits no observation.
          if (nota_cuf_finale.Value.Length > 0) {
            string notaConZeri = string.Concat("000", nota_cuf_finale.Value);
            output.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(notaConZeri, System.Xml.Xsl.Runtime.XsltConvert.ToDouble(notaConZeri.Length) - 2d, 3d));
          }
          XPathNavigator nota_cuf_codice = runtime.EndRtfConstruction(out output);
          // Must run after the EndRtfConstruction above, so that the observation goes to the real
          // output inside substanceAdministration.
          WriteAifaNote(runtime, codice_diagnosi, codice_icd9_problema, rif_problema, nota_cuf_codice, nota_cuf_finale, nota_cuf_elaborata, nota_cuf, numero_nota, quantita_rtf, id_prestazione, gruppo_equivalenza, tipo_farmaco, marchio, codice_atc, nota, nota_desc, nota_desc_rtf, codice_aic, riferimento, posizione, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl, nota_cuf_1, nota_cuf_2);
          // Closes substanceAdministration, and the next line closes entry; the two ends must stay
          // in this order.
          output.WriteEndElement();
          output.WriteEndElement();
        }
      }
    }

    /// <summary>
    /// Writes the drug description: the text of each description node of the item, in order. Its
    /// result becomes the code's displayName.
    /// </summary>
    private static void WriteDrugDescription(XmlQueryRuntime runtime, System.Collections.Generic.IList<XPathNavigator> descrizioni) {
      XmlQueryOutput output = runtime.Output;
      // An empty list writes nothing, which leaves the description and the displayName empty.
      for (int k = 0; k < descrizioni.Count; k++) {
        output.WriteString(descrizioni[k].Value);
      }
    }

    /// <summary>
    /// Prepares the CUF (AIFA) note before WriteReplaced and the 3-digit padding: the note with its
    /// surrounding whitespace dropped and inner runs of whitespace collapsed.
    /// </summary>
    private static void WriteNormalizedNote(XmlQueryRuntime runtime, XPathNavigator nota_cuf) {
      XmlQueryOutput output = runtime.Output;
      // For example "  13  " becomes "13" and " 1   3 " becomes "1 3"; an empty or all-space note
      // becomes empty.
      output.WriteString(XsltFunctions.NormalizeSpace(nota_cuf.Value));
    }

    /// <summary>
    /// Replaces every occurrence of sFrom in the string value of sString with sTo.
    /// </summary>
    private static void WriteReplaced(XmlQueryRuntime runtime, System.Collections.Generic.IList<XPathItem> sString, string sFrom, string sTo) {
      XmlQueryOutput output = runtime.Output;
      // Each call handles only the first occurrence and recurses on the remainder, so the
      // recursion depth equals the number of occurrences. For "1X3X" with an empty sTo it writes
      // "1", then "3", then the empty rest, giving "13".
      if (XsltFunctions.Contains(XsltConvert.ToString(sString), sFrom)) {
        output.WriteString(XsltFunctions.SubstringBefore(XsltConvert.ToString(sString), sFrom));
        output.WriteString(sTo);
        // The remainder is wrapped as a one-item string sequence so it can be passed back through
        // the same parameter type.
        XmlQueryItemSequence seq = XmlQueryItemSequence.CreateOrReuse(null, XmlILStorageConverter.StringToAtomicValue(XsltFunctions.SubstringAfter(XsltConvert.ToString(sString), sFrom), 0, runtime));
        WriteReplaced(runtime, seq, sFrom, sTo);
      } else {
        // Base case: with no occurrence left the rest is written unchanged, and an empty input
        // writes nothing.
        output.WriteString(XsltConvert.ToString(sString));
      }
    }

    /// <summary>
    /// The rest of the drug's substanceAdministration, after the supply: the AIFA note of the drug
    /// (drugs 1 and 2 only, as a 3-digit code in the AIFA-note code system), when there is one.
    /// </summary>
    private static void WriteAifaNote(XmlQueryRuntime runtime, XPathNavigator codice_diagnosi, XPathNavigator codice_icd9_problema, XPathNavigator rif_problema, XPathNavigator nota_cuf_codice, XPathNavigator nota_cuf_finale, XPathNavigator nota_cuf_elaborata, XPathNavigator nota_cuf, double numero_nota, XPathNavigator quantita_rtf, XPathNavigator id_prestazione, XPathNavigator gruppo_equivalenza, XPathNavigator tipo_farmaco, XPathNavigator marchio, XPathNavigator codice_atc, XPathNavigator nota, XPathNavigator nota_desc, XPathNavigator nota_desc_rtf, XPathNavigator codice_aic, XPathNavigator riferimento, XPathNavigator posizione, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl, XPathNavigator nota_cuf_1, XPathNavigator nota_cuf_2) {
      XmlQueryOutput output = runtime.Output;
      // Writes only when the padded code is non-empty. That requires position 1 or 2 and some note
      // text left after normalising and removing X.
      if (nota_cuf_codice.Value.Length > 0) {
        // Opened with the checked writer and closed by the unprefixed WriteEndElement at the end
        // of this block.
        output.WriteStartElement("p", "entryRelationship", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("typeCode");
        output.WriteStringUnchecked("SPRT");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("classCode");
        output.WriteStringUnchecked("OBS");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("moodCode");
        output.WriteStringUnchecked("EVN");
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        output.WriteStartAttributeUnchecked("codeSystem");
        // This code system is the document-level value passed in, unlike the literal code systems
        // written in WriteDrugEntries.
        output.WriteStringUnchecked(OID_HL7_IT_codeSystem_note_AIFA.Value);
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("codeSystemName");
        output.WriteStringUnchecked("Note AIFA");
        output.WriteEndAttributeUnchecked();
        output.WriteStartAttributeUnchecked("code");
        // The three-character padded code, such as "013", is written as the observation code.
        output.WriteStringUnchecked(nota_cuf_codice.Value);
        output.WriteEndAttributeUnchecked();
        output.StartElementContentUnchecked();
        output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
        output.WriteEndElementUnchecked("p", "observation", "urn:hl7-org:v3epre");
        output.WriteEndElement();
      }
    }
}
