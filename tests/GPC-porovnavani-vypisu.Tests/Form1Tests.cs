/*
 * Tests Form1 by writing GPC statement files to temporary files and parsing them with Form1's
 * non-public methods through reflection. They then check the merged comparison records and the
 * grid that shows them. Each file is read with ParseGPCFile, the two lists are paired with
 * MergeAndCompareGPCData, and DisplayResults fills dataGridViewResults. The tests then inspect the
 * grid's cell values, column headers, column visibility and row colours.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GPC_porovnavani_vypisu;
using Xunit;

public class Form1Tests
{
    /// <summary>
    /// A 074 header record; the tests expect parsing to skip it, so it yields no grid row and no
    /// parsed record.
    /// </summary>
    static readonly string Header = "074" + "0000000000000123" + "Test".PadRight(20) + "010126" + new string('0', 60);

    /// <summary>
    /// Concatenates fixed-width fields into one 075 transaction line. The amount is twelve digits
    /// in hundredths, so "000000150000" is shown as 1500.00, and code "1" makes it negative. The
    /// description is padded to 20 characters.
    /// </summary>
    static string Line075(string counterparty, string amount, string code, string variableSymbol, string description) =>
        "075" + "0000000000000123" + counterparty + "0000000000000" + amount + code + variableSymbol + "0008000308"
        + "0000000000" + "050126" + description.PadRight(20) + "0" + "0203" + "050126";

    static string WriteGpc(params string[] lines)
    {
        string path = Path.GetTempFileName();
        // Written as windows-1250 so that the Czech descriptions and messages are expected to come
        // back from the parser with their accents intact.
        File.WriteAllLines(path, lines, Encoding.GetEncoding("windows-1250"));
        return path;
    }

    /// <summary>
    /// The methods are private instance members. If a name is misspelled, GetMethod returns null
    /// and the call fails with NullReferenceException, and exceptions thrown inside the method
    /// arrive wrapped in TargetInvocationException.
    /// </summary>
    static object Call(Form1 form, string method, params object[] args) =>
        typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

    static object Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

    [Fact]
    public void ComparesTwoStatementsInTheGrid()
    {
        // A 078 message record placed between transactions; it becomes its own row, index 2, with
        // no amounts.
        string message = "078" + "Zpráva pro příjemce".PadRight(70);
        string file1 = WriteGpc(Header,
            Line075("0000000000000456", "000000150000", "1", "0000001001", "Nájemné leden"),
            Line075("0000000000000789", "000000025050", "2", "0000001002", "Žluťoučký kůň"),
            message,
            Line075("0000000000000111", "000000009900", "1", "0000001003", "Jen v prvním"));
        // Matches file1 except for a higher second amount (260.50 against 250.50) and a last
        // record with a different counterparty and variable symbol.
        string file2 = WriteGpc(Header,
            Line075("0000000000000456", "000000150000", "1", "0000001001", "Nájemné leden"),
            Line075("0000000000000789", "000000026050", "2", "0000001002", "Žluťoučký kůň"),
            message,
            Line075("0000000000000222", "000000001200", "2", "0000001004", "Jen ve druhém"));

        using (var form = new Form1())
        {
            var data1 = Call(form, "ParseGPCFile", file1);
            var data2 = Call(form, "ParseGPCFile", file2);
            Call(form, "DisplayResults", Call(form, "MergeAndCompareGPCData", data1, data2));

            var grid = (DataGridView)Field(form, "dataGridViewResults");
            string Cell(int row, string column) => grid.Rows[row].Cells[column].Value?.ToString();
            string[] Column(string column) => Enumerable.Range(0, grid.Rows.Count).Select(r => Cell(r, column)).ToArray();

            // Five rows: two paired transactions, the message row, and one row each for the two
            // records found in only one file.
            Assert.Equal(5, grid.Rows.Count);
            Assert.Equal(new[] { "0001001", "0001002", null, "0001003", "0001004" }, Column("VariableSymbol"));
            Assert.Equal(new[] { "Nájemné leden", "Žluťoučký kůň", null, "Jen v prvním", "Jen ve druhém" }, Column("Description"));
            Assert.Equal(new[] { (-1500m).ToString("F2"), 250.5m.ToString("F2"), null, (-99m).ToString("F2"), null }, Column("Částka1"));
            Assert.Equal(new[] { (-1500m).ToString("F2"), 260.5m.ToString("F2"), null, null, 12m.ToString("F2") }, Column("Částka2"));
            // Equal amounts are not a difference, while a changed amount or a record missing from
            // either file is.
            var different = new[] { false, true, false, true, true };
            Assert.Equal(different, Enumerable.Range(0, 5).Select(r => (bool)grid.Rows[r].Cells["IsDifferent"].Value));
            Assert.Equal("Zpráva pro příjemce", Cell(2, "RecipientMessage"));
            Assert.Equal("0800", Cell(0, "BankCode"));
            Assert.Equal("050126", Cell(4, "TransactionDate2"));
            Assert.Null(Cell(4, "TransactionDate1"));

            Assert.Equal(new[] { "Účet protistrany", "Kód banky", "Částka (1. soubor)", "Částka (2. soubor)", "Var. symbol",
                    "Datum transakce (1. soubor)", "Datum transakce (2. soubor)", "Popis transakce", "Zpráva u transakce", "Nalezen rozdíl" },
                grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
            Assert.False(grid.Columns["Type"].Visible);
            Assert.False(grid.Columns["AccountNumber"].Visible);

            // Drawing the grid makes it run its painting code, and the red-colour check below
            // relies on that having run first.
            using (var bitmap = new Bitmap(grid.Width, grid.Height))
                grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
            Assert.Equal(different, Enumerable.Range(0, 5).Select(r => grid.Rows[r].DefaultCellStyle.ForeColor == Color.Red));
        }
    }

    [Fact]
    public void PairsEachRecordOfTheSecondFileOnce()
    {
        string Splátka(string amount) => Line075("0000000000000456", amount, "2", "0000001005", "Splátka");
        // The second file has one more payment and lacks message A, so each file has one record
        // without a partner.
        string file1 = WriteGpc(Splátka("000000010000"), Splátka("000000020000"), "078" + "Zpráva A".PadRight(70), "078" + "Zpráva B".PadRight(70));
        string file2 = WriteGpc(Splátka("000000010000"), Splátka("000000020000"), Splátka("000000030000"), "078" + "Zpráva B".PadRight(70));

        using (var form = new Form1())
        {
            var results = ((IEnumerable)Call(form, "MergeAndCompareGPCData", Call(form, "ParseGPCFile", file1), Call(form, "ParseGPCFile", file2)))
                .Cast<Form1.GPCComparisonResult>();

            // Records pair in order by amount: message A finds no match and is marked different,
            // message B matches, and the 300.00 payment appears only at the end, from the second
            // file.
            Assert.Equal(new[] { $"{100m:F2}|{100m:F2}||False", $"{200m:F2}|{200m:F2}||False", "||Zpráva A|True", "||Zpráva B|False", $"|{300m:F2}||True" },
                results.Select(r => string.Join("|", r.Částka1, r.Částka2, r.RecipientMessage, r.IsDifferent)));
        }
    }

    [Fact]
    public void ReadsMessageRecordsAndSkipsOtherRecords()
    {
        // A 078 and a 079 record whose first 35 characters after the type are expected as the
        // message; the rest of each line is not read.
        string file = WriteGpc(Header,
            "078" + "První část zprávy".PadRight(35, '.') + "nečte se".PadRight(35),
            "079" + "Druhá část zprávy".PadRight(35, '.') + "nečte se".PadRight(35));

        using (var form = new Form1())
        {
            var records = ((IEnumerable)Call(form, "ParseGPCFile", file)).Cast<Form1.GPCRecord>().ToList();

            Assert.Equal(new[] { "Recipient Message Part 1", "Recipient Message Part 2" }, records.Select(r => r.Type));
            Assert.Equal(new[] { "První část zprávy".PadRight(35, '.'), "Druhá část zprávy".PadRight(35, '.') }, records.Select(r => r.RecipientMessage));
            Assert.All(records, r => Assert.Null(r.Amount));
        }
    }
}
