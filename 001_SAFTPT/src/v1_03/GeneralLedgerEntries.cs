/*
 * Loads the general-ledger section of a SAF-T (PT) file as a tree of journals, transactions and
 * lines, and keeps its entry count and its debit and credit totals. Each XmlNode constructor
 * checks the element name, calls Belsavo.SAFT.PreencherNode, then builds its child objects, so
 * parsing runs top-down from GeneralLedgerEntries to Line. Transactions and lines resolve
 * customers, suppliers and accounts by code against saft.Ficheiros. Those master files need to be
 * in place first, or the references stay null or the lookup fails. A child list stays null when no
 * matching element exists, and CalcularTotais skips null lists.
 */
using System;
using System.Collections.Generic;
using Belsavo.Xml;
using Belsavo;
using System.Data;

namespace SAFT_PT.v1_03
{
    public class GeneralLedgerEntries
    {
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get
            {
                return saft;
            }
        }

        private SAFT_PT saft;

        /// <summary>
        /// CalcularTotais derives these three values. Their public setters allow overriding, but
        /// nothing recomputes them when Diários changes later.
        /// </summary>
        private int NumberOfEntries;
        private double TotalDebit;
        private double TotalCredit;
        private List<Journal> Journal;


        /// <summary>
        /// Runs CalcularTotais while Journal is still null, which leaves all three totals at 0.
        /// Journal is not created here, so an instance built this way returns null from Diários.
        /// </summary>
        public GeneralLedgerEntries(SAFT_PT saft)
        {
            this.saft = saft;
            TotalCredit = 0;
            TotalDebit = 0;
            NumberOfEntries = 0;
            CalcularTotais();
        }

        /// <summary>
        /// PreencherNode runs on the root first, and the Journal children are added after it. The
        /// final CalcularTotais call overwrites NumberOfEntries, TotalDebit and TotalCredit with
        /// values counted from the parsed lines, replacing whatever PreencherNode put in them.
        /// </summary>
        public GeneralLedgerEntries(System.Xml.XmlNode generalEntries, SAFT_PT saft)
            : this(saft)
        {
            if (generalEntries.Name == "GeneralLedgerEntries")
            {
                Belsavo.SAFT.PreencherNode(generalEntries, this, false);

                foreach (System.Xml.XmlNode no in generalEntries.ChildNodes)
                {
                    if (no.Name == "Journal")
                    {
                        if (Journal == null)
                        {
                            Journal = new List<Journal>();
                        }

                        Journal.Add(new Journal(no, saft));
                    }
                }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo GeneralLedgerEntries Fornecido não é válido. Nome = " + generalEntries.Name);
            }

            CalcularTotais();
        }

        /// <summary>
        /// Counts transactions, not lines, and sums Crédito and Débito over every line. For
        /// example, one journal holding two transactions whose lines debit 100 and 50 and credit
        /// 150 gives NumberOfEntries 2, TotalDebit 150 and TotalCredit 150. A journal with null
        /// Transacções, or a transaction with null Linhas, adds nothing.
        /// </summary>
        private void CalcularTotais()
        {
            double Credit = 0;

            double Debit = 0;

            int NoOfEntries = 0;

            if (Journal != null)
            {
                foreach (Journal j in Journal)
                {
                    if (j.Transacções == null)
                    {
                        continue;
                    }

                    NoOfEntries += j.Transacções.Count;

                    foreach (Transaction t in j.Transacções)
                    {
                        if (t.Linhas == null)
                        {
                            continue;
                        }

                        foreach (Line l in t.Linhas)
                        {
                            Credit += l.Crédito;
                            Debit += l.Débito;
                        }
                    }
                }
            }

            NumberOfEntries = NoOfEntries;
            TotalCredit = Credit;
            TotalDebit = Debit;
        }


