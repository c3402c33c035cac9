/*
 * Checks the start-up steps of clsAplicacao. Step 1 finds the connection settings through four
 * sources: a /ini argument, servidores.xml, servidores.cfg, or infoco.ini. The tests also cover
 * the converters that turn .ini and .cfg files into the XML the start-up reads, and the validation
 * of users and company codes against a system database. Steps 4 and 5 are driven by command-line
 * arguments. Each scenario starts from an empty temp folder or a fresh MariaDB database. Each
 * application is built through NovaAplicacao, which also places it in the static Aplicacao._me, so
 * every new application replaces the one held there.
 */
using System;
using System.IO;
using System.Xml;
using Xunit;

namespace Belsavo.Testes
{
    public class ArranqueConfiguradoTests
    {
        /// <summary>
        /// Deletes any folder left by an earlier run under the same name, so each scenario starts
        /// with only the files it writes itself.
        /// </summary>
        private static string NovaPasta(string nome)
        {
            string pasta = Path.Combine(Path.GetTempPath(), "arranque_" + nome);
            if (Directory.Exists(pasta)) Directory.Delete(pasta, true);
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        /// <summary>
        /// Points the application folder at the scenario's folder so the configuration files are
        /// looked up there. It also makes this the current application in Aplicacao._me.
        /// </summary>
        private static clsAplicacao NovaAplicacao(string nome, string pasta, params string[] argumentos)
        {
            clsAplicacao aplicacao = new clsAplicacao(nome, null, argumentos, "Seven Classic");
            aplicacao._PATHS._PATHaplicacao = pasta;
            Aplicacao._me = aplicacao;
            return aplicacao;
        }

        /// <summary>
        /// Writes a definition file with root x holding one definicao element. Only the server
        /// varies between scenarios, and user, pass and timeout stay fixed, so the assertions on
        /// them test parsing rather than data.
        /// </summary>
        private static void EscreverDefinicao(string ficheiro, string servidor)
        {
            File.WriteAllText(ficheiro, "<?xml version=\"1.0\"?><x><definicao><sgbd>sqlserver</sgbd><server>" + servidor + "</server><user>sa</user><pass>segredo</pass><timeout>60</timeout></definicao></x>");
        }

        [Fact]
        public void Passo1LeCadaFonteDeConfiguracao()
        {
            // The "/ini meu.xml" argument pair names the definition file directly, and the test
            // expects server, user and pass all read from it.
            string pasta = NovaPasta("ini");
            EscreverDefinicao(Path.Combine(pasta, "meu.xml"), "srv-ini");
            clsAplicacao aplicacao = NovaAplicacao("CRM3", pasta, "/ini", "meu.xml");
            Assert.True(aplicacao.zPasso1_InitDadosPassados());
            Assert.Equal("srv-ini", aplicacao._SQL._ligacao1._server);
            Assert.Equal("sa", aplicacao._SQL._ligacao1._user);
            Assert.Equal("segredo", aplicacao._SQL._ligacao1._pass);

            // With no argument, the file named in the xml element of the single ficheiro entry of
            // servidores.xml is used.
            pasta = NovaPasta("servidores");
            File.WriteAllText(Path.Combine(pasta, "servidores.xml"), "<servidores><ficheiro><nome>Sede</nome><xml>um.xml</xml></ficheiro></servidores>");
            EscreverDefinicao(Path.Combine(pasta, "um.xml"), "srv-um");
            aplicacao = NovaAplicacao("CRM3", pasta);
            Assert.True(aplicacao.zPasso1_InitDadosPassados());
            Assert.Equal("srv-um", aplicacao._SQL._ligacao1._server);

            // The .cfg line holds a name padded to 40 characters followed by "dois.ini", and a
            // leading # line. The test expects step 1 to read dois.xml instead and to write a
            // servidores.xml beside the .cfg.
            pasta = NovaPasta("cfg");
            File.WriteAllText(Path.Combine(pasta, "servidores.cfg"), "# servidores\n" + "Filial".PadRight(40) + "dois.ini\n");
            EscreverDefinicao(Path.Combine(pasta, "dois.xml"), "srv-dois");
            aplicacao = NovaAplicacao("GENSIN3", pasta);
            Assert.True(aplicacao.zPasso1_InitDadosPassados());
            Assert.Equal("srv-dois", aplicacao._SQL._ligacao1._server);
            Assert.True(File.Exists(Path.Combine(pasta, "servidores.xml")));

            // infoco.ini mixes a comment, spaced keys and extra keys. The test expects the first
            // pass on this folder to return false, and a second, fresh application on the same
            // folder to succeed with srv-infoco.
            pasta = NovaPasta("infoco");
            File.WriteAllText(Path.Combine(pasta, "infoco.ini"), "# infoco\nsgbd=sqlserver\nserver = srv-infoco\ninfo_user=sa\ninfo_pass=x\nlingua=pt\n");
            aplicacao = NovaAplicacao("SISTEMA", pasta);
            Assert.False(aplicacao.zPasso1_InitDadosPassados());
            aplicacao = NovaAplicacao("SISTEMA", pasta);
            Assert.True(aplicacao.zPasso1_InitDadosPassados());
            Assert.Equal("srv-infoco", aplicacao._SQL._ligacao1._server);
        }

        [Fact]
        public void IniToXMLEServidoresToXMLEscrevemOFormatoDoArranque()
        {
            string pasta = NovaPasta("conversao");
            clsAplicacao aplicacao = NovaAplicacao("CRM3", pasta);
            // Worked case for IniToXML: "SERVER" still gives server, "info_user = ana" gives user
            // after trimming, and info_pass gives pass. The indented # line, the line with an
            // empty key and the unknown key "outra" all drop out. Only five elements are expected,
            // in input order, under a root named after the target file "a.xml".
            File.WriteAllText(Path.Combine(pasta, "a.ini"), "SERVER=srv1\n  # nao e comentario=1\n=sem chave\ninfo_user = ana\ninfo_pass=p\ntimeout=30\nencript=0\noutra=2\n");
            aplicacao.IniToXML(Path.Combine(pasta, "a.ini"), "a.xml");
            XmlDocument convertido = new XmlDocument();
            convertido.Load(Path.Combine(pasta, "a.xml"));
            Assert.Equal("a.xml", convertido.DocumentElement.Name);
            Assert.Equal("<server>srv1</server><user>ana</user><pass>p</pass><timeout>30</timeout><encript>0</encript>", convertido.DocumentElement["definicao"].InnerXml);

            // Three entries: two padded names with .ini files and "Central" with none. The test
            // expects each .ini changed to .xml and an empty xml element for the entry without a
            // file.
            File.WriteAllText(Path.Combine(pasta, "servidores.cfg"), "Sede".PadRight(40) + "sede.ini\n" + "Filial".PadRight(40) + "filial.ini\nCentral\n");
            aplicacao.ServidoresToXML(Path.Combine(pasta, "servidores.cfg"));
            XmlDocument servidores = new XmlDocument();
            servidores.Load(Path.Combine(pasta, "servidores.xml"));
            Assert.Equal("<ficheiro><nome>Sede</nome><xml>sede.xml</xml></ficheiro><ficheiro><nome>Filial</nome><xml>filial.xml</xml></ficheiro><ficheiro><nome>Central</nome><xml /></ficheiro>", servidores.DocumentElement.InnerXml);

            File.WriteAllText(Path.Combine(pasta, "um.xml"), "<dados><linha><v>1</v></linha></dados>");
            File.WriteAllText(Path.Combine(pasta, "dois.xml"), "<dados><linha><v>2</v></linha></dados>");
            // juntarXML(um, dois) is expected to append the rows of um.xml after those already in
            // dois.xml, leaving "2;1" in dois.xml.
            new IxnorenXML().juntarXML(Path.Combine(pasta, "um.xml"), Path.Combine(pasta, "dois.xml"));
            XmlDocument junto = new XmlDocument();
            junto.Load(Path.Combine(pasta, "dois.xml"));
            Assert.Equal("2;1", string.Join(";", new[] { junto.DocumentElement.ChildNodes[0].InnerText, junto.DocumentElement.ChildNodes[1].InnerText }));
        }

        /// <summary>
        /// Builds the system database from sql/dbinfoco.sql in the test output folder. The script
        /// is split on ';' and only the pieces containing the lowercase text "create table" are
        /// run, so the script's other statements are skipped.
        /// </summary>
        private static clsAplicacao AplicacaoComSistema(string nome, params string[] argumentos)
        {
            IxnorenSQL sistema = MariaDB.NovaBase("sistema");
            foreach (string instrucao in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "dbinfoco.sql")).Split(';'))
            {
                if (instrucao.Contains("create table"))
                    sistema.Execute(instrucao);
            }
            // Three users with their access values 15, 13 and 0, and two codes, one expiring in
            // 2099 and one in 2000. The assertions below rely on exactly these rows.
            sistema.Execute("insert into utilizadores values ('ana', 'Ana', 'x'), ('rui', 'Rui', 'y'), ('eva', 'Eva', 'z')");
            sistema.Execute("insert into acessos values ('ana', 15), ('rui', 13), ('eva', 0)");
            sistema.Execute("insert into siglas values ('EMP1', 'Empresa 1', 's', 'k', '2099-12-31'), ('VELHA', 'Antiga', 's', 'k', '2000-01-01')");
            clsAplicacao aplicacao = NovaAplicacao(nome, Path.GetTempPath(), argumentos);
            aplicacao._SQL._ligacaoSistema = sistema;
            return aplicacao;
        }

