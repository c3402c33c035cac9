using System.IO;
using System.IO.Compression;

namespace Belsavo
{
    /// <summary>
    /// Comprime uma pasta num ficheiro zip e extrai um zip para uma pasta
    /// </summary>
    public static class IxnorenZIP
    {
        //comprime a pasta, com as subpastas, para o ficheiro zip (um zip já existente é substituído)
        public static void Zip_Diretorio(string pasta_, string ficheiroZip_)
        {
            if (File.Exists(ficheiroZip_))
            {
                File.Delete(ficheiroZip_);
            }
            ZipFile.CreateFromDirectory(pasta_, ficheiroZip_, CompressionLevel.Optimal, false);
        }

        //extrai o ficheiro zip para a pasta, substituindo os ficheiros que já lá estejam
        public static void UnZip_Ficheiro(string ficheiroZip_, string pasta_)
        {
            using (ZipArchive zip_ = ZipFile.OpenRead(ficheiroZip_))
            {
                foreach (ZipArchiveEntry entrada_ in zip_.Entries)
                {
                    string destino_ = Path.Combine(pasta_, entrada_.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(destino_));
                    if (entrada_.Name != "")
                    {
                        entrada_.ExtractToFile(destino_, true);
                    }
                }
            }
        }
    }
}
