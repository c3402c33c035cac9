using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Product from the master files; ToString returns the product code.
    /// </summary>
    public class Produto
    {
        private SAFT_PT saft;
        internal int ID;
        /// <summary>
        /// Tipo de Produto
        /// </summary>
        private string ProductType;
        private string ProductCode;
        private string ProductGroup;
        private string ProductDescription;
        private string ProductNumberCode;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }
        /// <summary>
        /// Construtor para a classe produto
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft original</param>
        public Produto(SAFT_PT saft)
        {
            this.saft = saft;
            ID = 0;
            ProductCode = "";
            ProductDescription = "";
            ProductGroup = "";
            ProductNumberCode = "";
            // Type defaults to "P" when the source gives none.
            ProductType = "P";
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="prod">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Produto(XmlNode prod, SAFT_PT saft)
            : this(saft)
        {
            // Only a Product element is accepted; note this XML path passes true to PreencherNode
            // while the DataRow path passes false.
            if (prod.Name == "Product")
            {
                Belsavo.SAFT.PreencherNode(prod, this, true);
            }
            else
                throw new XmlException("Nodulo Product Fornecido não é válido. Nome = " + prod.Name);
        }

        /// <summary>
        /// Construtor de Produto a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Produto(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            Belsavo.SAFT.PreencherNode(linha, this, false);
        }

        /// <summary>
        /// Tipo de Produto
        /// </summary>
        public string TipoDeProduto
        {
            get { return ProductType; }
            set { ProductType = value; }
        }

        public string CodigoDoProduto
        {
            get { return ProductCode; }
            set { ProductCode = value; }
        }

        public string GrupoDeProdutos
        {
            get { return ProductGroup; }
            set { ProductGroup = value; }
        }

        public string Descrição
        {
            get { return ProductDescription; }
            set { ProductDescription = value; }
        }

        public string CodigoDoNumeroDeProduto
        {
            get { return ProductNumberCode; }
            set { ProductNumberCode = value; }
        }       
        /// <summary>
        /// Shows the product code in lists bound to this object.
        /// </summary>
        public override string ToString()
        {
            return ProductCode;
        }

    }
}
