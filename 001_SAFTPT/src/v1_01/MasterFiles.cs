/*
 * Holds the master data of a SAF-T (PT) file in memory: the chart of accounts, customers,
 * suppliers, products and tax tables. Each record can be built from its XML element. MasterFiles
 * walks the children of the master-files node and hands each recognised element to the XmlNode
 * constructor of the matching class. That constructor rejects a node with the wrong name by
 * throwing an XmlException, then fills the new instance, mostly through
 * Belsavo.SAFT.PreencherNode. Every object keeps a reference to the owning SAFT_PT, exposed
 * read-only as FicheiroSaft. Customer and product setters trim and truncate values through
 * Validacoes as they store them, while supplier properties store raw values and normalise them on
 * read.
 */
using System;
using System.Collections.Generic;

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Master data of the file. Every list starts empty.
    /// </summary>
    public class MasterFiles
    {
        /// <summary>
        /// Browsable(false) keeps this back-reference out of designer property grids. It has no
        /// setter and only the constructors assign the field, so the owner stays the one passed in
        /// at creation.
        /// </summary>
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
        /// The private fields carry the XML element names and the public properties expose them
        /// under Portuguese names. Each property setter replaces the whole list, so a caller can
        /// swap in another list or set one to null.
        /// </summary>
        private List<POC> GeneralLedger;
        private List<Cliente> Customer;
        private List<Fornecedor> Supplier;
        private List<Produto> Product;
        private List<TabelaDeTaxas> TaxTable;

        /// <summary>
        /// Creates all five lists first. The XML constructor chains here, so the lists exist before
        /// parsing adds to them. TaxTable is created through the Taxas property, which writes the
        /// same field.
        /// </summary>
        public MasterFiles(SAFT_PT saft)
        {
            GeneralLedger = new List<POC>();
            Customer = new List<Cliente>();
            Supplier = new List<Fornecedor>();
            Product = new List<Produto>();
            Taxas = new List<TabelaDeTaxas>();
            this.saft = saft;
        }

        /// <summary>
        /// Dispatches each child by exact, case-sensitive element name. Children with any other
        /// name, including text and comment nodes, are skipped, and entries keep the document's
        /// order. Each child is parsed with the same saft, so every nested object shares this
        /// owner. Anything thrown while a child is parsed propagates out of this constructor.
        /// </summary>
        public MasterFiles(System.Xml.XmlNode masterFiles, SAFT_PT saft)
            : this(saft)
        {
            foreach (System.Xml.XmlNode no in masterFiles.ChildNodes)
            {
                if (no.Name == "GeneralLedger")
                {
                    GeneralLedger.Add(new POC(no, saft));
                }

                if (no.Name == "Customer")
                {
                    Customer.Add(new Cliente(no, saft));
                }

                if (no.Name == "Supplier")
                {
                    Supplier.Add(new Fornecedor(no, saft));
                }

                if (no.Name == "TaxTable")
                {
                    if (TaxTable == null)
                    {
                        TaxTable = new List<TabelaDeTaxas>();
                    }

                    TaxTable.Add(new TabelaDeTaxas(no, saft));
                }
                if (no.Name == "Product")
                {
                    if (Product == null)
                    {
                        Product = new List<Produto>();
                    }


                    Product.Add(new Produto(no, saft));
                }
            }
        }

        public List<POC> PlanoDeContas { get { return GeneralLedger; } set { GeneralLedger = value; } }

        public List<Cliente> Clientes { get { return Customer; } set { Customer = value; } }
        public List<Fornecedor> Fornecedores { get { return Supplier; } set { Supplier = value; } }
        public List<Produto> Produtos { get { return Product; } set { Product = value; } }
        public List<TabelaDeTaxas> Taxas { get { return TaxTable; } set { TaxTable = value; } }
    }


    /// <summary>
    /// One chart-of-accounts entry. Balances are kept as text and default to "0", the identifying
    /// fields default to empty, and ToString returns the account code.
    /// </summary>
    public class POC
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
        /// Starts at 0. Line's DataRow constructor picks the first account whose ID equals the
        /// row's GeneralLedgerID value.
        /// </summary>
        internal int ID;
        private string AccountID;
        private string AccountDescription;
        private string OpeningDebitBalance;
        private string OpeningCreditBalance;
        private string ClosingDebitBalance;
        private string ClosingCreditBalance;
        private string GroupingCategory;
        private string GroupingCode;


        public POC(SAFT_PT saft)
        {
            this.saft = saft;

            AccountID = "";
            AccountDescription = "";
            OpeningDebitBalance = "0";
            OpeningCreditBalance = "0";
            ClosingDebitBalance = "0";
            ClosingCreditBalance = "0";
            GroupingCategory = "";
            GroupingCode = "";
            ID = 0;
        }

        /// <summary>
        /// Accepts only an element named GeneralLedger; any other name throws XmlException with
        /// that name in the message. The chained constructor sets the defaults first, so any field
        /// PreencherNode does not touch stays at "0" or empty.
        /// </summary>
        public POC(System.Xml.XmlNode generalLedger, SAFT_PT saft) : this(saft)
        {
            if (generalLedger.Name == "GeneralLedger")
            {
                Belsavo.SAFT.PreencherNode(generalLedger, this, false);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo GeneralLedger Fornecido não é válido. Nome = " + generalLedger.Name);
            }
        }

        /// <summary>
        /// Unlike the customer fields, these setters store values exactly as given, with no
        /// trimming or length limit.
        /// </summary>
        public string CodigoDaConta { get { return AccountID; } set { AccountID = value; } }
        public string DescriçãoDaConta { get { return AccountDescription; } set { AccountDescription = value; } }
        public string SaldoDeDébitosInicial { get { return OpeningDebitBalance; } set { OpeningDebitBalance = value; } }
        public string SaldoDeCréditosInicial { get { return OpeningCreditBalance; } set { OpeningCreditBalance = value; } }
        public string SaldoDeDébitosFecho { get { return ClosingDebitBalance; } set { ClosingDebitBalance = value; } }
        public string SaldoDeCréditosFinal { get { return ClosingCreditBalance; } set { ClosingCreditBalance = value; } }
        public string CategoriaGrupo { get { return GroupingCategory; } set { GroupingCategory = value; } }
        public string CodigoGrupo { get { return GroupingCode; } set { GroupingCode = value; } }
        public override string ToString()
        {
            return AccountID;
        }
    }


    /// <summary>
    /// One customer record. Every string setter goes through Validacoes, which trims the value,
    /// cuts it to the field's maximum length, and substitutes a default when it is blank. Text
    /// stored through the setters therefore never exceeds its limit.
    /// </summary>
    public class Cliente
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

        internal int ID = 0;
        private string CustomerID;
        private string AccountID;
        private string CustomerTaxID;
        private string CompanyName;
        private string Contact;
        private Morada BillingAddress;
        private Morada ShipToAddress;
        private string Telephone;
        private string Fax;
        private string Email;
        private string Website;
        private int SelfBillingIndicator;

        public override string ToString()
        {
            return CustomerID;
        }


        /// <summary>
        /// Assigns fields directly, bypassing the validating setters, and creates the billing
        /// address through MoradaSede. CustomerID, Contact, Website and the ship-to address stay
        /// null until they are set.
        /// </summary>
        public Cliente(SAFT_PT saft)
        {
            MoradaSede = new Morada(saft);

            CustomerTaxID = "";
            CompanyName = "";
            Email = "";
            Telephone = "";
            Fax = "";
            AccountID = "";
            this.saft = saft;
        }

        /// <summary>
        /// Takes only a Customer element. Unlike POC, it passes true as PreencherNode's third
        /// argument, as Fornecedor and Produto also do.
        /// </summary>
        public Cliente(System.Xml.XmlNode customer, SAFT_PT saft)
            : this(saft)
        {
            if (customer.Name == "Customer")
            {
                Belsavo.SAFT.PreencherNode(customer, this, true);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Customer Fornecido não é válido. Nome = " + customer.Name);
            }
        }

        /// <summary>
        /// Transaction matches CustomerID element text against this value by exact string equality,
        /// and the text it compares has not been trimmed. A stored "C1" therefore matches "C1" but
        /// not " C1".
        /// </summary>
        public string NumeroDeCliente { get { return CustomerID; } set { CustomerID = Validacoes.SAFTPTtextTypeMandatory(30, value); } }
        public string CodigoDaConta { get { return AccountID; } set { AccountID = Validacoes.SAFTPTtextTypeMandatory(30, value); } }
        public string NIFCliente 
        { 
            get { return CustomerTaxID;} 
            set 
            {
                // A value containing eight consecutive 9s collapses to 999999990 before any length
                // check, so "999999999" and "PT99999999" both store "999999990". A null or blank
                // value also falls back to 999999990 through the default argument. Any other value
                // is trimmed and cut to 20 characters.
                if(value != null && value.Contains("99999999"))
                {
                    CustomerTaxID = "999999990";
                } 
                else
                {
                    CustomerTaxID = Validacoes.SAFTPTtextTypeMandatory(20, value, "999999990");
                }
                
            } 
        }
        /// <summary>
        /// A blank name stores "Consumidor Final"; a longer name is cut to 100 characters.
        /// </summary>
        public string NomeCliente { get { return CompanyName; } set { CompanyName = Validacoes.SAFTPTtextTypeMandatory(100, value, "Consumidor Final"); } }
        public string Contacto { get { return Contact; } set { Contact = Validacoes.SAFTPTtextTypeMandatory(50, value); } }
        public Morada MoradaSede { get { return BillingAddress; } set { BillingAddress = value; } }
        public Morada MoradaArmazém { get { return ShipToAddress; } set { ShipToAddress = value; } }
        /// <summary>
        /// Non-digits are stripped before the 20-character limit is applied, so "(21) 000-111"
        /// stores "21000111". The value must not be null, because GetNumberFromStr reads its
        /// Length.
        /// </summary>
        public string Telefone { get { return Telephone; } set { Telephone = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value)); } }
        public string FAX { get { return Fax; } set { Fax = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value)); } }
        public string EMail { get { return Email; } set { Email = Validacoes.SAFTPTtextTypeMandatory(60, value); } }
        public string PaginaWeb { get { return Website; } set { Website = Validacoes.SAFTPTtextTypeMandatory(60, value); } }
        public int AutoFacturacao { get { return SelfBillingIndicator; } set { SelfBillingIndicator = value; } }
    }


    /// <summary>
    /// One supplier record. The setters store values exactly as given, and the getters apply the
    /// limits on every read. The fields therefore keep the raw text, and what a caller reads back
    /// can differ from what it wrote.
    /// </summary>
    public class Fornecedor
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

        internal int ID;
        private string SupplierID;
        private string AccountID;
        private string SupplierTaxID;
        private string CompanyName;
        private string Contact;
        private Morada BillingAddress;
        private Morada ShipFromAddress;
        private string Telephone;
        private string Fax;
        private string Email;
        private string Website;
        private int SelfBillingIndicator;

        public override string ToString()
        {
            return SupplierID;
        }


        /// <summary>
        /// Unlike Cliente, every string field starts as an empty string; only ShipFromAddress stays
        /// null.
        /// </summary>
        public Fornecedor(SAFT_PT saft)
        {
            ID = 0;
            SupplierID = "";
            AccountID = "";
            SupplierTaxID = "";
            CompanyName = "";
            Contact = "";
            BillingAddress = new Morada(saft);
            Telephone = "";
            Fax = "";
            Email = "";
            Website = "";
            this.saft = saft;
        }

        public Fornecedor(System.Xml.XmlNode fornecedor, SAFT_PT saft)
            : this(saft)
        {
            if (fornecedor.Name == "Supplier")
            {
                Belsavo.SAFT.PreencherNode(fornecedor, this, true);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Supplier Fornecido não é válido. Nome = " + fornecedor.Name);
            }
        }


        /// <summary>
        /// Returned unmodified, so Transaction's lookup compares element text against the raw
        /// stored code.
        /// </summary>
        public string NumeroDeFornecedor { get { return SupplierID; } set { SupplierID = value; } }
        public string CodigoDaConta { get { return Validacoes.SAFTPTtextTypeMandatory(30, AccountID); } set { AccountID = value; } }
        public string NIFFornecedor 
        { 
            get 
            {
                // A blank value, or one containing eight consecutive 9s, reads as 999999990. Any
                // other value is trimmed and cut to 20 characters on each read.
                if (!String.IsNullOrWhiteSpace(SupplierTaxID) && !SupplierTaxID.Contains("99999999"))
                {
                    return Validacoes.SAFTPTtextTypeMandatory(20, SupplierTaxID);
                }
                else
                {
                    return "999999990";
                }
            } 
            set { SupplierTaxID = value; } 
        }
        public string NomeFornecedor 
        { 
            get 
            {
                // A blank name, or one containing eight consecutive 9s, reads as "Consumidor
                // Final", the same fallback that Cliente stores.
                if (String.IsNullOrWhiteSpace(CompanyName) || CompanyName.Contains("99999999"))
                {
                    return "Consumidor Final";
                }
                return Validacoes.SAFTPTtextTypeMandatory(100, CompanyName); 
            
            } 
            set { CompanyName = value; } }
        public string Contacto { get { return Validacoes.SAFTPTtextTypeMandatory(50, Contact); } set { Contact = value; } }
        public Morada MoradaSede { get { return BillingAddress; } set { BillingAddress = value; } }
        public Morada MoradaArmazém { get { return ShipFromAddress; } set { ShipFromAddress = value; } }
        /// <summary>
        /// Returns only the digits, with no length limit applied. The constructor's empty string
        /// keeps GetNumberFromStr from receiving null unless a caller sets null.
        /// </summary>
        public string Telefone { get { return Validacoes.GetNumberFromStr(Telephone); } set { Telephone = value; } }
        public string FAX { get { return Validacoes.GetNumberFromStr(Fax); } set { Fax = value; } }
        public string EMail { get { return Validacoes.SAFTPTtextTypeMandatory(60, Email); } set { Email = value; } }
        public string PaginaWeb { get { return Validacoes.SAFTPTtextTypeMandatory(60, Website); } set { Website = value; } }
        public int AutoFacturacao { get { return SelfBillingIndicator; } set { SelfBillingIndicator = value; } }
    }


    /// <summary>
    /// One product. Each setter trims and cuts its field. ProductType defaults to "P", and a blank
    /// product code is replaced by "z".
    /// </summary>
    public class Produto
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

        internal int ID;
        private string ProductType;
        private string ProductCode;
        private string ProductGroup;
        private string ProductDescription;
        private string ProductNumberCode;


        public Produto(SAFT_PT saft)
        {
            this.saft = saft;
            ID = 0;
            ProductCode = "";
            ProductDescription = "";
            ProductGroup = "";
            ProductNumberCode = "";
            ProductType = "P";
        }

        public Produto(System.Xml.XmlNode prod, SAFT_PT saft)
            : this(saft)
        {
            if (prod.Name == "Product")
            {
                Belsavo.SAFT.PreencherNode(prod, this, true);

            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Product Fornecido não é válido. Nome = " + prod.Name);
            }
        }


        /// <summary>
        /// Keeps only the first character, so "PS" stores "P"; blank input stores "P".
        /// </summary>
        public string TipoDeProduto { get { return ProductType; } set { ProductType = Validacoes.SAFTPTtextTypeMandatory(1, value, "P"); } }
        public string CodigoDoProduto { get { return ProductCode; } set { ProductCode = Validacoes.SAFTPTtextTypeMandatory(30, value, "z"); } }
        public string GrupoDeProdutos { get { return ProductGroup; } set { ProductGroup = Validacoes.SAFTPTtextTypeMandatory(50, value); } }
        public string Descrição { get { return ProductDescription; } set { ProductDescription = Validacoes.SAFTPTtextTypeMandatory(60, value); } }
        public string CodigoDoNumeroDeProduto { get { return ProductNumberCode; } set { ProductNumberCode = Validacoes.SAFTPTtextTypeMandatory(50, value); } }
        public override string ToString()
        {
            return ProductCode;
        }
    }


    public class TabelaDeTaxas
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

        private List<TiposDeTaxas> TaxTableEntry;

        public TabelaDeTaxas(SAFT_PT saft)
        {
            TaxTableEntry = new List<TiposDeTaxas>();
            this.saft = saft;
        }

        /// <summary>
        /// Collects TaxTableEntry children in order and ignores all other children. It does not
        /// call PreencherNode, so nothing else on this node is read.
        /// </summary>
        public TabelaDeTaxas(System.Xml.XmlNode taxas, SAFT_PT saft)
            : this(saft)
        {
            if (taxas.Name == "TaxTable")
            {
                foreach (System.Xml.XmlNode no in taxas.ChildNodes)
                {
                    if (no.Name == "TaxTableEntry")
                    {
                        TaxTableEntry.Add(new TiposDeTaxas(no, saft));
                    }
                }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo TaxTable Fornecido não é válido. Nome = " + taxas.Name);
            }
        }

        public List<TiposDeTaxas> TipoDeTaxa { get { return TaxTableEntry; } set { TaxTableEntry = value; } }
    }

    /// <summary>
    /// One tax rate entry, whose setters store values unchanged. The expiry date defaults to new
    /// DateTime(), which is DateTime.MinValue, and the percentage and amount both default to 0.
    /// </summary>
    public class TiposDeTaxas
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

        private string TaxType;
        private string TaxCountryRegion;
        private string TaxCode;
        private string Description;
        private DateTime TaxExpirationDate;
        private double TaxPercentage;
        private double TaxAmount;

        public TiposDeTaxas(SAFT_PT saft)
        {
            this.saft = saft;

            Description = "";
            TaxAmount = 0;
            TaxCode = "";
            TaxCountryRegion = "";
            TaxExpirationDate = new DateTime();
            TaxPercentage = 0;
            TaxType = "";
        }

        public TiposDeTaxas(System.Xml.XmlNode tipotaxas, SAFT_PT saft)
            : this(saft)
        {
            if (tipotaxas.Name == "TaxTableEntry")
            {
                Belsavo.SAFT.PreencherNode(tipotaxas, this, false);

            }
            else
            {
                throw new System.Xml.XmlException("Nodulo tipotaxas Fornecido não é válido. Nome = " + tipotaxas.Name);
            }
        }

        public string TipoTaxa { get { return TaxType; } set { TaxType = value; } }
        public string Regiao { get { return TaxCountryRegion; } set { TaxCountryRegion = value; } }
        public string CodigoTaxa { get { return TaxCode; } set { TaxCode = value; } }
        public string Descrição { get { return Description; } set { Description = value; } }
        public DateTime DataLimite { get { return TaxExpirationDate; } set { TaxExpirationDate = value; } }
        public double Percentagem { get { return TaxPercentage; } set { TaxPercentage = value; } }
        public double Quantidade { get { return TaxAmount; } set { TaxAmount = value; } }
        /// <summary>
        /// Lists show the description rather than the tax code.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
