using System;
using System.Xml;
using System.Data;
using System.ComponentModel;
using Belsavo;


namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Address of a ShipTo or ShipFrom point. Every text field starts as an empty string, so
    /// ToString and the getters never return null unless a caller or the filler sets one.
    /// </summary>
    public class ShippingPointStructure
    {

        private SAFT_PT saft;
        private String BuildingNumber, StreetName, AddressDetail, City, PostalCode, Region, Country; 

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Costrutor da classe
        /// </summary>
        public ShippingPointStructure(SAFT_PT saft)
        {
            // Empty strings, not null, so a field missing from the node or row still reads back as
            // "".
            AddressDetail = City = Country = BuildingNumber = PostalCode = Region = StreetName = "";
            this.saft = saft;
        }


        /// <summary>
        /// Costrutor da classe a partir de um XmlNode ShipTo ou ShipFrom
        /// </summary>
        /// <param name="ship">ShipTo ou ShipFrom</param>
        public ShippingPointStructure(XmlNode ship, SAFT_PT saft)
            : this(saft)
        {
            // Only these two element names are accepted; any other node throws before any field is
            // filled.
            if (ship.Name != "ShipTo" && ship.Name != "ShipFrom")
                throw new XmlException("Nodulo ShippingPointStructure (ShipTo ou ShipFrom) Fornecido não é válido. Nome = " + ship.Name);
            else
                Belsavo.SAFT.PreencherNode(ship, this, true);
        }

        /// <summary>
        /// Costrutor da classe a partir de uma linha preenchida
        /// </summary>
        /// <param name="linha">Linha com os dados da morada</param>
        public ShippingPointStructure(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // No name check here: the row's columns are trusted to match the properties the filler
            // sets.
            Belsavo.SAFT.PreencherNode(linha, this,false);
        }


        /// <summary>
        /// Número da porta do endereço de envio
        /// </summary>
        public String NumeroPorta
        {
            get { return BuildingNumber; }
            set { BuildingNumber = value; }
        }

        /// <summary>
        /// Narureza do local de escoamento: rua, travessa, etc.
        /// </summary>
        public String Rua
        {
            get { return StreetName; }
            set { StreetName = value; }
        }

        /// <summary>
        /// Frase completa da morada do endereço do envio
        /// </summary>
        public String MoradaCompleta
        {
            get { return AddressDetail; }
            set { AddressDetail = value; }
        }

        /// <summary>
        /// Cidade do endereço de envio
        /// </summary>
        public String Cidade
        {
            get { return City; }
            set { City = value; }
        }

        /// <summary>
        /// Código Postal do endereço de envio
        /// </summary>
        public String CodigoPostal
        {
            get { return PostalCode; }
            set { PostalCode = value; }
        }

        /// <summary>
        /// Região Autónoma ou Concelho do Endereço de Envio
        /// </summary>
        public String Distrito
        {
            get { return Region; }
            set { Region = value; }
        }

        /// <summary>
        /// País de Envio
        /// </summary>
        public String País
        {
            get { return Country; }
            set { Country = value; }
        }

        /// <summary>
        /// Shows the full address line, which is "" when the source had no AddressDetail.
        /// </summary>
        public override string ToString()
        {
            return MoradaCompleta;
        }
    }
}
