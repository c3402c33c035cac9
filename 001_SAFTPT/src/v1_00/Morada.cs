using System;
using Belsavo;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Company address. All fields start as "", so getters return "" rather than null until filled.
    /// </summary>
    public class Morada
    {
        private SAFT_PT saft;
        private string BuildingNumber, StreetName, AddressDetail, City, PostalCode, Region, Country; 

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }


        /// <summary>
        /// Costrutor da classe Morada
        /// </summary>
        public Morada(SAFT_PT saft)
        {
            AddressDetail = "";
            Country = "";
            BuildingNumber = "";
            City = "";
            PostalCode = "";
            Region = "";
            StreetName = "";
            this.saft = saft;
        }


        /// <summary>
        /// Costrutor da classe Morada a partir de um XmlNode Address
        /// </summary>
        /// <param name="CompanyAddress">XmlNode de Address</param>
        public Morada(XmlNode CompanyAddress, SAFT_PT saft)
            : this(saft)
        {
            // Accepts any element whose name contains "Address", for example CompanyAddress or
            // BillingAddress; other names throw.
            if (!CompanyAddress.Name.Contains("Address"))
                throw new XmlException("Nodulo Address Fornecido não é válido. Nome = " + CompanyAddress.Name);
            else
                Belsavo.SAFT.PreencherNode(CompanyAddress, this,false);
        }

        /// <summary>
        /// Costrutor da classe Morada a partir de um 
        /// </summary>
        /// <param name="linha">Linha com os dados da morada</param>
         public Morada(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // No name check; the row's columns decide which fields are filled.
            Belsavo.SAFT.PreencherNode(linha, this,false);
        }


        /// <summary>
        /// Número da Porta
        /// </summary>
        public String NumeroPorta
        {
            get { return BuildingNumber; }
            set { BuildingNumber = value; }
        }

        /// <summary>
        /// Rua do Estabelecimento
        /// </summary>
        public String Rua
        {
            get { return StreetName; }
            set { StreetName = value; }
        }

        /// <summary>
        /// Morada Completa
        /// </summary>
        public String MoradaCompleta
        {
            get { return AddressDetail; }
            set { AddressDetail = value; }
        }

        /// <summary>
        /// Cidade do Estabelecimento
        /// </summary>
        public String Cidade
        {
            get { return City; }
            set { City = value; }
        }

        /// <summary>
        /// Código Postal do Estabelecimento
        /// </summary>
        public String CodigoPostal
        {
            get { return PostalCode; }
            set { PostalCode = value; }
        }

        /// <summary>
        /// Distrito do Estabelecimento
        /// </summary>
        public String Distrito
        {
            get { return Region; }
            set { Region = value; }
        }

        /// <summary>
        /// País do Estabelecimento
        /// </summary>
        public String País
        {
            get { return Country; }
            set { Country = value; }
        }

        /// <summary>
        /// Shows only the full address line, "" when it was not supplied.
        /// </summary>
        public override string ToString()
        {
            return MoradaCompleta;
        }
    }
}
