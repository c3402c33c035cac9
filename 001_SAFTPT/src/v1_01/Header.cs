/*
 * Holds the header and company address of a SAF-T PT audit file as objects tied to their owning
 * SAFT_PT. Header and Morada can be built empty or from an XmlNode, and Morada also from a
 * DataRow. The chained constructor sets defaults first, then Belsavo.SAFT.PreencherNode reads the
 * source. Each public property wraps a private field named like a SAF-T element, and most setters
 * run the value through Validacoes before storing it, so the stored value may differ from the one
 * assigned. CompanyID holds two parts joined by '/', which Conservatoria and NumeroRegisto expose
 * separately.
 */
using System;
using System.Collections.Generic;
using Belsavo;
using System.Xml;
using Belsavo.Xml;
using System.Data;
using System.ComponentModel;

namespace SAFT_PT.v1_01
{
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
        string BusinessName;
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
        /// Creates the address together with the header, so MoradaEmpresa is not null before
        /// anything is assigned or loaded.
        /// </summary>
        public Header(SAFT_PT saft)
        {
            this.saft = saft;
            this.CompanyAddress = new Morada(saft);
        }        
        /// <summary>
        /// Chains to the other constructor first so the address exists before the node's contents
        /// are applied. Only a node named exactly "Header" is accepted; any other name throws
        /// XmlException, and a null node throws NullReferenceException when Name is read.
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

        public string VersaoSAFT { get { return AuditFileVersion; } set { AuditFileVersion = Validacoes.SAFTPTtextTypeMandatory(10, value, "N/D"); } }
        /// <summary>
        /// The getter, not the setter, passes CompanyID through Validacoes, so Conservatoria and
        /// NumeroRegisto split the raw assigned text.
        /// </summary>
        public string RegistoEmpresa { get { return Validacoes.SAFTPTtextTypeMandatory(50, CompanyID, "N/D"); } set { CompanyID = value; } }
        public string Conservatoria
        {
            get
            {
                // Takes everything before the first '/': "Lisboa/12345" gives "Lisboa", and with
                // no '/' it returns the whole CompanyID.
                return ((CompanyID ?? "").Split('/')[0]);
            }
            // Keeps the current number, which is "" when CompanyID is null or has no "/".
            set
            {
                String NrRegisto;
                NrRegisto = NumeroRegisto;
                CompanyID = value + "/" + NrRegisto;
            }
        }
        /// <summary>
        /// Returns an empty string when there is no "/" part or CompanyID is null.
        /// </summary>
        public string NumeroRegisto
        {
            get
            {
                if ((CompanyID ?? "").Contains("/"))
                {
                    // Splitting into at most two parts keeps any later slashes in the number, so
                    // "A/B/C" gives "B/C".
                    return (CompanyID.Split(new char[] { '/' }, 2)[1]);
                }
                else
                {
                    return "";
                }
            }
            set
            {
                string codConservatoria;
                codConservatoria = Conservatoria;
                // Rebuilds CompanyID from the current first part, so with a null CompanyID,
                // assigning "12345" yields "/12345".
                CompanyID = codConservatoria + "/" + value;
            }
        }
        public int NIF { get { return TaxRegistrationNumber; } set { TaxRegistrationNumber = Validacoes.SAFTPTPortugueseVatNumber(value); } } //NIF
        public string TipoDeSistema { get { return TaxAccountingBasis; } set { TaxAccountingBasis = Validacoes.SAFTPTtextTypeMandatory(1, value, "F"); } }
        public string NomeEmpresa { get { return CompanyName; } set { CompanyName = Validacoes.SAFTPTtextTypeMandatory(60, value, "z"); } }
        public string NomeComercial { get { return BusinessName; } set { BusinessName = Validacoes.SAFTPTtextTypeMandatory(60, value, "z"); } }
        public Morada MoradaEmpresa { get { return CompanyAddress; } set { CompanyAddress = value; } }
        /// <summary>
        /// Years from 2008 to 9999 are kept; anything else, such as 2005 or 0, is replaced by the
        /// current year from the machine clock.
        /// </summary>
        public int AnoFiscal { get { return FiscalYear; } set { if ((value >= 2008 ) && (value <= 9999)) FiscalYear = value; else FiscalYear = DateTime.Now.Year; } }
        /// <summary>
        /// DateTime.Parse uses the current culture and throws FormatException on text it cannot
        /// parse; until this is set, the getter returns "0001-01-01" from the default DateTime.
        /// </summary>
        public string DataInicio { get { return StartDate.ToString("yyyy-MM-dd"); } set { StartDate = DateTime.Parse(value); } }
        public string DataFim { get { return EndDate.ToString("yyyy-MM-dd"); } set { EndDate = DateTime.Parse(value); } }
        /// <summary>
        /// The assigned value is ignored and "EUR" is always stored; before any assignment the
        /// getter returns null.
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
        /// The input goes through Validacoes.GetNumberFromStr before SAFTPTtextTypeMandatory, and
        /// FAX below does the same.
        /// </summary>
        public string Telefone { get { return Telephone; } set { Telephone = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value), ""); } }
        public string FAX { get { return Fax; } set { Fax = Validacoes.SAFTPTtextTypeMandatory(20, Validacoes.GetNumberFromStr(value), ""); } }
        public string EMail { get { return Email; } set { Email = Validacoes.SAFTPTtextTypeMandatory(60, value, ""); } }
        public string PaginaWeb { get { return Website; } set { Website = Validacoes.SAFTPTtextTypeMandatory(60, value, ""); } }

        #endregion
    }
    /// <summary>
    /// Address block held by Header; like Header, it keeps its own reference to the owning file.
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
        /// <summary>
        /// Starts every field at "", so any getter whose field is never set returns an empty string
        /// rather than null.
        /// </summary>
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
            // Accepts any node whose name contains "Address", not only CompanyAddress;
            // PreencherNode gets false here, where Header passes true.
            if (CompanyAddress.Name.Contains("Address"))
            {
                Belsavo.SAFT.PreencherNode(CompanyAddress, this, false);
            }
            else
            {
                throw new System.Xml.XmlException("Nodulo Address Fornecido não é válido. Nome = " + CompanyAddress.Name);
            }
        }
        public Morada(DataRow linha, SAFT_PT saft) : this(saft)
        {
            // Takes the values from a table row through the DataRow overload of PreencherNode.
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        #endregion

        public string NumeroPorta { get { return BuildingNumber; } set { BuildingNumber = Validacoes.SAFTPTtextTypeMandatory(10, value, ""); } }
        public string Rua { get { return StreetName; } set { StreetName = Validacoes.SAFTPTtextTypeMandatory(90, value, ""); } }
        public string MoradaCompleta { get { return AddressDetail; } set { AddressDetail = Validacoes.SAFTPTtextTypeMandatory(60, value, "Desconhecido"); } }
        public string Cidade { get { return City; } set { City = Validacoes.SAFTPTtextTypeMandatory(50, value, "Desconhecido"); } }
        public string CodigoPostal { get { return PostalCode; } set { PostalCode = Validacoes.SAFTPTtextTypeMandatory(20, value, "Desconhecido"); } }
        public string Distrito { get { return Region; } set { Region = Validacoes.SAFTPTtextTypeMandatory(50, value, ""); } }
        public string País { get { return Country; } set { Country = Validacoes.SAFTPTtextTypeMandatory(12, value, "PT"); } }

        public override string ToString()
        {
            // Returns only the free-text detail line, without street, city or postal code.
            return MoradaCompleta;
        }

        #endregion
    }
}
