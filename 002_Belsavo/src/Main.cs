/*
 * Drives application start-up. It finds and loads a server configuration file, connects to the SQL
 * server and to the system database, logs the user in and validates a "sigla". clsAplicacao holds
 * the general settings, paths, SQL connections and main form, and start() runs five steps in
 * order, each only after the previous one returns true. The configuration step can first turn
 * legacy .cfg or .ini text files into XML through IxnorenXML. IxnorenXML is a small builder that
 * appends each new element under a parent chosen by a level counter.
 */
using System; using System.Collections.Generic; using System.Linq;
using System.Windows.Forms; using System.IO; using Belsavo;
using System.Data; using System.Xml;
using frmPrincipal = Belsavo.FormaSAFT_1_03;
namespace Belsavo
{ public partial class FormaSAFT_1_02 : DevExpress.XtraEditors.XtraForm{public static string cam_auto="";}
    /// <summary>
    /// Start-up controller that groups the general settings, path info and SQL connections used by
    /// the step methods below.
    /// </summary>
    internal class clsAplicacao
    {
        public clsAplicacaoGerais _Gerais;
        public clsAplicacaoPaths _PATHS;
        public clsAplicacaoSQL _SQL;
        /// <summary>
        /// The main form the application was started with, stored as given.
        /// </summary>
        public frmPrincipal _formPrincipal;
        public string _style;

