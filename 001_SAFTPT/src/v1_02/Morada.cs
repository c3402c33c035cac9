/*
 * Holds one address for a SAFT_PT file, with Portuguese-named properties over English-named
 * private fields. It can be built empty, from an XML element whose name contains Address, or from
 * a DataRow. The last two run the empty constructor first and then pass the source and this object
 * to Belsavo.SAFT.PreencherNode.
 */
using System;
using System.Xml;
using Belsavo;
using System.Data;

namespace SAFT_PT.v1_02
{
    public class Morada
    {
        private SAFT_PT saft;

        private String BuildingNumber;
        private String StreetName;
        private String AddressDetail;
        private String City;
        private String PostalCode;
        private String Region;
        private String Country;

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }      

        public Morada(SAFT_PT saft)
        {
            // Every field starts as "", so getters return "" rather than null until a value is
            // set.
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
            
            // A case-sensitive substring test, so names such as CompanyAddress or ShipFromAddress
            // pass; anything else throws XmlException.
            if (CompanyAddress.Name.Contains("Address"))
            {
                Belsavo.SAFT.PreencherNode(CompanyAddress, this, false);
            }
            else
                throw new XmlException("Nodulo Address Fornecido não é válido. Nome = " + CompanyAddress.Name);
        }

        public Morada(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Unlike the XML constructor, the row is not checked before filling.
            Belsavo.SAFT.PreencherNode(linha, this, false);            
            
        }

        // Get & Sets

        public String NumeroPorta
        {
            get { return BuildingNumber; }
            set { BuildingNumber = value; }
        }

        public String Rua
        {
            get { return StreetName; }
            set { StreetName = value; }
        }

        public String MoradaCompleta
        {
            get { return AddressDetail; }
            set { AddressDetail = value; }
        }

        public String Cidade
        {
            get { return City; }
            set { City = value; }
        }

        public String CodigoPostal
        {
            get { return PostalCode; }
            set { PostalCode = value; }
        }

        public String Distrito
        {
            get { return Region; }
            set { Region = value; }
        }

        public String País
        {
            get { return Country; }
            set { Country = value; }
        }  

        public override string ToString()
        {
            // The full address line, which is "" on a new instance.
            return MoradaCompleta;
        }
    }
}
