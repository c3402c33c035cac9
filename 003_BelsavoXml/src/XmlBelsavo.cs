/*
 * Loads an XML file into this XmlDocument and validates it against an XSD when one can be found.
 * The path constructor reads the file, takes the root's namespace, and finds the schema location
 * in one of three places: xsi:schemaLocation, xsi:noNamespaceSchemaLocation, or a file named after
 * the root element in the startup folder. Validar then resolves that location as a remote URL, a
 * local file or a file the user picks in a dialog, and loads it into Schemas. Validate runs only
 * when Validar returns true. Any failure in reading, parsing or validation reaches the caller as
 * an exception.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Xml.Schema;


namespace Belsavo.Xml
{
    /// <summary>
    /// Because the class inherits XmlDocument, a constructed instance is the loaded document
    /// itself, and the schema that Validate checks against lives in its inherited Schemas
    /// collection.
    /// </summary>
    public class XmlBelsavo : System.Xml.XmlDocument
    {
        /// <summary>
        /// Classe para Processar XML's com Xml Schema 
        /// Vem já com predefinições de alguns Métodos e mecanismos
        /// (Por enquanto a classe principal referecia sempre a chave xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance")
        /// </summary>
        
        //Caminho completo do Ficheiro do documento XML no Disco Rigido
        private string caminho;
        //Diretorio actual do Ficheiro Xml 
        private string pasta;
        //Nome Espaço actual
        private string nspace;
        //Ficheiro Xml Schema para a construção
        private string xsd;
        //Esquema XML Schema
        private XmlSchema esquema;

        /// <summary>
        /// Construtor do XML Belsavo
        /// </summary>
        public XmlBelsavo()
        {
            caminho = "";
            // The startup folder serves as the fallback XSD location, as the target for downloaded
            // schemas and as the opening folder of the file dialog.
            pasta = Application.StartupPath;
            // This value holds only until a file is loaded, when the root's NamespaceURI replaces
            // it; that may be an empty string for a document without a namespace.
            nspace = "http://schemas.example/";
        }

        /// <summary>
        /// Construtor do XML Belsavo
        /// Pode Carregar Ficheiros Xml que no documento possuam 
        /// Referencias ao local do Xml Schema (XSD) para a Validação
        /// </summary>
        /// <param name="caminho">Caminho do Ficheiro XML para carregar</param>
        public XmlBelsavo(string caminho)
            : this()
        {
            //Obtem o caminho do Ficheiro
            this.caminho = caminho;
            //Verifica se o ficheiro existe
            if (File.Exists(caminho))
            {
                // Nothing is swallowed here: a parse error, a missing root, a bad schemaLocation
                // or a validation error all reach the caller of the constructor.
                try
                {
                    //obtem o texto contido no ficheiro
                    string xmldoc = File.ReadAllText(caminho);
                    //carrega o xml sem resolver entidades externas
                    this.XmlResolver = null;
                    this.LoadXml(xmldoc);
                    //Obtem o Nome Espaço (Namespace)
                    nspace = this.DocumentElement.NamespaceURI;
                    // HasAttribute compares the qualified name, so the schema attributes are found
                    // only when the document uses the literal prefix xsi.
                    if (nspace != "" && this.DocumentElement.HasAttribute("xsi:schemaLocation"))
                    {
                        //Obtem o caminho do ficheiro XSD
                        string schemaPath = this.DocumentElement.Attributes["xsi:schemaLocation"].Value;
                        xsd = schemaPath.Substring(nspace.Length).Trim();
                    }
                    else
                    {
                        if (this.DocumentElement.HasAttribute("xsi:noNamespaceSchemaLocation"))
                        {
                            //Obtem o caminho do ficheiro XSD
                            xsd = this.DocumentElement.Attributes["xsi:noNamespaceSchemaLocation"].Value;
                        }
                        else
                        {
                            // With no schema attribute, the schema is expected in the startup
                            // folder under the root element's name, e.g. Fatura becomes
                            // <startup>\Fatura.xsd.
                            xsd = this.pasta + "\\" + this.DocumentElement.Name + ".xsd";
                        }
                    }
                    //Valida o ficheiro Xml, quando há esquema
                    if (Validar()) this.Validate(null);
                }
                catch (Exception err)
                {
                    // The same exception object is passed on, so callers see the original
                    // exception type.
                    throw err; 
                }
            }
            else
            {
                //Caso acabe disparar a excepção
                throw new FileNotFoundException("O ficheiro não foi encontrado!", caminho);
            }
        }

        /// <summary>
        /// Procura o esquema XML na Internet ou no ficheiro
        /// </summary>
        /// <returns>Caso tenha sucedido o método</returns>
        private bool Validar()
        {
            //cria o conjunto de esquemas
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            //cria a variavel Logica para utilizar perante excepcoes!
            bool ficheiroURL = false;
            // Any exception from here on makes the method return false, so the document is loaded
            // but never validated.
            try
            {
                //Tenta saber se o documento XML possui um link para o documento XSD
                
                    Uri endereco;
                    try
                    {
                        // A relative path such as "pedido.xsd" is not an absolute URI, so the
                        // constructor throws, the empty catch absorbs it and the path is treated
                        // as a local file.
                        endereco = new Uri(xsd, UriKind.Absolute);
                        //um caminho de ficheiro no disco não é um URL
                        ficheiroURL = !endereco.IsFile;
                        // A file: URI is turned into a plain local path, so it takes the
                        // local-file branch below.
                        if (endereco.IsFile) xsd = endereco.LocalPath;
                    }
                    catch (Exception) { }
                //Verifica se o caminho é um URL
                if (!ficheiroURL)
                {
                    //Verifica se o caminho de ficheiro de XSD existe (relativo à pasta do XML)
                    xsd = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(this.caminho)), xsd);
                    // Path.Combine keeps xsd unchanged when it is already absolute, e.g. the
                    // startup-folder fallback; a relative xsd is joined to the XML file's folder.
                    if (!File.Exists(xsd))
                    {
                        // Modal WinForms dialogs are shown here, so loading a document without a
                        // reachable schema can block and wait for user input.
                        DialogResult pesquisa = System.Windows.Forms.MessageBox.Show("O Documento Xml não tem um esquema de validação definido!\r\n Deseja procurar um esquema de validação?", "XSD não definido!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (pesquisa == DialogResult.Yes)
                        {
                            //Seleccione o ficheiro XSD para o esquema XML.
                            OpenFileDialog abrir = new OpenFileDialog();
                            abrir.Multiselect = false;
                            abrir.ShowReadOnly = true;
                            abrir.AddExtension = true;
                            abrir.CheckFileExists = true;
                            abrir.CheckPathExists = true;
                            abrir.Filter = "Xml Schema (XSD)|*.xsd";
                            abrir.FilterIndex = 0;
                            abrir.InitialDirectory = pasta;
                            abrir.ShowHelp = false;
                            abrir.SupportMultiDottedExtensions = true;
                            abrir.Title = "Seleccione o esquema para validar!";
                            DialogResult dialog = abrir.ShowDialog();
                            if (dialog == DialogResult.OK)
                            {
                                // If the dialog is cancelled, xsd keeps the missing path,
                                // schemaSet.Add below throws, and the catch returns false.
                                xsd = abrir.FileName;
                            }
                        }
                        else
                        {
                            // Declining the search empties xsd, which makes the method return
                            // false below.
                            xsd = "";
                        }
                    }
                }
                else
                {
                    try
                    {
                        WebClient c = new WebClient();
                        // A copy is saved as <startup>\<root>.xsd, but xsd still holds the URL, so
                        // schemaSet.Add reads the schema from the network again.
                        c.DownloadFile(xsd, pasta + "\\" + this.DocumentElement.Name + ".xsd");
                    }
                    catch (WebException) { xsd = ""; }
                    catch (Exception) { xsd = ""; }
                }

                // An empty xsd means no schema is available from any source.
                if (xsd != "")
                {
                    //Adiciona o esquema ao conjunto de esquemas
                    esquema = schemaSet.Add(nspace, xsd);
                }
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }
            //Adiciona o conjunto de esquemas ao esquema XML que está a ser utilizado.
            this.Schemas.Add(schemaSet);
            // The set becomes part of this document's Schemas, which the constructor's
            // Validate(null) uses; with a null handler, Validate throws on the first validation
            // error.
            return true;
        }
    }
}
