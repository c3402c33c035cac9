/*
 * Holds one SAF-T sales invoice and its nested parts as objects, built either empty or from the
 * matching XML element. Each XML constructor first chains to the plain constructor for defaults,
 * then rejects a node with the wrong element name by throwing XmlException; most then hand the
 * node to SAFT.PreencherNode. InvoiceFAC and LineFAC also walk child nodes to build nested objects
 * and to resolve customer, transaction and product codes against collections on the shared
 * SAFT_PT, so those collections must be loaded before invoices are parsed. Dates are kept as
 * DateTime and exposed as formatted strings that are parsed back on set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_02
{
    /// <summary>
    /// Invoice document tied to the SAFT_PT passed in. Every LineFAC created while parsing keeps a
    /// reference back to this object.
    /// </summary>
    public class InvoiceFAC
    {
        //--
        private SAFT_PT saft;
        //--

        private string InvoiceNo;
        /// <summary>
        /// Never null after construction, because the plain constructor supplies a default that a
        /// DocumentStatus child node replaces.
        /// </summary>
        private DocumentStatus DocumentStatus;
        private string Hash;
        private string HashControl;
        /// <summary>
        /// Stays 0 unless it is set through Periodo or by parsing.
        /// </summary>
        private int Period;
        private DateTime InvoiceDate;
        private string InvoiceType;
        /// <summary>
        /// Kept as an int and exposed unchanged through AutoFacturacao.
        /// </summary>
        private int SelfBillingIndicator;
        private string SourceID;
        private DateTime SystemEntryDate;
        /// <summary>
        /// Transaction ID held as text. The XML constructor only overwrites it when a journal
        /// transaction with the same ID string exists.
        /// </summary>
        private string TransactionID;
        /// <summary>
        /// Holds the resolved customer object rather than the raw code. It is null when the code in
        /// the XML matched no customer, and in that case the code itself is not kept anywhere.
        /// </summary>
        private Cliente CustomerID;
        private ShippingPointStructure ShipTo;
        private ShippingPointStructure ShipFrom;

        /// <summary>
        /// Both transport times stay at DateTime.MinValue unless set, and that is the value the
        /// string properties then format.
        /// </summary>
        private DateTime MovementEndTime;
        private DateTime MovementStartTime;
        private string ATDocCodeID;
        /// <summary>
        /// Lines in the order their Line elements appear in the XML.
        /// </summary>
        private List<LineFAC> Line;
        private DocumentTotalsFAC DocumentTotals;

        /// <summary>
        /// Neither constructor creates this, so it stays null unless it is assigned through
        /// Retencao.
        /// </summary>
        private RetencaoFAC WithholdingTax;
        //--

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public InvoiceFAC(SAFT_PT saft)
        {
            // These defaults let callers read the nested objects of an invoice built in code
            // without null checks. The XML constructor replaces each one only when its child
            // element is present.
            this.Line = new List<LineFAC>();
            ShipFrom = new ShippingPointStructure(saft);
            ShipTo = new ShippingPointStructure(saft);
            DocumentTotals = new DocumentTotalsFAC(saft);
            DocumentStatus = new DocumentStatus(saft);
            this.saft = saft;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="invoice">Nodulo XML com a informacao deste Documento</param>
        /// <param name="saft">Referencia do ficheiro SAF-T ao qual este documento pertence</param>
        public InvoiceFAC(XmlNode invoice, SAFT_PT saft)
            : this(saft)
        {
            // Only an element named exactly Invoice is accepted. The name test is case-sensitive,
            // and any other name falls through to the XmlException at the end.
            if (invoice.Name == "Invoice")
            {
                // This runs before the child loop. Whenever a ShipTo, ShipFrom, DocumentTotals,
                // DocumentStatus or CustomerID child exists, the assignment made in the loop below
                // is the one that remains.
                SAFT.PreencherNode(invoice, this, false);
                // Each child is tested against every name in turn. The names differ, so at most
                // one branch runs per child, and children with other names are skipped here.
                foreach (XmlNode node in invoice.ChildNodes)
                {
                    // If the same element appears twice, the later one overwrites the earlier. The
                    // same holds for ShipFrom, DocumentTotals and DocumentStatus.
                    if (node.Name == "ShipTo")
                    {
                        ShipTo = new ShippingPointStructure(node, saft);
                    }
                    if (node.Name == "ShipFrom")
                    {
                        ShipFrom = new ShippingPointStructure(node, saft);
                    }
                    if (node.Name == "DocumentTotals")
                    {
                        DocumentTotals = new DocumentTotalsFAC(node, saft);
                    }
                    if (node.Name == "Line")
                    {
                        // Lines are appended, not replaced, so every Line child is kept in
                        // document order. Passing this gives each line its parent invoice.
                        Line.Add(new LineFAC(node, saft, this));
                    }
                    if (node.Name == "DocumentStatus")
                    {
                        DocumentStatus = new DocumentStatus(node, saft);
                    }
                    //
                    //Referencias
                    //
                    if (node.Name == "CustomerID")
                    {
                        // Linear search of the customer list, comparing the element text to
                        // NumeroDeCliente with exact, case-sensitive string equality. Surrounding
                        // whitespace in the XML text would prevent a match, and the first matching
                        // customer wins.
                        bool existe=false;
                        foreach(Cliente cliente in this.saft.Ficheiros.Clientes)
                        {
                            if(node.InnerText == cliente.NumeroDeCliente)
                            {
                                this.CustomerID = cliente;
                                existe = true;
                                break;
                            }
                        }
                        if(existe ==false)
                        {
                            // When no customer number matches, the reference is left empty.
                            this.CustomerID = null;
                        }
                    }                    
                    // Unlike CustomerID, a failed lookup here leaves TransactionID unchanged
                    // instead of clearing it.
                    if (node.Name == "TransactionID")
                    {
                        bool existe = false;
                        // Either collection may be absent on the shared file. In that case no
                        // lookup is done and TransactionID keeps its earlier value.
                        if(this.saft.Entradas!=null && this.saft.Entradas.Diários!=null)
                        {
                            foreach (Journal jornal in this.saft.Entradas.Diários)
                            {
                                if(jornal.Transacções != null)
                                {
                                    foreach (Transaction transacao in jornal.Transacções)
                                    {
                                        // The element text is compared with the transaction ID
                                        // converted to a string. On a match the converted string
                                        // is stored, which equals the element text at that point.
                                        if (node.InnerText ==transacao.ID.ToString())
                                        {
                                            this.TransactionID = transacao.ID.ToString();
                                            existe = true;
                                            break;
                                        }

                                    }
                                }
                                // The inner break only leaves the transaction loop. This check
                                // stops the journal loop too, so the first journal holding the ID
                                // wins.
                                if(existe == true)
                                {
                                    break;
                                }
                            }
                        }
                    }  
                    
                    

                }
            }
            else
                throw new XmlException("Nodulo Invoice Fornecido não é válido. Nome = " + invoice.Name);
        }

        /// <summary>
        /// This number is also the display text returned by ToString.
        /// </summary>
        public string NumeroVenda
        {
            get { return this.InvoiceNo; }
            set { this.InvoiceNo = value; }
        }

        public DocumentStatus EstadoDocumento
        {
            get { return this.DocumentStatus; }
            set { this.DocumentStatus = value; }
        }

        public string CodigoHash
        {
            get { return this.Hash; }
            set { this.Hash = value; }
        }
        public string HashControlo
        {
            get { return this.HashControl; }
            set { this.HashControl = value; }
        }
        public int Periodo
        {
            get { return this.Period; }
            set { this.Period = value; }
        }

        /// <summary>
        /// The getter writes the date part only and yields DateTime.MinValue in that format if the
        /// date was never set. The setter uses DateTime.Parse with the current culture, so how
        /// ambiguous day/month text is read depends on machine settings. Null or unparseable text
        /// throws before the field changes.
        /// </summary>
        public string DataDocumento
        {
            get
            {
                return this.InvoiceDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.InvoiceDate = DateTime.Parse(value);
            }
        }

        public string Tipo
        {
            get { return this.InvoiceType; }
            set { this.InvoiceType = value; }
        }        

        /// <summary>
        /// Exposed as an int, as stored.
        /// </summary>
        public int AutoFacturacao
        {
            get { return this.SelfBillingIndicator; }
            set { this.SelfBillingIndicator = value; }
        }

        public string Operador
        {
            get { return this.SourceID; }
            set { this.SourceID = value; }
        }

        /// <summary>
        /// In this custom format the T is copied literally, but the colon is replaced by the
        /// current culture's time separator. The output therefore depends on the culture in which
        /// ToString runs.
        /// </summary>
        public string DataSistema
        {
            get
            {
                return this.SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                this.SystemEntryDate = DateTime.Parse(value);
            }
        }

        public string Movimento
        {
            get { return this.TransactionID; }
            set { this.TransactionID = value; }
        }



        /// <summary>
        /// Assigning here bypasses the lookup done by the XML constructor, so any customer object,
        /// including null, can be set.
        /// </summary>
        public Cliente Cliente
        {
            get { return this.CustomerID; }
            set { this.CustomerID = value; }
        }

        public ShippingPointStructure MoradaPara
        {
            get { return this.ShipTo; }
            set { this.ShipTo = value; }
        }

        public ShippingPointStructure MoradaDe
        {
            get { return this.ShipFrom; }
            set { this.ShipFrom = value; }
        }

        /// <summary>
        /// Same format and parsing rules as DataSistema. An unset value shows DateTime.MinValue.
        /// </summary>
        public string DataFimTransporte
        {
            get
            {
                return this.MovementEndTime.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                this.MovementEndTime = DateTime.Parse(value);
            }
        }

        /// <summary>
        /// Same format and parsing rules as DataFimTransporte.
        /// </summary>
        public string DataInicioTransporte
        {
            get
            {
                return this.MovementStartTime.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            set
            {
                this.MovementStartTime = System.DateTime.Parse(value);
            }
        }

        public string IdentificacaoPelaAT
        {
            get { return this.ATDocCodeID; }
            set { this.ATDocCodeID = value; }
        }

        /// <summary>
        /// Setting replaces the whole list. A line's Invoice reference is fixed by its constructor,
        /// so lines put in a new list keep pointing at whichever invoice created them.
        /// </summary>
        public List<LineFAC> Linhas
        {
            get { return this.Line; }
            set { this.Line = value; }
        }

        public DocumentTotalsFAC Totais
        {
            get { return this.DocumentTotals; }
            set { this.DocumentTotals = value; }
        }



        /// <summary>
        /// Returns null until a value is assigned, because neither constructor creates one.
        /// </summary>
        public RetencaoFAC Retencao
        {
            get { return this.WithholdingTax; }
            set { this.WithholdingTax = value; }
        }

        /// <summary>
        /// Returns null for an invoice whose number was never set.
        /// </summary>
        public override string ToString()
        {
            return this.InvoiceNo;
        }





    }

    /// <summary>
    /// Status of an invoice. The text fields start empty rather than null so callers can read them
    /// without checks, while the status date starts at DateTime.MinValue.
    /// </summary>
    public class DocumentStatus
    {
        private SAFT_PT saft;
        private string InvoiceStatus;
        private DateTime InvoiceStatusDate;
        private string Reason;
        private string SourceID;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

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
            // Only an element named DocumentStatus is accepted. Any other name throws after the
            // defaults are already set on the object being constructed.
            if (DocStatus.Name == "DocumentStatus")
            {
                SAFT.PreencherNode(DocStatus, this, true);
            }
            else
                throw new XmlException("Nodulo DocumentStatus Fornecido não é válido. Nome = " + DocStatus.Name);
        }

        public string EstadoDocumento
        {
            get { return this.InvoiceStatus; }
            set { this.InvoiceStatus = value; }
        }

        /// <summary>
        /// Date only, so the time part of a parsed value is dropped when it is read back.
        /// </summary>
        public string DataEstadoDocumento
        {
            get
            {
                return this.InvoiceStatusDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.InvoiceStatusDate = DateTime.Parse(value);
            }
        }

        public string RazaoMudancaStatus
        {
            get { return this.Reason; }
            set { this.Reason = value; }
        }

        public string OperadorMudancaEstado
        {
            get { return this.SourceID; }
            set { this.SourceID = value; }
        }

    }

    /// <summary>
    /// Delivery point used for both ShipTo and ShipFrom. Only the address is created up front; the
    /// other text fields start null and the date starts at DateTime.MinValue.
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
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public ShippingPointStructure(SAFT_PT saft)
        {
            this.saft = saft;
            Address = new Morada(saft);
        }

        public ShippingPointStructure(XmlNode ship, SAFT_PT saft)
            : this(saft)
        {
            // Both element names share this structure, so the caller decides which invoice field
            // the result fills. Nothing here records which name it came from.
            if (ship.Name == "ShipTo" || ship.Name == "ShipFrom")
            {
                SAFT.PreencherNode(ship, this, true);
            }
            else
                throw new XmlException("Nodulo ShippingPointStructure (ShipTo ou ShipFrom) Fornecido não é válido. Nome = " + ship.Name);
        }

        public string Codigo
        {
            get { return this.DeliveryID; }
            set { this.DeliveryID = value; }
        }

        /// <summary>
        /// Date only, read and written with the same rules as the invoice date.
        /// </summary>
        public string Data
        {
            get
            {
                return this.DeliveryDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.DeliveryDate = DateTime.Parse(value);
            }
        }
        public string ArmazemPartida
        {
            get { return this.WarehouseID; }
            set { this.WarehouseID = value; }
        }
        public string LocalizacaoBens
        {
            get { return this.LocationID; }
            set { this.LocationID = value; }
        }
        public Morada MoradaPostal
        {
            get { return this.Address; }
            set { this.Address = value; }
        }

        /// <summary>
        /// Returns null when no delivery ID was set.
        /// </summary>
        public override string ToString()
        {
            return DeliveryID;
        }
    }

    /// <summary>
    /// Linha com o detalhe dos produtos/servicos neste documento
    /// </summary>
    public class LineFAC
    {
        /// <summary>
        /// Referencia do ficheiro SAF-T
        /// </summary>
        private SAFT_PT saft;

        /// <summary>
        /// Referencia da fatura em si
        /// </summary>
        private InvoiceFAC factura;
        /// <summary>
        /// Defaults to 0 in the plain constructor. Nothing here checks that it is unique or
        /// sequential within the invoice.
        /// </summary>
        private int LineNumber;
        /// <summary>
        /// No constructor here creates it, so it is null until assigned.
        /// </summary>
        private OrderReferencesFAC OrderReferences;
        /// <summary>
        /// Holds the resolved catalogue product, not the raw code. It stays null when the code
        /// matches no product or the product list is not loaded.
        /// </summary>
        private Produto ProductCode;
        private string ProductDescription;
        private double Quantity;
        private string UnitOfMeasure;
        private double UnitPrice;
        private DateTime TaxPointDate;
        /// <summary>
        /// Null until assigned, since no constructor creates the list.
        /// </summary>
        private List<CreditNoteFAC> References;
        private string Description;
        private double DebitAmount;
        private double CreditAmount;
        private TaxFAC Tax;
        private string TaxExemptionReason;
        /// <summary>
        /// Kept as text, unlike the numeric settlement amount in SettlementFAC, and starts as an
        /// empty string.
        /// </summary>
        private string SettlementAmount;

        /// <summary>
        /// Referencia da factura a que esta linha pertence
        /// </summary>
        public InvoiceFAC Invoice
        {
            get { return this.factura; }
        }

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public LineFAC(SAFT_PT saft, InvoiceFAC invoice)
        {
            // Numbers get zero, text gets empty, and a fresh TaxFAC is created so a line built in
            // code has a usable Taxa. The order reference, product, references list, description
            // and exemption reason remain null.
            this.saft = saft;
            this.factura = invoice;
            LineNumber = 0;
            Quantity = 0;
            UnitOfMeasure = "";
            UnitPrice = 0;
            ProductDescription = "";
            SettlementAmount = "";
            CreditAmount = 0;
            DebitAmount = 0;
            Tax = new TaxFAC(saft);
        }

        public LineFAC(XmlNode linha_fac, SAFT_PT saft, InvoiceFAC invoice)
            : this(saft, invoice)
        {
            // Only an element named Line is accepted.
            if (linha_fac.Name == "Line")
            {
                SAFT.PreencherNode(linha_fac, this, true);
                // Product resolution is skipped entirely when the shared file has no product list,
                // leaving ProductCode null.
                if (this.saft.Ficheiros != null && this.saft.Ficheiros.Produtos != null)
                {
                    foreach (XmlNode node in linha_fac.ChildNodes)
                    {
                        // Reset for each child, so only a successful ProductCode match ends the
                        // loop and other children are simply passed over.
                        bool existe = false;
                        if (node.Name == "ProductCode")
                        {
                            foreach (Produto produto in this.saft.Ficheiros.Produtos)
                            {
                                // Exact string comparison of the element text with
                                // CodigoDoProduto. The first matching product wins.
                                if (node.InnerText == produto.CodigoDoProduto)
                                {
                                    this.ProductCode = produto;
                                    // Overwrites any description already on the line with the
                                    // catalogue description. Once a product matches, the catalogue
                                    // is the source of the description.
                                    this.ProductDescription = produto.Descrição;
                                    existe = true;
                                    break;
                                }
                            }
                        }
                        // Stops at the first resolved ProductCode. An unmatched ProductCode lets
                        // the search continue with later children.
                        if (existe == true)
                        {
                            break;
                        }
                    }
                }
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha_fac.Name);
        }

        public int NumeroLinha
        {
            get { return this.LineNumber; }
            set { this.LineNumber = value; }
        }
        public OrderReferencesFAC Encomenda
        {
            get { return this.OrderReferences; }
            set { this.OrderReferences = value; }
        }

        public Produto CodigoProduto
        {
            get { return this.ProductCode; }
            set { this.ProductCode = value; }
        }

        public string DescricaoProduto
        {
            get { return this.ProductDescription; }
            set { this.ProductDescription = value; }
        }

        public double Quantidade
        {
            get { return this.Quantity; }
            set { this.Quantity = value; }
        }

        public string UnidadeDeMedida
        {
            get { return this.UnitOfMeasure; }
            set { this.UnitOfMeasure = value; }
        }

        public double PreçoUnitario
        {
            get { return this.UnitPrice; }
            set { this.UnitPrice = value; }
        }

        /// <summary>
        /// Date only, with the same parsing rules as the other date properties.
        /// </summary>
        public string DataEnvioMercadoria
        {
            get
            {
                return this.TaxPointDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.TaxPointDate = DateTime.Parse(value);
            }
        }

        public List<CreditNoteFAC> Documentos
        {
            get { return this.References; }
            set { this.References = value; }
        }

        public string Descrição
        {
            get { return this.Description; }
            set { this.Description = value; }
        }

        public double Débito
        {
            get { return this.DebitAmount; }
            set { this.DebitAmount = value; }
        }

        /// <summary>
        /// Debit and credit both start at 0 and are independent. Nothing here enforces that only
        /// one of them is set.
        /// </summary>
        public double Crédito
        {
            get { return this.CreditAmount; }
            set { this.CreditAmount = value; }
        }

        public TaxFAC Taxa
        {
            get { return this.Tax; }
            set { this.Tax = value; }
        }

        public string MotivoIsenção
        {
            get { return this.TaxExemptionReason; }
            set { this.TaxExemptionReason = value; }
        }

        public string Desconto
        {
            get { return this.SettlementAmount; }
            set { this.SettlementAmount = value; }
        }
    }

    /// <summary>
    /// Reference to an originating order. The number starts null and the date starts at
    /// DateTime.MinValue until they are parsed or assigned.
    /// </summary>
    public class OrderReferencesFAC
    {
        private SAFT_PT saft;
        private string OriginatingON;
        private DateTime OrderDate;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        public OrderReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
        }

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

        public string Origem
        {
            get { return this.OriginatingON; }
            set { this.OriginatingON = value; }
        }

        public string Data
        {
            get
            {
                return this.OrderDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.OrderDate = DateTime.Parse(value);
            }
        }
        /// <summary>
        /// Joins the order number and date with the literal text em. An unset number gives an empty
        /// leading part, because string concatenation treats null as empty.
        /// </summary>
        public override string ToString()
        {
            return Origem + " em " + Data;
        }
    }

    /// <summary>
    /// Holds a collection of credit note references. Unlike the other classes, its XML constructor
    /// builds the list itself and does not call SAFT.PreencherNode.
    /// </summary>
    public class ReferencesFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private List<CreditNoteFAC> notasDeCredito;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public ReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
            notasDeCredito = new List<CreditNoteFAC>();
        }


        public ReferencesFAC(XmlNode refs, SAFT_PT saft)
            : this(saft)
        {
            if (refs.Name == "References")
            {
                // Children other than CreditNote are ignored, and the credit notes keep document
                // order.
                foreach (XmlNode node in refs.ChildNodes)
                {
                    if (node.Name == "CreditNote")
                    {
                        notasDeCredito.Add(new CreditNoteFAC(node, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo References Fornecido não é válido. Nome = " + refs.Name);
        }
        /// <summary>
        /// The setter accepts any list, including null, which later reads then return.
        /// </summary>
        public List<CreditNoteFAC> NotasDeCredito
        {
            get { return this.notasDeCredito; }
            set { this.notasDeCredito = value; }
        }
    }

    public class CreditNoteFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private string CreditNote;
        private string Reference;
        private string Reason;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public CreditNoteFAC(SAFT_PT saft)
        {
            // Empty-string defaults mean ToString and the properties return non-null text on an
            // object built in code, unless null is later assigned.
            this.saft = saft;
            Reference = "";
            Reason = "";
            CreditNote = "";
        }

        public CreditNoteFAC(XmlNode notcred, SAFT_PT saft)
            : this(saft)
        {
            if (notcred.Name == "CreditNote")
            {
                SAFT.PreencherNode(notcred, this, false);
            }
            else
                throw new XmlException("Nodulo CreditNote Fornecido não é válido. Nome = " + notcred.Name);
        }

        public string NotadeCredito
        {
            get { return this.CreditNote; }
            set { this.CreditNote = value; }
        }

        public string Referência
        {
            get { return this.Reference; }
            set { this.Reference = value; }
        }

        public string Razão
        {
            get { return this.Reason; }
            set { this.Reason = value; }
        }

        /// <summary>
        /// Returns the referenced document rather than the credit note number.
        /// </summary>
        public override string ToString()
        {
            return Reference;
        }
    }

    public class TaxFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private string TaxType;
        private string TaxCountryRegion;
        private string TaxCode;
        private double TaxPercentage;
        private double TaxAmount;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public TaxFAC(SAFT_PT saft)
        {
            // Text fields start empty and amounts start at 0, so a line's default tax reads as a
            // zero rate.
            this.saft = saft;
            TaxType = "";
            TaxCode = "";
            TaxPercentage = 0;
            TaxAmount = 0;
            TaxCountryRegion = "";
        }

        public TaxFAC(XmlNode taxa, SAFT_PT saft)
            : this(saft)
        {
            if (taxa.Name == "Tax")
            {
                SAFT.PreencherNode(taxa, this, true);
            }
            else
                throw new XmlException("Nodulo Tax Fornecido não é válido. Nome = " + taxa.Name);
        }
        public string TipoDeTaxa
        {
            get { return this.TaxType; }
            set { this.TaxType = value; }
        }

        public string RegionTaxa
        {
            get { return this.TaxCountryRegion; }
            set { this.TaxCountryRegion = value; }
        }

        public string CodigoDaTaxa
        {
            get { return this.TaxCode; }
            set { this.TaxCode = value; }
        }

        /// <summary>
        /// Stored as a double, so a rate such as 23.5 is kept as a fraction and not rounded here.
        /// </summary>
        public double Percentagem
        {
            get { return this.TaxPercentage; }
            set { this.TaxPercentage = value; }
        }

        public double MontanteTaxa
        {
            get { return this.TaxAmount; }
            set { this.TaxAmount = value; }
        }

        /// <summary>
        /// Uses the current culture, so a rate of 23.5 prints as 23,5 under a culture with a comma
        /// decimal separator.
        /// </summary>
        public override string ToString()
        {
            return TaxPercentage.ToString();
        }
    }

    public class DocumentTotalsFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private double TaxPayable;
        private double NetTotal;
        private double GrossTotal;
        private CurrencyFAC Currency;
        private SettlementFAC Settlement;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public DocumentTotalsFAC(SAFT_PT saft)
        {
            // Creates a default SettlementFAC but no CurrencyFAC. Right after this constructor
            // Moeda is null while Pagamento is usable.
            this.saft = saft;
            TaxPayable = 0;
            NetTotal = 0;
            GrossTotal = 0;
            Settlement = new SettlementFAC(saft);
        }

        public DocumentTotalsFAC(XmlNode doctot, SAFT_PT saft)
            : this(saft)
        {
            if (doctot.Name == "DocumentTotals")
            {
                SAFT.PreencherNode(doctot, this, true);
            }
            else
                throw new XmlException("Nodulo DocumentTotals Fornecido não é válido. Nome = " + doctot.Name);
        }

        /// <summary>
        /// Maps to TaxPayable; Total maps to NetTotal and TotalAPagar to GrossTotal. GrossTotal is
        /// also what ToString shows.
        /// </summary>
        public double IVA
        {
            get { return this.TaxPayable; }
            set { this.TaxPayable = value; }
        }

        public double Total
        {
            get { return this.NetTotal; }
            set { this.NetTotal = value; }
        }

        public double TotalAPagar
        {
            get { return this.GrossTotal; }
            set { this.GrossTotal = value; }
        }

        public CurrencyFAC Moeda
        {
            get { return this.Currency; }
            set { this.Currency = value; }
        }

        public SettlementFAC Pagamento
        {
            get { return this.Settlement; }
            set { this.Settlement = value; }
        }

        /// <summary>
        /// Produces culture-dependent number text, as in TaxFAC.
        /// </summary>
        public override string ToString()
        {
            return GrossTotal.ToString();
        }
    }

    public class CurrencyFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private string CurrencyCode;
        private double CurrencyAmount;
        private string ExchangeRate;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public CurrencyFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // Defaults to EUR with an amount of 0. The exchange rate is held as text, so "0" here
            // is a string and this class does no arithmetic with it.
            CurrencyCode = "EUR";
            CurrencyAmount = 0;
            ExchangeRate = "0";
        }

        public CurrencyFAC(XmlNode moeda, SAFT_PT saft)
            : this(saft)
        {
            if (moeda.Name == "Currency")
            {
                SAFT.PreencherNode(moeda, this, false);
            }
            else
                throw new XmlException("Nodulo Currency Fornecido não é válido. Nome = " + moeda.Name);
        }

        public string CodigoDaMoeda
        {
            get { return this.CurrencyCode; }
            set { this.CurrencyCode = value; }
        }

        public double Valor
        {
            get { return this.CurrencyAmount; }
            set { this.CurrencyAmount = value; }
        }

        public string TaxaCambio
        {
            get { return this.ExchangeRate; }
            set { this.ExchangeRate = value; }
        }
        /// <summary>
        /// Returns only the currency code, not the amount.
        /// </summary>
        public override string ToString()
        {
            return CurrencyCode;
        }
    }

    public class SettlementFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private string SettlementDiscount;
        private double SettlementAmount;
        private DateTime SettlementDate;
        private string PaymentTerms;
        private string PaymentMechanism;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public SettlementFAC(SAFT_PT saft)
        {
            // PaymentMechanism is not set here, so ModoDePagamento is null on a new object while
            // the other text fields are empty and the date is DateTime.MinValue.
            this.saft = saft;
            SettlementAmount = 0;
            SettlementDiscount = "";
            PaymentTerms = "";
        }

        public SettlementFAC(XmlNode desc, SAFT_PT saft)
            : this(saft)
        {
            if (desc.Name == "Settlement")
            {
                SAFT.PreencherNode(desc, this, false);
            }
            else
                throw new XmlException("Nodulo Settlement Fornecido não é válido. Nome = " + desc.Name);
        }
        public string DescriçãoDoDesconto
        {
            get { return this.SettlementDiscount; }
            set { this.SettlementDiscount = value; }
        }

        public double Desconto
        {
            get { return this.SettlementAmount; }
            set { this.SettlementAmount = value; }
        }

        /// <summary>
        /// Date only, with the same parsing rules as the other date properties.
        /// </summary>
        public string Data
        {
            get
            {
                return this.SettlementDate.ToString("yyyy-MM-dd");
            }
            set
            {
                this.SettlementDate = DateTime.Parse(value);
            }
        }

        public string TermosPagamento
        {
            get { return this.PaymentTerms; }
            set { this.PaymentTerms = value; }
        }

        public string ModoDePagamento
        {
            get { return this.PaymentMechanism; }
            set { this.PaymentMechanism = value; }
        }
        public override string ToString()
        {
            return SettlementAmount.ToString();
        }
    }

    /// <summary>
    /// Withholding tax entry. InvoiceFAC's child loop does not build one, so it reaches an invoice
    /// through the Retencao property.
    /// </summary>
    public class RetencaoFAC
    {
        //--
        private SAFT_PT saft;
        //--
        private string WithholdingTaxType;
        private string WithholdingTaxDescription;
        private double WithholdingTaxAmount;

        /// <summary>
        /// Referencia do ficheiro SAF-T ao qual este documento pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return this.saft; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="saft">Referencia do ficheiro SAFT atual</param>
        public RetencaoFAC(SAFT_PT saft)
        {
            this.saft = saft;
            WithholdingTaxType = "";
            WithholdingTaxDescription = "";
            WithholdingTaxAmount = 0;
        }

        public RetencaoFAC(XmlNode doctot, SAFT_PT saft)
            : this(saft)
        {
            if (doctot.Name == "WithholdingTax")
            {
                SAFT.PreencherNode(doctot, this, true);
            }
            else
                throw new XmlException("Nodulo WithholdingTax Fornecido não é válido. Nome = " + doctot.Name);
        }

        public string TipoTaxaRetida
        {
            get { return this.WithholdingTaxType; }
            set { this.WithholdingTaxType = value; }
        }

        /// <summary>
        /// Despite its name, this property exposes the description field, while TipoTaxaRetida
        /// exposes the type.
        /// </summary>
        public string TipoImpostoRetido
        {
            get { return this.WithholdingTaxDescription; }
            set { this.WithholdingTaxDescription = value; }
        }

        public double VImpostoRetido
        {
            get { return this.WithholdingTaxAmount; }
            set { this.WithholdingTaxAmount = value; }
        }
        /// <summary>
        /// Returns the withheld amount as culture-dependent number text.
        /// </summary>
        public override string ToString()
        {
            return WithholdingTaxAmount.ToString();
        }
    }




}
