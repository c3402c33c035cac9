/*
 * Builds an in-memory object tree from the SourceDocuments section of a SAF-T XML file.
 * SourceDocuments reads SalesInvoices nodes, each SalesInvoices reads its Invoice nodes, and each
 * InvoiceFAC reads its lines, ship-to and ship-from points, totals and cross-references. Each
 * class first checks the node name and throws XmlException on a mismatch, then hands the node to
 * SAFT.PreencherNode before walking the children it handles itself. Invoices find their customer
 * and transaction by searching lists already held by the shared SAFT_PT object, so those lists
 * must be loaded before this tree is built.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Belsavo;

namespace SAFT_PT.v1_01
{
    public class SourceDocuments
    {
        /// <summary>
        /// Shared SAFT_PT root passed down to every child object; invoices read its customer and
        /// journal lists while parsing.
        /// </summary>
        private SAFT_PT saft;
        /// <summary>
        /// The field has the same name as the SalesInvoices type; inside this class the name means
        /// this list, which is exposed as Vendas.
        /// </summary>
        private List<SalesInvoices> SalesInvoices;

        /// <summary>
        /// Flat list of the invoices from all SalesInvoices blocks, filled once by the XML
        /// constructor; later changes to Vendas or to a block's Documentos do not show up here.
        /// </summary>
        private List<InvoiceFAC> facturas;

        /// <summary>
        /// Browsable(false) keeps this back-reference out of property grids; every class here
        /// repeats the same pattern.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        /// <summary>
        /// Creates both lists empty, so the XML constructor and callers can add to them without
        /// null checks.
        /// </summary>
        public SourceDocuments(SAFT_PT saft)
        {
            this.SalesInvoices = new List<SalesInvoices>();

            this.facturas = new List<InvoiceFAC>();

            this.saft = saft;
        }

        /// <summary>
        /// Parses only direct children named exactly SalesInvoices, case-sensitive; any other child
        /// is skipped without error.
        /// </summary>
        public SourceDocuments(XmlNode docs, SAFT_PT saft)
            : this(saft)
        {
            if (docs.Name == "SourceDocuments")
            {
                foreach (XmlNode nodulo in docs.ChildNodes)
                {
                    if (nodulo.Name == "SalesInvoices")
                    {
                        this.SalesInvoices.Add(new SalesInvoices(nodulo, saft));
                    }
                }

                // Flattening runs after every block is parsed, so invoices stay in document order:
                // block 1's invoices first, then block 2's. AddRange copies references, so an
                // invoice edited through Facturas is the same object reached through Vendas.
                foreach (SalesInvoices sales in this.SalesInvoices)
                {
                    this.facturas.AddRange(sales.Documentos);
                }
            }
            else
                throw new XmlException("Nodulo SourceDocuments Fornecido não é válido. Nome = " + docs.Name);
        }

        public List<SalesInvoices> Vendas
        {
            get { return this.SalesInvoices; }
            // Replacing this list does not rebuild Facturas.
            set { this.SalesInvoices = value; }
        }

        public List<InvoiceFAC> Facturas
        {
            get { return facturas; }
            set { facturas = value; }
        }
    }

    /// <summary>
    /// One SalesInvoices block: its invoices, plus an entry count and debit and credit totals
    /// derived from them.
    /// </summary>
    public class SalesInvoices
    {
        private SAFT_PT saft;
        private int NumberOfEntries;
        private float TotalDebit;
        private float TotalCredit;
        private List<InvoiceFAC> Invoice;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        /// <summary>
        /// Zeroes the count through the NumeroDeRegistos property and starts with an empty invoice
        /// list.
        /// </summary>
        public SalesInvoices(SAFT_PT saft)
        {
            this.NumeroDeRegistos = 0;
            this.TotalDebit = 0;
            this.TotalCredit = 0;

            this.Invoice = new List<InvoiceFAC>();
            this.saft = saft;
        }

        public SalesInvoices(XmlNode sales, SAFT_PT saft)
            : this(saft)
        {
            // A wrong node name throws before any invoice is parsed or any total is computed.
            if (sales.Name == "SalesInvoices")
            {
                SAFT.PreencherNode(sales, this, false);

                foreach (XmlNode nodulo in sales.ChildNodes)
                {
                    if (nodulo.Name == "Invoice")
                    {
                        Invoice.Add(new InvoiceFAC(nodulo, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo SalesInvoices Fornecido não é válido. Nome = " + sales.Name);

            // Overwrites any count the fill step may have set with the number of Invoice children
            // actually parsed; a block with no invoices gets 0.
            NumberOfEntries = Invoice.Count;

            // Sums stay in double while accumulating and are narrowed to float only at the end.
            // Example: lines with Débito 10.5 and 2.25 and Crédito 0 give D = 12.75 and C = 0, so
            // DébitoTotal is 12.75 and CréditoTotal is 0.
            double D = 0;
            double C = 0;
            foreach (InvoiceFAC invoice in Invoice)
                foreach (LineFAC line in invoice.Linhas)
                {
                    // Each line's Débito and Crédito text is parsed with the invariant culture;
                    // empty or non-numeric text throws here and stops the whole block.
                    D += double.Parse(line.Débito, System.Globalization.CultureInfo.InvariantCulture);
                    C += double.Parse(line.Crédito, System.Globalization.CultureInfo.InvariantCulture);
                }
            // Gets the float by formatting the double and parsing the text back. Both steps use
            // the current culture, and digits beyond float precision are lost.
            TotalDebit = float.Parse(D.ToString());
            TotalCredit = float.Parse(C.ToString());
        }

        public int NumeroDeRegistos
        {
            get { return NumberOfEntries; }
            set { NumberOfEntries = value; }
        }

        public float DébitoTotal
        {
            get { return TotalDebit; }
            set { TotalDebit = value; }
        }

        public float CréditoTotal
        {
            get { return TotalCredit; }
            set { TotalCredit = value; }
        }

        public List<InvoiceFAC> Documentos
        {
            get { return Invoice; }
            set { Invoice = value; }
        }
    }

    /// <summary>
    /// One Invoice node holding its lines, ship points and totals, plus references to the matching
    /// Cliente and Transaction objects instead of their ID text.
    /// </summary>
    public class InvoiceFAC
    {
        private SAFT_PT saft;
        private string InvoiceNo;
        private string InvoiceStatus;
        private string Hash;
        private string HashControl;
        private int Period;
        private DateTime InvoiceDate;
        private string InvoiceType;
        private int SelfBillingIndicator;
        private string SourceID;
        private DateTime SystemEntryDate;
        private Transaction TransactionID;
        /// <summary>
        /// Holds the matched Cliente object, or null when no customer has that number.
        /// </summary>
        private Cliente CustomerID;
        private ShippingPointStructure ShipTo;
        private ShippingPointStructure ShipFrom;
        private DateTime MovementEndTime;
        private DateTime MovementStartTime;
        private string ATDocCodeID;
        private List<LineFAC> Line;
        private DocumentTotalsFAC DocumentTotals;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        /// <summary>
        /// Creates empty ship-to, ship-from and totals objects, so they are non-null even when the
        /// XML has no such child; Period and SelfBillingIndicator start at 0.
        /// </summary>
        public InvoiceFAC(SAFT_PT saft)
        {
            this.Periodo = 0;
            this.SelfBillingIndicator = 0;

            this.Line = new List<LineFAC>();
            this.ShipFrom = new ShippingPointStructure(saft);
            this.ShipTo = new ShippingPointStructure(saft);
            this.DocumentTotals = new DocumentTotalsFAC(saft);
            this.saft = saft;
        }

        public InvoiceFAC(XmlNode invoice, SAFT_PT saft)
            : this(saft)
        {
            if (invoice.Name == "Invoice")
            {
                SAFT.PreencherNode(invoice, this, false);

                // Each child is tested against every branch. A repeated ShipTo, ShipFrom or
                // DocumentTotals node replaces the earlier object, so the last one wins, while
                // every Line is appended in order.
                foreach (XmlNode nodulo in invoice.ChildNodes)
                {
                    if (nodulo.Name == "ShipTo")
                    {
                        ShipTo = new ShippingPointStructure(nodulo, saft);
                    }
                    if (nodulo.Name == "ShipFrom")
                    {
                        ShipFrom = new ShippingPointStructure(nodulo, saft);
                    }
                    if (nodulo.Name == "DocumentTotals")
                    {
                        DocumentTotals = new DocumentTotalsFAC(nodulo, saft);
                    }
                    if (nodulo.Name == "Line")
                    {
                        // Each line gets a reference to this invoice as its third argument.
                        Line.Add(new LineFAC(nodulo, saft, this));
                    }
                    if (nodulo.Name == "CustomerID")
                    {
                        bool encontrado = false;
                        // Linear search over the customers of the shared SAFT_PT; the first whose
                        // NumeroDeCliente equals the node text exactly wins. saft.Ficheiros is not
                        // null-checked here, so master files must be present before invoices are
                        // parsed.
                        foreach (Cliente c in this.saft.Ficheiros.Clientes)
                            if (nodulo.InnerText == c.NumeroDeCliente)
                            {
                                CustomerID = c;
                                encontrado = true;
                                break;
                            }
                        // An unknown customer ID leaves the reference empty.
                        if (!encontrado)
                            CustomerID = null;
                    }
                    if (nodulo.Name == "TransactionID")
                    {
                        bool encontrado = false;
                        // Unlike the customer lookup, this checks every level for null: a missing
                        // entries section, journal list or transaction list simply gives no match.
                        if (this.saft.Entradas != null && this.saft.Entradas.Diários != null)
                            foreach (Journal j in this.saft.Entradas.Diários)
                            {
                                if (j.Transacções != null)
                                    foreach (Transaction t in j.Transacções)
                                        if (nodulo.InnerText == t.NumeroDoMovimento)
                                        {
                                            this.TransactionID = t;
                                            encontrado = true;
                                            break;
                                        }
                                // The inner break leaves only the transaction loop; this check
                                // also ends the journal loop. With no match, TransactionID keeps
                                // whatever value it already had.
                                if (encontrado)
                                    break;
                            }
                    }
                }
            }
            else
                throw new XmlException("Nodulo Invoice Fornecido não é válido. Nome = " + invoice.Name);
        }

        public string NumeroVenda // 60 string
        {
            get { return InvoiceNo; }
            // Length-limited text setters pass through Validacoes.SAFTPTtextTypeMandatory with the
            // limit given in the trailing comment and a per-field third string; how bad input is
            // handled is decided there.
            set { InvoiceNo = Validacoes.SAFTPTtextTypeMandatory(60, value, ""); }
        }

        public string EstadoDocumento
        {
            get { return InvoiceStatus; }
            set { InvoiceStatus = value; }
        }

        public string CodigoHash // 172 string
        {
            get { return Hash; }
            set { Hash = Validacoes.SAFTPTtextTypeMandatory(172, value, "zz"); }
        }

        public string HashControlo // 40 string
        {
            get { return HashControl; }
            set { HashControl = Validacoes.SAFTPTtextTypeMandatory(40, value, "1"); }
        }

        public int Periodo
        {
            get { return Period; }
            set { Period = value; }
        }

        /// <summary>
        /// Stored as DateTime. The getter drops the time part, and the setter uses DateTime.Parse
        /// with the current culture, so unparseable text throws FormatException. While unset it
        /// reads 0001-01-01.
        /// </summary>
        public string DataDocumento
        {
            get { return InvoiceDate.ToString("yyyy-MM-dd"); }
            set { InvoiceDate = DateTime.Parse(value); }
        }

        public string Tipo // 2 string
        {
            get { return InvoiceType; }
            set { InvoiceType = Validacoes.SAFTPTtextTypeMandatory(2, value, "FT"); }
        }

        public int AutoFacturacao
        {
            get { return SelfBillingIndicator; }
            set { SelfBillingIndicator = value; }
        }

        public string Operador // 30 string
        {
            get { return SourceID; }
            set { SourceID = Validacoes.SAFTPTtextTypeMandatory(30, value, "z"); }
        }

        /// <summary>
        /// Keeps date and 24-hour time; an unset value is DateTime.MinValue, as with the two
        /// transport dates below.
        /// </summary>
        public string DataSistema
        {
            get { return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { SystemEntryDate = DateTime.Parse(value); }
        }

        public Transaction Movimento
        {
            get { return TransactionID; }
            set { TransactionID = value; }
        }

        public Cliente Cliente
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }

        public ShippingPointStructure MoradaPara
        {
            get { return ShipTo; }
            set { ShipTo = value; }
        }

        public ShippingPointStructure MoradaDe
        {
            get { return ShipFrom; }
            set { ShipFrom = value; }
        }

        public string DataFimTransporte
        {
            get { return MovementEndTime.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { MovementEndTime = DateTime.Parse(value); }
        }

        public string DataInicioTransporte
        {
            get { return MovementStartTime.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { MovementStartTime = DateTime.Parse(value); }
        }

        public string IdentificacaoPelaAT // 200 string
        {
            get { return ATDocCodeID; }
            set { ATDocCodeID = Validacoes.SAFTPTtextTypeMandatory(200, value, ""); }
        }

        public List<LineFAC> Linhas
        {
            get { return Line; }
            set { Line = value; }
        }

        public DocumentTotalsFAC Totais
        {
            get { return DocumentTotals; }
            set { DocumentTotals = value; }
        }

        /// <summary>
        /// Returns the invoice number, which stays null for an invoice built with the SAFT_PT-only
        /// constructor until NumeroVenda is set.
        /// </summary>
        public override string ToString()
        {
            return InvoiceNo;
        }
    }

    /// <summary>
    /// Status record for a document. Text fields start as "" rather than null, and the date starts
    /// as DateTime.MinValue.
    /// </summary>
    public class DocumentStatus
    {
        private SAFT_PT saft;
        private string InvoiceStatus;
        private DateTime InvoiceStatusDate;
        private string Reason;
        private string SourceID;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        public DocumentStatus(SAFT_PT saft)
        {
            this.saft = saft;
            InvoiceStatus = "";
            Reason = "";
            SourceID = "";
        }

        public DocumentStatus(XmlNode DocStatus, SAFT_PT saft)
            : this(saft)
        {
            // Passes true as the PreencherNode flag, where SalesInvoices and InvoiceFAC pass
            // false.
            if (DocStatus.Name == "DocumentStatus")
                SAFT.PreencherNode(DocStatus, this, true);
            else
                throw new XmlException("Nodulo DocumentStatus Fornecido não é válido. Nome = " + DocStatus.Name);
        }

        public string EstadoDocumento // 1 string
        {
            get { return InvoiceStatus; }
            set { InvoiceStatus = Validacoes.SAFTPTtextTypeMandatory(1, value, "N"); }
        }

        public string DataEstadoDocumento
        {
            get { return InvoiceStatusDate.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { InvoiceStatusDate = DateTime.Parse(value); }
        }

        public string RazaoMudancaStatus // 50 string
        {
            get { return Reason; }
            set { Reason = Validacoes.SAFTPTtextTypeMandatory(50, value, ""); }
        }

        public string OperadorMudancaEstado // 30 string
        {
            get { return SourceID; }
            set { SourceID = Validacoes.SAFTPTtextTypeMandatory(30, value, "z"); }
        }
    }
}
