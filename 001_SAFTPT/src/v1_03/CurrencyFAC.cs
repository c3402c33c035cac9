/*
 * Holds a currency code, amount and exchange rate for one SAFT_PT file. It is built empty, or from
 * an element named Currency through Belsavo.SAFT.PreencherNode, which runs after the defaults are
 * set.
 */
using System;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    public class CurrencyFAC
    {
        private SAFT_PT saft;

        private String CurrencyCode;
        private Double CurrencyAmount;
        private String ExchangeRate;

        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public CurrencyFAC(SAFT_PT saft)
        {
            this.saft = saft;
            // Defaults are code "EUR", amount 0 and rate "0"; the rate is kept as text while the
            // amount is a Double.
            CurrencyCode = "EUR";
            CurrencyAmount = 0;
            ExchangeRate = "0";
        }

        public CurrencyFAC(XmlNode moeda, SAFT_PT saft)
            :
            this(saft)
        {
            // Exact, case-sensitive match; any other name throws XmlException.
            if (moeda.Name == "Currency")
            {
                Belsavo.SAFT.PreencherNode(moeda, this, false);
            }
            else
                throw new XmlException("Nodulo Currency Fornecido não é válido. Nome = " + moeda.Name);
        }

        // Get & Sets

        public String CodigoDaMoeda
        {
            get { return CurrencyCode; }
            set { CurrencyCode = value; }
        }

        public Double Valor
        {
            get { return CurrencyAmount; }
            set { CurrencyAmount = value; }
        }

        public String TaxaCambio
        {
            get { return ExchangeRate; }
            set { ExchangeRate = value; }
        }

        public override string ToString()
        {
            // Returns only the code, for example "EUR" on a new instance.
            return CurrencyCode;

        }
    }
}
