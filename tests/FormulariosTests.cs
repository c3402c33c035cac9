/*
 * Tests IxnorenTabela, which binds a form's controls to the columns of artigos by control name.
 * The tests cover loading the first record, edit state, save, cancel, new, duplicate key refusal,
 * duplicate and delete, and navigation by bar buttons with and without a grid. CampoControlo
 * lookups and IxnorenCampoClass value mappings are checked as well. Each form test runs inside a
 * shown window through NaJanela, which runs the window on Ui.Correr, passes in the list of dialog
 * texts Ui.FecharDialogos collects, and closes the window when the action ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Belsavo.Testes
{
    public class FormulariosTests
    {
        /// <summary>
        /// Two families and three articles. Their order by cod (A1, A2, A3) and their values are
        /// what the navigation and form assertions expect. tipo is not null, so a new record must
        /// supply it.
        /// </summary>
        private static IxnorenSQL BaseDeArtigos(string nome)
        {
            IxnorenSQL ligacao = MariaDB.NovaBase(nome);
            ligacao.Execute("create table familias (cod_fam char(4) not null primary key, desc_fam varchar(30))");
            ligacao.Execute("insert into familias values ('F1', 'Escrita'), ('F2', 'Papel')");
            ligacao.Execute("create table artigos (cod char(6) not null primary key, nome varchar(30), activo int, preco decimal(10,2), data datetime, familia char(4), tipo char(1) not null)");
            ligacao.Execute("insert into artigos values ('A1', 'Lapis', 1, 1.50, '2012-01-10', 'F1', 'E'), ('A2', 'Caderno', 0, 3.00, '2012-02-01', 'F2', 'P'), ('A3', 'Borracha', 1, 0.50, '2012-03-01', 'F1', 'E')");
            return ligacao;
        }

        /// <summary>
        /// Returns the first column of the first row, trimmed, or null when the query returns no
        /// rows. This lets the tests tell "no row" apart from an empty value.
        /// </summary>
        private static string Valor(IxnorenSQL ligacao, string sql)
        {
            DataTable tabela = ligacao.Execute(sql);
            return tabela.Rows.Count == 0 ? null : tabela.Rows[0][0].ToString().Trim();
        }

        /// <summary>A data-entry form: one control named after each column.</summary>
        private class FormArtigos : Form
        {
            /// <summary>
            /// Each control is named after the artigos column it shows. familia is a CampoControlo
            /// that looks up cod_fam in familias and shows desc_fam.
            /// </summary>
            public TextEdit cod = new TextEdit { Name = "cod" };
            public TextEdit nome = new TextEdit { Name = "nome" };
            public CheckEdit activo = new CheckEdit { Name = "activo" };
            public CalcEdit preco = new CalcEdit { Name = "preco" };
            public DateEdit data = new DateEdit { Name = "data" };
            public ComboBoxEdit tipo = new ComboBoxEdit { Name = "tipo" };
            public CampoControlo familia = new CampoControlo { Name = "familia" };

            public FormArtigos(IxnorenSQL ligacao)
            {
                familia.setLigacao(ligacao);
                familia._Tabela = "familias";
                familia._Codigo = "cod_fam";
                familia._Descricao = "desc_fam";
                Panel painel = new Panel { Dock = DockStyle.Fill };
                painel.Controls.AddRange(new Control[] { cod, nome, activo, preco, data, tipo, familia });
                Controls.Add(painel);
            }
        }

        /// <summary>
        /// Key cod, and tipo mapped from stored "E"/"P" to the texts "Empresa"/"Particular". The
        /// grid is optional, so the same table can be tested with and without one.
        /// </summary>
        private static IxnorenTabela Tabela(IxnorenSQL ligacao, Form janela, GridControl grelha = null)
        {
            IxnorenTabela tabela = new IxnorenTabela("artigos", ligacao, janela, grelha);
            tabela.AddChave("cod");
            tabela.GetCampo("tipo").AddValor("E", "Empresa");
            tabela.GetCampo("tipo").AddValor("P", "Particular");
            return tabela;
        }

        /// <summary>
        /// FecharDialogos is set up before Run so dialogs opened during the action are closed and
        /// their texts recorded. The action runs on Shown, once the controls exist, and finally
        /// closes the window so Application.Run returns even when an assertion throws.
        /// </summary>
        private static void NaJanela(Form janela, Action<List<string>> accao)
        {
            Ui.Correr(() =>
            {
                List<string> dialogos = Ui.FecharDialogos(janela);
                janela.Shown += (s, e) =>
                {
                    try { accao(dialogos); }
                    finally { janela.Close(); }
                };
                Application.Run(janela);
            });
        }

        [Fact]
        public void GravaInsereRecusaChaveRepetidaEliminaECancela()
        {
            IxnorenSQL ligacao = BaseDeArtigos("form");
            FormArtigos janela = new FormArtigos(ligacao);
            NaJanela(janela, dialogos =>
            {
                IxnorenTabela tabela = Tabela(ligacao, janela);
                // Inicializar is expected to show A1 with the key control disabled. tipo should
                // show "Empresa" for stored "E", and the family label should show "Escrita" for
                // F1.
                tabela.Inicializar();
                Assert.Equal("A1", janela.cod.Text);
                Assert.False(janela.cod.Enabled);
                Assert.Equal("Lapis", janela.nome.Text);
                Assert.True(janela.activo.Checked);
                Assert.Equal(1.50m, janela.preco.Value);
                Assert.Equal(new DateTime(2012, 1, 10).ToString(), janela.data.Text);
                Assert.Equal("Empresa", janela.tipo.Text);
                Assert.Equal("Escrita", Ui.Campo<Label>(janela.familia, "label").Text);

                // Typing into a bound control alone is expected to switch the table to _Editar,
                // and saving returns it to _Ver with the unchecked box stored as 0.
                janela.nome.Text = "Lapis HB";
                Assert.Equal(IxnorenTabela.Estados._Editar, tabela._Estado);
                janela.activo.Checked = false;
                tabela.PerformGravar();
                Assert.Equal(IxnorenTabela.Estados._Ver, tabela._Estado);
                Assert.Equal("Lapis HB", Valor(ligacao, "select nome from artigos where cod = 'A1'"));
                Assert.Equal("0", Valor(ligacao, "select activo from artigos where cod = 'A1'"));

                janela.nome.Text = "Outro";
                // Cancel is expected to put back the last saved value, dropping the unsaved
                // "Outro".
                tabela.PerformCancelar();
                Assert.Equal("Lapis HB", janela.nome.Text);

                tabela.PerformNovo();
                Assert.Equal(IxnorenTabela.Estados._Novo, tabela._Estado);
                Assert.True(janela.cod.Enabled);
                janela.cod.Text = "A2";
                janela.nome.Text = "Repetido";
                // A2 already exists, so saving is expected to raise exactly one dialog and insert
                // nothing, leaving 3 rows. Cancel then leaves the new-record state.
                tabela.PerformGravar();
                Assert.Single(dialogos);
                Assert.Equal("3", Valor(ligacao, "select count(*) from artigos"));
                tabela.PerformCancelar();

                tabela.PerformNovo();
                // A new record is expected to start with tipo at "Empresa", the first mapped
                // value. The date left empty is saved as 1901-01-01, the same default RemoverNulos
                // uses, and tipo is stored as "E".
                Assert.Equal("Empresa", janela.tipo.Text);
                janela.cod.Text = "A4";
                janela.nome.Text = "Regua";
                janela.activo.Checked = true;
                janela.preco.Text = "2.25";
                janela.familia.Text = "F2";
                tabela.PerformGravar();
                Assert.Equal("Regua|1|2.25|F2", Valor(ligacao, "select concat_ws('|', nome, activo, preco, familia) from artigos where cod = 'A4'"));
                Assert.Equal("E", Valor(ligacao, "select tipo from artigos where cod = 'A4'"));
                Assert.Equal("1901-01-01", Valor(ligacao, "select date_format(data, '%Y-%m-%d') from artigos where cod = 'A4'"));

                string eliminado = janela.cod.Text;
                // Deletes A4, the record just saved, bringing the table back to its three original
                // rows.
                tabela.PerformEliminar();
                Assert.Null(Valor(ligacao, "select nome from artigos where cod = '" + eliminado + "'"));
                Assert.Equal("3", Valor(ligacao, "select count(*) from artigos"));
                // The record shown after the delete is one that the table holds.
                Assert.Equal(Valor(ligacao, "select nome from artigos where cod = '" + janela.cod.Text + "'"), janela.nome.Text);
            });
        }

        [Fact]
        public void BotoesNavegamComESemGrelha()
        {
            IxnorenSQL ligacao = BaseDeArtigos("navegar");
            // Runs the same navigation twice, first without a grid and then with one, over the
            // same database.
            foreach (bool comGrelha in new[] { false, true })
            {
                FormArtigos janela = new FormArtigos(ligacao);
                GridControl grelha = null;
                if (comGrelha)
                {
                    // A grid with a GridView main view. After moving to A2, its focused row is
                    // expected to follow the form and be 1.
                    grelha = new GridControl { Dock = DockStyle.Bottom, Height = 120 };
                    grelha.MainView = new GridView();
                    janela.Controls.Add(grelha);
                }
                NaJanela(janela, dialogos =>
                {
                    IxnorenTabela tabela = Tabela(ligacao, janela, grelha);
                    BarButtonItem primeiro = new BarButtonItem(), anterior = new BarButtonItem(), seguinte = new BarButtonItem(), ultimo = new BarButtonItem();
                    tabela.SetBTFirst(primeiro);
                    tabela.SetBTPrevious(anterior);
                    tabela.SetBTNext(seguinte);
                    tabela.SetBTLast(ultimo);
                    tabela.Inicializar();
                    // Lets the queued window messages run before the buttons are clicked.
                    Application.DoEvents();

                    ultimo.PerformClick();
                    Assert.Equal("A3", janela.cod.Text);
                    anterior.PerformClick();
                    Assert.Equal("A2", janela.cod.Text);
                    Assert.Equal("Caderno", janela.nome.Text);
                    primeiro.PerformClick();
                    Assert.Equal("A1", janela.cod.Text);
                    seguinte.PerformClick();
                    Assert.Equal("A2", janela.cod.Text);
                    if (comGrelha)
                        Assert.Equal(1, grelha.MainView.FocusedRowHandle);

                    janela.nome.Text = "Em edicao";
                    // While a record is being edited, the next button is expected to be disabled.
                    Assert.False(seguinte.Enabled);
                    tabela.PerformCancelar();
                    // After cancelling, Duplicar copies the shown record (A2) into a new one, so
                    // only the key needs to be set. Each pass uses its own copy key and deletes
                    // the copy again, so the second pass starts from the same three rows.
                    tabela.PerformDuplicar();
                    string copia = comGrelha ? "A9" : "A8";
                    janela.cod.Text = copia;
                    tabela.PerformGravar();
                    Assert.Equal("Caderno|P|2012-02-01", Valor(ligacao, "select concat_ws('|', nome, tipo, date_format(data, '%Y-%m-%d')) from artigos where cod = '" + copia + "'"));
                    ligacao.Execute("delete from artigos where cod = '" + copia + "'");
                });
            }
        }

        [Fact]
        public void CampoControloListaOsCodigosEMostraADescricao()
        {
            IxnorenSQL ligacao = BaseDeArtigos("campo");
            Form janela = new Form();
            CampoControlo campo = new CampoControlo();
            janela.Controls.Add(campo);
            NaJanela(janela, dialogos =>
            {
                // Without a table nothing is bound and there is no description.
                campo.Text = "F1";
                // Without a lookup table set, the description label stays empty whatever code is
                // typed.
                Assert.Equal("", Ui.Campo<Label>(campo, "label").Text);
                DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection colunas = new DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection();
                colunas.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Codigo", "Código"));
                colunas.Add(new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Descricao", "Descrição"));
                campo._ColunasConfig = colunas;
                Assert.Equal(2, campo._ColunasConfig.Count);

                campo.setLigacao(ligacao);
                campo._Tabela = "familias";
                campo._Codigo = "cod_fam";
                campo._Descricao = "desc_fam";
                campo.Text = "F2";
                Label descricao = Ui.Campo<Label>(campo, "label");
                Assert.Equal("Papel", descricao.Text);
                DataTable lista = (DataTable)campo.Controlo1.Properties.DataSource;
                // The lookup list is expected to begin with an empty code row, followed by F1 and
                // F2 from familias.
                Assert.Equal(new object[] { "", "F1", "F2" }, new[] { lista.Rows[0]["Codigo"], lista.Rows[1]["Codigo"], lista.Rows[2]["Codigo"] });
                // An unknown code is expected to clear the description rather than keep "Papel".
                campo.Text = "F9";
                Assert.Equal("", descricao.Text);

                DataTable dada = new DataTable();
                dada.Columns.Add("codigo");
                dada.Columns.Add("descricao");
                dada.Rows.Add("X1", "Dado");
                // With a table given through setDataSource, X1 is looked up there. The test
                // expects the given table itself to end with 2 rows, one more than it was given.
                campo.setDataSource(dada);
                campo.Text = "X1";
                Assert.Equal("Dado", descricao.Text);
                Assert.Equal(2, dada.Rows.Count);
            });
        }

        [Fact]
        public void RegrasDosTiposDeControlo()
        {
            TextEdit texto = new TextEdit();
            IxnorenCampoClass mapeado = new IxnorenCampoClass("estado", texto, null);
            mapeado.AddValor("A", "Activo");
            mapeado.AddValor("I", "Inactivo");
            // Lower-case "i" is expected to match the mapped "I" and show "Inactivo". Reading back
            // maps the shown text to its stored value, and text with no mapping gives "".
            mapeado._Valor = "i";
            mapeado.ClassToForm();
            Assert.Equal("Inactivo", texto.Text);
            texto.Text = "Activo";
            Assert.Equal("A", mapeado.GetValueFromControl());
            texto.Text = "Outro";
            Assert.Equal("", mapeado.GetValueFromControl());

            CheckEdit caixa = new CheckEdit();
            IxnorenCampoClass simples = new IxnorenCampoClass("activo", caixa, null);
            // Without a mapping, a check box shows "1" as checked and reads back unchecked as the
            // int 0.
            simples._Valor = "1";
            simples.ClassToForm();
            Assert.True(caixa.Checked);
            caixa.Checked = false;
            Assert.Equal(0, simples.GetValueFromControl());

            IxnorenCampoClass caixaMapeada = new IxnorenCampoClass("activo", caixa, null);
            // With S→1 and N→0 mapped, "S" checks the box and unchecked reads back as "N".
            caixaMapeada.AddValor("S", 1);
            caixaMapeada.AddValor("N", 0);
            caixaMapeada._Valor = "S";
            caixaMapeada.ClassToForm();
            Assert.True(caixa.Checked);
            caixa.Checked = false;
            Assert.Equal("N", caixaMapeada.GetValueFromControl());
        }
    }
}
