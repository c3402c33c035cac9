using System;
using Belsavo;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;


namespace SAFT_PT.v1_03
{
    /// <summary>
    /// Header layout adding business name, tax entity, software tax ID and certificate number.
    /// Unlike the other header it has a public file-only constructor and no dataset constructor.
    /// </summary>
    public class Header
    {
        private SAFT_PT saft;
        private string AuditFileVersion, CompanyID, TaxRegistrationNumber, TaxAccountingBasis, CompanyName, BusinessName;
        private Morada CompanyAddress;
        private string FiscalYear;
        private DateTime StartDate, EndDate;
        private string CurrencyCode;
        private DateTime DateCreated;
        private string TaxEntity, ProductCompanyTaxID, SoftwareCertificateNumber, ProductID, ProductVersion, HeaderComment, Telephone, Fax, Email, Website;


        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
        /// <summary>
        /// Costrutor da classe Header
        /// </summary>
        public Header(SAFT_PT saft)
        {
            this.saft = saft;
            // The address always exists, so MoradaEmpresa is non-null even before any fill.
            CompanyAddress = new Morada(saft);
        }
        /// <summary>
        /// Costrutor da classe Header a partir de um XmlNode
        /// </summary>
        /// <param name="Header">XmlNode de Header</param>
        public Header(XmlNode Header, SAFT_PT saft)
            : this(saft)
        {
            // Only a Header element is accepted; anything else throws.
            if (Header.Name != "Header")
                throw new XmlException("Nodulo Header Fornecido não é válido. Nome = " + Header.Name);
            else
                Belsavo.SAFT.PreencherNode(Header, this, true);
        }
        /// <summary>
        /// Versão do ficheiro XML 
        /// </summary>
        public String VersaoSAFT
        {
            get { return AuditFileVersion; }
            set { AuditFileVersion = value; }
        }

        /// <summary>
        /// Registo da Empresa Comercial
        /// </summary>
        public String RegistoEmpresa
        {
            get { return CompanyID; }
            set { CompanyID = value; }
        }
        public String Conservatoria
        {
            // The part before the first '/', for example "Lisboa/123" gives "Lisboa"; "" while
            // CompanyID is still null.
            get { return (CompanyID ?? "").Split('/')[0]; }
            // Keeps the existing number: "Lisboa/123" with "Porto" becomes "Porto/123".
            set { CompanyID = value + "/" + NumeroRegisto; }
        }
        public String NumeroRegisto
        {
            // "" when there is no '/'; text after a second '/' is kept.
            get { return ((CompanyID ?? "").Contains("/"))?CompanyID.Split(new char[] { '/' }, 2)[1]:""; }
            // Replaces everything after the first '/'; on a null CompanyID this gives "/number".
            set { CompanyID = Conservatoria + "/" + value; }
        }
        /// <summary>
        /// NIF da Empresa
        /// </summary>
        public String NIF
        {
            get { return TaxRegistrationNumber; }
            set { TaxRegistrationNumber = value; }
        }

        /// <summary>
        /// 'P' se o programa fiscalmente representativo for usado com documentação em suporte de papel; Caso contrario f atura- se por computador
        /// </summary>
        public String TipoDeSistema
        {
            get { return TaxAccountingBasis; }
            set { TaxAccountingBasis = value; }
        }

        /// <summary>
        /// Nome legal completo da empresa
        /// </summary>
        public String NomeEmpresa
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        /// <summary>
        /// Nome Comercial pelo qual são conhecidos os estabelecimentos
        /// </summary>
        public String NomeComercial
        {
            get { return BusinessName; }
            set { BusinessName = value; }
        }

        /// <summary>
        /// Morada completa da empresa
        /// </summary>
        public Morada MoradaEmpresa
        {
            get { return CompanyAddress; }
            set { CompanyAddress = value; }
        }

        /// <summary>
        /// Ano fiscal a que se refere o exercício em vigor
        /// </summary>
        public String AnoFiscal
        {
            get { return FiscalYear; }
            set { FiscalYear = value; }
        }

        /// <summary>
        /// Data do inicio do periodo
        /// </summary>
        public String DataInicio
        {
            get { return StartDate.ToString("yyyy-MM-dd"); }
            // DateTime.Parse follows the current culture and throws on empty text; output is
            // always yyyy-MM-dd.
            set { StartDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Data do fim do periodo
        /// </summary>
        public String DataFim
        {
            get { return EndDate.ToString("yyyy-MM-dd"); }
            set { EndDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Codigo da Moeda dos valores do documento
        /// </summary>
        public String CodigoMoeda
        {
            get { return CurrencyCode; }
            set { CurrencyCode = value; }
        }

        /// <summary>
        /// Data de criação do ficheiro
        /// </summary>
        public String DataCriaçãoFicheiro
        {
            get { return DateCreated.ToString("yyyy-MM-dd"); }
            // An unset creation date reads back as "0001-01-01".
            set { DateCreated = DateTime.Parse(value); }
        }

        /// <summary>
        /// AT quando responsável pela validação
        /// </summary>
        public String EntidadeTaxa
        {
            get { return TaxEntity; }
            set { TaxEntity = value; }
        }

        /// <summary>
        /// Número de Contribuinte da Empresa que é produtor do Software
        /// </summary>
        public String SoftwareContribuinte
        {
            get { return ProductCompanyTaxID; }
            set { ProductCompanyTaxID = value; }
        }

        /// <summary>
        /// Número de Certificado de Software na AT pelo que se produziram os documentos
        /// </summary>
        public String CertificadoSoftware
        {
            get { return SoftwareCertificateNumber; }
            set { SoftwareCertificateNumber = value; }
        }

        /// <summary>
        /// Nome da Aplicação. Deve corresponder ao nome do programa
        /// </summary>
        public String NomeSoftware
        {
            get { return ProductID; }
            set { ProductID = value; }
        }

        /// <summary>
        /// Versão da Aplicação
        /// </summary>
        public String VersãoDoSoftware
        {
            get { return ProductVersion; }
            set { ProductVersion = value; }
        }

        /// <summary>
        /// Observações acercade do ficheiro SAFT
        /// </summary>
        public String ComentárioDoHeader
        {
            get { return HeaderComment; }
            set { HeaderComment = value; }
        }

        /// <summary>
        /// Número de telefone da empresa
        /// </summary>
        public String Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        /// <summary>
        /// Número do FAX da empresa
        /// </summary>
        public String FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }
        /// <summary>
        /// Endereço do email da empresa
        /// </summary>
        public String EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        /// <summary>
        /// Endereço da página Web da Empresa
        /// </summary>
        public String PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }
    }
}
