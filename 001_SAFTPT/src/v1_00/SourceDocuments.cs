using System;
using System.Collections.Generic;
using System.Linq;
using Belsavo;
using System.ComponentModel;
using System.Xml;
using System.Data;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Classe que representa a SourceDocuments
    /// </summary>
    public class SourceDocuments
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //refrencia ao ficheiro SAFT
        private List<SalesInvoices> SalesInvoices; //Vendas do Documento
        private List<InvoiceFAC> facturas; //lista unica de facturas
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de SourceDocuments pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor privado, cria a estrutura generica que suporta as outras funções Public
        /// </summary>
        /// <param name="saft"></param>
        private SourceDocuments(SAFT_PT saft)
        {
            this.SalesInvoices = new List<SalesInvoices>();
            facturas = new List<InvoiceFAC>();
            this.saft = saft;
        }       


        /// <summary>
        /// Construtor que inicializa os Documentos SourceDocuments a partir do XmlNode informado em docs e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="docs"></param>
        /// <param name="saft"></param>
        public SourceDocuments(XmlNode docs, SAFT_PT saft)
            : this(saft)
        {
            if (docs.Name == "SourceDocuments")
            {
                foreach (XmlNode n in docs.ChildNodes)
                {
                    // Only SalesInvoices children are read; any other section under
                    // SourceDocuments is ignored.
                    if (n.Name == "SalesInvoices")
                    {
                        this.SalesInvoices.Add(new SalesInvoices(n, saft));
                    }
                }

                // The flat invoice list is built only after every SalesInvoices block has loaded,
                // so it holds all invoices in document order. It is not rebuilt if Vendas is
                // replaced or changed later.
                foreach (SalesInvoices si in this.SalesInvoices)
                {
                    facturas.AddRange(si.Documentos);
                }
            }
            else
                throw new XmlException("Nodulo SourceDocuments Fornecido não é válido. Nome = " + docs.Name);
        }

        /// <summary>
        /// Construtor que inicializa os Documentos SourceDocuments a partir do DataSet informado em dados e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="dados"></param>
        /// <param name="saft"></param>
        public SourceDocuments(DataSet dados, SAFT_PT saft)
            : this(saft)
        {
            // The DataSet path reads the SalesInvoices table from the dados argument. The child
            // classes, however, read from the static SAFT_PT.dadosSAFT, so both must refer to the
            // same data.
            DataTable tb = dados.Tables["SalesInvoices"];

            for (int i = 0; i < tb.Rows.Count; i++)
            {
                this.SalesInvoices.Add(new SalesInvoices(tb.Rows[i], saft));
            }

            foreach (SalesInvoices si in this.SalesInvoices)
            {
                facturas.AddRange(si.Documentos);
            }
        }


        #endregion

        #region Propriedades
        /// <summary>
        /// Acesso ao conjunto de vendas 
        /// </summary>
        public List<SalesInvoices> Vendas
        {
            get { return this.SalesInvoices; }
            set { this.SalesInvoices = value; }
        }

        /// <summary>
        /// Acesso ao conjunto de facturas
        /// </summary>
        public List<InvoiceFAC> Facturas
        {
            get { return facturas; }
        }

        #endregion
    }

    /// <summary>
    /// Classe que representa a SalesInvoices
    /// </summary>
    public class SalesInvoices
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //refrencia ao ficheiro SAFT
        private string NumberOfEntries; //numero de ntradas na venda unica
        private string TotalDebit; //Débitos da venda unica
        private string TotalCredit; //Créditos da venda única
        private List<InvoiceFAC> Invoice; //Lista de facturas referentes à venda única
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de SalesInvoices pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Compunete que inicializa a instância e SalesInvoices instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        public SalesInvoices(SAFT_PT saft)
        {
            Invoice = new List<InvoiceFAC>();
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados SalesInvoices a partir do XmlNode informado em sales e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="sales"></param>
        /// <param name="saft"></param>
        public SalesInvoices(XmlNode sales, SAFT_PT saft)
            : this(saft)
        {
            if (sales.Name == "SalesInvoices")
            {
                SAFT.PreencherNode(sales, this, false);
                foreach (XmlNode n in sales.ChildNodes)
                {
                    if (n.Name == "Invoice")
                    {
                        Invoice.Add(new InvoiceFAC(n, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo SalesInvoices Fornecido não é válido. Nome = " + sales.Name);

            // Both counts are derived from the Invoice children that were actually read. They
            // overwrite any NumberOfEntries or TotalDebit that PreencherNode copied from the node.
            // For example, two invoices with TotalAPagar "10.50" and "4.25" give NumberOfEntries
            // "2" and TotalDebit "14.75".
            NumberOfEntries = Invoice.Count.ToString();
            // With no invoices the total stays 0, giving TotalDebit "0.00". TotalCredit is never
            // computed and keeps whatever PreencherNode copied.
            decimal total = 0;
            foreach (InvoiceFAC f in Invoice)
            {
                // Each invoice's TotalAPagar is parsed with the invariant culture. The sum is held
                // in a decimal, so no cents are lost before the "F2" rounding.
                total += decimal.Parse(f.Totais.TotalAPagar, System.Globalization.CultureInfo.InvariantCulture);
            }
            TotalDebit = total.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados SalesInvoices a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public SalesInvoices(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);

            // Invoices belonging to this sales block are selected from the shared Invoice table by
            // SalesInvoicesID. The row ID goes into the filter unquoted.
            DataRow[] invs = SAFT_PT.dadosSAFT.Tables["Invoice"].Select("SalesInvoicesID = " + linha["ID"].ToString());
            for (int i = 0; i < invs.Length; i++)
            {
                Invoice.Add(new InvoiceFAC(invs[i], saft));
            }
            // This repeats the XML constructor's derivation, so both load paths yield the same
            // count and debit total.
            NumberOfEntries = Invoice.Count.ToString();
            decimal total = 0;
            foreach (InvoiceFAC f in Invoice)
            {
                total += decimal.Parse(f.Totais.TotalAPagar, System.Globalization.CultureInfo.InvariantCulture);
            }
            TotalDebit = total.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Número de registos de venda, o mesmo que o número de facturas
        /// </summary>
        public string NumeroDeRegistos
        {
            get { return NumberOfEntries; }
            set { NumberOfEntries = value; }
        }

        /// <summary>
        /// Débito Total pelas vendas, somatório dos totais a pagar de todas as facturas
        /// </summary>
        public string DébitoTotal
        {
            get { return TotalDebit; }
            set { TotalDebit = value; }
        }

        /// <summary>
        /// Crédito total das vendas
        /// </summary>
        public string CréditoTotal
        {
            get { return TotalCredit; }
            set { TotalCredit = value; }
        }

        /// <summary>
        /// Conjunto de facturas desta venda
        /// </summary>
        public List<InvoiceFAC> Documentos
        {
            get { return Invoice; }
            set { Invoice = value; }
        }
        #endregion
    }

    /// <summary>
    /// Classe que representa a Invoice
    /// </summary>
    public class InvoiceFAC
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //referencia para o ficheiro SAFT
        private string InvoiceNo; //Número da Facture série/número
        private string Period; //Período de acerto a que a Factura pertence
        private DateTime InvoiceDate; //Data da Factura
        private string InvoiceType; //Tipo de Factura
        private DateTime SystemEntryDate; //Data em que o sistema inseriu a factura
        private Transaction TransactionID; //Movimentação debito/credito pela factura
        private Cliente CustomerID; // Quem paga a factura (cliente)
        private ShippingPointStructure ShipTo; //Local de entrega 
        private ShippingPointStructure ShipFrom; //Local de saida
        private List<LineFAC> Line; //Lista de linhas da factura

        private DocumentTotalsFAC DocumentTotals; //Sub Totais e Impostos (agrupa sobre @Line)
        public String obs_cdoc;
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de InvoiceFAC pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Compunete que inicializa a instância e Invoice instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        public InvoiceFAC(SAFT_PT saft)
        {
            this.Line = new List<LineFAC>();
            // The default shipping points and totals mean an invoice without those elements still
            // has non-null objects. Code such as LineFAC.Desconto depends on Totais never being
            // null.
            this.ShipFrom = new ShippingPointStructure(saft);
            this.ShipTo = new ShippingPointStructure(saft);
            this.DocumentTotals = new DocumentTotalsFAC(saft);
            this.obs_cdoc = "";
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de InvoiceFAC a partir do XmlNode informado em invoice e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="invoice"></param>
        /// <param name="saft"></param>
        public InvoiceFAC(XmlNode invoice, SAFT_PT saft)
            : this(saft)
        {
            if (invoice.Name == "Invoice")
            {
                // Scalar fields are copied first. The child loop below then replaces the default
                // ShipTo, ShipFrom and DocumentTotals objects when those elements are present.
                SAFT.PreencherNode(invoice, this, false);

                foreach (XmlNode n in invoice.ChildNodes)
                {
                    if (n.Name == "ShipTo")
                    {
                        ShipTo = new ShippingPointStructure(n, saft);
                    }
                    if (n.Name == "ShipFrom")
                    {
                        ShipFrom = new ShippingPointStructure(n, saft);
                    }
                    if (n.Name == "DocumentTotals")
                    {
                        DocumentTotals = new DocumentTotalsFAC(n, saft);
                    }
                    if (n.Name == "Line")
                    {
                        // The invoice is passed into each line so the line can reach Totais later.
                        // Lines are built while the loop is still running, so a Line appearing
                        // before DocumentTotals sees the default totals at that moment.
                        Line.Add(new LineFAC(n, saft, this));
                    }
                    if (n.Name == "CustomerID")
                    {
                        bool ok = false;//se a pesquisa não encontrar nenhum

                        // The customer is matched by comparing the element text with
                        // NumeroDeCliente. The customer list must therefore be loaded before any
                        // invoice.
                        foreach (Cliente c in this.saft.Ficheiros.Clientes)
                        {
                            if (n.InnerText == c.NumeroDeCliente)
                            {
                                CustomerID = c;
                                ok = true;
                                break;
                            }
                        }
                        //caso a pesquisa não tenha dado frutos
                        //a referência fica vazia
                        if (!ok) CustomerID=null;
                    }
                    if (n.Name == "TransactionID")
                    {
                        bool ok = false;
                        // The transaction link is optional. If there are no journals, no
                        // transactions, or no match, TransactionID stays null.
                        if(this.saft.Entradas != null && this.saft.Entradas.Diários != null)
                            foreach (Journal j in this.saft.Entradas.Diários)
                            {
                                if (j.Transacções != null)
                                    foreach (Transaction t in j.Transacções)
                                    {
                                        if (n.InnerText == t.NumeroDoMovimento)
                                        {
                                            TransactionID = t;
                                            ok = true;
                                            break;
                                        }
                                    }
                                // The inner break only leaves the transaction loop, so ok is used
                                // to stop the journal loop as well.
                                if (ok) break;
                            }
                    }

                }
            }
            else
                throw new XmlException("Nodulo Invoice Fornecido não é válido. Nome = " + invoice.Name);
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de InvoiceFAC a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public InvoiceFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);

            bool ok = false;

            if(this.saft.Entradas != null)
                if(this.saft.Entradas.Diários != null)
                    foreach (Journal j in this.saft.Entradas.Diários)
                    {
                        if (j.Transacções != null)
                            foreach (Transaction t in j.Transacções)
                            {
                                // A null TransactionID leaves Movimento null. A non-null value is
                                // cast straight to int, so the column must hold Int32.
                                if (linha["TransactionID"] != DBNull.Value)
                                    if (t.ID == (int)linha["TransactionID"])
                                    {
                                        TransactionID = t;
                                        ok = true;
                                        break;
                                    }
                            }
                        if (ok) break;
                    }

            // Shipping points are looked up by ID. If the ID is null or no row matches, the empty
            // default objects from the base constructor remain.
            if (linha["ShipToID"] != DBNull.Value)
            {
                DataRow[] ponto = SAFT_PT.dadosSAFT.Tables["ShippingPointStructure"].Select("ID = " + linha["ShipToID"].ToString());
                if (ponto.Length > 0)
                {
                    ShipTo = new ShippingPointStructure(ponto[0], saft);
                }
            }
            if (linha["ShipFromID"] != DBNull.Value)
            {
                DataRow[] ponto = SAFT_PT.dadosSAFT.Tables["ShippingPointStructure"].Select("ID = " + linha["ShipFromID"].ToString());
                if (ponto.Length > 0)
                {
                    ShipFrom = new ShippingPointStructure(ponto[0], saft);
                }
            }

            // CustomerID is cast to int without a DBNull check, so this column must always be
            // filled. Unlike the XML path, there is no fallback to the first customer when nothing
            // matches, so Cliente can stay null.
            int id_cliente = (int)linha["CustomerID"];
            foreach (Cliente c in this.saft.Ficheiros.Clientes)
            {
                if (c.ID == id_cliente)
                {
                    CustomerID = c;
                    break;
                }
            }

            // Totals are loaded before the lines. The LineFAC DataRow constructor reads
            // factura.Totais.Pagamento to set the discount, so this order must be kept.
            DataRow[] totais = SAFT_PT.dadosSAFT.Tables["DocumentTotals"].Select("ID = " + linha["DocumentTotalsID"].ToString());
            if (totais.Length > 0)
            {
                DocumentTotals = new DocumentTotalsFAC(totais[0], saft);
            }

            // Lines are selected from the LineFac table by InvoiceID.
            DataRow[] lines = SAFT_PT.dadosSAFT.Tables["LineFac"].Select("InvoiceID = " + linha["ID"].ToString());
            for (int i = 0; i < lines.Length; i++)
            {
                Line.Add(new LineFAC(lines[i], saft, this));
            }


        }


        #endregion

        #region Propriedades
        /// <summary>
        /// Número da factura (série/número)
        /// </summary>
        public string NumeroVenda
        {
            get { return InvoiceNo; }
            set { InvoiceNo = value; }
        }

        /// <summary>
        /// Período correspondente à factura emitida
        /// </summary>
        public string Periodo
        {
            get { return Period; }
            set { Period = value; }
        }

        /// <summary>
        /// Data do documento factura no formato yyyy-MM-dd
        /// </summary>
        public string DataDocumento
        {
            get { return InvoiceDate.ToString("yyyy-MM-dd"); }
            // The date is stored as a DateTime and parsed with the current culture. The getter
            // always formats it as yyyy-MM-dd, whatever format was read.
            set { InvoiceDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Tipo de factura emitida
        /// </summary>
        public string Tipo
        {
            get { return InvoiceType; }
            set { InvoiceType = value; }
        }

        /// <summary>
        /// Data de processamento da factura pelo sistema, no formato yyyy-MM-dd T HH:mm:ss
        /// </summary>
        public string DataSistema
        {
            // Hours are written in 24-hour form with a literal T separator between date and time.
            get { return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { SystemEntryDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Movimento gerado pela factura
        /// </summary>
        public Transaction Movimento
        {
            get { return TransactionID; }
            set { TransactionID = value; }
        }

        /// <summary>
        /// Cliente a quem a venda se destina
        /// </summary>
        public Cliente Cliente
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }

        /// <summary>
        /// Local de entrega
        /// </summary>
        public ShippingPointStructure MoradaPara
        {
            get { return ShipTo; }
            set { ShipTo = value; }
        }

        /// <summary>
        /// Local de saida de mercadorias
        /// </summary>
        public ShippingPointStructure MoradaDe
        {
            get { return ShipFrom; }
            set { ShipFrom = value; }
        }

        /// <summary>
        /// Lista de ítems da própria factura
        /// </summary>
        public List<LineFAC> Linhas
        {
            get { return this.Line; }
            set { this.Line = value; }
        }

        /// <summary>
        /// Totais dos impostos calculados a partir dos items da propria factura
        /// </summary>
        public DocumentTotalsFAC Totais
        {
            get { return DocumentTotals; }
            set { DocumentTotals = value; }
        }

        #endregion

        /// <summary>
        /// Retorna NumeroVenda para representação em texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return NumeroVenda;
        }
    }

    /// <summary>
    /// Classe a que representa o ShippingPointStructure
    /// </summary>
    public class ShippingPointStructure
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //refrencia ao ficheiro SAFT
        private string DeliveryID; //Código de entraga
        private DateTime DeliveryDate; //Data de entrega
        private Morada Address; //Morada associada a esta validação de ponto de entraga
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de ShippingPointStructure pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Compunete que inicializa a instância da classe ShippingPointStructure instanciada a partir 
        /// do ficheiro SAFT por defeito.
        /// </summary>
        public ShippingPointStructure(SAFT_PT saft)
        {
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados para ShippingPointStructure a partir do XmlNode informado em ship e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="ship"></param>
        /// <param name="saft"></param>
        public ShippingPointStructure(XmlNode ship, SAFT_PT saft)
            : this(saft)
        {
            if (ship.Name == "ShipTo" || ship.Name == "ShipFrom")
            {
                // This is the only call here that passes true to PreencherNode. The same flag is
                // used for Line, both of which have nested structures.
                SAFT.PreencherNode(ship, this, true);
            }
            else
                throw new XmlException("Nodulo ShippingPointStructure (ShipTo ou ShipFrom) Fornecido não é válido. Nome = " + ship.Name);
        }
        /// <summary>
        /// Construtor da classe que inicializa os dados de ShippingPointStructure a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public ShippingPointStructure(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);

            // The address is filled by copying the matched AddressStructure row into a new Morada.
            // When no row matches, MoradaPostal stays null.
            DataRow[] addr = SAFT_PT.dadosSAFT.Tables["AddressStructure"].Select("ID = "+linha["AddressStructureID"].ToString());

            if (addr.Length > 0)
            {
                Address = new Morada(this.saft);
                SAFT.PreencherNode(addr[0], Address, false);
            }
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Código do Local de entrega/saida
        /// </summary>
        public string Codigo
        {
            get { return DeliveryID; }
            set { DeliveryID = value; }
        }

        /// <summary>
        /// Data da entrega, no formato yyyy-MM-dd
        /// </summary>
        public string Data
        {
            get { return DeliveryDate.ToString("yyyy-MM-dd"); }
            set { DeliveryDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Morada postal do local informado nesta afericação de ponto de saida/entrega
        /// </summary>
        public Morada MoradaPostal
        {
            get { return Address; }
            set { Address = value; }
        }
        #endregion

        /// <summary>
        /// Converte o ponto de entrega para representação em texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return DeliveryID;
        }
    }

    /// <summary>
    /// Classe que representa o Line fac
    /// </summary>
    public class LineFAC
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //referencia ao ficheiro SAFT
        private InvoiceFAC factura; //Factura raiz, pai

        private string LineNumber; //Indice da linha dentro de Linhas[]
        private List<OrderReferencesFAC> OrderReferences; //Documento de origem
        private Produto ProductID; //Produto ID
        private string ProductCode; //Código do Produto
        private string ProductDescription; //Descrição do Produto
        private string Quantity;
        private string UnitOfMeasure; //Unidade de Medida
        private string UnitPrice; //Preco Unitario do produto calculado a partir do preço final no produto
        private DateTime TaxPointDate; //Data de Envio da Mercadoria
        private List<CreditNoteFAC> References; //Doc de Origens, se Factura Rectificativa

        private string Description; //Descrição da linha, campo sugerido, e.g: Fresh Pineapple
        private string DebitAmount; //Crédito da linha [Débito na Factura raiz]
        private string CreditAmount; //Débito da linha [Crédito na Factura raiz]
        private TaxFAC Tax; //Iva aplicado, Linha.Valor=<InvoiceLine.Quantity>*<InvoiceLine.UnitPrice>
        private string SettlementAmount; //Desconto Aplicado a <InvoiceLine>
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso à referencia da factura pai deste Linha
        /// </summary>
        public InvoiceFAC Invoice
        {
            get { return factura; }
        }

        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de LineFAC pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Construtor que inicializa a instância da classe LineFAC instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        public LineFAC(SAFT_PT saft, InvoiceFAC invoice)
        {
            this.saft = saft;
            this.factura = invoice;
            this.LineNumber = "";
            this.Quantity = "";
            this.UnitOfMeasure = "";
            this.UnitPrice = "";
            this.ProductCode = "";
            this.ProductDescription = "";
            this.SettlementAmount = "";
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de LineFAC a partir do XmlNode informado em linha_fac e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha_fac"></param>
        /// <param name="saft"></param>
        public LineFAC(XmlNode linha_fac, SAFT_PT saft, InvoiceFAC invoice)
            : this(saft, invoice)
        {
            if (linha_fac.Name == "Line")
            {
                SAFT.PreencherNode(linha_fac, this, true);

                // The product link is made only if a product list exists. The search stops at the
                // first ProductCode child that matches a product.
                if (this.saft.Ficheiros != null)
                    if (this.saft.Ficheiros.Produtos != null)
                        foreach (XmlNode n in linha_fac.ChildNodes)
                        {
                            bool ok = false;

                            if(n.Name == "ProductCode")
                                foreach (Produto p in this.saft.Ficheiros.Produtos)
                                {
                                    if (n.InnerText == p.CodigoDoProduto)
                                    {
                                        ProductID = p;
                                        ok = true;
                                        break;
                                    }
                                }
                            // Lines with no matching product keep Produto null. This constructor
                            // never reads ProductCode or ProductDescription from Produto.
                            if (ok) break;
                        }
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha_fac.Name);
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de LineFAC a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public LineFAC(DataRow linha, SAFT_PT saft, InvoiceFAC invoice)
            : this(saft, invoice)
        {
            SAFT.PreencherNode(linha, this, false);

            // A missing TaxID row leaves Taxa null. The column value goes into the filter
            // unquoted.
            DataRow[] taxa = SAFT_PT.dadosSAFT.Tables["Tax"].Select("ID = " + linha["TaxID"].ToString());
            if (taxa.Length > 0)
            {
                Tax = new TaxFAC(taxa[0], saft);
            }

            // ProductID is cast to int without a null check, and every line is expected to match a
            // product. If none matches, the ProductID.CodigoDoProduto assignment below throws
            // NullReferenceException.
            foreach (Produto p in this.saft.Ficheiros.Produtos)
            {
                if (p.ID == (int)linha["ProductID"])
                {
                    ProductID = p;
                    break;
                }
            }

            if (linha["OrderReferencesID"] != DBNull.Value)
            {
                DataRow[] os = SAFT_PT.dadosSAFT.Tables["OrderReferences"].Select("ID = " + linha["OrderReferencesID"].ToString());
                // OrderReferences is created only when the line has an OrderReferencesID, so
                // Encomenda is null for lines without one.
                if (this.OrderReferences == null)
                    this.OrderReferences = new List<OrderReferencesFAC>();
                for (int i = 0; i < os.Length; i++)
                {
                    this.OrderReferences.Add(new OrderReferencesFAC(os[i], saft));
                }
            }

            DataRow[] refs = SAFT_PT.dadosSAFT.Tables["CreditNote"].Select("LineFacID = " + linha["ID"].ToString());
            // References is created only when at least one credit-note row exists. Otherwise
            // Documentos stays null rather than empty.
            if (refs.Length > 0 && this.References == null)
                this.References = new List<CreditNoteFAC>();
            for (int i = 0; i < refs.Length; i++)
            {
                this.References.Add(new CreditNoteFAC(refs[i], saft));
            }

            //retira a informação do código do produto do ficheiro de produtos
            ProductCode = ProductID.CodigoDoProduto;
            ProductDescription = ProductID.Descrição;

            //retira do documento totals o desconto incidente sobre esta linha
            if (factura.Totais.Pagamento != null)
            {
                SettlementAmount = factura.Totais.Pagamento.Desconto;
            }
            else
                SettlementAmount = "0";
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Indicador da posição da linha na entrada
        /// </summary>
        public string NumeroLinha
        {
            get { return LineNumber; }
            set { LineNumber = value; }
        }

        public List<OrderReferencesFAC> Encomenda
        {
            get { return OrderReferences; }
            set { OrderReferences = value; }
        }

        /// <summary>
        /// Referencia ao produto comprado na linha da factura
        /// </summary>
        public Produto Produto
        {
            get { return ProductID; }
        }

        /// <summary>
        /// Quantidade, auto-calculado pela aplicação
        /// </summary>
        public string Quantidade
        {
            get { return Quantity; }
            set { Quantity = value; }
        }

        /// <summary>
        /// Unidade da Quantidade, campo sugerido Kg
        /// </summary>
        public string UnidadeDeMedida
        {
            get { return UnitOfMeasure; }
            set { UnitOfMeasure = value; }
        }

        /// <summary>
        /// Preço unitário do produto comprado nesta linha da factura
        /// este campo sugere não incluir IVA
        /// </summary>
        public string PreçoUnitario
        {
            get { return UnitPrice; }
            set { UnitPrice = value; }
        }

        /// <summary>
        /// Data de Envio da mercadoria, no formato yyyy-MM-dd
        /// </summary>
        public string DataEnvioMercadoria
        {
            get { return TaxPointDate.ToString("yyyy-MM-dd"); }
            set { TaxPointDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Lista de referencias a notas de crédito em caso de ser factura rectificativa
        /// </summary>
        public List<CreditNoteFAC> Documentos
        {
            get { return References; }
            set { References = value; }
        }

        /// <summary>
        /// Descrição da linha, campo de preenchimento opcional
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Montante a débito da factura raiz, {Montante do Iva}
        /// </summary>
        public string Débito
        {
            get { return DebitAmount; }
            set { DebitAmount = value; }
        }

        /// <summary>
        /// Montante a crédito da factura raiz, zero para vendas
        /// </summary>
        public string Crédito
        {
            get { return CreditAmount; }
            set { CreditAmount = value; }
        }

        /// <summary>
        /// Iva aplicado na linha
        /// </summary>
        public TaxFAC Taxa
        {
            get { return Tax; }
            set { Tax = value; }
        }

        /// <summary>
        /// Desconto do pagamento da factura raiz
        /// </summary>
        public string Desconto
        {
            // This is read live from the parent invoice's totals, so it can differ from the
            // SettlementAmount that was stored when the line loaded.
            get 
            {
                if (factura.Totais.Pagamento != null)
                {
                    return factura.Totais.Pagamento.Desconto;
                }
                else return "0";
            }
        }
        #endregion

        /// <summary>
        /// Converte a instância de Linha para representação em texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return LineNumber;
        }
    }

    /// <summary>
    /// Classe que representa Order References
    /// </summary>
    public class OrderReferencesFAC
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //referencia ao ficheiro SAFT

        private string OriginatingON; //Nº do documento
        private DateTime OrderDate; //Data do documento
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de OrderReferences pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Compunete que inicializa a instância e OrderReferences instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        public OrderReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de OrderReferences a partir do XmlNode informado em order e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="order"></param>
        /// <param name="saft"></param>
        public OrderReferencesFAC(XmlNode order, SAFT_PT saft)
            : this(saft)
        {
            if (order.Name == "OrderReferences")
            {
                SAFT.PreencherNode(order, this, false);
            }
            else
                throw new XmlException("Nodulo OrderReferences Fornecido não é válido. Nome = " + order.Name);
        }

        /// <summary>
        /// Construtor da classe que inicializa os dados de OrderReferences a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public OrderReferencesFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Número do documento original
        /// </summary>
        public string Origem
        {
            get { return OriginatingON; }
            set { OriginatingON = value; }
        }

        /// <summary>
        /// Data do documento original, no formato yyyy-MM-dd
        /// </summary>
        public string Data
        {
            get { return OrderDate.ToString("yyyy-MM-dd"); }
            set { OrderDate = DateTime.Parse(value); }
        }
        #endregion

        /// <summary>
        /// Conversão da instância da classe para representação em texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This concatenates the number and date; an unset OrderDate prints as 0001-01-01.
            return Origem + " em " + Data;
        }
    }

    /// <summary>
    /// Classe que representa o References
    /// </summary>
    public class ReferencesFAC
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //ficheiro saft referencia
        private List<CreditNoteFAC> notasDeCredito; //Conjunto de documentos origem e datas
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de ReferenceFAC pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion

        #region Construtores
        /// <summary>
        /// Compunete que inicializa a instância do ReferenceFAC instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        /// <param name="saft"></param>
        public ReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
            notasDeCredito = new List<CreditNoteFAC>();
        }

        /// <summary>
        /// Construtor que inicializa os dados de ReferenceFAC a partir do XmlNode informado em refs e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="refs"></param>
        /// <param name="saft"></param>
        public ReferencesFAC(XmlNode refs, SAFT_PT saft)
            : this(saft)
        {
            if (refs.Name == "References")
            {
                foreach (XmlNode n in refs.ChildNodes)
                {
                    if (n.Name == "CreditNote")
                    {
                        notasDeCredito.Add(new CreditNoteFAC(n, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo References Fornecido não é válido. Nome = " + refs.Name);
        }

        /// <summary>
        /// Construtor que inicializa os dados de ReferenceFAC a partir do DataRow informado em linha e
        /// o ficheiro SAFT apontador por saft
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public ReferencesFAC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Credit notes here are matched on ReferencesID, whereas the line loader matches them
            // on LineFacID.
            DataRow[] refs = SAFT_PT.dadosSAFT.Tables["CreditNote"].Select("ReferencesID = "+linha["ID"].ToString());
            for (int i = 0; i < refs.Length; i++)
            {
                this.notasDeCredito.Add(new CreditNoteFAC(refs[i], saft));
            }
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Conjunto de documentos origem da factura rectificativa
        /// </summary>
        public List<CreditNoteFAC> NotasDeCredito
        {
            get { return notasDeCredito; }
            set { notasDeCredito = value; }
        }
        #endregion
    }
}