        public clsAplicacao(string nomeAplicacao_, frmPrincipal frmPrincipal_, string[] argumentos_,string style_)
        {
            this._formPrincipal = frmPrincipal_;
            // The application name and command-line arguments go to the general settings, where
            // the "/ini", "/opr", "/opp", "/sig" and "/sigpass" switches are later looked up.
            this._Gerais = new clsAplicacaoGerais(nomeAplicacao_, argumentos_);
            this._PATHS = new clsAplicacaoPaths();
            this._SQL = new clsAplicacaoSQL();
            this._style = style_;
        }
        /// <summary>
        /// Returns true only when every step succeeds. The first step that fails shows its own
        /// message box, and no later step runs.
        /// </summary>
        public bool start()
        { 
           
            bool retorno_ = false;
            // When the application does not use XML configs, no step runs and start-up counts as
            // successful.
            if (this._Gerais._aplicacao._UsaXMLConfigs)
            {
                if (this.zPasso1_InitDadosPassados())
                {
                    if (this.zPasso2_InitServidor())
                    {
                        if( zPasso3_InitLigacaoAoSistema() )
                        {
                            if (this.zPasso4_InitLogIn())
                            {
                                if (this.zPasso5_InitSigla())
                                {
                                    retorno_ = true;
                                }
                                else
                                {
                                    MessageBox.Show("Não foi possivel validar a sigla.");
                                }
                            }
                            else
                            {
                                MessageBox.Show("Não foi possivel validar o utilizador.");
                            }
                        }
                        else
                        {
                            MessageBox.Show("Não foi possivel estabelecer ligação com a base dados de Sistema.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Não foi possivel estabelecer ligação com o servidor.");
                    }
                }
                else
                {
                    MessageBox.Show("Não foi possivel ler o ficheiro de configurações (XML).");
                }
            }
            else
            {
                retorno_ = true;
            }
            return retorno_;
        }
        /// <summary>
        /// Runs only the configuration and connection steps, with no login, no sigla and no message
        /// boxes, and reports whether all three succeeded.
        /// </summary>
        public bool AutenticarServidorSistema()
        {
            bool retorno_ = false;
           
            if (this.zPasso1_InitDadosPassados())
            {
                if (this.zPasso2_InitServidor())
                {
                    if (zPasso3_InitLigacaoAoSistema())
                    {
                        retorno_ = true;
                    }
                }
            }
         
            return retorno_;
        }
        #region passos do start
        /// <summary>
        /// Looks for the server configuration in a fixed order. First the file named by the "/ini"
        /// argument, then servidores.xml, then servidores.cfg (converted to servidores.xml first),
        /// then belsavo.xml. All paths are relative to the application folder.
        /// </summary>
        public bool zPasso1_InitDadosPassados()
        {
            bool retorno_ = false;

            #region check Path das Configurações
            frmNovoServidor novoServidor;
            // The file named by "/ini" is tried first. If it is missing or fails to load,
            // servidores.xml is tried inside this branch, and the outer check below runs again if
            // that also fails.
            if (_Gerais._Argumentos.Contains("/ini"))
            {
                if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\" + _Gerais.GetArgumento("/ini")))
                {
                    retorno_ = _Gerais.SetINI(_PATHS._PATHaplicacao + "\\" + _Gerais.GetArgumento("/ini"));
                }
                if (retorno_ == false)
                {
                    if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\servidores.xml"))
                    {
                        // LerServidores returns a file name that may be empty, which is joined to
                        // the application folder before loading.
                        retorno_ = _Gerais.SetINI(_PATHS._PATHaplicacao + "\\" + LerServidores(_PATHS._PATHaplicacao + "\\servidores.xml"));
                    }
                }
            }
            if (retorno_ == false)
            {
                if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\servidores.xml"))
                {
                    retorno_ = _Gerais.SetINI(_PATHS._PATHaplicacao + "\\" + LerServidores(_PATHS._PATHaplicacao + "\\servidores.xml"));
                }
                else
                {
                    if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\servidores.cfg"))
                    {

                        // The legacy list is rewritten as servidores.xml, so the same reader
                        // handles both formats.
                        ServidoresToXML(_PATHS._PATHaplicacao + "\\servidores.cfg");
                        retorno_ = _Gerais.SetINI(_PATHS._PATHaplicacao + "\\" + LerServidores(_PATHS._PATHaplicacao + "\\servidores.xml"));
                    }
                    else
                    {
                        if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\belsavo.xml"))
                        {
                            retorno_ = _Gerais.SetINI(_PATHS._PATHaplicacao + "\\belsavo.xml");
                        }
                        else
                        {
                            if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\infoco.ini"))
                            {
                                // The conversion only writes belsavo.xml and leaves the result
                                // false. This start fails, and belsavo.xml is found first on the
                                // next run.
                                IniToXML(_PATHS._PATHaplicacao + "\\infoco.ini", "belsavo.xml");
                            }
                            else
                            {
                                // With no configuration file at all, a new-server dialog is shown,
                                // but the result stays false, so this start fails.
                                novoServidor = new frmNovoServidor();
                                novoServidor.ShowDialog();
                            }
                        }
                    }
                }
            }
            #endregion

            return retorno_;
        }
        /// <summary>
        /// Converts a key=value text file into an XML file in the application folder. The root
        /// element is named after novoFicheiro, with a "definicao" element under it holding one
        /// child per recognised key.
        /// </summary>
        public void IniToXML(string endereco,string novoFicheiro)
        {
            string linha_ = "";
            string chave_ = "";
            string valor_ = "";
            int PosicaoIgual_ = 0;

            // The reader is opened before the try block and closed after it. A read error
            // therefore skips the save but still closes the file.
            StreamReader FicheiroLeitura_ = File.OpenText(endereco);
            IxnorenXML ixnorenXML_ = new IxnorenXML();
            ixnorenXML_.CriarNovoXML(novoFicheiro);
            ixnorenXML_.adicionarDeclaracao("1.0", "utf-8", "");
            // Level 1 makes "definicao" a child of the root, and level 2 makes the key elements
            // children of "definicao".
            ixnorenXML_.subirNivel();
            ixnorenXML_.adicionarNO("definicao");
            ixnorenXML_.subirNivel();
            	
           
            try
            {
                while ((linha_ = FicheiroLeitura_.ReadLine()) != null)
                {
                    if (linha_.Length > 0)
                    {
                        // Only a first character of '#' marks a comment. A line starting with a
                        // space then '#' is not treated as a comment.
                        if (linha_.Substring(0, 1).Trim() != "#")
                        {
                            PosicaoIgual_ = linha_.IndexOf('=');
                            // Lines with no '=' or starting with '=' are skipped. For example,
                            // "Server = host1" gives key "server" and value "host1", written as a
                            // server element with text host1.
                            if (PosicaoIgual_ > 0)
                            {
                                chave_ = linha_.Substring(0, PosicaoIgual_).Trim().ToLower();
                                valor_ = linha_.Substring(PosicaoIgual_ + 1).Trim();

                                // Only these six keys are kept. info_user and info_pass are
                                // renamed to user and pass, and a repeated key produces a repeated
                                // element.
                                switch (chave_) 
                                {
                                    case "sgbd":
                                         ixnorenXML_.adicionarNO("sgbd", valor_);
                                        break;
                                    case "server":
                                        ixnorenXML_.adicionarNO("server", valor_);
                                        break;
                                    case "info_user":
                                        ixnorenXML_.adicionarNO("user", valor_);
                                        break;
                                    case "info_pass":
                                        ixnorenXML_.adicionarNO("pass", valor_);
                                        break;
                                    case "encript":
                                        ixnorenXML_.adicionarNO("encript", valor_);
                                        break;
                                    case "timeout":
                                        ixnorenXML_.adicionarNO("timeout", valor_);
                                        break;
                                    default:                                
                                        break;
                                }
                            }
                        }
                    }
                }
                // The file name also served as the root element name, so a call with "belsavo.xml"
                // writes belsavo.xml whose root element is belsavo.xml.
                ixnorenXML_.gravarDocumento(_PATHS._PATHaplicacao + "\\" + novoFicheiro);
            }
            catch (Exception)
            {  }
            FicheiroLeitura_.Close(); 
        }
        /// <summary>
        /// Converts servidores.cfg into servidores.xml, writing one "ficheiro" entry per
        /// non-comment line. Each line is fixed-width: the first 40 characters are the display name
        /// and the rest is the file name, with ".ini" turned into ".xml". A non-empty line shorter
        /// than 40 characters is all name, with an empty file name.
        /// </summary>
        public void ServidoresToXML(string endereco)
        {
            string linha_ = "";
            StreamReader FicheiroLeitura_ = File.OpenText(endereco);
            IxnorenXML ixnorenXML_ = new IxnorenXML();
            // Root is "servidores" at level 0. After subirNivel, each "ficheiro" goes at level 1
            // and its two children at level 2.
            ixnorenXML_.CriarNovoXML("servidores");   
            ixnorenXML_.subirNivel();
            try
            {
                while ((linha_ = FicheiroLeitura_.ReadLine()) != null)
                {
                    if (linha_.Length > 0 && linha_.Substring(0, 1).Trim() != "#")
                    {
                         ixnorenXML_.adicionarNO("ficheiro");
                         ixnorenXML_.subirNivel();
                         // For example, "Central" padded to 40 characters followed by
                         // "central.ini" yields nome "Central" and xml "central.xml".
                         ixnorenXML_.adicionarNO("nome",linha_.PadRight(40).Substring(0,40).Trim());
                         ixnorenXML_.adicionarNO("xml", linha_.PadRight(40).Substring(40).Trim().Replace(".ini", ".xml"));
                        
                         // Dropping back to level 1 makes the next "ficheiro" replace this one as
                         // the parent slot while remaining a sibling under the root.
                         ixnorenXML_.descerNivel();
                    }
                }
                 ixnorenXML_.gravarDocumento(_PATHS._PATHaplicacao + "\\servidores.xml");
            }
            catch (Exception)
            { }
            FicheiroLeitura_.Close();
        }
        /// <summary>
        /// Reads servidores.xml and returns the chosen configuration file name. It returns an empty
        /// string when the list is empty or the chosen file and its .ini counterpart are both
        /// missing.
        /// </summary>
        public string LerServidores(string endereco)
        {
            XmlTextReader textReader = new XmlTextReader(endereco);
            // Setting the resolver to null stops the reader from fetching external resources such
            // as DTDs.
            textReader.XmlResolver = null;
            frmServidores f = null;
            string retorno_ = "";
            // Holds up to 50 name and file pairs. A 51st "xml" value would index past the array
            // and throw IndexOutOfRangeException.
            string[,] ficheiros_ = new string[50, 2]; 
            int nrFicheiros_ = 0;
            string elemento_ = ""; 
            
            while (textReader.Read())
            {
                switch (textReader.NodeType)
                {
                    case XmlNodeType.Element: // The node is an element.
                        elemento_ = textReader.Name;
                        break;
                    case XmlNodeType.Text:
                        // Text is assigned by the most recent element name. A "nome" fills the
                        // current slot, and only an "xml" text moves on to the next slot, so each
                        // name must come before its file.
                        if (elemento_.Trim() == "nome")
                        {
                            ficheiros_[nrFicheiros_, 0] = textReader.Value.Trim();  
                        }
                        else if (elemento_.Trim() == "xml")
                        {
                            ficheiros_[nrFicheiros_, 1] = textReader.Value.Trim();
                            nrFicheiros_ ++;
                        }
                       
                        break;
                    case XmlNodeType.EndElement:
                        break;
                    case XmlNodeType.Attribute:
                         break;
                }
            }
            textReader.Close();

            // Zero entries returns an empty string without showing a dialog.
            if (nrFicheiros_ > 0)
            {
                f = new frmServidores();
                if (nrFicheiros_ == 1)
                {
                    // A single entry is returned directly, without the selection dialog or the
                    // file-existence check below.
                    retorno_ = ficheiros_[0,1];
                }
                else
                {
                    for (int i = 0; i <= ficheiros_.GetLength(0) - 1; i++)
                    {

                        // Names are listed until the first empty slot, which marks the end of the
                        // entries read.
                        if (ficheiros_[i, 0] != null)
                        {
                            f.listaServidores.Items.Add(ficheiros_[i, 0]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    f.ShowDialog();
                    // The index chosen in the dialog selects the file name from the second column.
                    retorno_ = ficheiros_[f.getServidorEscolhido(), 1];
                    if (!MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\" + retorno_))
                    {
                        // When the .xml is missing but a file with ".ini" in place of every ".xml"
                        // exists, it is converted first. The converted file is saved under the
                        // .xml name in the application folder.
                        if (MetodoGerais.FicheiroExiste(_PATHS._PATHaplicacao + "\\" + retorno_.Replace(".xml", ".ini")))
                        {
                            IniToXML(_PATHS._PATHaplicacao + "\\" + retorno_.Replace(".xml", ".ini"), retorno_);
                        }
                        else 
                        {
                            retorno_ = "";
                        }
                    }
                }
            }

            return retorno_;
        }
        public bool zPasso2_InitServidor()
        {
            // Connects the shared application's first connection using the server, user and
            // password held in this instance's first connection, with an empty database name, SQL
            // Server type and the value 3000.
            return Aplicacao.definicoes()._SQL._ligacao1.conectar(
                             _SQL._ligacao1._server, "",
                             _SQL._ligacao1._user,
                             _SQL._ligacao1._pass,
                             IxnorenSQL.ServerType._SQLServer, 3000);

            
        }

        public bool zPasso3_InitLigacaoAoSistema()
        {
            // Opens the system connection to database "dbinfoco" with the same server and
            // credentials as the first connection, so step 2's connection details must already be
            // filled.
            return _SQL._ligacaoSistema.conectar(_SQL._ligacao1._server, "dbinfoco",
                        _SQL._ligacao1._user,
                        _SQL._ligacao1._pass,
                        IxnorenSQL.ServerType._SQLServer, 3000);
        }
        public bool zPasso4_InitLogIn()
        {
            bool retorno_ = false;
            #region Verificação dos Parametros de Entrada

            // Credentials from "/opr", with "/opp" as an optional password defaulting to empty,
            // are checked against the application's access number. If they are missing or fail,
            // the login dialog is shown.
            if (_Gerais._Argumentos.Contains("/opr"))
            {
                string op_ = _Gerais.GetArgumento("/opr");
                string pass_ = "";
                if (_Gerais._Argumentos.Contains("/opp"))
                {
                    pass_ = _Gerais.GetArgumento("/opp"); 
                } 
                if (_Gerais.validarUser(op_, pass_, _Gerais._aplicacao._AcessoNumber) == MetodoGerais.Validacao.vTudoFixe)
                {
                    retorno_ = true;
                }
            }
            #endregion
            if (!retorno_)
            {
                frmLogin fLogin = new frmLogin();
                fLogin.ShowDialog();
                // Only a Yes result from the login dialog counts as success. Closing it any other
                // way fails this step.
                if (fLogin.DialogResult == DialogResult.Yes)
                {
                    retorno_ = true;
                }
                else
                {
                    retorno_ = false;
                }
            }
            return retorno_;
        }

        /// <summary>
        /// Validates the given credentials against an explicit application index, with no argument
        /// lookup and no dialog.
        /// </summary>
        public bool zPasso4_InitLogIn(string user_, string password_,int indexAplicacao_)
        {
            bool retorno_ = false;
            #region Verificação dos Parametros de Entrada

            if (_Gerais.validarUser(user_, password_, indexAplicacao_) == MetodoGerais.Validacao.vTudoFixe)
            {
                retorno_ = true;
            }            
            #endregion
          
         
            return retorno_;
        }

       
        public bool zPasso5_InitSigla()
        {
            bool retorno_ = false;
            
            if (!this._Gerais._aplicacao._UsaSigla)
            {
                // Without siglas, the first connection becomes the same object as the system
                // connection, so later uses of the first connection reach "dbinfoco".
                this._SQL._ligacao1 = this._SQL._ligacaoSistema; 
                return true;
            }


            #region Verificação dos Parametros de Entrada

            if (_Gerais._Argumentos.Contains("/sig"))
            {
                string sigla_ = _Gerais.GetArgumento("/sig");
                string pass_ = "";
                if (_Gerais._Argumentos.Contains("/sigpass"))
                {
                    pass_ = _Gerais.GetArgumento("/sigpass");
                }
                // The sigla from "/sig", with the optional "/sigpass", is validated against the
                // current date and time. If it is missing or fails, the sigla dialog is shown.
                if (_Gerais.validarSigla(sigla_, pass_, DateTime.Now) == MetodoGerais.Validacao.vTudoFixe)
                {
                    retorno_ = true;
                }
            }

            #endregion
            if (!retorno_)
            {
                frmSiglas fSigla = new frmSiglas();
                fSigla.ShowDialog();
                if (fSigla.DialogResult == DialogResult.Yes)
                {
                    retorno_ = true;
                }
                else
                {
                    retorno_ = false;
                }
            }
            return retorno_;
        }
        #endregion
    }
    /// <summary>
    /// Builds XML documents level by level. Elementos keeps one element per level, and new elements
    /// are appended under the entry just below the current level.
    /// </summary>
    internal class IxnorenXML
    {
        public System.Xml.XmlDocument documento;
        /// <summary>
        /// Index nivel-1 is the parent for the next adicionarNO. Entries above nivel may be stale
        /// and are not read.
        /// </summary>
        private System.Collections.ArrayList Elementos;
        private System.Xml.XmlElement Elemento;
        private int nivel;

        public IxnorenXML()
        {
            Elementos = new System.Collections.ArrayList();
            nivel = 0;
            documento = new System.Xml.XmlDocument();
            // A null resolver keeps loads from fetching external resources such as DTDs.
            documento.XmlResolver = null;
        }
        public void CriarNovoXML(string root)
        {
            Elemento = documento.CreateElement(root);
            // On a fresh builder this puts the root at index 0. subirNivel must follow before any
            // adicionarNO, because at level 0 the parent index would be -1 and the ArrayList
            // throws.
            Elementos.Insert(nivel, Elemento);
            documento.AppendChild(Elemento);
        }
        public void AbrirXMLExistente(string ficheiro)
        {
            documento.Load(ficheiro);
        }
        public void adicionarDeclaracao(
           string versao, string encoding,
           string standalone)
        {
            // Inserted before the document element, so calling it after CriarNovoXML places the
            // declaration first.
            documento.InsertBefore(documento.CreateXmlDeclaration(
               versao, encoding, standalone), documento.DocumentElement);
        }
        public void adicionarNO(string tag)
        {
            Elemento = documento.CreateElement(tag);
            System.Xml.XmlElement aux = (System.Xml.XmlElement)Elementos[nivel - 1];
            // Insert shifts older entries up rather than replacing them. The new element sits at
            // the current level and becomes the parent once subirNivel is called.
            Elementos.Insert(nivel, Elemento);
            aux.AppendChild(Elemento);
        }
        public void adicionarNO(string tag, string valor)
        {
            this.Elemento = this.documento.CreateElement(tag);
            // An empty value leaves the element with no text, written as an empty element.
            if (valor != "")
            {
                this.Elemento.InnerText = valor;
            }
            XmlElement xmlElement = (XmlElement)this.Elementos[this.nivel - 1];
            this.Elementos.Insert(this.nivel, this.Elemento);

            xmlElement.AppendChild(this.Elemento);
        } 
        public void adicionarNO(string xmlLocal, System.Xml.XmlNode node)
        {
            // Appends a node at the first match of an XPath expression. With no match,
            // SelectSingleNode returns null and the call throws.
            documento.SelectSingleNode(xmlLocal).AppendChild(node);
        }
        public void adicionarAtributo(string nome, string valor)
        {
            // Targets the element most recently created by CriarNovoXML or adicionarNO.
            Elemento.SetAttribute(nome, valor);
        }
        public void subirNivel()
        {
            nivel++;
        }
        public void descerNivel()
        {
            nivel--;
        }
        public void gravarDocumento(string caminho)
        {
            documento.Save(caminho);
        }

        /// <summary>
        /// Loads both files as DataSets, merges the first into the second, and overwrites the
        /// second file with the result.
        /// </summary>
        public void juntarXML(string documento1, string paraDocumento2)
        {
            System.Data.DataSet dataSetOrigem = new System.Data.DataSet();
            dataSetOrigem.ReadXml(documento1);

            System.Data.DataSet dataset = new System.Data.DataSet();
            dataset.ReadXml(paraDocumento2);

            dataset.Merge(dataSetOrigem);
            dataset.WriteXml(paraDocumento2);


        }

        public void consolePrint()
        {
            Console.WriteLine(documento.OuterXml);
        }
        public System.Xml.XmlNodeList LerXMLPATH(string path)
        {
            return documento.SelectNodes(path);
        }
        /// <summary>
        /// Loads a file into a new DataSet without touching this builder's document.
        /// </summary>
        public static System.Data.DataSet LerDataSet(string ficheiro)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(ficheiro);
            return ds;
        }
    }

}
