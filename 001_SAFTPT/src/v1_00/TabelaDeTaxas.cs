using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Belsavo;
using System.Data;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Codificação do Tipo de taxa
    /// </summary>
    public class TabelaDeTaxas
    {
        private SAFT_PT saft;

        /// <summary>
        /// Lista de Taxas
        /// </summary>
        private List<TiposDeTaxas> TaxType;

        /// <summary>
        /// Referẽncia ao Ficheiro Saft original
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Construtor para a Classe TabelaDeTaxas
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft original</param>
        public TabelaDeTaxas(SAFT_PT saft)
        {
            // The tax type list always exists, so an empty table gives an empty list, not null.
            TaxType = new List<TiposDeTaxas>();
            this.saft = saft;
        }
        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="taxas">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public TabelaDeTaxas(XmlNode taxas, SAFT_PT saft)
            : this(saft)
        {
            // Only TaxType children are read; other elements are skipped.
            if (taxas.Name == "TaxTable")
            {
                foreach (XmlNode item in taxas.ChildNodes)
                {
                    if (item.Name == "TaxType")
                    {
                        TaxType.Add(new TiposDeTaxas(item, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo TaxTable Fornecido não é válido. Nome = " + taxas.Name);
        }

        /// <summary>
        /// Contrutor de TabelaDeTaxas a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public TabelaDeTaxas(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Tax types come from the static dadosSAFT set, filtered by this table's ID column;
            // TaxTableID must be numeric for the filter expression to work.
            DataRow[] taxas = SAFT_PT.dadosSAFT.Tables["TaxType"].Select("TaxTableID = " + linha["ID"].ToString());

            for (int i = 0; i < taxas.Length; i++)
            {
                TaxType.Add(new TiposDeTaxas(taxas[i], saft));
            }
        }

        /// <summary>
        /// Never null unless a caller assigns null.
        /// </summary>
        public List<TiposDeTaxas> TipoDeTaxa
        {
            get { return TaxType; }
            set { TaxType = value; }
        }
    }
}
