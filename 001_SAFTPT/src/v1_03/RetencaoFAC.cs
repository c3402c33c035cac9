/*
 * Holds one withholding-tax entry (type, description and amount) for a SAFT_PT file. It is built
 * empty, or from an element named WithholdingTax through Belsavo.SAFT.PreencherNode once the
 * defaults are set.
 */
using System;

using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    public class RetencaoFAC
    {
        private SAFT_PT saft;

        private String WithholdingTaxType;
        private String WithholdingTaxDescription;
        private Double WithholdingTaxAmount;

        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public RetencaoFAC(SAFT_PT saft)
        {
            this.saft = saft;

            // Strings start as "" and the amount as 0, so a fresh instance reads as an empty entry
            // with a zero amount.
            WithholdingTaxType = "";
            WithholdingTaxDescription = "";
            WithholdingTaxAmount = 0;

        }

        public RetencaoFAC(XmlNode doctot, SAFT_PT saft)
            :
            this(saft)
        {
            // Exact name match; any other element throws XmlException naming it.
            if (doctot.Name == "WithholdingTax")
            {
                Belsavo.SAFT.PreencherNode(doctot, this, true);
            }
            else
                throw new XmlException("Nodulo WithholdingTax Fornecido não é válido. Nome = " + doctot.Name);
        }

        // Get & Sets

        public String TipoTaxaRetida
        {
            get { return WithholdingTaxType; }
            set { WithholdingTaxType = value; }
        }

        /// <summary>
        /// This exposes the description field; the type field is reached through TipoTaxaRetida.
        /// </summary>
        public String TipoImpostoRetido
        {
            get { return WithholdingTaxDescription; }
            set { WithholdingTaxDescription = value; }
        }

        public Double VImpostoRetido
        {
            get { return WithholdingTaxAmount; }
            set { WithholdingTaxAmount = value; }
        }

        public override string ToString()
        {
            // Formats the amount with the current culture; a new instance gives "0".
            return WithholdingTaxAmount.ToString();
        }
    }
}
