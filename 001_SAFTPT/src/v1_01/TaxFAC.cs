/*
 * Describes the tax on one line: type, code, country or region, percentage and fixed amount, all
 * held as text. The base constructor's defaults are set first. The XML constructor then rejects
 * any node not named "Tax" with an XmlException; otherwise it passes the node and this object to
 * Belsavo.SAFT.PreencherNode.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_01
{
    public class TaxFAC
    {
        private SAFT_PT saft;
        private String TaxType;
        private String TaxCode;
        private String TaxCountryRegion;
        private String TaxPercentage;
        private String TaxAmount;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }


        /// <summary>
        /// Costrutor da classe 
        /// </summary>
        public TaxFAC(SAFT_PT saft)
        {
            this.saft = saft;
            TaxType = "";
            TaxCode = "";
            // The percentage starts as "0", while the region and the fixed amount stay null until
            // they are assigned.
            TaxPercentage = "0";
        }


        /// <summary>
        /// Costrutor da classe 
        /// </summary>
        public TaxFAC(XmlNode taxa, SAFT_PT saft)
            : this(saft)
        {
            if (taxa.Name != "Tax")
                throw new XmlException("Nodulo Tax Fornecido não é válido. Nome = " + taxa.Name);
            else
                Belsavo.SAFT.PreencherNode(taxa, this, true);
        }

        public String TipoDeTaxa
        {
            get { return TaxType; }
            set { TaxType = value; }
        }

        public String CodigoDaTaxa
        {
            get { return TaxCode; }
            set { TaxCode = value; }
        }

        public String Regiao
        {
            get { return TaxCountryRegion; }
            set { TaxCountryRegion = value; }
        }

        public String Percentagem
        {
            get { return TaxPercentage; }
            set { TaxPercentage = value; }
        }

        /// <summary>
        /// The value is kept as text with no conversion or check, so any string is stored as given.
        /// </summary>
        public String VerbaFixa
        {
            get { return TaxAmount; }
            set { TaxAmount = value; }
        }



        public override string ToString()
        {
            // Shows the tax code, which is "" on a new object.
            return TaxCode;
        }
    }
}
