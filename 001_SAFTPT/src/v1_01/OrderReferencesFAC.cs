using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Reference to an order behind an invoice line: origin number and order date.
    /// </summary>
    public class OrderReferencesFAC
    {
        private SAFT_PT saft;
        private String OriginatingON;
        private DateTime OrderDate;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }




        /// <summary>
        /// Costrutor da classe OrderREferences
        /// </summary>
        public OrderReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
        }


        /// <summary>
        /// Costrutor da classe OrderREferences a partir de um nodo XmlNode
        /// </summary>
        /// <param name="order">XmlNode de OrderReferences</param>
        public OrderReferencesFAC(XmlNode order,SAFT_PT saft)
            : this(saft)
        {
            // Only an OrderReferences element is accepted; anything else throws.
            if (order.Name != "OrderReferences")
                throw new XmlException("Nodulo OrderReferences Fornecido não é válido. Nome = " + order.Name);
            else
                Belsavo.SAFT.PreencherNode(order, this, false);
        }

        /// <summary>
        /// Origem do Pedido
        /// </summary>
        public String Origem
        {
            get { return OriginatingON; }
            set { OriginatingON = value; }
        }

        /// <summary>
        /// Data do Pedido
        /// </summary>
        public String Data
        {
            // Reads "0001-01-01" when no date was set; the setter throws on text DateTime.Parse
            // rejects.
            get { return OrderDate.ToString("yyyy-MM-dd"); }
            set { OrderDate = DateTime.Parse(value); }
        }

        public override string ToString()
        {
            // For example "ENC 12 em 2020-03-01"; Origem shows as empty when never set.
            return Origem + " em " + Data;
        }
    }
}
