/*
 * Runs GrupoDeSincs between two freshly made MariaDB databases. A first pass copies a table into a
 * destination that lacks it. A second pass, after changes in the source, checks updates filtered
 * by a version column, removals, a renamed destination table with column pairing, identity and
 * fixed values, and update-only copying. Sincronizar returns false when the run ends well and true
 * when a table is refused, as the second test shows, and state messages are gathered through
 * _evEstadoSincronismo.
 */
using System.Collections.Generic;
using System.Data;
using Xunit;

namespace Belsavo.Testes
{
    public class SincronizacaoTests
    {
        private static string Valor(IxnorenSQL ligacao, string sql)
        {
            DataTable tabela = ligacao.Execute(sql);
            // Returns the first cell as trimmed text, or null when the query gives no rows.
            return tabela.Rows.Count == 0 ? null : tabela.Rows[0][0].ToString().Trim();
        }

        [Fact]
        public void SincronizaInsereActualizaRemoveECriaODestino()
        {
            IxnorenSQL origem = MariaDB.NovaBase("origem");
            IxnorenSQL destino = MariaDB.NovaBase("destino");
            // The destination has no artigos table yet, so the first Sincronizar must create it.
            origem.Execute("create table artigos (id int not null, nome varchar(30), versao int, data datetime, primary key (id), key idx_nome (nome))");
            origem.Execute("insert into artigos values (1, 'A', 1, '2012-03-05 14:30:00'), (2, 'B', 1, '2012-03-06'), (3, 'C', 1, '2012-03-07'), (4, 'D', 1, '2012-03-08')");
            origem.Execute("create table clientes (cod char(4) not null, nome varchar(30), primary key (cod))");
            // The key D'1 holds a quote, doubled here in SQL, and the copy must carry it through
            // intact.
            origem.Execute("insert into clientes values ('C1', 'Ana'), ('C2', 'Rui'), ('D''1', 'Ze')");
            origem.Execute("create table familias (codigo char(4) not null, nome varchar(30), primary key (codigo))");
            origem.Execute("insert into familias values ('G1', 'Um'), ('G2', 'Dois'), ('G3', 'Tres')");
            destino.Execute("create table terceiros (cod char(4) not null, designacao varchar(30), numero int, origem char(2), primary key (cod))");
            destino.Execute("create table grupos (cod char(4) not null, nome varchar(30), primary key (cod))");
            // G2 and G3 already exist here with old names, while G1 exists only in the source.
            destino.Execute("insert into grupos values ('G2', 'Velho'), ('G3', 'Velho')");

            List<string> estados = new List<string>();
            GrupoDeSincs grupo = new GrupoDeSincs(origem, destino);
            grupo._evEstadoSincronismo += (s, nome, descricao) => estados.Add(descricao);
            Sincronizacao artigos = grupo.AdicionarSincronizacao("artigos");
            artigos.SetValidaRemovidos(true);
            // The rows just copied are found again by the removal check, also with updates off.
            artigos.SetActualizaExistentes(false);
            List<double> progresso = new List<double>();
            artigos._evProgressoMudado += (s, valor, posicao, total) => progresso.Add(valor);
            Assert.False(grupo.Sincronizar());
            Assert.Equal("Sincronismo finalizado com sucesso.", estados[estados.Count - 1]);
            // Four rows give 25 each, so there is one event per row at 25, 50, 75 and 100, then a
            // final 100.
            Assert.Equal(new double[] { 25, 50, 75, 100, 100 }, progresso);
            Assert.Equal("4", Valor(destino, "select count(*) from artigos"));
            // The time of day must survive the copy, not just the date.
            Assert.Equal("2012-03-05 14:30:00", Valor(destino, "select date_format(data, '%Y-%m-%d %H:%i:%s') from artigos where id = 1"));

            origem.Execute("update artigos set nome = 'A2', versao = 2 where id = 1");
            origem.Execute("update artigos set nome = 'B0', versao = 0 where id = 2");
            origem.Execute("delete from artigos where id in (3, 4)");
            origem.Execute("insert into artigos values (5, 'E', 1, '2012-03-09')");

            grupo = new GrupoDeSincs(origem, destino);
            grupo._evEstadoSincronismo += (s, nome, descricao) => estados.Add(descricao);
            artigos = grupo.AdicionarSincronizacao("artigos");
            artigos.SetValidaRemovidos(true);
            // Only rows whose version went up are taken.
            Assert.True(artigos.AdicionarCriterio("versao", ">"));
            // A second criterion on the same column is refused.
            Assert.False(artigos.AdicionarCriterio("versao", "<"));

            // The keys are read from the destination table, under its own name.
            Sincronizacao clientes = grupo.AdicionarSincronizacao("clientes", "terceiros");
            // Removing the key and adding it back both report success, leaving cod as the key.
            Assert.True(clientes.RemoverChave("cod") && clientes.AdicionarChave("cod"));
            Assert.True(clientes.AdicionaRelacaoColunas("nome", "designacao"));
            // origem is added as identity and removed again, so it can take a fixed value instead.
            Assert.True(clientes.AdicinarIdentity("origem") && clientes.RemoverIdentity("origem"));
            // numero is filled by the copy itself: the three clients get 1, 2 and 3.
            Assert.True(clientes.AdicinarIdentity("numero"));
            Assert.True(clientes.AdicionarValorFixo("origem", "WS"));
            // The key is paired with a source column of another name, and new rows are not copied.
            Sincronizacao familias = grupo.AdicionarSincronizacao("familias", "grupos");
            Assert.True(familias.AdicionaRelacaoColunas("codigo", "cod"));
            // With new rows off, G1 is not copied, while G2 and G3 are updated to Dois and Tres.
            familias.SetCopiaNovos(false);
            Assert.False(grupo.Sincronizar());
            // With connections of its own, the keys are read on its own destination.
            Assert.Equal(1, new GrupoDeSincs(origem, origem).AdicionarSincronizacao("familias", "grupos", origem, destino).GetNumeroChaves());

            Assert.Equal("A2", Valor(destino, "select nome from artigos where id = 1"));
            Assert.Equal("B", Valor(destino, "select nome from artigos where id = 2"));
            // Rows 3 and 4 were deleted in the source, so the removal check drops them here.
            Assert.Equal("0", Valor(destino, "select count(*) from artigos where id in (3, 4)"));
            Assert.Equal("E", Valor(destino, "select nome from artigos where id = 5"));
            Assert.Equal("Ana", Valor(destino, "select designacao from terceiros where cod = 'C1'"));
            Assert.Equal("Ze", Valor(destino, "select designacao from terceiros where cod = 'D''1'"));
            Assert.Equal("1,WS;2,WS;3,WS", Valor(destino, "select group_concat(concat(numero, ',', origem) order by numero separator ';') from terceiros"));
            Assert.Equal("G2,Dois;G3,Tres", Valor(destino, "select group_concat(concat(cod, ',', nome) order by cod separator ';') from grupos"));
        }

        [Fact]
        public void TabelaSemChavesEhRecusada()
        {
            IxnorenSQL origem = MariaDB.NovaBase("semchaves_o");
            IxnorenSQL destino = MariaDB.NovaBase("semchaves_d");
            // Neither table has a primary key, so rows cannot be matched.
            origem.Execute("create table notas (texto varchar(30))");
            destino.Execute("create table notas (texto varchar(30))");
            List<string> estados = new List<string>();
            GrupoDeSincs grupo = new GrupoDeSincs(origem, destino);
            grupo._evEstadoSincronismo += (s, nome, descricao) => estados.Add(descricao);
            grupo.AdicionarSincronizacao("notas");
            // True here means the run failed.
            Assert.True(grupo.Sincronizar());
            Assert.Contains(estados, e => e.Contains("não tem chaves primárias"));
        }
    }
}
