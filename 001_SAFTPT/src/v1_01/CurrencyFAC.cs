/*
 * Holds one document's currency data: a code, an amount and an exchange rate, tied to the owning
 * SAFT_PT file. An object is built either with defaults or from an XML node named "Currency"; the
 * name is checked before the node and this object are passed to Belsavo.SAFT.PreencherNode.
 */
using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;


namespace SAFT_PT.v1_01
{
    public class CurrencyFAC
    {

        private SAFT_PT saft;
        private String CurrencyCode; 
        private Double CurrencyAmount; 
        private Double ExchangeRate;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Costrutor da classe CurrencyFAC
        /// </summary>
        public CurrencyFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // The code defaults to "EUR" and the rate and amount to 0, so an object not filled
            // from XML reports "EUR".
            CurrencyCode = "EUR";
            ExchangeRate = 0;
            CurrencyAmount = 0;
        }

        /// <summary>
        /// Costrutor da classe CurrencyFAC a partir de um nodo XmlNode
        /// </summary>
        public CurrencyFAC(XmlNode moeda, SAFT_PT saft)
            : this(saft)
        {
            if (moeda.Name != "Currency")
                throw new XmlException("Nodulo Currency Fornecido não é válido. Nome = " + moeda.Name);
            else
                Belsavo.SAFT.PreencherNode(moeda, this,false);
        }


        public String CodigoDaMoeda
        {
            get { return CurrencyCode; }
            // Every assignment goes through Validacoes.SAFTPTtextTypeMandatory with 3 and "EUR" as
            // its other arguments; "EUR" is the same value the constructor uses.
            set { CurrencyCode = Validacoes.SAFTPTtextTypeMandatory(3, value, "EUR"); }
        }

        public Double Valor
        {
            get { return CurrencyAmount; }
            set { CurrencyAmount = value; }
        }

        public Double TaxaCambio
        {
            get { return ExchangeRate; }
            set { ExchangeRate = value; }
        }

        public override string ToString()
        {
            return CurrencyCode;
        }
    }
}
