using System;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Linha de um Movimento
    /// </summary>
    public class Line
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
        /// Número da Linha
        /// </summary>
        private string RecordID;

        /// <summary>
        /// Número de conta que representa a conta de Débito/Crédito
        /// </summary>
        private POC AccountID;

        /// <summary>
        /// ID de Origem do Documento
        /// </summary>
        private string SourceDocumentID;

        /// <summary>
        /// Data de Lançamento do Movimento
        /// </summary>
        private DateTime SystemEntryDate;

        /// <summary>
        /// Descrição do Movimento
        /// </summary>
        private string Description;

        /// <summary>
        /// Montante a Débito
        /// </summary>
        private string DebitAmount;

        /// <summary>
        /// Montante a Crédito
        /// </summary>
        private string CreditAmount;

        /// <summary>
        /// Construtor para a Linha
        /// </summary>
        /// <param name="saft">Ficheiro Saft Original</param>
        public Line(SAFT_PT saft)
        {
            this.saft = saft;
            // CreditAmount starts as "00" and DebitAmount as "0"; both parse to zero in
            // CalcularTotais, so a line with no amounts adds nothing to the totals.
            CreditAmount = "00";
            DebitAmount = "0";
            Description = "";
            RecordID = "";
            SourceDocumentID = "";

        }
        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="linha">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Line(XmlNode linha, SAFT_PT saft)
            : this(saft)
        {
            // Only a Line element is accepted; any other name throws.
            if (linha.Name == "Line")
            {
                Belsavo.SAFT.PreencherNode(linha, this, false);
                // The account is looked up by its code in the chart of accounts.
                if (linha["AccountID"] != null) AccountID = saft.Ficheiros.PlanoDeContas.Find(p => p.CodigoDaConta == linha["AccountID"].InnerText);
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha.Name);
        }

        /// <summary>
        /// Construtor de Line a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Line(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // The account is resolved by matching the row's GeneralLedgerID to POC.ID in the
            // already loaded chart of accounts. When no account matches, ContaDoMovimento stays
            // null. The cast requires the column to hold an int, so a DBNull value throws.
            Belsavo.SAFT.PreencherNode(linha, this, false);

            // Needs saft.Ficheiros loaded first, with a non-null chart of accounts, or this loop
            // throws.
            foreach (POC conta in this.saft.Ficheiros.PlanoDeContas)
            {
                if (conta.ID == (int)linha["GeneralLedgerID"])
                {
                    AccountID = conta;
                    break;
                }
            }
        }

        /// <summary>
        /// Número da Linha
        /// </summary>
        public string NumeroDaLinha
        {
            get { return RecordID; }
            set { RecordID = value; }
        }

        /// <summary>
        /// Número de conta que representa a conta de Débito/Crédito
        /// </summary>
        public POC ContaDoMovimento
        {
            get { return AccountID; }
            set { AccountID = value; }
        }

        /// <summary>
        /// ID de Origem do Documento
        /// </summary>
        public string Documento
        {
            get { return SourceDocumentID; }
            set { SourceDocumentID = value; }
        }

        /// <summary>
        /// Data de Lançamento do Movimento
        /// </summary>
        public string Data
        {
            // Round-trips through text: the setter accepts anything DateTime.Parse understands in
            // the current culture and the getter always returns ISO form, for example
            // "2012-03-05T14:30:00".
            get { return SystemEntryDate.ToString("yyyy-MM-ddTHH:mm:ss"); }
            set { SystemEntryDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Descrição do Movimento
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Montante a Débito
        /// </summary>
        public string Débito
        {
            get { return DebitAmount; }
            set { DebitAmount = value; }
        }

        /// <summary>
        /// Montante a Crédito
        /// </summary>
        public string Crédito
        {
            get { return CreditAmount; }
            set { CreditAmount = value; }
        }
      
        public override string ToString()
        {
            return RecordID;
        }       
        
    }
}
