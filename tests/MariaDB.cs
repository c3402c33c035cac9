using System;

namespace Belsavo.Testes
{
    /// <summary>
    /// The local MariaDB the tests use: server, user and password come from the settings that
    /// tests/run.sh exports (BELSAVO_TESTES_*), pointing at this machine.
    /// </summary>
    static class MariaDB
    {
        public static string Servidor { get { return Definicao("BELSAVO_TESTES_SERVIDOR", "localhost"); } }
        public static string Utilizador { get { return Definicao("BELSAVO_TESTES_USER", "belsavo"); } }
        public static string Password { get { return Definicao("BELSAVO_TESTES_PASS", "belsavo"); } }

        private static string Definicao(string nome, string omissao)
        {
            string valor = Environment.GetEnvironmentVariable(nome);
            return string.IsNullOrEmpty(valor) ? omissao : valor;
        }

        /// <summary>Makes the database belsavo_&lt;nome&gt; anew and returns a connection to it.</summary>
        public static IxnorenSQL NovaBase(string nome)
        {
            IxnorenSQL servidor = new IxnorenSQL();
            if (!servidor.conectar(Servidor, "", Utilizador, Password, IxnorenSQL.ServerType._MYSQL, 30))
                throw new InvalidOperationException("MariaDB: " + servidor.GetErrorDescription);
            servidor.Execute("drop database if exists belsavo_" + nome);
            servidor.Execute("create database belsavo_" + nome);
            servidor.desconectar();
            return Ligar(nome);
        }

        public static IxnorenSQL Ligar(string nome)
        {
            IxnorenSQL ligacao = new IxnorenSQL();
            if (!ligacao.conectar(Servidor, "belsavo_" + nome, Utilizador, Password, IxnorenSQL.ServerType._MYSQL, 30))
                throw new InvalidOperationException("MariaDB: " + ligacao.GetErrorDescription);
            return ligacao;
        }
    }
}
