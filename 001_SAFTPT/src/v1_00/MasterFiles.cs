using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Ficheiros Mestres de dados
    /// </summary>
    public class MasterFiles
    {
        private SAFT_PT saft;
        /// <summary>
        /// Referência ao ficheiro saft original
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Plano de Contas 
        /// </summary>
        private List<POC> GeneralLedger;

        /// <summary>
        /// Lista de clientes
        /// </summary>
        private List<Cliente> Customer;

        /// <summary>
        /// Lista de fornecedores
        /// </summary>
        private List<Fornecedor> Supplier;

        /// <summary>
        /// Tabelas de Taxas
        /// </summary>
        private List<TabelaDeTaxas> TaxTable;

        /// <summary>
        /// Listagem de Produtos
        /// </summary>
        private List<Produto> Product;
        /// <summary>
        /// Construtor privado que cria as listas vazias
        /// e guarda a referência ao ficheiro SAFT
        /// </summary>
        /// <param name="saft">Referência para o ficheiro SAFT original</param>
        private MasterFiles(SAFT_PT saft)
        {
            GeneralLedger = new List<POC>();
            Customer = new List<Cliente>();
            Supplier = new List<Fornecedor>();
            TaxTable = new List<TabelaDeTaxas>();
            Product = new List<Produto>();
            this.saft = saft;
        }

        /// <summary>
        /// Construtor para os MasterFiles, a partir do node MasterFiles
        /// no ficheiro SAFT
        /// </summary>
        /// <param name="masterFiles">o node original, por exemplo, do ficheiro</param>
        /// <param name="saft">Referência para o ficheiro SAFT original</param>
        public MasterFiles(XmlNode masterFiles, SAFT_PT saft)
            : this(saft)
        {
            // Child nodes are matched by exact element name; any other element, including text or
            // comment nodes, is ignored. Every list already exists, though it may stay empty.
            foreach (XmlNode item in masterFiles.ChildNodes)
            {
                if (item.Name == "GeneralLedger")
                {
                    GeneralLedger.Add(new POC(item, saft));
                }
                if (item.Name == "Customer")
                {
                    Customer.Add(new Cliente(item, saft));
                }
                if (item.Name == "Supplier")
                {
                    Supplier.Add(new Fornecedor(item, saft));
                }
                if (item.Name == "TaxTable")
                {
                    TaxTable.Add(new TabelaDeTaxas(item, saft));
                }
                if (item.Name == "Product")
                {
                    Product.Add(new Produto(item, saft));
                }

            }
        }
        /// <summary>
        /// Construtor de MasterFiles a partir dos dados do ficheiro original
        /// </summary>
        /// <param name="dados">Um dataset com os dados já descodificados</param>
        /// <param name="saft">Referência para o ficheiro Saft original</param>
        public MasterFiles(DataSet dados, SAFT_PT saft)
            : this(saft)
        {
            // The DataSet must hold all five tables named below; a missing table gives a null and
            // the Count access throws. Customers and suppliers are loaded before transactions look
            // them up by ID, so this constructor must finish before any Transaction is built from
            // rows.
            DataTable tempDados = dados.Tables["Customer"];

            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                Cliente temp = new Cliente(tempDados.Rows[i], saft);
                Customer.Add(temp);
            }

            tempDados = dados.Tables["GeneralLedger"];
            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                POC temp = new POC(tempDados.Rows[i], saft);
                GeneralLedger.Add(temp);
            }
            tempDados = dados.Tables["Product"];
            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                Produto temp = new Produto(tempDados.Rows[i], saft);
                Product.Add(temp);
            }
            tempDados = dados.Tables["Supplier"];
            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                Fornecedor temp = new Fornecedor(tempDados.Rows[i], saft);
                Supplier.Add(temp);
            }

            // Each TabelaDeTaxas reads its tax types from the shared dadosSAFT set, not from
            // this one.
            tempDados = dados.Tables["TaxTable"];
            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                TabelaDeTaxas temp = new TabelaDeTaxas(tempDados.Rows[i], saft);
                TaxTable.Add(temp);
            }
        }
        /// <summary>
        /// Plano de Contas
        /// </summary>
        public List<POC> PlanoDeContas
        {
            get { return GeneralLedger; }
            set { GeneralLedger = value; }
        }

        /// <summary>
        /// Lista de Clientes
        /// </summary>
        public List<Cliente> Clientes
        {
            get { return Customer; }
            set { Customer = value; }
        }

        /// <summary>
        /// Lista de fornecedores
        /// </summary>
        public List<Fornecedor> Fornecedores
        {
            get { return Supplier; }
            set { Supplier = value; }
        }

        /// <summary>
        /// Lista de tabelas de Taxas
        /// </summary>
        public List<TabelaDeTaxas> Taxas
        {
            get { return TaxTable; }
            set { TaxTable = value; }
        }

        /// <summary>
        /// Lista de produtos
        /// </summary>
        public List<Produto> Produtos
        {
            get { return Product; }
            set { Product = value; }
        }
    }
}
