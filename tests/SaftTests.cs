/*
 * Round-trips the sample SAF-T files of versions 1.00 to 1.03 through SAFT.GetSAFT, Validar,
 * CarregarDoFicheiro and GuardarFicheiroSAFT. It also checks decimal handling under the pt-PT
 * culture, element order taken from the schema in XmlReflection, and how bad input is reported.
 * Each file is opened with Abrir, so validation messages collect in a list that serves as the
 * assertion's failure text. XmlBelsavoTests checks that XmlBelsavo loads a document, takes its
 * schema from xsi:noNamespaceSchemaLocation or from the program folder, and validates on
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Xunit;

namespace Belsavo.Testes
{
    public class SaftTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the program folder is prepared before
        /// every one.
        /// </summary>
        public SaftTests()
        {
            PastaDoPrograma.Preparar();
        }

        /// <summary>
        /// Sample files are looked up in a "dados" folder beside the test assembly.
        /// </summary>
        public static string Dados(string nome)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados", nome);
        }

        public static SAFT Abrir(string caminho, List<string> mensagens)
        {
            SAFT saft = SAFT.GetSAFT(caminho);
            // The handler is attached before any other call, so messages raised by Validar are
            // kept.
            saft.MensagemDeValidacao += m => mensagens.Add(m);
            return saft;
        }

        /// <summary>
        /// The parameter is dynamic because each version has its own SAF-T class with the same
        /// member names; the casts give Assert.Equal static types to bind to.
        /// </summary>
        private static void VerificarConteudo(dynamic saft)
        {
            Assert.Equal("Empresa Exemplo Lda", (string)saft.Cabeçalho.NomeEmpresa);
            Assert.Single(saft.Ficheiros.Clientes);
            Assert.Equal("C1", saft.Ficheiros.Clientes[0].ToString());
            Assert.Equal("Porto", (string)saft.Ficheiros.Clientes[0].MoradaSede.Cidade);
            Assert.Equal("Braga", (string)saft.Ficheiros.Clientes[0].MoradaArmazém.Cidade);
            Assert.Equal(2, (int)saft.Ficheiros.PlanoDeContas.Count);
            Assert.Equal("P1", saft.Ficheiros.Produtos[0].ToString());
            Assert.Single(saft.Documentos.Facturas);
            Assert.Single(saft.Documentos.Facturas[0].Linhas);
            dynamic transaccao = saft.Entradas.Diários[0].Transacções[0];
            Assert.Equal(2, (int)transaccao.Linhas.Count);
            // Convert accepts whatever type each version exposes for the field.
            Assert.Equal("211", Convert.ToString(transaccao.Linhas[0].ContaDoMovimento));
            // With the invariant culture, a text value "123.45" is read with a dot even though the
            // thread runs under pt-PT.
            Assert.Equal(123.45, Convert.ToDouble(transaccao.Linhas[0].Débito, CultureInfo.InvariantCulture));
            Assert.Equal("C1", Convert.ToString(transaccao.Cliente));
            Assert.Equal("F1", Convert.ToString(transaccao.Fornecedor));
            Assert.Equal("2012-01-10 VD 1", Convert.ToString(saft.Documentos.Facturas[0].Movimento));
            Assert.Equal(4.75, Convert.ToDouble(saft.Documentos.Facturas[0].Linhas[0].PreçoUnitario, CultureInfo.InvariantCulture));
        }

        [Theory]
        [InlineData("1_00")]
        [InlineData("1_01")]
        [InlineData("1_02")]
        [InlineData("1_03")]
        public void LerValidarGravarEAbrirDeNovoComCulturaPortuguesa(string versao)
        {
            CultureInfo cultura = CultureInfo.CurrentCulture;
            // pt-PT writes decimals with a comma, so the round trip fails if any number is read or
            // written with the current culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            try { LerValidarGravarEAbrirDeNovo(versao); }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }
        }

        private static void LerValidarGravarEAbrirDeNovo(string versao)
        {
            List<string> mensagens = new List<string>();
            SAFT saft = Abrir(Dados("saft_" + versao + ".xml"), mensagens);
            // GetSAFT picks the class from the file's version: "1_03" gives SAFT_PT.v1_03.
            Assert.Equal("SAFT_PT.v" + versao, saft.GetType().Namespace);
            // Validar runs before CarregarDoFicheiro, and the joined messages show why validation
            // failed.
            Assert.True(saft.Validar(), string.Join("\n", mensagens));
            Assert.True(saft.CarregarDoFicheiro());
            VerificarConteudo(saft);

            string gravado = Path.Combine(Path.GetTempPath(), "gravado_" + versao + ".xml");
            Assert.True(saft.GuardarFicheiroSAFT(gravado));
            List<string> mensagens2 = new List<string>();
            SAFT reaberto = Abrir(gravado, mensagens2);
            // The saved file must be detected as the same version it was read from.
            Assert.Equal(saft.GetType(), reaberto.GetType());
            Assert.True(reaberto.Validar(), string.Join("\n", mensagens2));
            Assert.True(reaberto.CarregarDoFicheiro());
            VerificarConteudo(reaberto);
        }

        [Fact]
        public void ClienteDesconhecidoDaFacturaFicaVazio()
        {
            string texto = File.ReadAllText(Dados("saft_1_02.xml"));
            // LastIndexOf takes the last CustomerID, which the test treats as the invoice's. 27 is
            // the length of "<CustomerID>C1</CustomerID>" (12 + 2 + 13), so the whole tag is
            // swapped for C9, a customer not in the file.
            int ultimo = texto.LastIndexOf("<CustomerID>C1</CustomerID>");
            string caminho = Path.Combine(Path.GetTempPath(), "cliente_1_02.xml");
            File.WriteAllText(caminho, texto.Substring(0, ultimo) + "<CustomerID>C9</CustomerID>" + texto.Substring(ultimo + 27));
            SAFT_PT.v1_02.SAFT_PT saft = (SAFT_PT.v1_02.SAFT_PT)SAFT.GetSAFT(caminho);
            Assert.True(saft.CarregarDoFicheiro());
            // The unknown customer does not stop loading; the invoice's Cliente is left null.
            Assert.Null(saft.Documentos.Facturas[0].Cliente);
        }

        [Theory]
        [InlineData("1_01")]
        [InlineData("1_02")]
        [InlineData("1_03")]
        public void ConservatoriaENumeroNumCabecalhoSemRegisto(string versao)
        {
            dynamic saft = SAFT.GetSAFT(Dados("saft_" + versao + ".xml"));
            Assert.True(saft.CarregarDoFicheiro());
            dynamic cabecalho = saft.Cabeçalho;
            // With no registo object on the header, the two setters are still expected to store
            // and return their values.
            cabecalho.RegistoEmpresa = null;
            cabecalho.Conservatoria = "Lisboa";
            cabecalho.NumeroRegisto = "123";
            Assert.Equal("Lisboa", (string)cabecalho.Conservatoria);
            Assert.Equal("123", (string)cabecalho.NumeroRegisto);
        }

        [Fact]
        public void Versao100SomaOsTotaisEmDecimalEEscreveDecimaisInvariantes()
        {
            CultureInfo cultura = CultureInfo.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");
            try
            {
                string caminho = Path.Combine(Path.GetTempPath(), "total_1_00.xml");
                // Under pt-PT the value must still come back as "1234567.89", with a dot.
                File.WriteAllText(caminho, File.ReadAllText(Dados("saft_1_00.xml")).Replace("<GrossTotal>123</GrossTotal>", "<GrossTotal>1234567.89</GrossTotal>"));
                SAFT_PT.v1_00.SAFT_PT saft = (SAFT_PT.v1_00.SAFT_PT)SAFT.GetSAFT(caminho);
                Assert.True(saft.CarregarDoFicheiro());
                Assert.Equal("1234567.89", saft.Documentos.Vendas[0].DébitoTotal);

                System.Data.DataTable tabela = new System.Data.DataTable();
                tabela.Columns.Add("GrossTotal", typeof(decimal));
                tabela.Rows.Add(12.5m);
                // A decimal 12.5 passed through PreencherNode is expected as "12.50": two decimals
                // with a dot, not the pt-PT "12,50".
                SAFT_PT.v1_00.DocumentTotalsFAC totais = new SAFT_PT.v1_00.DocumentTotalsFAC(saft);
                SAFT.PreencherNode(tabela.Rows[0], totais, false);
                Assert.Equal("12.50", totais.TotalAPagar);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = cultura; }
        }

        [Fact]
        public void ElementoComUmSoFilhoCriaOObjecto()
        {
            string caminho = Path.Combine(Path.GetTempPath(), "pagamento.xml");
            // Settlement gets a single child, SettlementAmount, and the object must still be
            // created with Desconto 1.5.
            File.WriteAllText(caminho, File.ReadAllText(Dados("saft_1_03.xml")).Replace("<GrossTotal>123</GrossTotal>", "<GrossTotal>123</GrossTotal><Settlement><SettlementAmount>1.5</SettlementAmount></Settlement>"));
            List<string> mensagens = new List<string>();
            SAFT_PT.v1_03.SAFT_PT saft = (SAFT_PT.v1_03.SAFT_PT)Abrir(caminho, mensagens);
            Assert.True(saft.Validar(), string.Join("\n", mensagens));
            Assert.True(saft.CarregarDoFicheiro());
            Assert.Equal(1.5, saft.Documentos.Facturas[0].Totais.Pagamento.Desconto);
        }

        /// <summary>A record as XmlReflection writes it: private fields named as the schema's elements.</summary>
        private class Ficha
        {
            /// <summary>
            /// a and b fill the schema's choice; b is null, so only a is expected in the output.
            /// </summary>
            private string a = "x";
            private string b = null;
            /// <summary>
            /// The schema types data as xs:date, so only "2012-01-10" is written, without the time.
            /// </summary>
            private DateTime data = new DateTime(2012, 1, 10);
            /// <summary>
            /// nota sits in an optional sequence and is written because it has a value.
            /// </summary>
            private string nota = "n";
        }

        [Fact]
        public void XmlReflectionSegueAOrdemEOsTiposDoEsquema()
        {
            string xsd = Path.Combine(Path.GetTempPath(), "ficha.xsd");
            File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"ficha\"><xs:complexType><xs:sequence>"
                + "<xs:choice><xs:element name=\"a\" type=\"xs:string\"/><xs:element name=\"b\" type=\"xs:string\"/></xs:choice>"
                + "<xs:element name=\"data\" type=\"xs:date\"/><xs:sequence minOccurs=\"0\"><xs:element name=\"nota\" type=\"xs:string\"/></xs:sequence>"
                + "<xs:any namespace=\"##other\" minOccurs=\"0\" processContents=\"skip\"/></xs:sequence></xs:complexType></xs:element></xs:schema>");
            Belsavo.Xml.XmlReflection.SetCaminhoEsquema("", xsd);
            Belsavo.Xml.XmlReflection.Documento = new XmlDocument();
            // The expected output follows the schema's order, leaves out the null member of the
            // choice, and adds nothing for the optional xs:any.
            Assert.Equal("<ficha><a>x</a><data>2012-01-10</data><nota>n</nota></ficha>", Belsavo.Xml.XmlReflection.CriarXmlElement("ficha", new Ficha()).OuterXml);
        }

        [Fact]
        public void FicheiroQueNaoESaftEhRecusado()
        {
            string caminho = Path.Combine(Path.GetTempPath(), "nao_saft.xml");
            File.WriteAllText(caminho, "<Documento><Linha>1</Linha></Documento>");
            // Assert.Throws needs exactly System.Exception, not a subtype.
            Exception erro = Assert.Throws<Exception>(() => SAFT.GetSAFT(caminho));
            Assert.StartsWith("Ficheiro não é SAF-T-PT!", erro.Message);
        }

        [Fact]
        public void FicheiroQueQuebraOEsquemaEhReportadoPorLinha()
        {
            string caminho = Path.Combine(Path.GetTempPath(), "quebrado.xml");
            // "abc" in a numeric total breaks the schema while the file stays well-formed XML.
            File.WriteAllText(caminho, File.ReadAllText(Dados("saft_1_03.xml")).Replace("<GrossTotal>123</GrossTotal>", "<GrossTotal>abc</GrossTotal>"));
            List<string> mensagens = new List<string>();
            SAFT saft = Abrir(caminho, mensagens);
            Assert.False(saft.Validar());
            Assert.False(saft.EstaValido);
            // Each schema error is expected as its own message starting with "Linha " and naming
            // the element, with a general message as well.
            Assert.Contains(mensagens, m => m.StartsWith("Linha ") && m.Contains("GrossTotal"));
            Assert.Contains("Existem problemas com o ficheiro XML!", mensagens);
        }

        [Fact]
        public void ElementoComMaiusculasErradasEhCorrigidoPeloValidar()
        {
            string caminho = Path.Combine(Path.GetTempPath(), "maiusculas.xml");
            // Only the case of the Header tags changes, so the element name no longer matches the
            // schema.
            File.WriteAllText(caminho, File.ReadAllText(Dados("saft_1_03.xml")).Replace("<Header>", "<header>").Replace("</Header>", "</header>"));
            List<string> mensagens = new List<string>();
            SAFT saft = Abrir(caminho, mensagens);
            Assert.True(saft.Validar(), string.Join("\n", mensagens));
            // Validar is expected to report "Tentar de novo!", validate again with the case
            // corrected, and then return true.
            Assert.Contains("Tentar de novo!", mensagens);
            Assert.True(saft.CarregarDoFicheiro());
            // The header is then read from the corrected file.
            Assert.Equal("Empresa Exemplo Lda", ((dynamic)saft).Cabeçalho.NomeEmpresa);
        }
    }
}

namespace Belsavo.Testes
{
    public class XmlBelsavoTests
    {
        [Fact]
        public void CarregaOXmlEJuntaOEsquemaIndicado()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "xmlbelsavo");
            Directory.CreateDirectory(pasta);
            string xsd = Path.Combine(pasta, "nota.xsd");
            File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"nota\" type=\"xs:int\"/></xs:schema>");
            string xml = Path.Combine(pasta, "nota.xml");
            // The schema location is the absolute path of the xsd written just above.
            File.WriteAllText(xml, "<nota xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"" + xsd + "\">5</nota>");
            Belsavo.Xml.XmlBelsavo documento = new Belsavo.Xml.XmlBelsavo(xml);
            // One schema is expected: the one named by xsi:noNamespaceSchemaLocation.
            Assert.Equal(1, documento.Schemas.Count);

            File.WriteAllText(xml, "<nota xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"" + xsd + "\">abc</nota>");
            // The constructor itself validates, so a non-integer value throws before any other
            // call.
            Assert.ThrowsAny<System.Xml.Schema.XmlSchemaValidationException>(() => new Belsavo.Xml.XmlBelsavo(xml));
        }

        [Fact]
        public void SemLocalDoEsquemaUsaOEsquemaDaPastaDoPrograma()
        {
            string pasta = Path.Combine(Path.GetTempPath(), "xmlbelsavo");
            Directory.CreateDirectory(pasta);
            // The XML below names no schema location, so the schemas are expected from the program
            // folder: nota.xsd for a root with no namespace, and ficha.xsd for urn:ficha.
            File.WriteAllText(Path.Combine(System.Windows.Forms.Application.StartupPath, "nota.xsd"), "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"nota\" type=\"xs:int\"/></xs:schema>");
            File.WriteAllText(Path.Combine(System.Windows.Forms.Application.StartupPath, "ficha.xsd"), "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"urn:ficha\"><xs:element name=\"ficha\" type=\"xs:int\"/></xs:schema>");
            string xml = Path.Combine(pasta, "sem_local.xml");
            File.WriteAllText(xml, "<nota>7</nota>");
            Assert.Equal(1, new Belsavo.Xml.XmlBelsavo(xml).Schemas.Count);
            File.WriteAllText(xml, "<ficha xmlns=\"urn:ficha\">abc</ficha>");
            // The namespaced root is checked against ficha.xsd from the program folder, so "abc"
            // fails as an int.
            Assert.ThrowsAny<System.Xml.Schema.XmlSchemaValidationException>(() => new Belsavo.Xml.XmlBelsavo(xml));
        }

        [Fact]
        public void FicheiroEmFaltaLancaFileNotFound()
        {
            Assert.Throws<FileNotFoundException>(() => new Belsavo.Xml.XmlBelsavo(Path.Combine(Path.GetTempPath(), "nao_existe.xml")));
        }

        [Fact]
        public void NovoSaftGravaUmFicheiroDaVersao101()
        {
            PastaDoPrograma.Preparar();
            string caminho = Path.Combine(Path.GetTempPath(), "novo.xml");
            // NewtSAFT gives a new document that is saved and read back as version 1.01.
            Assert.True(SAFT.NewtSAFT().GuardarFicheiroSAFT(caminho));
            SAFT novo = SAFT.GetSAFT(caminho);
            Assert.IsType<SAFT_PT.v1_01.SAFT_PT>(novo);
            Assert.True(novo.CarregarDoFicheiro());
        }
    }
}
