/*
 * Turns a prescription's service groups into the specialist-services section or the admission
 * section of the output XML, picked by the prescription type code. WriteServiceSections walks each
 * service under the groups of node and writes its code and description. It finds each service's
 * quantity by matching the service's attribute (atomized name 28) against order entries reached
 * from node, then hands the service to WriteSpecialistServiceTail before closing it. Next it calls
 * WriteSpecialistSectionTail inside the still-open section, then WriteAdmissionSection for every
 * type; that method checks for "03" itself. All writers share runtime.Output, so each one writes
 * into whatever element its caller left open, and the two Tail methods only reorder arguments and
 * forward them.
 */
using System;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 {
		
    /// <summary>
    /// Writes the specialist-services section only when tipo_di_prescrizione is exactly "02", then
    /// always calls WriteAdmissionSection, which writes the admission section only for "03". For any other value
    /// neither section is written. Parameter order here is reversed from WriteAdmissionSection, WriteSpecialistSectionTail and WriteSpecialistServiceTail, so
    /// arguments must be matched by name when calls are edited.
    /// </summary>
    static void WriteServiceSections(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator codiceEsenzione, XPathNavigator codiceEsenzioneConICD9, XPathNavigator flagEsenzionePatologia, XPathNavigator isEsenzionePerPatologia, XPathNavigator oscurata, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator nota_prescizione, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator codice_asl_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator data_nascita_assistito, string codice_identificativo_istituzione, string numero_tessera, XPathNavigator urgenza_codice, XPathNavigator tipo_visita, XPathNavigator medico_firmatario_cf, XPathNavigator medico_titolare_cf, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator flagRicElettronica, XPathNavigator tipo_modulo, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator tipo_di_prescrizione, XPathNavigator id_prescrizione) {
      // The iterator and navigator locals are declared once and reused. Each Create call restarts
      // an iterator, so an inner iterator is reset on every pass of its enclosing loop.
      ElementContentIterator iter_bg = default(ElementContentIterator);
      ElementContentIterator iter_bh = default(ElementContentIterator);
      ElementContentIterator iter_bi = default(ElementContentIterator);
      ElementContentIterator iter_bj = default(ElementContentIterator);
      ElementContentIterator iter_bk = default(ElementContentIterator);
      ElementContentIterator iter_bl = default(ElementContentIterator);
      XPathNavigator nav_bm = default(XPathNavigator);
      // The locals form separate lookups: iter_bi to iter_bk find the service code, iter_bo reads
      // the flag, iter_br to iter_bw run the positive-quantity test, iter_ch to iter_cm and
      // iter_bz to iter_ce do the two unflagged quantity reads, and iter_cp to iter_cu do the
      // flagged read.
      ElementContentIterator iter_bo = default(ElementContentIterator);
      XPathNavigator nav_bp = default(XPathNavigator);
      XPathNavigator nav_bq = default(XPathNavigator);
      ElementContentIterator iter_br = default(ElementContentIterator);
      ElementContentIterator iter_bs = default(ElementContentIterator);
      ElementContentIterator iter_bt = default(ElementContentIterator);
      ElementContentIterator iter_bu = default(ElementContentIterator);
      XPathNavigator nav_bv = default(XPathNavigator);
      ElementContentIterator iter_bw = default(ElementContentIterator);
      XPathNavigator nav_bx = default(XPathNavigator);
      XPathNavigator nav_by = default(XPathNavigator);
      ElementContentIterator iter_bz = default(ElementContentIterator);
      ElementContentIterator iter_ca = default(ElementContentIterator);
      ElementContentIterator iter_cb = default(ElementContentIterator);
      ElementContentIterator iter_cc = default(ElementContentIterator);
      XPathNavigator nav_cd = default(XPathNavigator);
      ElementContentIterator iter_ce = default(ElementContentIterator);
      XPathNavigator nav_cf = default(XPathNavigator);
      XPathNavigator nav_cg = default(XPathNavigator);
      ElementContentIterator iter_ch = default(ElementContentIterator);
      ElementContentIterator iter_ci = default(ElementContentIterator);
      ElementContentIterator iter_cj = default(ElementContentIterator);
      ElementContentIterator iter_ck = default(ElementContentIterator);
      XPathNavigator nav_cl = default(XPathNavigator);
      ElementContentIterator iter_cm = default(ElementContentIterator);
      XPathNavigator nav_cn = default(XPathNavigator);
      XPathNavigator nav_co = default(XPathNavigator);
      ElementContentIterator iter_cp = default(ElementContentIterator);
      ElementContentIterator iter_cq = default(ElementContentIterator);
      ElementContentIterator iter_cr = default(ElementContentIterator);
      ElementContentIterator iter_cs = default(ElementContentIterator);
      XPathNavigator nav_ct = default(XPathNavigator);
      ElementContentIterator iter_cu = default(ElementContentIterator);
      // The called writers also write to runtime's output, so elements opened here may be filled
      // by other methods before they are closed.
      XmlQueryOutput output = runtime.Output;
      // This is an ordinal comparison of the whole value, so "2", " 02" and an empty value do not
      // match. A non-matching type goes straight to WriteAdmissionSection.
      if (string.Equals(tipo_di_prescrizione.Value, @"02")) {
        // The section element declares the same eight prefixes as prestazioniRicovero in
        // WriteAdmissionSection, but here through the checked namespace calls.
        output.WriteStartElementLocalName(@"prestazioniSpecialistiche");
        output.WriteNamespaceDeclaration(@"m", @"http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclaration(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclaration(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclaration(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclaration(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclaration(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclaration(@"tool", @"http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclaration(@"my", @"my:my");
        // The outer loop visits each child element of node named 59, and the inner loop each child
        // of that element named 60. Every such grandchild becomes one prestazioneSpecialistica, so
        // the section can end up holding no service elements at all.
        iter_bg.Create(node, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
            while (iter_bg.MoveNext()) {
          iter_bh.Create(iter_bg.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
                while (iter_bh.MoveNext()) {
            // This element is opened with the checked call and closed by the plain WriteEndElement
            // after WriteSpecialistServiceTail. Everything that method writes therefore lands
            // inside it.
            output.WriteStartElementLocalName(@"prestazioneSpecialistica");
            output.StartElementContentUnchecked();
            output.WriteStartElementUnchecked(@"codicePrestazione");
            output.StartElementContentUnchecked();
            // The code stays empty unless a qualifying child is found, so a service without one
            // writes an empty codicePrestazione.
            string codicePrestazione = @"";
            bool codiceTrovato = false;
            // Scans the service's children named 106 in order. The first one that has a child 107
            // equal to "REF_030000" and also a child 108 supplies the code. A 106 child that has
            // the reference but no 108 child is passed over, and the scan goes on.
            iter_bi.Create(iter_bh.Current, runtime.GetAtomizedName(106), runtime.GetAtomizedName(1));
            while (!codiceTrovato && iter_bi.MoveNext()) {
              bool riferimentoTrovato = false;
              iter_bj.Create(iter_bi.Current, runtime.GetAtomizedName(107), runtime.GetAtomizedName(1));
              while (iter_bj.MoveNext()) {
                // The match on the reference text is exact and case-sensitive. One match is
                // enough, so the inner loop stops early.
                if (string.Equals(iter_bj.Current.Value, @"REF_030000")) {
                  riferimentoTrovato = true;
                  break;
                }
              }
              if (riferimentoTrovato) {
                // Only the first 108 child of the matching element is read.
                iter_bk.Create(iter_bi.Current, runtime.GetAtomizedName(108), runtime.GetAtomizedName(1));
                if (iter_bk.MoveNext()) {
                  codicePrestazione = iter_bk.Current.Value;
                  codiceTrovato = true;
                }
              }
            }
            // XPath substring counts from 1, so start 3 drops the first two characters. "AB1234"
            // gives "1234", a two-character code gives an empty string, and an empty code stays
            // empty.
            output.WriteStringUnchecked(XsltFunctions.Substring(codicePrestazione, 3d));
            output.WriteEndElementUnchecked(@"codicePrestazione");
            output.WriteStartElementUnchecked(@"descrizionePrestazione");
            output.StartElementContentUnchecked();
            // Takes the first child named 45 of the service, or writes an empty description when
            // there is none.
            iter_bl.Create(iter_bh.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
            output.WriteStringUnchecked(iter_bl.MoveNext() ? iter_bl.Current.Value : @"");
            output.WriteEndElementUnchecked(@"descrizionePrestazione");
            // The attribute is read through nav_bm rather than through iter_bh.Current, because
            // MoveToAttribute moves the navigator it is called on.
            nav_bm = SyncToNavigator(nav_bm, iter_bh.Current);
            // The service's attribute value is held as a text result tree fragment. It is the key
            // matched against the attribute of the order entries below, and it is also passed on
            // to WriteSpecialistServiceTail as the linked order id. A service without the attribute gets an empty key,
            // which then matches only entries whose attribute is also empty.
            XPathNavigator io_id_prescrizione_accertamento = runtime.TextRtfConstruction(nav_bm.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) ? nav_bm.Value : @"", @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl");
            // The flag is set when any child named 109 has the exact text "true"; "True" or "1"
            // leave it false. The flag decides which family of order entries supplies the quantity
            // and which child is read.
            bool ambulatoriale = false;
            iter_bo.Create(iter_bh.Current, runtime.GetAtomizedName(109), runtime.GetAtomizedName(1));
            while (iter_bo.MoveNext()) {
              if (string.Equals(iter_bo.Current.Value, @"true")) {
                ambulatoriale = true;
                break;
              }
            }
            // The quantity stays empty when no matching entry supplies a value. Each branch below
            // fills it from at most one entry.
            string quantita = @"";
            if (ambulatoriale) {
              // The service's grandparent is node itself, because services are reached as
              // grandchildren of node. The search therefore covers the order entries of the whole
              // prescription, not just the service's own group.
              nav_cn = SyncToNavigator(nav_cn, iter_bh.Current);
              // With no parent or grandparent the search is skipped and quantita stays empty,
              // which passes an empty quantity on to WriteSpecialistServiceTail.
              if (nav_cn.MoveToParent()) {
                nav_co = SyncToNavigator(nav_co, nav_cn);
                if (nav_co.MoveToParent()) {
                  bool trovato = false;
                  // Four nested levels, atomized names 10, 11, 111 and 112, reach the candidate
                  // entries. Every loop tests trovato, so the whole walk stops at the first hit.
                  iter_cp.Create(nav_co, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                  while (!trovato && iter_cp.MoveNext()) {
                    iter_cq.Create(iter_cp.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    while (!trovato && iter_cq.MoveNext()) {
                      iter_cr.Create(iter_cq.Current, runtime.GetAtomizedName(111), runtime.GetAtomizedName(1));
                      while (!trovato && iter_cr.MoveNext()) {
                        iter_cs.Create(iter_cr.Current, runtime.GetAtomizedName(112), runtime.GetAtomizedName(1));
                        while (!trovato && iter_cs.MoveNext()) {
                          nav_ct = SyncToNavigator(nav_ct, iter_cs.Current);
                          // An entry qualifies when its attribute 28 exactly equals the service
                          // key. The quantity is that entry's first child named 52; a matching
                          // entry without such a child is skipped and the search goes on.
                          if (nav_ct.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(nav_ct.Value, io_id_prescrizione_accertamento.Value)) {
                            iter_cu.Create(iter_cs.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                            if (iter_cu.MoveNext()) {
                              quantita = iter_cu.Current.Value;
                              trovato = true;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            } else {
              // Without the flag, a first pass checks whether any matching entry under names 10,
              // 11, 50 and 51 has a child 110 whose numeric value is above zero. That result picks
              // which child is read as the quantity.
              bool quantitaPositiva = false;
              nav_bp = SyncToNavigator(nav_bp, iter_bh.Current);
              if (nav_bp.MoveToParent()) {
                nav_bq = SyncToNavigator(nav_bq, nav_bp);
                if (nav_bq.MoveToParent()) {
                  // The walk starts from the same grandparent as the flagged branch, that is node.
                  iter_br.Create(nav_bq, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                  while (!quantitaPositiva && iter_br.MoveNext()) {
                    iter_bs.Create(iter_br.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                    while (!quantitaPositiva && iter_bs.MoveNext()) {
                      iter_bt.Create(iter_bs.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                      while (!quantitaPositiva && iter_bt.MoveNext()) {
                        iter_bu.Create(iter_bt.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                        while (!quantitaPositiva && iter_bu.MoveNext()) {
                          nav_bv = SyncToNavigator(nav_bv, iter_bu.Current);
                          // An entry matches under the same rule as in the flagged branch: its
                          // attribute 28 equals the service key.
                          if (nav_bv.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(nav_bv.Value, io_id_prescrizione_accertamento.Value)) {
                            iter_bw.Create(iter_bu.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                            while (iter_bw.MoveNext()) {
                              if (XsltConvert.ToDouble(iter_bw.Current.Value) > 0d) {
                                quantitaPositiva = true;
                                break;
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
              // When a positive value exists, a fresh walk over the same path takes the first
              // child 110 of the first matching entry that has one.
              if (quantitaPositiva) {
                nav_cf = SyncToNavigator(nav_cf, iter_bh.Current);
                if (nav_cf.MoveToParent()) {
                  nav_cg = SyncToNavigator(nav_cg, nav_cf);
                  if (nav_cg.MoveToParent()) {
                    bool trovato = false;
                    // trovato ends all four loops once a value is taken, so later matching entries
                    // are ignored.
                    iter_ch.Create(nav_cg, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    while (!trovato && iter_ch.MoveNext()) {
                      iter_ci.Create(iter_ch.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                      while (!trovato && iter_ci.MoveNext()) {
                        iter_cj.Create(iter_ci.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!trovato && iter_cj.MoveNext()) {
                          iter_ck.Create(iter_cj.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                          while (!trovato && iter_ck.MoveNext()) {
                            nav_cl = SyncToNavigator(nav_cl, iter_ck.Current);
                            if (nav_cl.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(nav_cl.Value, io_id_prescrizione_accertamento.Value)) {
                              iter_cm.Create(iter_ck.Current, runtime.GetAtomizedName(110), runtime.GetAtomizedName(1));
                              if (iter_cm.MoveNext()) {
                                quantita = iter_cm.Current.Value;
                                trovato = true;
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              } else {
                // When no positive child 110 exists, the quantity comes from the first child named
                // 52 of the first matching entry along the same 10, 11, 50, 51 path.
                nav_bx = SyncToNavigator(nav_bx, iter_bh.Current);
                if (nav_bx.MoveToParent()) {
                  nav_by = SyncToNavigator(nav_by, nav_bx);
                  if (nav_by.MoveToParent()) {
                    bool trovato = false;
                    // This walk has the same shape and stop rule as the one above; only the child
                    // read at the end differs.
                    iter_bz.Create(nav_by, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
                    while (!trovato && iter_bz.MoveNext()) {
                      iter_ca.Create(iter_bz.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
                      while (!trovato && iter_ca.MoveNext()) {
                        iter_cb.Create(iter_ca.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
                        while (!trovato && iter_cb.MoveNext()) {
                          iter_cc.Create(iter_cb.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
                          while (!trovato && iter_cc.MoveNext()) {
                            nav_cd = SyncToNavigator(nav_cd, iter_cc.Current);
                            if (nav_cd.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(nav_cd.Value, io_id_prescrizione_accertamento.Value)) {
                              iter_ce.Create(iter_cc.Current, runtime.GetAtomizedName(52), runtime.GetAtomizedName(1));
                              if (iter_ce.MoveNext()) {
                                quantita = iter_ce.Current.Value;
                                trovato = true;
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            // The quantity is wrapped as a text fragment because WriteSpecialistServiceTail takes navigators. It is
            // written inside the still-open prestazioneSpecialistica, which is closed just after.
            WriteSpecialistServiceTail(runtime, iter_bh.Current, runtime.TextRtfConstruction(quantita, @"file:///c:/Users/developer/source/repos/MilleCommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017.xsl"), io_id_prescrizione_accertamento, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
            // WriteEndElement closes whatever element is innermost. It closes
            // prestazioneSpecialistica only if WriteSpecialistServiceTail leaves none of its own
            // elements open.
            output.WriteEndElement();
          }
        }
        // WriteSpecialistSectionTail writes further content inside prestazioniSpecialistiche after all service elements,
        // so it must run before the section is closed.
        WriteSpecialistSectionTail(runtime, node, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
        // Closes prestazioniSpecialistiche before WriteAdmissionSection runs, so the two sections
        // are written as siblings and never nested.
        output.WriteEndElement();
      }
      // WriteAdmissionSection is called for every type but writes only for "03". A "02"
      // prescription gets just the specialist section, and any other value, including an empty
      // one, gets neither.
      WriteAdmissionSection(runtime, node, id_prescrizione, tipo_di_prescrizione, tipologia_della_ricetta_mw, concessa, tipologia_della_ricetta_siss, tipo_modulo, flagRicElettronica, tipo_medico_firmatario_impegnativa, medico_titolare_cf, medico_firmatario_cf, tipo_visita, urgenza_codice, numero_tessera, codice_identificativo_istituzione, data_nascita_assistito, codice_regione_asl_assistito, codice_asl_assistito, quesito, quesito_diagnostico, nota_prescizione, codice_motivo_per_non_sostituibile, oscurata, isEsenzionePerPatologia, flagEsenzionePatologia, codiceEsenzioneConICD9, codiceEsenzione);
    }
		
    /// <summary>
    /// Writes the admission section when tipo_di_prescrizione is exactly "03". The section holds a
    /// single prestazioneRicovero whose reason joins the first service description found with the
    /// diagnostic question, and whose admission sheet is the prescription note. Its parameter list
    /// runs in the same order as the two Tail methods (without their quantity and order-id pair),
    /// the reverse of WriteServiceSections.
    /// </summary>
    static void WriteAdmissionSection(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
      // These iterators follow the same paths WriteServiceSections uses: node's children named 59
      // for groups, their children named 60 for services, and a service's children named 45 for
      // descriptions.
      ElementContentIterator groupIterator = default(ElementContentIterator);
      ElementContentIterator serviceIterator = default(ElementContentIterator);
      ElementContentIterator descriptionIterator = default(ElementContentIterator);
      XmlQueryOutput output = runtime.Output;
      if (string.Equals(tipo_di_prescrizione.Value, @"03")) {
        // Unlike the specialist section, this one always holds exactly one service element,
        // however many services the prescription has.
        output.WriteStartElementLocalName(@"prestazioniRicovero");
        output.WriteNamespaceDeclarationUnchecked(@"m", @"http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked(@"soap-env", @"http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked(@"SOAP-ENC", @"http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked(@"xsd", @"http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked(@"xsi", @"http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked(@"msxsl", @"urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked(@"tool", @"http://www.millewin.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked(@"my", @"my:my");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(@"prestazioneRicovero");
        output.StartElementContentUnchecked();
        output.WriteStartElementUnchecked(@"motivoRicovero");
        output.StartElementContentUnchecked();
        // descrizione stays empty when no service has a child 45. Once one is found, trovato ends
        // the group loop.
        string descrizione = @"";
        bool trovato = false;
        groupIterator.Create(node, runtime.GetAtomizedName(59), runtime.GetAtomizedName(1));
            // The break leaves only the service loop, and the group loop then stops on !trovato,
            // so the first description in document order wins. For example, if the first service
            // has none and the second has "Visit", "Visit" is used.
            while (!trovato && groupIterator.MoveNext()) {
          serviceIterator.Create(groupIterator.Current, runtime.GetAtomizedName(60), runtime.GetAtomizedName(1));
                while (serviceIterator.MoveNext()) {
            descriptionIterator.Create(serviceIterator.Current, runtime.GetAtomizedName(45), runtime.GetAtomizedName(1));
            if (descriptionIterator.MoveNext()) {
              descrizione = descriptionIterator.Current.Value;
              trovato = true;
              break;
            }
          }
        }
        // The parts are joined with " - " even when one is empty. No description with question "Q"
        // gives " - Q"; description "D" with an empty question gives "D - ".
        output.WriteStringUnchecked(string.Concat(descrizione, @" - ", quesito_diagnostico.Value));
        output.WriteEndElementUnchecked(@"motivoRicovero");
        output.WriteStartElementUnchecked(@"schedaAmmissione");
        output.StartElementContentUnchecked();
        // The prescription note is written as is, and is empty when the note is empty.
        output.WriteStringUnchecked(nota_prescizione.Value);
        output.WriteEndElementUnchecked(@"schedaAmmissione");
        output.WriteEndElementUnchecked(@"prestazioneRicovero");
        // Closes prestazioniRicovero; prestazioneRicovero was already closed by name just above.
        output.WriteEndElement();
      }
    }
		
    /// <summary>
    /// Only forwards to WriteOtherServices inside the open specialist section, reordering the arguments into WriteOtherServices's
    /// parameter order.
    /// </summary>
    static void WriteSpecialistSectionTail(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
      XmlQueryOutput output = runtime.Output;
      // The arguments go in the exemption-first order that WriteOtherServices takes, the reverse
      // of this method's own list. Most parameters are navigators of the same type, so a swapped
      // argument would still compile and fill the wrong field.
      WriteOtherServices(runtime, node, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
		
    /// <summary>
    /// Only forwards to WriteSpecialistServiceFields with the quantity and the linked order id placed first.
    /// prescrizioni_quantita may be an empty fragment when no quantity was found.
    /// </summary>
    static void WriteSpecialistServiceTail(XmlQueryRuntime runtime, XPathNavigator node, XPathNavigator prescrizioni_quantita, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator id_prescrizione, XPathNavigator tipo_di_prescrizione, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator concessa, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipo_modulo, XPathNavigator flagRicElettronica, XPathNavigator tipo_medico_firmatario_impegnativa, XPathNavigator medico_titolare_cf, XPathNavigator medico_firmatario_cf, XPathNavigator tipo_visita, XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, XPathNavigator data_nascita_assistito, XPathNavigator codice_regione_asl_assistito, XPathNavigator codice_asl_assistito, XPathNavigator quesito, XPathNavigator quesito_diagnostico, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator oscurata, XPathNavigator isEsenzionePerPatologia, XPathNavigator flagEsenzionePatologia, XPathNavigator codiceEsenzioneConICD9, XPathNavigator codiceEsenzione) {
      XmlQueryOutput output = runtime.Output;
      // The quantity and order id come first, then the rest in the reverse of this method's order.
      // As in WriteSpecialistSectionTail, parameters of the same type mean a misplaced argument
      // still compiles.
      WriteSpecialistServiceFields(runtime, node, prescrizioni_quantita, io_id_prescrizione_accertamento, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
}
