using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Conta do Plano de Contas
    /// </summary>
    public class POC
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
        /// ID Interno do SIGE
        /// </summary>
        internal int ID;

        /// <summary>
        /// Número que representa a conta
        /// </summary>
        private string AccountID;

        /// <summary>
        /// Descrição da conta
        /// </summary>
        private string AccountDescription;

        /// <summary>
        /// Saldo inicial a débito da conta
        /// </summary>
        private string OpeningDebitBalance;

        /// <summary>
        /// Saldo inicial a crédito da conta
        /// </summary>
        private string OpeningCreditBalance;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft original</param>
        public POC(SAFT_PT saft)
        {
            // Balances start as the string "0" so an account with no opening balance in the source
            // still reads as zero.
            this.saft = saft;
            ID = 0;
            AccountID = "";
            AccountDescription = "";
            OpeningCreditBalance = "0";
            OpeningDebitBalance = "0";
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="generalLedger">O nodulo original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public POC(XmlNode generalLedger, SAFT_PT saft)
            : this(saft)
        {
            // Only a GeneralLedger element is accepted; any other name throws instead of producing
            // an empty account.
            if (generalLedger.Name == "GeneralLedger")
            {
                Belsavo.SAFT.PreencherNode(generalLedger, this, false);
            }
            else
                throw new XmlException("Nodulo GeneralLedger Fornecido não é válido. Nome = " + generalLedger.Name);
        }

        /// <summary>
        /// Construtor de General Ledger a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public POC(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // The row's ID column is what Line matches against when it resolves its account, so it
            // must be filled here.
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        /// <summary>
        /// Número que representa a conta
        /// </summary>
        public string CodigoDaConta
        {
            get { return AccountID; }
            set { AccountID = value; }
        }

        /// <summary>
        /// Descrição da conta
        /// </summary>
        public string DescriçãoDaConta
        {
            get { return AccountDescription; }
            set { AccountDescription = value; }
        }

        /// <summary>
        /// Saldo inicial a débito da conta
        /// </summary>
        public string SaldoDeDébitosInicial
        {
            get { return OpeningDebitBalance; }
            set { OpeningDebitBalance = value; }
        }

        /// <summary>
        /// Saldo inicial a crédito da conta
        /// </summary>
        public string SaldoDeCréditosInicial
        {
            get { return OpeningCreditBalance; }
            set { OpeningCreditBalance = value; }
        }

        /// <summary>
        /// Shows the account code, for example in lists bound to this object.
        /// </summary>
        public override string ToString()
        {
            return AccountID;
        }
    }
}
