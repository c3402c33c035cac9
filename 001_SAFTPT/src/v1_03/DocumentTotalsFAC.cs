/*
 * Holds a document's tax, net and gross totals, plus a settlement and a currency, for one SAFT_PT
 * file. The empty constructor zeroes the totals and creates a SettlementFAC that shares the same
 * SAFT_PT. The XML constructor runs the empty one first, checks the element name, then fills this
 * object through Belsavo.SAFT.PreencherNode.
 */
using System;

using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    /// <summary>
    /// Holds the invoice totals. Currency is not created here, so Moeda is null until it is
    /// filled or assigned.
    /// </summary>
    public class DocumentTotalsFAC
    {
        private SAFT_PT saft;

        private Double TaxPayable;
        private Double NetTotal;
        private Double GrossTotal;
        private CurrencyFAC Currency;
        private SettlementFAC Settlement;

        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public DocumentTotalsFAC(SAFT_PT saft)
        {
            this.saft = saft;
            TaxPayable = 0;
            NetTotal = 0;
            GrossTotal = 0;
            // Pagamento is therefore not null on a fresh instance, unlike Moeda.
            Settlement = new SettlementFAC(saft);
        }

        public DocumentTotalsFAC(XmlNode doctot, SAFT_PT saft)
            :
            this(saft)
        {
            // Only an element named exactly DocumentTotals is accepted; others throw XmlException.
            if (doctot.Name == "DocumentTotals")
            {
                Belsavo.SAFT.PreencherNode(doctot, this, true);
            }
            else
                throw new XmlException("Nodulo DocumentTotals Fornecido não é válido. Nome = " + doctot.Name);
        }

        // Get & Sets

        public Double IVA
        {
            get { return TaxPayable; }
            set { TaxPayable = value; }
        }

        /// <summary>
        /// Total maps to the net total, and TotalAPagar below maps to the gross total.
        /// </summary>
        public Double Total
        {
            get { return NetTotal; }
            set { NetTotal = value; }
        }

        public Double TotalAPagar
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
            // Formats the gross total with the current culture; for example, 12.5 becomes "12,5"
            // under a comma-decimal culture.
            return GrossTotal.ToString();
        }
    }
}
