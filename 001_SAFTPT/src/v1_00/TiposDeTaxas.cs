using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using Belsavo;
using System.Data;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Classe que representa a TaxTable
    /// </summary>
    public class TiposDeTaxas
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; // referencia ao facheiro SAFT
        private string Description; //Descrição da tabela da taxa

        private List<DetalhesTipoTaxa> TaxCodeDetails; //Lista de detalhes por tipo de taxa
        #endregion

        #region Propriedades de Acesso

        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de TiposDeTaxas pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        #endregion

        /// <summary>
        /// Construtor que inicializa a picheiro SAFT de onde foi criado
        /// </summary>
        public TiposDeTaxas(SAFT_PT saft)
        {
            // The list starts out empty, so Detalhes is never null after construction unless a
            // caller assigns null.
            TaxCodeDetails=new List<DetalhesTipoTaxa>();

            this.saft = saft;
            this.Description = "";
        }

        /// <summary>
        /// Inicializa a instância da classe TiposDeTaxas com os dados indicados no nodulo 
        /// TaxType mais proximo apontado por tipotaxas.
        /// <param name="tipotaxas">Um nódulo do tipo TaxType</param>
        /// </summary>
        public TiposDeTaxas(XmlNode tipotaxas, SAFT_PT saft):this(saft)
        {
            // Only a node named exactly TaxType is accepted. Any other name throws XmlException
            // before any field is filled.
            if (tipotaxas.Name == "TaxType")
            {
                // Simple fields are copied from the node before the TaxCodeDetails children are
                // walked. Each child becomes its own DetalhesTipoTaxa, so the same XML element
                // name appears many times under one TaxType.
                SAFT.PreencherNode(tipotaxas, this, false);
                foreach (XmlNode tc in tipotaxas.ChildNodes )
                {
                    if (tc.Name == "TaxCodeDetails")
                    {
                        // The list already exists from the chained constructor. This check only
                        // matters if something between construction and here sets Detalhes to
                        // null.
                        if (TaxCodeDetails == null)
                        {
                            TaxCodeDetails = new List<DetalhesTipoTaxa>();
                        }

                        TaxCodeDetails.Add(new DetalhesTipoTaxa(tc, saft));
                    }
                }
            }
            else
                throw new XmlException("Nodulo tipotaxas Fornecido não é válido. Nome = " + tipotaxas.Name);
        }

        /// <summary>
        /// Inicializa a instância da classe TiposDeTaxas com os dados indincados na DataRow linha
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public TiposDeTaxas(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);

            // Child rows are found by filtering the shared TaxCodeDetails table on TaxTypeID. The
            // row's ID is concatenated into the filter without quotes, so it must be a numeric
            // value.
            DataRow[] tcs = SAFT_PT.dadosSAFT.Tables["TaxCodeDetails"].Select("TaxTypeID = "+linha["ID"].ToString());
            for (int i = 0; i < tcs.Length; i++)
            {
                TaxCodeDetails.Add(new DetalhesTipoTaxa(tcs[i], saft));
            }
            
        }

        #region Propriedades
           
        /// <summary>
        /// Descrição da tabela de taxas
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Lista de detalhes das taxas aplicadas
        /// </summary>
        public List<DetalhesTipoTaxa> Detalhes
        {
            get { return TaxCodeDetails; }
            set { TaxCodeDetails = value; }
        }

        #endregion

        /// <summary>
        /// Retorna a Descrição em formato de texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Descrição;
        }
    }

    /// <summary>
    /// Classe que representa a TaxCodeDetails
    /// </summary>
    public class DetalhesTipoTaxa
    {
        #region Variáveis - Class member variables (internal representation of the XML record)
        private SAFT_PT saft; //referencia ao ficheiro SAFT

        private string TaxCode;//Código da tabela de taxas
        private string Description;//Descrição da tabela de taxas
        private string TaxPercentage;//Percentagem da Taxa
        #endregion

        #region Propriedades de Acesso
        /// <summary>
        /// Acesso ao ficheiro SAFT a que esta instancia de DetalhesTipoTaxa pertence
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }        
        #endregion
        /// <summary>
        /// Compunete que inicializa a instância e DetalhesTipoTaxa instanciada a partir do ficheiro SAFT por defeito.
        /// </summary>
        public DetalhesTipoTaxa(SAFT_PT saft)
        {
            this.saft = saft;

            this.Description = "";
            this.TaxCode = "";
            // The percentage is kept as text and defaults to "0". A record with no TaxPercentage
            // field therefore reads as a zero rate rather than null.
            this.TaxPercentage = "0";
        }
        /// <summary>
        /// Inicializa a instância da classe DetalhesTipoTaxa com os dados indincados no nodulo 
        /// TaxCodeDetail mais próximo apontado por de_taxa e a instância do ficheiro SAFT
        /// </summary>
        /// <param name="de_taxa">Um nódulo do tipo TaxCodeDetail</param>
        /// <param name="saft">A instância do ficheiro SAFT onde o nodulo vai ser incorporado</param>
        public DetalhesTipoTaxa(XmlNode de_taxa, SAFT_PT saft):this(saft)
        {
            // The element expected here is TaxCodeDetails, plural, which matches the child name
            // that TiposDeTaxas looks for. Any other name throws XmlException.
            if (de_taxa.Name == "TaxCodeDetails")
            {
                SAFT.PreencherNode(de_taxa, this, false);
            }
            else
                throw new XmlException("Nodulo DetalhesTipoTaxa Fornecido não é válido. Nome = " + de_taxa.Name);
        }
        /// <summary>
        /// Inicializa a instância da classe DetalhesTipoTaxa com os dados indincados na DataRow linha
        /// </summary>
        /// <param name="linha"></param>
        /// <param name="saft"></param>
        public DetalhesTipoTaxa(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            SAFT.PreencherNode(linha, this, false);
        }

        #region Propriedades

        /// <summary>
        /// Código da tabela de taxas
        /// </summary>
        public string CodigoTaxa
        {
            get { return TaxCode; }
            set { TaxCode = value; }
        }

        /// <summary>
        /// Descrição da tabela de taxas
        /// </summary>
        public string Descrição
        {
            get { return Description; }
            set { Description = value; }
        }

        /// <summary>
        /// Percentagem da taxa
        /// </summary>
        public string PerCentagem
        {
            get { return TaxPercentage; }
            set { TaxPercentage = value; }
        }
        #endregion

        /// <summary>
        /// Mostrar o Código da Taxa no formato de texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return TaxCode;
        }
    }
}
