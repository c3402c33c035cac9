using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace SAFT_PT.v1_02
{
    /// <summary>
    /// Meios disponíveis para aceder ao controlo documental do contribuinte;
    /// </summary>
    public class SourceDocuments
    {
        private SAFT_PT saft;

        private List<SalesInvoices> SalesInvoices;
        private List<InvoiceFAC> facturas;

		/// <summary>
		/// ficheiro SAFT ao qual esta informacao pertence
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
        /// Construtor da classe SourceDocuments
        /// </summary>
        /// <param name="saft">ficheiro SAFT no qual estes documentos residem</param>
        public SourceDocuments(SAFT_PT saft)
        {
            // Both lists exist from construction, so Vendas and Facturas are empty rather than
            // null when no SalesInvoices element is present.
            this.SalesInvoices = new List<SalesInvoices>();
            this.facturas = new List<InvoiceFAC>();
            this.saft = saft;
        }
        /// <summary>
        /// Construtor da classe SourceDocuments
        /// </summary>
        /// <param name="docs">nódulo a ser lido</param>
        /// <param name="saft">ficheiro SAFT ao qual esta informacao pertence</param>
        public SourceDocuments(XmlNode docs, SAFT_PT saft)
            : this(saft)
        {
            // <SourceDocuments>
            if (docs.Name == "SourceDocuments")
            {
                // <SalesInvoices>
                foreach (XmlNode sales in docs.ChildNodes)
                {
                    // Only "SalesInvoices" children are read. Other source-document sections under
                    // this node are ignored.
                    if (sales.Name == "SalesInvoices")
                    {
                        this.SalesInvoices.Add(new SalesInvoices(sales, saft));
                    }
                }
                // Facturas is built after every section has been read, in file order. For example,
                // two sections with 3 and 2 invoices give 5 entries, first section first.
                foreach (SalesInvoices _sales in SalesInvoices)
                {
                    // AddRange copies the references into a separate list. Invoices added to a
                    // section's Documentos later do not appear in Facturas, and Facturas has no
                    // setter.
                    this.facturas.AddRange(_sales.Documentos);
                }
                // </SalesInvoices>

            }
            else
            {
                // Any root other than "SourceDocuments" throws XmlException.
                throw new XmlException("Nodulo SourceDocuments Fornecido não é válido. Nome = " + docs.Name);
            }
            // </SourceDocuments>
        }

        /// <summary>
        /// Vendas
        /// </summary>
        public List<SalesInvoices> Vendas
        {
            get
            {
                return SalesInvoices;
            }
            set
            {
                this.SalesInvoices = value;
            }
        }

        /// <summary>
        /// todos os documentos de faturação deste ficheiro
        /// </summary>
        public List<InvoiceFAC> Facturas
        {
            get
            {
                return this.facturas;
            }
        }
    }

    /// <summary>
    /// A integralidade dos documentos de venda, incluindo com regime de IVA de caixa.
    /// </summary>
    public class SalesInvoices
    {
        private SAFT_PT saft;

        private int NumberOfEntries;
        private double TotalDebit;
        private double TotalCredit;
        private List<InvoiceFAC> Invoice;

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
        /// Construtor da classe SalesInvoices
        /// </summary>
        /// <param name="saft">Ficheiro SAFT onde estes documentos estão localizados</param>
        public SalesInvoices(SAFT_PT saft)
        {
            this.Invoice = new List<InvoiceFAC>();
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe SalesInvoices
        /// </summary>
        /// <param name="sales">Nódulo a ser lido</param>
        /// <param name="saft">Ficheiro SAFT ao qual esta informação pertence</param>
        public SalesInvoices(XmlNode sales, SAFT_PT saft)
            : this(saft)
        {
            // <SalesInvoices>
            if (sales.Name == "SalesInvoices")
            {
                // Scalar fields are filled first, then the invoices are read. The entry count and
                // totals are recomputed below, so any values filled here for them are replaced.
                Belsavo.SAFT.PreencherNode(sales, this, false);
                // Only "Invoice" children become invoices, kept in document order.
                foreach (XmlNode node in sales.ChildNodes)
                {
                    // <Invoice>
                    if (node.Name == "Invoice") { Invoice.Add(new InvoiceFAC(node, saft)); }
                    // </Invoice>
                }
            }
            else
            {
                // Any node other than "SalesInvoices" throws XmlException, and no totals are
                // computed.
                throw new XmlException("Nodulo SalesInvoices Fornecido não é válido. Nome = " + sales.Name);
            }
            // </SalesInvoices>

            //*Calcula os Totais Debitados e Creditados
            this.NumberOfEntries = Invoice.Count;
            // The totals are summed from the line amounts rather than taken from the file. For
            // example, lines with debit 10.5 and 4.5 give DébitoTotal 15.0. An empty section gives
            // 0 entries and 0.0 for both totals.
            double _TotalDebit = 0.0;
            double _TotalCredit = 0.0;
            foreach (InvoiceFAC fac in Invoice)
            {
                // An invoice with no lines adds nothing. The sums are doubles, so many decimal
                // amounts can carry small binary rounding.
                foreach (LineFAC l in fac.Linhas)
                {
                    _TotalDebit += l.Débito;
                    _TotalCredit += l.Crédito;
                }
            }
            this.TotalDebit = _TotalDebit; ;
            this.TotalCredit = _TotalCredit; ;            
        }

        /// <summary>
        /// Número de Registos executados
        /// </summary>
        public int NumeroDeRegistos
        {
            get
            {
                return NumberOfEntries;
            }
            set
            {
                NumberOfEntries = value;
            }
        }

        /// <summary>
        /// Total solicitado a débito
        /// </summary>
        public double DébitoTotal
        {
            get
            {
                return this.TotalDebit;
            }
            set
            {
                this.TotalDebit = value;
            }
        }

        /// <summary>
        /// Total availiado para crédito
        /// </summary>
        public double CréditoTotal
        {
            get
            {
                return this.TotalCredit;
            }
            set
            {
                this.TotalCredit = value;
            }
        }

        /// <summary>
        /// Todos os documentos que consistem este ficheiro
        /// </summary>
        public List<InvoiceFAC> Documentos
        {
            get
            {
                return this.Invoice;
            }
            set
            {
                this.Invoice = value;
            }
        }
    }
}
