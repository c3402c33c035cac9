using System;
using System.Collections.Generic;
using Belsavo;
using System.Xml;
using Belsavo.Xml;
using System.Data;
using System.ComponentModel;

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Company header of the file; most setters cut the value to the schema's maximum length and
    /// put a default in place of empty input.
    /// </summary>
    public class Header
    {
        #region Atributos

        SAFT_PT saft; //Guarda uma referência para o Ficheiro saft que contêm este Header...

        //Variáveis que guardarão o conteudo do ficheiro...
        string AuditFileVersion;
        string CompanyID;
        int TaxRegistrationNumber;
        string TaxAccountingBasis;
        string CompanyName;
        string BussinessName;
        Morada CompanyAddress;
        int FiscalYear;
        DateTime StartDate;
        DateTime EndDate;
        string CurrencyCode;
        DateTime DateCreated;
        string TaxEntity;
        string ProductCompanyTaxID;
        string SoftwareCertificateNumber;
        string ProductID;
        string ProductVersion;
        string HeaderComment;
        string Telephone;
        string Fax;
        string Email;
        string Website;

        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        #endregion

        #region Métodos

        #region Construtores

        /// <summary>
        /// The address is created up front so it is never null, even when the XML has no
        /// CompanyAddress.
        /// </summary>
        public Header(SAFT_PT saft)
        {
            this.saft = saft;
            this.CompanyAddress = new Morada(saft);
        }        
        /// <summary>
        /// The final argument of PreencherNode is true here, as it is for Customer, Supplier and
        /// Product; address, ledger and tax entries pass false.
        /// </summary>
        public Header(XmlNode Header, SAFT_PT saft)
            : this(saft)
        {
            if (Header.Name == "Header")
            {
                Belsavo.SAFT.PreencherNode(Header, this, true);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Header Fornecido não é válido. Nome = " + Header.Name);
            }
        }

        #endregion

        /// <summary>
        /// The length limit and the "N/D" default are applied on write, so a loaded value is stored
        /// already trimmed.
        /// </summary>
        public string VersaoSAFT { get { return AuditFileVersion; } set { AuditFileVersion = Validacoes.SAFTPTtextTypeMandatory(10, value, "N/D"); } }
        /// <summary>
        /// Here the limit and default are applied on read instead, so CompanyID itself may hold an
        /// unchecked value.
        /// </summary>
        public string RegistoEmpresa { get { return Validacoes.SAFTPTtextTypeMandatory(50, CompanyID, "N/D"); } set { CompanyID = value; } }
        /// <summary>
        /// CompanyID is read as "conservatória/number", for example "Lisboa/12345" gives "Lisboa"
        /// here and "12345" in NumeroRegisto.
        /// </summary>
        public string Conservatoria
        {
            get
            {
                return (CompanyID.Split('/')[0]);
            }
            // Needs CompanyID to already contain "/"; otherwise Split gives one element and [1]
            // throws IndexOutOfRangeException. A null CompanyID throws NullReferenceException.
            set
            {
                String NrRegisto;
                NrRegisto = CompanyID.Split('/')[1];
                CompanyID = value + "/" + NrRegisto;
            }
        }
        /// <summary>
        /// Returns an empty string when there is no "/" part, but the getter still throws if
        /// CompanyID is null.
        /// </summary>
        public string NumeroRegisto
        {
            get
            {
                if (CompanyID.Contains("/"))
                {
                    return (CompanyID.Split('/')[1]);
                }
                else
                {
                    return "";
                }
            }
            // Keeps the part before the first "/" and replaces everything after it; with no "/"
            // the whole of CompanyID becomes the prefix.
            set
            {
                string codConservatoria;
                codConservatoria = CompanyID.Split('/')[0];
                CompanyID = codConservatoria + "/" + value;
            }
        }
        /// <summary>
        /// The number is passed through Validacoes.SAFTPTPortugueseVatNumber before it is stored.
        /// </summary>
        public int NIF { get { return TaxRegistrationNumber; } set { TaxRegistrationNumber = Validacoes.SAFTPTPortugueseVatNumber(value); } } //NIF
        public string TipoDeSistema { get { return TaxAccountingBasis; } set { TaxAccountingBasis = Validacoes.SAFTPTtextTypeMandatory(1, value, "F"); } }
        public string NomeEmpresa { get { return CompanyName; } set { CompanyName = Validacoes.SAFTPTtextTypeMandatory(60, value, "z"); } }
        public string NomeComercial { get { return BussinessName; } set { BussinessName = Validacoes.SAFTPTtextTypeMandatory(60, value, "z"); } }
        public Morada MoradaEmpresa { get { return CompanyAddress; } set { CompanyAddress = value; } }
        /// <summary>
        /// Years outside 2008 to 9999 are replaced by the current year instead of being rejected.
        /// </summary>
        public int AnoFiscal { get { return FiscalYear; } set { if ((value >= 2008 ) && (value <= 9999)) FiscalYear = value; else FiscalYear = DateTime.Now.Year; } }
        /// <summary>
        /// DateTime.Parse follows the current culture and throws on null or text it cannot parse;
        /// the getter always writes ISO yyyy-MM-dd.
        /// </summary>
        public string DataInicio { get { return StartDate.ToString("yyyy-MM-dd"); } set { StartDate = DateTime.Parse(value); } }
        public string DataFim { get { return EndDate.ToString("yyyy-MM-dd"); } set { EndDate = DateTime.Parse(value); } }
        /// <summary>
        /// The given value is ignored and the code is always set to "EUR"; until the setter runs
        /// the getter returns null.
        /// </summary>
        public string CodigoMoeda { get { return CurrencyCode; } set { CurrencyCode = "EUR"; } }
        public string DataCriaçãoFicheiro { get { return DateCreated.ToString("yyyy-MM-dd"); } set { DateCreated = DateTime.Parse(value); } }
        public string EntidadeTaxa { get { return TaxEntity; } set { TaxEntity = Validacoes.SAFTPTtextTypeMandatory(20, value, "Sede"); } }
        public string SoftwareContribuinte { get { return ProductCompanyTaxID; } set { ProductCompanyTaxID = Validacoes.SAFTPTtextTypeMandatory(20, value, "z"); } }
        public string CertificadoSoftware { get { return SoftwareCertificateNumber; } set { SoftwareCertificateNumber = Validacoes.SAFTPTtextTypeMandatory(20, value, ""); } }
        public string NomeSoftware { get { return ProductID; } set { ProductID = Validacoes.SAFTPTtextTypeMandatory(255, value, ""); } }
        public string VersãoDoSoftware { get { return ProductVersion; } set { ProductVersion = Validacoes.SAFTPTtextTypeMandatory(30, value, ""); } }
        public string ComentárioDoHeader { get { return HeaderComment; } set { HeaderComment = Validacoes.SAFTPTtextTypeMandatory(255, value, ""); } }
        /// <summary>
        /// The digits are extracted with GetNumberFromStr before the 20-character limit is applied.
        /// </summary>
        public string Telefone { get { return Telephone; } set { Telephone = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value), ""); } }
        public string FAX { get { return Fax; } set { Fax = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value), ""); } }
        public string EMail { get { return Email; } set { Email = Validacoes.SAFTPTtextTypeMandatory(60, value, ""); } }
        public string PaginaWeb { get { return Website; } set { Website = Validacoes.SAFTPTtextTypeMandatory(60, value, ""); } }

        #endregion
    }
    /// <summary>
    /// Postal address shared by the header, customers and suppliers; every field starts out as an
    /// empty string, never null.
    /// </summary>
    public class Morada 
    {
        #region Atributos

        SAFT_PT saft; //Guarda uma referência para o Ficheiro saft que contêm este Header...

        string BuildingNumber;
        string StreetName;
        string AddressDetail;
        string City;
        string PostalCode;
        string Region;
        string Country;

        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }

        #endregion

        #region Métodos

        #region Construtores
        public Morada(SAFT_PT saft)
        {
            AddressDetail = "";
            City = "";
            Country = "";
            BuildingNumber = "";
            PostalCode = "";
            Region = "";
            StreetName = "";
            this.saft = saft;
        }
        public Morada(XmlNode CompanyAddress, SAFT_PT saft)
            : this(saft)
        {
            // Accepts any element whose name contains "Address", so CompanyAddress, BillingAddress
            // and ShipToAddress all get through this check.
            if (CompanyAddress.Name.Contains("Address"))
            {
                Belsavo.SAFT.PreencherNode(CompanyAddress, this, false);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Address Fornecido não é válido. Nome = " + CompanyAddress.Name);
            }
        }
        /// <summary>
        /// Fills the same properties from a database row, so the setters' limits apply to those
        /// values too.
        /// </summary>
        public Morada(DataRow linha, SAFT_PT saft) : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        #endregion

        public string NumeroPorta { get { return BuildingNumber; } set { BuildingNumber = Validacoes.SAFTPTtextTypeMandatory(10, value, ""); } }
        public string Rua { get { return StreetName; } set { StreetName = Validacoes.SAFTPTtextTypeMandatory(90, value, ""); } }
        /// <summary>
        /// Empty input becomes "Desconhecido" for the full address, city and postal code; the
        /// country defaults to "PT".
        /// </summary>
        public string MoradaCompleta { get { return AddressDetail; } set { AddressDetail = Validacoes.SAFTPTtextTypeMandatory(60, value, "Desconhecido"); } }
        public string Cidade { get { return City; } set { City = Validacoes.SAFTPTtextTypeMandatory(50, value, "Desconhecido"); } }
        public string CodigoPostal { get { return PostalCode; } set { PostalCode = Validacoes.SAFTPTtextTypeMandatory(20, value, "Desconhecido"); } }
        public string Distrito { get { return Region; } set { Region = Validacoes.SAFTPTtextTypeMandatory(50, value, ""); } }
        public string País { get { return Country; } set { Country = Validacoes.SAFTPTtextTypeMandatory(12, value, "PT"); } }

        /// <summary>
        /// Shows the full address line, so list and grid views display it.
        /// </summary>
        public override string ToString()
        {
            return MoradaCompleta;
        }

        #endregion
    }
}

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Lists of the master data. Only Customer and Supplier are always created; ledger accounts,
    /// products and tax tables stay null until a matching node is read, so callers must check them
    /// for null.
    /// </summary>
    public class MasterFiles
    {
        #region Atributos
        SAFT_PT saft;
        List<POC> GeneralLegder;
        List<Cliente> Customer;
        List<Fornecedor> Supplier;
        List<Produto> Product;
        List<TabelaDeTaxas> TaxTable;
        #endregion
        #region Propriedades
        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }        
        #endregion
        #region Métodos
        #region Construtores
        public MasterFiles(SAFT_PT saft)
        {     
            Customer = new List<Cliente>();
            Supplier = new List<Fornecedor>();           		
            this.saft = saft;
        }        
        public MasterFiles(XmlNode masterFiles, SAFT_PT saft)
            : this(saft)
        {
            // Each child is matched by its element name only; unknown elements are skipped, and
            // repeated elements are appended in document order.
            foreach (XmlNode node in masterFiles.ChildNodes)
            {
                if (node.Name == "GeneralLedger")
                {
                    if (GeneralLegder == null)
                    {
                        GeneralLegder = new List<POC>();
                    }
                    GeneralLegder.Add(new POC(node, saft));
                }
                if (node.Name == "Customer")
                {
                    Customer.Add(new Cliente(node, saft));
                }
                if (node.Name == "Supplier")
                {
                    Supplier.Add(new Fornecedor(node, saft));
                }
                if (node.Name == "TaxTable")
                {
                    if (TaxTable == null)
                    {
                        TaxTable = new List<TabelaDeTaxas>();
                    }
                    TaxTable.Add(new TabelaDeTaxas(node, saft));
                }

                if (node.Name == "Product")
                {
                    if (Product == null)
                    {
                        Product = new List<Produto>();
                    }
                    Product.Add(new Produto(node, saft));
                }
            }
        }
        #endregion

        public List<POC> PlanoDeContas { get { return GeneralLegder; } set { GeneralLegder = value; } }
        public List<Cliente> Clientes { get { return Customer; } set { Customer = value; } }
        public List<Fornecedor> Fornecedores { get { return Supplier; } set { Supplier = value; } }
        public List<Produto> Produtos { get { return Product; } set { Product = value; } }
        public List<TabelaDeTaxas> Taxas { get { return TaxTable; } set { TaxTable  = value; } }
        #endregion
    }
    /// <summary>
    /// One ledger account. Balances are doubles, so amounts read from XML may not round-trip
    /// exactly in decimals.
    /// </summary>
    public class POC 
    {
        #region Atributos

        SAFT_PT saft;

        /// <summary>
        /// Internal ID defaults to 0 and is never set from the XML here.
        /// </summary>
        internal int ID;
        string AccountID;
        string AccountDescription;
        double OpeningDebitBalance;
        double OpeningCreditBalance;
        double ClosingDebitBalance;
        double ClosingCreditBalance;
        string GroupingCategory;
        string GroupingCode;
        #endregion
        #region Propriedades

        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }
        #endregion
        #region Métodos

        #region Construtores
        public POC(SAFT_PT saft)
        {
            this.saft = saft;
            AccountID = "";
            AccountDescription = "";
            OpeningDebitBalance = 0.0;
            OpeningCreditBalance = 0.0;
            ClosingDebitBalance = 0.0;
            ClosingCreditBalance = 0.0;
            GroupingCategory = "";
            GroupingCode = "";   
            ID = 0;
        }
        public POC(XmlNode generalLedger, SAFT_PT saft)
            : this(saft)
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
        #endregion
        public string CodigoDaConta { get { return AccountID; } set { AccountID = value; } }
        public string DescriçãoDaConta { get { return AccountDescription; } set { AccountDescription = value; } }
        public double SaldoDeDébitosInicial { get { return OpeningDebitBalance; } set { OpeningDebitBalance = value; } }
        public double SaldoDeCréditosInicial { get { return OpeningCreditBalance; } set { OpeningCreditBalance = value; } }
        public double SaldoDeDébitosFecho { get { return ClosingDebitBalance; } set { ClosingDebitBalance = value; } }
        public double SaldoDeCréditosFinal { get { return ClosingCreditBalance; } set { ClosingCreditBalance = value; } }
        public string CategoriaGrupo { get { return GroupingCategory; } set { GroupingCategory = value; } }
        public string CodigoGrupo { get { return GroupingCode; } set { GroupingCode = value; } }
        public override string ToString()
        {
            return AccountID;
        }
        #endregion
    }
    public class Cliente
    {
        #region Atributos
        SAFT_PT saft;

        string CustomerID;
        string AccountID;
        string CustomerTaxID;
        string CompanyName;
        string Contact;
        Morada BillingAddress;
        Morada ShipToAddress;
        string Telephone;
        string Fax;
        string Email;
        string Website;
        Int32 SelfBillingIndicator; 	
        

        #endregion
        #region Métodos
        public override string ToString()
        {
            return CustomerID;
        }
        #endregion
        #region Propriedades
        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } } 
        #endregion
        internal int ID =0;
        #region Construtores
        /// <summary>
        /// Only the billing address is created; the ship-to address stays null unless the XML fills
        /// it.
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
        /// The parameterless constructor runs first, so fields missing from the node keep their
        /// empty-string defaults.
        /// </summary>
        public Cliente(XmlNode customer, SAFT_PT saft)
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
        #endregion
        public string NumeroDeCliente { get { return CustomerID; } set { CustomerID = value; } }
        public string CodigoDaConta { get { return AccountID; } set { AccountID = value; } }
        public string NIFCliente { get { return CustomerTaxID; } set { CustomerTaxID = value; } }
        public string NomeCliente { get { return CompanyName; } set { CompanyName = value; } }
        public string Contacto { get { return Contact; } set { Contact = value; } }
        public Morada MoradaSede { get { return BillingAddress; } set { BillingAddress = value; } }
        public Morada MoradaArmazém { get { return ShipToAddress; } set { ShipToAddress = value; } }
        public string Telefone { get { return Telephone; } set { Telephone = value; } }
        public string FAX { get { return Fax; } set { Fax = value; } }
        public string EMail { get { return Email; } set { Email = value; } }
        public string PaginaWeb { get { return Website; } set { Website = value; } }
        public Int32 AutoFacturacao { get { return SelfBillingIndicator; } set { SelfBillingIndicator = value; } }        
    }
    public class Fornecedor
    {
        #region Atributos
        SAFT_PT saft;
        internal int ID;

        string SupplierID;
        string AccountID;
        string SupplierTaxID;
        string CompanyName;
        string Contact;
        Morada BillingAddress;
        Morada ShipFromAddress;
        string Telephone;
        string Fax;
        string Email;
        string Website;
        Int32 SelfBillingIndicator;
        #endregion
        #region Métodos
        public override string ToString()
        {
            return SupplierID;
        }
        #endregion
        #region Propriedades
        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }        
        #endregion
        #region Construtores
        /// <summary>
        /// As with customers, ShipFromAddress is left null when the node has none.
        /// </summary>
        public Fornecedor(SAFT_PT saft)
        {
            ID = 0;
            SupplierID = "";
            AccountID = "";
            SupplierTaxID = "";
            CompanyName = "";
            Contact ="";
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
            if (fornecedor.Name == "Supplier")
            {
                Belsavo.SAFT.PreencherNode(fornecedor, this, true);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Supplier Fornecido não é válido. Nome = " + fornecedor.Name);
            }
        }
        #endregion
        public string NumeroDeFornecedor { get { return SupplierID; } set { SupplierID = value; } }
        public string CodigoDaConta { get { return AccountID; } set { AccountID = value; } }
        public string NIFFornecedor { get { return SupplierTaxID; } set { SupplierTaxID = value; } }
        public string NomeFornecedor { get { return CompanyName; } set { CompanyName = value; } }
        public string Contacto { get { return Contact; } set { Contact = value; } }
        public Morada MoradaSede { get { return BillingAddress; } set { BillingAddress = value; } }
        public Morada MoradaArmazém { get { return ShipFromAddress; } set { ShipFromAddress = value; } }
        public string Telefone { get { return Telephone; } set { Telephone = value; } }
        public string FAX { get { return Fax; } set { Fax = value; } }
        public string EMail { get { return Email; } set { Email = value; } }
        public string PaginaWeb { get { return Website; } set { Website = value; } }
        public Int32 AutoFacturacao { get { return SelfBillingIndicator; } set { SelfBillingIndicator = value; } }
    }
    public class Produto
    {
        #region Atributos

        SAFT_PT saft;
        internal int ID;

        string ProductType;
        string ProductCode;
        string ProductGroup;
        string ProductDescription;
        string ProductNumberCode;

        #endregion
        #region Métodos

        #region Propriedades

        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }        

        #endregion

        #region Construtores

        /// <summary>
        /// ProductType starts as "P" when the node gives none.
        /// </summary>
        public Produto(SAFT_PT saft)
        {
            this.saft = saft;
            ID= 0;
            ProductCode = "";
            ProductDescription = "";
            ProductGroup = "";
            ProductNumberCode = "";
            ProductType = "P";
        }
        public Produto(XmlNode prod, SAFT_PT saft)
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

        #endregion

        public string TipoDeProduto { get { return ProductType; } set { ProductType = value; } }
        public string CodigoDoProduto { get { return ProductCode; } set { ProductCode = value; } }
        public string GrupoDeProdutos { get { return ProductGroup; } set { ProductGroup = value; } }
        public string Descrição { get { return ProductDescription; } set { ProductDescription = value; } }
        public string CodigoDoNumeroDeProduto { get { return ProductNumberCode; } set { ProductNumberCode = value; } }
        public override string ToString()
        {
            return ProductCode;
        }
        #endregion
    }
    public class TabelaDeTaxas
    {
        #region Atributos

        SAFT_PT saft;
        List<TiposDeTaxas> TaxTableEntry;

        #endregion

        #region Métodos

        #region Construtores
        public TabelaDeTaxas(SAFT_PT saft)
        {
            TaxTableEntry = new List<TiposDeTaxas>();
            this.saft = saft;
        }
        /// <summary>
        /// Only TaxTableEntry children are read; anything else inside TaxTable is ignored.
        /// </summary>
        public TabelaDeTaxas(XmlNode taxas, SAFT_PT saft)
            : this(saft)
        {
            if (taxas.Name == "TaxTable")
            {
                foreach (XmlNode node in taxas.ChildNodes)
                {
                    if (node.Name == "TaxTableEntry")
                    {
                        TaxTableEntry.Add(new TiposDeTaxas(node, saft));
                    }
                }
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo TaxTable Fornecido não é válido. Nome = " + taxas.Name);
            }
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }
        #endregion

        #endregion

        public List<TiposDeTaxas> TipoDeTaxa { get { return TaxTableEntry; } set { TaxTableEntry = value; } }
    }
    public class TiposDeTaxas
    {
         #region Atributos
        SAFT_PT saft;

        string TaxType;
        string TaxCountryRegion;
        string TaxCode;
        string Description;
        DateTime TaxExpirationDate;
        double TaxPercentage;
        double TaxAmount;

        #endregion
        #region Propriedades
        /// <summary>
        /// Retorna ao ficheiro saft relacionado com este header...
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft { get { return saft; } }        
        #endregion
        #region Construtores
        public TiposDeTaxas(SAFT_PT saft)
        {
            this.saft = saft;
            Description = "";
            TaxAmount = 0.0;
            TaxCode = "";
            TaxCountryRegion = "";
            // DateTime default is 0001-01-01, so an entry without an expiry date reads back as
            // "0001-01-01".
            TaxExpirationDate = new DateTime();
            TaxPercentage = 0.0;
            TaxType = "";
        }
        public TiposDeTaxas(XmlNode tipotaxas, SAFT_PT saft)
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
        #endregion
        public string TipoTaxa { get { return TaxType; } set { TaxType = value; } }
        public string Regiao { get { return TaxCountryRegion; } set { TaxCountryRegion = value; } }
        public string CodigoTaxa { get { return TaxCode; } set { TaxCode = value; } }
        public string Descrição { get { return Description; } set { Description = value; } }
        /// <summary>
        /// Parses with the current culture, as the header dates do, and throws on null or text it
        /// cannot parse.
        /// </summary>
        public string  DataLimite { get { return TaxExpirationDate.ToString("yyyy-MM-dd"); } set { TaxExpirationDate= DateTime.Parse(value); } }
        public double Percentagem { get { return TaxPercentage; } set { TaxPercentage = value; } }
        public double Quantidade { get { return TaxAmount; } set { TaxAmount = value; } }
        public override string ToString()
        {
            return Description;
        }
   }
}
