using System;
using System.Collections.Generic;
using System.Xml;
using Belsavo;
using System.ComponentModel;

namespace SAFT_PT.v1_02
{
    /// <summary>
    /// Esta estrutura de dados permite especificar lançamentos no ou para efeitos de escrituração em qualquer aplicação informática de contabilidade.
    /// </summary>
    public class GeneralLedgerEntries
    {
        private SAFT_PT saft;
        private int NumberOfEntries;
        private Double TotalDebit;
        private Double TotalCredit;

        private List<Journal> Journal;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Esta estrutura de dados permite especificar lançamentos no ou para efeitos de escrituração em qualquer aplicação informática de contabilidade.
        /// </summary>
        /// <param name="generalEntries">XmlNode gerado no ficheiro xml</param>
        /// <param name="saft">Aplicação que carregou esta estrutura</param>
        /// <exception cref="System.Xml.XmlException" />
        public GeneralLedgerEntries(XmlNode generalEntries, SAFT_PT saft)
            : this(saft)
        {
            // Only a node named exactly "GeneralLedgerEntries" is accepted; any other name throws
            // XmlException before totals are computed. A null node throws NullReferenceException
            // here.
            if (generalEntries.Name == "GeneralLedgerEntries")
            {
                // Fills the scalar fields from the node first; the Journal children are then read
                // by hand below, so each Journal gets its own constructor and parent file
                // reference.
                SAFT.PreencherNode(generalEntries, this, false);

                foreach (XmlNode node in generalEntries.ChildNodes)
                {
                    if (node.Name == "Journal")
                    {
                        // The list is created lazily, so Diários stays null when the section has
                        // no Journal element; callers must handle null, not just an empty list.
                        if (this.Journal == null) this.Journal = new List<Journal>(); 
                        this.Journal.Add(new Journal(node, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo GeneralLedgerEntries Fornecido não é válido. Nome = " + generalEntries.Name);

            // Totals are recomputed from the parsed lines, so they replace whatever
            // NumberOfEntries, TotalDebit and TotalCredit values the fill step read from the file.
            CalcularTotais();
        }
        /// <summary>
        /// Cria uma nova estrutura de dados. AVISO: Não pode encontrar-se dentro de outra estrutura.
        /// </summary>
        /// <param name="saft">FicheiroSaft a associar (por defeito é a que esta selecionada na aplicação)</param>
        public GeneralLedgerEntries(SAFT_PT saft)
        {
            this.saft = saft;
            TotalCredit = 0;
            TotalDebit = 0;
            NumberOfEntries = 0;
            // Journal is always null at this point, so this call just yields zero totals. After
            // that, totals are only recalculated by the XML constructor.
            CalcularTotais();
        }

        /// <summary>
        /// Rebuilds the three totals from the journal tree. NumberOfEntries counts transactions,
        /// not lines: two journals with 3 and 2 transactions give 5, however many lines each holds.
        /// </summary>
        private void CalcularTotais()
        {
            double credito = 0;
            double debito = 0;
            int numentries = 0;
            if (Journal != null)
            {
                foreach (Journal journal in Journal)
                {
                    // Journals or transactions whose lists are null are skipped rather than
                    // throwing, so a partly built tree still totals.
                    if (journal.Transacções == null) continue;
                    numentries += journal.Transacções.Count;
                    foreach (Transaction transaction in journal.Transacções)
                    {
                        if (transaction.Linhas == null) continue;
                        foreach (Line linha in transaction.Linhas)
                        {
                            // The sums are Double, so long runs of decimal amounts can pick up
                            // rounding error; for example 0.1 added ten times is not exactly 1.0.
                            credito += linha.Crédito;
                            debito += linha.Débito;
                        }
                    }
                }
            }
            // The results are assigned only after the loops end, so the totals are never left
            // half-updated.
            this.NumberOfEntries = numentries;
            this.TotalCredit = credito;
            this.TotalDebit = debito;
        }
        /// <summary>
        /// Número de entradas registadas no Diário
        /// <para>Campos: NumberOfEntries</para>
        /// </summary>
        public int NumeroDeEntradas
        {
            get { return NumberOfEntries; }
            // The setters do not recalculate. Editing journals, transactions or lines afterwards
            // leaves these totals stale until they are set again.
            set { NumberOfEntries = value; }
        }
        /// <summary>
        /// Soma de todos os movimentos contabilizados na coluna a Débito
        /// <para>Campos: TotalDebit</para>
        /// </summary>
        public Double DébitoTotal
        {
            get { return TotalDebit; }
            set { TotalDebit = value; }
        }
        /// <summary>
        /// Soma de todos os movimentos contabilizados na coluna a Crédito
        /// <para>Campos: TotalCredit</para>
        /// </summary>
        public Double CréditoTotal
        {
            get { return TotalCredit; }
            set { TotalCredit = value; }
        }
        /// <summary>
        /// Lista de Diários
        /// </summary>
        public List<Journal> Diários
        {
            get { return this.Journal; }
            set { this.Journal = value; }
        }

    }

    /// <summary>
    /// Especifica uma série coerente e cronológica de lançamentos realizados no âmbito da atividade de uma empresa
    /// </summary>
    public class Journal
    {
        private SAFT_PT saft;
        private string JournalID;
        private string Description;

        private List<Transaction> Transaction;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Especifica uma série coerente e cronológica de lançamentos realizados no âmbito da atividade de uma empresa
        /// </summary>
        /// <param name="jornal">XmlNode gerado no ficheiro xml</param>
        /// <param name="saft">Aplicação que carregou esta estrutura</param>
        /// <exception cref="System.Xml.XmlException" />
        public Journal(XmlNode jornal, SAFT_PT saft)
            : this(saft)
        {
            // Accepts only a node named "Journal"; any other name throws XmlException.
            if (jornal.Name == "Journal")
            {
                SAFT.PreencherNode(jornal, this, false);

                foreach (XmlNode node in jornal.ChildNodes)
                {
                    if (node.Name == "Transaction")
                    {
                        // Lazily created as in GeneralLedgerEntries, so Transacções is null for a
                        // journal with no Transaction elements. CalcularTotais skips such
                        // journals.
                        if (this.Transaction == null) this.Transaction = new List<Transaction>();
                        this.Transaction.Add(new Transaction(node, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo Journal Fornecido não é válido. Nome = " + jornal.Name);
        }
        /// <summary>
        /// Cria uma nova estrutura de dados. AVISO: Não pode encontrar-se dentro de outra estrutura.
        /// </summary>
        /// <param name="saft">FicheiroSaft a associar (por defeito é a que esta selecionada na aplicação)</param>
        public Journal(SAFT_PT saft)
        {
            this.saft = saft;
            // Starts from empty strings rather than null, so ToString and the getters return "" on
            // a journal built without XML.
            JournalID = "";
            Description = "";
        }

            
        /// <summary>
        /// Número do Diário
        /// <para>Campos: JournalID</para>
        /// </summary>
        public string Numero
        {
            get { return JournalID; }
            set { JournalID = value; }
        }
        /// <summary>
        /// Descrição do Diário
        /// <para>Campos: Description</para>
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }
        /// <summary>
        /// Lista de transacções do Diário
        /// </summary>
        public List<Transaction> Transacções
        {
            get { return Transaction; }
            set { Transaction = value; }
        }

        public override string ToString()
        {
            return JournalID;
        }


    }

    /// <summary>
    /// Indica transações, ou seja, grupos de linhas de lançamento de débito e crédito.
    /// </summary>
    public class Transaction
    {
        internal int ID = 0;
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

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Indica transações, ou seja, grupos de linhas de lançamento de débito e crédito.
        /// </summary>
        /// <param name="trans">XmlNode gerado no ficheiro xml</param>
        /// <param name="saft">Aplicação que carregou esta estrutura</param>
        /// <exception cref="System.Xml.XmlException" />
		/// <exception cref="System.NullReferenceException" />
        public Transaction(XmlNode trans, SAFT_PT saft)
            : this(saft)
        {
            // Only a node named "Transaction" is accepted. The exception text says "Line", but the
            // check here is on "Transaction".
            if (trans.Name == "Transaction")
            {
                // Scalar fields are filled from the node; Line children are then parsed separately
                // into Line objects.
                SAFT.PreencherNode(trans, this, false);

                foreach (XmlNode node in trans.ChildNodes)
                {
                    if (node.Name == "Line")
                    {
                        // Linhas stays null when no Line element exists, and the totals then skip
                        // this transaction.
                        if (this.Line == null) this.Line = new List<Line>();
                        this.Line.Add(new Line(node, saft));
                    }
                    // Customer and supplier are looked up by their codes in the master files.
                    if (node.Name == "CustomerID") this.CustomerID = saft.Ficheiros.Clientes.Find(c => c.NumeroDeCliente == node.InnerText);
                    if (node.Name == "SupplierID") this.SupplierID = saft.Ficheiros.Fornecedores.Find(f => f.NumeroDeFornecedor == node.InnerText);
                }
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + trans.Name);

        }
        /// <summary>
        /// Cria uma nova estrutura de dados. AVISO: Não pode encontrar-se dentro de outra estrutura.
        /// </summary>
        /// <param name="saft">FicheiroSaft a associar (por defeito é a que esta selecionada na aplicação)</param>
        public Transaction(SAFT_PT saft)
        {
            this.saft = saft;
            TransactionID = "";
            SourceID = "";
            // TransactionDate and GLPostingDate are not set, so they stay at DateTime.MinValue and
            // read back as "0001-01-01".
            Period = 0;
            Description = "";
            DocArchivalNumber = "";
            TransactionType = "";
        }

        /// <summary>
        /// Número sequencial atribuído à transação
        /// <para>Campoas: TransactionID</para>
        /// </summary>
        public string NumeroDoMovimento
        {
            get { return TransactionID; }
            set { TransactionID = value; }
        }
        /// <summary>
        /// Número do Período em que a transação deve ser contabilizada.
        /// <para>Campos: Period</para>
        /// </summary>
        public int Periodo
        {
            get { return Period; }
            set { Period = value; }
        }
        /// <summary>
        /// Data em que a transação ocorreu.
        /// <para>Campos: TransactionDate</para>
        /// </summary>
        public string Data
        {
            // Only the date part is exposed. Reading and then writing the value back drops any
            // time of day.
            get { return TransactionDate.ToString("yyyy-MM-dd"); }
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read, and ArgumentNullException on null.
            set { TransactionDate = DateTime.Parse(value); }
        }
        /// <summary>
        /// Indica o utilizador da aplicação que registou a transação
        /// <para>Campos: SourceID</para>
        /// </summary>
        public string Utilizador
        {
            get { return SourceID; }
            set { SourceID = value; }
        }
        /// <summary>
        /// Descrição abreviada da transação.
        /// <para>Campos: Description</para>
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }
        /// <summary>
        /// Apenas para referência. Indica o número de documento na empresa.
        /// </summary>
        public string NumeroDoArquivo
        {
            get { return DocArchivalNumber; }
            set { DocArchivalNumber = value; }
        }
        /// <summary>
        /// Tipo de transação
        /// <para>Valores Esperados:</para>
        /// Normal = lançamento ordinário; 
        /// Estorno = lançamento anulador de outro lançamento;
        /// Outro = Qualquer textoque o utilizador queira associar.
        /// 
        /// <para>Campos: TransactionType</para>
        /// </summary>
        public string Tipo
        {
            get { return TransactionType; }
            set { TransactionType = value; }
        }
        /// <summary>
        /// Data em que a transação foi contabilizada, por exemplo, data em que foi processado o documento de tesouraria que deu origem à transação.
        /// <para>Campos: GLPostingDate</para>
        /// </summary>
        public string DataCompleta
        {
            get { return GLPostingDate.ToString("yyyy-MM-dd"); }
            // Same parsing rules as Data: culture-dependent, and it throws on unreadable or null
            // text.
            set { GLPostingDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Código do Cliente associado á conta garantindo que todas as transações que envolvem este cliente terão o mesmo identificador único associado
        /// <para>Campos: CustomerID</para>
        /// </summary>
        public Cliente Cliente 
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }
        /// <summary>
        /// Código do Fornecedor associado á conta garantindo que todas as transações que envolvem este fornecedor terão o mesmo identificador único associado
        /// <para>Campos: SupplierID</para>
        /// </summary>
        public Fornecedor Fornecedor        
        {
            get { return SupplierID; }
            set { SupplierID = value; }
        }

        /// <summary>
        /// Lista de Linhas da Transacção (Movimentos Efectuados)
        /// </summary>
        public List<Line> Linhas 
        {
            get { return this.Line;   }
            set { this.Line = value; }
        }

        public override string ToString()
        {
            return TransactionID;
        }
    }

    /// <summary>
    /// Indica o detalhe da linha da transação.
    /// </summary>
    public class Line
    {
        private SAFT_PT saft;
        private string RecordID;
        private POC AccountID;
        private string SourceDocumentID;
        private DateTime SystemEntryDate;
        private string Description;
        private Double DebitAmount;
        private Double CreditAmount;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Indica o detalhe da linha da transação.
        /// </summary>
        /// <param name="linha">XmlNode gerado no ficheiro xml</param>
        /// <param name="saft">Aplicação que carregou esta estrutura</param>
        /// <exception cref="System.Xml.XmlException" />
        public Line(XmlNode linha, SAFT_PT saft)
            : this(saft)
        {
            if (linha.Name == "Line")
            {
                SAFT.PreencherNode(linha, this, false);
                // The account is looked up by its code in the chart of accounts.
                if (linha["AccountID"] != null) this.AccountID = saft.Ficheiros.PlanoDeContas.Find(p => p.CodigoDaConta == linha["AccountID"].InnerText);
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha.Name);
        }
        public Line(System.Data.DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Builds a line from a database row instead of XML; the row must contain an int
            // "GeneralLedgerID" column or the cast below throws.
            SAFT.PreencherNode(linha, this, false);
            // Linear search of the chart of accounts; the first POC whose ID matches wins. If none
            // matches, AccountID stays null.
            foreach(POC poc in this.saft.Ficheiros.PlanoDeContas)
                if (poc.ID == (int)linha["GeneralLedgerID"])
                {
                    this.AccountID = poc;
                    break;
                }

        }
        /// <summary>
        /// Cria uma nova estrutura de dados. AVISO: Não pode encontrar-se dentro de outra estrutura.
        /// </summary>
        /// <param name="saft">FicheiroSaft a associar (por defeito é a que esta selecionada na aplicação)</param>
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
        /// Número sequencial que identifica cada uma das linhas de uma transação.
        /// <para>Campos: RecordID</para>
        /// </summary>
        public string NumeroDaLinha
        {
            get { return RecordID; }
            set { RecordID = value; }
        }

        public POC ContaDoMovimento
        {
            set { AccountID = value; }
            get { return AccountID; }
        }
        /// <summary>
        /// Num lançamento de origem documental deve indicar-se o código e número do documento, p.e. “FR FAC 5/8374”.
        /// <para>Campos: SourceDocumentID</para>
        /// </summary>
        public string Documento
        {
            get { return SourceDocumentID; }
            set { SourceDocumentID = value; }
        }
        /// <summary>
        /// Data em que a linha foi contabilizada. Nos lançamentos de origem documental, corresponde a data em que o documento foi registado, p.e. “2005-02-25T14:34:56”.
        /// <para>Campos: SystemEntryDate</para>
        /// </summary>
        public string Data
        {
            // Unlike Transaction.Data, this keeps the time to the second, for example
            // "2005-02-25T14:34:56".
            get { return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { SystemEntryDate = DateTime.Parse(value); }
        }
        /// <summary>
        /// Descrição da linha de lançamento
        /// <para>Campos: Description</para>
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }
        /// <summary>
        /// Movimento a débito efetuado na linha contabilista.
        /// <para>Campos: DebitAmount</para>
        /// </summary>
        public Double Débito
        {
            get { return DebitAmount; }
            set { DebitAmount = value; }
        }
        /// <summary>
        /// Movimento a crédito efetuado na linha contabilista.
        /// <para>Campos: CreditAmount</para>
        /// </summary>
        public Double Crédito
        {
            get { return CreditAmount; }
            set { CreditAmount = value; }
        }

        public override string ToString()
        {
            return RecordID;
        }
    }
}
