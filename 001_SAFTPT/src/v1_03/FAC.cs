using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace SAFT_PT.v1_03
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

    /// <summary>
    /// Cada documento emitido, include também autofacturas e facturas de bens resultantes de produção própria;
    /// </summary>
    public class InvoiceFAC
    {
        private SAFT_PT saft;

        // <Invoice>
        private string InvoiceNo; // <InvoiceNo>...</InvoiceNo>
        private DocumentStatus DocumentStatus; // InvoiceStatus> // </InvoiceStatus> 
        private string Hash; // <Hash>...</Hash>
        private string HashControl; // <HashControl>...</HashControl> 
        private int Period; // <Period>...</Period> 
        private DateTime InvoiceDate; // <InvoiceDate>...</InvoiceDate>
        private string InvoiceType; // <InvoiceType>...</InvoiceType>
        private int SelfBillingIndicator; // <SelfBillingIndicator>...</SelfBillingIndicator>
        private string SourceID; // <SourceID>...</SourceID> 
        private DateTime SystemEntryDate; // <SystemEntryDate>...</SystemEntryDate>
        private string TransactionID; // <TransactionID>...</TransactionID> 
        private Cliente CustomerID; // <CustomerID>...</CustomerID>
        private ShippingPointStructure ShipTo; // <ShipTo>...</ShipTo>
        private ShippingPointStructure ShipFrom; // <ShipFrom>...</ShipFrom>
        private DateTime MovementEndTime; // <MovementEndTime>...</MovementEndTime>
        private DateTime MovementStartTime; // <MovementStartTime>...</MovementStartTime> 
        private string ATDocCodeID; // <ATDocCodeID>...</ATDocCodeID>
        private List<LineFAC> Line; //Propriedades das líneas constam, separadamente, da tabela 2.1
        private DocumentTotalsFAC DocumentTotals; // <DocumentTotals>...</DocumentTotals>
        private RetencaoFAC WithholdingTax; // <WithholdingTax>...</WithholdingTax>

        // </Invoice>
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
        /// Construtor da classe InvoiceFAC
        /// </summary>
        /// <param name="saft">ficheiro SAFT no qual esta fatura está</param>
        public InvoiceFAC(SAFT_PT saft)
        {
            // Lines, shipping points, totals and status are created empty here, so callers can
            // read them without null checks. Customer, withholding and transaction stay null until
            // filled.
            this.Line = new List<LineFAC>();
            this.ShipFrom = new ShippingPointStructure(saft);
            this.ShipTo = new ShippingPointStructure(saft);
            this.DocumentTotals = new DocumentTotalsFAC(saft);
            this.DocumentStatus = new DocumentStatus(saft);
            // saft is assigned last. The child objects above receive it through the parameter, not
            // the field.
            this.saft = saft;            
        }

        /// <summary>
        /// Construtor da classe InvoiceFAC
        /// </summary>
        /// <param name="invoice">Nódulo do ficheiro XML a ser lido</param>
        /// <param name="saft">ficheiro SAFT a que esta fatura pertence</param>
        public InvoiceFAC(XmlNode invoice, SAFT_PT saft)
            : this(saft)
        {
            //- Obtenção dos valores a partir do Nódulo XML <Invoice>
            if (invoice.Name == "Invoice")
            {
                // Scalar members are filled first. The loop below then replaces the default nested
                // objects with the parsed ones.
                Belsavo.SAFT.PreencherNode(invoice, this, false);
                // When an element repeats, such as two ShipTo, the last one read is kept. Line is
                // the exception: every Line is appended in order.
                foreach (XmlNode node in invoice.ChildNodes)
                {
                    //<ShipTo>
                    if (node.Name == "ShipTo") { ShipTo = new ShippingPointStructure(node, saft); }
                    //</ShipTo>

                    //<ShipFrom>
                    if (node.Name == "ShipFrom") { ShipFrom = new ShippingPointStructure(node, saft); }
                    //</ShipFrom>

                    //<DocumentTotals>
                    if (node.Name == "DocumentTotals") { DocumentTotals = new DocumentTotalsFAC(node, saft); }
                    //<DocumentTotals>

                    //<Line>
                    if (node.Name == "Line") { Line.Add(new LineFAC(node, saft, this)); }
                    //</Line>

                    //<DocumentStatus>
                    if (node.Name == "DocumentStatus") { DocumentStatus = new DocumentStatus(node, saft); }
                    //<DocumentStatus>

                    //<CustomerID>
                    if (node.Name == "CustomerID")
                    {
                        // The customer is matched by the exact text of CustomerID against
                        // NumeroDeCliente, and the first match wins.
                        bool existe = false;
                        foreach (Cliente entidade in this.saft.Ficheiros.Clientes)
                        {
                            if (node.InnerText == entidade.NumeroDeCliente)
                            { 
                                this.CustomerID = entidade;
                                existe = true;
                                break; 
                            }
                        }
                        if (!existe)
                        {
                            // When no customer matches, the reference is left empty.
                            this.CustomerID = null;
                        }
                    }
                    //</CustomerID>

                    //Operador: Vai primeiro ao diario, e procura.
                    //<TransactionID>
                    if (node.Name == "TransactionID")
                    {
                        bool existe = false;
                        // Journals and their transaction lists may be absent, so each level is
                        // checked for null before it is walked.
                        if (this.saft.Entradas != null && this.saft.Entradas.Diários != null)
                        {
                            foreach (Journal diario in this.saft.Entradas.Diários)
                            {
                                if (diario.Transacções != null)
                                {
                                    foreach (Transaction transacção in diario.Transacções)
                                    {
                                        // The comparison is on text: the element text must equal
                                        // ID.ToString() exactly. With no match, TransactionID is
                                        // left as it was.
                                        if (node.InnerText == transacção.ID.ToString())
                                        {
                                            this.TransactionID = transacção.ID.ToString();
                                            existe = true;
                                            break;
                                        }
                                    }
                                    // The flag stops the outer journal loop once the inner loop
                                    // has found the transaction.
                                    if (existe)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    //</TransactionID>
                }
            }
            else
            {
                throw new XmlException("Nodulo Invoice Fornecido não é válido. Nome = " + invoice.Name);
            }
        }

        /// <summary>
        /// Numero da sequencia neste ficheiro
        /// </summary>
        public string NumeroVenda
        {
            get
            {
                return this.InvoiceNo;
            }
            set
            {
                this.InvoiceNo = value;
            }
        }

        /// <summary>
        ///  estado do documento
        /// </summary>
        public DocumentStatus EstadoDocumento
        {
            get
            {
                return this.DocumentStatus;
            }
            set
            {
                this.DocumentStatus = value;
            }
        }

        /// <summary>
        /// Hash caracteristico deste documento
        /// </summary>
        public string CodigoHash
        {
            get
            {
                return this.Hash;
            }
            set
            {
                this.Hash = value;
            }
        }

        /// <summary>
        /// Numero deste hash
        /// </summary>
        public string HashControlo
        {
            get
            {
                return this.HashControl;
            }
            set
            {
                this.HashControl = value;
            }
        }

        /// <summary>
        /// Periodo mensal em que esta fatura foi emitida
        /// </summary>
        public int Periodo
        {
            get
            {
                return this.Period;
            }
            set
            {
                this.Period = value;
            }
        }

        /// <summary>
        /// Data da fatura
        /// </summary>
        public string DataDocumento
        {
            get
            {
                // The invoice date is rendered without a time. The default value is "0001-01-01".
                return this.InvoiceDate.ToString("yyyy-MM-dd");
            }
            set
            {
                // Parse follows the current culture and throws FormatException on unreadable text,
                // which aborts reading this invoice.
                this.InvoiceDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Tipo de fatura
        /// </summary>
        public string Tipo
        {
            get
            {
                return this.InvoiceType;
            }
            set
            {
                this.InvoiceType = value;
            }
        }

        /// <summary>
        /// Autofaturação com comprador
        /// </summary>
        public int AutoFacturacao
        {
            get
            {
                return this.SelfBillingIndicator;
            }
            set
            {
                this.SelfBillingIndicator = value;
            }
        }

        /// <summary>
        /// Operador que vendeu.
        /// </summary>
        public string Operador
        {
            get
            {
                return this.SourceID;
            }
            set
            {
                this.SourceID = value;
            }
        }

        /// <summary>
        /// Data da venda, registada pelo sistema
        /// </summary>
        public string DataSistema
        {
            get
            {
                // The entry date is rendered with a literal T and seconds. For example, 5 March
                // 2013 at 14:07:09 gives "2013-03-05T14:07:09".
                return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                SystemEntryDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// ID do operador que vendeu
        /// </summary>
        public string Movimento
        {
            get
            {
                return this.TransactionID;
            }
            set
            {
                this.TransactionID = value;
            }
        }

        /// <summary>
        /// Cliente que comprou.
        /// </summary>
        public Cliente Cliente
        {
            get
            {
                return this.CustomerID;
            }
            set
            {
                this.CustomerID = value;
            }
        }

        /// <summary>
        /// Nódulo de Armazem onde se entrega
        /// </summary>
        public ShippingPointStructure MoradaPara
        {
            get
            {
                return this.ShipTo;
            }
            set
            {
                this.ShipTo = value;
            }
        }

        /// <summary>
        /// Nódulo de Armazem Origem
        /// </summary>
        public ShippingPointStructure MoradaDe
        {
            get
            {
                return this.ShipFrom;
            }
            set
            {
                this.ShipFrom = value;
            }
        }

        /// <summary>
        /// Data do fim do movimento
        /// </summary>
        public string DataFimTransporte
        {
            get
            {
                // This uses the same T-separated format as DataSistema. When unset, it returns
                // "0001-01-01T00:00:00".
                return MovementEndTime.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                MovementEndTime = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Data inicio do movimento
        /// </summary>
        public string DataInicioTransporte
        {
            get
            {
                return MovementStartTime.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                MovementStartTime = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Código associado a cada tipo de documento
        /// </summary>
        public string IdentificacaoPelaAT
        {
            get
            {
                return this.ATDocCodeID;
            }
            set
            {
                this.ATDocCodeID = value;
            }
        }

        /// <summary>
        /// Nódulos de linha do documento.
        /// </summary>
        public List<LineFAC> Linhas
        {
            get
            {
                return this.Line;
            }
            set
            {
                this.Line = value;
            }
        }

        /// <summary>
        /// Nódulos de emissao do documento.
        /// </summary>
        public DocumentTotalsFAC Totais
        {
            get
            {
                return this.DocumentTotals;
            }
            set
            {
                this.DocumentTotals = value;
            }
        }

        /// <summary>
        /// Retencao ?
        /// </summary>
        public RetencaoFAC Retencao
        {
            get
            {
                return this.WithholdingTax;
            }
            set
            {
                this.WithholdingTax = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// The grid shows the invoice number, which is null until filled.
			return InvoiceNo;
		}

    }

    /// <summary>
    /// Estado do documento
    /// </summary>
    public class DocumentStatus
    {
        private SAFT_PT saft;

        private string InvoiceStatus;
        private DateTime InvoiceStatusDate;
        private string Reason;
        private string SourceID;

        /// <summary>
        /// Ficheiro SAFT onde está esta informação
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
        /// Status, reason and operator start empty. The status date stays DateTime.MinValue.
        /// </summary>
        public DocumentStatus(SAFT_PT saft)
        {
            this.saft = saft;
            this.InvoiceStatus = "";
            this.Reason = "";
            this.SourceID = "";
        }

        public DocumentStatus(XmlNode DocStatus, SAFT_PT saft)
            : this(saft)
        {
            // Only a "DocumentStatus" element is accepted; any other name throws XmlException.
            if (DocStatus.Name == "DocumentStatus")
            {
                Belsavo.SAFT.PreencherNode(DocStatus, this, true);
            }
            else
            {
                throw new XmlException("Nodulo DocumentStatus Fornecido não é válido. Nome = " + DocStatus.Name);
            }
        }

        public string EstadoDocumento
        {
            get
            {
                return InvoiceStatus;
            }
            set
            {
                InvoiceStatus = value;
            }
        }

        public string DataEstadoDocumento
        {
            get
            {
                // The date has no time part. When unset, it returns "0001-01-01".
                return InvoiceStatusDate.ToString("yyyy-MM-dd");
            }
            set
            {
                // Parse follows the current culture and throws FormatException on unreadable text.
                InvoiceStatusDate =  DateTime.Parse(value);
            }
        }

        public string RazaoMudancaStatus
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

        public string OperadorMudancaEstado
        {
            get
            {
                return SourceID;
            }
            set
            {
                SourceID = value;
            }
        }

        public override string ToString()
        {
            return InvoiceStatus;
        }
    }

    /// <summary>
    /// O ponto de estocagem é um termo da logostica para registo do Armazém
    /// </summary>
    public class ShippingPointStructure
    {
        private SAFT_PT saft;

        private string DeliveryID;
        private DateTime DeliveryDate;
        private string WarehouseID;
        private string LocationID;
        private Morada Address;

        /// <summary>
        /// Ficheiro SAFT onde está esta informação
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
        /// Construtor da classe ShippingPointStructure
        /// </summary>
        public ShippingPointStructure(SAFT_PT saft)
        {
            this.saft = saft;
            // The address is created up front, so MoradaPostal is non-null even without an Address
            // element. DeliveryID, warehouse and location stay null.
            this.Address = new Morada(saft);
        }

        /// <summary>
        /// Construtor da Classe ShippingPointStructure
        /// </summary>
        /// <param name="ship">Nódo de XML a ser lido</param>
        /// <param name="saft">Ficheiro SAFT onde este ponto está</param>
        public ShippingPointStructure(XmlNode ship, SAFT_PT saft)
            : this(saft)
        {
            // One class serves both directions, so either element name is accepted. Anything else
            // throws XmlException.
            if (ship.Name == "ShipTo" || ship.Name == "ShipFrom")
            {
                Belsavo.SAFT.PreencherNode(ship, this,true);
            }
            else
            {
                throw new XmlException("Nodulo ShippingPointStructure (ShipTo ou ShipFrom) Fornecido não é válido. Nome = " + ship.Name);
            }
        }

        /// <summary>
        /// Número da transacção de envio de mercadoria
        /// </summary>
        public string Codigo
        {
            get
            {
                return DeliveryID;
            }
            set
            {
                DeliveryID = value;
            }
        }

        /// <summary>
        /// Data de de envio de mercadoria
        /// </summary>
        public string Data
        {
            get
            {
                // When no delivery date is filled, it returns "0001-01-01".
                return DeliveryDate.ToString("yyyy-MM-dd");
            }
            set
            {
                DeliveryDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Id do armazém onde se originou a carga
        /// </summary>
        public string ArmazemPartida
        {
            get
            {
                return WarehouseID;
            }
            set
            {
                WarehouseID = value;
            }
        }

        /// <summary>
        /// Codigo da localização dentro do armazém
        /// </summary>
        public string LocalizacaoBens
        {
            get
            {
                return LocationID;
            }
            set
            {
                LocationID = value;
            }
        }

        /// <summary>
        /// Morada Postal, nó secundário passado por esta classe
        /// </summary>
        public Morada MoradaPostal
        {
            get
            {
                return Address;
            }
            set
            {
                Address = value;
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// The grid shows DeliveryID, which is null unless filled.
			return DeliveryID;
		}
    }

    /// <summary>
    /// Esta classe inclui as informações de cada produto ou serviço providenciado em cada documento.
    /// </summary>
    public class LineFAC
    {
        private SAFT_PT saft;
        private InvoiceFAC factura;

		/// <summary>
		/// Fatura à qual esta Linha pertence.
		/// </summary>
        public InvoiceFAC Invoice
		{
			get
			{
		        return factura;
	        }
        }

        private int LineNumber;
        private OrderReferencesFAC OrderReferences;
        private Produto ProductCode;
        private string ProductDescription;
        private double Quantity;
        private string UnitOfMeasure;
        private double UnitPrice;
        private DateTime TaxPointDate;
        private List<CreditNoteFAC> References;
        private string Description;
        private double DebitAmount;
        private double CreditAmount;
        private TaxFAC Tax;
        private string TaxExemptionReason;
        private string SettlementAmount;

        /// <summary>
        /// Ficheiro SAFT onde esta informacao está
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
        /// Construtor da Classe LineFAC
        /// </summary>
        /// <param name="saft">Ficheiro SAFT onde esta informação está.</param>
		/// <param name="invoice">Fatura à qual esta Linha pertence.</param>
		public LineFAC(SAFT_PT saft, InvoiceFAC invoice)
        {
			this.saft = saft;
			// The back link lets a line reach its invoice. The XML constructor of InvoiceFAC
			// passes the invoice under construction.
			factura = invoice;
            this.LineNumber = 0;
            this.Quantity = 0.0;
            this.UnitOfMeasure = "";
            this.UnitPrice = 0.0;
            this.ProductDescription = "";
            // The line's settlement text starts as "" rather than the "0" used in the totals
            // classes.
            this.SettlementAmount = "";
            // The amounts start at 0, so a line without DebitAmount or CreditAmount adds nothing
            // to the section totals.
            this.CreditAmount = 0;
            // References is not created here, so Documentos is null until assigned. The same holds
            // for OrderReferences.
            this.DebitAmount = 0;
            this.Tax = new TaxFAC(saft);
        }

        /// <summary>
        /// Construtor da Classe LineFAC
        /// </summary>
        /// <param name="linha_fac">Nódulo de Linha no ficheiro XML</param>
        /// <param name="saft">ficheiro saft a que esta linha pertence</param>
		/// <param name="invoice">Fatura à qual esta Linha pertence.</param>
		public LineFAC(XmlNode linha_fac, SAFT_PT saft, InvoiceFAC invoice)
            : this(saft,invoice)
        {
            // Only a "Line" element is accepted; any other name throws XmlException.
            if (linha_fac.Name == "Line")
            {
                Belsavo.SAFT.PreencherNode(linha_fac, this, true);
                // Products are linked only when a product list is loaded. Otherwise CodigoProduto
                // keeps whatever the fill gave it.
                if (this.saft.Ficheiros != null && this.saft.Ficheiros.Produtos != null)
                {
                    foreach (XmlNode node in linha_fac.ChildNodes)
                    {
                        //<ProductCode>
                        bool existia = false;
                        // The product is matched by the exact text of ProductCode against
                        // CodigoDoProduto, and the first match wins.
                        if (node.Name == "ProductCode")
                        {
                            foreach (Produto produto in this.saft.Ficheiros.Produtos)
                            {
                                if (node.InnerText == produto.CodigoDoProduto)
                                {
                                    this.ProductCode = produto;
                                    // The catalogue description replaces any ProductDescription
                                    // read from the line.
                                    this.ProductDescription = produto.Descrição;
                                    existia = true;
                                    break;
                                }
                            }
                        }
                        // The loop over children stops after the first ProductCode that matched a
                        // product. An unmatched code lets the loop run to the end.
                        if (existia) { break; }
                    }
                }
            }
            else
            {
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha_fac.Name);
            }
        }
        
        /// <summary>
        /// Número incremental de cada linha
        /// </summary>
        public int NumeroLinha
        {
            get
            {
                return LineNumber;
            }
            set
            {
                this.LineNumber = value;
            }
        }

        /// <summary>
        /// referencia da encomenda
        /// </summary>
        public OrderReferencesFAC Encomenda
        {
            get
            {
                return OrderReferences;
            }
            set
            {
                this.OrderReferences = value;
            }
        }

        /// <summary>
        /// Código do Produto
        /// </summary>
        public Produto CodigoProduto
        {
            get
            {
                return ProductCode;
            }
            set
            {
                ProductCode = value;
            }
        }

        /// <summary>
        /// Descrição deste Produto
        /// </summary>
        public string DescricaoProduto
        {
            get
            {
                return ProductDescription;
            }
            set
            {
                this.ProductDescription = value;
            }
        }

        /// <summary>
        /// Qunatidade enviada
        /// </summary>
        public double Quantidade
        {
            get
            {
                return this.Quantity;
            }
            set
            {
                this.Quantity = value;
            }
        }

        /// <summary>
        /// Unidade de medida de mercadorias
        /// </summary>
        public string UnidadeDeMedida
        {
            get
            {
                return this.UnitOfMeasure;
            }
            set
            {
                this.UnitOfMeasure = value;
            }
        }

        /// <summary>
        /// Preco por unidade
        /// </summary>
        public double PreçoUnitario
        {
            get
            {
                return this.UnitPrice;
            }
            set
            {
                this.UnitPrice = value;
            }
        }

        /// <summary>
        /// Data do envio
        /// </summary>
        public string DataEnvioMercadoria
        {
            get
            {
                // The tax point date has no time part. When unset, it returns "0001-01-01".
                return this.TaxPointDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.TaxPointDate = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Notas de Crédito
        /// </summary>
        public List<CreditNoteFAC> Documentos
        {
            get
            {
                return this.References;
            }
            set
            {
                this.References = value;
            }
        }

        /// <summary>
        /// Discrimina o tipo de projeto
        /// </summary>
        public string Descrição
        {
            get
            {
                return this.Description;
            }
            set
            {
                this.Description = value;
            }
        }

        /// <summary>
        /// Débitodo produto
        /// </summary>
        public double Débito
        {
            get
            {
                return this.DebitAmount;
            }
            set
            {
                this.DebitAmount = value;
            }
        }

        /// <summary>
        /// Crédito do produto
        /// </summary>
        public double Crédito
        {
            get
            {
                return this.CreditAmount;
            }
            set
            {
                this.CreditAmount = value;
            }
        }

        /// <summary>
        /// Taxa aplicável sobre este produto
        /// </summary>
        public TaxFAC Taxa
        {
            get
            {
                return this.Tax;
            }
            set
            {
                this.Tax = value;
            }
        }

        /// <summary>
        /// Descrição de isenção de IVA, se necessario.
        /// </summary>
        public string MotivoIsenção
        {
            get
            {
                return this.TaxExemptionReason;
            }
            set
            {
                this.TaxExemptionReason = value;
            }
        }

        /// <summary>
        /// Desconto aplicável
        /// </summary>
        public string Desconto
        {
            get
            {
                return this.SettlementAmount;
            }
            set
            {
                this.SettlementAmount = value;
            }
        }

	}//class

    /// <summary>
    /// Referencias da Encomenda
    /// </summary>
    public class OrderReferencesFAC
    {
        private SAFT_PT saft;
        private string OriginatingON;
        private DateTime OrderDate;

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
        /// construtor da classe OrderReferencesFAC
        /// </summary>
        /// <param name="saft">Ficheiro SAFT que contém esta referência</param>
        public OrderReferencesFAC(SAFT_PT saft)
        {
            // Origem stays null and the date stays DateTime.MinValue until filled.
            this.saft = saft;
        }

        /// <summary>
        /// construtor da classe OrderReferencesFAC
        /// </summary>
        /// <param name="order">nodulo do ficheiro XML a ser lido</param>
        /// <param name="saft">Ficheiro SAFT a que esta informaão pertence</param>
        public OrderReferencesFAC(XmlNode order, SAFT_PT saft)
            : this(saft)
        {
            // Only an "OrderReferences" element is accepted; any other name throws XmlException.
            if (order.Name == "OrderReferences")
            {
                Belsavo.SAFT.PreencherNode(order, this, false);
            }
            else
            {
                throw new XmlException("Nodulo OrderReferences Fornecido não é válido. Nome = " + order.Name);
            }
        }

        /// <summary>
        /// Referencia Original
        /// </summary>
        public string Origem
        {
            get
            {
                return OriginatingON;
            }
            set
            {
                OriginatingON = value;
            }
        }

        /// <summary>
        /// Data da encomenda em texto
        /// </summary>
        public string Data
        {
            get
            {
                return OrderDate.ToString("yyyy-MM-dd");
            }
            set
            {
                OrderDate = DateTime.Parse(value);
            }
        }

		/// <summary>
		/// ToString overload para preencher o dataview
		/// </summary>
		public override string ToString()
		{
			// This joins the origin and date. For example, "EC 12" on 2 May 2013 gives "EC 12 em
			// 2013-05-02", and an unset reference gives " em 0001-01-01".
			return Origem + " em " + Data;
		}
    }

    /// <summary>
    /// Adicionais Documentais;
    /// </summary>
    public class ReferencesFAC
    {
        private SAFT_PT saft;
        private List<CreditNoteFAC> notasDeCredito;

        /// <summary>
        /// Ficheiro SAFT onde está esta informação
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
        /// construtor da classe ReferencesFAC
        /// </summary>
        /// <param name="saft">ficheiro SAFT que contém estas referências</param>
        public ReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // The list starts empty, so NotasDeCredito is never null after construction unless it
            // is replaced through the setter.
            this.notasDeCredito = new List<CreditNoteFAC>();
        }

        /// <summary>
        /// construtor da classe ReferencesFAC
        /// </summary>
        /// <param name="refs">nodulo do ficheiro XML a ser lido</param>
        /// <param name="saft">ficheiro SAFT ao qual esta informação pertence</param>
        public ReferencesFAC(XmlNode refs, SAFT_PT saft)
            : this(saft)
        {
            // <References>
            if (refs.Name == "References")
            {
                // Only "CreditNote" children are collected, in document order. Other children are
                // skipped.
                foreach (XmlNode node in refs.ChildNodes)
                {
                    // <CreditNote>
                    if (node.Name == "CreditNote") { this.notasDeCredito.Add(new CreditNoteFAC(node, saft)); }
                    //  </CreditNote>
                }
            }
            else
            {
                // Any node other than "References" throws XmlException.
                throw new XmlException("Nodulo References Fornecido não é válido. Nome = " + refs.Name);
            }
            // </References>
        }

        /// <summary>
        /// Notas de Credito
        /// </summary>
        public List<CreditNoteFAC> NotasDeCredito
        {
            get
            {
                return this.notasDeCredito;
            }
            set
            {
                this.notasDeCredito = value;
            }
        }
    }
}