        public int NumeroDeEntradas { get { return NumberOfEntries; } set { NumberOfEntries = value; } }
        public double DébitoTotal { get { return TotalDebit; } set { TotalDebit = value; } }
        public double CréditoTotal { get { return TotalCredit; } set { TotalCredit = value; } }
        public List<Journal> Diários { get { return Journal; } set { Journal = value; } }
    }

    public class Journal
    {
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get
            {
                return saft;
            }
        }


        private SAFT_PT saft;
        private string JournalID;
        private string Description;
        private List<Transaction> Transaction;



        /// <summary>
        /// Transaction is left null here; the XML constructor creates the list only when it meets
        /// the first Transaction child.
        /// </summary>
        public Journal(SAFT_PT saft)
        {
            this.saft = saft;

            JournalID = "";
            Description = "";
        }

        public Journal(System.Xml.XmlNode jornal, SAFT_PT saft)
             : this(saft)
        {
            if (jornal.Name == "Journal")
            {
                Belsavo.SAFT.PreencherNode(jornal, this, false);
                foreach (System.Xml.XmlNode no in jornal.ChildNodes)
                {
                    if (no.Name == "Transaction")
                    {
                        if (Transaction == null)
                        {
                            Transaction = new List<Transaction>();
                        }

                        Transaction.Add(new Transaction(no, saft));
                    }
                }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Journal Fornecido não é válido. Nome = " + jornal.Name);
            }
        }

        public string Numero { get { return JournalID; } set { JournalID = value; } }

        public string Descrição { get { return Description; } set { Description = value; } }

        public List<Transaction> Transacções { get { return Transaction; } set { Transaction = value; } }

        public override string ToString()
        {
            return JournalID;
        }
    }


    public class Transaction
    {
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get
            {
                return saft;
            }
        }

        private SAFT_PT saft;

        private string TransactionID;
        private int Period;
        private DateTime TransactionDate;
        private string SourceID;
        private string Description;
        private string DocArchivalNumber;
        private string TransactionType;
        private DateTime GLPostingDate;
        private Cliente CustomerID;
        private Fornecedor SupplierID;
        private List<Line> Line;

        internal int ID = 0;


        /// <summary>
        /// TransactionDate and GLPostingDate are not set, so until they are assigned, Data and
        /// DataCompleta read back DateTime.MinValue formatted as yyyy-MM-dd. The line list and the
        /// customer and supplier references stay null.
        /// </summary>
        public Transaction(SAFT_PT saft)
        {
            this.saft = saft;

            TransactionID = "";
            SourceID = "";
            Period = 0;
            Description = "";
            DocArchivalNumber = "";
            TransactionType = "";
        }

        public Transaction(System.Xml.XmlNode trans, SAFT_PT saft)
            : this(saft)
        {
            if (trans.Name == "Transaction")
            {
                Belsavo.SAFT.PreencherNode(trans, this, false);
                // Both name checks run for every child, so CustomerID and SupplierID may appear
                // anywhere among the lines. List.Find returns the first match or null, so an
                // unknown code leaves Cliente or Fornecedor null rather than failing.
                // saft.Ficheiros and its lists must be non-null for the lookup to run.
                foreach (System.Xml.XmlNode no in trans.ChildNodes)
                {
                    if (no.Name == "Line")
                    {
                        if (Line == null)
                        {
                            Line = new List<Line>();
                        }

                        Line.Add(new Line(no, saft));
                    }
                    // Customer and supplier are looked up by their codes in the master files.
                    if (no.Name == "CustomerID") { CustomerID = saft.Ficheiros.Clientes.Find(c => c.NumeroDeCliente == no.InnerText); }
                    if (no.Name == "SupplierID") { SupplierID = saft.Ficheiros.Fornecedores.Find(f => f.NumeroDeFornecedor == no.InnerText); }
                }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Transaction Fornecido não é válido. Nome = " + trans.Name);
            }
        }


        public string NumeroDoMovimento { get { return TransactionID; } set { TransactionID = value; } }
        public int Periodo { get { return Period; } set { Period = value; } }
        /// <summary>
        /// Dates are held as DateTime and exchanged as text. The setters use DateTime.Parse, which
        /// follows the current culture and throws on unreadable or null text. The getters format as
        /// yyyy-MM-dd, so any time part is dropped on read.
        /// </summary>
        public string Data { get { return TransactionDate.ToString("yyyy-MM-dd"); } set { TransactionDate = DateTime.Parse(value); } }
        public string Utilizador { get { return SourceID; } set { SourceID = value; } }
        public string Descrição { get { return Description; } set { Description = value; } }
        public string NumeroDoArquivo { get { return DocArchivalNumber; } set { DocArchivalNumber = value; } }
        public string Tipo { get { return TransactionType; } set { TransactionType = value; } }
        public string DataCompleta { get { return GLPostingDate.ToString("yyyy-MM-dd"); } set { GLPostingDate = DateTime.Parse(value); } }
        public Cliente Cliente { get { return CustomerID; } set { CustomerID = value; } }
        public Fornecedor Fornecedor { get { return SupplierID; } set { SupplierID = value; } }
        public List<Line> Linhas { get { return Line; } set { Line = value; } }
        public override string ToString()
        {
            return TransactionID;
        }
    }

    /// <summary>
    /// One posting line. AccountID holds the POC object itself rather than a code, so the account
    /// code is read through ContaDoMovimento.CodigoDaConta.
    /// </summary>
    public class Line
    {
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get
            {
                return saft;
            }
        }

        private SAFT_PT saft;
        private string RecordID;
        private POC AccountID;
        private string SourceDocumentID;
        private DateTime SystemEntryDate;
        private string Description;
        private double DebitAmount;
        private double CreditAmount;

        public Line(SAFT_PT saft)
        {
            this.saft = saft;
            CreditAmount = 0;
            DebitAmount = 0;
            Description = "";
            RecordID = "";
            SourceDocumentID = "";
        }

        /// <summary>
        /// linha["AccountID"] is the first child element with that name, or null when there is
        /// none, in which case ContaDoMovimento stays null. The match against CodigoDaConta is
        /// exact, with no trimming of the element text.
        /// </summary>
        public Line(System.Xml.XmlNode linha, SAFT_PT saft) : this(saft)
        {
            if (linha.Name == "Line")
            {
                Belsavo.SAFT.PreencherNode(linha, this, false);
                // The account is looked up by its code in the chart of accounts.
                if (linha["AccountID"] != null) { AccountID = saft.Ficheiros.PlanoDeContas.Find(p => p.CodigoDaConta == linha["AccountID"].InnerText); }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha.Name);
            }
        }

        /// <summary>
        /// Builds a line from a data row instead of XML. The (int) cast unboxes GeneralLedgerID, so
        /// the column must hold a non-null Int32 or the cast throws InvalidCastException. The first
        /// account whose internal ID matches is chosen, and if none matches the account stays null.
        /// </summary>
        public Line(System.Data.DataRow linha, SAFT_PT saft) : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);

            foreach (POC p in saft.Ficheiros.PlanoDeContas)
            {
                if (p.ID == (int)linha["GeneralLedgerID"])
                {
                    AccountID = p;
                    break;
                }
            }
        }



        public string NumeroDaLinha { get { return RecordID; } set { RecordID = value; } }
        public POC ContaDoMovimento { get { return AccountID; } set { AccountID = value; } }
        public string Documento { get { return SourceDocumentID; } set { SourceDocumentID = value; } }
        /// <summary>
        /// Formats as yyyy-MM-ddTHH:mm:ss, where the T is copied literally and seconds are the
        /// smallest unit kept.
        /// </summary>
        public string Data { get { return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss"); } set { SystemEntryDate = DateTime.Parse(value); } }
        public string Descrição { get { return Description; } set { Description = value; } }
        public double Débito { get { return DebitAmount; } set { DebitAmount = value; } }
        public double Crédito { get { return CreditAmount; } set { CreditAmount = value; } }

        public override string ToString()
        {
            return RecordID;
        }
    }
}
