/*
 * Groups a document's totals: tax payable, net total and gross total, plus a nested currency
 * object and a nested settlement object. The base constructor zeroes the three amounts and creates
 * both nested objects first. The XML constructor then checks that the node is named
 * "DocumentTotals" and passes it with this object to Belsavo.SAFT.PreencherNode; it throws
 * XmlException for any other name.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;


namespace SAFT_PT.v1_01
{
    public class DocumentTotalsFAC
    {
        private SAFT_PT saft;
        private Double TaxPayable;
        private Double NetTotal;
        private Double GrossTotal;
        private CurrencyFAC Currency;
        private SettlementFAC Settlement;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Costrutor da classe DocumentTotals
        /// </summary>
        public DocumentTotalsFAC(SAFT_PT saft)
        {
            this.saft = saft;
            TaxPayable = NetTotal = GrossTotal= 0;
            Settlement = new SettlementFAC(saft);
            // This goes through the Moeda setter. Each new totals object gets its own CurrencyFAC,
            // starting with code "EUR", and its own SettlementFAC.
            Moeda = new CurrencyFAC(saft);
        }

        /// <summary>
        /// Costrutor da classe DocumentTotals a partir de um XmlNode
        /// </summary>
        public DocumentTotalsFAC(XmlNode doctot,SAFT_PT saft)
            : this(saft)
        {
            if (doctot.Name != "DocumentTotals")
                throw new XmlException("Nodulo DocumentTotals Fornecido não é válido. Nome = " + doctot.Name);
            else
                Belsavo.SAFT.PreencherNode(doctot, this, true);
        }


        public System.Double IVA
        {
            get { return TaxPayable; }
            set { TaxPayable = value; }
        }

        public System.Double Total
        {
            get { return NetTotal; }
            set { NetTotal = value; }
        }

        public System.Double TotalAPagar
        {
            get { return GrossTotal; }
            set { GrossTotal = value; }
        }

        public CurrencyFAC Moeda
        {
            get { return Currency; }
            set { Currency = value; }
        }

        public SettlementFAC Pagamento
        {
            get { return Settlement; }
            set { Settlement = value; }
        }


        public override string ToString()
        {
            // The gross total is formatted with the current culture, so 12.5 may appear as "12.5"
            // or as "12,5".
            return "" + GrossTotal;
        }
    }
}
