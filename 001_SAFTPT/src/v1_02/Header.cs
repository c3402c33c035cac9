/*
 * Holds the header fields of a SAF-T file for one SAFT_PT instance, with Portuguese-named
 * properties over English-named private fields. An instance is built empty from the owning
 * SAFT_PT, or from an XML element named Header. For the XML element, the empty constructor runs
 * first, then the element and this object are passed to Belsavo.SAFT.PreencherNode. The company
 * address is a Morada that shares the same SAFT_PT. CompanyID is exposed whole and also split at
 * its first slash into two parts. The three dates are stored as DateTime but read and written as
 * text.
 */
using System;

using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_02
{
    public class Header
    {
        /// <summary>
        /// Owning file object; it is handed on to the Morada created in the constructor and exposed
        /// read-only through FicheiroSaft.
        /// </summary>
        private SAFT_PT saft;

        /// <summary>
        /// Each field is reached through the Portuguese-named property below; CompanyID also backs
        /// the derived Conservatoria and NumeroRegisto.
        /// </summary>
        private String AuditFileVersion;
        private String CompanyID;
        private String TaxRegistrationNumber;
        private String TaxAccountingBasis;
        private String CompanyName;
        private String BusinessName;
        private String FiscalYear;
        private DateTime StartDate;
        private DateTime EndDate;
        private String CurrencyCode;
        private DateTime DateCreated;
        private String TaxEntity;
        private String ProductCompanyTaxID;
        private String SoftwareCertificateNumber;
        private String ProductID;
        private String ProductVersion;
        private String HeaderComment;
        private String Telephone;
        private String Fax;
        private String Email;
        private String Website;
        private Morada CompanyAddress;



        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }      

        public Header(SAFT_PT saft)
        {
            this.saft = saft;
            // Created here so MoradaEmpresa is not null right after construction, even when the
            // XML has no address; it shares this header's SAFT_PT.
            CompanyAddress = new Morada(saft);
            
        }  

        /// <summary>
        /// Chains to the empty constructor, so the address exists before the node is applied.
        /// </summary>
        public Header(XmlNode Header, SAFT_PT saft)
            :
            this(saft)
        {
            // The element name must be exactly Header (case-sensitive); any other name throws
            // XmlException with the name found.
            if (Header.Name == "Header")
            {
                // The third argument is true here, as in DocumentTotalsFAC, RetencaoFAC and
                // TaxFAC; the other classes pass false.
                Belsavo.SAFT.PreencherNode(Header, this, true);
            }
            else
                throw new XmlException("Nodulo Header Fornecido não é válido. Nome = " + Header.Name);
        }

        // Get & Sets
        
        public String VersaoSAFT
        {
            get { return AuditFileVersion; }
            set { AuditFileVersion = value; }
        }
        
        public String RegistoEmpresa
        {
            get { return CompanyID; }
            set { CompanyID = value; }
        }

        public String Conservatoria
        {
            // Text before the first slash, or the whole ID when there is none; a null ID gives "".
            // Example: "Lisboa/123/A" gives "Lisboa".
            get { return (CompanyID ?? "").Split('/')[0]; }
            set
            {
                // The number is read before CompanyID is overwritten; reading it afterwards would
                // return the new value's tail. Example: "Lisboa/123" with value "Porto" becomes
                // "Porto/123"; an old ID without a slash becomes "Porto/".
                String NumeroRegisto = this.NumeroRegisto;
                CompanyID = value + "/" + NumeroRegisto;
            }
        }

        public String NumeroRegisto
        {
            get
            {
                // Splits into at most two parts, so later slashes stay in the number:
                // "Lisboa/123/A" gives "123/A"; an ID without a slash, or null, gives "".
                if ((CompanyID ?? "").Contains("/"))
                    return CompanyID.Split(new char[] { '/' }, 2)[1];
                else
                    return "";
            }
            set
            {
                // Keeps the current prefix; with a null ID and value "99" the result is "/99".
                String Conservatoria = this.Conservatoria;
                CompanyID = Conservatoria + "/" + value;
            }
        }

        public String NIF
        {
            get { return TaxRegistrationNumber; }
            set { TaxRegistrationNumber = value; }
        }

        public String TipoDeSistema
        {
            get { return TaxAccountingBasis; }
            set { TaxAccountingBasis = value; }
        }

        public String NomeEmpresa
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        public String NomeComercial
        {
            get { return BusinessName; }
            set { BusinessName = value; }
        }

        public Morada MoradaEmpresa
        {
            get { return CompanyAddress; }
            set { CompanyAddress = value; }
        }

        public String AnoFiscal
        {
            get { return FiscalYear; }
            set { FiscalYear = value; }
        }

        public String DataInicio
        {
            // DateTime.Parse follows the current culture and throws on null or unparsable text;
            // the getter drops any time part and returns "0001-01-01" while the date is unset.
            set { StartDate = DateTime.Parse(value); }
            get { return StartDate.ToString("yyyy-MM-dd"); }
        }

        public String DataFim
        {
            // Same parsing and formatting as DataInicio.
            set { EndDate = DateTime.Parse(value); }
            get { return EndDate.ToString("yyyy-MM-dd"); }
        }

        public String CodigoMoeda
        {
            get { return CurrencyCode; }
            set { CurrencyCode = value; }
        }

        public String DataCriaçãoFicheiro
        {
            // Same parsing and formatting as DataInicio, so only the day of creation survives a
            // round trip.
            set { DateCreated = DateTime.Parse(value); }
            get { return DateCreated.ToString("yyyy-MM-dd"); }
        }

        public String EntidadeTaxa
        {
            get { return TaxEntity; }
            set { TaxEntity = value; }
        }

        public String SoftwareContribuinte
        {
            get { return ProductCompanyTaxID; }
            set { ProductCompanyTaxID = value; }
        }

        public String CertificadoSoftware
        {
            get { return SoftwareCertificateNumber; }
            set { SoftwareCertificateNumber = value; }
        }

        public String NomeSoftware
        {
            get { return ProductID; }
            set { ProductID = value; }
        }

        public String VersãoDoSoftware
        {
            get { return ProductVersion; }
            set { ProductVersion = value; }
        }

        public String ComentárioDoHeader
        {
            get { return HeaderComment; }
            set { HeaderComment = value; }
        }

        public String Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        public String FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        public String EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        public String PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }

    }
}
