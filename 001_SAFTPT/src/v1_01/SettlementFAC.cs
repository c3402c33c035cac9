/*
 * Holds a document's settlement: a discount description, a discount amount, a date, payment terms
 * and a payment mechanism. The base constructor sets the amount to 0 and the description and terms
 * to "". The XML constructor accepts only a node named "Settlement" and hands it, with this
 * object, to Belsavo.SAFT.PreencherNode. The three text setters pass their values through
 * Validacoes.SAFTPTtextTypeMandatory.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;


namespace SAFT_PT.v1_01
{
    public class SettlementFAC
    {

        private SAFT_PT saft;
        private String SettlementDiscount;
        private Double SettlementAmount; 
        private DateTime SettlementDate;
        private String PaymentTerms; 
        private String PaymentMechanism;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
        /// <summary>
        /// Costrutor da classe SettlementFAC
        /// </summary>
        public SettlementFAC(SAFT_PT saft)
        {
            this.saft=saft;
            SettlementAmount = 0;
            SettlementDiscount = "";
            // PaymentMechanism is left null, and SettlementDate stays at DateTime.MinValue, which
            // Data reports as "0001-01-01".
            PaymentTerms = "";
        }

        /// <summary>
        /// Costrutor da classe SettlementFAC a partir de um nodo XmlNode
        /// </summary>
        /// <param name="desc">Nodo Settlement</param>
        public SettlementFAC(XmlNode desc,SAFT_PT saft)
            : this(saft)
        {
            if (desc.Name != "Settlement")
                throw new XmlException("Nodulo Settlement Fornecido não é válido. Nome = " + desc.Name);
            else
                Belsavo.SAFT.PreencherNode(desc, this,false);
        }


        public String DescriçãoDoDesconto
        {
            get { return SettlementDiscount; }
            // Here and in the setters below, 30, 100 and 2 are the first argument passed to
            // Validacoes.SAFTPTtextTypeMandatory for each field, with "" as the third.
            set { SettlementDiscount = Validacoes.SAFTPTtextTypeMandatory(30, value, ""); }
        }

        public Double Desconto
        {
            get { return SettlementAmount; }
            set { SettlementAmount = value; }
        }

        public String Data
        {
            get { return SettlementDate.ToString("yyyy-MM-dd"); }
            // DateTime.Parse reads the text with the current culture and throws FormatException on
            // text it cannot read. The getter always writes year-month-day.
            set { SettlementDate = DateTime.Parse(value); }
        }

        public String TermosPagamento
        {
            get { return PaymentTerms; }
            set { PaymentTerms = Validacoes.SAFTPTtextTypeMandatory(100, value, ""); }
        }

        public String ModoDePagamento
        {
            get { return PaymentMechanism; }
            set { PaymentMechanism = Validacoes.SAFTPTtextTypeMandatory(2, value, ""); }
        }

        public override string ToString()
        {
            return SettlementAmount.ToString() ;
        }
    }
}
