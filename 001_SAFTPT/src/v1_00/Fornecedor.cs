using System;
using System.ComponentModel;
using System.Data;
using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Entidade com quem gastamos dinheiro
    /// </summary>
    public class Fornecedor
    {
        /// <summary>
        /// Internal key matched against SupplierID on transaction rows.
        /// </summary>
        private SAFT_PT saft;

        /// <summary>
        /// Id do Fornecedor
        /// </summary>
        internal int ID;

        /// <summary>
        /// Codigo de Fornecedor no sistema Operativo 
        /// </summary>
        private string SupplierID;

        /// <summary>
        /// NIF do Fornecedor
        /// </summary>
        private string SupplierTaxID;

        /// <summary>
        /// Nome da Empresa do Fornecedor
        /// </summary>
        private string CompanyName;

        /// <summary>
        /// Pessoa de Contacto na Empresa do Fornecedor
        /// </summary>
        private string Contact;

        /// <summary>
        /// Morada da Sede da Empresa do Fornecedor
        /// </summary>
        private Morada BillingAddress;

        /// <summary>
        /// Morada de Expedição da Empresa do Fornecedor
        /// </summary>
        private Morada ShipToAddress;

        /// <summary>
        /// Telefone da Empresa do Fornecedor
        /// </summary>
        private string Telephone;

        /// <summary>
        /// FAX da Empresa do Fornecedor
        /// </summary>
        private string Fax;

        /// <summary>
        /// E-Mail da Empresa do Fornecedor
        /// </summary>
        private string Email;

        /// <summary>
        /// Website da Empresa do Fornecedor
        /// </summary>
        private string Website;

        public override string ToString()
        {
            return SupplierID;
        }
        

        /// <summary>
        /// Referẽncia ao Ficheiro Saft original
        /// </summary>
        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        /// <summary>
        /// Construtor para a classe
        /// </summary>
        /// <param name="saft">Referẽncia de volta para o Saft original</param>
        public Fornecedor(SAFT_PT saft)
        {
            // Only the billing address exists up front; MoradaArmazém stays null unless the source
            // gives a shipping address.
            BillingAddress = new Morada(saft);
            this.saft = saft;
            CompanyName = "";
            Contact = "";
            Email = "";
            Fax = "";
            ID = 0;
            SupplierID = "";
            SupplierTaxID = "";
            Telephone = "";
            Website = "";
        }
        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="fornecedor">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Fornecedor(XmlNode fornecedor, SAFT_PT saft)
            : this(saft)
        {
            if (fornecedor.Name == "Supplier")
            {
                // Only a Supplier element is accepted; any other name throws.
                Belsavo.SAFT.PreencherNode(fornecedor, this, true);
            }
            else
                throw new XmlException("Nodulo Supplier Fornecido não é válido. Nome = " + fornecedor.Name);
        }

        /// <summary>
        /// Construtor de forncededore a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Fornecedor(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Addresses come from the static dadosSAFT set. A missing billing row keeps the empty
            // Morada, so MoradaSede is never null after this constructor.
            Belsavo.SAFT.PreencherNode(linha, this, false);

            // Morada da Sede
            DataRow[] moradasBilling = SAFT_PT.dadosSAFT.Tables["AddressStructure"].Select("ID = " + linha["BillingAddressID"].ToString());
            if (moradasBilling.Length > 0)
            {
                Belsavo.SAFT.PreencherNode(moradasBilling[0], BillingAddress, false);
            }

            // Morada de Armazém
            if (linha["ShipToAddressID"] != DBNull.Value)
            {
                // Runs only when ShipToAddressID is not DBNull; only the first matching row is
                // used.
                DataRow[] moradasShipping = SAFT_PT.dadosSAFT.Tables["AddressStructure"].Select("ID = " + linha["ShipToAddressID"].ToString());
                if (moradasShipping.Length > 0)
                {
                    ShipToAddress = new Morada(this.saft);
                    Belsavo.SAFT.PreencherNode(moradasShipping[0], ShipToAddress, false);
                }
            }
        }

        /// <summary>
        /// Codigo de Fornecedor no sistema Operativo 
        /// </summary>
        public string NumeroDeFornecedor
        {
            get { return SupplierID; }
            set { SupplierID = value; }
        }

        /// <summary>
        /// NIF do Fornecedor
        /// </summary>
        public string NIFFornecedor
        {
            get { return SupplierTaxID; }
            set { SupplierTaxID = value; }
        }

        /// <summary>
        /// Nome da Empresa do Fornecedor
        /// </summary>
        public string NomeFornecedor
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        /// <summary>
        /// Pessoa de Contacto na Empresa do Fornecedor
        /// </summary>
        public string Contacto
        {
            get { return Contact; }
            set { Contact = value; }
        }

        /// <summary>
        /// Morada da Sede da Empresa do Fornecedor
        /// </summary>
        public Morada MoradaSede
        {
            get { return BillingAddress; }
            set { BillingAddress = value; }
        }

        /// <summary>
        /// Morada de Expedição da Empresa do Fornecedor
        /// </summary>
        public Morada MoradaArmazém
        {
            get { return ShipToAddress; }
            set { ShipToAddress = value; }
        }

        /// <summary>
        /// Telefone da Empresa do Fornecedor
        /// </summary>
        public string Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        /// <summary>
        /// FAX da Empresa do Fornecedor
        /// </summary>
        public string FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        /// <summary>
        /// E-Mail da Empresa do Fornecedor
        /// </summary>
        public string EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        /// <summary>
        /// Website da Empresa do Fornecedor
        /// </summary>
        public string PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }
    }
}
