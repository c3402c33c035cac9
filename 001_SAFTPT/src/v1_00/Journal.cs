using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Identificação do Diário 
    /// (Listagem de todas as Transactions que ocorreram sob um lote temporal especificado).
    /// </summary>
    public class Journal
    {
        /// <summary>
        /// Referẽncia ao Ficheiro Saft original
        /// </summary>
        private SAFT_PT saft;
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
        /// <summary>
        /// Número de Diário
        /// </summary>
        private string JournalID;

        /// <summary>
        /// Descrição do Jornal
        /// </summary>
        private string Description;

        /// <summary>
        /// Transacções contidas neste diário
        /// </summary>
        private List<Transaction> Transaction;

        /// <summary>
        /// Cosntrutor da Classe
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft original</param>
        public Journal(SAFT_PT saft)
        {
            this.saft = saft;
            JournalID = "";
            Description = "";
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="jornal">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Journal(XmlNode jornal, SAFT_PT saft)
            : this(saft)
        {
            // Fields are filled first, then each Transaction child is added in document order; a
            // journal with no transactions keeps a null list.
            if (jornal.Name == "Journal")
            {
                Belsavo.SAFT.PreencherNode(jornal, this, false);
                foreach (XmlNode item in jornal.ChildNodes)
                {
                    if (item.Name == "Transaction")
                    {
                        if (Transaction == null)
                        {
                            Transaction = new List<Transaction>();
                        }
                        Transaction.Add(new Transaction(item, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo Journal Fornecido não é válido. Nome = " + jornal.Name);
        }

        /// <summary>
        /// Construtor do diario a partir dos dados do ficheiro
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Journal(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
            // Transactions are read from the static dadosSAFT set, not from the row's own DataSet,
            // filtered by this journal's ID column, so that set must be assigned before this runs.
            DataRow[] transac = SAFT_PT.dadosSAFT.Tables["Transaction"].Select("JournalID = " + linha["ID"].ToString());
            // The list is created only when matches exist, so an empty journal keeps Transacções
            // null, which CalcularTotais does not guard against.
            if (transac.Length > 0 && Transaction == null)
            {
                Transaction = new List<Transaction>();
            }
            for (int i = 0; i < transac.Length; i++)
            {
                Transaction temp = new Transaction(transac[i], saft);
                Transaction.Add(temp);
            }
        }

        /// <summary>
        /// Identificação do Diário.
        /// </summary>
        public string Numero
        {
            get { return JournalID; }
            set { JournalID = value; }
        }

        /// <summary>
        /// Descrição do Jornal
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Transacções contidas neste diário
        /// </summary>
        public List<Transaction> Transacções
        {
            get { return Transaction; }
            set { Transaction = value; }
        }
      
        /// <summary>
        /// Shows the journal number in lists bound to this object.
        /// </summary>
        public override string ToString()
        {
            return JournalID;
        }

    }
}
