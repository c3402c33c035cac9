using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;
using System.Data;

namespace Belsavo
{
    /// <summary>
    /// Base for one SAF-T(PT) file of a given schema version. It holds the loaded XML and its
    /// schema, and validates the XML against that schema. Each version subclass loads, saves and
    /// fills the document.
    /// </summary>
    public abstract class SAFT
    {
        #region Enumerados
        /// <summary>
        /// Indica qual o software a ser importado num auxilio a descodificação do ficheiro SAF-T(pt)
        /// </summary>
        public enum TipoSoftware {
            _GADMN3 = 1,
            _ENSINO3,
            _CONTAB
        };
        #endregion

        #region Constantes

        /// <summary>
        /// Formate para a data a usar por defeito
        /// </summary>
        public const String formatoData = "yyyy-MM-dd";

        /// <summary>
        /// Formato para a Hora a usar por defeito
        /// </summary>
        public const String formatoHora = "HH:mm:ss";

        /// <summary>
        /// Formato para a Data e Hora a usar por defeito
        /// </summary>
        public const String formatoDataHora = "yyyy-MM-ddTHH:mm:ss";
        #endregion

        #region Variaveis

        /// <summary>
        /// O objecto que contem o XML
        /// </summary>
        protected XmlDocument saft;

        /// <summary>
        /// Esquema de validação para o documento XML
        /// </summary>
        protected XmlSchema esquema;

        /// <summary>
        /// Valor lógico que indica se o ficheiro XML é valido
        /// </summary>
        protected bool valido = true;

        /// <summary>
        /// Valor login que indica se é para tentar novamente
        /// </summary>
        protected bool try_again = false;

        /// <summary>
        /// Caminho do ficheiro XSD para a validação do ficheiro SAFT
        /// </summary>
        protected String xsd;

        /// <summary>
        /// Caminho para o ficheiro de SAFT a ser processado
        /// </summary>
        protected String caminho;

        /// <summary>
        /// O tipo de codificação é UTF-16
        /// </summary>
        protected Encoding enc = Encoding.Unicode;

        /// <summary>
        /// Namespace (PT_1.xx_01) do documento XML
        /// </summary>
        protected string nspace;
        #endregion

        /// <summary>
        /// Retorna o Documento (XML) carregado, não é possivel alterar o conteúdo
        /// </summary>
        public XmlDocument DocumentoXML
        {
            get { return saft; }
        }

        /// <summary>
        /// Informa se o ficheiro está valido
        /// </summary>
        public bool EstaValido
        {
            get { return valido; }
        }

        /// <summary>
        /// Carrega o SAFT do ficheiro especificado indicado na validação (Carrega e Valida)
        /// </summary>
        public abstract bool CarregarDoFicheiro();

        /// <summary>
        /// Carrega o SAFT da base de dados
        /// </summary>
        /// <param name="servidor_">Local do Servidor</param>
        /// <param name="baseDados_">String de Conecção </param>
        /// <param name="user_">Utilizador</param>
        /// <param name="password_">Palavra Chave</param>
        /// <param name="software_">Tipo de Software para adaptar a codificação</param>
        /// <param name="inicio_">Ano Início Exportação</param>
        /// <param name="fim_">Ano Fim Exportação</param>
        /// <param name="Vsimplificada_">Tipo versão (só no caso de s socorrer do SQL) na versão 102 se for simplificada pode existir informação em menos tabelas</param>
        /// <returns></returns>
        public abstract bool CarregarDeSigla(String servidor_, String baseDados_, String user_, String password_, TipoSoftware software_, string inicio_, string fim_, Boolean Vsimplificada_);

        /// <summary>
        /// Guarda o SAFT para um caminho previamente definido
        /// </summary>
        /// <returns></returns>
        public abstract bool GuardarFicheiroSAFT(String caminho);

