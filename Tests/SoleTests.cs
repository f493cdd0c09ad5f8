/*
 * Checks MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE by transforming prescription samples from samples/ and
 * reading the HL7 v2 XML that comes out. Run loads a sample and applies text replacements before
 * the transform, so a case can change input values away from a known baseline. Values walks a path
 * of child element names in the v2 namespace, and Rxo picks one order's RXO segment. The facts
 * cover which message type is chosen, the segments written for each order, and how single fields
 * are coded.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class SoleTests
{
    /// <summary>
    /// Every element of the output is in this namespace, so each lookup prefixes names with H; a
    /// bare name would find nothing.
    /// </summary>
    static readonly XNamespace H = "urn:hl7-org:v2xml";

    // A sample, with each (old, new) pair replaced in its text first.
    static XDocument Run(string sample, params string[] replacements)
    {
        string input = Stylesheet.Sample(sample);
        // Replacements are read two at a time as (old, new) pairs; with an odd count,
        // replacements[i + 1] is out of range for the last lone value.
        for (int i = 0; i < replacements.Length; i += 2)
        {
            // Failing when the old text is missing stops a changed sample from quietly running the
            // unaltered baseline and passing for the wrong reason.
            Assert.Contains(replacements[i], input);
            // string.Replace changes every occurrence, and each pair works on the text left by the
            // pairs before it.
            input = input.Replace(replacements[i], replacements[i + 1]);
        }
        return Stylesheet.Transform(typeof(MW_PUBL_IMPEGNATIVA_to_DEMAT_SOLE), input);
    }

    /// <summary>
    /// Starting from the single node, each name replaces the current set with all children of that
    /// name, so a path can fan out over repeated elements. Values come back in document order, and
    /// the array is empty when any step finds nothing, as ORC.8 on the second order is in
    /// TerWritesOmpO09WithProtocolAndFollowUp.
    /// </summary>
    static string[] Values(XContainer node, params string[] path) =>
        path.Aggregate(new[] { node }.Cast<XContainer>(), (nodes, name) => nodes.SelectMany(n => n.Elements(H + name)))
            .Cast<XElement>().Select(e => e.Value).ToArray();

    /// <summary>
    /// order is zero-based over OMP_O09.ORDER elements; ElementAt throws when there are fewer
    /// orders, and only the first RXO of the order is returned.
    /// </summary>
    static XElement Rxo(XDocument message, int order) =>
        message.Root.Elements(H + "OMP_O09.ORDER").ElementAt(order).Element(H + "RXO");

    [Fact]
    public void AccWritesOmgO19WithOneOrderPerService()
    {
        XDocument message = Run("sole_acc.xml");
        Assert.Equal("OMG_O19", message.Root.Name.LocalName);
        Assert.Equal(new[] { "01/03/2024" }, message.Root.Elements(H + "NTE").Where(n => Values(n, "NTE.4", "CE.1")[0] == "VersioneSOLE").Select(n => Values(n, "NTE.3")[0]));
        Assert.Equal(new[] { "RSSMRA80A01A944Z" }, Values(message.Root, "OMG_O19.PATIENT", "PID", "PID.3", "CX.1"));
        XElement[] orders = message.Root.Elements(H + "OMG_O19.ORDER").ToArray();
        Assert.Equal(2, orders.Length);
        // SelectMany keeps the order sequence, so { "1", "2" } means the first order's TQ1 carries
        // 1 and the second's carries 2.
        Assert.Equal(new[] { "1", "2" }, orders.SelectMany(o => Values(o, "OMG_O19.TIMING", "TQ1", "TQ1.2", "CQ.1")));
        Assert.Equal(new[] { "1", "B" }, Values(orders[0], "OMG_O19.TIMING", "TQ1", "TQ1.9", "CWE.1"));
        Assert.Equal(new[] { "89.52", "89.7" }, orders.SelectMany(o => Values(o, "OBR", "OBR.4", "CE.1")));
        Assert.Equal(new[] { "080A12345678901" }, Values(orders[1], "ORC", "ORC.2", "EI.1"));
        Assert.Equal(new[] { "Portare esami precedenti" }, Values(orders[0], "NTE", "NTE.3"));
    }

    [Fact]
    public void TerWritesOmpO09WithProtocolAndFollowUp()
    {
        XDocument message = Run("sole_ter.xml");
        Assert.Equal("OMP_O09", message.Root.Name.LocalName);
        Assert.Contains(message.Root.Elements(H + "NTE"), n => Values(n, "NTE.4", "CE.1")[0] == "DataFU" && Values(n, "NTE.3")[0] == "20240915");
        XElement[] orders = message.Root.Elements(H + "OMP_O09.ORDER").ToArray();
        Assert.Equal(2, orders.Length);
        Assert.Equal(new[] { "PT-77" }, Values(orders[0], "ORC", "ORC.8", "EIP.1", "EI.1"));
        Assert.Empty(Values(orders[1], "ORC", "ORC.8"));
        Assert.Equal(new[] { "1", "2" }, orders.SelectMany(o => Values(o, "OMP_O09.TIMING", "TQ1", "TQ1.2", "CQ.1")));
        Assert.Equal(new[] { "025300018" }, Values(orders[0], "RXO", "RXO.1", "CE.1"));
        Assert.Equal(new[] { "1 cpr al giorno" }, Values(orders[0], "RXO", "RXO.7", "CE.2"));
        Assert.Equal(new[] { "A02BC02", "1", "1234" }, Values(orders[0], "RXO", "RXO.24", "CE.1"));
        Assert.All(orders, o => Assert.NotNull(o.Element(H + "RXR")));
    }

    [Theory]
    [InlineData("ACC", "OMG_O19")]
    [InlineData("RIA", "OMG_O19")]
    [InlineData("TER", "OMP_O09")]
    [InlineData("FAR", "OMP_O09")]
    public void MessageFollowsPrescriptionType(string type, string message)
    {
        // Matching the tag together with its trailing '<' limits the replacement to the tag's
        // content. The same ACC sample serves all four rows, so only tipo_prescrizione decides the
        // message.
        Assert.Equal(message, Run("sole_acc.xml", "<tipo_prescrizione>ACC<", "<tipo_prescrizione>" + type + "<").Root.Name.LocalName);
    }

    [Theory]
    [InlineData("M", new[] { "025300018", "PANTOPRAZOLO 20MG 14 CPR", "AIC" })]
    [InlineData("A", new[] { "", "PANTOPRAZOLO 20MG 14 CPR", "" })]
    public void PrintModeABlanksTheAic(string printMode, string[] rxo1)
    {
        // The M row replaces the value with itself, so it checks the unaltered sample as the
        // baseline for the A row.
        XElement rxo = Rxo(Run("sole_ter.xml", "<modo_stampa>M<", "<modo_stampa>" + printMode + "<"), 0);
        Assert.Equal(rxo1, rxo.Element(H + "RXO.1").Elements().Select(e => e.Value));
    }

    [Fact]
    public void CovidSwabAicGetsItsFixedDescription()
    {
        XDocument message = Run("sole_ter.xml", "<codice_aic>025300018<", "<codice_aic>983790294<");
        Assert.StartsWith("ESECUZIONE TAMPONE RAPIDO", Values(Rxo(message, 0), "RXO.1", "CE.2")[0]);
    }

    [Theory]
    [InlineData("2. Continuita terapeutica", "2", "2. Continuita terapeutica", true)]
    [InlineData("7x", "4", "7x", false)]
    [InlineData("", "4", "4. Non art.15, comma 11-bis (Linee guida TS 25/2/2013)", false)]
    public void RegisteredMarkMakesTheDrugNonSubstitutable(string sintesi, string reason, string reasonText, bool keepsEquivalence)
    {
        XDocument message = Run("sole_ter.xml", "<sintesi>2. Continuita terapeutica<", "<sintesi>" + sintesi + "<");
        XElement rxo = Rxo(message, 0);
        // Single fails the test when the first order has no nonSost entry or has more than one.
        XElement nonSost = rxo.Elements(H + "RXO.24").Single(e => Values(e, "CE.3")[0] == "nonSost");
        Assert.Equal(new[] { reason }, Values(nonSost, "CE.4"));
        Assert.Equal(reasonText, Values(rxo, "RXO.20", "CE.2")[0]);
        Assert.Equal(keepsEquivalence, rxo.Elements(H + "RXO.24").Any(e => Values(e, "CE.3")[0] == "gruppoEquivalenza"));
        // Whatever sintesi is, the second order must never get a nonSost entry.
        Assert.DoesNotContain(Rxo(message, 1).Elements(H + "RXO.24"), e => Values(e, "CE.3")[0] == "nonSost");
    }

    [Theory]
    [InlineData("1", "001")]
    [InlineData("75", "075")]
    [InlineData(".", null)]
    public void AifaNoteIsPaddedToThreeDigits(string nota, string written)
    {
        XElement rxo = Rxo(Run("sole_ter.xml", "<nota_cuf>1<", "<nota_cuf>" + nota + "<"), 0);
        // SingleOrDefault yields null when there is no AIFA entry, which the "." row expects; two
        // AIFA entries would throw.
        Assert.Equal(written, rxo.Elements(H + "RXO.20").Where(e => Values(e, "CE.2")[0] == "AIFA").Select(e => Values(e, "CE.1")[0]).SingleOrDefault());
    }

    [Theory]
    [InlineData("<codice_atc>Z</codice_atc>", new[] { "A02BC02" })]
    [InlineData("<codice_atc>A02BC01</codice_atc>", new[] { "A02BC01" })]
    [InlineData("<codice_atc> </codice_atc>", new string[0])]
    public void AtcSkipsZ(string firstAtc, string[] written)
    {
        XElement rxo = Rxo(Run("sole_ter.xml", "<codice_atc>Z</codice_atc>", firstAtc), 0);
        Assert.Equal(written, rxo.Elements(H + "RXO.24").Where(e => Values(e, "CE.3")[0] == "ATC").Select(e => Values(e, "CE.1")[0]));
    }

    [Theory]
    [InlineData("", "E01", new[] { "RE2" }, "N")]
    [InlineData("", "QB", new[] { "QB", "RE2" }, "N")]
    [InlineData("013", "E01", new string[0], "013")]
    public void IncomeBandsOnlyWithoutExemption(string exemption, string patientExemption, string[] bands, string pv1Exemption)
    {
        // The first pair fills the empty codice with exemption, and the second swaps codice E01
        // for patientExemption. With no exemption, bands are written (E01 gives RE2, QB gives QB
        // and RE2) and PV1.20 gets N. With 013, no band is written and PV1.20 carries 013 itself.
        XElement patient = Run("sole_acc.xml", "<codice></codice>", "<codice>" + exemption + "</codice>", "<codice>E01</codice>", "<codice>" + patientExemption + "</codice>").Root.Element(H + "OMG_O19.PATIENT");
        Assert.Equal(bands, patient.Elements(H + "NTE").Where(n => Values(n, "NTE.4", "CE.1")[0] == "FasciaReddito").Select(n => Values(n, "NTE.3")[0]));
        Assert.Equal(new[] { pv1Exemption }, Values(patient, "OMG_O19.PATIENT_VISIT", "PV1", "PV1.20", "FC.1"));
    }

    [Theory]
    [InlineData("X", "U")]
    [InlineData("F", "F")]
    public void SexXIsSentAsU(string sex, string written)
    {
        XDocument message = Run("sole_acc.xml", "<sesso>X<", "<sesso>" + sex + "<");
        Assert.Equal(new[] { written }, Values(message.Root, "OMG_O19.PATIENT", "PID", "PID.8"));
    }

    [Theory]
    [InlineData("999215", "215", "")]
    [InlineData("037006", "100", "ITALIANA")]
    public void ForeignBirthPlaceGivesTheStateCode(string birthCode, string state, string citizenship)
    {
        // 999215 is the sample's own value, so that row is the baseline: state code 215 with an
        // empty citizenship name, against 100 and ITALIANA for 037006.
        XDocument message = Run("sole_acc.xml", "<codice_comune_istat>999215<", "<codice_comune_istat>" + birthCode + "<");
        XElement citizenshipField = message.Root.Element(H + "OMG_O19.PATIENT").Element(H + "PID").Element(H + "PID.26");
        Assert.Equal(new[] { state, citizenship, "ISTAT" }, citizenshipField.Elements().Select(e => e.Value));
    }
}
