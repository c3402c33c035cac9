using System;
using System.Data;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Company header of the audit file, filled from an XML Header node or from the loaded data
    /// tables.
    /// </summary>
    public class Header
    {
        private SAFT_PT saft;
        private string AuditFileVersion, CompanyID, TaxRegistrationNumber, TaxAccountingBasis, CompanyName;
        private Morada CompanyAddress;
        private string FiscalYear;
        private DateTime StartDate, EndDate;
        private string CurrencyCode;
        private DateTime DateCreated;
        private string ProductID, ProductVersion, HeaderComment, Telephone, Fax, Email, Website;


        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
                     /// <summary>
                     /// Costrutor da classe Header
                     /// </summary>
        private Header(SAFT_PT saft)
        {
            this.saft = saft;
            CompanyAddress = new Morada(saft);
        }

        /// <summary>
        /// Costrutor da classe Header a partir de um XmlNode
        /// </summary>
        /// <param name="Header">XmlNode de Header</param>
        public Header(XmlNode Header,SAFT_PT saft)
            : this(saft)
        {
            // Only a Header element is accepted; anything else throws.
            if (Header.Name != "Header")
                throw new XmlException("Nodulo Header Fornecido não é válido. Nome = " + Header.Name);
            else
                Belsavo.SAFT.PreencherNode(Header, this, true);
        }

        /// <summary>
        /// Costrutor a partir de um dataset já carregado
        /// </summary>
        /// <param name="dados">Dataset já carregado</param>
        public Header(DataSet dados, SAFT_PT saft)
            : this(saft)
        {
            // Reads the static SAFT_PT.dadosSAFT tables, not the dados parameter.
            DataTable headertable = SAFT_PT.dadosSAFT.Tables["Header"];
            DataTable addressTable = SAFT_PT.dadosSAFT.Tables["AddressStructure"];
            DataRow[] dr;
            // With no header rows nothing is filled and every field keeps its default.
            if (headertable.Rows.Count > 0)
            {
                // Only the first header row is used; any further rows are ignored.
                Belsavo.SAFT.PreencherNode(headertable.Rows[0], this, false);
                // The address ID is inserted directly into the Select filter, so it must be a
                // valid numeric literal or the filter fails.
                dr = addressTable.Select("ID = " + headertable.Rows[0]["CompanyAddressID"].ToString());
                // With no matching address the default empty address is kept.
                if (dr.Length > 0)
                {
                    Belsavo.SAFT.PreencherNode(dr[0], CompanyAddress, false);
                }
            }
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
        /// RegistoEmpresa Comercial
        /// </summary>
        public String RegistoEmpresa
        {
            get { return CompanyID; }
            set { CompanyID = value; }
        }

        /// <summary>
        /// Conservatoria onde está registada a Empresa. Parte do Campo RegistoEmpresa
        /// </summary>
        public String Conservatoria
        {
            // Company ID in the form "conservatória/número"; the part before the first '/' is the
            // registry, for example "Lisboa/123" gives "Lisboa". A null CompanyID gives "".
            get { return (CompanyID ?? "").Split('/')[0]; }
            // Keeps the current number, so setting "Porto" on "Lisboa/123" gives "Porto/123".
            set { CompanyID = value + "/" + NumeroRegisto; }
        }
        /// <summary>
        /// Número de Registo na Conservatoria Comercial. Parte do campo RegistoEmpresa
        /// </summary>
        public String NumeroRegisto
        {
            // Without a '/' the number is "", and a second '/' stays part of the number.
            get { return ((CompanyID ?? "").Contains("/")) ? CompanyID.Split(new char[] { '/' }, 2)[1] : ""; }
            // Replaces everything after the first '/', for example "Lisboa/1/2" with "9" gives
            // "Lisboa/9".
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
        /// Sistema Contabilistico
        /// </summary>
        public String TipoDeSistema
        {
            get { return TaxAccountingBasis; }
            set { TaxAccountingBasis = value; }
        }

        /// <summary>
        /// Nome legal Completo da Empresa
        /// </summary>
        public String NomeEmpresa
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        /// <summary>
        /// Morada da Empresa
        /// </summary>
        public Morada MoradaEmpresa
        {
            get { return CompanyAddress; }
            set { CompanyAddress = value; }
        }

        /// <summary>
        /// Ano Fiscal do Exercicio em Vigor
        /// </summary>
        public String AnoFiscal
        {
            get { return FiscalYear; }
            set { FiscalYear = value; }
        }

        /// <summary>
        /// Data do inicio do período coberto pelo ficheiro
        /// </summary>
        public String DataInicio
        {
            get { return StartDate.ToString("yyyy-MM-dd"); }
            // DateTime.Parse uses the current culture and throws on empty text; the getter always
            // writes ISO yyyy-MM-dd.
            set { StartDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Data final do período coberto pelo ficheiro
        /// </summary>
        public String DataFim
        {
            get { return EndDate.ToString("yyyy-MM-dd"); }
            set { EndDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Código de Moeda dos Documentos
        /// </summary>
        public String CodigoMoeda
        {
            get { return CurrencyCode; }
            set { CurrencyCode = value; }
        }

        /// <summary>
        /// Data da Criação do Ficheiro
        /// </summary>
        public String DataCriaçãoFicheiro
        {
            get { return DateCreated.ToString("yyyy-MM-dd"); }
            set { DateCreated = DateTime.Parse(value); }
        }

        /// <summary>
        /// Nome da aplicação 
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
        /// Observações a adicionar no Header
        /// </summary>
        public String ComentárioDoHeader
        {
            get { return HeaderComment; }
            set { HeaderComment = value; }
        }

        /// <summary>
        /// Telefone da Empresa
        /// </summary>
        public String Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        /// <summary>
        /// Número do FAX da Empresa
        /// </summary>
        public String FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        /// <summary>
        /// EMail da Empresa
        /// </summary>
        public String EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        /// <summary>
        /// Página Web da Empresa
        /// </summary>
        public String PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }
    }
}
