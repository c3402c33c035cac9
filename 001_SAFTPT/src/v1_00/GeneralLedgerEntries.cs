using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Dados do Ledger Geral
    /// </summary>
    public class GeneralLedgerEntries
    {
        /// <summary>
        /// Referẽncia ao SAFT Original
        /// </summary>
        private SAFT_PT saft;

        /// <summary>
        /// Número de entradas neste ficheiro
        /// </summary>
        private string NumberOfEntries;

        /// <summary>
        /// Totais a débito
        /// </summary>
        private string TotalDebit;

        /// <summary>
        /// Totais a Crédito
        /// </summary>
        private string TotalCredit;

        /// <summary>
        /// Listagem de Jornais em uso na aplicação
        /// </summary>
        private List<Journal> Journal;
        /// <summary>
        /// Referência ao ficheiro SAFT original
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
        /// <summary>
        /// Construtor para a classe  
        /// </summary>
        /// <param name="saft">Referẽncia ao Saft Original</param>
        private GeneralLedgerEntries(SAFT_PT saft)
        {
            // Totals start as "0". The call here runs while no journals are loaded, so it always
            // yields zero entries and zero amounts.
            this.saft = saft;
            TotalCredit = "0";
            TotalDebit = "0";
            NumberOfEntries = "0";
            CalcularTotais();
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="generalEntries">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public GeneralLedgerEntries(XmlNode generalEntries, SAFT_PT saft)
            : this(saft)
        {
            if (generalEntries.Name == "GeneralLedgerEntries")
            {
                // PreencherNode may fill the totals from the file, but the later CalcularTotais
                // overwrites them with values recomputed from the lines.
                Belsavo.SAFT.PreencherNode(generalEntries, this, false);
                foreach (XmlNode item in generalEntries.ChildNodes)
                {
                    if (item.Name == "Journal")
                    {
                        if (Journal == null)
                        {
                            Journal = new List<Journal>();
                        }
                        Journal.Add(new Journal(item, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo GeneralLedgerEntries Fornecido não é válido. Nome = " + generalEntries.Name);
            // Recomputes after journals load, so the stored totals always reflect the parsed
            // lines, not the file's own figures.
            CalcularTotais();
        }
        /// <summary>
        /// Contrutor Geral Ledger Entries a partir dos dados do ficheiro
        /// </summary>
        /// <param name="dados">Dados do ficheiro Original</param>
        /// <param name="saft">Referẽncia ao OBJECTO SAFT original</param>
        public GeneralLedgerEntries(DataSet dados, SAFT_PT saft)
            : this(saft)
        {
            if (dados.Tables["GeneralLedgerEntries"].Rows.Count > 0)
            {
                // Only the first row of GeneralLedgerEntries is used; when the table is empty no
                // journals are loaded and the totals stay zero.
                DataRow linhaBase = dados.Tables["GeneralLedgerEntries"].Rows[0];

                Belsavo.SAFT.PreencherNode(linhaBase, this, false);
                //Faço a leitura do Journal dos dados presentes:
                DataTable tbJournal = dados.Tables["Journal"];
                if (tbJournal.Rows.Count > 0 && Journal == null)
                {
                    Journal = new List<Journal>();
                }
                for (int i = 0; i < tbJournal.Rows.Count; i++)
                {
                    Journal jtemp = new Journal(tbJournal.Rows[i], saft);
                    Journal.Add(jtemp);
                }
            }
            CalcularTotais();
        }

        /// <summary>
        /// Calcula os totais a débito e crédito para guardar na estrutura
        /// </summary>
        private void CalcularTotais()
        {
            // Counts transactions, not lines. Example: two journals with 3 and 2 transactions give
            // NumberOfEntries "5". Amounts are XML values, parsed with the invariant culture and
            // summed as double. A journal with a null transaction list or a transaction with null
            // lines throws here.
            double cred = 0.0;
            double debt = 0.0;
            int transac = 0;

            if (Journal != null)
            {
                foreach (Journal j in Journal)
                {
                    transac += j.Transacções.Count;
                    foreach (Transaction tr in j.Transacções)
                    {
                        foreach (Line ln in tr.Linhas)
                        {
                            cred += Double.Parse(ln.Crédito, System.Globalization.CultureInfo.InvariantCulture);
                            debt += Double.Parse(ln.Débito, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            NumberOfEntries = transac.ToString();
            // Written with the invariant culture, for example 1234.5 becomes "1234.5".
            TotalCredit = cred.ToString(System.Globalization.CultureInfo.InvariantCulture);
            TotalDebit = debt.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Número de entradas neste ficheiro
        /// </summary>
        public string NumeroDeEntradas
        {
            get { return NumberOfEntries; }
            set { NumberOfEntries = value; }
        }

        /// <summary>
        /// Totais a débito
        /// </summary>
        public string DébitoTotal
        {
            get { return TotalDebit; }
            set { TotalDebit = value; }
        }

        /// <summary>
        /// Totais a Crédito
        /// </summary>
        public string CréditoTotal
        {
            get { return TotalCredit; }
            set { TotalCredit = value; }
        }

        /// <summary>
        /// Listagem de Jornais em uso na aplicação
        /// </summary>
        public List<Journal> Diários
        {
            get { return Journal; }
            set { Journal = value; }
        }
    }
}
