using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Movimento de contabilidade
    /// </summary>
    public class Transaction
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
        /// Internal key matched against a DataRow ID when rows are loaded.
        /// </summary>
        internal int ID = 0;

        /// <summary>
        /// Nº do Movimento
        /// </summary>
        private string TransactionID;

        /// <summary>
        /// Número de período, como indicado na inicialização do ficheiro SAF-T(PT). 
        /// Este número reporta ao sistema operativo.
        /// </summary>
        private string Period;

        /// <summary>
        /// Data de Transacção do Movimento
        /// </summary>
        private DateTime TransactionDate;

        /// <summary>
        /// Nome do Utilizado que efectuou o Movimento
        /// </summary>
        private string SourceID;

        /// <summary>
        /// Descrição do Movimento
        /// </summary>
        private string Description;

        /// <summary>
        /// Data de Lançamento do Movimento
        /// </summary>
        private DateTime GLPostingDate;

        /// <summary>
        /// Referência do Cliente a que o movimento pertence, caso seja necessário.
        /// </summary>
        private Cliente CustomerID;

        /// <summary>
        /// Referência do Fornecedor a que o movimento pertence, caso seja necessário.
        /// </summary>
        private Fornecedor SupplierID;

        /// <summary>
        /// Listagem de Linhas do Movimento
        /// </summary>
        private List<Line> Line;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft original</param>
        public Transaction(SAFT_PT saft)
        {
            this.saft = saft;
            TransactionID = "";
            SourceID = "";
            Period = "";
            Description = "";
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="trans">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Transaction(XmlNode trans, SAFT_PT saft)
            : this(saft)
        {
            if (trans.Name == "Transaction")
            {
                // Fields are filled first, then each Line child is added in order; a transaction
                // with no lines keeps Linhas null.
                Belsavo.SAFT.PreencherNode(trans, this, false);
                foreach (XmlNode item in trans.ChildNodes)
                {
                    if (item.Name == "Line")
                    {
                        if (Line == null)
                        {
                            Line = new List<Line>();
                        }
                        Line.Add(new Line(item, saft));
                    }
                    // Customer and supplier are looked up by their codes in the master files.
                    if (item.Name == "CustomerID") CustomerID = saft.Ficheiros.Clientes.Find(c => c.NumeroDeCliente == item.InnerText);
                    if (item.Name == "SupplierID") SupplierID = saft.Ficheiros.Fornecedores.Find(f => f.NumeroDeFornecedor == item.InnerText);
                }
            }
            else
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + trans.Name);
        }

        /// <summary>
        /// Construtor de Transaction a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Transaction(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Customer and supplier are resolved by matching row columns to the loaded master file
            // IDs, so MasterFiles must be loaded first. The column is read as "CustumerID" as
            // spelled; a DBNull value matches no ID, and no match leaves the reference null.
            Belsavo.SAFT.PreencherNode(linha, this, false);

            foreach (Cliente cli in this.saft.Ficheiros.Clientes)
            {
                if (cli.ID.Equals(linha["CustumerID"]))
                {
                    CustomerID = cli;
                    break;
                }
            }

            foreach (Fornecedor fo in this.saft.Ficheiros.Fornecedores)
            {
                if (fo.ID.Equals(linha["SupplierID"]))
                {
                    SupplierID = fo;
                    break;
                }
            }

            // Lines come from the static dadosSAFT set filtered by this transaction's ID; each
            // Line then resolves its account from the chart of accounts.
            DataRow[] linhas = SAFT_PT.dadosSAFT.Tables["Line"].Select("TransactionID = " + linha["ID"].ToString());
            // No matching lines leaves Linhas null, which CalcularTotais iterates without a check.
            if (linhas.Length > 0 && Line == null)
            {
                Line = new List<Line>();
            }
            for (int i = 0; i < linhas.Length; i++)
            {
                Line.Add(new Line(linhas[i], saft));

            }
        }

        /// <summary>
        /// Nº do Movimento
        /// </summary>
        public string NumeroDoMovimento
        {
            get { return TransactionID; }
            set { TransactionID = value; }
        }

        /// <summary>
        /// Número de período, como indicado na inicialização do ficheiro SAF-T(PT). 
        /// Este número reporta ao sistema operativo.
        /// </summary>
        public string Periodo
        {
            get { return Period; }
            set { Period = value; }
        }

        /// <summary>
        /// Data de Transacção do Movimento
        /// </summary>
        public string Data
        {
            // Only the date is kept on output, for example "2012-03-05"; any time given to the
            // setter is dropped in the getter.
            get { return TransactionDate.ToString("yyyy-MM-dd"); }
            set { TransactionDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Nome do utilizador
        /// </summary>
        public string Utilizador
        {
            get { return SourceID; }
            set { SourceID = value; }
        }

        /// <summary>
        /// Descrição da Transacção
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        ///  Data de Lançamento do Movimento
        /// </summary>
        public string DataCompleta
        {
            // Same format as Data: the time of the posting date is not returned.
            get { return GLPostingDate.ToString("yyyy-MM-dd"); }
            set { GLPostingDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Referência do Cliente a que o movimento pertence, caso seja necessário.
        /// </summary>
        public Cliente Cliente
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }

        /// <summary>
        /// Referência do Fornecedor a que o movimento pertence, caso seja necessário.
        /// </summary>
        public Fornecedor Fornecedor
        {
            get { return SupplierID; }
            set { SupplierID = value; }
        }

        /// <summary>
        /// Listagem de Linhas do Movimento
        /// </summary>
        public List<Line> Linhas
        {
            get { return Line; }
            set { Line = value; }
        }
        
        public override string ToString()
        {
            return TransactionID;
        }
        
    }
}
