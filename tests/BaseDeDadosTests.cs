/*
 * Exercises IxnorenSQL against throwaway MariaDB databases from MariaDB.NovaBase. The tests cover
 * plain queries, writing a changed DataTable back, single-value lookups, the record-set cursor
 * returned by Execute2, and the data reader. They also cover the WSync schema builder, the
 * defaults RemoverNulos fills in, and the MetodoGerais conversion helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace Belsavo.Testes
{
    public class BaseDeDadosTests
    {
        /// <summary>
        /// GetTabelas returns a DataTable with a "tabela" column holding the table names.
        /// </summary>
        private static List<string> Tabelas(IxnorenSQL ligacao)
        {
            return ligacao.GetTabelas().Rows.Cast<DataRow>().Select(r => r["tabela"].ToString()).ToList();
        }

        [Fact]
        public void ExecuteExecuteUpdateERecordSet()
        {
            IxnorenSQL ligacao = MariaDB.NovaBase("artigos");
            Assert.True(ligacao.GetEstado());
            ligacao.Execute("create table artigos (cod char(6) not null, nome varchar(40), preco decimal(10,2), primary key (cod))");
            ligacao.Execute("insert into artigos values ('A1', 'Lapis', 1.50), ('A2', 'Caneta', 2.00)");
            Assert.Contains("artigos", Tabelas(ligacao));

            DataTable tabela = ligacao.Execute("select * from artigos order by cod");
            Assert.Equal(2, tabela.Rows.Count);
            tabela.Rows[0]["nome"] = "Lapis HB";
            DataRow nova = tabela.NewRow();
            nova["cod"] = "A3";
            tabela.Rows.Add(nova);
            // The new row A3 has only its key set. RemoverNulos fills the rest, so its price
            // becomes 0, which reads back as "0.00" below. ExecuteUpdate is expected to report 2
            // rows: the edited A1 and the added A3.
            ligacao.RemoverNulos(ref tabela);
            Assert.Equal(2, ligacao.ExecuteUpdate(tabela, "artigos"));
            Assert.Equal("Lapis HB", ligacao.GetDescricao("artigos", "cod", "A1", "nome"));
            Assert.Equal("0.00", ligacao.GetDescricaoX("select preco from artigos where cod = 'A3'", "preco"));
            // GetDescricaoX is expected to give null, not an empty string, when the query returns
            // no row.
            Assert.Null(ligacao.GetDescricaoX("select preco from artigos where cod = 'ZZ'", "preco"));

            // An empty statement is expected to give an empty table, and a failing query through
            // Execute2 to give null with a non-empty error description.
            Assert.Equal(0, ligacao.Execute("").Rows.Count);
            Assert.Null(ligacao.Execute2("select * from nao_existe"));
            Assert.NotEqual("", ligacao.GetErrorDescription);

            var registos = ligacao.Execute2("select * from artigos order by cod");
            Assert.Equal(3, registos.rows);
            int lidos = 0;
            for (registos.MoveFirst(); !registos.EOF; registos.MoveNext()) lidos++;
            Assert.Equal(3, lidos);
            registos.MoveFirst();
            registos.MoveNext();
            Assert.Equal("Caneta", registos.Fields("nome"));
            // MoveLast leaves EOF false. One more MoveNext sets EOF while Fields still reads the
            // last row, A3.
            registos.MoveLast();
            Assert.False(registos.EOF);
            registos.MoveNext();
            Assert.True(registos.EOF);
            Assert.Equal("A3", registos.Fields("cod"));
            registos.MoveFirst();
            // MovePrevious on the first row is expected to stay at position 0 rather than go
            // before it.
            registos.MovePrevious();
            Assert.Equal(0, registos.AbsolutePosition);
            // The two-argument Fields writes into the current row. Update is expected to save that
            // edit and the row added with AddNew and SaveRow: 2 rows in all.
            registos.Fields("nome", "Lapis 2B");
            DataRow linha = registos.AddNew();
            linha["cod"] = "A4";
            linha["nome"] = "Borracha";
            linha["preco"] = 0.5m;
            registos.SaveRow(linha);
            Assert.Equal(2, registos.Update());
            Assert.Equal("Lapis 2B", ligacao.GetDescricao("artigos", "cod", "A1", "nome"));
            Assert.Equal("Borracha", ligacao.GetDescricao("artigos", "cod", "A4", "nome"));

            ligacao.ExecuteDataReader("select count(*) as n from artigos");
            Assert.True(ligacao.GetMYDataReader.Read());
            // Convert.ToInt64 accepts whatever numeric type the server returns for count(*); 4
            // rows is the three from before plus A4.
            Assert.Equal(4L, Convert.ToInt64(ligacao.GetMYDataReader["n"]));
            ligacao.FecharDataReader();
            // After FecharDataReader, the same connection is expected to stay open and answer new
            // queries.
            Assert.True(ligacao.GetEstado());
            Assert.Equal("Borracha", ligacao.GetDescricao("artigos", "cod", "A4", "nome"));
        }

        [Fact]
        public void CriarBaseDadosDoWSyncCriaAsQuatroTabelas()
        {
            IxnorenSQL ligacao = MariaDB.NovaBase("wsync");
            new clsWFAP("WSync").criarBaseDados(ligacao);
            Assert.Equal(new[] { "configuracoes", "ligacao", "sincronismo", "tabela" }, Tabelas(ligacao).OrderBy(t => t));
        }

        [Fact]
        public void RecordSetVazioEstaNoFim()
        {
            // On an empty result, MoveFirst is expected to land at EOF, with rows equal to 0.
            IxnorenSQL ligacao = MariaDB.NovaBase("vazio");
            ligacao.Execute("create table t (id int not null primary key)");
            var registos = ligacao.Execute2("select * from t");
            registos.MoveFirst();
            Assert.True(registos.EOF);
            Assert.Equal(0, registos.rows);
        }

        [Fact]
        public void RemoverNulosPoeOsValoresPorDefeito()
        {
            // Worked case for RemoverNulos: the auto-increment id stays DBNull, the string becomes
            // " ", the decimal 0, and the date 1901-01-01.
            DataTable tabela = new DataTable();
            tabela.Columns.Add("id", typeof(int)).AutoIncrement = true;
            tabela.Columns.Add("nome", typeof(string));
            tabela.Columns.Add("valor", typeof(decimal));
            tabela.Columns.Add("data", typeof(DateTime));
            DataRow linha = tabela.NewRow();
            linha["id"] = DBNull.Value;
            new IxnorenSQL().RemoverNulos(linha);
            Assert.Equal(DBNull.Value, linha["id"]);
            Assert.Equal(" ", linha["nome"]);
            Assert.Equal(0m, linha["valor"]);
            Assert.Equal(new DateTime(1901, 1, 1), linha["data"]);
        }

        [Fact]
        public void RegrasDosMetodosGerais()
        {
            Assert.Equal(" ", MetodoGerais.BuscarDefault(typeof(string)));
            // GetSucessor gives 6.0 for 5, the next day for a date (29 Feb 2012 becomes 1 Mar
            // 2012), and 1 for the string "5".
            Assert.Equal(6.0, MetodoGerais.GetSucessor(5));
            Assert.Equal(new DateTime(2012, 3, 1), MetodoGerais.GetSucessor(new DateTime(2012, 2, 29)));
            Assert.Equal(1, MetodoGerais.GetSucessor("5"));
            Assert.True(MetodoGerais.GetBooleano("1.0", false));
            Assert.True(MetodoGerais.GetBooleano("Sim", false));
            Assert.False(MetodoGerais.GetBooleano("0", false));
            // With true as the second argument, the unrecognised "ss" is expected to give true.
            Assert.True(MetodoGerais.GetBooleano("ss", true));
            // pt-PT uses a comma as its decimal separator, so this checks that 1.00m still counts
            // as true there. The culture is restored in finally so later tests keep the thread's
            // original culture.
            System.Globalization.CultureInfo cultura = System.Globalization.CultureInfo.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-PT");
            try { Assert.True(MetodoGerais.GetBooleano(1.00m, false)); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }
        }
    }
}
