#pragma warning disable 1591

using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Xsl.Runtime;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017
{
	/// <summary>
	/// Writes the patient's home number, town id, postcode and province, then the doctor's street,
	/// number and town id, as sibling elements in this fixed order, and then hands the same context
	/// and values on to WriteWhiteDoctorDetails. Every element is always written, even when the source has no value for
	/// it.
	/// </summary>
	private static void WriteWhiteDomicileAndDoctorAddress(XmlQueryRuntime runtime, XPathNavigator contextNode, XPathNavigator nota_prescizione, XPathNavigator codice_motivo_per_non_sostituibile, XPathNavigator quesito_diagnostico, XPathNavigator quesito, XPathNavigator tipologia_della_ricetta_siss, XPathNavigator tipologia_della_ricetta_mw, XPathNavigator id_prescrizione)
	{
		// There is one iterator per path step. Each is a struct that Create sets up again from
		// scratch, so every section can reuse all six without carrying a position over from the
		// section before.
		ElementContentIterator iterLevel1 = default(ElementContentIterator);
		ElementContentIterator iterLevel2 = default(ElementContentIterator);
		ElementContentIterator iterLevel3 = default(ElementContentIterator);
		ElementContentIterator iterLevel4 = default(ElementContentIterator);
		ElementContentIterator iterLevel5 = default(ElementContentIterator);
		ElementContentIterator iterLevel6 = default(ElementContentIterator);
		// Every write goes to this one writer, so elements come out in exactly the order of the
		// sections below. Moving a section moves its element in the result.
		XmlQueryOutput output = runtime.Output;

		// This section writes the domicile number. Steps 17, 18, 19, 25 and 26 lead from the
		// context node down to the level-5 elements, and step 29 picks the value. The four
		// domicile sections differ only in that last step.
		output.WriteStartElementLocalName("civicoDomicilioCittadino");
		// All eight declarations must come before StartElementContentUnchecked. They are repeated
		// on every element, so each sibling carries the full set of prefixes on its own.
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		// This closes the start tag. From here on, anything written becomes the content of the
		// open element.
		output.StartElementContentUnchecked();
		// The variable stays null until a match is found. The null test in every loop header makes
		// the whole search end at the first match instead of running on to the last one.
		string civicoDomicilio = null;
		// Each Create selects the child elements of the given node by local name and namespace,
		// both looked up in the runtime's atomized name table by index. Index 1 supplies the
		// namespace for every step in this file.
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
		// The search runs depth first in document order. Suppose there are two level-1 children
		// and only the second leads to a value. The first is walked completely and yields nothing,
		// then the second supplies the value.
		while (civicoDomicilio == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
			while (civicoDomicilio == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
				while (civicoDomicilio == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (civicoDomicilio == null && iterLevel4.MoveNext())
					{
						// Each level restarts from the current node of the level above. Reaching a
						// new level-4 element therefore starts a fresh scan of the level-5
						// elements beneath it.
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (civicoDomicilio == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
							// Only the first matching child of each level-5 element is read. If
							// that child's text is empty, the variable becomes an empty string
							// rather than null, so the search still stops there and later
							// candidates are ignored.
							if (iterLevel6.MoveNext())
							{
								// Value is the joined text of the element and all its descendants,
								// so any markup inside the matched element is flattened into one
								// string.
								civicoDomicilio = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		// If nothing matches anywhere along the path, null becomes an empty string. Domicile text
		// is written exactly as found, including any surrounding whitespace.
		output.WriteStringUnchecked(civicoDomicilio ?? "");
		output.WriteEndElement();

		// This section writes the domicile town id. It uses the same five leading steps as the
		// domicile number, with final step 30.
		output.WriteStartElementLocalName("idComuneDomicilioCittadino");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		string idComuneDomicilio = null;
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
		while (idComuneDomicilio == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
			while (idComuneDomicilio == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
				while (idComuneDomicilio == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (idComuneDomicilio == null && iterLevel4.MoveNext())
					{
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (idComuneDomicilio == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
							if (iterLevel6.MoveNext())
							{
								idComuneDomicilio = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		output.WriteStringUnchecked(idComuneDomicilio ?? "");
		output.WriteEndElement();

		// This section writes the domicile postcode, with final step 31. The value is copied as a
		// string, so leading zeros in the source are kept.
		output.WriteStartElementLocalName("CAPDomicilioCittadino");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		string capDomicilio = null;
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
		while (capDomicilio == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
			while (capDomicilio == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
				while (capDomicilio == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (capDomicilio == null && iterLevel4.MoveNext())
					{
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (capDomicilio == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
							if (iterLevel6.MoveNext())
							{
								capDomicilio = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		output.WriteStringUnchecked(capDomicilio ?? "");
		output.WriteEndElement();

		// This section writes the domicile province, with final step 32. It is written
		// unnormalized, like the other domicile fields.
		output.WriteStartElementLocalName("provinciaDomicilioCittadino");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		string provinciaDomicilio = null;
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
		while (provinciaDomicilio == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
			while (provinciaDomicilio == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
				while (provinciaDomicilio == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (provinciaDomicilio == null && iterLevel4.MoveNext())
					{
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (provinciaDomicilio == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
							if (iterLevel6.MoveNext())
							{
								provinciaDomicilio = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		output.WriteStringUnchecked(provinciaDomicilio ?? "");
		output.WriteEndElement();

		// This section writes the doctor's street. Its path is 5, 33, 34, then the same 25 and 26
		// used for the domicile, ending with step 27.
		output.WriteStartElementLocalName("indirizzoMedico");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		string indirizzoMedico = null;
		// Step 5 replaces 17 as the first step, so the doctor's values come from a different
		// branch under the context node than the patient's.
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
		while (indirizzoMedico == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
			while (indirizzoMedico == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
				while (indirizzoMedico == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (indirizzoMedico == null && iterLevel4.MoveNext())
					{
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (indirizzoMedico == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
							if (iterLevel6.MoveNext())
							{
								indirizzoMedico = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		// Unlike the domicile fields, the street passes through normalize-space. Leading and
		// trailing whitespace is dropped and inner runs collapse to one space, so "  Via   Roma "
		// is written as "Via Roma". A missing value still gives an empty element.
		output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(indirizzoMedico ?? ""));
		output.WriteEndElement();

		// The doctor's number ends in step 29, the same last step as the domicile number. Because
		// it sits under the doctor's branch, the two values can differ.
		output.WriteStartElementLocalName("civicoMedico");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		string civicoMedico = null;
		iterLevel1.Create(contextNode, runtime.GetAtomizedName(5), runtime.GetAtomizedName(1));
		while (civicoMedico == null && iterLevel1.MoveNext())
		{
			iterLevel2.Create(iterLevel1.Current, runtime.GetAtomizedName(33), runtime.GetAtomizedName(1));
			while (civicoMedico == null && iterLevel2.MoveNext())
			{
				iterLevel3.Create(iterLevel2.Current, runtime.GetAtomizedName(34), runtime.GetAtomizedName(1));
				while (civicoMedico == null && iterLevel3.MoveNext())
				{
					iterLevel4.Create(iterLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
					while (civicoMedico == null && iterLevel4.MoveNext())
					{
						iterLevel5.Create(iterLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
						while (civicoMedico == null && iterLevel5.MoveNext())
						{
							iterLevel6.Create(iterLevel5.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
							if (iterLevel6.MoveNext())
							{
								civicoMedico = iterLevel6.Current.Value;
							}
						}
					}
				}
			}
		}
		// The number is normalized like the street. A source value made only of spaces ends up as
		// an empty element.
		output.WriteStringUnchecked(XsltFunctions.NormalizeSpace(civicoMedico ?? ""));
		output.WriteEndElement();

		// The doctor's town id is never read from the source, so the context node has no effect on
		// this element.
		output.WriteStartElementLocalName("idComuneMedico");
		output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2021-01/registraPrescrizioniBianche/");
		output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
		output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
		output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
		output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
		output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
		output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
		output.WriteNamespaceDeclarationUnchecked("my", "my:my");
		output.StartElementContentUnchecked();
		// This is a literal string written on every call. Because it is text, the leading zero is
		// kept exactly as written.
		output.WriteStringUnchecked("015146");
		// The element is closed before the call. That makes the elements written by
		// WriteWhiteDoctorDetails siblings of these ones instead of children of idComuneMedico.
		output.WriteEndElement();
		// The last seven values are passed in the reverse of the order WriteWhiteDomicileAndDoctorAddress receives them, starting
		// with id_prescrizione. Any change to either parameter list must keep this mapping in step
		// with WriteWhiteDoctorDetails.
		WriteWhiteDoctorDetails(runtime, contextNode, id_prescrizione, tipologia_della_ricetta_mw, tipologia_della_ricetta_siss, quesito, quesito_diagnostico, codice_motivo_per_non_sostituibile, nota_prescizione);
	}
}

#pragma warning restore 1591
