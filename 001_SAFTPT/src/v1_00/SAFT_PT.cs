using System;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using Belsavo;

namespace SAFT_PT.v1_00
{
    /// <summary>
    /// Object model of one audit file, tied to the schema namespace
    /// urn:OECD:StandardAuditFile-Tax:PT_1.00_01; each section object keeps a reference back to
    /// this instance.
    /// </summary>
    public class SAFT_PT : Belsavo.SAFT
    {
        //Declarações
        #region Declarações

        Header Header;
        MasterFiles MasterFiles;
        GeneralLedgerEntries GeneralLedgerEntries;
        SourceDocuments SourceDocuments;

        /// <summary>
        /// Dados do ficheiro SAFT lidos para tabelas, partilhados pelas classes da versão 1.00
        /// </summary>
        public static DataSet dadosSAFT = new DataSet();

        #region Incializar variáveis...

        /// <summary>
        /// Retorna o node Header do ficheiro SAFT
        /// </summary>
        public Header Cabeçalho { get { return Header; } }
        /// <summary>
        /// Retorna o nodo MasterFiles do Ficheiro SAFT
        /// </summary>
        public MasterFiles Ficheiros { get { return MasterFiles; } }
        /// <summary>
        /// Retorna o Nodo de GeneralLedgerEntries do ficheiro SAFT
        /// </summary>
        public GeneralLedgerEntries Entradas { get { return GeneralLedgerEntries; } }
        /// <summary>
        /// Retorna o Nodo SourceDocuments do Ficheiro SAFT
        /// </summary>
        public SourceDocuments Documentos { get { return SourceDocuments; } }

        #endregion
        #endregion

        #region Construtores

        public SAFT_PT(XmlDocument doc, XmlSchema esquema, string xsd, string caminho, string nspace)
        {
            this.xsd = xsd;
            saft = doc;
            this.nspace = nspace;
            this.caminho = caminho;
            this.esquema = esquema;
        }

        #endregion

        #region Montar o Saft

        public override bool GuardarFicheiroSAFT(string caminho)
        {
            this.saft = new XmlDocument();
            Belsavo.Xml.XmlReflection.SetCaminhoEsquema("urn:OECD:StandardAuditFile-Tax:PT_1.00_01", System.Windows.Forms.Application.StartupPath + @"\Application\Forms\1_00\SAF-T-PT.XSD");
            Belsavo.Xml.XmlReflection.Documento = this.saft;
            Belsavo.Xml.XmlReflection.Documento.AppendChild(Belsavo.Xml.XmlReflection.CriarXmlElement("AuditFile", this));
            XmlAttribute xmlns = DocumentoXML.CreateAttribute("xmlns"); xmlns.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.00_01";
            XmlAttribute xsi = DocumentoXML.CreateAttribute("xmlns:xsi"); xsi.Value = "http://www.w3.org/2001/XMLSchema-instance";
            XmlAttribute schemaLocation = DocumentoXML.CreateAttribute("xsi:schemaLocation", xsi.Value); schemaLocation.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.00_01 SAF-T-PT.xsd";
            DocumentoXML.DocumentElement.Attributes.Append(xmlns);
            DocumentoXML.DocumentElement.Attributes.Append(xsi);
            DocumentoXML.DocumentElement.Attributes.Append(schemaLocation);

            DocumentoXML.Save(caminho);
            return true;
        }

        #endregion

        #region Abrir Saft
        /// <summary>
        /// Lê o documento para dadosSAFT e constrói cada secção a partir do seu node
        /// </summary>
        public override bool CarregarDoFicheiro()
        {
            try
            {
                if (saft != null)
                {
                    dadosSAFT = new DataSet();
                    dadosSAFT.ReadXml(new XmlNodeReader(saft));
                    Header = null;
                    MasterFiles = null;
                    GeneralLedgerEntries = null;
                    SourceDocuments = null;
                    // MasterFiles first: the ledger and the documents look up accounts, customers
                    // and products in it.
                    foreach (string seccao in new string[] { "Header", "MasterFiles", "GeneralLedgerEntries", "SourceDocuments" })
                    {
                        foreach (XmlNode node in DocumentoXML.DocumentElement.ChildNodes)
                        {
                            if (node.Name != seccao) continue;
                            if (seccao == "Header") Header = new Header(node, this);
                            if (seccao == "MasterFiles") MasterFiles = new MasterFiles(node, this);
                            if (seccao == "GeneralLedgerEntries") GeneralLedgerEntries = new GeneralLedgerEntries(node, this);
                            if (seccao == "SourceDocuments") SourceDocuments = new SourceDocuments(node, this);
                            break;
                        }
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Always returns false; nothing is loaded from a database by this class.
        /// </summary>
        public override bool CarregarDeSigla(string servidor_, string baseDados_, string user_, string password_, TipoSoftware software_, String inicio_, String fim_, bool Vsimplificada_)
        {
            return false;
        }
    }
}
