/*
 * Holds the master data of an audit file: chart of accounts, customers, suppliers, products and
 * tax tables, each kept in its own list. MasterFiles sorts its child elements by name into those
 * lists, and each entry class has a plain constructor that sets defaults and a node constructor.
 * Most node constructors check the element name, throw XmlException on a mismatch and then pass
 * the node and the new object to SAFT.PreencherNode. TabelaDeTaxas instead builds its own
 * TiposDeTaxas entries. Every object keeps the SAFT_PT it belongs to. The lists are public so
 * other sections can search them by code.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_02
{
    /// <summary>
    /// Container for the master-data lists; entries keep document order, and duplicates are kept as
    /// they are.
    /// </summary>
    public class MasterFiles
    {
        private SAFT_PT saft;
        private List<POC> GeneralLedger;
        private List<Cliente> Customer;
        private List<Fornecedor> Supplier;
        private List<Produto> Product;
        private List<TabelaDeTaxas> TaxTable;

        /// <summary>
        /// Hidden from property grids so the back-reference to the whole file is not browsed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        /// <summary>
        /// Every list is created here, so CarregarDeSigla can add to them straight away.
        /// </summary>
        public MasterFiles(SAFT_PT saft)
        {
            // All five lists exist from the start, so a section built from XML with no entries of
            // a kind gives an empty list, not null.
            this.GeneralLedger = new List<POC>();
            this.Customer = new List<Cliente>();
            this.Supplier = new List<Fornecedor>();
            this.Product = new List<Produto>();
            this.TaxTable = new List<TabelaDeTaxas>();
            this.saft = saft;
        }

        /// <summary>
        /// This constructor does not check its own element name; it only sorts the children.
        /// </summary>
        public MasterFiles(XmlNode masterFiles, SAFT_PT saft)
            : this(saft)
        {
            // Names are compared case-sensitively, and a child with any other name is skipped. An
            // exception from an entry constructor stops the loop and reaches the caller.
            foreach (XmlNode nodulo in masterFiles.ChildNodes)
            {
                if (nodulo.Name == "GeneralLedger")
                {
                    GeneralLedger.Add(new POC(nodulo, saft));
                }
                if (nodulo.Name == "Customer")
                {
                    Customer.Add(new Cliente(nodulo, saft));
                }
                if (nodulo.Name == "Supplier")
                {
                    Supplier.Add(new Fornecedor(nodulo, saft));
                }

                if (nodulo.Name == "TaxTable")
                {
                    TaxTable.Add(new TabelaDeTaxas(nodulo, saft));
                }
                if (nodulo.Name == "Product")
                {
                    Product.Add(new Produto(nodulo, saft));
                }
            }
        }

        /// <summary>
        /// The setters replace the whole list, and nothing stops null from being assigned, which
        /// would undo the guarantee made in the plain constructor.
        /// </summary>
        public List<POC> PlanoDeContas
        {
            get { return GeneralLedger; }
            set { GeneralLedger = value; }
        }

        public List<Cliente> Clientes
        {
            get { return Customer; }
            set { Customer = value; }
        }

        public List<Fornecedor> Fornecedores
        {
            get { return Supplier; }
            set { Supplier = value; }
        }

        public List<Produto> Produtos
        {
            get { return Product; }
            set { Product = value; }
        }

        public List<TabelaDeTaxas> Taxas
        {
            get { return TaxTable; }
            set { TaxTable = value; }
        }
    }

    /// <summary>
    /// One chart-of-accounts entry with opening and closing balances kept as separate debit and
    /// credit amounts.
    /// </summary>
    public class POC
    {
        private SAFT_PT saft;
        internal int ID;
        private string AccountID;
        private string AccountDescription;
        private double OpeningDebitBalance;
        private double OpeningCreditBalance;
        private double ClosingDebitBalance;
        private double ClosingCreditBalance;
        private string GroupingCategory;
        private string GroupingCode;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        /// <summary>
        /// Every string starts as an empty string and every balance and ID as 0, so an account read
        /// without some elements still has no null fields.
        /// </summary>
        public POC(SAFT_PT saft)
        {
            this.saft = saft;
            AccountID = "";
            AccountDescription = "";
            OpeningDebitBalance = 0;
            OpeningCreditBalance = 0;
            ClosingDebitBalance = 0;
            ClosingCreditBalance = 0;
            GroupingCategory = "";
            GroupingCode = "";
            ID = 0;
        }

        public POC(XmlNode generalLedger, SAFT_PT saft)
            : this(saft)
        {
            // Passes false to PreencherNode, as TiposDeTaxas does, while Cliente, Fornecedor and
            // Produto pass true.
            if (generalLedger.Name == "GeneralLedger")
                SAFT.PreencherNode(generalLedger, this, false);
            else
                throw new XmlException("Nodulo GeneralLedger Fornecido não é válido. Nome = " + generalLedger.Name);
        }

        /// <summary>
        /// This code is what ToString returns, so it is what lists and searches show for an
        /// account.
        /// </summary>
        public string CodigoDaConta
        {
            get { return AccountID; }
            set { AccountID = value; }
        }

        public string DescriçãoDaConta
        {
            get { return AccountDescription; }
            set { AccountDescription = value; }
        }

        public double SaldoDeDébitosInicial
        {
            get { return OpeningDebitBalance; }
            set { OpeningDebitBalance = value; }
        }

        public double SaldoDeCréditosInicial
        {
            get { return OpeningCreditBalance; }
            set { OpeningCreditBalance = value; }
        }

        public double SaldoDeDébitosFecho
        {
            get { return ClosingDebitBalance; }
            set { ClosingDebitBalance = value; }
        }

        public double SaldoDeCréditosFinal
        {
            get { return ClosingCreditBalance; }
            set { ClosingCreditBalance = value; }
        }

        public string CategoriaGrupo
        {
            get { return GroupingCategory; }
            set { GroupingCategory = value; }
        }

        public string CodigoGrupo
        {
            get { return GroupingCode; }
            set { GroupingCode = value; }
        }

        public override string ToString()
        {
            return this.AccountID;
        }
    }

    /// <summary>
    /// One customer record with a billing address and an optional delivery address.
    /// </summary>
    public class Cliente
    {
        private SAFT_PT saft;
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
        /// <summary>
        /// An int that starts at 0 whenever no value is filled in.
        /// </summary>
        private int SelfBillingIndicator;

        public override string ToString()
        {
            return this.CustomerID;
        }

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        internal int ID = 0;
        public Cliente(SAFT_PT saft)
        {
            // Only the billing address is created; ShipToAddress, Contact and Website start as
            // null, and so does CustomerID, so ToString returns null until it is set.
            this.MoradaSede = new Morada(saft);
            this.CustomerTaxID = "";
            this.CompanyName = "";
            this.Email = "";
            this.Telephone = "";
            this.Fax = "";
            this.AccountID = "";
            this.saft = saft;
        }

        public Cliente(XmlNode customer, SAFT_PT saft)
            : this(saft)
        {
            // A wrong element name throws before any field is filled.
            if (customer.Name == "Customer")
                SAFT.PreencherNode(customer, this, true);
            else
                throw new XmlException("Nodulo Customer Fornecido não é válido. Nome = " + customer.Name);
        }

        public string NumeroDeCliente
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }

        public string CodigoDaConta
        {
            get { return AccountID; }
            set { AccountID = value; }
        }

        public string NIFCliente
        {
            get { return CustomerTaxID; }
            set { CustomerTaxID = value; }
        }

        public string NomeCliente
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        public string Contacto
        {
            get { return Contact; }
            set { Contact = value; }
        }

        public Morada MoradaSede
        {
            get { return BillingAddress; }
            set { BillingAddress = value; }
        }

        /// <summary>
        /// Maps to ShipToAddress, which is null unless it has been filled in or assigned.
        /// </summary>
        public Morada MoradaArmazém
        {
            get { return ShipToAddress; }
            set { ShipToAddress = value; }
        }

        public string Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        public string FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        public string EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        public string PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }

        /// <summary>
        /// Exposes the int self-billing field directly, with no conversion.
        /// </summary>
        public int AutoFacturacao
        {
            get { return SelfBillingIndicator; }
            set { SelfBillingIndicator = value; }
        }

    }

    /// <summary>
    /// Supplier record with the same shape as Cliente, except that its second address is the
    /// ship-from address.
    /// </summary>
    public class Fornecedor
    {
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
            return this.SupplierID;
        }

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        public Fornecedor(SAFT_PT saft)
        {
            // Unlike Cliente, every string here starts as an empty string, so ToString returns ""
            // rather than null before the code is set.
            ID = 0;
            SupplierID = "";
            AccountID = "";
            SupplierTaxID = "";
            CompanyName = "";
            Contact = "";
            // Only the billing address is created, so ShipFromAddress stays null until it is
            // filled.
            BillingAddress = new Morada(saft);
            Telephone = "";
            Fax = "";
            Email = "";
            Website = "";
            this.saft = saft;
        }

        public Fornecedor(XmlNode fornecedor, SAFT_PT saft)
            : this(saft)
        {
            // Uses the same name check and PreencherNode call as Cliente.
            if (fornecedor.Name == "Supplier")
                SAFT.PreencherNode(fornecedor, this, true);
            else
                throw new XmlException("Nodulo Supplier Fornecido não é válido. Nome = " + fornecedor.Name);
        }

        public string NumeroDeFornecedor
        {
            get { return SupplierID; }
            set { SupplierID = value; }
        }

        public string CodigoDaConta
        {
            get { return AccountID; }
            set { AccountID = value; }
        }

        public string NIFFornecedor
        {
            get { return SupplierTaxID; }
            set { SupplierTaxID = value; }
        }

        public string NomeFornecedor
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        public string Contacto
        {
            get { return Contact; }
            set { Contact = value; }
        }

        public Morada MoradaSede
        {
            get { return BillingAddress; }
            set { BillingAddress = value; }
        }

        public Morada MoradaArmazém
        {
            get { return ShipFromAddress; }
            set { ShipFromAddress = value; }
        }

        public string Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        public string FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        public string EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        public string PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }

        public int AutoFacturacao
        {
            get { return SelfBillingIndicator; }
            set { SelfBillingIndicator = value; }
        }
    }

    /// <summary>
    /// One product entry; ToString returns its code.
    /// </summary>
    public class Produto
    {
        private SAFT_PT saft;
        internal int ID;
        private string ProductType; 
        private string ProductCode;
        private string ProductGroup;
        private string ProductDescription;
        private string ProductNumberCode;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        public Produto(SAFT_PT saft)
        {
            this.saft = saft;
            ID = 0;
            ProductCode = "";
            ProductDescription = "";
            ProductGroup = "";
            ProductNumberCode = "";
            // The type starts as "P" and all other text fields start as empty strings.
            ProductType = "P";
        }

        public Produto(XmlNode prod, SAFT_PT saft)
            : this(saft)
        {
            if (prod.Name == "Product")
                SAFT.PreencherNode(prod, this, true);
            else
                throw new XmlException("Nodulo Product Fornecido não é válido. Nome = " + prod.Name);
        }

        public string TipoDeProduto
        {
            get { return ProductType; }
            set { ProductType = value; }
        }

        public string CodigoDoProduto
        {
            get { return ProductCode; }
            set { ProductCode = value; }
        }

        public string GrupoDeProdutos
        {
            get { return ProductGroup; }
            set { ProductGroup = value; }
        }

        public string Descrição
        {
            get { return ProductDescription; }
            set { ProductDescription = value; }
        }

        public string CodigoDoNumeroDeProduto
        {
            get { return ProductNumberCode; }
            set { ProductNumberCode = value; }
        }

        public override string ToString()
        {
            return this.ProductCode;
        }
    }

    /// <summary>
    /// Groups tax entries; the list is created at construction, so it is never null after either
    /// constructor.
    /// </summary>
    public class TabelaDeTaxas
    {
        private SAFT_PT saft;
        private List<TiposDeTaxas> TaxTableEntry;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        public TabelaDeTaxas(SAFT_PT saft)
        {
            this.TaxTableEntry = new List<TiposDeTaxas>();
            this.saft = saft;
        }

        public TabelaDeTaxas(XmlNode taxas, SAFT_PT saft)
            : this(saft)
        {
            // After checking the name, this only collects TaxTableEntry children; unlike the other
            // node constructors, PreencherNode is never called on the TaxTable node.
            if (taxas.Name == "TaxTable")
            {
                foreach (XmlNode tipotaxas in taxas.ChildNodes)
                {
                    if (tipotaxas.Name == "TaxTableEntry")
                    {
                        TaxTableEntry.Add(new TiposDeTaxas(tipotaxas, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo TaxTable Fornecido não é válido. Nome = " + taxas.Name);
        }

        public List<TiposDeTaxas> TipoDeTaxa
        {
            get { return TaxTableEntry; }
            set { TaxTableEntry = value; }
        }
    }

    /// <summary>
    /// One tax entry: type, region, code, description, expiration date, percentage and amount.
    /// </summary>
    public class TiposDeTaxas
    {
        private SAFT_PT saft;
        private string TaxType;
        private string TaxCountryRegion;
        private string TaxCode;
        private string Description;
        private DateTime TaxExpirationDate;
        private double TaxPercentage;
        private double TaxAmount;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        public TiposDeTaxas(SAFT_PT saft)
        {
            this.saft = saft;
            Description = "";
            TaxAmount = 0;
            TaxCode = "";
            TaxCountryRegion = "";
            // new DateTime() is DateTime.MinValue, so DataLimite reads back that value, formatted,
            // when no expiration date is set.
            TaxExpirationDate = new DateTime();
            TaxPercentage = 0;
            TaxType = "";
        }

        public TiposDeTaxas(XmlNode tipotaxas, SAFT_PT saft)
            : this(saft)
        {
            if (tipotaxas.Name == "TaxTableEntry")
                SAFT.PreencherNode(tipotaxas, this, false);
            else
                throw new XmlException("Nodulo tipotaxas Fornecido não é válido. Nome = " + tipotaxas.Name);
        }

        public string TipoTaxa
        {
            get { return TaxType; }
            set { TaxType = value; }
        }

        public string Regiao
        {
            get { return TaxCountryRegion; }
            set { TaxCountryRegion = value; }
        }

        public string CodigoTaxa
        {
            get { return TaxCode; }
            set { TaxCode = value; }
        }

        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// The getter drops any time part; the setter uses DateTime.Parse and throws
        /// FormatException on text it cannot parse.
        /// </summary>
        public string DataLimite
        {
            get { return TaxExpirationDate.ToString("yyyy-MM-dd"); }
            set { TaxExpirationDate = DateTime.Parse(value); }
        }

        public double Percentagem
        {
            get { return TaxPercentage; }
            set { TaxPercentage = value; }
        }

        public double Quantidade
        {
            get { return TaxAmount; }
            set { TaxAmount = value; }
        }

        /// <summary>
        /// Returns the description rather than the code, so two entries that share a description
        /// look the same in lists.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }
    }
}