        [Fact]
        public void UtilizadorESiglaValidadosNaBaseDeSistema()
        {
            clsAplicacao aplicacao = AplicacaoComSistema("CRM3");
            clsAplicacaoGerais gerais = aplicacao._Gerais;
            // For the value 15, the test expects ana (15) and eva (0) accepted and rui (13)
            // refused with vSemAcessoAPP. A wrong password gives vPassIncorrecta, and an unknown
            // user gives vAcessoRestrito.
            Assert.Equal(MetodoGerais.Validacao.vTudoFixe, gerais.validarUser("ana", "x", 15));
            Assert.Equal(MetodoGerais.Validacao.vTudoFixe, gerais.validarUser("eva", "z", 15));
            Assert.Equal(MetodoGerais.Validacao.vSemAcessoAPP, gerais.validarUser("rui", "y", 15));
            Assert.Equal(MetodoGerais.Validacao.vPassIncorrecta, gerais.validarUser("ana", "errada", 15));
            Assert.Equal(MetodoGerais.Validacao.vAcessoRestrito, gerais.validarUser("ninguem", "x", 15));

            // A known code with the right key and a future expiry passes. A wrong key gives
            // vPassIncorrecta, an unknown code gives vÑExisteSigla, and the code that expired in
            // 2000 gives vAcessoRestrito.
            Assert.Equal(MetodoGerais.Validacao.vTudoFixe, gerais.validarSigla("EMP1", "k", DateTime.Now));
            Assert.Equal(MetodoGerais.Validacao.vPassIncorrecta, gerais.validarSigla("EMP1", "errada", DateTime.Now));
            Assert.Equal(MetodoGerais.Validacao.vÑExisteSigla, gerais.validarSigla("NADA", "k", DateTime.Now));
            Assert.Equal(MetodoGerais.Validacao.vAcessoRestrito, gerais.validarSigla("VELHA", "k", DateTime.Now));
        }

        [Fact]
        public void Passos4E5PelosArgumentos()
        {
            // The /opr, /opp, /sig and /sigpass pairs give the user, password, code and code key,
            // so steps 4 and 5 are expected to succeed from the arguments alone.
            clsAplicacao aplicacao = AplicacaoComSistema("CRM3", "/opr", "ana", "/opp", "x", "/sig", "EMP1", "/sigpass", "k");
            Assert.True(aplicacao.zPasso4_InitLogIn());
            Assert.True(aplicacao.zPasso5_InitSigla());

            aplicacao = AplicacaoComSistema("SISTEMA");
            Assert.True(aplicacao.zPasso5_InitSigla());
            // For the application named SISTEMA, step 5 is expected to reuse the system connection
            // object itself as _ligacao1.
            Assert.Same(aplicacao._SQL._ligacaoSistema, aplicacao._SQL._ligacao1);
        }
    }
}
