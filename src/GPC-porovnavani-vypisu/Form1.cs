/*
 * Lets the user pick two GPC bank statement files, parses each into records by fixed character
 * positions, pairs records from the two files and shows the pairs in the grid. Form1_Load drives
 * the sequence: SelectFile twice, ParseGPCFile per file, MergeAndCompareGPCData, then
 * DisplayResults. DisplayResults binds the grid and only then hooks
 * DataGridViewResults_RowPrePaint, which reads the IsDifferent column to paint rows red. The grid
 * is the only state the methods share.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Linq;


namespace GPC_porovnavani_vypisu
{
    public partial class Form1 : Form
    {

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One parsed line; every property is a string, and Type holds one of three fixed labels
        /// that MergeAndCompareGPCData compares for equality.
        /// </summary>
        public class GPCRecord
        {
            public string Type { get; set; }
            public string AccountNumber { get; set; }
            public string CounterpartyAccount { get; set; }
            public string Amount { get; set; }
            public string TransactionDate { get; set; }
            public string VariableSymbol { get; set; }
            public string BankCode { get; set; }
            public string Description { get; set; }
            public string RecipientMessage { get; set; }
        }

        /// <summary>
        /// Property names become the grid's column names, which DisplayResults and the RowPrePaint
        /// handler look up by string, so renaming a property breaks those lookups.
        /// </summary>
        public class GPCComparisonResult
        {
            public string Type { get; set; }
            public string AccountNumber { get; set; }
            public string CounterpartyAccount { get; set; }
            public string BankCode { get; set; }
            public string Částka1 { get; set; }
            public string Částka2 { get; set; }
            public string VariableSymbol { get; set; }
            public string TransactionDate1 { get; set; }
            public string TransactionDate2 { get; set; }
            public string Description { get; set; }
            public string RecipientMessage { get; set; }
            public bool IsDifferent { get; set; }
        }

      
        /// <summary>
        /// Both dialogs are shown before either answer is checked; cancelling either one leaves the
        /// grid unbound.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string file1Path = SelectFile("Vyberte první GPC soubor pro porovnání");
            string file2Path = SelectFile("Vyberte druhý GPC soubor pro porovnání");

            if (file1Path == null || file2Path == null)
            {
                MessageBox.Show("Vyberte oba soubory pro porovnání!", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            List<GPCRecord> data1 = ParseGPCFile(file1Path);
            List<GPCRecord> data2 = ParseGPCFile(file2Path);

            var comparisonResult = MergeAndCompareGPCData(data1, data2);

            DisplayResults(comparisonResult);
        }
        /// <summary>
        /// Returns null when the dialog is closed without OK; the using block disposes the dialog
        /// on both paths.
        /// </summary>
        private string SelectFile(string title)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = title;
                openFileDialog.Filter = "GPC files (*.gpc)|*.gpc|All files (*.*)|*.*";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    return openFileDialog.FileName;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads lines lazily with the windows-1250 code page and keeps only lines starting with
        /// 075, 078 or 079, in file order; all other lines are skipped.
        /// </summary>
        private List<GPCRecord> ParseGPCFile(string filePath)
        {
            List<GPCRecord> records = new List<GPCRecord>();

            foreach (var line in File.ReadLines(filePath, System.Text.Encoding.GetEncoding("windows-1250")))
            {
                // A 075 line shorter than 117 characters makes Substring throw
                // ArgumentOutOfRangeException. The amount spans characters 48–59 and its sign sits
                // at 60.
                if (line.StartsWith("075"))
                {
                    records.Add(new GPCRecord
                    {
                        Type = "Transaction",
                        AccountNumber = line.Substring(3, 16).Trim(),
                        CounterpartyAccount = line.Substring(19, 16).Trim(),
                        BankCode = line.Substring(73, 4).Trim(),
                        Amount = ConvertAmount(line.Substring(48, 12), line.Substring(60, 1)),
                        TransactionDate = line.Substring(91, 6).Trim(),
                        VariableSymbol = line.Substring(64, 7).Trim(),
                        Description = line.Substring(97, 20).Trim()
                    });
                }
                else if (line.StartsWith("078"))
                {
                    // Message lines set only Type and RecipientMessage, so their variable symbol
                    // and description stay null and match any other message line of the same part
                    // and text.
                    records.Add(new GPCRecord
                    {
                        Type = "Recipient Message Part 1",
                        RecipientMessage = line.Substring(3, 35).Trim()
                    });
                }
                else if (line.StartsWith("079"))
                {
                    records.Add(new GPCRecord
                    {
                        Type = "Recipient Message Part 2",
                        RecipientMessage = line.Substring(3, 35).Trim()
                    });
                }
            }

            return records;
        }

        /// <summary>
        /// Implied two decimals: "000000012345" with sign "1" gives 12345 / 100 = 123.45, returned
        /// as -123.45. Parsing and formatting use the current culture, so the decimal separator may
        /// be a comma, and non-numeric text throws FormatException.
        /// </summary>
        private string ConvertAmount(string amountString, string sign)
        {
            decimal amount = Convert.ToDecimal(amountString) / 100;
            return (sign == "1" ? -amount : amount).ToString("F2");
        }

        /// <summary>
        /// Greedy pairing: each data1 record takes the first still-unmatched data2 record with
        /// equal VariableSymbol, Description, Type and RecipientMessage. Amount and dates are not
        /// part of the key.
        /// </summary>
        private List<GPCComparisonResult> MergeAndCompareGPCData(List<GPCRecord> data1, List<GPCRecord> data2)
        {
            List<GPCComparisonResult> mergedResults = new List<GPCComparisonResult>();
            List<GPCRecord> unmatched2 = new List<GPCRecord>(data2);

            foreach (var record1 in data1)
            {
                var matchingRecord = unmatched2.FirstOrDefault
                (r => r.VariableSymbol == record1.VariableSymbol && r.Description == record1.Description
                    && r.Type == record1.Type && r.RecipientMessage == record1.RecipientMessage);
                // Removing the match stops one data2 record from pairing twice, so duplicate keys
                // pair one-to-one in file order. When there is no match, Remove(null) simply
                // returns false.
                unmatched2.Remove(matchingRecord);

                // IsDifferent is set only by a missing partner or unequal amount strings;
                // differing dates are shown but never flagged.
                mergedResults.Add(new GPCComparisonResult
                {
                    Type = record1.Type,
                    AccountNumber = record1.AccountNumber,
                    CounterpartyAccount = record1.CounterpartyAccount,
                    BankCode = record1.BankCode,
                    Částka1 = record1.Amount,
                    Částka2 = matchingRecord?.Amount,
                    VariableSymbol = record1.VariableSymbol,
                    TransactionDate1 = record1.TransactionDate,
                    TransactionDate2 = matchingRecord?.TransactionDate,
                    Description = record1.Description,
                    RecipientMessage = record1.RecipientMessage,
                    IsDifferent = matchingRecord == null || record1.Amount != matchingRecord.Amount
                });
            }

            // Iterating data2 rather than unmatched2 keeps the second file's order. Contains uses
            // reference equality, since GPCRecord does not override Equals, so exactly the records
            // never removed above are appended.
            foreach (var record2 in data2)
            {
                if (unmatched2.Contains(record2))
                {
                    mergedResults.Add(new GPCComparisonResult
                    {
                        Type = record2.Type,
                        AccountNumber = record2.AccountNumber,
                        CounterpartyAccount = record2.CounterpartyAccount,
                        BankCode = record2.BankCode,
                        Částka1 = null,
                        Částka2 = record2.Amount,
                        VariableSymbol = record2.VariableSymbol,
                        TransactionDate1 = null,
                        TransactionDate2 = record2.TransactionDate,
                        Description = record2.Description,
                        RecipientMessage = record2.RecipientMessage,
                        IsDifferent = true
                    });
                }
            }

            return mergedResults;
        }

        /// <summary>
        /// Binding auto-generates one column per GPCComparisonResult property. A name lookup that
        /// finds no column returns null and the next member access throws.
        /// </summary>
        private void DisplayResults(List<GPCComparisonResult> results)
        {

            dataGridViewResults.DataSource = results;
            dataGridViewResults.Columns["CounterpartyAccount"].HeaderText = "Účet protistrany";
            dataGridViewResults.Columns["VariableSymbol"].HeaderText = "Var. symbol";
            dataGridViewResults.Columns["BankCode"].HeaderText = "Kód banky";
            dataGridViewResults.Columns["TransactionDate1"].HeaderText = "Datum transakce (1. soubor)";
            dataGridViewResults.Columns["TransactionDate2"].HeaderText = "Datum transakce (2. soubor)";
            dataGridViewResults.Columns["Částka1"].HeaderText = "Částka (1. soubor)";
            dataGridViewResults.Columns["Částka2"].HeaderText = "Částka (2. soubor)";
            dataGridViewResults.Columns["Description"].HeaderText = "Popis transakce";
            dataGridViewResults.Columns["RecipientMessage"].HeaderText = "Zpráva u transakce";
            dataGridViewResults.Columns["IsDifferent"].HeaderText = "Nalezen rozdíl";
            dataGridViewResults.Columns["Type"].Visible = false;
            dataGridViewResults.Columns["AccountNumber"].Visible = false;
            
            // Subscribing here, after binding, means the handler never sees an unbound grid; a
            // second call would add a second subscription.
            dataGridViewResults.RowPrePaint += DataGridViewResults_RowPrePaint;
        }
        


      
        private void DataGridViewResults_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            // The cast assumes every painted row is bound to a result, so its IsDifferent cell
            // always holds a bool.
            var isDifferent = (bool)dataGridView.Rows[e.RowIndex].Cells["IsDifferent"].Value;

            // Rows only ever turn red here, and nothing resets their colour.
            if (isDifferent)
            {
                dataGridView.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
            }
        }
        
    }
}
