/*
 * Emits an HL7 v3 entry holding a request observation for each row found two element levels below
 * the context node, numbered in document order. WriteSpecialistEntries reads each row's code,
 * description, quantity, linked problem and access type, turning every value into a text navigator
 * with TextRtfConstruction. It then opens the entry and observation and writes code, priority and
 * repeatNumber. WriteReasonAndAccessType writes the rest of the observation through
 * WriteDiagnosisReason and WriteAccessTypeRelationship, and both elements are closed only after it
 * returns. WritePriorityCode writes the optional priorityCode from four document-level parameters,
 * and all output goes through runtime.Output.
 */
using System;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Xsl.Runtime;
using System.Xml.Schema;

public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX {

	/// <summary>
	/// Writes one HL7 entry/observation pair for each second-level row under the context node,
	/// numbering rows across all outer groups. It returns nothing; all output goes to
	/// runtime.Output, and every remaining parameter is passed unchanged to WriteReasonAndAccessType for the rest of the
	/// entry.
	/// </summary>
	private static void WriteSpecialistEntries(XmlQueryRuntime runtime, XPathNavigator context, XPathNavigator assistito_asl, XPathNavigator assistito_provincia, XPathNavigator codice_regione_di_convenzione, XPathNavigator codice_asl_di_convenzione, XPathNavigator nome_regione, XPathNavigator id_univoco_del_documento, XPathNavigator id_univoco_delle_revisioni, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator catalogo_accertamenti_nome, XPathNavigator catalogo_accertamenti_versione, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator confidentiality_code, XPathNavigator data_compilazione, XPathNavigator ora_compilazione, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator medico_codice_regionale_mmg, XPathNavigator medico_codice_fiscale, XPathNavigator referring_doctor_contratto, XPathNavigator code_specializzazione, XPathNavigator code_specializzazione_displayname, XPathNavigator titolare_codice_fiscale, XPathNavigator tipo_impegnativa, XPathNavigator sintesi, XPathNavigator motivo, XPathNavigator DescrizioneDiagnosi, XPathNavigator CodDiagnosi, XPathNavigator tipo_di_prescrizione, XPathNavigator assistito_regione, XPathNavigator barcode, XPathNavigator riquadro_numero_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator descrizione_mw_esenzione, XPathNavigator otto_per_regione, XPathNavigator codice_regionale_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_esenzione, XPathNavigator codesystem_esenzione)
	{
		// Base URI handed to every TextRtfConstruction call, so each constructed text node carries
		// the same one; nothing in this code writes it to the output.
		const string baseUri = "file:///c:/My_Projects_GIT/millecommons/Eu.Teltaza.MilleCommons.Utility/Sources/MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX.xsl";

		// These navigators are declared once, outside the row loop, and passed back to
		// SyncToNavigator each time a lookup needs one. Each lookup keeps its own navigator, which
		// it then moves with MoveToParent or MoveToAttribute, so the position left by one lookup
		// is not where another one starts.
		XPathNavigator idAttributeNav = null;
		XPathNavigator valueParentNav = null;
		XPathNavigator valueGrandParentNav = null;
		XPathNavigator valueItemNav = null;
		XPathNavigator countParentNav = null;
		XPathNavigator countGrandParentNav = null;
		XPathNavigator countItemNav = null;
		XPathNavigator singleParentNav = null;
		XPathNavigator singleGrandParentNav = null;
		XPathNavigator singleItemNav = null;
		XPathNavigator packageParentNav = null;
		XPathNavigator packageGrandParentNav = null;
		XPathNavigator packageItemNav = null;
		XPathNavigator problemIdAttributeNav = null;
		XPathNavigator problemParentNav = null;
		XPathNavigator problemGrandParentNav = null;
		XPathNavigator problemItemNav = null;

		// Cached once for the whole call; every write in the loop, including the two closing
		// WriteEndElement calls, goes through this writer, while WritePriorityCode reads
		// runtime.Output itself.
		XmlQueryOutput output = runtime.Output;
		// Running row number. It is declared outside both loops, so it keeps counting across outer
		// groups: two groups with two and three rows number their rows 1 to 5, not 1, 2 and 1, 2,
		// 3.
		int position = 0;
		ElementContentIterator outerIter = default(ElementContentIterator);
		// Outer loop over the context node's child elements matching atomized name 23 (namespace
		// index 1); each is a group whose rows the inner loop reads. With no such children, no
		// entry is written at all.
		outerIter.Create(context, runtime.GetAtomizedName(23), runtime.GetAtomizedName(1));
		while (outerIter.MoveNext())
		{
			ElementContentIterator rowIter = default(ElementContentIterator);
			// Rows are the group's children matching atomized name 24. No row is skipped: each one
			// produces exactly one entry element, whatever data it lacks.
			rowIter.Create(outerIter.Current, runtime.GetAtomizedName(24), runtime.GetAtomizedName(1));
			while (rowIter.MoveNext())
			{
				XPathNavigator row = rowIter.Current;
				position++;
				// The counter goes through a double and the XPath number-to-string rule, so 1
				// becomes "1" with no decimal part.
				XPathNavigator indexNav = runtime.TextRtfConstruction(XsltConvert.ToString(XsltConvert.ToDouble(position)), baseUri);
				// The reference value written into originalText: for row 3 it is "prest_3". It is
				// built from indexNav's text, so both always carry the same number.
				XPathNavigator refNav = runtime.TextRtfConstruction(string.Concat("prest_", indexNav.Value), baseUri);

				ElementContentIterator nomenclatureIter = default(ElementContentIterator);
				nomenclatureIter.Create(row, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
				string nomenclatureCode;
				// An absent or empty nomenclature code child becomes "NC", so the translation code
				// attribute is never written empty.
				if ((!nomenclatureIter.MoveNext() ? "" : nomenclatureIter.Current.Value).Length > 0)
				{
					// Re-reads the same first child that the test just read, so the code is its
					// exact value; a whitespace-only value has a length above zero and is kept as
					// it is.
					ElementContentIterator nomenclatureValueIter = default(ElementContentIterator);
					nomenclatureValueIter.Create(row, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
					nomenclatureCode = !nomenclatureValueIter.MoveNext() ? "" : nomenclatureValueIter.Current.Value;
				}
				else
				{
					nomenclatureCode = "NC";
				}
				XPathNavigator nomenclatureCodeNav = runtime.TextRtfConstruction(nomenclatureCode, baseUri);

				// firstCode is the value of the first child matching name 81, found by scanning
				// the row's children matching name 80 in order. Groups without such a child are
				// passed over. Only that first child is used, even if its value is empty and a
				// later group has a filled one.
				string firstCode = "";
				ElementContentIterator codeGroupIter = default(ElementContentIterator);
				codeGroupIter.Create(row, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
				while (codeGroupIter.MoveNext())
				{
					ElementContentIterator codeIter = default(ElementContentIterator);
					codeIter.Create(codeGroupIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
					if (codeIter.MoveNext())
					{
						firstCode = codeIter.Current.Value;
						break;
					}
				}
				string code = "";
				// The scan is repeated only when firstCode is non-empty, and it stops at the same
				// first child, so code ends up equal to firstCode. When firstCode is empty, code
				// stays "" and the code attribute is written empty.
				if (firstCode.Length > 0)
				{
					ElementContentIterator codeValueGroupIter = default(ElementContentIterator);
					codeValueGroupIter.Create(row, runtime.GetAtomizedName(80), runtime.GetAtomizedName(1));
					while (codeValueGroupIter.MoveNext())
					{
						ElementContentIterator codeValueIter = default(ElementContentIterator);
						codeValueIter.Create(codeValueGroupIter.Current, runtime.GetAtomizedName(81), runtime.GetAtomizedName(1));
						if (codeValueIter.MoveNext())
						{
							code = codeValueIter.Current.Value;
							break;
						}
					}
				}
				XPathNavigator codeNav = runtime.TextRtfConstruction(code, baseUri);

				// The displayName comes from the row's first child matching name 73, or "" when
				// the row has none.
				ElementContentIterator descriptionIter = default(ElementContentIterator);
				descriptionIter.Create(row, runtime.GetAtomizedName(73), runtime.GetAtomizedName(1));
				XPathNavigator descriptionNav = runtime.TextRtfConstruction(!descriptionIter.MoveNext() ? "" : descriptionIter.Current.Value, baseUri);

				// The row's attribute 78 is its id. The linked lookups below compare it, as a
				// string, with the same attribute on candidate items.
				idAttributeNav = SyncToNavigator(idAttributeNav, row);
				XPathNavigator idNav = runtime.TextRtfConstruction(!idAttributeNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) ? "" : idAttributeNav.Value, baseUri);

				// Finds the linked item for this row. Because rows sit two child levels below the
				// context node, the row's grandparent is the context node itself, so both
				// MoveToParent calls succeed. From there the walk goes through children 7, then 8,
				// then 76, then 77, and takes child 79 of the first item 77 whose attribute 78
				// equals the row id. No match leaves "".
				string linkedValue = "";
				valueParentNav = SyncToNavigator(valueParentNav, row);
				if (valueParentNav.MoveToParent())
				{
					valueGrandParentNav = SyncToNavigator(valueGrandParentNav, valueParentNav);
					if (valueGrandParentNav.MoveToParent())
					{
						// found is checked at every loop level, so once a value is taken, all four
						// nested loops end without reading further items.
						bool found = false;
						ElementContentIterator iter7 = default(ElementContentIterator);
						iter7.Create(valueGrandParentNav, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
						while (!found && iter7.MoveNext())
						{
							ElementContentIterator iter8 = default(ElementContentIterator);
							iter8.Create(iter7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
							while (!found && iter8.MoveNext())
							{
								ElementContentIterator iter76 = default(ElementContentIterator);
								iter76.Create(iter8.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
								while (!found && iter76.MoveNext())
								{
									ElementContentIterator iter77 = default(ElementContentIterator);
									iter77.Create(iter76.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
									while (!found && iter77.MoveNext())
									{
										valueItemNav = SyncToNavigator(valueItemNav, iter77.Current);
										// Compares string values. A row whose id is "" matches an
										// item whose attribute 78 exists with an empty value, but
										// never an item without the attribute, because
										// MoveToAttribute fails first.
										if (valueItemNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(valueItemNav.Value, idNav.Value))
										{
											ElementContentIterator iter79 = default(ElementContentIterator);
											iter79.Create(iter77.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
											// An item that matches the id but has no child 79 does
											// not set found, so the search goes on and a later
											// matching item can supply the value.
											if (iter79.MoveNext())
											{
												linkedValue = iter79.Current.Value;
												found = true;
											}
										}
									}
								}
							}
						}
					}
				}
				XPathNavigator linkedValueNav = runtime.TextRtfConstruction(linkedValue, baseUri);

				// Same walk and id match as linkedValue, but it takes child 84. The two searches
				// run on their own, so linkedValue and linkedCount can come from different items
				// when one matching item lacks child 79 or 84.
				string linkedCount = "";
				countParentNav = SyncToNavigator(countParentNav, row);
				if (countParentNav.MoveToParent())
				{
					countGrandParentNav = SyncToNavigator(countGrandParentNav, countParentNav);
					if (countGrandParentNav.MoveToParent())
					{
						bool found = false;
						ElementContentIterator iter7 = default(ElementContentIterator);
						iter7.Create(countGrandParentNav, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
						while (!found && iter7.MoveNext())
						{
							ElementContentIterator iter8 = default(ElementContentIterator);
							iter8.Create(iter7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
							while (!found && iter8.MoveNext())
							{
								ElementContentIterator iter76 = default(ElementContentIterator);
								iter76.Create(iter8.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
								while (!found && iter76.MoveNext())
								{
									ElementContentIterator iter77 = default(ElementContentIterator);
									iter77.Create(iter76.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
									while (!found && iter77.MoveNext())
									{
										countItemNav = SyncToNavigator(countItemNav, iter77.Current);
										if (countItemNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(countItemNav.Value, idNav.Value))
										{
											ElementContentIterator iter84 = default(ElementContentIterator);
											iter84.Create(iter77.Current, runtime.GetAtomizedName(84), runtime.GetAtomizedName(1));
											if (iter84.MoveNext())
											{
												linkedCount = iter84.Current.Value;
												found = true;
											}
										}
									}
								}
							}
						}
					}
				}
				XPathNavigator linkedCountNav = runtime.TextRtfConstruction(linkedCount, baseUri);

				// quantity becomes repeatNumber's value. The type test looks at all the row's
				// children matching name 85 and is true if any of them equals "N" exactly,
				// case-sensitive. "N" wins over "G" and "C" when a row has several such children.
				string quantity = "";
				bool typeN = false;
				ElementContentIterator typeNIter = default(ElementContentIterator);
				typeNIter.Create(row, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
				while (typeNIter.MoveNext())
				{
					if (string.Equals(typeNIter.Current.Value, "N"))
					{
						typeN = true;
						break;
					}
				}
				// Type "N": the row's first child 87 is taken as written, with no arithmetic; an
				// absent child gives "".
				if (typeN)
				{
					ElementContentIterator totalIter = default(ElementContentIterator);
					totalIter.Create(row, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
					quantity = !totalIter.MoveNext() ? "" : totalIter.Current.Value;
				}
				else
				{
					// resolved records that a "G" or "C" branch found a size child above zero.
					// While it stays false, control moves to the next type test and finally to the
					// packaged fallback, so a "G" row with no positive size is still tried as "C"
					// and then by the fallback.
					bool resolved = false;

					bool typeG = false;
					ElementContentIterator typeGIter = default(ElementContentIterator);
					typeGIter.Create(row, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
					while (typeGIter.MoveNext())
					{
						if (string.Equals(typeGIter.Current.Value, "G"))
						{
							typeG = true;
							break;
						}
					}
					if (typeG)
					{
						ElementContentIterator sizeIter = default(ElementContentIterator);
						sizeIter.Create(row, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
						// Scans the row's children matching name 86 for the first whose value, as
						// a number, is above zero. A non-numeric value becomes NaN, which fails
						// the test and is skipped like zero or a negative value.
						while (sizeIter.MoveNext())
						{
							if (!(XsltConvert.ToDouble(sizeIter.Current.Value) > 0d))
							{
								continue;
							}
							// A linked count above zero makes the linked value the quantity,
							// unchanged. An empty or non-numeric linkedCount converts to NaN,
							// which is not above zero, so the computed branch runs.
							if (XsltConvert.ToDouble(linkedCountNav.Value) > 0d)
							{
								quantity = linkedValueNav.Value;
							}
							else
							{
								ElementContentIterator totalIter = default(ElementContentIterator);
								totalIter.Create(row, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
								double total = XsltConvert.ToDouble(!totalIter.MoveNext() ? "" : totalIter.Current.Value);
								ElementContentIterator divisorIter = default(ElementContentIterator);
								divisorIter.Create(row, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
								// Rounds up: a total of 10 and a size of 3 give 10/3 = 3.33,
								// ceiling 4, written "4". The divisor is read again from the row's
								// first child 86, which need not be the child the loop stopped at.
								// A divisor of zero gives Infinity and a missing total gives NaN;
								// each is written in its XPath string form.
								quantity = XsltConvert.ToString(Math.Ceiling(total / XsltConvert.ToDouble(!divisorIter.MoveNext() ? "" : divisorIter.Current.Value)));
							}
							resolved = true;
							break;
						}
					}

					if (!resolved)
					{
						// Type "C" is tried only when "G" did not resolve, either because no child
						// equals "G" or because none of the size children was above zero.
						bool typeC = false;
						ElementContentIterator typeCIter = default(ElementContentIterator);
						typeCIter.Create(row, runtime.GetAtomizedName(85), runtime.GetAtomizedName(1));
						while (typeCIter.MoveNext())
						{
							if (string.Equals(typeCIter.Current.Value, "C"))
							{
								typeC = true;
								break;
							}
						}
						if (typeC)
						{
							ElementContentIterator sizeIter = default(ElementContentIterator);
							sizeIter.Create(row, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
							while (sizeIter.MoveNext())
							{
								if (!(XsltConvert.ToDouble(sizeIter.Current.Value) > 0d))
								{
									continue;
								}
								if (XsltConvert.ToDouble(linkedCountNav.Value) > 0d)
								{
									quantity = linkedValueNav.Value;
								}
								else
								{
									ElementContentIterator totalIter = default(ElementContentIterator);
									totalIter.Create(row, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
									double total = XsltConvert.ToDouble(!totalIter.MoveNext() ? "" : totalIter.Current.Value);
									ElementContentIterator divisorIter = default(ElementContentIterator);
									divisorIter.Create(row, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
									// Type "C": whole packages plus leftover units. With a total
									// of 10 and a size of 3, floor(10/3) = 3 and 10 % 3 = 1, so
									// quantity is "4"; a total of 9 gives 3 + 0 = "3". The %
									// operator binds tighter than +, so only the remainder is
									// taken modulo the size.
									double packages = Math.Floor(total / XsltConvert.ToDouble(!divisorIter.MoveNext() ? "" : divisorIter.Current.Value));
									ElementContentIterator remainderTotalIter = default(ElementContentIterator);
									remainderTotalIter.Create(row, runtime.GetAtomizedName(87), runtime.GetAtomizedName(1));
									double remainderTotal = XsltConvert.ToDouble(!remainderTotalIter.MoveNext() ? "" : remainderTotalIter.Current.Value);
									ElementContentIterator remainderDivisorIter = default(ElementContentIterator);
									remainderDivisorIter.Create(row, runtime.GetAtomizedName(86), runtime.GetAtomizedName(1));
									// Total and size are read again from the first children 87 and
									// 86. C# % on doubles keeps the sign of the dividend, and a
									// size of zero makes the remainder NaN, which makes the sum
									// NaN too.
									quantity = XsltConvert.ToString(packages + remainderTotal % XsltConvert.ToDouble(!remainderDivisorIter.MoveNext() ? "" : remainderDivisorIter.Current.Value));
								}
								resolved = true;
								break;
							}
						}
					}

					if (!resolved)
					{
						// Fallback for when no type branch produced a quantity. The row counts as
						// packaged only if some child matching name 88 is exactly "true"; "True"
						// or "1" count as not packaged.
						bool packaged = false;
						ElementContentIterator packagedIter = default(ElementContentIterator);
						packagedIter.Create(row, runtime.GetAtomizedName(88), runtime.GetAtomizedName(1));
						while (packagedIter.MoveNext())
						{
							if (string.Equals(packagedIter.Current.Value, "true"))
							{
								packaged = true;
								break;
							}
						}
						if (!packaged)
						{
							quantity = "";
							// Not packaged: the same walk as linkedValue (children 7, 8, 76, 77),
							// taking child 79 of the first item whose attribute 78 matches the row
							// id. The result therefore equals linkedValue, and with no match the
							// quantity stays "".
							singleParentNav = SyncToNavigator(singleParentNav, row);
							if (singleParentNav.MoveToParent())
							{
								singleGrandParentNav = SyncToNavigator(singleGrandParentNav, singleParentNav);
								if (singleGrandParentNav.MoveToParent())
								{
									bool found = false;
									ElementContentIterator iter7 = default(ElementContentIterator);
									iter7.Create(singleGrandParentNav, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
									while (!found && iter7.MoveNext())
									{
										ElementContentIterator iter8 = default(ElementContentIterator);
										iter8.Create(iter7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
										while (!found && iter8.MoveNext())
										{
											ElementContentIterator iter76 = default(ElementContentIterator);
											iter76.Create(iter8.Current, runtime.GetAtomizedName(76), runtime.GetAtomizedName(1));
											while (!found && iter76.MoveNext())
											{
												ElementContentIterator iter77 = default(ElementContentIterator);
												iter77.Create(iter76.Current, runtime.GetAtomizedName(77), runtime.GetAtomizedName(1));
												while (!found && iter77.MoveNext())
												{
													singleItemNav = SyncToNavigator(singleItemNav, iter77.Current);
													if (singleItemNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(singleItemNav.Value, idNav.Value))
													{
														ElementContentIterator iter79 = default(ElementContentIterator);
														iter79.Create(iter77.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
														if (iter79.MoveNext())
														{
															quantity = iter79.Current.Value;
															found = true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							quantity = "";
							// Packaged: the same shape of walk, but through children 89 and 90
							// below 8 instead of 76 and 77. It still matches attribute 78 against
							// the row id and takes child 79 of the first match that has one.
							packageParentNav = SyncToNavigator(packageParentNav, row);
							if (packageParentNav.MoveToParent())
							{
								packageGrandParentNav = SyncToNavigator(packageGrandParentNav, packageParentNav);
								if (packageGrandParentNav.MoveToParent())
								{
									bool found = false;
									ElementContentIterator iter7 = default(ElementContentIterator);
									iter7.Create(packageGrandParentNav, runtime.GetAtomizedName(7), runtime.GetAtomizedName(1));
									while (!found && iter7.MoveNext())
									{
										ElementContentIterator iter8 = default(ElementContentIterator);
										iter8.Create(iter7.Current, runtime.GetAtomizedName(8), runtime.GetAtomizedName(1));
										while (!found && iter8.MoveNext())
										{
											ElementContentIterator iter89 = default(ElementContentIterator);
											iter89.Create(iter8.Current, runtime.GetAtomizedName(89), runtime.GetAtomizedName(1));
											while (!found && iter89.MoveNext())
											{
												ElementContentIterator iter90 = default(ElementContentIterator);
												iter90.Create(iter89.Current, runtime.GetAtomizedName(90), runtime.GetAtomizedName(1));
												while (!found && iter90.MoveNext())
												{
													packageItemNav = SyncToNavigator(packageItemNav, iter90.Current);
													if (packageItemNav.MoveToAttribute(runtime.GetAtomizedName(78), runtime.GetAtomizedName(1)) && string.Equals(packageItemNav.Value, idNav.Value))
													{
														ElementContentIterator iter79 = default(ElementContentIterator);
														iter79.Create(iter90.Current, runtime.GetAtomizedName(79), runtime.GetAtomizedName(1));
														if (iter79.MoveNext())
														{
															quantity = iter79.Current.Value;
															found = true;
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
				}
				// quantity may be "" when nothing matched; the repeatNumber value attribute is
				// then written empty.
				XPathNavigator quantityNav = runtime.TextRtfConstruction(quantity, baseUri);

				// The row's attribute 82, or "" when it is absent; it is matched against the same
				// attribute on the items searched below.
				problemIdAttributeNav = SyncToNavigator(problemIdAttributeNav, row);
				XPathNavigator problemIdNav = runtime.TextRtfConstruction(!problemIdAttributeNav.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)) ? "" : problemIdAttributeNav.Value, baseUri);

				// Matches the row's problem id attribute against the id attribute of the problems two
				// levels up and takes the ICD-9 code of the first match. A row without the attribute
				// yields "", which can still match a problem whose attribute is empty.
				string problemCode = "";
				problemParentNav = SyncToNavigator(problemParentNav, row);
				if (problemParentNav.MoveToParent())
				{
					problemGrandParentNav = SyncToNavigator(problemGrandParentNav, problemParentNav);
					if (problemGrandParentNav.MoveToParent())
					{
						bool found = false;
						ElementContentIterator iter25 = default(ElementContentIterator);
						iter25.Create(problemGrandParentNav, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
						// Walks the grandparent's children 25 and then their children 26. An item
						// 26 that matches the id but has no child 27 is passed over, and the
						// search continues.
						while (!found && iter25.MoveNext())
						{
							ElementContentIterator iter26 = default(ElementContentIterator);
							iter26.Create(iter25.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
							while (!found && iter26.MoveNext())
							{
								problemItemNav = SyncToNavigator(problemItemNav, iter26.Current);
								if (problemItemNav.MoveToAttribute(runtime.GetAtomizedName(82), runtime.GetAtomizedName(1)) && string.Equals(problemItemNav.Value, problemIdNav.Value))
								{
									ElementContentIterator iter27 = default(ElementContentIterator);
									iter27.Create(iter26.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
									if (iter27.MoveNext())
									{
										problemCode = iter27.Current.Value;
										found = true;
									}
								}
							}
						}
					}
				}
				XPathNavigator problemCodeNav = runtime.TextRtfConstruction(problemCode, baseUri);

				// Access code from the row's first child 83, or "". Only the exact values "1" and
				// "0" get a description further down.
				ElementContentIterator accessIter = default(ElementContentIterator);
				accessIter.Create(row, runtime.GetAtomizedName(83), runtime.GetAtomizedName(1));
				XPathNavigator accessNav = runtime.TextRtfConstruction(!accessIter.MoveNext() ? "" : accessIter.Current.Value, baseUri);

				// The entry is opened here, together with its namespace declarations, and is
				// closed only after WriteReasonAndAccessType has written its content. Both elements opened here must
				// stay balanced with the two WriteEndElement calls below.
				output.WriteStartElement("p", "entry", "urn:hl7-org:v3epre");
				output.WriteNamespaceDeclarationUnchecked("", "urn:hl7-org:v3");
				output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				// The observation's attributes must all be written before
				// StartElementContentUnchecked. The unchecked writer calls that follow rely on
				// that order instead of checking it.
				output.WriteStartElement("p", "observation", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("classCode");
				output.WriteStringUnchecked("OBS");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("moodCode");
				output.WriteStringUnchecked("RQO");
				output.WriteEndAttributeUnchecked();
				output.StartElementContentUnchecked();
				// The code element carries the row's code under the specialist catalogue OID and
				// version passed in by the caller, with displayName taken from the row
				// description. Empty values are still written, as empty attributes.
				output.WriteStartElementUnchecked("p", "code", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("code");
				output.WriteStringUnchecked(codeNav.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystem");
				output.WriteStringUnchecked(OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystemName");
				output.WriteStringUnchecked("Catalogo Regione Tornerix");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystemVersion");
				output.WriteStringUnchecked(codeSystemVersion_catalogo_prestazioni_specialistiche.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("displayName");
				output.WriteStringUnchecked(descriptionNav.Value);
				output.WriteEndAttributeUnchecked();
				output.StartElementContentUnchecked();
				// originalText holds only an empty reference element whose value is the prest_N
				// string, so no two rows share a reference value within one call.
				output.WriteStartElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
				output.StartElementContentUnchecked();
				output.WriteStartElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("value");
				output.WriteStringUnchecked(refNav.Value);
				output.WriteEndAttributeUnchecked();
				output.StartElementContentUnchecked();
				output.WriteEndElementUnchecked("p", "reference", "urn:hl7-org:v3epre");
				output.WriteEndElementUnchecked("p", "originalText", "urn:hl7-org:v3epre");
				output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("code");
				output.WriteStringUnchecked(nomenclatureCodeNav.Value);
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystem");
				// The translation carries the nomenclature code, or "NC", under a fixed code system with
				// version "-".
				output.WriteStringUnchecked("2.16.840.1.113883.2.9.2.90.6.12");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystemName");
				output.WriteStringUnchecked("Nomenclatore Regione Tornerix");
				output.WriteEndAttributeUnchecked();
				output.WriteStartAttributeUnchecked("codeSystemVersion");
				output.WriteStringUnchecked("-");
				output.WriteEndAttributeUnchecked();
				output.StartElementContentUnchecked();
				output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
				output.WriteEndElementUnchecked("p", "code", "urn:hl7-org:v3epre");
				// priorityCode is written only when the document-level urgency code is non-empty.
				// It is the same for every row; the row itself carries no urgency.
				WritePriorityCode(runtime, urgenza_della_prestazione_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_translation_descrizione);
				// repeatNumber follows code and the optional priorityCode. Its value is the
				// quantity text, which can be "", a number string, or "NaN" or "Infinity" from the
				// "G" and "C" arithmetic.
				output.WriteStartElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");
				output.WriteStartAttributeUnchecked("value");
				output.WriteStringUnchecked(quantityNav.Value);
				output.WriteEndAttributeUnchecked();
				output.StartElementContentUnchecked();
				output.WriteEndElementUnchecked("p", "repeatNumber", "urn:hl7-org:v3epre");

				// Maps "1" to "Primo Accesso" and "0" to "Altra tipologia di Accesso"; any other
				// value, including "", maps to "". Both this description and the raw access code
				// are passed on.
				XPathNavigator accessTypeNav = runtime.TextRtfConstruction(!string.Equals(accessNav.Value, "1") ? (!string.Equals(accessNav.Value, "0") ? "" : "Altra tipologia di Accesso") : "Primo Accesso", baseUri);
				// The linked problem's ICD-9 code, or "799.9" when the row links to none (as WriteRehabilitationEntries does).
				XPathNavigator diagnosisNav = runtime.TextRtfConstruction((problemCodeNav.Value.Length <= 0) ? "799.9" : problemCodeNav.Value, baseUri);

				// The same first child 22 is read once for the emptiness test and once for each
				// prefix test. A code such as "MW123" or "DRG45" therefore yields "" here, while
				// "XY9" takes the row's first child 91.
				ElementContentIterator extraCodeCheckIter = default(ElementContentIterator);
				extraCodeCheckIter.Create(row, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
				string extraCode = "";
				// The extra code is taken only when the nomenclature code is non-empty and starts with
				// neither "MW" nor "DRG". Otherwise "" is passed on. The checks look at the raw
				// nomenclature code child, not at the "NC" default.
				if ((!extraCodeCheckIter.MoveNext() ? "" : extraCodeCheckIter.Current.Value).Length > 0)
				{
					ElementContentIterator mwCheckIter = default(ElementContentIterator);
					mwCheckIter.Create(row, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
					if (!XsltFunctions.StartsWith(!mwCheckIter.MoveNext() ? "" : mwCheckIter.Current.Value, "MW"))
					{
						ElementContentIterator drgCheckIter = default(ElementContentIterator);
						drgCheckIter.Create(row, runtime.GetAtomizedName(22), runtime.GetAtomizedName(1));
						if (!XsltFunctions.StartsWith(!drgCheckIter.MoveNext() ? "" : drgCheckIter.Current.Value, "DRG"))
						{
							// Child 91 is read only after both prefix checks pass; an absent child
							// still gives "".
							ElementContentIterator extraCodeIter = default(ElementContentIterator);
							extraCodeIter.Create(row, runtime.GetAtomizedName(91), runtime.GetAtomizedName(1));
							extraCode = !extraCodeIter.MoveNext() ? "" : extraCodeIter.Current.Value;
						}
					}
				}

				// Hands over the computed per-row values and all document-level parameters in
				// reverse order. The argument order must match WriteReasonAndAccessType's parameter list exactly,
				// because every argument is an XPathNavigator and a swap would still compile.
				WriteReasonAndAccessType(runtime, accessTypeNav, accessNav, diagnosisNav, problemCodeNav, problemIdNav, quantityNav, linkedCountNav, linkedValueNav, idNav, runtime.TextRtfConstruction(extraCode, baseUri), descriptionNav, codeNav, nomenclatureCodeNav, refNav, indexNav, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl);
				// Closes the observation and then the entry opened above. WriteReasonAndAccessType must leave its own
				// elements balanced, or these calls will close the wrong elements.
				output.WriteEndElement();
				// This second close ends the entry, and with it the scope of the namespace
				// declarations written on it; the next row opens a new entry with its own
				// declarations.
				output.WriteEndElement();
			}
		}
	}

	/// <summary>
	/// The rest of WriteSpecialistEntries's observation, after repeatNumber: the diagnosis (as WriteRehabilitationEntries writes it, when there
	/// is a description), then the access-type encounter through WriteAccessTypeRelationship, with
	/// the specialist catalogue that WriteSpecialistEntries codes the row against. Leaves the writer at the
	/// observation's content level.
	/// </summary>
	private static void WriteReasonAndAccessType(XmlQueryRuntime runtime, XPathNavigator DescrizioneTipoAccesso, XPathNavigator CodTipoAccesso, XPathNavigator codice_icd9_cm, XPathNavigator codice_icd9_cm_problema_mw, XPathNavigator io_id_problema, XPathNavigator prescrizioni_quantita, XPathNavigator numero_sedute, XPathNavigator quantita_riga, XPathNavigator io_id_prescrizione_accertamento, XPathNavigator codice_aggiuntivo, XPathNavigator descrizione_prestazione, XPathNavigator codice_locale_prestazione, XPathNavigator codice_nomenclatore, XPathNavigator id_item_prescrizione_2, XPathNavigator n_prescrizione_2, XPathNavigator codesystem_esenzione, XPathNavigator codice_esenzione, XPathNavigator codice_nazionale_esenzione, XPathNavigator codice_regionale_esenzione, XPathNavigator otto_per_regione, XPathNavigator descrizione_mw_esenzione, XPathNavigator codice_mw_esenzione, XPathNavigator riquadro_numero_esenzione, XPathNavigator barcode, XPathNavigator assistito_regione, XPathNavigator tipo_di_prescrizione, XPathNavigator CodDiagnosi, XPathNavigator DescrizioneDiagnosi, XPathNavigator motivo, XPathNavigator sintesi, XPathNavigator tipo_impegnativa, XPathNavigator titolare_codice_fiscale, XPathNavigator code_specializzazione_displayname, XPathNavigator code_specializzazione, XPathNavigator referring_doctor_contratto, XPathNavigator medico_codice_fiscale, XPathNavigator medico_codice_regionale_mmg, XPathNavigator offset_rispetto_ora_di_greenwich, XPathNavigator ora_compilazione, XPathNavigator data_compilazione, XPathNavigator confidentiality_code, XPathNavigator urgenza_della_prestazione_translation_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator tipologia_della_ricetta_amb_dom, XPathNavigator tipologia_della_ricetta_descrizione, XPathNavigator tipologia_della_ricetta_codice, XPathNavigator tipologia_della_prescrizione_descrizione, XPathNavigator tipologia_della_prescrizione_codice, XPathNavigator OID_HL7_IT_codeSystem_note_AIFA, XPathNavigator identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, XPathNavigator codeSystemVersion_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, XPathNavigator OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, XPathNavigator codeSystemVersion_catalogo_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, XPathNavigator OID_HL7_IT_codeSystem_esenzioni_regionali, XPathNavigator OID_HL7_IT_codice_regionale_mmg, XPathNavigator OID_HL7_IT_codice_fiscale, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator codice_LOINC_relativo_a_section_Prescrizioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator codice_LOINC_relativo_a_section_Esenzioni, XPathNavigator descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator codice_LOINC_relativo_a_richiesta_trasporto, XPathNavigator descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator codice_LOINC_relativo_a_presidi_e_ausili, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator codice_LOINC_relativo_alla_prescrizione_riabilitativa, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator codice_LOINC_relativo_alla_prescrizione_di_ricovero, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_specialistica, XPathNavigator descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator codice_LOINC_relativo_alla_prescrizione_farmaceutica, XPathNavigator catalogo_accertamenti_versione, XPathNavigator catalogo_accertamenti_nome, XPathNavigator descrizione_generatore_identificativo_impegnativa, XPathNavigator id_univoco_delle_revisioni, XPathNavigator id_univoco_del_documento, XPathNavigator nome_regione, XPathNavigator codice_asl_di_convenzione, XPathNavigator codice_regione_di_convenzione, XPathNavigator assistito_provincia, XPathNavigator assistito_asl)
	{
		// Receives only the document-level CodDiagnosi and DescrizioneDiagnosi, so it is the same
		// for every row. It is called first, so whatever it writes comes before the access-type
		// relationship in the output.
		WriteDiagnosisReason(runtime, CodDiagnosi, DescrizioneDiagnosi);
		// Every argument is an XPathNavigator, so the order must match
		// WriteAccessTypeRelationship's parameter list. Here codice_icd9_cm is the diagnosis with
		// the "799.9" default, codice_icd9_cm_problema_mw is the raw problem code (which may be
		// empty), id_item_prescrizione_2 is the prest_N reference, and n_prescrizione_2 is the
		// bare row number. The last two arguments repeat the specialist catalogue OID and version.
		WriteAccessTypeRelationship(runtime, DescrizioneTipoAccesso, CodTipoAccesso, codice_icd9_cm, codice_icd9_cm_problema_mw, io_id_problema, prescrizioni_quantita, io_id_prescrizione_accertamento, codice_locale_prestazione, id_item_prescrizione_2, n_prescrizione_2, codesystem_esenzione, codice_esenzione, codice_nazionale_esenzione, codice_regionale_esenzione, otto_per_regione, descrizione_mw_esenzione, codice_mw_esenzione, riquadro_numero_esenzione, barcode, assistito_regione, tipo_di_prescrizione, CodDiagnosi, DescrizioneDiagnosi, motivo, sintesi, tipo_impegnativa, titolare_codice_fiscale, code_specializzazione_displayname, code_specializzazione, referring_doctor_contratto, medico_codice_fiscale, medico_codice_regionale_mmg, offset_rispetto_ora_di_greenwich, ora_compilazione, data_compilazione, confidentiality_code, urgenza_della_prestazione_translation_descrizione, urgenza_della_prestazione_translation_codice, urgenza_della_prestazione_descrizione, urgenza_della_prestazione_codice, tipologia_della_ricetta_amb_dom, tipologia_della_ricetta_descrizione, tipologia_della_ricetta_codice, tipologia_della_prescrizione_descrizione, tipologia_della_prescrizione_codice, OID_HL7_IT_codeSystem_note_AIFA, identificativo_organizzazione_incaricata_della_custodia_del_documento_originale, OID_HL7_IT_organizzazione_incaricata_della_custodia_del_documento_originale, codeSystemVersion_catalogo_locale_prestazioni_presidi_e_ausili, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_presidi_e_ausili, codeSystemVersion_catalogo_locale_prestazioni_richiesta_trasporto, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_richiesta_trasporto, codeSystemVersion_catalogo_locale_prestazioni_di_ricovero, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_di_ricovero, codeSystemVersion_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_riabilitative, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche, OID_HL7_IT_codeSystem_catalogo_mw_prestazioni_specialistiche, OID_HL7_IT_codeSystem_esenzioni_regionali, OID_HL7_IT_codice_regionale_mmg, OID_HL7_IT_codice_fiscale, descrizione_del_codice_LOINC_relativo_a_section_Prescrizioni, codice_LOINC_relativo_a_section_Prescrizioni, descrizione_del_codice_LOINC_relativo_a_section_Esenzioni, codice_LOINC_relativo_a_section_Esenzioni, descrizione_del_codice_LOINC_relativo_a_richiesta_trasporto, codice_LOINC_relativo_a_richiesta_trasporto, descrizione_del_codice_LOINC_relativo_a_presidi_e_ausili, codice_LOINC_relativo_a_presidi_e_ausili, descrizione_del_codice_LOINC_relativo_alla_prescrizione_riabilitativa, codice_LOINC_relativo_alla_prescrizione_riabilitativa, descrizione_del_codice_LOINC_relativo_alla_prescrizione_di_ricovero, codice_LOINC_relativo_alla_prescrizione_di_ricovero, descrizione_del_codice_LOINC_relativo_alla_prescrizione_specialistica, codice_LOINC_relativo_alla_prescrizione_specialistica, descrizione_del_codice_LOINC_relativo_alla_prescrizione_farmaceutica, codice_LOINC_relativo_alla_prescrizione_farmaceutica, catalogo_accertamenti_versione, catalogo_accertamenti_nome, descrizione_generatore_identificativo_impegnativa, id_univoco_delle_revisioni, id_univoco_del_documento, nome_regione, codice_asl_di_convenzione, codice_regione_di_convenzione, assistito_provincia, assistito_asl, OID_HL7_IT_codeSystem_catalogo_locale_prestazioni_specialistiche, codeSystemVersion_catalogo_prestazioni_specialistiche);
	}

	/// <summary>
	/// The entry's priorityCode (Act Priority, with the prescription's own priority as translation),
	/// when the document-level urgency code is non-empty; WriteSpecialistEntries and WriteCatalogueEntries write it
	/// inside their open entry.
	/// </summary>
	private static void WritePriorityCode(XmlQueryRuntime runtime, XPathNavigator urgenza_della_prestazione_codice, XPathNavigator urgenza_della_prestazione_descrizione, XPathNavigator urgenza_della_prestazione_translation_codice, XPathNavigator urgenza_della_prestazione_translation_descrizione)
	{
		XmlQueryOutput output = runtime.Output;
		// Only the code is tested: a code with an empty description still writes priorityCode with
		// an empty displayName, and an empty code writes nothing, even when the translation values
		// are filled.
		if (urgenza_della_prestazione_codice.Value.Length > 0)
		{
			// Written as the next child of the open observation, between code and repeatNumber. It
			// is closed within this method, so the caller's nesting is the same whether or not it
			// is written.
			output.WriteStartElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked(urgenza_della_prestazione_codice.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystem");
			output.WriteStringUnchecked("2.16.840.1.113883.5.7");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystemName");
			output.WriteStringUnchecked("Act Priority");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked(urgenza_della_prestazione_descrizione.Value);
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			// The nested translation carries the prescription's own priority code and description
			// under a second fixed code system. Its codeSystemName is written before code, so its
			// attribute order differs from that of the outer element.
			output.WriteStartElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
			output.WriteStartAttributeUnchecked("codeSystemName");
			output.WriteStringUnchecked("Priorita'' Ricetta");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("code");
			output.WriteStringUnchecked(urgenza_della_prestazione_translation_codice.Value);
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("codeSystem");
			output.WriteStringUnchecked("2.16.840.1.113883.2.9.5.2.3");
			output.WriteEndAttributeUnchecked();
			output.WriteStartAttributeUnchecked("displayName");
			output.WriteStringUnchecked(urgenza_della_prestazione_translation_descrizione.Value);
			output.WriteEndAttributeUnchecked();
			output.StartElementContentUnchecked();
			output.WriteEndElementUnchecked("p", "translation", "urn:hl7-org:v3epre");
			output.WriteEndElementUnchecked("p", "priorityCode", "urn:hl7-org:v3epre");
		}
	}
}
