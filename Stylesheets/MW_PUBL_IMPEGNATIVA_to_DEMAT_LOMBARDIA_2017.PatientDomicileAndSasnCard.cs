public static partial class MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 {
    // Methods
    private static void WritePatientDomicileAndSasnCard(System.Xml.Xsl.Runtime.XmlQueryRuntime runtime, System.Xml.XPath.XPathNavigator current, System.Xml.XPath.XPathNavigator id_prescrizione, System.Xml.XPath.XPathNavigator tipo_di_prescrizione, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_mw, System.Xml.XPath.XPathNavigator concessa, System.Xml.XPath.XPathNavigator tipologia_della_ricetta_siss, System.Xml.XPath.XPathNavigator tipo_modulo, System.Xml.XPath.XPathNavigator flagRicElettronica, System.Xml.XPath.XPathNavigator tipo_medico_firmatario_impegnativa, System.Xml.XPath.XPathNavigator medico_titolare_cf, System.Xml.XPath.XPathNavigator medico_firmatario_cf, System.Xml.XPath.XPathNavigator tipo_visita, System.Xml.XPath.XPathNavigator urgenza_codice, string numero_tessera, string codice_identificativo_istituzione, System.Xml.XPath.XPathNavigator data_nascita_assistito, System.Xml.XPath.XPathNavigator codice_regione_asl_assistito, System.Xml.XPath.XPathNavigator codice_asl_assistito, System.Xml.XPath.XPathNavigator quesito, System.Xml.XPath.XPathNavigator quesito_diagnostico, System.Xml.XPath.XPathNavigator nota_prescizione, System.Xml.XPath.XPathNavigator codice_motivo_per_non_sostituibile, System.Xml.XPath.XPathNavigator oscurata, System.Xml.XPath.XPathNavigator isEsenzionePerPatologia, System.Xml.XPath.XPathNavigator flagEsenzionePatologia, System.Xml.XPath.XPathNavigator codiceEsenzioneConICD9, System.Xml.XPath.XPathNavigator codiceEsenzione) {
        // Writes the domicile elements and the two card/institution elements in a fixed order,
        // then hands off to WriteDoctorCodes. Each domicile value comes from a path of six child-element steps
        // below current. The first five steps are the same for all six fields (names 17, 18, 19,
        // 25, 26); only the last step differs (27, 29, 30, 126, 31, 32). Every step uses namespace
        // name 1. If a field's path finds no node, its element is still written, but empty.
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // All six iterators per field start as default structs and are only usable after Create
        // positions them on a parent node. Each field keeps its own set, so the address search
        // leaves addressLevel6 parked on its match for the read below while the later searches run
        // on fresh iterators.
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator addressLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The civic-number search uses its own six iterators rather than reusing the address ones.
        // Reusing them would work only because each Create resets an iterator and the address
        // value has already been read by then.
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator civicLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The town-id search iterators, with the same six-level shape as above.
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townIdLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The town-name search iterators. Only the sixth level searches for a different name from
        // the others.
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator townLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The postal-code search iterators, used only inside the CAPDomicilioCittadino element.
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator postCodeLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // The province search iterators. They are the last set, used for
        // provinciaDomicilioCittadino.
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel1 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel2 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel3 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel4 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel5 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        System.Xml.Xsl.Runtime.ElementContentIterator provinceLevel6 = default(System.Xml.Xsl.Runtime.ElementContentIterator);
        // Every element below, and those written by WriteDoctorCodes, go to this same runtime
        // output in call order. The order of the write calls in this method is therefore the order
        // of the sibling elements in the result.
        System.Xml.Xsl.Runtime.XmlQueryOutput output = runtime.Output;
        // Each element is written with a local name only, then gets the same eight namespace
        // declarations. Those declarations have to come before StartElementContentUnchecked,
        // because after that call the element accepts only content.
        output.WriteStartElementLocalName("indirizzoDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // Closes the element's attribute and namespace section. From here on, text written to
        // output becomes the content of indirizzoDomicilioCittadino.
        output.StartElementContentUnchecked();
        // This is the same object as output under another name, so writing through addressOutput
        // still lands inside the open indirizzoDomicilioCittadino element.
        System.Xml.Xsl.Runtime.XmlQueryOutput addressOutput = output;
        // The flag stops every nested loop as soon as one full path matches. The value written is
        // therefore that of the first matching node in document order, and later matches are never
        // visited.
        bool addressFound = false;
        // The first step reads the children of current with atomized name 17 in namespace 1. If
        // there are none, the loops never run and addressFound stays false.
        addressLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!addressFound && addressLevel1.MoveNext()) {
            // Create runs again for each level-1 node, so the search backtracks. For example, if
            // the first level-1 node has no level-2 child, MoveNext fails at once and the search
            // continues under the second level-1 node.
            addressLevel2.Create(addressLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!addressFound && addressLevel2.MoveNext()) {
                addressLevel3.Create(addressLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!addressFound && addressLevel3.MoveNext()) {
                    addressLevel4.Create(addressLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!addressFound && addressLevel4.MoveNext()) {
                        addressLevel5.Create(addressLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!addressFound && addressLevel5.MoveNext()) {
                            // Only the sixth step decides success. When MoveNext returns true, the
                            // loop guards see the flag and exit at once, so addressLevel6 stays
                            // positioned on the match.
                            addressLevel6.Create(addressLevel5.Current, runtime.GetAtomizedName(27), runtime.GetAtomizedName(1));
                            addressFound = addressLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // Current is read only when addressFound is true, because addressLevel6 is only positioned
        // in that case. Value is the node's string value, which is all of its descendant text
        // joined together. With no match the element content becomes the empty string.
        string addressValue = addressFound ? addressLevel6.Current.Value : "";
        // XPath substring counts from 1, so start 1 with length 40 keeps the first 40 characters.
        // A 50-character street becomes its first 40, a 12-character one is unchanged, and an
        // empty value stays empty.
        addressOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(addressValue, 1d, 40d));
        // The address element must be closed before the next start call, otherwise
        // civicoDomicilioCittadino would be nested inside it instead of following it.
        output.WriteEndElement();
        // The civic number uses the same pattern as the address: an element with the eight
        // declarations, then a six-step search that differs only in the last name.
        output.WriteStartElementLocalName("civicoDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // This alias has the same meaning as addressOutput: it is the shared output, now inside
        // civicoDomicilioCittadino.
        System.Xml.Xsl.Runtime.XmlQueryOutput civicOutput = output;
        // Each field has its own found flag, so a match or a miss on the address has no effect on
        // this search.
        bool civicFound = false;
        civicLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!civicFound && civicLevel1.MoveNext()) {
            civicLevel2.Create(civicLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!civicFound && civicLevel2.MoveNext()) {
                civicLevel3.Create(civicLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!civicFound && civicLevel3.MoveNext()) {
                    civicLevel4.Create(civicLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!civicFound && civicLevel4.MoveNext()) {
                        civicLevel5.Create(civicLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!civicFound && civicLevel5.MoveNext()) {
                            // Name 29 is the only step that differs from the address path.
                            civicLevel6.Create(civicLevel5.Current, runtime.GetAtomizedName(29), runtime.GetAtomizedName(1));
                            civicFound = civicLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // Unlike the address and town name, the civic number is written at full length with no
        // substring limit.
        civicOutput.WriteStringUnchecked(civicFound ? civicLevel6.Current.Value : "");
        output.WriteEndElement();
        // The town identifier element follows the civic number, and the order of these calls sets
        // the sibling order in the output.
        output.WriteStartElementLocalName("idComuneDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The shared output once more, now writing into idComuneDomicilioCittadino.
        System.Xml.Xsl.Runtime.XmlQueryOutput townIdOutput = output;
        bool townIdFound = false;
        townIdLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!townIdFound && townIdLevel1.MoveNext()) {
            townIdLevel2.Create(townIdLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!townIdFound && townIdLevel2.MoveNext()) {
                townIdLevel3.Create(townIdLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!townIdFound && townIdLevel3.MoveNext()) {
                    townIdLevel4.Create(townIdLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!townIdFound && townIdLevel4.MoveNext()) {
                        townIdLevel5.Create(townIdLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!townIdFound && townIdLevel5.MoveNext()) {
                            // Name 30 is the last step here. Everything else in the path matches
                            // the other fields.
                            townIdLevel6.Create(townIdLevel5.Current, runtime.GetAtomizedName(30), runtime.GetAtomizedName(1));
                            townIdFound = townIdLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // The town identifier is written untruncated, or as an empty string when the path has no
        // match.
        townIdOutput.WriteStringUnchecked(townIdFound ? townIdLevel6.Current.Value : "");
        output.WriteEndElement();
        // The town name element follows the identifier.
        output.WriteStartElementLocalName("comuneDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The shared output, now inside comuneDomicilioCittadino.
        System.Xml.Xsl.Runtime.XmlQueryOutput townOutput = output;
        bool townFound = false;
        townLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!townFound && townLevel1.MoveNext()) {
            townLevel2.Create(townLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!townFound && townLevel2.MoveNext()) {
                townLevel3.Create(townLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!townFound && townLevel3.MoveNext()) {
                    townLevel4.Create(townLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!townFound && townLevel4.MoveNext()) {
                        townLevel5.Create(townLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!townFound && townLevel5.MoveNext()) {
                            // The last step uses name 126. It is the only field whose final name
                            // is outside the 27 to 32 group used by the other five.
                            townLevel6.Create(townLevel5.Current, runtime.GetAtomizedName(126), runtime.GetAtomizedName(1));
                            townFound = townLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // Here too Current is read only after a successful match, and a miss gives an empty
        // string.
        string townValue = townFound ? townLevel6.Current.Value : "";
        // The town name is capped at 35 characters, starting from the first. For example, a
        // 40-character name is written as its first 35, and anything of 35 or fewer is written
        // whole.
        townOutput.WriteStringUnchecked(System.Xml.Xsl.Runtime.XsltFunctions.Substring(townValue, 1d, 35d));
        output.WriteEndElement();
        // The postal code element follows the town name.
        output.WriteStartElementLocalName("CAPDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The shared output, now inside CAPDomicilioCittadino.
        System.Xml.Xsl.Runtime.XmlQueryOutput postCodeOutput = output;
        bool postCodeFound = false;
        postCodeLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!postCodeFound && postCodeLevel1.MoveNext()) {
            postCodeLevel2.Create(postCodeLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!postCodeFound && postCodeLevel2.MoveNext()) {
                postCodeLevel3.Create(postCodeLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!postCodeFound && postCodeLevel3.MoveNext()) {
                    postCodeLevel4.Create(postCodeLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!postCodeFound && postCodeLevel4.MoveNext()) {
                        postCodeLevel5.Create(postCodeLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!postCodeFound && postCodeLevel5.MoveNext()) {
                            // The last step for the postal code uses name 31.
                            postCodeLevel6.Create(postCodeLevel5.Current, runtime.GetAtomizedName(31), runtime.GetAtomizedName(1));
                            postCodeFound = postCodeLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // The postal code is copied as found, with no length limit and no check of its format.
        postCodeOutput.WriteStringUnchecked(postCodeFound ? postCodeLevel6.Current.Value : "");
        output.WriteEndElement();
        // The province element is the last of the domicile group.
        output.WriteStartElementLocalName("provinciaDomicilioCittadino");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        output.StartElementContentUnchecked();
        // The shared output, now inside provinciaDomicilioCittadino.
        System.Xml.Xsl.Runtime.XmlQueryOutput provinceOutput = output;
        bool provinceFound = false;
        provinceLevel1.Create(current, runtime.GetAtomizedName(17), runtime.GetAtomizedName(1));
        while (!provinceFound && provinceLevel1.MoveNext()) {
            provinceLevel2.Create(provinceLevel1.Current, runtime.GetAtomizedName(18), runtime.GetAtomizedName(1));
            while (!provinceFound && provinceLevel2.MoveNext()) {
                provinceLevel3.Create(provinceLevel2.Current, runtime.GetAtomizedName(19), runtime.GetAtomizedName(1));
                while (!provinceFound && provinceLevel3.MoveNext()) {
                    provinceLevel4.Create(provinceLevel3.Current, runtime.GetAtomizedName(25), runtime.GetAtomizedName(1));
                    while (!provinceFound && provinceLevel4.MoveNext()) {
                        provinceLevel5.Create(provinceLevel4.Current, runtime.GetAtomizedName(26), runtime.GetAtomizedName(1));
                        while (!provinceFound && provinceLevel5.MoveNext()) {
                            // The last step for the province uses name 32.
                            provinceLevel6.Create(provinceLevel5.Current, runtime.GetAtomizedName(32), runtime.GetAtomizedName(1));
                            provinceFound = provinceLevel6.MoveNext();
                        }
                    }
                }
            }
        }
        // The province is copied untruncated. Like every domicile field, it gets an empty element
        // when no node matches.
        provinceOutput.WriteStringUnchecked(provinceFound ? provinceLevel6.Current.Value : "");
        output.WriteEndElement();
        // numTessSasn is always opened and closed, so it is present even when it has no content.
        output.WriteStartElementLocalName("numTessSasn");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // This is an exact, case-sensitive ordinal comparison against the four codes NA, ND, NE
        // and NX. tipologia_della_ricetta_siss must be non-null, since Value is read on it
        // directly. Any other value, for example "na" or " NA", skips the content block, and the
        // element is written with no content at all.
        if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
            output.StartElementContentUnchecked();
            // numero_tessera is an already computed string, written as is with no search and no
            // truncation. It is only written when the code test passes.
            output.WriteStringUnchecked(numero_tessera);
        }
        // The element is closed on both branches, so the output stays well formed whether or not
        // content was started.
        output.WriteEndElement();
        // socNavigaz is written with the same eight declarations and is always emitted, like
        // numTessSasn.
        output.WriteStartElementLocalName("socNavigaz");
        output.WriteNamespaceDeclarationUnchecked("m", "http://www.crs.lombardia.it/schemas/DCSanita/GSSC/2017-01/registraPrescrizioniPrescrittoreDC/");
        output.WriteNamespaceDeclarationUnchecked("soap-env", "http://schemas.xmlsoap.org/soap/envelope/");
        output.WriteNamespaceDeclarationUnchecked("SOAP-ENC", "http://schemas.xmlsoap.org/soap/encoding/");
        output.WriteNamespaceDeclarationUnchecked("xsd", "http://www.w3.org/1999/XMLSchema");
        output.WriteNamespaceDeclarationUnchecked("xsi", "http://www.w3.org/1999/XMLSchema-instance");
        output.WriteNamespaceDeclarationUnchecked("msxsl", "urn:schemas-microsoft-com:xslt");
        output.WriteNamespaceDeclarationUnchecked("tool", "http://www.sylenor.it/xslt-tools");
        output.WriteNamespaceDeclarationUnchecked("my", "my:my");
        // This test is identical to the one for numTessSasn. As a result the two card elements are
        // either both filled or both empty for a given code, and changing one condition without
        // the other breaks that pairing.
        if (string.Equals(tipologia_della_ricetta_siss.Value, "NA") || string.Equals(tipologia_della_ricetta_siss.Value, "ND") || string.Equals(tipologia_della_ricetta_siss.Value, "NE") || string.Equals(tipologia_della_ricetta_siss.Value, "NX")) {
            output.StartElementContentUnchecked();
            // codice_identificativo_istituzione is a plain string, written unchanged when the code
            // test passes.
            output.WriteStringUnchecked(codice_identificativo_istituzione);
        }
        // Closing socNavigaz ends this method's own output. Whatever WriteDoctorCodes writes next
        // goes to the same output as further siblings.
        output.WriteEndElement();
        // WriteDoctorCodes receives almost the same arguments as WritePatientDomicileAndSasnCard, but in roughly reverse order. Nearly all of
        // them are XPathNavigator, so a wrong position still compiles and silently passes one
        // field's value as another. Check each position against WriteDoctorCodes's parameter list when adding or
        // removing one.
        WriteDoctorCodes(runtime, current, codiceEsenzione, codiceEsenzioneConICD9, flagEsenzionePatologia, isEsenzionePerPatologia, oscurata, codice_motivo_per_non_sostituibile, nota_prescizione, quesito_diagnostico, quesito, codice_asl_assistito, codice_regione_asl_assistito, data_nascita_assistito, codice_identificativo_istituzione, numero_tessera, urgenza_codice, tipo_visita, medico_firmatario_cf, medico_titolare_cf, tipo_medico_firmatario_impegnativa, flagRicElettronica, tipo_modulo, tipologia_della_ricetta_siss, concessa, tipologia_della_ricetta_mw, tipo_di_prescrizione, id_prescrizione);
    }
}
