/*
 * Checks that IxnorenZIP zips a folder, subfolders included, and extracts it with the same
 * contents. It also checks that an IxnorenBackup built on a connection that failed refuses both
 * backup and restore and records the same connection message for each.
 */
using System.IO;
using Xunit;

namespace Belsavo.Testes
{
    public class BackupTests
    {
        [Fact]
        public void ZipDeUmaPastaEhExtraidoIgual()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "ixnorenzip");
            // Removes output from an earlier run so the extracted files can only come from this
            // zip.
            if (Directory.Exists(raiz)) Directory.Delete(raiz, true);
            string pasta = Path.Combine(raiz, "origem");
            Directory.CreateDirectory(Path.Combine(pasta, "sub"));
            File.WriteAllText(Path.Combine(pasta, "tabela.xml"), "<tabela>1</tabela>");
            File.WriteAllText(Path.Combine(pasta, "sub", "outra.xml"), "<outra/>");
            string zip = Path.Combine(raiz, "copia.zip");

            IxnorenZIP.Zip_Diretorio(pasta, zip);
            string extraida = Path.Combine(raiz, "extraida");
            IxnorenZIP.UnZip_Ficheiro(zip, extraida);

            Assert.Equal("<tabela>1</tabela>", File.ReadAllText(Path.Combine(extraida, "tabela.xml")));
            Assert.Equal("<outra/>", File.ReadAllText(Path.Combine(extraida, "sub", "outra.xml")));
        }

        [Fact]
        public void BackupEReposicaoSemLigacaoDevolvemFalso()
        {
            IxnorenSQL ligacao = new IxnorenSQL();
            // The database and user do not exist, so the connection is expected to fail and leave
            // the IxnorenSQL object unconnected for the backup below.
            Assert.False(ligacao.conectar(MariaDB.Servidor, "belsavo_nenhuma", "ninguem", "errada", IxnorenSQL.ServerType._MYSQL, 5));
            IxnorenBackup copia = new IxnorenBackup(ligacao);

            Assert.False(copia.ExecutarBackup(Path.GetTempPath()));
            Assert.Equal("Não foi possivel estabelecer ligação com o servidor.", copia._erros[""]);
            Assert.False(copia.ExecutarReposicao(Path.Combine(Path.GetTempPath(), "nenhum.zip")));
            Assert.Equal("Não foi possivel estabelecer ligação com o servidor.", copia._erros[""]);
        }
    }
}
