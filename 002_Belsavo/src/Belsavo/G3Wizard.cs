/*
 * Runs a wizard step that chooses a sigla and which data sets to import. On load it enables only
 * the checkboxes whose shared SAF-T collections hold items. It then fills the sigla list from the
 * siglas table over the connection passed to the constructor. The previous button closes the form
 * with Cancel. The next button validates the choices and closes with OK, after which callers read
 * Sigla and the Importa properties.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Belsavo
{
    public partial class G3Wizard : Wizard
    {
        System.Data.SqlClient.SqlConnection liga;

        public G3Wizard(System.Data.SqlClient.SqlConnection ligacao)
        {
            InitializeComponent();
            liga = ligacao;
        }

        private void G3Wizard_Load(object sender, EventArgs e)
        {
            this.Text = "Importação para Gestão Administrativa passo a passo!";

            // All four boxes start checked, and the checks below uncheck and disable any whose
            // data set is empty, so a disabled box is never left checked.
            checkBoxCli.Checked = true;
            checkBoxDocs.Checked = true;
            checkBoxForn.Checked = true;
            checkBoxProd.Checked = true;



            if (FormaSAFT_1_03.Saft.Ficheiros.Clientes.Count == 0)
            {
                checkBoxCli.Checked = false;
                checkBoxCli.Enabled = false;
            }
            if (FormaSAFT_1_03.Saft.Ficheiros.Fornecedores.Count == 0)
            {
                checkBoxForn.Checked = false;
                checkBoxForn.Enabled = false;
            }
            if (FormaSAFT_1_03.Saft.Ficheiros.Produtos.Count == 0)
            {
                checkBoxProd.Checked = false;
                checkBoxProd.Enabled = false;
            }

            if (FormaSAFT_1_03.Saft.Documentos.Facturas.Count == 0)
            {
                checkBoxDocs.Checked = false;
                checkBoxDocs.Enabled = false;
            }



            // Pumps UI messages until the shared connection is idle, closing it once it is Open or
            // Broken, because SqlConnection.Open throws on a connection that is not closed.
            while (liga.State != ConnectionState.Closed)
            {
                Application.DoEvents();
                if (liga.State == ConnectionState.Open || liga.State == ConnectionState.Broken)
                {
                    liga.Close();
                }
            }
            System.Data.SqlClient.SqlCommand comm = liga.CreateCommand();
            comm.CommandText = "select cod_sigla from siglas where g3_sigla = 's' order by cod_sigla asc";
            comm.CommandType = CommandType.Text;
            try
            {
                
                liga.Open();

                SqlDataReader r = comm.ExecuteReader();

                while (r.Read())
                {
                    siglas.Items.Add(r["cod_sigla"].ToString());

                }
                liga.Close();
            }
            catch (Exception)
            {
                liga.Close();
                MessageBox.Show("Erro ao ligar à base de dados!\r\n Verifique se o servidor de base de dados está disponível\r\n ou as configurações do programa!", "Erro!", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

        }

        private void G3Wizard_AnteriorClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();

        }
        public string Sigla
        {
            // The field is set only by the next-button handler, so read this after the form closes
            // with OK; before that the field is null.
            get { return sigla.Trim(); }
        }

        public bool ImportaProdutos
        {
            get { return checkBoxProd.Checked; }
        }
        public bool ImportaClientes
        {
            get { return checkBoxCli.Checked; }
        }
        public bool ImportaFornecedores
        {
            get { return checkBoxForn.Checked; }
        }
        public bool ImportaDocumentos
        {
            get { return checkBoxDocs.Checked; }
        }

        string sigla;

        private void G3Wizard_DepoisClick(object sender, EventArgs e)
        {
            sigla = siglas.Text;
            // With DropDownList style, Text stays empty until an item is picked. This rejects both
            // a missing sigla and all four boxes unchecked, and the form stays open for another
            // try.
            if (sigla == "" || (!checkBoxCli.Checked && !checkBoxDocs.Checked && !checkBoxForn.Checked && !checkBoxProd.Checked))
            {
                MessageBox.Show("Tem que seleccionar uma sigla e um conjunto de dados para importar!", "Aviso!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }

        }
    }
}
