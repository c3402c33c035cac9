/*
 * Builds a Portuguese SAF-T audit file, version 1.02_01, in one of two ways. CarregarDoFicheiro
 * reads the four top-level sections of an existing XML document into section objects.
 * CarregarDeSigla instead opens a SQL Server connection, stores the software kind and the
 * extraction period in fields, creates empty Header, MasterFiles, GeneralLedgerEntries and
 * SourceDocuments objects, and fills them through the Load* methods. The order of those calls
 * matters: customers and products are loaded into MasterFiles before invoices, because invoice
 * loading looks customers and products up there. GuardarFicheiroSAFT then serializes this object
 * through the XML reflection helper and writes the file to disk.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Data.SqlClient;

namespace SAFT_PT.v1_02
{
    /// <summary>
    /// Derives from the base SAFT class and uses its members saft, xsd, nspace, caminho, esquema,
    /// DocumentoXML and formatoData; the loaders here fill the four section fields declared below.
    /// </summary>
    public class SAFT_PT : Belsavo.SAFT
    {
        /// <summary>
        /// The four section fields are replaced as whole objects: CarregarDoFicheiro builds them
        /// from XML nodes, and CarregarDeSigla creates them empty before the Load* methods write
        /// into them.
        /// </summary>
        private Header Header;                                              // Cabeçalho
        private MasterFiles MasterFiles;                                    // Tabelas principais
        private GeneralLedgerEntries GeneralLedgerEntries;                  // Movimentos
        private SourceDocuments SourceDocuments;                            // Documentos - Facturação

        /// <summary>
        /// Every database loader branches on this value, and only the kinds _GADMN3, _ENSINO3 and
        /// _CONTAB have branches. It selects both the tables that are queried and the sections that
        /// get filled.
        /// </summary>
        private Belsavo.SAFT.TipoSoftware _software; // tipo de software
        /// <summary>
        /// The connection is opened in CarregarDeSigla and shared by every Load* method. It must be
        /// set before any of them runs, because they call Execute, GetDescricao and GetDescricaoX
        /// on it.
        /// </summary>
        private Belsavo.SQLServerDB _ligacao;
        /// <summary>
        /// Both period strings are passed through DateTime.Parse to get a month or a year, and they
        /// are also put straight into the date filters of the SQL text. For example, a start value
        /// in March gives Month 3.
        /// </summary>
        private String _inicio;// inicio da extracção
        private String _fim; // fim da extracção
        private bool _vSimplificada;

        // ------------------------------------------------------------------

        public Header Cabeçalho { get { return Header; } }
        /// <summary>
        /// These accessors return the section fields as they are. The fields stay null until one of
        /// the two loading methods assigns them.
        /// </summary>
        public MasterFiles Ficheiros { get { return MasterFiles; } }
        public GeneralLedgerEntries Entradas { get { return GeneralLedgerEntries; } }
        public SourceDocuments Documentos { get { return SourceDocuments; } }

        // ------------------------------------------------------------------

        // construtor mais usado, associa o schema a este documento XML
        // de forma a puder validar o documento antes de guardar para ficheiro
        public SAFT_PT(XmlDocument doc, XmlSchema esquema, String xsd, String caminho, String nspace)
        {
            // The constructor only stores the document, the schema and the paths. No section is
            // read until CarregarDoFicheiro or CarregarDeSigla is called.
            this.xsd = xsd;                                                     // localização do ficheiro xsd
            this.saft = doc;                                                    // objecto XmlDocument
            this.nspace = nspace;                                               // namespace
            this.caminho = caminho;                                               // ficheiro a ler/escrever
            this.esquema = esquema;                                             // o esquema a usar
        }

        // guarda o SAFT num ficheiro
        public override bool GuardarFicheiroSAFT(String caminho)
        {
            // The stored document is replaced by a new empty one, so the file is built only from
            // this object's section fields and not from any XML loaded earlier. The caminho
            // parameter hides the field of the same name.
            saft = new XmlDocument();

            // Registers the schema file for the SAF-T 1.02_01 namespace. The path is built from
            // the folder the application started from, so the .xsd has to sit under
            // Application\Forms\1_02 there.
            Belsavo.Xml.XmlReflection.SetCaminhoEsquema("urn:OECD:StandardAuditFile-Tax:PT_1.02_01", System.Windows.Forms.Application.StartupPath + @"\Application\Forms\1_02\SAFTPT1.02_01.xsd");

            // The reflection helper works on its static Documento, so pointing it at the new
            // document first decides where the AuditFile element built from this object is added.
            Belsavo.Xml.XmlReflection.Documento = saft;
            Belsavo.Xml.XmlReflection.Documento.AppendChild(Belsavo.Xml.XmlReflection.CriarXmlElement("AuditFile", this));
            // The namespace attributes are created after the root element is appended, because
            // they are added to DocumentElement, which stays null until a root exists.
            System.Xml.XmlAttribute atr = DocumentoXML.CreateAttribute("xmlns");
            atr.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01";
            System.Xml.XmlAttribute atr2 = DocumentoXML.CreateAttribute("xmlns:xsi");
            atr2.Value = "http://www.w3.org/2001/XMLSchema-instance";
            // The two-argument CreateAttribute binds the xsi prefix to the XMLSchema-instance
            // namespace. The value pairs the SAF-T namespace with the schema file name, separated
            // by a space.
            System.Xml.XmlAttribute atr3 = DocumentoXML.CreateAttribute("xsi:schemaLocation", atr2.Value);
            atr3.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.02_01 SAFTPT1.02_01.xsd";
            DocumentoXML.DocumentElement.Attributes.Append(atr);
            DocumentoXML.DocumentElement.Attributes.Append(atr2);
            DocumentoXML.DocumentElement.Attributes.Append(atr3);

            // escreve para disco

            DocumentoXML.Save(caminho);

            // The method returns true once Save returns. There is no try block, so an exception
            // from Save goes to the caller instead of producing false.
            return true;
        }

        // carrega o SAFT de um ficheiro com a estrutura de um SAF-T (PT)
        public override Boolean CarregarDoFicheiro()
        {
            // Every exception while reading the sections is swallowed and turned into a false
            // result.
            try
            {
                // The document has to be set, normally by the constructor. Each of the four passes
                // below walks the child nodes of DocumentoXML's root element.
                if (saft != null)
                {
                    XmlNode node;

                    foreach (System.Xml.XmlNode nodex in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        node = nodex; // este passo é apenas um artíficio para conseguir aceder ao node

                        // This loop does not break, so when the file has several Header nodes the
                        // last one wins. Header is also not reset first, so if no Header node is
                        // found, the value set by an earlier load stays.
                        if (node.Name == "Header")
                        {
                            Header = new Header(node, this);
                        }
                    }

                    // Unlike Header, the other three sections are cleared first and take the first
                    // matching node. A file without that node leaves the section null, and the
                    // method still returns true.
                    MasterFiles = null;

                    foreach (System.Xml.XmlNode nodex in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        node = nodex; // este passo é apenas um artíficio para conseguir aceder ao node

                        if (node.Name == "MasterFiles")
                        {
                            MasterFiles = new MasterFiles(node, this);
                            break;
                        }
                    }

                    GeneralLedgerEntries = null;

                    foreach (System.Xml.XmlNode nodex in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        node = nodex; // este passo é apenas um artíficio para conseguir aceder ao node

                        if (node.Name == "GeneralLedgerEntries")
                        {
                            GeneralLedgerEntries = new GeneralLedgerEntries(node, this);
                            break;
                        }
                    }

                    SourceDocuments = null;

                    foreach (System.Xml.XmlNode nodex in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        node = nodex; // este passo é apenas um artíficio para conseguir aceder ao node

                        if (node.Name == "SourceDocuments")
                        {
                            SourceDocuments = new SourceDocuments(node, this);
                            break;
                        }
                    }

                    // True means only that the document existed and no node constructor threw.
                    // Missing sections are not reported.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        // carregar dado um servidor sql e uma tabela
        public override Boolean CarregarDeSigla(String servidor_, String baseDados_, String user_, String password_, Belsavo.SAFT.TipoSoftware software_, String inicio_, String fim_, bool Vsimplificada_)
        {
            // The result turns false only when a loader's exception reaches the catch below. The
            // return values of the Load* methods are not checked.
            Boolean resultado = true;

            // The connection is opened before anything else, because every loader below queries
            // through it.
            _ligacao = new Belsavo.SQLServerDB();                                                // estabelecer a ligação
            _ligacao.conectar(servidor_, baseDados_, user_, password_, Belsavo.SQLServerDB.ServerType._SQLServer);           // em _ligacao (DLL Belsavo) se possível
            _software = software_;
            _inicio = inicio_;
            _fim = fim_;
            _vSimplificada = Vsimplificada_;
            // The sections are created empty here, because the loaders write into their
            // sub-objects, such as Header.MoradaEmpresa and MasterFiles.Clientes, and do not
            // create the sections themselves.
            Header = new Header(this);
            MasterFiles = new MasterFiles(this);
            GeneralLedgerEntries = new GeneralLedgerEntries(this);
            SourceDocuments = new SourceDocuments(this);


            try
            {
                // The database path also requires the saft document, which is set by the
                // constructor, even though nothing here reads from it.
                if (saft != null)
                {

                    // The header and master files are loaded first. LoadInvoiceDoc matches
                    // invoices to MasterFiles.Clientes, and LoadLinhasDoc matches lines to
                    // MasterFiles.Produtos, so the invoices must come after them.
                    LoadHeader();
                    LoadMasterFiles();
                    // The accounting kind gets general ledger entries, while the other two kinds
                    // get sales source documents; no kind gets both. The else-if branch tests the
                    // software_ parameter, which holds the same value as _software.
                    if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
                    {
                        LoadGeneralLedgerEntries();
                    }
                    else if (software_ == Belsavo.SAFT.TipoSoftware._ENSINO3 || software_ == Belsavo.SAFT.TipoSoftware._GADMN3)
                    {
                        LoadSourceDocuments();
                    }
                }
            }
            catch (Exception e)
            {
                // Errors rethrown by LoadCustomer, LoadProduct, LoadTaxTable,
                // LoadGeneralLedgerEntries and the invoice loaders end up here. Only the inner
                // exception is shown, so an exception without one shows just the fixed text.
                MessageBox.Show("Ocorreu um erro ao carregar dados.\n" + e.InnerException);
                resultado = false;

            }

            return resultado;
        }

        // prepara um valor de texto para ser colocado entre plicas numa instrução sql
        private static String Escapar(String valor_)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal; for
            // example, a'b becomes a''b. A null value is returned unchanged.
            return valor_ == null ? valor_ : valor_.Replace("'", "''");
        }

        // carrega a tabela respeitante ao header
        private Boolean LoadHeader()
        {
            // Each software kind builds a select list whose aliases (NIF, Rua, Numero, Website and
            // so on) are the same, so the mapping into Header below does not depend on the kind.
            // Constant literals stand in for fields that the kind's empresa table does not
            // provide.
            Boolean resultado = true;

            try
            {
                String extra = "";

                // For this kind, the four address columns mora1 to mora4 supply the street,
                // number, locality and postal code, and the website comes from url_emp.
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    // fazer aqui o carregamento do GADMN3
                    extra += "contr_emp as NIF, ";
                    extra += "'F' as TaxAccountingBasis, ";
                    extra += "nome_emp as NomeEmpresa, ";
                    extra += "mora1_emp as Rua, ";
                    extra += "mora2_emp as Numero, ";
                    extra += "mora3_emp as Localidade, ";
                    extra += "mora4_emp as CodigoPostal, ";
                    extra += "'Global' as TaxEntity, ";
                    extra += "'450' as SoftwareCertificateNumber, ";
                    extra += "'Gestão Administrativa v3/Belsavo Software e Contabilidade SA' as ProductID, ";
                    extra += "'3' as ProductVersion, ";
                    extra += "url_emp as Website ";
                }

                // For this kind, the street, locality and postal code come from separate columns,
                // while Numero and Website are empty literals.
                if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                {
                    // fazer aqui o carregamento do ENSINO3
                    extra += "contr_emp as NIF, ";
                    extra += "'F' as TaxAccountingBasis, ";
                    extra += "nome_emp as NomeEmpresa, ";
                    extra += "mora_emp as Rua, ";
                    extra += "'' as Numero, ";
                    extra += "loca_emp as Localidade, ";
                    extra += "codp_emp as CodigoPostal, ";
                    extra += "'Global' as TaxEntity, ";
                    extra += "'451' as SoftwareCertificateNumber, ";
                    extra += "'Gestão Ensino v3 / Belsavo Software e Contabilidade SA' as ProductID, ";
                    extra += "'3' as ProductVersion, ";
                    extra += "'' as Website ";
                }

                // For the accounting kind, the tax number comes from cont_emp, and the tax
                // accounting basis and tax entity differ from the other two kinds.
                if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
                {
                    // fazer aqui o carregamento do CONTAB
                    extra += "cont_emp as NIF, ";
                    extra += "'C' as TaxAccountingBasis, ";
                    extra += "nome_emp as NomeEmpresa, ";
                    extra += "mora1_emp as Rua, ";
                    extra += "mora2_emp as Numero, ";
                    extra += "mora3_emp as Localidade, ";
                    extra += "mora4_emp as CodigoPostal, ";
                    extra += "'Sede' as TaxEntity, ";
                    extra += "'0' as SoftwareCertificateNumber, ";
                    extra += "'Contabilidade SNC / Belsavo Software e Contabilidade SA' as ProductID, ";
                    extra += "'3' as ProductVersion, ";
                    extra += "'' as Website ";
                }

                // Only the first row of empresa is used below. Extra rows are ignored.
                System.Data.DataTable dt = _ligacao.Execute("select " + extra + " from empresa ");

                // Errors in this inner block, such as an empty empresa table causing Rows[0] to
                // fail, are only shown in a message box, and LoadHeader still returns true. Only
                // errors while building or running the query reach the outer catch and make the
                // result false.
                try
                {
                    this.Header.VersaoSAFT = "1.02_01";
                    // The same tax number fills both the company registration and the NIF.
                    this.Header.RegistoEmpresa = dt.Rows[0]["NIF"].ToString().Trim();
                    this.Header.NIF = dt.Rows[0]["NIF"].ToString().Trim();
                    this.Header.TipoDeSistema = dt.Rows[0]["TaxAccountingBasis"].ToString().Trim();

                    this.Header.NomeEmpresa = dt.Rows[0]["NomeEmpresa"].ToString().Trim();
                    this.Header.NomeComercial = dt.Rows[0]["NomeEmpresa"].ToString().Trim();

                    this.Header.MoradaEmpresa.NumeroPorta = "";
                    this.Header.MoradaEmpresa.Rua = dt.Rows[0]["Rua"].ToString().Trim();
                    // The full address joins street and number with a space; for example, Rua "Rua
                    // A" and Numero "12" give "Rua A 12". For the education kind, Numero is empty,
                    // so the value ends in a trailing space.
                    this.Header.MoradaEmpresa.MoradaCompleta = dt.Rows[0]["Rua"].ToString().Trim() + " " + dt.Rows[0]["Numero"].ToString().Trim();
                    this.Header.MoradaEmpresa.Cidade = dt.Rows[0]["Localidade"].ToString().Trim();
                    this.Header.MoradaEmpresa.CodigoPostal = dt.Rows[0]["CodigoPostal"].ToString().Trim();
                    this.Header.MoradaEmpresa.Distrito = "";
                    this.Header.MoradaEmpresa.País = "PT";

                    // The fiscal year is the year of the start date, parsed with the current
                    // culture's rules.
                    this.Header.AnoFiscal = DateTime.Parse(_inicio).Year.ToString();
                    this.Header.DataInicio = _inicio;
                    this.Header.DataFim = _fim;
                    this.Header.CodigoMoeda = "EUR";
                    // The creation date is the current local time, formatted with the base class's
                    // formatoData.
                    this.Header.DataCriaçãoFicheiro = DateTime.Now.ToString(formatoData);
                    this.Header.EntidadeTaxa = dt.Rows[0]["TaxEntity"].ToString().Trim();
                    // The producer's tax number is a fixed value for all kinds, while the
                    // certificate number and product name come from the kind-specific literals in
                    // the query.
                    this.Header.SoftwareContribuinte = "508620201";
                    this.Header.CertificadoSoftware = dt.Rows[0]["SoftwareCertificateNumber"].ToString().Trim();
                    this.Header.NomeSoftware = dt.Rows[0]["ProductID"].ToString().Trim();

                    this.Header.ComentárioDoHeader = "";
                    this.Header.Telefone = "";
                    this.Header.FAX = "";
                    this.Header.EMail = "";

                    this.Header.VersãoDoSoftware = dt.Rows[0]["ProductVersion"].ToString().Trim();
                    this.Header.PaginaWeb = dt.Rows[0]["Website"].ToString().Trim();

                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            catch
            {
                resultado = false;
            }


            return resultado;
        }

        // carrega a tabela respeitante aos masterfiles
        private Boolean LoadMasterFiles()
        {
            // What gets loaded depends on the kind. The accounting kind gets the chart of accounts
            // and suppliers, the other two get products and tax tables, and every kind gets
            // customers. The calls are not wrapped in a try block, so their exceptions go up to
            // CarregarDeSigla.
            Boolean resultado = true;

            if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
            {
                // carregar a parte relativa aos planos de contas
                LoadGeneralLedger();
            }

            LoadCustomer(false); // false para carregar os clientes

            if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
            {
                // carregar a parte relativa aos fornecedores
                LoadCustomer(true); // true para carregar os fornecedores
            }

            if ((_software == Belsavo.SAFT.TipoSoftware._ENSINO3) || (_software == Belsavo.SAFT.TipoSoftware._GADMN3))
            {
                // carregar a parte relativa aos produtos
                LoadProduct();
            }

            if ((_software == Belsavo.SAFT.TipoSoftware._ENSINO3) || (_software == Belsavo.SAFT.TipoSoftware._GADMN3))
            {
                // carregar a parte relativa aos taxas
                LoadTaxTable();
            }

            return resultado;
        }

        /// <summary>
        /// Builds one POC entry for each row of plano, ordered by account code, with opening debit
        /// and credit balances taken from the accumulated monthly columns.
        /// </summary>
        private Boolean LoadGeneralLedger()
        {
            Boolean resultado = true;

            // The left join keeps accounts with no accumulated row. For those, the deb/crd columns
            // are DBNull, ToString gives "", and that is read as zero.
            System.Data.DataTable dt = _ligacao.Execute("select * from plano left join acumulados on con_pln = key_acm order by con_pln");

            // With no rows, the chart of accounts stays empty and the method still returns true.
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    POC poc = new POC(this);

                    poc.CodigoDaConta = dt.Rows[i]["con_pln"].ToString().Trim();
                    poc.DescriçãoDaConta = dt.Rows[i]["des_pln"].ToString().Trim();

                    double debitos = 0, creditos = 0;
                    int mesinicio = 0;
                    // Sums the monthly columns from index 0 up to one less than the start month.
                    // For example, a start in March adds deb_acm_0, deb_acm_1 and deb_acm_2, and a
                    // start in January adds only deb_acm_0. The start date is parsed again on
                    // every pass.
                    while (mesinicio < DateTime.Parse(_inicio).Month)
                    {
                        // double.Parse follows the current culture, so the stored numbers have to
                        // match its decimal separator.
                        debitos += double.Parse(dt.Rows[i]["deb_acm_" + mesinicio].ToString().Trim() == "" ? "0" : dt.Rows[i]["deb_acm_" + mesinicio].ToString().Trim());
                        creditos += double.Parse(dt.Rows[i]["crd_acm_" + mesinicio].ToString().Trim() == "" ? "0" : dt.Rows[i]["crd_acm_" + mesinicio].ToString().Trim());
                        mesinicio += 1;
                    }

                    poc.SaldoDeDébitosInicial = debitos;
                    poc.SaldoDeCréditosInicial = creditos;

                    MasterFiles.PlanoDeContas.Add(poc);
                }
            }

            return resultado;
        }

        /// <summary>
        /// One method loads both customers and suppliers. Every kind's query is aliased to the same
        /// column names (Codigo, Contribuinte, Nome, Rua1, Cpos, PaisConta and so on), so the row
        /// mapping below is shared. The trailing * also brings in the raw columns, which the
        /// education kind needs for nome_ins.
        /// </summary>
        private Boolean LoadCustomer(Boolean fornecedores_)
        {
            Boolean resultado = true;

            String contribunite_tmp = "";
            String nome_tmp = "";
            String pais_tmp = "";
            String sql = "";

            try
            {
                // For this kind, accounts are joined with their radicals, and tipo_rad 'F' or 'C'
                // separates suppliers from customers.
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    sql += "select ";
                    sql += "conta_conta as Codigo, ";
                    sql += "'Desconhecido' as Conta, ";
                    sql += "Cont_conta as Contribuinte, ";
                    sql += "nome_conta as Nome, ";
                    sql += "telf_conta as Telefone, ";
                    sql += "TFax_conta as Fax, ";
                    sql += "Emai_conta as Mail, ";
                    sql += "rua1_conta as Rua1, ";
                    sql += "rua2_conta as Rua2, ";
                    sql += "loca_conta as Loca, ";
                    sql += "cpos_conta as Cpos, ";
                    sql += "pais_conta as PaisConta, ";
                    sql += "* ";
                    sql += "from contas inner join radicais on rad_conta = cod_rad where ";
                    if (fornecedores_ == true)
                    {
                        sql += " tipo_rad = 'F' ";
                    }
                    else
                    {
                        sql += " tipo_rad = 'C' ";
                    }
                    sql += " order by conta_conta";
                }


                // For the accounting kind, third parties are split by account prefix. Suppliers
                // have conta_trc starting with 22 or 271, and customers have conta_trc starting
                // with 21. The country code comes from the moed_trc column.
                if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
                {
                    sql += "select ";
                    sql += "codigo_trc as Codigo, ";
                    sql += "'Desconhecido' as Conta, ";
                    sql += "Cont_trc as Contribuinte, ";
                    sql += "nome_trc as Nome, ";
                    sql += "telf_trc as Telefone, ";
                    sql += "Tfax_trc as Fax, ";
                    sql += "Emai_trc as Mail, ";
                    sql += "mor1_trc as Rua1, ";
                    sql += "mor2_trc as Rua2, ";
                    sql += "mor3_trc as Loca, ";
                    sql += "mor4_trc as Cpos, ";
                    sql += "moed_trc as PaisConta, ";
                    sql += "*  ";
                    sql += "from terceiros where ";
                    if (fornecedores_ == true)
                    {
                        sql += "conta_trc like '22%' or conta_trc like '271%' ";
                    }
                    else
                    {
                        sql += "conta_trc like '21%' ";
                    }
                    sql += "order by codigo_trc ";
                }


                if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                {
                    // The education kind assigns the query with = instead of +=. It reads every
                    // row of inscricao with no filter or ordering, uses the enc_ins name and an
                    // empty tax number, and does not look at fornecedores_. LoadMasterFiles only
                    // asks this kind for customers.
                    sql = "select "; // fazer este select no caso do ensino
                    sql += "cod_ins as Codigo, ";
                    sql += "'Desconhecido' as Conta, ";
                    sql += "'' as Contribuinte, ";
                    sql += "enc_ins as Nome, ";
                    sql += "tel_enc_ins as Telefone, ";
                    sql += "'' as Fax, ";
                    sql += "email_ins as Mail, ";
                    sql += "mora_enc_ins as Rua1, ";
                    sql += "'' as Rua2, ";
                    sql += "loca_enc_ins as Loca, ";
                    sql += "codp_enc_ins as Cpos, ";
                    sql += "'PT' as PaisConta, ";
                    sql += "* ";
                    sql += "from inscricao";
                }

                System.Data.DataTable dt = _ligacao.Execute(sql);


                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    contribunite_tmp = dt.Rows[i]["Contribuinte"].ToString().Trim();

                    nome_tmp = dt.Rows[i]["Nome"].ToString().Trim();

                    if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                    {
                        // When the enc_ins name is blank, the name falls back to nome_ins, which
                        // is available because of the * in the select list.
                        if (nome_tmp == "")
                        {
                            nome_tmp = dt.Rows[i]["nome_ins"].ToString().Trim();
                        }
                    }

                    // Any tax number containing the substring 99999 anywhere is replaced by one
                    // fixed number and the name "Consumidor Final". For example, both 999999999
                    // and 123999990 are caught. An empty tax number does not match.
                    if (contribunite_tmp.Contains("99999"))
                    {
                        contribunite_tmp = "999999990";
                        nome_tmp = "Consumidor Final";
                    }

                    // For the education kind the country is the fixed code PT. For the other two
                    // kinds, the PaisConta code is looked up in the paises table through cod_pais,
                    // and the iso_pais column is read.
                    if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                    {
                        pais_tmp = "PT";
                    }
                    else if (_software == Belsavo.SAFT.TipoSoftware._CONTAB)
                    {
                        pais_tmp = _ligacao.GetDescricao("paises", "cod_pais", dt.Rows[i]["PaisConta"].ToString().Trim(), "iso_pais");
                    }
                    else if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                    {
                        pais_tmp = _ligacao.GetDescricao("paises", "cod_pais", dt.Rows[i]["PaisConta"].ToString().Trim(), "iso_pais");
                    }

                    if (fornecedores_ == true)
                    {
                        Fornecedor fornecedor = new Fornecedor(this);
                        // The customer or supplier number is the code with every dot removed; for
                        // example, 21.1.5 becomes 2115. LoadInvoiceDoc strips the dots from the
                        // document's account the same way when it matches customers, so the two
                        // must stay in sync.
                        fornecedor.NumeroDeFornecedor = dt.Rows[i]["Codigo"].ToString().Replace(".", "").Trim();
                        fornecedor.CodigoDaConta = dt.Rows[i]["Conta"].ToString().Trim();
                        fornecedor.NIFFornecedor = contribunite_tmp;
                        fornecedor.NomeFornecedor = nome_tmp;
                        fornecedor.Contacto = "";
                        // The second address line goes into the door number, and it is also
                        // appended after the first line to form the full address.
                        fornecedor.MoradaSede.NumeroPorta = dt.Rows[i]["Rua2"].ToString().Trim();
                        fornecedor.MoradaSede.Rua = dt.Rows[i]["Rua1"].ToString().Trim();
                        fornecedor.MoradaSede.MoradaCompleta = dt.Rows[i]["Rua1"].ToString().Trim() + " " + dt.Rows[i]["Rua2"].ToString().Trim();
                        fornecedor.MoradaSede.Cidade = dt.Rows[i]["Loca"].ToString().Trim();
                        fornecedor.MoradaSede.CodigoPostal = dt.Rows[i]["Cpos"].ToString().Trim();
                        fornecedor.MoradaSede.Distrito = "";
                        fornecedor.MoradaSede.País = pais_tmp;
                        // The warehouse address is given the same value as the head-office address
                        // just filled in.
                        fornecedor.MoradaArmazém = fornecedor.MoradaSede;
                        fornecedor.Telefone = dt.Rows[i]["Telefone"].ToString().Trim();
                        fornecedor.FAX = dt.Rows[i]["Fax"].ToString().Trim();
                        fornecedor.EMail = dt.Rows[i]["Mail"].ToString().Trim();
                        fornecedor.PaginaWeb = "";
                        fornecedor.AutoFacturacao = 0;

                        MasterFiles.Fornecedores.Add(fornecedor);
                    }
                    else
                    {
                        Cliente cliente = new Cliente(this);
                        // The customer mapping is the same as the supplier mapping above; only the
                        // target class and list differ.
                        cliente.NumeroDeCliente = dt.Rows[i]["Codigo"].ToString().Replace(".", "").Trim();
                        cliente.CodigoDaConta = dt.Rows[i]["Conta"].ToString().Trim();
                        cliente.NIFCliente = contribunite_tmp;
                        cliente.NomeCliente = nome_tmp;
                        cliente.Contacto = "";
                        cliente.MoradaSede.NumeroPorta = dt.Rows[i]["Rua2"].ToString().Trim();
                        cliente.MoradaSede.Rua = dt.Rows[i]["Rua1"].ToString().Trim();
                        cliente.MoradaSede.MoradaCompleta = dt.Rows[i]["Rua1"].ToString().Trim() + " " + dt.Rows[i]["Rua2"].ToString().Trim();
                        cliente.MoradaSede.Cidade = dt.Rows[i]["Loca"].ToString().Trim();
                        cliente.MoradaSede.CodigoPostal = dt.Rows[i]["Cpos"].ToString().Trim();
                        cliente.MoradaSede.Distrito = "";
                        cliente.MoradaSede.País = pais_tmp;
                        cliente.MoradaArmazém = cliente.MoradaSede;
                        cliente.Telefone = dt.Rows[i]["Telefone"].ToString().Trim();
                        cliente.FAX = dt.Rows[i]["Fax"].ToString().Trim();
                        cliente.EMail = dt.Rows[i]["Mail"].ToString().Trim();
                        cliente.PaginaWeb = "";
                        cliente.AutoFacturacao = 0;

                        MasterFiles.Clientes.Add(cliente);


                    }
                }
            }
            catch (Exception)
            {
                // The error goes up to CarregarDeSigla, which reports it and returns false.
                throw;
            }


            return resultado;
        }

        /// <summary>
        /// Builds one Produto for each row of the kind's product query. The aliases Tipo, Codigo,
        /// Grupo, Descricao and Numero are read by name below.
        /// </summary>
        private Boolean LoadProduct()
        {
            Boolean resultado = true;
            String produto_ = "";

            try
            {
                // Item type E maps to P, S stays S, and anything else becomes O. The product
                // number is the barcode, or the item code when the barcode is an empty string. The
                // group prefers the product description, then the family description, then an
                // empty string.
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    produto_ += "select  ";
                    produto_ += "cod_art as codigo, ";
                    produto_ += "nome_art as descricao, ";
                    produto_ += "case tips_art when 'E' then 'P' when 'S' then 'S' else 'O' end as Tipo,  ";
                    produto_ += "case cbar_art when '' then cod_art else cbar_art END as Numero, ";
                    produto_ += "isnull(isnull(des_pro,des_fam),'') as Grupo ";
                    produto_ += "from artigos left join produtos on prod_art = cod_pro left join familias on fami_art = cod_fam order by cod_art ";
                }
                // For the education kind, every fee heading becomes a service of type S with an
                // empty group, and its abbreviation is used as the product number.
                if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                {
                    produto_ += "select  ";
                    produto_ += "isnull(cod_rub,'') as Codigo,  ";
                    produto_ += "isnull(des_rub,'') as Descricao, ";
                    produto_ += "isnull(abv_rub,'') as Numero, ";
                    produto_ += "'' as Grupo, ";
                    produto_ += "'S' as Tipo ";
                    produto_ += "from rubricas ";
                }

                System.Data.DataTable dt = _ligacao.Execute(produto_);

                // The GADMN3 query uses the lowercase aliases codigo and descricao. They are still
                // found as Codigo and Descricao here, because DataRow lookup by name falls back to
                // a case-insensitive match when the name is not ambiguous.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Produto produto = new Produto(this);

                    produto.TipoDeProduto = dt.Rows[i]["Tipo"].ToString().Trim();
                    produto.CodigoDoProduto = dt.Rows[i]["Codigo"].ToString().Trim();
                    produto.GrupoDeProdutos = dt.Rows[i]["Grupo"].ToString().Trim();
                    produto.Descrição = dt.Rows[i]["Descricao"].ToString().Trim();
                    produto.CodigoDoNumeroDeProduto = dt.Rows[i]["Numero"].ToString().Trim();

                    // LoadLinhasDoc later searches this list by CodigoDoProduto to attach a
                    // product to each invoice line.
                    MasterFiles.Produtos.Add(produto);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return resultado;
        }

        /// <summary>
        /// Fills MasterFiles.Taxas. GADMN3 builds one table for each VAT zone from the database,
        /// while ENSINO3 adds a single exempt entry.
        /// </summary>
        private Boolean LoadTaxTable()
        {
            Boolean resultado = true;
            String tax_ = "";

            try
            {
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    // One query lists the zones, then one more query per zone fetches its rates,
                    // ordered by bracket and then by start date, so a zone with several rates per
                    // bracket keeps them in date order.
                    System.Data.DataTable dt = _ligacao.Execute("select * from zonas_iva");

                    for (int t = 0; t < dt.Rows.Count; t++)
                    {
                        TabelaDeTaxas tabelaDeTaxas = new TabelaDeTaxas(this);
                        System.Data.DataTable dt1 = _ligacao.Execute("select * from taxas_iva where zona_iva = " + dt.Rows[t]["cod_ziva"].ToString().Trim() + " order by escal_iva, data_init_iva");

                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {
                            String escalao_tmp = dt1.Rows[i]["escal_iva"].ToString().Trim();
                            // The rate is parsed with the current culture, and an empty value
                            // would make double.Parse throw up to CarregarDeSigla.
                            Double percentagem_tmp = double.Parse(dt1.Rows[i]["taxa_iva"].ToString().Trim());
                            TiposDeTaxas tiposDeTaxas = new TiposDeTaxas(this);
                            tiposDeTaxas.TipoTaxa = "IVA";
                            tiposDeTaxas.Regiao = "PT";

                            // Brackets 1 to 5 map to ISE, RED, NOR, INT and OUT. Any other bracket
                            // leaves CodigoTaxa unset. LoadLinhasDoc uses the same mapping for
                            // line taxes, so the two switches must agree.
                            switch (escalao_tmp)
                            {
                                case "1":
                                    tiposDeTaxas.CodigoTaxa = "ISE";
                                    break;
                                case "2":
                                    tiposDeTaxas.CodigoTaxa = "RED";
                                    break;
                                case "3":
                                    tiposDeTaxas.CodigoTaxa = "NOR";
                                    break;
                                case "4":
                                    tiposDeTaxas.CodigoTaxa = "INT";
                                    break;
                                case "5":
                                    tiposDeTaxas.CodigoTaxa = "OUT";
                                    break;
                            }

                            tiposDeTaxas.Descrição = dt1.Rows[i]["desc_iva"].ToString().Trim();
                            tiposDeTaxas.Percentagem = percentagem_tmp;

                            tabelaDeTaxas.TipoDeTaxa.Add(tiposDeTaxas);
                        }
                        MasterFiles.Taxas.Add(tabelaDeTaxas);
                    }
                }

                // The education kind has no VAT table in the database. The single exempt 0 percent
                // entry matches its invoice lines, which LoadLinhasDoc builds with bracket 1 and
                // percentage 0.
                if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                {
                    TabelaDeTaxas tabelaDeTaxas = new TabelaDeTaxas(this);
                    TiposDeTaxas tiposDeTaxas = new TiposDeTaxas(this);

                    tiposDeTaxas.TipoTaxa = "IVA";
                    tiposDeTaxas.Regiao = "PT";

                    tiposDeTaxas.CodigoTaxa = "ISE"; // Escalao 1

                    tiposDeTaxas.Descrição = "Isenta";
                    tiposDeTaxas.Percentagem = 0;

                    tabelaDeTaxas.TipoDeTaxa.Add(tiposDeTaxas);
                    MasterFiles.Taxas.Add(tabelaDeTaxas);
                }

            }
            catch (Exception)
            {
                throw;
            }

            return resultado;
        }

        /// <summary>
        /// Fills only the totals and the journal list of GeneralLedgerEntries, using movements of
        /// type POC whose month lies between the start and end months.
        /// </summary>
        private Boolean LoadGeneralLedgerEntries()
        {
            Boolean resultado = true;
            String SQL = "";

            try
            {
                // Three scalar queries give the entry count, the debit total (D) and the credit
                // total (C). isnull turns an empty sum into 0, so a period with no movements gives
                // 0 and not a parse error. Only the month numbers of the period are used, and they
                // are sent as quoted text.
                int contagem = int.Parse(this._ligacao.GetDescricaoX("select count(*) as contagem from movimentos where mes_mov >= '" + DateTime.Parse(_inicio).Month + "' and mes_mov <= '" + DateTime.Parse(_fim).Month + "' and tipo_mov = 'POC'", "contagem").ToString());
                double debito = double.Parse(this._ligacao.GetDescricaoX("select isnull(sum(valor_mov),0) as soma from movimentos where dbc_mov = 'D' and mes_mov >= '" + DateTime.Parse(_inicio).Month + "' and mes_mov <= '" + DateTime.Parse(_fim).Month + "' and tipo_mov = 'POC'", "soma").ToString());
                double credito = double.Parse(this._ligacao.GetDescricaoX("select isnull(sum(valor_mov),0) as soma from movimentos where dbc_mov = 'C' and mes_mov >= '" + DateTime.Parse(_inicio).Month + "' and mes_mov <= '" + DateTime.Parse(_fim).Month + "' and tipo_mov = 'POC'", "soma").ToString());
                this.GeneralLedgerEntries.CréditoTotal = credito;
                this.GeneralLedgerEntries.DébitoTotal = debito;
                this.GeneralLedgerEntries.NumeroDeEntradas = contagem;

                // The journal list is rebuilt from the distinct journals that have POC movements
                // in the same month range, ordered by journal code. Each Journal gets only its
                // number and description.
                System.Data.DataTable diarios = this._ligacao.Execute("select distinct cod_dir,des_dir from diarios inner join movimentos on cod_dir = diario_mov where tipo_mov = 'POC' and  mes_mov >= '" + DateTime.Parse(_inicio).Month + "' and mes_mov <= '" + DateTime.Parse(_fim).Month + "'" + " order by cod_dir");
                this.GeneralLedgerEntries.Diários = new System.Collections.Generic.List<Journal>();
                for (int i = 0; i < diarios.Rows.Count; i++)
                {
                    Journal journal = new Journal(this);
                    journal.Descrição = diarios.Rows[i]["des_dir"].ToString().Trim();
                    journal.Numero = diarios.Rows[i]["cod_dir"].ToString().Trim();
                    this.GeneralLedgerEntries.Diários.Add(journal);
                }
            }
            catch (Exception)
            {
                throw;
            }


            return resultado;
        }

        /// <summary>
        /// Only sales invoices are loaded. The &amp;&amp; means a further loader added after this
        /// one would be skipped once resultado is false.
        /// </summary>
        private Boolean LoadSourceDocuments()
        {
            Boolean resultado = true;

            // Vendas
            resultado = resultado && LoadSalesInvoice();

            return resultado;
        }

        /// <summary>
        /// Builds the single SalesInvoices summary: a document count, credit and debit totals, and
        /// then, through LoadInvoices, one InvoiceFAC for each document.
        /// </summary>
        private Boolean LoadSalesInvoice()
        {
            Boolean resultado = true;
            Int64 contagem = 0;
            Double creditos = 0;
            Double debitos = 0;
            String sql = "";
            String sql2 = "";

            // For this kind, sales documents (veco 'V') whose posting code has mov_lanc 'S' and
            // whose character is 1, 2, 3 or 5 are counted within the date range. The totals add
            // the five net columns, are grouped by the posting code's debit/credit flag, and are
            // limited to states N and S.
            if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
            {
                // tratar os documentos do GADMN3
                sql = "select count(*) as cnt ";
                sql += "from cabec_doc inner join documentos ";
                sql += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sql += "inner join lanc_contas on codc_doc = cod_lanc ";
                sql += "where veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + Escapar(_inicio);
                sql += "' and data_cdoc <= '" + Escapar(_fim) + "'";
                sql += " and car_doc in ('1','2','3','5')";
                sql2 = "select dbc_lanc as dc, Sum(liq1_cdoc) + sum(liq2_cdoc) + sum(liq3_cdoc) + sum(liq4_cdoc) + sum(liq5_cdoc) as total ";
                sql2 += "from vvcabec_doc inner join documentos ";
                sql2 += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sql2 += "inner join lanc_contas on codc_doc = cod_lanc ";
                sql2 += "where (estado_cdoc = 'N' or estado_cdoc= 'S') and veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + Escapar(_inicio);
                sql2 += "' and data_cdoc <= '" + Escapar(_fim) + "'";
                sql2 += " and car_doc in ('1','2','3','5') group by dbc_lanc";
            }
            else if (this._software == TipoSoftware._ENSINO3)
            {
                // tratar os documentos do ENSINO3
                sql = "Select count(*) as cnt from recibos where data_rec >= '" + Escapar(this._inicio.Replace("-", "")) + "' and data_rec <= '" + Escapar(this._fim.Replace("-", "")) + "'";

                sql2 = "select dc_doc ,sum(abs(valor_pag)) as total, dc_doc as dc ";
                sql2 += "from vpagamentos inner join recibos ";
                sql2 += "on id_rec = idrec_pag inner join documentos on seq_rec = doc_doc ";
                sql2 += "where (estado_rec = 'N' or estado_rec= 'S') and data_rec >= '" + Escapar(this._inicio.Replace("-", ""));
                sql2 += "' and data_rec <= '" + Escapar(this._fim.Replace("-", "")) + "' and tipo_doc in ('1','2','3','5') group by dc_doc ";
            }

            System.Data.DataTable dt = _ligacao.Execute(sql);
            System.Data.DataTable dt1 = _ligacao.Execute(sql2);

            // The count query returns one row, and its cnt column is parsed into contagem.
            if (dt.Rows.Count > 0)
            {
                contagem = Int64.Parse(dt.Rows[0]["cnt"].ToString());

            }

            // Each grouped row adds to the credit or debit sum according to its trimmed,
            // lowercased flag, and any other flag is ignored. For example, the rows (C, 100) and
            // (D, 40) give creditos 100 and debitos 40.
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                if (dt1.Rows[i]["dc"].ToString().Trim().ToLower() == "c")
                {
                    creditos += Double.Parse(dt1.Rows[i]["total"].ToString());
                }
                else if (dt1.Rows[i]["dc"].ToString().Trim().ToLower() == "d")
                {
                    debitos += Double.Parse(dt1.Rows[i]["total"].ToString());
                }
            }

            // criar o objecto SalesInvoice
            SalesInvoices invoice = new SalesInvoices(this);
            invoice.CréditoTotal = double.Parse(debitos.ToString());
            invoice.DébitoTotal = double.Parse(creditos.ToString());
            invoice.NumeroDeRegistos = int.Parse(contagem.ToString());

            // The summary is added to Vendas before its documents are loaded, and LoadInvoices
            // fills its Documentos list in place.
            SourceDocuments.Vendas.Add(invoice);

            LoadInvoices(invoice);

            return resultado;
        }

        /// <summary>
        /// Selects the ids of the same documents the count query filters on, then builds each
        /// InvoiceFAC through LoadInvoiceDoc in the query's order.
        /// </summary>
        private Boolean LoadInvoices(SalesInvoices documentos_)
        {
            Boolean resultado = true;
            String sql = "";

            // tratamento especial do Gadmn
            if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
            {
                // tratar os documentos do GADMN3
                sql = "select id_cdoc as id from cabec_doc inner join documentos ";
                sql += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sql += "inner join lanc_contas on codc_doc = cod_lanc ";
                sql += "where veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + Escapar(this._inicio);
                sql += "' and data_cdoc <= '" + Escapar(this._fim) + "'";
                sql += " and car_doc in ('1','2','3','5')";

                // Documents are ordered by counter, then type, then number, so each series comes
                // out in sequence.
                sql += " order by balcao_cdoc, tdoc_cdoc, nume_cdoc";

            }
            else if (this._software == TipoSoftware._ENSINO3)
            {
                // tratar os documentos do ENSINO3
                sql = "SELECT id_rec as id from recibos inner join documentos on seq_rec = doc_doc  ";
                sql += "where data_rec >= '" + Escapar(this._inicio) + "' and data_rec <= '" + Escapar(this._fim) + "' and tipo_doc in ('1','2','3','5') ";
                sql += "order by balcao_rec,seq_rec,recibo_rec  ";
            }

            System.Data.DataTable dt = _ligacao.Execute(sql);

            // Each document is fully loaded, including its lines, before it is appended to the
            // summary's Documentos list.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                InvoiceFAC factura = new InvoiceFAC(this);
                this.LoadInvoiceDoc(factura, dt.Rows[i]["id"].ToString());
                documentos_.Documentos.Add(factura);
            }

            return resultado;
        }

        /// <summary>
        /// Reads one document header by id into aliased columns that are the same for both kinds,
        /// then fills the InvoiceFAC and loads its lines. Only Rows[0] is read, so an id with no
        /// row throws, and the error goes up through LoadInvoices to CarregarDeSigla.
        /// </summary>
        private Boolean LoadInvoiceDoc(InvoiceFAC documento_, String id_)
        {
            Boolean resultado = true;
            String sql = "";

            // tratamento especial do Gadmn
            if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
            {
                // tratar os documentos do GADMN3
                sql = "select  ";
                sql += "tdoc_cdoc as Tdoc, ";
                sql += "balcao_cdoc as Balcao, ";
                sql += "nume_cdoc as Numero, ";
                sql += "estado_cdoc as Estado, ";
                sql += "hash_cdoc as Hash, ";
                sql += "hashcontrol_cdoc as HashControl, ";
                sql += "descestado_cdoc as DesEstado, ";
                sql += "oper1_cdoc as Operador, ";
                sql += "data_cdoc as Data, ";
                sql += "datacarga_cdoc as DataCarga, ";
                sql += "car_doc as Car, ";
                sql += "dtact_cdoc as Dtact, ";
                sql += "conta_cdoc as Conta, ";
                sql += "rua1_cdoc as Rua1, ";
                sql += "rua2_cdoc as Rua2, ";
                sql += "loca_cdoc as Loca, ";
                sql += "cpos_cdoc as Cpos, ";
                sql += "codc_doc as DC,";
                sql += "total_cdoc as Total,";
                sql += "vdesc_cdoc as Desconto,";
                sql += "cpag_cdoc as Condicoes,";
                sql += "iva1_cdoc,";
                sql += "iva2_cdoc,";
                sql += "iva3_cdoc,";
                sql += "iva4_cdoc,";
                sql += "iva5_cdoc,";
                sql += "liq1_cdoc,";
                sql += "liq2_cdoc,";
                sql += "liq3_cdoc,";
                sql += "liq4_cdoc,";
                sql += "liq5_cdoc,";
                sql += "dtven_cdoc as Vencimento ";
                // The detail comes from the vvcabec_doc view joined with the document type and the
                // customer account, and the id is placed straight into the query text.
                sql += "from vvcabec_doc inner join documentos on veco_doc = veco_cdoc and tdoc_cdoc = doc_doc ";
                sql += "inner join contas on conta_cdoc = conta_conta where id_cdoc = " + id_;
            }
            else if (this._software == TipoSoftware._ENSINO3)
            {
                // tratar os documentos do ENSINO3
                sql = "select  ";
                sql += "ass_doc as Tdoc, "; //TDoc -> Ass -- recebidos vem com o ass = " " ( espaço )
                sql += "balcao_rec as Balcao, ";
                sql += "recibo_rec as Numero, ";
                sql += "estado_rec as Estado, ";
                sql += "hash_rec as Hash, ";
                sql += "hascontrol_rec as HashControl, ";
                sql += "descestado_rec as DesEstado, ";
                sql += "uti_alt_rec as Operador, ";
                sql += "data_rec as Data, ";
                sql += "data_rec as DataCarga, ";
                sql += "tipo_doc as Car, ";
                sql += "dtact_rec as Dtact, ";
                sql += "ins_rec as Conta, ";
                sql += "rua1_rec as Rua1, ";
                sql += "rua2_rec as Rua2, ";
                sql += "loca_rec as Loca, ";
                sql += "cpos_rec as Cpos, ";
                sql += "dc_doc as DC,";
                sql += "total_rec as Total,";
                sql += "'0' as Desconto,";
                sql += "'' as Condicoes,";
                sql += "data_rec as Vencimento ";
                sql += "from recibos inner join documentos on seq_rec = doc_doc left join inscricao on (ins_rec=cod_ins)  where id_rec = " + id_;
            }


            System.Data.DataTable dt = _ligacao.Execute(sql);

            string debito_credito = "";
            String pais = "";
            Double IVA = 0;
            Double Liq = 0;
            Double Total = 0;
            String Condicoes = "";

            // tratamento especial do Gadmn
            if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
            {
                // The debit/credit flag comes from the document's posting code in lanc_contas, and
                // it is then reversed: c becomes d, and anything else becomes c. LoadLinhasDoc
                // posts each line on the side given by this reversed flag.
                debito_credito = _ligacao.GetDescricao("lanc_contas", "cod_lanc", dt.Rows[0]["DC"].ToString().Trim(), "dbc_lanc");
                if (debito_credito.Trim().ToLower() == "c")
                {
                    debito_credito = "d";
                }
                else
                {
                    debito_credito = "c";
                }
                // The customer's ISO country code is read by joining paises to the account. The
                // account value is escaped because it sits inside quotes.
                pais = _ligacao.GetDescricaoX("select iso_pais from paises left join contas on pais_conta = cod_pais where conta_conta = '" + Escapar(dt.Rows[0]["Conta"].ToString().Trim()) + "'", "iso_pais").ToString().Trim();

                // VAT and net totals are the sums of the five rate columns. For example, iva1 to
                // iva5 of 23, 6, 0, 0, 0 give IVA 29.
                for (int x = 1; x <= 5; x++)
                {
                    IVA += Double.Parse(dt.Rows[0]["iva" + x + "_cdoc"].ToString().Trim());
                    Liq += Double.Parse(dt.Rows[0]["liq" + x + "_cdoc"].ToString().Trim());
                }

                Total = Double.Parse(dt.Rows[0]["total"].ToString().Trim());
                Condicoes = _ligacao.GetDescricao("cond_pag", "cod_pag", dt.Rows[0]["Condicoes"].ToString().Trim(), "des_pag").Trim();
            }
            else if (this._software == TipoSoftware._ENSINO3)
            {
                // tratamento especial do Ensino3
                debito_credito = dt.Rows[0]["DC"].ToString().Trim();
                if (debito_credito.Trim().ToLower() == "c")
                {
                    debito_credito = "d";
                }
                else
                {
                    debito_credito = "c";
                }
                pais = "PT";
                // Iva = 0
                IVA = 0;
                Liq = Double.Parse(dt.Rows[0]["total"].ToString().Trim());
                // Total = Liq
                Total = Liq;
                Condicoes = "Pronto Pagamento";
            }

            InvoiceFAC fac = documento_;
            // The sale number is the document type with its slashes removed, a space, the counter,
            // a slash and the number. For example, type F/A, counter 1 and number 25 give "FA
            // 1/25". LoadLinhasDoc formats order references the same way.
            fac.NumeroVenda = dt.Rows[0]["Tdoc"].ToString().Trim().Replace("/", "") + " " + dt.Rows[0]["Balcao"].ToString().Trim() + "/" + dt.Rows[0]["Numero"].ToString().Trim();
            // The customer is found by the account with its dots removed, the same key
            // LoadCustomer builds. List.Find returns null when no customer matches, which leaves
            // Cliente empty.
            documento_.Cliente = MasterFiles.Clientes.Find(c => c.NumeroDeCliente == dt.Rows[0]["Conta"].ToString().Replace(".", "").Trim());
            documento_.CodigoHash = dt.Rows[0]["Hash"].ToString().Trim();
            documento_.HashControlo = dt.Rows[0]["HashControl"].ToString().Trim();

            // The period is the month of the document date, parsed with the current culture.
            documento_.Periodo = int.Parse(DateTime.Parse(dt.Rows[0]["Data"].ToString().Trim()).Month.ToString());
            documento_.DataDocumento = dt.Rows[0]["Data"].ToString().Trim();

            // Character 1 becomes VD, 3 becomes NC, 5 becomes ND, and every other value becomes
            // FT. Since the queries keep only 1, 2, 3 and 5, in practice FT means character 2.
            switch (dt.Rows[0]["Car"].ToString().Trim())
            {
                case "1":
                    documento_.Tipo = "VD";
                    break;
                case "3":
                    documento_.Tipo = "NC";
                    break;
                case "5":
                    documento_.Tipo = "ND";
                    break;
                default:
                    documento_.Tipo = "FT";
                    break;
            }

            documento_.AutoFacturacao = 0;
            documento_.DataSistema = dt.Rows[0]["Dtact"].ToString().Trim();
            documento_.EstadoDocumento.EstadoDocumento = dt.Rows[0]["Estado"].ToString().Trim();
            documento_.EstadoDocumento.RazaoMudancaStatus = dt.Rows[0]["DesEstado"].ToString().Trim();
            documento_.Operador = dt.Rows[0]["Operador"].ToString().Trim();

            // One shipping-point value is built from the document's own address and assigned to
            // both MoradaDe and MoradaPara.
            ShippingPointStructure ShippingPointPara = new ShippingPointStructure(this);

            ShippingPointPara.MoradaPostal.NumeroPorta = dt.Rows[0]["Rua2"].ToString().Trim();
            ShippingPointPara.MoradaPostal.Rua = dt.Rows[0]["Rua1"].ToString().Trim();
            ShippingPointPara.MoradaPostal.MoradaCompleta = dt.Rows[0]["Rua1"].ToString().Trim() + " " + dt.Rows[0]["Rua2"].ToString().Trim();
            ShippingPointPara.MoradaPostal.Cidade = dt.Rows[0]["Loca"].ToString().Trim();
            ShippingPointPara.MoradaPostal.CodigoPostal = dt.Rows[0]["Cpos"].ToString().Trim();
            ShippingPointPara.MoradaPostal.Distrito = "";
            ShippingPointPara.MoradaPostal.País = pais;

            documento_.MoradaDe = ShippingPointPara;
            documento_.MoradaPara = ShippingPointPara;

            // The shipping start date has to be set before LoadLinhasDoc, because each line copies
            // it as its shipment date.
            documento_.DataInicioTransporte = dt.Rows[0]["DataCarga"].ToString().Trim();

            // Lines are loaded after MoradaDe and DataInicioTransporte are set, because
            // LoadLinhasDoc reads the country and the shipping date from the document.
            this.LoadLinhasDoc(documento_, id_, debito_credito);

            // Tax payable is the summed VAT, and the amount to pay is the document total. The net
            // total is set just below.
            documento_.Totais.IVA = IVA;
            documento_.Totais.TotalAPagar = Total;

            // The net total is the net amount (Liq).
            documento_.Totais.Total = double.Parse(Liq + "");

            // montar as condicoes de venda
            documento_.Totais.Pagamento.Desconto = double.Parse(dt.Rows[0]["Desconto"].ToString().Trim() == "" ? "0" : dt.Rows[0]["Desconto"].ToString().Trim());

            String d = dt.Rows[0]["Vencimento"].ToString().Trim();

            // The payment date is the due date, which for the education kind is the receipt date.
            // The payment-terms text goes into the discount description field.
            documento_.Totais.Pagamento.Data = dt.Rows[0]["Vencimento"].ToString().Trim();
            documento_.Totais.Pagamento.DescriçãoDoDesconto = Condicoes;

            return resultado;
        }

        /// <summary>
        /// Builds one LineFAC for each detail row of the document. The aliases ID, Codigo, QTD,
        /// UNID, Valor, Total, Escalao, Percentagem, Desconto and Motivo are the same for both
        /// kinds, so the mapping below is shared.
        /// </summary>
        private Boolean LoadLinhasDoc(InvoiceFAC documento_, String IDDoc_, String DC_)
        {
            Boolean resultado = true;
            String sql = "";
            String sql2 = "";

            // For this kind, lines come from linhas_doc in their stored sequence order.
            if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
            {
                sql = "select ";
                sql += "id_lind as ID, ";
                sql += "arti_lind as Codigo, ";
                sql += "descr_lind as Descricao, ";
                sql += "qtdfact_lind as QTD, ";
                sql += "unid_lind as UNID, ";
                sql += "prcfact_lind as Valor, ";
                sql += "total_lind as Total, ";
                sql += "escal_lind as Escalao, ";
                sql += "piva_lind as Percentagem, ";
                sql += "vdesc_lind as Desconto, ";
                sql += "motisencao_lind as Motivo, "; 
                sql += "'IVA' as TipoTaxa ";
                sql += "from linhas_doc where id_cdoc_lind = " + IDDoc_ + " order by seq_lind asc ";
            }
            else if (this._software == TipoSoftware._ENSINO3)
            {
                // Receipt lines are payments, each given quantity 1, unit UN, bracket 1, rate 0
                // and no discount, which matches the single exempt tax entry from LoadTaxTable.
                sql = "select ";
                sql += "ident_pag as ID, ";
                sql += "rubr_pag as Codigo, ";
                sql += "des_rub_agd as Descricao, ";
                sql += "'1' as QTD, ";
                sql += "'UN' as UNID, ";
                sql += "valor_pag as Valor, ";
                sql += "valor_pag as Total, ";
                sql += "'1' as Escalao, ";
                sql += "'0' as Percentagem, ";
                sql += "'0' as Desconto, ";
                sql += "'' as Motivo, ";
                sql += "'IVA' as TipoTaxa ";
                sql += "from vpagamentos where idrec_pag = " + IDDoc_ + " order by rubr_pag asc ";
            }

            System.Data.DataTable dt = _ligacao.Execute(sql);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                LineFAC line = new LineFAC(this, documento_);
                // Line numbers start at 1 and follow the order the query returns.
                line.NumeroLinha = i + 1;

                // Referencia Documentos
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    // For this kind, the line's order references are the source documents
                    // transformed into it, found through vtransformdocs with the line id as the
                    // destination. Only source documents with a non-empty hash are included. Their
                    // Origem uses the same type, counter and number format as NumeroVenda.
                    sql2 = "select tdoc_cdoc, nume_cdoc, balcao_cdoc,data_cdoc FROM cabec_doc, vtransformdocs WHERE hash_cdoc <> '' AND id_dest_tfd = " + dt.Rows[i]["ID"].ToString().Trim() + " and id_cdoc_orig_tfd = id_cdoc";
                    System.Data.DataTable dt1 = _ligacao.Execute(sql2);

                    for (int y = 0; y < dt1.Rows.Count; y++) // the implementation of the existing orderreferences system in saft involves places a lot of number limitation on some fields, which often insures the truncature of the data to fit into those fields. it was a colective decision that this was not the way to go and that the effort to make the code work independently w/o so many data restrictions was to sinuous and the clients are aware of this and have accepted the given solution.
                    {
                        OrderReferencesFAC orderReferencesFAC = new OrderReferencesFAC(this);
                        orderReferencesFAC.Origem = dt1.Rows[y]["tdoc_cdoc"].ToString().Trim().Replace("/", "") + " " + dt1.Rows[y]["balcao_cdoc"].ToString().Trim() + "/" + dt1.Rows[y]["nume_cdoc"].ToString().Trim(); // we use the the standard tdoc filling logic (lower than 15 alphanumeric characters)
                        orderReferencesFAC.Data = dt1.Rows[y]["data_cdoc"].ToString().Trim();
                        line.Encomenda = orderReferencesFAC;
                    }
                }

                // Scans every product without stopping, so if two products share a code the last
                // one wins. A line whose code matches no product leaves CodigoProduto unset.
                for (int y = 0; y < MasterFiles.Produtos.Count; y++)
                {
                    if (dt.Rows[i]["Codigo"].ToString().Trim() == MasterFiles.Produtos[y].CodigoDoProduto)
                    {
                        line.CodigoProduto = MasterFiles.Produtos[y];
                    }
                }

                line.DescricaoProduto = dt.Rows[i]["Descricao"].ToString().Trim();
                // Quantity and unit price are parsed with the current culture's number rules.
                line.Quantidade = Double.Parse(dt.Rows[i]["QTD"].ToString());
                line.UnidadeDeMedida = dt.Rows[i]["UNID"].ToString().Trim();
                line.PreçoUnitario = Double.Parse(dt.Rows[i]["Valor"].ToString());
                line.DataEnvioMercadoria = documento_.DataInicioTransporte;
                line.Descrição = dt.Rows[i]["Descricao"].ToString().Trim();


                // DC_ is the flag already reversed in LoadInvoiceDoc. For c, the line total
                // becomes the credit and the debit is 0, and for any other value it is the
                // reverse. For example, a line total of 50 with flag d gives Débito 50.
                if (DC_.Trim().ToLower() == "c")
                {
                    line.Crédito = Double.Parse(dt.Rows[i]["Total"].ToString());
                    line.Débito = 0;
                }
                else
                {
                    line.Crédito = 0;
                    line.Débito = Double.Parse(dt.Rows[i]["Total"].ToString());
                }

                line.Taxa.TipoDeTaxa = "IVA";
                line.Taxa.Percentagem = Double.Parse(dt.Rows[i]["Percentagem"].ToString());

                // The bracket mapping must match the one in LoadTaxTable; a bracket outside 1 to 5
                // leaves CodigoDaTaxa unset.
                switch (dt.Rows[i]["Escalao"].ToString().Trim())
                {
                    case "1":
                        line.Taxa.CodigoDaTaxa = "ISE";
                        break;
                    case "2":
                        line.Taxa.CodigoDaTaxa = "RED";
                        break;
                    case "3":
                        line.Taxa.CodigoDaTaxa = "NOR";
                        break;
                    case "4":
                        line.Taxa.CodigoDaTaxa = "INT";
                        break;
                    case "5":
                        line.Taxa.CodigoDaTaxa = "OUT";
                        break;
                }

                // The tax region is the country of the document's address, so MoradaDe must be set
                // before this method runs.
                line.Taxa.RegionTaxa = documento_.MoradaDe.MoradaPostal.País;

                // This kind reads the exemption text from isencao_iva, using the line's reason
                // code. The lowercase "motivo" still finds the Motivo alias through the
                // case-insensitive column lookup. The education kind uses a fixed legal reference
                // text.
                if (_software == Belsavo.SAFT.TipoSoftware._GADMN3)
                {
                    line.MotivoIsenção = this._ligacao.GetDescricao("isencao_iva", "cod_iseniva", dt.Rows[i]["motivo"].ToString().Trim(), "mensao_iseniva");
                }
                else if (_software == Belsavo.SAFT.TipoSoftware._ENSINO3)
                {
                    line.MotivoIsenção = "Dec. Lei 9999/2010";
                }
                line.Desconto = dt.Rows[i]["Desconto"].ToString().Trim();

                // The line is added to the document that was passed in, so lines stay in the same
                // order as their line numbers.
                documento_.Linhas.Add(line);
            }

            return resultado;
        }

    }
}
