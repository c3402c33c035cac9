/*
 * Holds the settlement discount, amount and date, plus payment terms and mechanism, for one
 * SAFT_PT file. It is built empty, or from an element named Settlement through
 * Belsavo.SAFT.PreencherNode after the defaults are set. The date is stored as DateTime and
 * exchanged as yyyy-MM-dd text.
 */
using System;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    public class SettlementFAC
    {
        private SAFT_PT saft;

        private String SettlementDiscount;
        private Double SettlementAmount;
        private DateTime SettlementDate;
        private String PaymentTerms;
        private String PaymentMechanism;

        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public SettlementFAC(SAFT_PT saft)
        {
            this.saft = saft;

            // PaymentMechanism and SettlementDate are not set here, so ModoDePagamento returns
            // null and Data returns "0001-01-01" until they are assigned.
            SettlementAmount = 0;
            SettlementDiscount = "";
            PaymentTerms = "";
            
        }

        public SettlementFAC(XmlNode desc, SAFT_PT saft)
            :
            this(saft)
        {
            // Exact, case-sensitive name match; any other name throws XmlException naming the
            // node.
            if (desc.Name == "Settlement")
            {
                Belsavo.SAFT.PreencherNode(desc, this, false);
            }
            else
                throw new XmlException("Nodulo Settlement Fornecido não é válido. Nome = " + desc.Name);
        }

        // Get & Sets

        public String DescriçãoDoDesconto
        {
            get { return SettlementDiscount; }
            set { SettlementDiscount = value; }
        }

        public Double Desconto
        {
            get { return SettlementAmount; }
            set { SettlementAmount = value; }
        }

        public String Data
        {
            // DateTime.Parse follows the current culture and throws on null or unparsable text;
            // the getter drops the time part, so "2020-03-05 14:00" reads back as "2020-03-05".
            set { SettlementDate = DateTime.Parse(value); }
            get { return SettlementDate.ToString("yyyy-MM-dd"); }
        }

        public String TermosPagamento
        {
            get { return PaymentTerms; }
            set { PaymentTerms = value; }
        }

        public String ModoDePagamento
        {
            get { return PaymentMechanism; }
            set { PaymentMechanism = value; }
        }

        public override string ToString()
        {
            // Shows the discount amount, formatted with the current culture.
            return SettlementAmount.ToString();
        }
    }
}
