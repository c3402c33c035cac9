/*
 * Holds one tax entry (type, country or region, code, percentage and amount) for a SAFT_PT file.
 * It is built empty, or from an element named Tax through Belsavo.SAFT.PreencherNode after the
 * defaults are set.
 */
using System;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    public class TaxFAC
    {
        private SAFT_PT saft;

        private String TaxType;
        private String TaxCountryRegion;
        private String TaxCode;
        private Double TaxPercentage;
        private Double TaxAmount;

        //Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public TaxFAC(SAFT_PT saft)
        {
            this.saft = saft;

            // Strings start as "" and numbers as 0, so no getter returns null on a fresh instance.
            TaxType = "";
            TaxCode = "";
            TaxPercentage = 0;
            TaxAmount = 0;
            TaxCountryRegion = "";
        }

        public TaxFAC(XmlNode taxa, SAFT_PT saft)
            :
            this(saft)
        {
            // Exact, case-sensitive match on Tax; any other element name throws XmlException.
            if (taxa.Name == "Tax")
            {
                Belsavo.SAFT.PreencherNode(taxa, this, true);
            }
            else
                throw new XmlException("Nodulo Tax Fornecido não é válido. Nome = " + taxa.Name);
        }

        // Get & Sets

        public String TipoDeTaxa
        {
            get { return TaxType; }
            set { TaxType = value; }
        }

        public String RegionTaxa
        {
            get { return TaxCountryRegion; }
            set { TaxCountryRegion = value; }
        }

        public String CodigoDaTaxa
        {
            get { return TaxCode; }
            set { TaxCode = value; }
        }

        /// <summary>
        /// ToString returns this value alone, so 23 prints as "23" with no percent sign.
        /// </summary>
        public Double Percentagem
        {
            get { return TaxPercentage; }
            set { TaxPercentage = value; }
        }

        public Double MontanteTaxa
        {
            get { return TaxAmount; }
            set { TaxAmount = value; }
        }

        public override string ToString()
        {
            // Returns the percentage, not the amount, with current-culture formatting; for
            // example, 6.5 gives "6,5" under a comma-decimal culture.
            return TaxPercentage.ToString();
        }
    }
}
