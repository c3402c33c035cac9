using System;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Tipo de Taxa
    /// </summary>
    public class TaxFAC
    {
        /// <summary>
        /// Owning audit file; every object in this file keeps it and hands it to each child it
        /// builds, so all parts of one document refer to the same file.
        /// </summary>
        private SAFT_PT saft;

        private TiposDeTaxas TaxType;
        private string TaxCode;

        private string TaxPercentage;

		/// <summary>
		/// ficheiro SAFT ao qual esta fatura pertence
		/// </summary>
		[Browsable(false)]
		public SAFT_PT FicheiroSaft
		{
			get
			{
				return this.saft;
			}
		}

		/// <summary>
        /// Construtor da classe TaxFAC
        /// </summary>
        /// <param name="saft">ficheiro SAFT a que esta taxa pertence</param>
        public TaxFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // The rate type is created with the same file, so TipoDeTaxa is never null on a
            // freshly built rate.
            this.TaxType = new TiposDeTaxas(saft);
            this.TaxCode = "";
            // The percentage is kept as text and starts as "0", so a grid shows a value even when
            // the XML or row has no TaxPercentage.
            this.TaxPercentage = "0";
        }

        /// <summary>
        /// Construtor da classe TaxFAC
        /// </summary>
        /// <param name="taxa">noddulo do xml a ser lido</param>
        /// <param name="saft">ficheiro ao qual esta taxa pertence</param>
        public TaxFAC(XmlNode taxa, SAFT_PT saft)
            : this(saft)
        {
            // Only an element named exactly "Tax" is accepted (case-sensitive). Any other node
            // raises XmlException instead of silently loading the wrong subtree.
            if (taxa.Name == "Tax")
            {
                // PreencherNode copies the child elements into this object. The third argument is
                // true here, as for DocumentTotals, DocumentStatus, ShipTo/ShipFrom and Line.
                Belsavo.SAFT.PreencherNode(taxa, this, true);
            }
            else
            {
                throw new XmlException("Nodulo Tax Fornecido não é válido. Nome = " + taxa.Name);
            }
        }

		/// <summary>
		/// Construtor da classe TaxFAC (a partir da base de dados).
		/// </summary>
		/// <param name="linha">linha da tabela TaxFAC</param>
		/// <param name="saft">ficheiro SAFT ao qual esta taxa pertence</param>
		public TaxFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // The row path fills from the DataRow and passes false as the third argument, unlike
            // the XML path.
            Belsavo.SAFT.PreencherNode(linha, this, false);
            // The filter text is built by concatenating the raw TaxTypeID, so the id must render
            // as a plain number. For example, id 3 gives "ID = 3". A DBNull id skips the lookup,
            // as in the totals constructor.
            DataRow[] linhas = linha["TaxTypeID"] == System.DBNull.Value ? new DataRow[0] : SAFT_PT.dadosSAFT.Tables["TaxType"].Select("ID = " + linha["TaxTypeID"].ToString());
            if (linhas.Length > 0)
            {
            }
        }

        /// <summary>
        /// Tipo de Taxas utilizados
        /// </summary>
        public TiposDeTaxas TipoDeTaxa
        {
            get
            {
                return TaxType;
            }
            set
            {
                this.TaxType = value;
            }
        }

        /// <summary>
        /// Código da taxa utilizada
        /// </summary>
        public string CodigoDaTaxa
        {
            get
            {
                return TaxCode;
            }
            set
            {
                TaxCode = value;
            }
        }

        /// <summary>
        /// Percentagem correspondente à taxa utilizada
        /// </summary>
        public string Percentagem
        {
            get
            {
                return TaxPercentage;
            }
            set
            {
                this.TaxPercentage = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// The grid shows the tax code, which is "" until a code is filled.
			return TaxCode;
		}

    }

    /// <summary>
    /// Note de Crédito.
    /// </summary>
    public class CreditNoteFAC
    {
        private SAFT_PT saft;

        private string Reference;

        private string Reason;

		/// <summary>
		/// ficheiro SAFT ao qual esta fatura pertence
		/// </summary>
		[Browsable(false)]
		public SAFT_PT FicheiroSaft
		{
			get
			{
				return this.saft;
			}
		}

		/// <summary>
        /// construtor da classe CreditNoteFAC
        /// </summary>
        /// <param name="saft">ficheiro SAFT onde a nota de crédito está</param>
        public CreditNoteFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // Reference and Reason start empty rather than null, so ToString never returns null
            // for a default note.
            this.Reference = "";
            this.Reason = "";
        }

        /// <summary>
        /// construtor da classe CreditNoteFAC
        /// </summary>
        /// <param name="notcred">noddulo de ficheiro XML a ser lido</param>
        /// <param name="saft">ficheiro SAFT a que esta nota de crédito pertence</param>
        public CreditNoteFAC(XmlNode notcred, SAFT_PT saft)
            : this(saft)
        {
            // Only a "CreditNote" element is accepted; any other name throws XmlException.
            if (notcred.Name == "CreditNote")
            {
                Belsavo.SAFT.PreencherNode(notcred, this, false);
            }
            else
            {
                throw new XmlException("Nodulo CreditNote Fornecido não é válido. Nome = " + notcred.Name);
            }
        }

		/// <summary>
		/// Construtor da classe CreditNoteFAC (a partir da base de dados).
		/// </summary>
		/// <param name="linha">linha da tabela CreditNoteFAC</param>
		/// <param name="saft">ficheiro SAFT ao qual esta nota de crédito pertence</param>
		public CreditNoteFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        /// <summary>
        /// número da nota de crédito
        /// </summary>
        public string Referência
        {
            get
            {
                return Reference;
            }
            set
            {
                this.Reference = value;
            }
        }

        /// <summary>
        /// Razão
        /// </summary>
        public string Razão
        {
            get
            {
                return Reason;
            }
            set
            {
                Reason = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			return Reference;
		}
    }

    /// <summary>
    /// DocumentTotals (dados que agregam informação do IVA):
    /// </summary>
    public class DocumentTotalsFAC
    {
        private SAFT_PT saft;

        private string TaxPayable;
        private string NetTotal;
        private string GrossTotal;
        private CurrencyFAC Currency;
        private SettlementFAC Settlement;

		/// <summary>
		///  Ficheiro Saft onde a fatura está
		/// </summary>
		[Browsable(false)]
		public SAFT_PT FicheiroSaft
		{
			get
			{
				return this.saft;
			}
		}

		/// <summary>
        /// Construtor da classe DocumentTotalsFAC
        /// </summary>
        /// <param name="saft">ficheiro SAFT que irá conter esta informação</param>
        public DocumentTotalsFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // All three totals are text and start as "0", so a document without DocumentTotals
            // still shows zero amounts.
            this.TaxPayable = "0";
            this.NetTotal = "0";
            this.GrossTotal = "0";
        }

        /// <summary>
        /// Construtor da classe DocumentTotalsFAC
        /// </summary>
        /// <param name="doctot">Noddulo de ficheiro XML a ser lido</param>
        /// <param name="saft">ficheiro SAFT a que esta informacao pertence</param>
        public DocumentTotalsFAC(XmlNode doctot, SAFT_PT saft)
            : this(saft)
        {
            // Only a "DocumentTotals" element is accepted; any other name throws XmlException.
            if (doctot.Name == "DocumentTotals")
            {
                // On the XML path Currency and Settlement are left null; only the database
                // constructor builds them.
                Belsavo.SAFT.PreencherNode(doctot, this, true);
            }
            else
            {
                throw new XmlException("Nodulo DocumentTotals Fornecido não é válido. Nome = " + doctot.Name);
            }
        }

		/// <summary>
		/// Construtor da classe DocumentTotalsFAC (a partir da base de dados).
		/// </summary>
		/// <param name="linha">linha da tabela DocumentTotalsFAC</param>
		/// <param name="saft">ficheiro SAFT ao qual esta informação pertence</param>
		public DocumentTotalsFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
            // A DBNull CurrencyID skips the lookup, so Moeda stays null. It also stays null when
            // the id matches no row.
            if (linha["CurrencyID"] != System.DBNull.Value)
            {
                // The filter is built by concatenating the id into text against the shared
                // dadosSAFT table. For example, CurrencyID 7 gives "ID = 7".
                DataRow[] linhas = SAFT_PT.dadosSAFT.Tables["Currency"].Select("ID = " + linha["CurrencyID"].ToString());
                if (linhas.Length > 0)
                {
                    // Only the first matching row is used; further rows with the same ID are
                    // ignored.
                    this.Currency = new CurrencyFAC(linhas[0], saft);
                }
            }

            // The same rule applies to the settlement: a DBNull or unmatched SettlementID leaves
            // Pagamento null.
            if (linha["SettlementID"] != System.DBNull.Value)
            {
                DataRow[] linhas = SAFT_PT.dadosSAFT.Tables["Settlement"].Select("ID = " + linha["SettlementID"].ToString());
                if (linhas.Length > 0)
                {
                    this.Settlement = new SettlementFAC(linhas[0], saft);
                }
            }
        }

        /// <summary>
        /// Iva a pagar
        /// </summary>
        public string IVA
        {
            get
            {
                return TaxPayable;
            }
            set
            {
                TaxPayable = value;
            }
        }

        /// <summary>
        /// Em suma o total
        /// </summary>
        public string Total
        {
            get
            {
                return NetTotal;
            }
            set
            {
                NetTotal = value;
            }
        }

        /// <summary>
        /// De facto o total 
        /// </summary>
        public string TotalAPagar
        {
            get
            {
                return GrossTotal;
            }
            set
            {
                GrossTotal = value;
            }
        }

        /// <summary>
        /// Taxas aplicáveis usando a moeda
        /// </summary>
        public CurrencyFAC Moeda
        {
            get
            {
                return Currency;
            }
            set
            {
                Currency = value;
            }
        }

        /// <summary>
        /// O desconto
        /// </summary>
        public SettlementFAC Pagamento
        {
            get
            {
                return Settlement;
            }
            set
            {
                Settlement = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// The grid shows the gross total, which is "0" until filled.
			return GrossTotal;
		}

    }

    /// <summary>
    /// Moeda determina a taxa 
    /// </summary>
    public class CurrencyFAC
    {
        private SAFT_PT saft;

        private string CurrencyCode;

        private string CurrencyDebitAmount;

        private string CurrencyCreditAmount;

		/// <summary>
		/// Ficheiro SAFT onde a Moeda está
		/// </summary>
		[Browsable(false)]
		public SAFT_PT FicheiroSaft
		{
			get
			{
				return this.saft;
			}
		}

		/// <summary>
        /// Contrutor da classe CurrencyFAC
        /// </summary>
        /// <param name="saft">O ficheiro SAFT onde está esta informaçao</param>
        public CurrencyFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // The currency code defaults to "EUR", so a Currency element without CurrencyCode
            // reads as euro.
            this.CurrencyCode = "EUR";
            // Debit and credit are text starting at "0". They are not the numeric debit and credit
            // that SalesInvoices sums from the lines.
            this.CurrencyDebitAmount = "0";
            this.CurrencyCreditAmount = "0";
        }

        /// <summary>
        /// Construtor da Classe CurrencyFAC
        /// </summary>
        /// <param name="moeda">Nódulo do ficheiro XML a ler</param>
        /// <param name="saft">O ficheiro SAFT em que esta moeda está</param>
        public CurrencyFAC(XmlNode moeda, SAFT_PT saft)
            : this(saft)
        {
            // Only a "Currency" element is accepted; any other name throws XmlException.
            if (moeda.Name == "Currency")
            {
                Belsavo.SAFT.PreencherNode(moeda, this, false);
            }
            else
            {
                throw new XmlException("Nodulo Currency Fornecido não é válido. Nome = " + moeda.Name);
            }
        }

		/// <summary>
		/// Construtor da classe CurrencyFAC (a partir da base de dados).
		/// </summary>
		/// <param name="linha">linha da tabela CurrencyFAC</param>
		/// <param name="saft">ficheiro SAFT ao qual esta moeda pertence</param>
		public CurrencyFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        /// <summary>
        /// A Moeda
        /// </summary>
        public string CodigoDaMoeda
        {
            get
            {
                return CurrencyCode;
            }
            set
            {
                CurrencyCode = value;
            }
        }

        /// <summary>
        /// O débito
        /// </summary>
        public string Débito
        {
            get
            {
                return CurrencyDebitAmount;
            }
            set
            {
                CurrencyDebitAmount = value;
            }
        }

        /// <summary>
        /// O crédito.
        /// </summary>
        public string Crédito
        {
            get
            {
                return CurrencyCreditAmount;
            }
            set
            {
                CurrencyCreditAmount = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			return CurrencyCode;
		}

    }

    /// <summary>
    /// Descrição do desconto:
    /// </summary>
    public class SettlementFAC
    {
        private SAFT_PT saft;

        private string SettlementDiscount;
        private string SettlementAmount;
        private DateTime SettlementDate;
        private string PaymentMechanism;

		/// <summary>
		///  Ficheiro Saft onde a taxa está
		/// </summary>
		[Browsable(false)]
		public SAFT_PT FicheiroSaft
		{
			get
			{
				return this.saft;
			}
		}

		/// <summary>
        /// Construtor da classe SettlementFAC;
        /// </summary>
        /// <param name="saft">Ficheiro SAFT onde está esta descrição</param>
        public SettlementFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // SettlementDate is not set here, so it stays DateTime.MinValue and Data returns
            // "0001-01-01" until a date is filled. PaymentMechanism stays null.
            this.SettlementAmount = "0";
            this.SettlementDiscount = "0";
        }

        /// <summary>
        /// Construtor da classe SettlementFAC
        /// </summary>
        /// <param name="desc">Nódulo original do documento XML</param>
        /// <param name="saft">ficheiro SAFT onde esta informação está</param>
        public SettlementFAC(XmlNode desc, SAFT_PT saft)
            : this(saft)
        {
            // Only a "Settlement" element is accepted; any other name throws XmlException.
            if (desc.Name == "Settlement")
            {
                Belsavo.SAFT.PreencherNode(desc, this, false);
            }
            else
            {
                throw new XmlException("Nodulo Settlement Fornecido não é válido. Nome = " + desc.Name);
            }
        }

		/// <summary>
		/// Construtor da classe SettlementFAC (a partir da base de dados).
		/// </summary>
		/// <param name="linha">linha da tabela SettlementFAC</param>
		/// <param name="saft">ficheiro SAFT ao qual esta liquidação pertence</param>
		public SettlementFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        /// <summary>
        /// Descrição do Desconto
        /// </summary>
        public string DescriçãoDoDesconto
        {
            get
            {
                return SettlementDiscount;
            }
            set
            {
                SettlementDiscount = value;
            }
        }

        /// <summary>
        /// Quantidade de desconto
        /// </summary>
        public string Desconto
        {
            get
            {
                return SettlementAmount;
            }
            set
            {
                SettlementAmount = value;
            }
        }

        /// <summary>
        /// Data do desconto
        /// </summary>
        public string Data
        {
            get
            {
                // The date is always rendered as year-month-day, with no time part.
                return SettlementDate.ToString("yyyy-MM-dd");
            }
            set
            {
                // DateTime.Parse follows the current culture and throws FormatException on text it
                // cannot read, which aborts the whole constructor that is filling it.
                SettlementDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Texto - Modo de desconto
        /// </summary>
        public string ModoDePagamento
        {
            get
            {
                return PaymentMechanism;
            }
            set
            {
                PaymentMechanism = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// The grid shows the settlement amount, which is "0" by default.
			return SettlementAmount;
		}


    }
}
