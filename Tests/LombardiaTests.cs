/*
 * Runs the MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017 stylesheet over sample inputs and checks
 * the values in its output. Each test takes the text of a named sample, optionally swaps one
 * fragment for another, and transforms it through Stylesheet.Transform. It then compares the text
 * of output elements, looked up by name anywhere in the document, against fixed arrays in document
 * order. The three samples cover a white-form prescription, a specialist one and an admission
 * proposal. The theories vary the software name, the obscuring options and the exemption fields,
 * and check the per-service quantities.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class LombardiaTests
{
    /// <summary>
    /// Before transforming, Run fails the test if the find text is absent, so a changed sample
    /// cannot make a replacement silently do nothing. Replace swaps every occurrence of find.
    /// </summary>
    private static XDocument Run(string sample, string find = null, string replace = null)
    {
        string input = Stylesheet.Sample(sample);
        if (find != null)
        {
            Assert.Contains(find, input);
            input = input.Replace(find, replace);
        }
        return Stylesheet.Transform(typeof(MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017), input);
    }

    private static string[] Values(XDocument output, string name)
    {
        // Returns the values of all elements with that name and no namespace, in document order.
        // Empty elements count and give "" entries, so the assertions check position as well as
        // content.
        return output.Descendants(name).Select(e => e.Value).ToArray();
    }

    private static string Operation(XDocument output)
    {
        // Takes the root's last child element and returns the local name of its only child. Single
        // throws when that child has none or several, which fails the test.
        return output.Root.Elements().Last().Elements().Single().Name.LocalName;
    }

    [Fact]
    public void WhitePrescription_IsRegisteredWithOneEntryPerDrug()
    {
        XDocument output = Run("lombardia_bianca.xml");

        Assert.Equal("GSSC.registraPrescrizioniBianche", Operation(output));
        Assert.Equal(new[] { "BNCLRA85M41F205Y" }, Values(output, "codiceFiscaleCittadino"));
        Assert.Equal(new[] { "Corso Buenos Aires" }, Values(output, "indirizzoDomicilioCittadino"));
        Assert.Equal(new[] { "45/B" }, Values(output, "civicoDomicilioCittadino"));
        Assert.Equal(new[] { "+39|021234567" }, Values(output, "telefonoMedico"));
        // Two drugs give two entries in each per-drug array, in the drug order of the sample.
        Assert.Equal(new[] { "012745093", "034329019" }, Values(output, "codiceAIC"));
        Assert.Equal(new[] { "0123456", "0654321" }, Values(output, "codiceGE"));
        Assert.Equal(new[] { "2", "1" }, Values(output, "quantitaPrestazione"));
        Assert.Equal(new[] { "Assumere al mattino", "Controllo pressorio tra un mese" }, Values(output, "notaPrestazione"));
        Assert.Equal(new[] { "1 compressa al giorno", "al bisogno, massimo 3 al giorno" }, Values(output, "posologia"));
        // The quesito opens with "2.": it is not printed and gives the reason for the ® drug.
        Assert.Equal(new[] { "" }, Values(output, "testoQuesitoDiagnostico"));
        // The second drug has no reason, yet its codMotivazione element is still written, empty.
        Assert.Equal(new[] { "2", "" }, Values(output, "codMotivazione"));
        // The S/N flag stands in its own element, beside the reason, not as loose text in the row.
        Assert.Equal(new[] { "S", "N" }, Values(output, "nonSost"));
    }

    [Fact]
    public void SpecialistPrescription_IsRegisteredWithItsServices()
    {
        XDocument output = Run("lombardia_specialistica.xml");

        // The specialist sample is registered through a different operation from the white
        // prescription.
        Assert.Equal("GSSC.registraPrescrizioniPrescrittoreDC", Operation(output));
        Assert.Equal(new[] { "20240603" }, Values(output, "dataEmissione"));
        Assert.Equal(new[] { "02" }, Values(output, "tipologiaPrescrizione"));
        Assert.Equal(new[] { "NREGVN50C03G273K" }, Values(output, "codiceFiscaleCittadino"));
        Assert.Equal(new[] { "SASN0099887" }, Values(output, "numTessSasn"));
        Assert.Equal(new[] { "VRDGPP70B02F205Z" }, Values(output, "codiceFiscaleMedico"));
        Assert.Equal(new[] { "B2" }, Values(output, "criterioErogabilita"));
        Assert.Equal(new[] { "89.52", "90.62.2", "93.39.1", "88.72.1" }, Values(output, "codicePrestazione"));
        // Four services give four codicePrestazione values but only three tipoAccesso and three
        // numeroNotaMef values, so these two elements are not written once per service here.
        Assert.Equal(new[] { "1", "0", "0" }, Values(output, "tipoAccesso"));
        Assert.Equal(new[] { "", "13", "" }, Values(output, "numeroNotaMef"));
        Assert.Equal(new[] { "Eseguire a riposo", "Nota 13: ipercolesterolemia", "", "Controllo annuale" }, Values(output, "notaPrestazione"));
        // This sample has no prestazioniRicovero, and the admission test checks the reverse:
        // specialist services and admission data do not appear together.
        Assert.Empty(output.Descendants("prestazioniRicovero"));
    }

    [Fact]
    public void AdmissionProposal_IsRegisteredWithPrestazioniRicovero()
    {
        XDocument output = Run("lombardia_ricovero.xml");

        Assert.Equal("GSSC.registraPrescrizioniPrescrittoreDC", Operation(output));
        Assert.Equal(new[] { "03" }, Values(output, "tipologiaPrescrizione"));
        Assert.Equal(new[] { "COLECISTECTOMIA LAPAROSCOPICA - Colelitiasi sintomatica" }, Values(output, "motivoRicovero"));
        Assert.Equal(new[] { "Paziente in terapia anticoagulante" }, Values(output, "schedaAmmissione"));
        Assert.Empty(output.Descendants("prestazioniSpecialistiche"));
    }

    [Theory]
    [InlineData("lombardia_specialistica.xml", "Mira MMG", "MIRAPICO")]
    [InlineData("lombardia_specialistica.xml", "MILLEWIN", "MILLEWIN")]
    [InlineData("lombardia_bianca.xml", "Mira MMG", "MILLEWIN")]
    public void ClientIdDependsOnSoftwareNameInDematerialisedRequestsOnly(string sample, string software, string clientProd)
    {
        // The regex replaces the software name in every <software><nome> of the sample, whatever
        // its current text. This is done here directly rather than through Run, which needs an
        // exact fragment.
        string input = Regex.Replace(Stylesheet.Sample(sample), "<software><nome>[^<]*</nome>", "<software><nome>" + software + "</nome>");
        XDocument output = Stylesheet.Transform(typeof(MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017), input);

        // Only the specialist sample switches clientProd with the software name; the white
        // prescription gives MILLEWIN even for Mira MMG. The check looks for the text inside the
        // single Request element.
        Assert.Contains("clientProd = [\"" + clientProd + "\"]", output.Descendants("Request").Single().Value);
    }

    [Theory]
    [InlineData("<oscurata>true</oscurata><causale_20>true</causale_20>", "S", "20")]
    [InlineData("<oscurata>true</oscurata><causale_10>true</causale_10><causale_50>true</causale_50>", "S", "10,50")]
    [InlineData("<oscurata>true</oscurata>", "S", "")]
    [InlineData("<oscurata>false</oscurata><causale_20>true</causale_20>", "N", null)]
    public void PrivacyBlockListsTheReasonsOfAnObscuredPrescription(string options, string flagRiservata, string reasons)
    {
        // Each case replaces the sample's own options fragment, which must hold oscurata and
        // causale_20 exactly as written.
        XDocument output = Run("lombardia_specialistica.xml", "<oscurata>true</oscurata><causale_20>true</causale_20>", options);

        Assert.Equal(new[] { flagRiservata }, Values(output, "flagRiservata"));
        XElement block = output.Descendants("oscuramento").SingleOrDefault();
        // A missing oscuramento block maps to null, so the last case shows the block is left out
        // when oscurata is false. The third case shows that an obscured prescription without
        // reasons still gets an empty block. Reasons are joined in document order: 10 then 50
        // gives "10,50".
        Assert.Equal(reasons, block == null ? null : string.Join(",", Values(output, "codiceCausaleOscuramento")));
    }

    [Theory]
    [InlineData("89.52", "2")]     // N: the prescribed quantity
    [InlineData("90.62.2", "3")]   // G: ceiling(250 / 119)
    [InlineData("93.39.1", "4")]   // C: floor(10 / 4) + 10 mod 4, from numero_sedute
    public void QuantityFollowsTheServiceRule(string code, string quantity)
    {
        XDocument output = Run("lombardia_specialistica.xml");

        // Single finds the service by its code and fails if the code is absent or appears more
        // than once in the output.
        XElement service = output.Descendants("prestazioneSpecialistica").Single(e => e.Element("codicePrestazione").Value == code);
        Assert.Equal(quantity, service.Element("quantitaPrestazione").Value);
    }

    [Fact]
    public void OutpatientServiceTakesItsQuantityFromThePackage()
    {
        // The edit marks the service with tipo_quantita N as ambulatoriale and adds a package of
        // quantity 5 before the rows. It uses plain Replace, which changes nothing if a fragment
        // is absent.
        string input = Stylesheet.Sample("lombardia_specialistica.xml")
            .Replace("<tipo_quantita>N</tipo_quantita>", "<tipo_quantita>N</tipo_quantita><ambulatoriale>true</ambulatoriale>")
            .Replace("<righe>", "<pacchetti><pacchetto id=\"A1\"><quantita>5</quantita></pacchetto></pacchetti><righe>");
        XDocument output = Stylesheet.Transform(typeof(MW_PUBL_IMPEGNATIVA_to_DEMAT_LOMBARDIA_2017), input);

        // Only the first value moves, from the prescribed 2 to the package's 5; the G, C and last
        // services keep 3, 4 and 1.
        Assert.Equal(new[] { "5", "3", "4", "1" }, Values(output, "quantitaPrestazione"));
    }

    [Theory]
    [InlineData("<codice>E30</codice><per_patologia>true</per_patologia>", "", "E30", "N", "", "")]
    [InlineData("<codice>VT432</codice><per_patologia>true</per_patologia>", "", "VT43.2", "S", "", "")]
    [InlineData("<codice>RE1</codice>", "<progressivo_autocertificazione>1234567</progressivo_autocertificazione><esenzione_reddito>true</esenzione_reddito>", "RE1", "N", "123456", "S")]
    [InlineData("<codice>RE1</codice>", "<progressivo_autocertificazione>1234</progressivo_autocertificazione>", "RE1", "N", "", "")]
    [InlineData("<codice>048</codice>", "<progressivo_autocertificazione>1234567</progressivo_autocertificazione>", "048", "N", "", "")]
    public void ExemptionAndIncomeFields(string exemption, string siblings, string codiceEsenzione, string flagPatologia, string progressivo, string flagReddito)
    {
        // The sample's whole esenzione block is replaced, and the siblings text is placed right
        // after it, so the progressivo and income flag sit beside the exemption.
        XDocument output = Run("lombardia_specialistica.xml",
            "<esenzione><codice>048</codice><codice_icd9>174.9</codice_icd9><per_patologia>true</per_patologia></esenzione>",
            "<esenzione>" + exemption + "</esenzione>" + siblings);

        // VT432 is written as VT43.2 with flagEsenzionePatologia S, while E30 with per_patologia
        // still gives N. Under RE1, a seven-digit progressivo is cut to its first six digits and a
        // four-digit one is dropped; under 048 it is dropped too. flagEsenzioneReddito is S only
        // in the case with esenzione_reddito. Each field appears once, empty when not filled.
        Assert.Equal(new[] { codiceEsenzione }, Values(output, "codiceEsenzione"));
        Assert.Equal(new[] { flagPatologia }, Values(output, "flagEsenzionePatologia"));
        Assert.Equal(new[] { progressivo }, Values(output, "progrAutocertReddito"));
        Assert.Equal(new[] { flagReddito }, Values(output, "flagEsenzioneReddito"));
    }
}
