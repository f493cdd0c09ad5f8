/*
 * Builds a run of sibling output elements for one prescribed drug, filling each from a search of
 * the whole input document for records whose attribute matches io_id_prescrizione_farmaco. Four
 * lookups run independently of each other. tdl becomes "S" or "N", while posologia, validitaFarm
 * and numRipetibilita copy the text of the first matching child found. durataTrattamento,
 * modalitaImpiego, preparazFarmaceutica, prescrizione1 and prescrizione2 are written empty. Each
 * lookup restarts from the document root and walks child elements by atomized names from the
 * runtime's name table, so the results don't depend on where context points.
 */
using System;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
/// <summary>
/// Writes straight into runtime.Output and returns nothing, so the caller must have an open element
/// or document that can take these elements as children. Of the parameters, only runtime, context
/// and io_id_prescrizione_farmaco are read below. The id is compared as an exact string against
/// each candidate's attribute.
/// </summary>
private static void WriteDrugDosageAndRepeats(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator context, System.Xml.XPath.XPathNavigator confezioni_quantita, System.Xml.XPath.XPathNavigator io_id_prescrizione_farmaco, System.Xml.XPath.XPathNavigator nome_equivalenza, System.Xml.XPath.XPathNavigator codice_equivalenza, System.Xml.XPath.XPathNavigator modo_farmaco_stampato, System.Xml.XPath.XPathNavigator descrizione_farmaco, System.Xml.XPath.XPathNavigator descrizione_farmaco_temp, System.Xml.XPath.XPathNavigator descrizione_farmaco_full, System.Xml.XPath.XPathNavigator codice_aic_farmaco, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator nota_prescizione) {
	// Each nesting level gets its own iterator so it keeps its position while the inner levels are
	// re-created. Inner iterators are reused by calling Create again for every parent node rather
	// than being allocated anew.
	System.Xml.Xsl.Runtime.ElementContentIterator iterator = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator1 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator2 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator1 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator3 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator4 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator2 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator5 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator6 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator3 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator7 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator8 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator4 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator9 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator10 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator5 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator11 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator12 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator6 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator13 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator14 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator15 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.Xsl.Runtime.ElementContentIterator iterator16 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	System.Xml.XPath.XPathNavigator navigator7 = null;
	System.Xml.Xsl.Runtime.ElementContentIterator iterator17 = new System.Xml.Xsl.Runtime.ElementContentIterator();
	// All elements go through this one output object. output1 to output4 below are only aliases of
	// it, so text written through any of them lands in whichever element is currently open.
	System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
	// The same eight namespace declarations are repeated on every element written here. Changing a
	// prefix or adding one means changing every block to keep the elements alike.
	output.WriteStartElementLocalName("tdl");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	// Closes the start tag so that the text written below becomes element content. The elements
	// that stay empty skip this call and go straight to WriteEndElement.
	output.StartElementContentUnchecked();
	System.Xml.Xsl.Runtime.XmlQueryOutput output1 = output;
	// Moving to the root makes the search scan the whole document, stepping from the document node
	// through children at name indices 4, 42 and 43. A matching record anywhere along that path is
	// therefore found, wherever context sits.
	navigator = SyncToNavigator(navigator, context);
	navigator.MoveToRoot();
	// Create makes the iterator walk the child elements of the given node whose local name and
	// namespace match the two atomized names. The namespace index is the same at every step.
	iterator.Create(navigator, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
	// The flag is tested in every loop condition, so once a match is recorded the outer iterators
	// stop advancing and no further records are visited.
	bool tdlFound = false;
	while (!tdlFound && iterator.MoveNext()) {
		iterator1.Create(iterator.Current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
		while (!tdlFound && iterator1.MoveNext()) {
			iterator2.Create(iterator1.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
			while (!tdlFound && iterator2.MoveNext()) {
				// navigator1 is re-pointed at each candidate before the test, since
				// MoveToAttribute below leaves it on the attribute rather than on the element.
				navigator1 = SyncToNavigator(navigator1, iterator2.Current);
				// A record qualifies only if it has the attribute at name index 28 and that value
				// equals the requested id exactly: ordinal, case-sensitive and untrimmed. Records
				// without the attribute are skipped silently.
				if (navigator1.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(navigator1.Value, io_id_prescrizione_farmaco.Value)) {
					iterator3.Create(iterator2.Current, runtime.GetAtomizedName(55), runtime.GetAtomizedName(1));
					while (iterator3.MoveNext()) {
						// Any child at index 55 whose value is exactly "true" settles the answer;
						// otherwise the search moves on to later records with the same id.
						// Example: record A with id "7" has children "false" and "True", and
						// record B with id "7" has "true". A fails because "True" differs in case,
						// B succeeds, giving "S".
						if (string.Equals(iterator3.Current.Value, "true")) {
							tdlFound = true;
							// break leaves only this innermost loop. The outer loops see tdlFound
							// and stop at their next condition check.
							break;
						}
					}
				}
			}
		}
	}
	// Every other outcome yields "N", including the case where no record matches the id at all, so
	// tdl is never empty.
	output1.WriteStringUnchecked(tdlFound ? "S" : "N");
	output.WriteEndElement();
	output.WriteStartElementLocalName("posologia");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.StartElementContentUnchecked();
	System.Xml.Xsl.Runtime.XmlQueryOutput output2 = output;
	navigator2 = SyncToNavigator(navigator2, context);
	navigator2.MoveToRoot();
	iterator4.Create(navigator2, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
	// Stays empty when no record matches, and an empty posologia element is still written.
	string posologia = "";
	bool posologiaFound = false;
	while (!posologiaFound && iterator4.MoveNext()) {
		iterator5.Create(iterator4.Current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
		while (!posologiaFound && iterator5.MoveNext()) {
			iterator6.Create(iterator5.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
			while (!posologiaFound && iterator6.MoveNext()) {
				navigator3 = SyncToNavigator(navigator3, iterator6.Current);
				if (navigator3.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(navigator3.Value, io_id_prescrizione_farmaco.Value)) {
					iterator7.Create(iterator6.Current, runtime.GetAtomizedName(54), runtime.GetAtomizedName(1));
					// Only the first child at index 54 is read. A matching record without that
					// child leaves posologiaFound false, so the search goes on to the next record
					// with the same id instead of stopping with an empty value.
					if (iterator7.MoveNext()) {
						// Value is the XPath string value, which is the concatenated text of the
						// child and all its descendants.
						posologia = iterator7.Current.Value;
						posologiaFound = true;
					}
				}
			}
		}
	}
	// Written as found, with no trimming or formatting.
	output2.WriteStringUnchecked(posologia);
	output.WriteEndElement();
	// This element and the next two are always emitted with no content, whatever the input holds.
	output.WriteStartElementLocalName("durataTrattamento");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.WriteEndElement();
	output.WriteStartElementLocalName("modalitaImpiego");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.WriteEndElement();
	output.WriteStartElementLocalName("preparazFarmaceutica");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.WriteEndElement();
	output.WriteStartElementLocalName("validitaFarm");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.StartElementContentUnchecked();
	System.Xml.Xsl.Runtime.XmlQueryOutput output3 = output;
	navigator4 = SyncToNavigator(navigator4, context);
	navigator4.MoveToRoot();
	iterator8.Create(navigator4, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
	// Follows the same pattern as posologia but reads the first child at index 56 of the first
	// matching record that has one. The result is "" when nothing matches.
	string validitaFarm = "";
	bool validitaFound = false;
	while (!validitaFound && iterator8.MoveNext()) {
		iterator9.Create(iterator8.Current, runtime.GetAtomizedName(42), runtime.GetAtomizedName(1));
		while (!validitaFound && iterator9.MoveNext()) {
			iterator10.Create(iterator9.Current, runtime.GetAtomizedName(43), runtime.GetAtomizedName(1));
			while (!validitaFound && iterator10.MoveNext()) {
				navigator5 = SyncToNavigator(navigator5, iterator10.Current);
				if (navigator5.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(navigator5.Value, io_id_prescrizione_farmaco.Value)) {
					// The match test above is repeated in full for this lookup rather than shared,
					// so any change to how records are matched has to be made in all four
					// searches.
					iterator11.Create(iterator10.Current, runtime.GetAtomizedName(56), runtime.GetAtomizedName(1));
					if (iterator11.MoveNext()) {
						validitaFarm = iterator11.Current.Value;
						validitaFound = true;
					}
				}
			}
		}
	}
	output3.WriteStringUnchecked(validitaFarm);
	output.WriteEndElement();
	output.WriteStartElementLocalName("numRipetibilita");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.StartElementContentUnchecked();
	System.Xml.Xsl.Runtime.XmlQueryOutput output4 = output;
	navigator6 = SyncToNavigator(navigator6, context);
	navigator6.MoveToRoot();
	// Unlike the other lookups, this one descends five levels through children at indices 10, 11,
	// 50 and 51 and matches the id at the deepest level. It therefore reads a different part of
	// the input than the records used for tdl, posologia and validitaFarm.
	iterator12.Create(navigator6, runtime.GetAtomizedName(4), runtime.GetAtomizedName(1));
	string numRipetibilita = "";
	bool ripetibilitaFound = false;
	while (!ripetibilitaFound && iterator12.MoveNext()) {
		iterator13.Create(iterator12.Current, runtime.GetAtomizedName(10), runtime.GetAtomizedName(1));
		while (!ripetibilitaFound && iterator13.MoveNext()) {
			iterator14.Create(iterator13.Current, runtime.GetAtomizedName(11), runtime.GetAtomizedName(1));
			while (!ripetibilitaFound && iterator14.MoveNext()) {
				iterator15.Create(iterator14.Current, runtime.GetAtomizedName(50), runtime.GetAtomizedName(1));
				while (!ripetibilitaFound && iterator15.MoveNext()) {
					iterator16.Create(iterator15.Current, runtime.GetAtomizedName(51), runtime.GetAtomizedName(1));
					while (!ripetibilitaFound && iterator16.MoveNext()) {
						navigator7 = SyncToNavigator(navigator7, iterator16.Current);
						// Uses the same attribute index 28 and the same exact comparison as the
						// other lookups, so one id links both parts of the document.
						if (navigator7.MoveToAttribute(runtime.GetAtomizedName(28), runtime.GetAtomizedName(1)) && string.Equals(navigator7.Value, io_id_prescrizione_farmaco.Value)) {
							iterator17.Create(iterator16.Current, runtime.GetAtomizedName(57), runtime.GetAtomizedName(1));
							// If the matching element lacks a child at index 57, the flag stays
							// false and later elements with the same id are still examined.
							if (iterator17.MoveNext()) {
								numRipetibilita = iterator17.Current.Value;
								ripetibilitaFound = true;
							}
						}
					}
				}
			}
		}
	}
	// Written as found, with no check that it is numeric. It is an empty string when no matching
	// element has a child at index 57.
	output4.WriteStringUnchecked(numRipetibilita);
	output.WriteEndElement();
	// Both closing elements are written empty, like durataTrattamento, and end the sequence of
	// elements this method adds.
	output.WriteStartElementLocalName("prescrizione1");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.WriteEndElement();
	output.WriteStartElementLocalName("prescrizione2");
	output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
	output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
	output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
	output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
	output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
	output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
	output.WriteNamespaceDeclarationUnchecked("tool", "http://www.vendor.example/xslt-tools");
	output.WriteNamespaceDeclarationUnchecked("my", "my:my");
	output.WriteEndElement();
}
}