        /// <summary>
        /// Método estatico para a automatização da importação dos dados
        /// </summary>
        /// <param name="ficheiro">Caminho para o ficheiro XML SAFT</param>
        /// <returns>Retorna uma ligação com o objecto</returns>
        public static SAFT GetSAFT(String ficheiro)
        {
            SAFT saft_ = null;
            XmlDocument X = new XmlDocument();
            try
            {
                X.Load(ficheiro);
            }
            catch (XmlException E)
            {
                // XML parse errors reach the caller as XmlException, not as the "not SAF-T-PT"
                // exception.
                throw E;
            }
            try
            {
                string nspace = X.DocumentElement.NamespaceURI;
                string esquema = "";
                if (nspace != "")
                {
                    if (X.DocumentElement.Attributes["xsi:schemaLocation"] != null)
                    {
                        string sch = X.DocumentElement.Attributes["xsi:schemaLocation"].Value;
                        // schemaLocation holds the namespace, then the schema location. Cutting
                        // off the namespace length leaves the file name, e.g.
                        // "urn:OECD:StandardAuditFile-Tax:PT_1.01_01 SAF-T-PT.XSD" gives
                        // "SAF-T-PT.XSD".
                        esquema = sch.Substring(nspace.Length).Trim();
                    }
                    if (esquema == "")
                    {
                        esquema = "SAF-T-PT.XSD";
                    }
                                       
                    XmlSchemaSet xs = new XmlSchemaSet();
                    XmlSchema sc;

                    #region PT_1.01
                    // The version is chosen by a substring of the namespace. The blocks do not
                    // exclude each other, so a later match would replace an earlier one. If no
                    // version matches, saft_ stays null and null is returned without an exception.
                    if (nspace.Contains("PT_1.01_01"))
                    {
                        sc = xs.Add(nspace, Application.StartupPath + @"\Application\Forms\1_01\" + esquema);
                        saft_ = new SAFT_PT.v1_01.SAFT_PT(X, sc, esquema, ficheiro, nspace);
                    }
                    #endregion

                    #region PT_1.00
                    if (nspace.Contains("PT_1.00_01"))
                    {
                        sc = xs.Add(nspace, Application.StartupPath + @"\Application\Forms\1_00\" + esquema);
                        saft_ = new SAFT_PT.v1_00.SAFT_PT(X, sc, esquema, ficheiro, nspace);
                    }
                    #endregion

                    #region PT_1.02
                    if (nspace.Contains("PT_1.02_01"))
                    {
                        // For 1.02 and 1.03 the schema file name is fixed. Any name taken from
                        // schemaLocation is ignored for these versions.
                        sc = xs.Add(nspace, Application.StartupPath + @"\Application\Forms\1_02\" + "SAFTPT1.02_01.xsd");
                        saft_ = new SAFT_PT.v1_02.SAFT_PT(X, sc, "SAFTPT1.02_01.xsd", ficheiro, nspace);
                    }
			        #endregion

                    #region PT_1.03
                    if (nspace.Contains("PT_1.03_01"))
                    {
                        sc = xs.Add(nspace, Application.StartupPath + @"\Application\Forms\1_03\" + "SAFTPT1.03_01.xsd");
                        saft_ = new SAFT_PT.v1_03.SAFT_PT(X, sc, "SAFTPT1.03_01.xsd", ficheiro, nspace);
                    }
			        #endregion

                }
                else
                {
                    throw new Exception("Ficheiro não é SAF-T-PT!");
                }

            }
            catch (Exception e)
            {
                // Every failure above, including the one for a missing namespace, ends here as a
                // new generic exception. Only the caught exception's InnerException goes into the
                // text, and it may be empty.
                throw new Exception("Ficheiro não é SAF-T-PT!\nErro:\n" + e.InnerException);
            }
            return saft_;
        }

        /// <summary>
        /// Método estatico para a automatização da criação de um novo SAFT
        /// </summary>
        /// <returns>Retorna uma ligação com o objecto</returns>
        public static SAFT NewtSAFT()
        {
            SAFT saft_;
            XmlDocument X = new XmlDocument();
            try
            {
                // A new file is always created as version 1.01. Its schema is read from "1_01"
                // directly under the startup path, not under Application\Forms as in GetSAFT.
                string nspace = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01";
                string esquema = "SAF-T-PT.XSD";
                XmlSchemaSet xs = new XmlSchemaSet();
                XmlSchema sc = xs.Add(nspace, Application.StartupPath + @"\1_01\" + esquema);
                saft_ = new SAFT_PT.v1_01.SAFT_PT(X, sc, esquema, "", nspace);
            }
            catch (Exception)
            {
                throw new Exception("Ficheiro não é SAF-T-PT!");
            }
            return saft_;
        }

        #region Validação
        /// <summary>
        /// Definição do MensagemDeValidacao
        /// </summary>
        /// <param name="mensagem">Mensagem que descreve o erro de validação do documento</param>
        public delegate void Validacao(string mensagem);

        /// <summary>
        /// Para Receber uma mensagem de erro na validação tem que quarregar neste MensagemDeValidacao despoletado por cada erro
        /// </summary>
        public event Validacao MensagemDeValidacao;

        /// <summary>
        /// Método para Validar o XML com o esquema
        /// </summary>
        /// <returns></returns>
        public bool Validar()
        {
            // The schema is added to the document's set on every call, before any validation pass.
            saft.Schemas.Add(esquema);
            // The document is validated again after each pass where the handler renamed an element
            // whose name differed only in letter case. The loop ends when a pass is clean, or when
            // it fails and no rename was made.
            while (true)
            {
                // Both flags are reset before each pass, because the handler only ever sets them
                // to false and true.
                try_again = false;
                valido = true;
                saft.Validate(new ValidationEventHandler(vr_ValidationEventHandler));
                // This keeps the Windows Forms UI responsive between passes on large files.
                Application.DoEvents();
                if (valido)
                {
                    // Calling a null delegate throws. The empty catch keeps a missing subscriber
                    // from stopping the success path, and the method still returns true.
                    try
                    {
                        MensagemDeValidacao("Codificação do Ficheiro: " + enc.EncodingName);
                        MensagemDeValidacao("Validação concluida com sucesso!");
                    }
                    catch
                    {
                    }
                    break;
                }
                else if (!valido && try_again)
                {
                    continue;
                }
                else
                {
                    if (MensagemDeValidacao != null)
                        MensagemDeValidacao("Existem problemas com o ficheiro XML!");
                    valido = false;
                }
                break;
            }
            return valido;
        }

        /// <summary>
        /// Método interno que valida o XML com o esquema
        /// </summary>
        /// <param name="sender">Origem do despoletamento do método</param>
        /// <param name="e">Argumentos para a Origem e o Erro</param>
        void vr_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Any warning or error marks the document invalid. A case fix is tried only when
            // someone is subscribed, so with no subscriber there is never a second pass.
            valido = false;
            if (MensagemDeValidacao != null)
            {
                MensagemDeValidacao("Linha " + e.Exception.LineNumber.ToString() + ": Posição " + e.Exception.LinePosition.ToString() + ":--> " + e.Message + " --> " + e.Severity);
                if (e.Exception is System.Xml.Schema.XmlSchemaValidationException)
                {
                    XmlSchemaValidationException err = e.Exception as XmlSchemaValidationException;
                    TratarErroDeValidação(err);
                }
            }
        }

        /// <summary>
        /// Método interno que tenta corrigir o nome de um node com erro de validação
        /// </summary>
        private void TratarErroDeValidação(XmlSchemaValidationException erro)
        {
            // Only errors raised on a node can be fixed. Errors without a source node leave
            // try_again false.
            if (erro.SourceObject is XmlNode)
            {
                XmlNode valueNode = erro.SourceObject as XmlNode;
                XmlNode parentNode = valueNode.ParentNode;
                string valueName = valueNode.Name;
                string parentName = parentNode.Name;

                List<string> esquemas = new List<string>();
                // Global element names come as qualified names, written "namespace:LocalName" by
                // ToString. This is the same form as ns below.
                foreach (var item in esquema.Elements.Names)
                {
                    esquemas.Add(item.ToString());
                }

                string ns = valueNode.NamespaceURI + ":" + valueNode.Name;
                foreach (var item in esquemas)
                {
                    // A name matches when it is equal ignoring case but differs with case, e.g.
                    // "...:Auditfile" against "...:AuditFile". Only case-only mistakes are
                    // renamed. Exact names and names that are spelled differently are left alone.
                    if (item.Equals(ns, StringComparison.CurrentCultureIgnoreCase) && !item.Equals(ns, StringComparison.CurrentCulture))
                    {
                        // Cuts off the namespace and the colon to leave the schema's spelling of
                        // the local name.
                        string ns2 = item.Substring(valueNode.NamespaceURI.Length + 1);
                        XmlNode corrigido = saft.CreateNode(XmlNodeType.Element, ns2, nspace);
                        // AppendChild takes each child away from its old parent, so FirstChild
                        // advances and the loop ends when valueNode is empty.
                        while (valueNode.HasChildNodes)
                        {
                            corrigido.AppendChild(valueNode.FirstChild);
                        }
                        parentNode.ReplaceChild(corrigido, valueNode);
                        MensagemDeValidacao("Encontrado Node correspondente a '" + valueNode.Name + "'. A substituir por '" + corrigido.Name + "'.");
                        MensagemDeValidacao("Tentar de novo!");
                        try_again = true;
                        // Each validation error renames at most one element. Further elements are
                        // handled by later errors or passes.
                        break;
                    }
                }
            }
        }
        #endregion

        #region Preenche um objecto
        /// <summary>
        /// Preenche um node de uma objecto directamente na memória
        /// </summary>
        /// <param name="NODE">Node de um XML especifico</param>
        /// <param name="objecto_da_classe">Objecto para preencher</param>
        /// <param name="preenche_filhos">Preencher unicamente os filhos</param>
        public static void PreencherNode(XmlNode NODE, object objecto_da_classe, bool preenche_filhos)
        {
            Type T = objecto_da_classe.GetType();
            // The target object must have a private instance field named "saft". It is passed on
            // to the constructors of nested objects.
            FieldInfo Finfosaft = T.GetField("saft", BindingFlags.NonPublic | BindingFlags.Instance);
            object saft_ = Finfosaft.GetValue(objecto_da_classe);
            foreach (XmlNode child in NODE)
            {
                // An element whose only child is not an element is treated as a simple value,
                // normally its text node. The value goes to the private field with the same name
                // as the element.
                if (child.HasChildNodes && child.ChildNodes.Count == 1 && !(child.FirstChild is XmlElement))//se contém um único filho
                {
                    FieldInfo Finfo = T.GetField(child.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (Finfo != null)
                    {
                        try
                        {
                            if (Finfo.FieldType == typeof(DateTime))
                            {
                                // XML values are parsed with the invariant culture. A value that
                                // cannot be parsed is dropped in the catch below, and the field
                                // keeps its old value.
                                Finfo.SetValue(objecto_da_classe, DateTime.Parse(child.FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else if (Finfo.FieldType == typeof(int))
                            {
                                Finfo.SetValue(objecto_da_classe, int.Parse(child.FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else if (Finfo.FieldType == typeof(double))
                            {
                                Finfo.SetValue(objecto_da_classe, double.Parse(child.FirstChild.Value, System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else
                            {
                                Finfo.SetValue(objecto_da_classe, child.FirstChild.Value);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (child.HasChildNodes && preenche_filhos)//se contém elementos filhos
                {
                    FieldInfo Finfo = T.GetField(child.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (Finfo != null)
                    {
                        Assembly assembly = Assembly.GetAssembly(Finfo.FieldType);
                        // Arrays and generic collections are not created here. Other field types
                        // need a constructor taking (XmlNode, saft value).
                        if (!Finfo.FieldType.IsArray && !Finfo.FieldType.IsGenericType)
                        {
                            object[] parametros = { child, saft_ };
                            Finfo.SetValue(objecto_da_classe, assembly.CreateInstance(Finfo.FieldType.FullName, false, BindingFlags.CreateInstance, null, parametros, Application.CurrentCulture, null));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preenche um datarow de uma objecto directamente na memória utilizando Reflection
        /// </summary>
        /// <param name="linha">Linha da tabela a importar</param>
        /// <param name="objecto_da_classe">Objecto para preenhcer</param>
        /// <param name="preenche_filhos">Preencher unicamente os filhos</param>
        public static void PreencherNode(DataRow linha, object objecto_da_classe, bool preenche_filhos)
        {
            Type T = objecto_da_classe.GetType();
            foreach (DataColumn col in linha.Table.Columns)
            {
                // Columns are matched to private instance fields by exact column name. Columns
                // with no matching field are skipped.
                FieldInfo Finfo = T.GetField(col.ColumnName, BindingFlags.NonPublic | BindingFlags.Instance);
                if (Finfo != null)
                {
                    // Value-type columns are converted by type, and the order of checks matters.
                    // Decimal and DateTime are handled before the general type match.
                    if (col.DataType.IsSubclassOf(typeof(ValueType)))
                    {
                        if (col.DataType == typeof(decimal))
                        {
                            // The cast needs a non-null value. A DBNull in a decimal column throws
                            // here.
                            decimal dectmp = (decimal)linha[col];
                            // A decimal is stored as text with two places in the invariant
                            // culture, e.g. 12.5 gives "12.50", also under Portuguese. The field
                            // must be a string.
                            Finfo.SetValue(objecto_da_classe, dectmp.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                        }
                        else if (col.DataType == typeof(DateTime))
                        {
                            Finfo.SetValue(objecto_da_classe, (DateTime)linha[col]);
                        }
                        else if (col.DataType == Finfo.FieldType)
                        {
                            Finfo.SetValue(objecto_da_classe, linha[col]);
                        }
                        else if (Finfo.FieldType == typeof(String))
                        {
                            // Value columns whose type differs from a string field are stored as
                            // trimmed text. Other type mismatches are skipped.
                            Finfo.SetValue(objecto_da_classe, linha[col].ToString().Trim());
                        }
                    }
                    else if (Finfo.FieldType == typeof(String))
                    {
                        // Reference-type columns, such as strings, fill only string fields, as
                        // trimmed text. DBNull becomes an empty string.
                        Finfo.SetValue(objecto_da_classe, linha[col].ToString().Trim());
                    }
                }
            }
        }
        #endregion
    }
}
