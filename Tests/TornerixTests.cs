/*
 * Checks MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX by transforming Tornerix prescription samples and
 * reading the ClinicalDocument it writes in the urn:hl7-org:v3epre namespace. Run parses a sample
 * and lets a test edit the parsed tree through Set and the lookup helpers. It then serializes the
 * tree again for Stylesheet.Transform, so one sample can drive several cases. Entry and Drug fetch
 * output elements by one-based position across the whole document. The facts cover document codes,
 * patient and author data, exemptions, repeat numbers, priorities, drug coding and the other
 * prescription types.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class TornerixTests
{
    private static readonly XNamespace P = "urn:hl7-org:v3epre";

    /// <summary>Runs a sample, changed first by edit when given.</summary>
    private static XDocument Run(string sample, Action<XElement> edit = null)
    {
        XDocument input = XDocument.Parse(Stylesheet.Sample(sample));
        // The edit runs on the parsed root before serialization, so it changes the input text the
        // stylesheet sees; with no edit, the sample passes through as parsed.
        edit?.Invoke(input.Root);
        return Stylesheet.Transform(typeof(MW_PUBL_IMPEGNATIVA_to_DEMAT_TORNERIX), input.ToString());
    }

    private static XElement Prescrizione(XElement root) => root.Element("prescrizioni").Element("prescrizione");

    /// <summary>
    /// n counts from 1 over every entry in document order, whatever section holds it, and the
    /// result is that entry's first child element; ElementAt throws when n exceeds the count.
    /// </summary>
    private static XElement Entry(XDocument output, int n) => output.Descendants(P + "entry").ElementAt(n - 1).Elements().First();

    private static void Set(XElement parent, string name, string value)
    {
        // null removes the child if it is present, while any other value, even an empty string,
        // sets or creates it, so a test can tell an absent element from an empty one.
        if (value == null) parent.Element(name)?.Remove();
        else parent.SetElementValue(name, value);
    }

    [Theory]
    [InlineData("prescrizione_specialistica")]
    [InlineData("prescrizione_specialistica_A")]
    public void SpecialistPrescriptionBecomesOneCdaDocument(string type)
    {
        XDocument output = Run("tornerix_specialistica.xml", root => Set(Prescrizione(root), "tipo_di_prescrizione", type));
        XElement document = output.Root;
        Assert.Equal(P + "ClinicalDocument", document.Name);
        Assert.Equal("57832-8", document.Element(P + "code").Attribute("code").Value);
        Assert.Equal("Prescrizione specialistica", document.Element(P + "code").Attribute("displayName").Value);
        Assert.Equal("0900A4000000001", document.Element(P + "setId").Attribute("extension").Value);
        XElement patientRole = document.Element(P + "recordTarget").Element(P + "patientRole");
        Assert.Equal("RSSLRA80A41F205X", patientRole.Element(P + "id").Attribute("extension").Value);
        Assert.Equal("Sassari", patientRole.Element(P + "addr").Element(P + "city").Value);
        Assert.Equal("Rossi", patientRole.Descendants(P + "family").Single().Value);
        Assert.Equal("19800101", patientRole.Descendants(P + "birthTime").Single().Attribute("value").Value);
        Assert.Equal("BNCMRA60A01H501Z", document.Element(P + "author").Descendants(P + "id").First().Attribute("extension").Value);
        var observations = document.Descendants(P + "observation").Where(o => (string)o.Attribute("moodCode") == "RQO").ToList();
        // RQO observations are taken in document order, so this also fixes the order of the four
        // rows.
        Assert.Equal(new[] { "89.52", "93.39.4", "90.27.1", "MW001" }, observations.Select(o => o.Element(P + "code").Attribute("code").Value));
        var references = observations.Select(o => o.Descendants(P + "reference").Single().Attribute("value").Value);
        var itemIds = document.Descendants(P + "item").Select(i => i.Attribute("ID").Value);
        // Each requested observation points by reference at the narrative item in the same
        // position, so the two ID lists must match one for one.
        Assert.Equal(itemIds, references);
        // With the sample's exemption, the last section ends with code 048.
        Assert.Equal("048", document.Descendants(P + "section").Last().Descendants(P + "code").Last().Attribute("code").Value);
    }

    [Theory]
    [InlineData("", "", "048", "048", "2.16.840.1.113883.2.9.6.1.22")]
    [InlineData("", "R01", "048", "R01", "2.16.840.1.113883.2.9.2.90.6.22")]
    [InlineData("", " ", "048", "048", "2.16.840.1.113883.2.9.6.1.22")]
    [InlineData("P01", "", "048", "P01", "2.16.840.1.113883.2.9.6.1.22")]
    [InlineData("P01", "R01", "048", "P01", "2.16.840.1.113883.2.9.2.90.6.22")]
    public void ExemptionIsBoxP01ElseRegionalElseNational(string box, string regional, string national, string code, string codeSystem)
    {
        XDocument output = Run("tornerix_specialistica.xml", root =>
        {
            XElement prescrizione = Prescrizione(root);
            Set(prescrizione, "riquadro_numero_esenzione", box);
            Set(prescrizione.Element("esenzione"), "codice_regionale", regional);
            Set(prescrizione.Element("esenzione"), "codice_nazionale", national);
        });
        XElement exemption = output.Descendants(P + "section").Last().Element(P + "entry").Descendants(P + "code").Single();
        Assert.Equal(code, exemption.Attribute("code").Value);
        Assert.Equal(codeSystem, exemption.Attribute("codeSystem").Value);
    }

    [Fact]
    public void NoExemptionCodeWritesNoExemptionEntry()
    {
        XDocument output = Run("tornerix_specialistica.xml", root => Set(Prescrizione(root).Element("esenzione"), "codice_nazionale", ""));
        // With only the national code cleared, the last section has no entry at all rather than an
        // empty one.
        Assert.Null(output.Descendants(P + "section").Last().Element(P + "entry"));
    }

    // Row A2: riga quantita 2; the row's type, package size, total and the riga's numero_sedute vary.
    [Theory]
    [InlineData("N", "3", "10", null, "10")]
    [InlineData("G", "3", "10", null, "4")]
    [InlineData("G", "3", "10", "3", "2")]
    [InlineData("C", "3", "10", null, "4")]
    [InlineData("C", "3", "9", null, "3")]
    [InlineData("G", "0", "10", null, "2")]
    public void RepeatNumberFollowsTheQuantityRules(string type, string size, string total, string sedute, string expected)
    {
        XDocument output = Run("tornerix_specialistica.xml", root =>
        {
            XElement row = root.Element("accertamenti").Elements("accertamento").Single(a => (string)a.Attribute("id") == "A2");
            Set(row, "tipo_quantita", type);
            Set(row, "quantita_confezione", size);
            Set(row, "quantita_totale", total);
            // The riga is matched by the same id as the accertamento, and null here removes
            // numero_sedute.
            Set(Prescrizione(root).Element("righe").Elements("riga").Single(r => (string)r.Attribute("id") == "A2"), "numero_sedute", sedute);
        });
        Assert.Equal(expected, Entry(output, 2).Element(P + "repeatNumber").Attribute("value").Value);
    }

    [Fact]
    public void AmbulatoryRowTakesItsQuantityFromThePackage()
    {
        Assert.Equal("5", Entry(Run("tornerix_specialistica.xml"), 4).Element(P + "repeatNumber").Attribute("value").Value);
    }

    [Theory]
    [InlineData("1", "Primo Accesso")]
    [InlineData("0", "Altra tipologia di Accesso")]
    [InlineData("2", null)]
    public void AccessTypeBecomesARequestedEncounter(string access, string display)
    {
        XDocument output = Run("tornerix_specialistica.xml", root => Set(root.Element("accertamenti").Element("accertamento"), "tipo_accesso", access));
        // Access 2 writes no encounter, so SingleOrDefault gives null and the ?. chain in the next
        // assertion yields null to match.
        XElement encounter = Entry(output, 1).Descendants(P + "encounter").SingleOrDefault();
        Assert.Equal(display, (string)encounter?.Element(P + "code").Attribute("displayName"));
        // The code is checked only when an encounter exists, and it must echo the input value.
        if (encounter != null) Assert.Equal(access, encounter.Element(P + "code").Attribute("code").Value);
    }

    [Theory]
    [InlineData("true", "UR")]
    [InlineData("false", null)]
    public void UrgencyWritesPriorityCodeOnlyWhenUrgent(string urgente, string priority)
    {
        XDocument output = Run("tornerix_specialistica.xml", root => Set(Prescrizione(root).Element("opzioni"), "urgente", urgente));
        // Every RQO observation must agree; when priorityCode is absent, the ?. yields null, which
        // the false row expects.
        Assert.All(output.Descendants(P + "observation").Where(o => (string)o.Attribute("moodCode") == "RQO"),
            o => Assert.Equal(priority, (string)o.Element(P + "priorityCode")?.Attribute("code")));
    }

    private static XElement Drug(XDocument output, int n) => output.Descendants(P + "substanceAdministration").ElementAt(n - 1);

    private static XElement Farmaco(XElement root, string id) => root.Element("farmaci").Elements("farmaco").Single(f => (string)f.Attribute("id") == id);

    [Fact]
    public void DrugPrescriptionBecomesOneSubstanceAdministrationPerDrug()
    {
        XDocument output = Run("tornerix_farmaceutica.xml");
        Assert.Equal("57833-6", output.Root.Element(P + "code").Attribute("code").Value);
        var drugs = output.Descendants(P + "substanceAdministration").ToList();
        var codes = drugs.Select(d => d.Descendants(P + "manufacturedLabeledDrug").Single().Element(P + "code")).ToList();
        Assert.Equal(new[] { "012745093", "026089019", "983790294" }, codes.Select(c => c.Attribute("code").Value));
        Assert.All(codes, c => Assert.Equal("2.16.840.1.113883.2.9.6.1.5", c.Attribute("codeSystem").Value));
        // As with the specialist rows, each drug code's reference must equal the item ID at the
        // same position.
        Assert.Equal(output.Descendants(P + "item").Select(i => i.Attribute("ID").Value), codes.Select(c => c.Descendants(P + "reference").Single().Attribute("value").Value));
        Assert.Equal(new[] { "2", "1", "1" }, drugs.Select(d => d.Descendants(P + "quantity").Single().Attribute("value").Value));
        // Only the first entryRelationship of each drug is read, and its single code must be
        // 250.00.
        Assert.All(drugs, d => Assert.Equal("250.00", d.Elements(P + "entryRelationship").First().Descendants(P + "code").Single().Attribute("code").Value));
        Assert.StartsWith("ESECUZIONE TAMPONE RAPIDO", codes[2].Attribute("displayName").Value);
        Assert.Equal("METFORMINA EG 500 mg 50 cpr", codes[0].Attribute("displayName").Value);
    }

    [Theory]
    [InlineData(1, "A10BA02")]
    [InlineData(2, null)]
    public void AtcZSuppressesTheAtcTranslation(int drug, string atc)
    {
        XElement code = Drug(Run("tornerix_farmaceutica.xml"), drug).Descendants(P + "manufacturedLabeledDrug").Single().Element(P + "code");
        // Only the translation in this code system is read: drug 1 must carry A10BA02 and drug 2
        // none, and more than one such translation would throw.
        Assert.Equal(atc, (string)code.Elements(P + "translation").SingleOrDefault(t => (string)t.Attribute("codeSystem") == "2.16.840.1.113883.6.73")?.Attribute("code"));
    }

    // Drug 2 is branded (®): its equivalence group stays only when the prescription's sintesi starts with a reason other than 4.
    [Theory]
    [InlineData("1. terapia cronica", 2, "GE001")]
    [InlineData("4. altro", 2, null)]
    [InlineData(null, 2, null)]
    [InlineData(null, 1, "GE001")]
    public void BrandedDrugKeepsEquivalenceGroupOnlyWithAReason(string sintesi, int drug, string group)
    {
        // A null sintesi removes the element, which tests the branded drug with no reason at all.
        XDocument output = Run("tornerix_farmaceutica.xml", root => Set(Prescrizione(root), "sintesi", sintesi));
        XElement code = Drug(output, drug).Descendants(P + "manufacturedLabeledDrug").Single().Element(P + "code");
        Assert.Equal(group, (string)code.Elements(P + "translation").SingleOrDefault(t => (string)t.Attribute("codeSystem") == "2.16.840.1.113883.2.9.6.1.51")?.Attribute("code"));
    }

    [Theory]
    [InlineData(" 13 ", "013")]
    [InlineData("X4", "004")]
    [InlineData("1234", "234")]
    [InlineData("", null)]
    public void AifaNoteOfTheFirstDrugIsAThreeDigitCode(string nota, string code)
    {
        XDocument output = Run("tornerix_farmaceutica.xml", root => Set(Farmaco(root, "F1"), "nota_cuf", nota));
        Assert.Equal(code, (string)Drug(output, 1).Descendants(P + "code").SingleOrDefault(c => (string)c.Attribute("codeSystemName") == "Note AIFA")?.Attribute("code"));
    }

    [Fact]
    public void AifaNoteGoesOnlyToTheFirstTwoDrugs()
    {
        XDocument output = Run("tornerix_farmaceutica.xml");
        // With the unedited sample, the first two drugs give 013 and 004, and the third writes no
        // AIFA code.
        Assert.Equal(new[] { "013", "004", null }, Enumerable.Range(1, 3).Select(n => (string)Drug(output, n).Descendants(P + "code").SingleOrDefault(c => (string)c.Attribute("codeSystemName") == "Note AIFA")?.Attribute("code")));
    }

    [Fact]
    public void DrugWithoutDiagnosisHasNoReason()
    {
        XDocument output = Run("tornerix_farmaceutica.xml", root => Prescrizione(root).Element("diagnosi").Remove());
        // Only entryRelationships with typeCode RSON are checked; others may remain.
        Assert.DoesNotContain(Drug(output, 1).Elements(P + "entryRelationship"), e => (string)e.Attribute("typeCode") == "RSON");
    }

    [Theory]
    [InlineData("tornerix_ricovero.xml", "57830-2", "act", "ACCM", "2.16.840.1.113883.2.9.2.90.6.4")]
    [InlineData("tornerix_richiesta_trasporto.xml", "57834-4", "act", "ACT", "2.16.840.1.113883.2.9.2.90.6.5")]
    [InlineData("tornerix_presidi_e_ausili.xml", "57829-4", "supply", "SPLY", "2.16.840.1.113883.2.9.2.90.6.6")]
    [InlineData("tornerix_riabilitativa.xml", "57831-0", "observation", "OBS", "2.16.840.1.113883.2.9.2.90.6.2")]
    public void OtherTypesAreCodedAgainstTheirCatalogue(string sample, string loinc, string element, string classCode, string codeSystem)
    {
        XDocument output = Run(sample);
        Assert.Equal(loinc, output.Root.Element(P + "code").Attribute("code").Value);
        // Entries come from the first section only, each reduced to its single child; a second
        // child would throw.
        var entries = output.Descendants(P + "section").First().Elements(P + "entry").Select(e => e.Elements().Single()).ToList();
        // The expected codes are read straight from the input's prestazione rows, the first codice
        // of each, so the output must keep their order and count.
        var rows = XDocument.Parse(Stylesheet.Sample(sample)).Descendants("prestazione").ToList();
        Assert.Equal(rows.Select(r => r.Element("codici").Element("codice").Value), entries.Select(e => e.Element(P + "code").Attribute("code").Value));
        // Comparing one tuple checks element name, classCode and code system together against the
        // sample's catalogue values.
        Assert.All(entries, e => Assert.Equal((element, classCode, codeSystem), (e.Name.LocalName, e.Attribute("classCode").Value, e.Element(P + "code").Attribute("codeSystem").Value)));
        Assert.Equal(output.Descendants(P + "item").Select(i => i.Attribute("ID").Value), entries.Select(e => e.Descendants(P + "reference").First().Attribute("value").Value));
    }

    [Fact]
    public void MedicalAidsQuantityComesFromTheRow()
    {
        // Supply quantities are expected as 1 and 30, in row order.
        Assert.Equal(new[] { "1", "30" }, Run("tornerix_presidi_e_ausili.xml").Descendants(P + "supply").Select(e => e.Element(P + "quantity").Attribute("value").Value));
    }
}
