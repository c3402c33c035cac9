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
        /// Construtor privado que cria as listas de clientes e fornecedores
        /// e guarda a referência ao ficheiro SAFT
        /// </summary>
        /// <param name="saft">Referência para o ficheiro SAFT original</param>
        private MasterFiles(SAFT_PT saft)
        {
            Customer = new List<Cliente>();
            Supplier = new List<Fornecedor>();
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
            // comment nodes, is ignored. Customer and Supplier lists always exist, while
            // GeneralLedger, TaxTable and Product lists stay null when the node has no such child.
            foreach (XmlNode item in masterFiles.ChildNodes)
            {
                if (item.Name == "GeneralLedger")
                {
                    if (GeneralLedger == null)
                        GeneralLedger = new List<POC>();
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
                    if (TaxTable == null)
                        TaxTable = new List<TabelaDeTaxas>();
                    TaxTable.Add(new TabelaDeTaxas(item, saft));
                }
                if (item.Name == "Product")
                {
                    if (Product == null)
                        Product = new List<Produto>();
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

            // The account list is created only when rows exist, so an empty table leaves
            // PlanoDeContas null, unlike the customer and supplier lists which are empty but never
            // null.
            tempDados = dados.Tables["GeneralLedger"];
            if (tempDados.Rows.Count > 0 && GeneralLedger == null)
                GeneralLedger = new List<POC>();
            for (int i = 0; i < tempDados.Rows.Count; i++)
            {
                POC temp = new POC(tempDados.Rows[i], saft);
                GeneralLedger.Add(temp);
            }
            // Same rule as the accounts: no product rows leaves Produtos null.
            tempDados = dados.Tables["Product"];
            if (tempDados.Rows.Count > 0 && Product == null)
                Product = new List<Produto>();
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

            // Same rule: no tax table rows leaves Taxas null. Each TabelaDeTaxas reads its tax
            // types from the shared dadosSAFT set, not from this one.
            tempDados = dados.Tables["TaxTable"];
            if (tempDados.Rows.Count > 0 && this.TaxTable == null)
                TaxTable = new List<TabelaDeTaxas>();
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
            // May return null when the source had no accounts; callers such as Line iterate it
            // without a check.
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
            // May return null when the source had no tax tables.
            get { return TaxTable; }
            set { TaxTable = value; }
        }

        /// <summary>
        /// Lista de produtos
        /// </summary>
        public List<Produto> Produtos
        {
            // May return null when the source had no products.
            get { return Product; }
            set { Product = value; }
        }
    }
}
