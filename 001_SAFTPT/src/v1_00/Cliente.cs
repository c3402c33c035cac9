using System;
using System.ComponentModel;
using System.Xml;
using Belsavo;
using System.Data;


namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Entidades com quem transaccionamos
    /// </summary>
    public class Cliente
    {
        private SAFT_PT saft;

        /// <summary>
        /// ID interno do SIGE para os Clientes
        /// </summary>
        internal int ID;

        /// <summary>
        /// Número do Cliente
        /// </summary>
        private string CustomerID;

        /// <summary>
        /// NIF válido do cliente
        /// </summary>
        private string CustomerTaxID;

        /// <summary>
        /// Nome da Empresa
        /// </summary>
        private string CompanyName;

        /// <summary>
        /// Contacto principal de suporte ao cliente na empresa.
        /// </summary>
        private string Contact;

        /// <summary>
        /// Morada da Sede da Empresa
        /// </summary>
        private Morada BillingAddress;

        /// <summary>
        /// Morada de Expedição
        /// </summary>
        private Morada ShipToAddress;

        /// <summary>
        /// Telefone do Cliente
        /// </summary>
        private string Telephone;

        /// <summary>
        /// FAX do Cliente
        /// </summary>
        private string Fax;

        /// <summary>
        /// E-Mail do Cliente
        /// </summary>
        private string Email;

        /// <summary>
        /// Website do Cliente
        /// </summary>
        private string Website;

        public string obs_conta;

        public override string ToString()
        {
            return CustomerID;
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
        /// Construtor para os clientes
        /// </summary>
        /// <param name="saft">Referẽncia ao Ficheiro Saft Actual</param>
        public Cliente(SAFT_PT saft)
        {
            // Only the billing address is created up front; the shipping address stays null unless
            // the source supplies one.
            MoradaSede = new Morada(saft);
            CustomerTaxID = "";
            obs_conta = "";
            CompanyName = "";
            Email = "";
            Telephone = "";
            Fax = "";
            this.saft = saft;
        }

        /// <summary>
        /// Construtor da classe a partir de um ficheiro Saft
        /// </summary>
        /// <param name="customer">O node original</param>
        /// <param name="saft">Ficheiro SAFT original	</param>
        public Cliente(XmlNode customer, SAFT_PT saft)
            : this(saft)
        {
            // Only a Customer element is accepted; any other name throws.
            if (customer.Name == "Customer")
            {
                Belsavo.SAFT.PreencherNode(customer, this, true);
            }
            else
                throw new XmlException("Nodulo Customer Fornecido não é válido. Nome = " + customer.Name);
        }

        /// <summary>
        /// Construtor de Cliente a partir de uma linha do Dataset de dados Origina
        /// </summary>
        /// <param name="linha">Linha de uma tabela do ficheiro</param>
        /// <param name="saft">Referẽncia ao SAFT Original</param>
        public Cliente(DataRow linha, SAFT_PT saft)
            : this(saft)
        {
            // Addresses are looked up in the static dadosSAFT set by BillingAddressID. When no
            // address row matches, the empty Morada from the base constructor remains, so
            // MoradaSede is never null here.
            Belsavo.SAFT.PreencherNode(linha, this, false);
            //Para facilitar a pesquisa podem-se descarregar as moradas aqui.

            // Morada da Sede
            DataRow[] moradasBilling = SAFT_PT.dadosSAFT.Tables["AddressStructure"].Select("ID = " + linha["BillingAddressID"].ToString());
            // Only the first matching address row is used.
            if (moradasBilling.Length > 0)
            {
                Belsavo.SAFT.PreencherNode(moradasBilling[0], BillingAddress, false);
            }

            // Morada de Armazém
            if (linha["ShipToAddressID"] != DBNull.Value)
            {
                // ShipToAddressID may be DBNull, in which case no shipping address is built and
                // MoradaArmazém stays null.
                DataRow[] moradasShipping = SAFT_PT.dadosSAFT.Tables["AddressStructure"].Select("ID = " + linha["ShipToAddressID"].ToString());
                if (moradasShipping.Length > 0)
                {
                    ShipToAddress = new Morada(this.saft);
                    Belsavo.SAFT.PreencherNode(moradasShipping[0], ShipToAddress, false);
                }
            }
        }

        /// <summary>
        /// Número do Cliente
        /// </summary>
        public string NumeroDeCliente
        {
            get { return CustomerID; }
            set { CustomerID = value; }
        }

        /// <summary>
        /// NIF válido do cliente
        /// </summary>
        public string NIFCliente
        {
            get { return CustomerTaxID; }
            set { CustomerTaxID = value; }
        }

        /// <summary>
        /// Nome da Empresa
        /// </summary>
        public string NomeCliente
        {
            get { return CompanyName; }
            set { CompanyName = value; }
        }

        /// <summary>
        /// Contacto principal de suporte ao cliente na empresa.
        /// </summary>
        public string Contacto
        {
            get { return Contact; }
            set { Contact = value; }
        }

        /// <summary>
        /// Morada da Sede da Empresa
        /// </summary>
        public Morada MoradaSede
        {
            get { return BillingAddress; }
            set { BillingAddress = value; }
        }

        /// <summary>
        /// Morada de Expedição
        /// </summary>
        public Morada MoradaArmazém
        {
            get { return ShipToAddress; }
            set { ShipToAddress = value; }
        }

        /// <summary>
        /// Telefone do Cliente
        /// </summary>
        public string Telefone
        {
            get { return Telephone; }
            set { Telephone = value; }
        }

        /// <summary>
        /// FAX do Cliente
        /// </summary>
        public string FAX
        {
            get { return Fax; }
            set { Fax = value; }
        }

        /// <summary>
        /// E-Mail do Cliente
        /// </summary>
        public string EMail
        {
            get { return Email; }
            set { Email = value; }
        }

        /// <summary>
        /// Website do Cliente
        /// </summary>
        public string PaginaWeb
        {
            get { return Website; }
            set { Website = value; }
        }
    }
}
