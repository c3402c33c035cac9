/*
 * Represents a whole SAF-T PT 1.01 audit file as four section objects (Header, MasterFiles,
 * GeneralLedgerEntries, SourceDocuments) on top of the Belsavo.SAFT base. The constructor only
 * stores the parsed XmlDocument, schema and paths in inherited fields. CarregarDoFicheiro must be
 * called afterwards to build the sections from that document. GuardarFicheiroSAFT goes the other
 * way: it builds a fresh XmlDocument from this object through the static XmlReflection helper and
 * writes it to disk.
 */
using System;
using Belsavo;
using Belsavo.Xml;
using System.Xml;
using System.Xml.Schema;
using SAFT_PT.Properties;
using System.Windows.Forms;

namespace SAFT_PT.v1_01
{
    public class SAFT_PT : Belsavo.SAFT
    {
        //Declarações
        #region Declarações

        Header Header;
        MasterFiles MasterFiles;
        GeneralLedgerEntries GeneralLedgerEntries;
        SourceDocuments SourceDocuments;
        TipoSoftware _software;
        SQLServerDB _ligacao;
        String _inicio;
        String _fim;
        bool _vSimplificada;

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

        /// <summary>
        /// Stores the arguments only; no section is read here, so Cabeçalho and the other accessors
        /// stay null until CarregarDoFicheiro succeeds.
        /// </summary>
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
            // Discards the document held so far and starts an empty one for the reflection helper
            // to fill.
            this.saft = new XmlDocument();
            // XmlReflection is configured through static members, so the namespace/schema pair and
            // Documento must be set before CriarXmlElement turns this object into the AuditFile
            // element.
            Belsavo.Xml.XmlReflection.SetCaminhoEsquema("urn:OECD:StandardAuditFile-Tax:PT_1.01_01", "1_01/SAF-T-PT.XSD");
            Belsavo.Xml.XmlReflection.Documento = this.saft;
            Belsavo.Xml.XmlReflection.Documento.AppendChild(Belsavo.Xml.XmlReflection.CriarXmlElement("AuditFile", this));
            XmlAttribute xmlns = DocumentoXML.CreateAttribute("xmlns"); xmlns.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01";
            XmlAttribute xsi = DocumentoXML.CreateAttribute("xmlns:xsi"); xsi.Value = "http://www.w3.org/2001/XMLSchema-instance";
            // Created with the XMLSchema-instance namespace URI so the xsi prefix resolves to it;
            // the value pairs the 1.01_01 namespace with the schema file name.
            XmlAttribute schemaLocation = DocumentoXML.CreateAttribute("xsi:schemaLocation", xsi.Value); schemaLocation.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.01_01 SAF-T-PT.xsd";
            DocumentoXML.DocumentElement.Attributes.Append(xmlns);
            DocumentoXML.DocumentElement.Attributes.Append(xsi);
            DocumentoXML.DocumentElement.Attributes.Append(schemaLocation);

            // Any I/O or XML exception from Save reaches the caller; the method has no false path
            // and returns true once saving completes.
            DocumentoXML.Save(caminho);

            return true;
        }

        #endregion

        #region Abrir Saft
        public override bool CarregarDoFicheiro()
        {
            try
            {
                // With no document loaded, the method returns false and leaves the sections as
                // they were.
                if (saft != null)
                {
                    // This loop has no break and Header is not reset first, so the last Header
                    // child wins; with none present, a previously loaded header stays.
                    foreach (XmlNode node in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (node.Name == "Header")
                        {
                            this.Header = new Header(node, this);
                        }
                    }
                    // Each remaining section is cleared first and then taken from the first
                    // matching child only, so a missing section ends up null.
                    MasterFiles = null;
                    foreach (XmlNode node in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (node.Name == "MasterFiles")
                        {
                            MasterFiles = new MasterFiles(node, this);
                            break;
                        }
                    }
                    GeneralLedgerEntries = null;
                    foreach (XmlNode node in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (node.Name == "GeneralLedgerEntries")
                        {
                            GeneralLedgerEntries = new GeneralLedgerEntries(node, this);
                            break;
                        }
                    }
                    SourceDocuments = null;
                    foreach (XmlNode node in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (node.Name == "SourceDocuments")
                        {
                            SourceDocuments = new SourceDocuments(node, this);
                            break;
                        }
                    }
                    return true;
                }

                return false;
            }
            catch
            {
                // Any exception while building a section yields false, possibly after earlier
                // sections were already replaced.
                return false;
            }
        }
        #endregion

        public override bool CarregarDeSigla(string servidor_, string baseDados_, string user_, string password_, TipoSoftware software_, String inicio_, String fim_, bool Vsimplificada_)
        {
            return false;
        }
    }

}
