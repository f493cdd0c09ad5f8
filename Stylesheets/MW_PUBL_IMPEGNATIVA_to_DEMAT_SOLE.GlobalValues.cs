/*
 * Reads single fields of the input document for the stylesheet's global values. Every method here
 * starts from runtime.ExternalContext.DefaultDataSource and walks a fixed chain of child element
 * names through SelectPath, with each name given as an index into the runtime names table. Most
 * methods take the string of the first match and wrap it in a text result tree fragment based at
 * StylesheetUri. Four return the bare string, the two catalogo methods return every matched node,
 * and the last two read stylesheet parameters instead of the document. A missing element gives an
 * empty value rather than an error, and since these methods keep no state of their own, each call
 * walks the document again.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

// The global values: each reads the input document from the document node the host hands in
// (runtime.ExternalContext.DefaultDataSource); the comment gives the path.
public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE {
    /// <summary>
    /// The elements reached from context by the child steps (names table indexes), in document order.
    /// </summary>
    private static XmlQueryNodeSequence SelectPath(XmlQueryRuntime runtime, XPathNavigator context, params int[] steps) {
        // Starts from a one-item sequence holding the context node, so with no steps the caller
        // gets the context itself back.
        XmlQueryNodeSequence nodes = XmlQueryNodeSequence.CreateOrReuse(null, context);
        // Each step replaces the current set with the matching element children of all its nodes,
        // so a path of five indexes goes five levels down. Once a step finds nothing, every later
        // step starts from an empty set and the result stays empty.
        foreach (int step in steps) {
            // A fresh sequence is made for each step, so nodes of the previous level never mix
            // into the next one.
            XmlQueryNodeSequence children = XmlQueryNodeSequence.CreateOrReuse(null);
            foreach (XPathNavigator node in nodes) {
                ElementContentIterator childIterator = default(ElementContentIterator);
                // The iterator yields only element children whose local name and namespace equal
                // the two atomized names. These are the step's own table entry and, for every step
                // alike, the entry at index 1, so elements in another namespace are skipped.
                childIterator.Create(node, runtime.GetAtomizedName(step), runtime.GetAtomizedName(1));
                while (childIterator.MoveNext()) {
                    // AddClone stores a copy because the iterator moves its Current on to the next
                    // child. Parents are visited in order and their children in turn, so the
                    // copies stay in document order. For example, two prescrizione elements with
                    // one sole child each give two sole nodes, the first one's first.
                    children.AddClone(childIterator.Current);
                }
            }
            nodes = children;
        }
        // The result can hold several nodes when a name repeats at any level; each caller decides
        // whether to keep them all or only the first.
        return nodes;
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sole/tipo_prescrizione
    private static XPathNavigator prescription_type(XmlQueryRuntime runtime) {
        // Steps 0, 16, 17, 43, 45 follow the names of the path in the comment above, in order.
        // XsltConvert.ToString takes the string value of the first matched node, or the empty
        // string when none matched. TextRtfConstruction then wraps that text in a result tree
        // fragment with StylesheetUri as its base URI. With two prescrizione elements, only the
        // first one's tipo_prescrizione is taken.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 43, 45)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sole/tipo_ricetta
    private static XPathNavigator prescription_tipo_ricetta(XmlQueryRuntime runtime) {
        // Shares the first four steps with prescription_type and differs only in the last index. A
        // change to the sole path therefore has to be repeated in each method that uses it.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 43, 46)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sole/condizione
    private static XPathNavigator prescription_condizione(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 43, 47)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/id_prescrizione
    private static XPathNavigator prescription_id(XmlQueryRuntime runtime) {
        // One step shorter than the sole values: index 38 is a direct child of prescrizione.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 38)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/nre
    private static XPathNavigator prescription_iup(XmlQueryRuntime runtime) {
        // The element read is nre whatever the method is called; the index 42 is what selects it.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 42)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/priorita
    private static XPathNavigator prescription_priority(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 48)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/accesso
    private static XPathNavigator tipo_accesso(XmlQueryRuntime runtime) {
        // Like priorita, accesso is read from the first prescrizione only, so a value in a later
        // prescrizione is ignored.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 49)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sole/livello_consenso
    private static XPathNavigator prescription_privacy(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 43, 50)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sole/prescrizione_standard
    private static XPathNavigator prescription_prescrizione_standard(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 43, 51)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/esenzione/codice
    private static XPathNavigator codice_esenzione(XmlQueryRuntime runtime) {
        // Index 80 is the codice entry; the same index also selects the codice of both ASL blocks
        // of the patient and of the doctor's asl further down.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 44, 80)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/esenzione/scadenza
    private static XPathNavigator scadenza_esenzione(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 44, 58)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/codice_fiscale
    private static XPathNavigator paziente_codice_fiscale(XmlQueryRuntime runtime) {
        // Patient values start with 0, 14, 15 for the assistiti/assistito chain, so with several
        // assistito elements only the first one's field is returned. Index 7 is also used for the
        // doctors' codice_fiscale, because the local name is the same.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 7)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/cognome
    private static XPathNavigator paziente_cognome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 8)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/nome
    private static XPathNavigator paziente_nome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 9)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/titolo
    private static XPathNavigator paziente_titolo(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 18)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/sesso
    private static XPathNavigator paziente_sesso(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 19)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/nascita/data
    private static XPathNavigator paziente_nascita_data(XmlQueryRuntime runtime) {
        // The nascita values add step 20 before the field, so a missing nascita element leaves all
        // three of them empty.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 20, 21)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/nascita/comune
    private static XPathNavigator paziente_nascita_comune(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 20, 22)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/nascita/codice_comune_istat
    private static XPathNavigator paziente_nascita_codice_comune_istat(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 20, 23)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/via_piazza
    private static XPathNavigator paziente_residenza_via_piazza(XmlQueryRuntime runtime) {
        // Residence fields go through 24, 25, 27. The domicilio methods further down differ only
        // in using 26 (indirizzo) in place of 27 (residenza), so both groups read the same field
        // names from sibling elements.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 28)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/numero_civico
    private static XPathNavigator paziente_residenza_numero_civico(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 29)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/comune
    private static XPathNavigator paziente_residenza_comune(XmlQueryRuntime runtime) {
        // Index 22 (comune) is the same entry used for nascita/comune.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 22)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/codice_regione
    private static XPathNavigator paziente_residenza_codice_regione(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 30)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/cap
    private static XPathNavigator paziente_residenza_cap(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 31)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/sigla_provincia
    private static XPathNavigator paziente_residenza_sigla_provincia(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 32)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/residenza/codice_comune_istat
    private static XPathNavigator paziente_residenza_codice_comune_istat(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 27, 23)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/via_piazza
    private static XPathNavigator paziente_domicilio_via_piazza(XmlQueryRuntime runtime) {
        // These methods are named domicilio but read the indirizzo element; the steps 24, 25, 26
        // decide which element is read.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 28)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/numero_civico
    private static XPathNavigator paziente_domicilio_numero_civico(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 29)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/comune
    private static XPathNavigator paziente_domicilio_comune(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 22)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/codice_regione
    private static XPathNavigator paziente_domicilio_codice_regione(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 30)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/cap
    private static XPathNavigator paziente_domicilio_cap(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 31)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/sigla_provincia
    private static XPathNavigator paziente_domicilio_sigla_provincia(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 32)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/indirizzi/indirizzo/codice_comune_istat
    private static XPathNavigator paziente_domicilio_codice_comune_istat(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 25, 26, 23)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/telefono
    private static XPathNavigator paziente_telefono(XmlQueryRuntime runtime) {
        // Contact fields sit directly under recapiti (24), one level above the address blocks.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 33)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/cellulare
    private static XPathNavigator paziente_cellulare(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 34)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/recapiti/email
    private static XPathNavigator paziente_email(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 24, 35)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/asl_assistenza/regione
    private static XPathNavigator paziente_asl_assistenza_regione(XmlQueryRuntime runtime) {
        // Index 12 (regione) and index 80 (codice) are shared with the doctor's asl block. Only
        // the step before them tells the two patient blocks apart: 36 for asl_assistenza and 37
        // for asl_appartenenza.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 36, 12)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/asl_assistenza/codice
    private static XPathNavigator paziente_asl_assistenza_codice(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 36, 80)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/asl_appartenenza/regione
    private static XPathNavigator paziente_asl_appartenenza_regione(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 37, 12)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/assistiti/assistito/asl_appartenenza/codice
    private static XPathNavigator paziente_asl_appartenenza_codice(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 14, 15, 37, 80)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/codice_fiscale
    private static XPathNavigator referring_doctor_codice_fiscale(XmlQueryRuntime runtime) {
        // Doctor values start at testata (2) and medici (5), then take medico (6) or firmatario
        // (13). The field indexes 7, 8 and 9 are the same ones used for the patient.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 7)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/cognome
    private static XPathNavigator referring_doctor_cognome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 8)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/nome
    private static XPathNavigator referring_doctor_nome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 9)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/asl/regione
    private static XPathNavigator referring_doctor_asl_regione(XmlQueryRuntime runtime) {
        // The asl values add step 11 before regione or codice.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 11, 12)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/asl/codice
    private static XPathNavigator referring_doctor_asl_codice(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 11, 80)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/medico/codice_regionale
    private static XPathNavigator referring_doctor_codice_regionale(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 6, 10)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/firmatario/codice_fiscale
    private static XPathNavigator signer_doctor_codice_fiscale(XmlQueryRuntime runtime) {
        // firmatario is read separately from medico, so a document whose signing doctor differs
        // from the prescribing one keeps both.
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 13, 7)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/firmatario/cognome
    private static XPathNavigator signer_doctor_cognome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 13, 8)), StylesheetUri);
    }
    
    // /MW_PUBL_IMPEGNATIVA/testata/medici/firmatario/nome
    private static XPathNavigator signer_doctor_nome(XmlQueryRuntime runtime) {
        return runtime.TextRtfConstruction(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 5, 13, 9)), StylesheetUri);
    }
    
    // concat(/MW_PUBL_IMPEGNATIVA/testata/data_compilazione, /MW_PUBL_IMPEGNATIVA/testata/ora_compilazione) without "-" and ":": YYYYMMDDHHMMSS
    private static XPathNavigator prescription_timestamp(XmlQueryRuntime runtime) {
        // The date (3) and time (4) strings are joined first. Translate then drops every '-' and
        // ':', because its replacement string is empty, and passes other characters through. For
        // example, 'YYYY-MM-DD' and 'HH:MM:SS' give 'YYYYMMDDHHMMSS'. If either element is
        // missing, its part is empty and the result holds only the other part.
        return runtime.TextRtfConstruction(XsltFunctions.Translate(string.Concat(XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 3)), XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 2, 4))), "-:", ""), StylesheetUri);
    }
    
    // string(/MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/opzioni/oscuramento/oscurata)
    private static string prescription_oscurata(XmlQueryRuntime runtime) {
        // Unlike the values above, this one stays a plain string and is not wrapped in a fragment;
        // an absent element gives the empty string. The path goes three levels below prescrizione,
        // through 52, 53 and 54.
        return XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 52, 53, 54));
    }
    
    // string(/MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/otto_per_regione)
    private static string prescription_otto_per_regione(XmlQueryRuntime runtime) {
        return XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 55));
    }
    
    // string(/MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/quantita_totale)
    private static string prescription_total_quantity(XmlQueryRuntime runtime) {
        // Returned in the same string form: quantita_totale stays text and is not converted to a
        // number here.
        return XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 56));
    }
    
    // string(/MW_PUBL_IMPEGNATIVA/prescrizioni/prescrizione/sintesi)
    private static string prescription_sintesi(XmlQueryRuntime runtime) {
        return XsltConvert.ToString(SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 16, 17, 57));
    }
    
    // /MW_PUBL_IMPEGNATIVA/cataloghi/catalogo/nome
    private static IList<XPathNavigator> catalogo_nome(XmlQueryRuntime runtime) {
        // Returns the whole node list rather than one string, so every catalogo's nome is kept in
        // document order. The list is empty when the document has no catalogo.
        return SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 59, 60, 9);
    }
    
    // /MW_PUBL_IMPEGNATIVA/cataloghi/catalogo/versione
    private static IList<XPathNavigator> catalogo_versione(XmlQueryRuntime runtime) {
        // The versione items line up with the nome items only when every catalogo has exactly one
        // of each; a catalogo missing one of them shifts the pairing.
        return SelectPath(runtime, runtime.ExternalContext.DefaultDataSource, 0, 59, 60, 61);
    }
    
    // Not in the input: the sending application (MSH.3) is the stylesheet parameter of this name that the calling
    // application passes (XsltArgumentList.AddParam); without one it is empty.
    private static string prescription_sending_application(XmlQueryRuntime runtime) {
        // GetParameter returns the passed value or the given empty default. Convert.ToString with
        // the invariant culture turns a non-string argument, such as a number, into text without
        // local formatting.
        return System.Convert.ToString(runtime.ExternalContext.GetParameter("prescription_sending_application", ""), System.Globalization.CultureInfo.InvariantCulture);
    }
    
    // Not in the input: the MAC address of the workstation (NTE MAC) is the stylesheet parameter of this name that the calling
    // application passes (XsltArgumentList.AddParam); without one it is empty.
    private static string prescription_mac_address(XmlQueryRuntime runtime) {
        // Read the same way as the sending application, independently of the input document.
        return System.Convert.ToString(runtime.ExternalContext.GetParameter("prescription_mac_address", ""), System.Globalization.CultureInfo.InvariantCulture);
    }
}
