using System;
using Belsavo;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;


namespace SAFT_PT.v1_03
{
    /// <summary>
    /// Address for this header layout. Every field starts as "" so nothing reads back null until
    /// set otherwise.
    /// </summary>
    public class Morada
    {

        private SAFT_PT saft;
        private String BuildingNumber, StreetName, AddressDetail, City, PostalCode, Region, Country; 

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
            // One chained assignment gives all seven fields the same empty string.
            AddressDetail = City = Country = BuildingNumber = PostalCode = Region = StreetName = "";
            this.saft = saft;
        }


        /// <summary>
        /// Costrutor da classe Morada a partir de um XmlNode Address
        /// </summary>
        /// <param name="CompanyAddress">XmlNode de Address</param>
        public Morada(XmlNode CompanyAddress, SAFT_PT saft)
            : this(saft)
        {
            // Any element name containing "Address" is accepted; others throw before filling.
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
            // No name check; the row columns drive what gets filled.
            Belsavo.SAFT.PreencherNode(linha, this,false);
        }

          /// <summary>
          /// Número da porta da Morada da Empresa na versao 1.03 do SAFT
          /// </summary>
         public String NumeroPorta
         {
             get { return BuildingNumber; }
             set { BuildingNumber = value; }
         }

         /// <summary>
         /// Rua da Morada da Empresa na versao 1.03 do SAFT
         /// </summary>
         public String Rua
         {
             get { return StreetName; }
             set { StreetName = value; }
         }

         /// <summary>
         /// Morada da Empresa na versao 1.03 do SAFT
         /// </summary>
         public String MoradaCompleta
         {
             get { return AddressDetail; }
             set { AddressDetail = value; }
         }

         /// <summary>
         /// Cidade da Morada da Empresa na versao 1.03 do SAFT
         /// </summary>
         public String Cidade
         {
             get { return City; }
             set { City = value; }
         }

         /// <summary>
         /// CódigoPostal da Morada da Empresa na versao 1.03 do SAFT
         /// </summary>
         public String CodigoPostal
         {
             get { return PostalCode; }
             set { PostalCode = value; }
         }

         /// <summary>
         /// Distrito da Morada da Empresa
         /// </summary>
         public String Distrito
         {
             get { return Region; }
             set { Region = value; }
         }

         /// <summary>
         /// País da Morada da Empresa
         /// </summary>
         public String País
         {
             get { return Country; }
             set { Country = value; }
         }

        /// <summary>
        /// Shows only the full address line, "" if it was never filled.
        /// </summary>
        public override string ToString()
        {
            return MoradaCompleta;
        }
    }
}
