/*
 * Represents one invoice line: product, quantity, price, date, references, debit or credit amount,
 * tax and discount, mostly kept as strings. A line read from XML links back to its InvoiceFAC.
 * After Belsavo.SAFT.PreencherNode has run, its product code and description are overwritten from
 * the matching product in the file's product list, when that list exists. The two base
 * constructors set up different fields, and the XML constructor chains to the one that takes an
 * invoice.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_01
{
    public class LineFAC
    {
        private SAFT_PT saft;
        private InvoiceFAC factura;
        private String LineNumber;
        private List<OrderReferencesFAC> OrderReferences;
        private String ProductCode, ProductDescription, Quantity, UnitOfMeasure, UnitPrice; 
        private DateTime TaxPointDate;
        private List<CreditNoteFAC> References;
        private String Description; 
        private String DebitAmount, CreditAmount; 
        private TaxFAC Tax;
        private String TaxExemptionReason; 
        private String SettlementAmount; 

        /// <summary>
        /// Returns the invoice given to the constructor; it is null for lines made with the
        /// constructor that takes only the file.
        /// </summary>
        public InvoiceFAC Invoice
        {
            get { return factura; }
        }


        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Costrutor da classe
        /// </summary>
        public LineFAC(SAFT_PT saft)
        {
            // This constructor creates empty order and reference lists and a new TaxFAC. It leaves
            // the invoice and all text fields null.
            this.saft = saft;            
            OrderReferences = new List<OrderReferencesFAC>();
            References = new List<CreditNoteFAC>();
            Taxa = new TaxFAC(saft);
        }

        /// <summary>
        /// Costrutor da classe
        /// </summary>
        public LineFAC(SAFT_PT saft,InvoiceFAC invoice)
        {
            this.saft = saft;
            // This constructor sets the text fields to "" and both amounts to "0". It leaves the
            // lists, Tax, Description and the exemption reason null.
            this.factura = invoice;
            LineNumber = "";
            Quantity = "";
            UnitOfMeasure = "";
            UnitPrice="";
            ProductCode="";
            ProductDescription="";
            SettlementAmount="";
            CreditAmount = "0";
            DebitAmount = "0";
        }



        /// <summary>
        /// Costrutor da classe a partir de um XmlNode Line
        /// </summary>
        /// <param name="linha_fac">Line</param>
        public LineFAC(XmlNode linha_fac, SAFT_PT saft,InvoiceFAC invoice)
            : this(saft,invoice)
        {
            // The name is checked before anything is read, so a node with another name throws
            // XmlException and no fields are filled.
            if (linha_fac.Name != "Line")
                throw new XmlException("Nodulo Line Fornecido não é válido. Nome = " + linha_fac.Name);
            else
            {
                Belsavo.SAFT.PreencherNode(linha_fac, this, true);
                // The product lookup runs only when the file has a non-null Ficheiros with a
                // non-null Produtos list. Otherwise the product fields stay as PreencherNode left
                // them.
                if (this.saft.Ficheiros != null && this.saft.Ficheiros.Produtos != null)
                    foreach (XmlNode no in linha_fac.ChildNodes)
                    {
                        if (no.Name == "ProductCode")
                        {
                            Boolean produtoencontrado = false;
                            foreach (Produto produto in this.saft.Ficheiros.Produtos)
                                if (no.InnerText == produto.CodigoDoProduto)
                                {
                                    this.ProductCode = produto.CodigoDoProduto;
                                    // The catalogue description replaces whatever
                                    // ProductDescription held before.
                                    this.ProductDescription = produto.Descrição;
                                    produtoencontrado = true;
                                    break;
                                }
                            // A match stops the scan of child nodes. If the code is not in the
                            // list, the loop goes on to later children and both fields stay
                            // unchanged.
                            if (produtoencontrado)
                                break;
                        }
                    }
            }
        }

        /// <summary>
        /// Número da linha no documento
        /// </summary>
        public String NumeroLinha
        {
            get { return LineNumber; }
            set { LineNumber = value; }
        }

        /// <summary>
        /// Encomendas do documento
        /// </summary>
        public List<OrderReferencesFAC> Encomenda
        {
            get { return OrderReferences; }
            // The setter replaces the whole list. A line built with the invoice constructor starts
            // with this list null, so adding orders needs a list assigned first.
            set { OrderReferences = value; }
        }

        /// <summary>
        /// Código do Produto
        /// </summary>
        public String CodigoProduto
        {
            get { return ProductCode; }
            set { ProductCode = value; }
        }

        /// <summary>
        /// Descrição do Produto
        /// </summary>
        public String DescricaoProduto
        {
            get { return ProductDescription; }
            set { ProductDescription = value; }
        }

        /// <summary>
        /// Quantidade de produtos
        /// </summary>
        public String Quantidade
        {
            get { return Quantity; }
            set { Quantity = value; }
        }

        /// <summary>
        /// Unidade de Medida
        /// </summary>
        public String UnidadeDeMedida
        {
            get { return UnitOfMeasure; }
            set { UnitOfMeasure = value; }
        }

        /// <summary>
        /// Preço Unitário
        /// </summary>
        public String PreçoUnitario
        {
            get { return UnitPrice; }
            set { UnitPrice = value; }
        }

        /// <summary>
        /// Data de envio das mercadorias
        /// </summary>
        public String DataEnvioMercadoria
        {
            get { return TaxPointDate.ToString("yyyy-MM-dd"); }
            // The value is parsed with the current culture, and a null or unreadable value throws.
            // An unset date reads back as "0001-01-01".
            set { TaxPointDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Documentos
        /// </summary>
        public List<CreditNoteFAC> Documentos
        {
            get { return References; }
            set { References = value; }
        }

        /// <summary>
        /// Descrição
        /// </summary>
        public String Descrição
        {
            get { return Description; }
            set { Description = value; }
        }


        /// <summary>
        /// Débito        
        /// </summary>
        public String Débito
        {
            get { return DebitAmount; }
            set { DebitAmount = value; }
        }

        /// <summary>
        /// Crédito
        /// </summary>
        public String Crédito
        {
            get { return CreditAmount; }
            set { CreditAmount = value; }
        }

        /// <summary>
        /// Taxa
        /// </summary>
        public TaxFAC Taxa
        {
            get { return Tax; }
            set { Tax = value; }
        }

        /// <summary>
        /// Motivo de Isenção
        /// </summary>
        public String MotivoIsenção
        {
            get { return TaxExemptionReason; }
            set { TaxExemptionReason = value; }
        }

        /// <summary>
        /// Desconto
        /// </summary>
        public String Desconto
        {
            get { return SettlementAmount; }
            set { SettlementAmount = value; }
        }

    }
}
