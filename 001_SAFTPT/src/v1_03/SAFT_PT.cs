/*
 * Builds an in-memory model of a Portuguese SAF-T 1.03_01 audit file and writes that model back
 * out as XML. The model comes either from an existing XML document or from one of three SQL Server
 * database layouts, chosen by TipoSoftware. CarregarDoFicheiro scans the root element's children
 * for the four sections. CarregarDeSigla opens a connection, stores the period bounds, recreates
 * the four sections empty and runs the Load methods, which share _ligacao, _software, _inicio and
 * _fim; invoice loading reads customers and products already placed in MasterFiles, so master data
 * must be loaded first. GuardarFicheiroSAFT turns the current model into an AuditFile element tree
 * and saves it with its namespace attributes.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml;
using System.Data;
using System.Xml.Schema;

using Belsavo;


namespace SAFT_PT.v1_03
{
    /// <summary>
    /// Holds the four top-level sections plus the connection and period used while loading from a
    /// database. The XML document, schema, namespace and path live in base-class members that the
    /// constructor sets. Every section object is created with this instance passed in, so each one
    /// is tied to the audit file that owns it.
    /// </summary>
    public class SAFT_PT : Belsavo.SAFT
    {
        /// <summary>
        /// The four sections stay null until CarregarDoFicheiro or CarregarDeSigla fills them.
        /// Outside code reaches them only through the read-only properties below, which hand out
        /// the same objects under Portuguese names.
        /// </summary>
        Header Header = null;
        MasterFiles MasterFiles = null;
        GeneralLedgerEntries GeneralLedgerEntries = null;
        SourceDocuments SourceDocuments = null;

        /// <summary>
        /// Set only by CarregarDeSigla. Every Load method branches on it to choose its SQL and
        /// which parts of the file to fill, so a value outside the three handled types leaves most
        /// queries empty.
        /// </summary>
        Belsavo.SAFT.TipoSoftware _software;
        
       
        /// <summary>
        /// Opened by CarregarDeSigla and used by every Load method. It stays null after a load from
        /// an XML file, because only the database path creates it.
        /// </summary>
        Belsavo.SQLServerDB _ligacao = null;
        /// <summary>
        /// The period bounds as given to CarregarDeSigla, with any single quote doubled. The
        /// doubling is needed because the bounds are pasted inside quoted SQL literals. They are
        /// also passed to DateTime.Parse to get a year or month; for example, "2012-03-01" gives
        /// year 2012 and month 3.
        /// </summary>
        String _inicio, _fim;
        bool _vSimplificada = false;

        public Header Cabeçalho { get { return Header; } }
        public MasterFiles Ficheiros { get { return MasterFiles; } }
        public GeneralLedgerEntries Entradas { get { return GeneralLedgerEntries; } }
        public SourceDocuments Documentos { get { return SourceDocuments; } }
        /// <summary>
        /// Construtor do ficheiro SAFT. Para criar um ficheiro SAFT a partir do SIGLA é necessário chamar o método CarregarDeSigla passando o servidor e a base de dados. Para carregar o ficheiro é necesário chamar o método CarregarDoFicheiro.
        /// </summary>
        /// <param name="doc">Documento que contem os dados do SAFT</param>
        /// <param name="esquema">Esquema do documento(caso exista)</param>
        /// <param name="xsd">Localização do ficheiro xsd</param>
        /// <param name="caminho">Localização do ficheiro caso já n]ao exista</param>
        public SAFT_PT(XmlDocument doc, XmlSchema esquema, String xsd, String caminho, String nspace)
            : base()
        {
            // The document stored here is what CarregarDoFicheiro reads, and CarregarDeSigla loads
            // nothing when it is null, so callers that build from a database still need to pass a
            // non-null document.
            this.xsd = xsd;
            this.saft = doc;
            this.nspace = nspace;
            this.caminho = caminho;
            this.esquema = esquema;
        }

        /// <summary>
        /// Rebuilds the whole XML document from the current object model on every call and writes
        /// it to the given path. There is no catch here, so an error from building or saving
        /// reaches the caller; when the save completes, the method returns true.
        /// </summary>
        public override bool GuardarFicheiroSAFT(String caminho)
        {
            // A fresh document is made on each save, so a second save does not find an existing
            // AuditFile root to add to.
            saft = new XmlDocument();
            // The namespace-to-schema mapping is registered with the reflection helper, and the
            // helper's target document is set, before the root element is created from this
            // object.
            Belsavo.Xml.XmlReflection.SetCaminhoEsquema("urn:OECD:StandardAuditFile-Tax:PT_1.03_01", System.Windows.Forms.Application.StartupPath + @"\Application\Forms\1_03\SAFTPT1.03_01.xsd");
            Belsavo.Xml.XmlReflection.Documento = saft;
            Belsavo.Xml.XmlReflection.Documento.AppendChild(Belsavo.Xml.XmlReflection.CriarXmlElement("AuditFile", this));

            // The namespace attributes are added only after the element tree exists, since they go
            // on DocumentElement, which is null until the AuditFile element is appended.
            XmlAttribute att1 = DocumentoXML.CreateAttribute("xmlns");
            att1.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.03_01";
            XmlAttribute att2 = DocumentoXML.CreateAttribute("xmlns:xsi");
            att2.Value = "http://www.w3.org/2001/XMLSchema-instance";
            // This attribute is created with the XMLSchema-instance URI held in att2, so its xsi
            // prefix is bound to the same namespace that the xmlns:xsi attribute declares.
            XmlAttribute att3 = DocumentoXML.CreateAttribute("xsi:schemaLocation", att2.Value);
            att3.Value = "urn:OECD:StandardAuditFile-Tax:PT_1.03_01 SAFTPT1.03_01.xsd";

            DocumentoXML.DocumentElement.Attributes.Append(att1);
            DocumentoXML.DocumentElement.Attributes.Append(att2);
            DocumentoXML.DocumentElement.Attributes.Append(att3);

            // XmlDocument.Save overwrites any file already at the path.
            DocumentoXML.Save(caminho);
            return true;
        }

        /// <summary>
        /// Carrega os dados de um SAFT a partir do seu documento.
        /// </summary>
        public override bool CarregarDoFicheiro()
        {
            // Any exception while reading a section makes the method return false. Sections
            // assigned before the failure keep their new values, and sections not yet reached keep
            // whatever they held before.
            try
            {
                // With no document there is nothing to scan, so the method returns false and
                // leaves every section as it was.
                if (saft != null)
                {
                    //carrega o Header do SAFT
                    foreach (XmlNode no in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        // Header is not reset before this scan, unlike the other three sections,
                        // so a Header from an earlier load survives when the document has none.
                        // The loop has no break, so when several Header children exist, the last
                        // one is kept.
                        if (no.Name == "Header")
                            Header = new Header(no, this);
                    }

                    // Reset first, so a document without MasterFiles leaves the section null
                    // rather than holding an earlier load. Only the first matching child is read.
                    MasterFiles = null;
                    //carrega os MasterFiles do SAFT
                    foreach (XmlNode no in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (no.Name == "MasterFiles")
                        {
                            MasterFiles = new MasterFiles(no, this);
                            break;
                        }
                    }

                    // Same pattern as MasterFiles: the section is null when absent, and only the
                    // first GeneralLedgerEntries child counts.
                    GeneralLedgerEntries = null;
                    //carrega o general ledger do SAFT
                    foreach (XmlNode no in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        if (no.Name == "GeneralLedgerEntries")
                        {
                            GeneralLedgerEntries = new GeneralLedgerEntries(no, this);
                            break;
                        }
                    }

                    // A file without documents keeps them empty, not null.
                    SourceDocuments = new SourceDocuments(this);
                    //Carrega os Documentos do SAFT
                    foreach (XmlNode no in DocumentoXML.DocumentElement.ChildNodes)
                    {
                        // The first SourceDocuments child replaces the empty section created just
                        // above; any later ones are ignored.
                        if (no.Name == "SourceDocuments")
                        {
                            SourceDocuments = new SourceDocuments(no, this);
                            break;
                        }
                    }
                    

                    // Reaching this point returns true even when some sections were not found, so
                    // callers must check MasterFiles and GeneralLedgerEntries for null.
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                // The exception itself is discarded; callers only learn that the load failed.
                return false;
            }
        }

        /// <summary>
        /// Cria um ficheiro SAFT apartir dos dados de uma sigla
        /// </summary>
        public override bool CarregarDeSigla(string servidor_, string baseDados_, String user_, string password_, Belsavo.SAFT.TipoSoftware software_, String inicio_, String fim_, bool Vsimplificada_)
        {
            
            bool result = true;



            // The connection, software type and period are set before the try below. An exception
            // thrown while connecting therefore reaches the caller instead of the error message
            // box.
            this._ligacao = new Belsavo.SQLServerDB();
            this._ligacao.conectar(servidor_, baseDados_, user_, password_, SQLServerDB.ServerType._SQLServer);
            this._software = software_;

            // Doubling quotes keeps each bound inside its quoted SQL literal; a bound of O'X
            // becomes O''X. A null bound stays null, and the later DateTime.Parse calls on it
            // throw.
            this._inicio = inicio_ == null ? null : inicio_.Replace("'", "''");
            this._fim = fim_ == null ? null : fim_.Replace("'", "''");
            this._vSimplificada = Vsimplificada_;
            //Inicializa o cabeçalho do SAFT após a ligação estar activa
            Header = new Header(this);
            // All four sections are recreated empty on each call, so a second load does not mix
            // its rows with the first. The Load methods only ever add to these fresh lists.
            MasterFiles = new MasterFiles(this);
            GeneralLedgerEntries = new GeneralLedgerEntries(this);
            SourceDocuments = new SourceDocuments(this);


            try
            {
                // When no document was passed to the constructor, nothing is loaded and the method
                // still returns true with four empty sections.
                if (saft != null)
                {
                    // Master files come before any document loading, because LoadInvoiceDoc and
                    // LoadLinhasDoc look up customers and products in MasterFiles by code.
                    LoadHeader(); //carrega o Header
                    LoadMasterFiles();

                    //De acordo com o tipo de software pode ou não existir contas conselho
                    if (_software == SAFT.TipoSoftware._CONTAB)
                    {
                        LoadGeneralLedgerEntries();
                    }
                    else if (software_ == SAFT.TipoSoftware._ENSINO3 || software_ == SAFT.TipoSoftware._GADMN3)
                    {
                        LoadSourceDocuments(); //Carrega os documentos de vendas.
                    }

                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Ocorreu um erro ao carregar dados.\n" + ex.InnerException);
                // Sections filled before the failure keep their rows, so a false result can come
                // with partly loaded data.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Carrega os datos do Header
        /// </summary>
        private bool LoadHeader()
        {
            // Returns false only when building or running the query fails. An error while copying
            // the row into Header is reported in a message box, and true is still returned.
            bool result = true;

            try
            {
                // Each software type gets its own column list, but every branch uses the same
                // aliases. That way the single assignment block below can read any layout; fixed
                // values, such as the accounting basis F or C and the tax entity Global or Sede,
                // are selected as literals.
                String sConSQL = "";

                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    sConSQL += "contr_emp as NIF, ";
                    sConSQL += "'F' as TaxAccountingBasis, ";
                    sConSQL += "nome_emp as NomeEmpresa, ";
                    sConSQL += "mora1_emp as Rua, ";
                    sConSQL += "mora2_emp as Numero, ";
                    sConSQL += "mora3_emp as Localidade, ";
                    sConSQL += "mora4_emp as CodigoPostal, ";
                    sConSQL += "'Global' as TaxEntity, ";
                    sConSQL += "'450' as SoftwareCertificateNumber, ";
                    sConSQL += "'Gestão Administrativa v3/Belsavo Software e Contabilidade SA' as ProductID, ";
                    sConSQL += "'3' as ProductVersion, ";
                    sConSQL += "url_emp as Website ";

                }
                // This is a separate if from the one above, followed by an else-if. _GADMN3
                // matches only the first block, _ENSINO3 only this one, and _CONTAB only the else
                // branch.
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    sConSQL += "contr_emp as NIF, ";
                    sConSQL += "'F' as TaxAccountingBasis, ";
                    sConSQL += "nome_emp as NomeEmpresa, ";
                    sConSQL += "mora_emp as Rua, ";
                    sConSQL += "'' as Numero, ";
                    sConSQL += "loca_emp as Localidade, ";
                    sConSQL += "codp_emp as CodigoPostal, ";
                    sConSQL += "'Global' as TaxEntity, ";
                    sConSQL += "'451' as SoftwareCertificateNumber, ";
                    sConSQL += "'Gestão Ensino v3 / Belsavo Software e Contabilidade SA' as ProductID, ";
                    sConSQL += "'3' as ProductVersion, ";
                    sConSQL += "'' as Website ";
                }
                else if (this._software == SAFT.TipoSoftware._CONTAB)
                {
                    sConSQL += "cont_emp as NIF, ";
                    sConSQL += "'C' as TaxAccountingBasis, ";
                    sConSQL += "nome_emp as NomeEmpresa, ";
                    sConSQL += "mora1_emp as Rua, ";
                    sConSQL += "mora2_emp as Numero, ";
                    sConSQL += "mora3_emp as Localidade, ";
                    sConSQL += "mora4_emp as CodigoPostal, ";
                    sConSQL += "'Sede' as TaxEntity, ";
                    sConSQL += "'0' as SoftwareCertificateNumber, ";
                    sConSQL += "'Contabilidade SNC / Belsavo Software e Contabilidade SA' as ProductID, ";
                    sConSQL += "'3' as ProductVersion, ";
                    sConSQL += "'' as Website ";
                }


                // Only the first row of empresa is read. An empty table makes Rows[0] throw inside
                // the inner try, which shows the error and leaves Header partly filled.
                System.Data.DataTable table = this._ligacao.Execute("select " + sConSQL + " from empresa ");

                // Errors here are handled locally rather than by the outer catch. Every field
                // after the failing line stays unset, yet the method still reports success.
                try
                {
                    this.Header.VersaoSAFT = "1.03_01"; //Código da versão do SAFT (Versão/Submversão/Revisão)
                    // The company registration and the tax number both come from the same NIF
                    // column.
                    this.Header.RegistoEmpresa = table.Rows[0]["NIF"].ToString().Trim(); //Registo único no país de origem
                    this.Header.NIF = table.Rows[0]["NIF"].ToString().Trim(); //NIF(Número de Identificação Fiscal)
                    this.Header.TipoDeSistema = table.Rows[0]["TaxAccountingBasis"].ToString().Trim(); // Documentos de faturação(F)
                    this.Header.NomeEmpresa = table.Rows[0]["NomeEmpresa"].ToString().Trim(); //Nome da atividade da empresa
                    this.Header.NomeComercial = table.Rows[0]["NomeEmpresa"].ToString().Trim(); ;//Nome comercial da empresa
                    // The door-number field stays empty; the Numero column is used only inside
                    // MoradaCompleta below.
                    this.Header.MoradaEmpresa.NumeroPorta = "";
                    this.Header.MoradaEmpresa.Rua = table.Rows[0]["Rua"].ToString().Trim();
                    // Street and number are joined with one space. Rua "Av X" and Numero "12" give
                    // "Av X 12", while an empty Numero leaves a trailing space that Trim does not
                    // remove here.
                    this.Header.MoradaEmpresa.MoradaCompleta = table.Rows[0]["Rua"].ToString().Trim() + " " + table.Rows[0]["Numero"].ToString().Trim();
                    this.Header.MoradaEmpresa.Cidade = table.Rows[0]["Localidade"].ToString().Trim();
                    this.Header.MoradaEmpresa.CodigoPostal = table.Rows[0]["CodigoPostal"].ToString().Trim();
                    this.Header.MoradaEmpresa.Distrito = "";
                    this.Header.MoradaEmpresa.País = "PT";

                    // The fiscal year is the year of the start bound alone, so "2012-01-01" gives
                    // "2012" even if the end bound falls in another year.
                    this.Header.AnoFiscal = DateTime.Parse(this._inicio).Year.ToString(); //Ano fiscal do SAFT(yyyy)
                    this.Header.DataInicio = this._inicio; //Data de inicio da aplicação do SAFT(yyyy-mm-dd)
                    this.Header.DataFim = this._fim; //Data do fim da aplicação do SAFT(yyyy-mm-dd)
                    this.Header.CodigoMoeda = "EUR"; //Código que identifica a moeda usada no SAFT
                    // formatoData comes from the base class and sets the text form of the creation
                    // date.
                    this.Header.DataCriaçãoFicheiro = DateTime.Now.ToString(formatoData);//Data de criação do ficheiro SAFT(yyyyy-mm-dd)
                    this.Header.EntidadeTaxa = table.Rows[0]["TaxEntity"].ToString().Trim(); //Global ou Sede. É assumido como global(Global)
                    this.Header.SoftwareContribuinte = "123456789"; //Número de contribuinte do software que gerou o SAFT(não devíamos colocar o SIGLA).
                    this.Header.CertificadoSoftware = table.Rows[0]["SoftwareCertificateNumber"].ToString().Trim();; //Número que identifica o SAFT gerado pela softwarehouse.Este número é garantido pela AT
                    this.Header.NomeSoftware = table.Rows[0]["ProductID"].ToString().Trim();//Nome oficial do software que gerou a exportação do SAFT
                    this.Header.ComentárioDoHeader = ""; //Comentário do ficheiro SAFT(Espaço livre)
                    this.Header.Telefone = ""; //package.app.PC_EMP TEL_EMP 
                    this.Header.FAX = "";//TFAX_EMP - Nº de Fax( Espaço livre )
                    this.Header.EMail = "";//EMAI_EMP - Endereço do correio(pode não ser indicado) 
                    this.Header.VersãoDoSoftware = table.Rows[0]["ProductVersion"].ToString().Trim(); //Versão do programa que gerou o SAFT (Pode ser Omitido)
                    this.Header.PaginaWeb = table.Rows[0]["Website"].ToString().Trim(); //URL_EMP - Endereço da página web(Espaço livre)
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Chooses which master-data lists to fill for the current software type. Customers are
        /// loaded for every type. _CONTAB also gets the chart of accounts and suppliers, while
        /// _ENSINO3 and _GADMN3 also get products and tax tables. Errors from the loaders are not
        /// caught here, so they reach CarregarDeSigla.
        /// </summary>
        private bool LoadMasterFiles()
        {
            bool result = true;

            if (this._software == SAFT.TipoSoftware._CONTAB)
            {
                // The chart of accounts goes first, but nothing else in this method reads it.
                this.LoadGeneralLedger();
            }
            
            
            this.LoadCustomer(false);
            
            if (this._software == SAFT.TipoSoftware._CONTAB)
            {
                // Suppliers use the same loader with the flag set, which changes only the SQL
                // filter and the object type created per row.
                this.LoadCustomer(true);                
            }

            if (this._software == SAFT.TipoSoftware._ENSINO3 || this._software == SAFT.TipoSoftware._GADMN3)
            {
                LoadProduct();
            }
            if (this._software == SAFT.TipoSoftware._ENSINO3 || this._software == SAFT.TipoSoftware._GADMN3)
            {
                LoadTaxTable();
            }
            return result;
        }


        /// <summary>
        /// Reads every ledger account with its accumulator row and stores an opening debit and
        /// credit balance for each, in account-code order. The left join keeps accounts that have
        /// no accumulator row, and their balances come out as zero.
        /// </summary>
        private bool LoadGeneralLedger()
        {
            bool result = true;
            System.Data.DataTable table = this._ligacao.Execute("select * from plano left join acumulados on con_pln = key_acm order by con_pln");
            // An empty plan adds nothing and still returns true.
            if (table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {

                    POC p = new POC(this);

                    p.CodigoDaConta = table.Rows[i]["con_pln"].ToString().Trim();
                    p.DescriçãoDaConta = table.Rows[i]["des_pln"].ToString().Trim();

                    double deb = 0, crd = 0;
                    // The opening balance sums the accumulator columns numbered from 0 up to one
                    // less than the start month. A start of "2012-04-01" gives month 4, so
                    // deb_acm_0 through deb_acm_3 are added, and a January start reads only
                    // deb_acm_0.
                    for (int j = 0; j < DateTime.Parse(this._inicio).Month; j++)
                    {
                        // A null accumulator column gives an empty string when no matching
                        // acumulados row exists for the left join, and that is read as zero.
                        deb += double.Parse(table.Rows[i]["deb_acm_" + j].ToString().Trim() == "" ? "0" : table.Rows[i]["deb_acm_" + j].ToString().Trim());
                        // The text form of each value is parsed back with the current culture; a
                        // value that is not empty and not numeric throws.
                        crd += double.Parse(table.Rows[i]["crd_acm_" + j].ToString().Trim() == "" ? "0" : table.Rows[i]["crd_acm_" + j].ToString().Trim());
                    }

                    p.SaldoDeDébitosInicial = deb;
                    p.SaldoDeCréditosInicial = crd;

                    this.MasterFiles.PlanoDeContas.Add(p);
                }
            }

            return result;
        }

        /// <summary>
        /// Loads customers when the flag is false and suppliers when it is true. Each layout's
        /// query aliases its columns to one shared set of names, so a single loop can build either
        /// kind of record. The trailing * also brings every original column, which the _ENSINO3
        /// name fallback needs.
        /// </summary>
        private bool LoadCustomer(bool fornecedores_)
        {
            bool result = true;

            String contrib = "";
            String nome = "";
            String PaisConta = "";
            String sConSQL = "";

            try
            {
                //Executa a consulta para obter os dados da sigla.
                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    sConSQL += "select ";
                    sConSQL += "conta_conta as Codigo, ";
                    sConSQL += "'Desconhecido' as Conta, ";
                    sConSQL += "Cont_conta as Contribuinte, ";
                    sConSQL += "nome_conta as Nome, ";
                    sConSQL += "telf_conta as Telefone, ";
                    sConSQL += "TFax_conta as Fax, ";
                    sConSQL += "Emai_conta as Mail, ";
                    sConSQL += "rua1_conta as Rua1, ";
                    sConSQL += "rua2_conta as Rua2, ";
                    sConSQL += "loca_conta as Loca, ";
                    sConSQL += "cpos_conta as Cpos, ";
                    sConSQL += "pais_conta as PaisConta, ";
                    sConSQL += "* ";
                    sConSQL += "from contas inner join radicais on rad_conta = cod_rad where ";
                    // _GADMN3 tells the two kinds apart by the radical's type: F for suppliers and
                    // C for customers.
                    if (fornecedores_)
                    {
                        sConSQL += " tipo_rad = 'F' ";
                    }
                    else
                    {
                        sConSQL += " tipo_rad = 'C' ";
                    }
                    sConSQL += " order by conta_conta";
                
                }

                if (this._software == SAFT.TipoSoftware._CONTAB)
                {
                    sConSQL += "select ";
                    sConSQL += "codigo_trc as Codigo, ";
                    sConSQL += "'Desconhecido' as Conta, ";
                    sConSQL += "Cont_trc as Contribuinte, ";
                    sConSQL += "nome_trc as Nome, ";
                    sConSQL += "telf_trc as Telefone, ";
                    sConSQL += "Tfax_trc as Fax, ";
                    sConSQL += "Emai_trc as Mail, ";
                    sConSQL += "mor1_trc as Rua1, ";
                    sConSQL += "mor2_trc as Rua2, ";
                    sConSQL += "mor3_trc as Loca, ";
                    sConSQL += "mor4_trc as Cpos, ";
                    sConSQL += "moed_trc as PaisConta, ";
                    sConSQL += "*  ";
                    sConSQL += "from terceiros where ";
                    // _CONTAB tells them apart by account prefix. An account "2211" or "2710" is a
                    // supplier, and an account "2111" is a customer.
                    if (fornecedores_)
                    {
                        sConSQL += "conta_trc like '22%' or conta_trc like '271%' ";
                    }
                    else
                    {

                        sConSQL += "conta_trc like '21%' ";
                    }
                    sConSQL += "order by codigo_trc ";
                }

                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    // _ENSINO3 ignores the flag and reads every inscricao row. Plain assignment
                    // here, rather than appending, starts the text over, which matches the other
                    // branches because only one branch runs for a given type.
                    sConSQL = "select ";
                    sConSQL += "cod_ins as Codigo, ";
                    sConSQL += "'Desconhecido' as Conta, ";
                    sConSQL += "'' as Contribuinte, ";
                    sConSQL += "enc_ins as Nome, ";
                    sConSQL += "tel_enc_ins as Telefone, ";
                    sConSQL += "'' as Fax, ";
                    sConSQL += "email_ins as Mail, ";
                    sConSQL += "mora_enc_ins as Rua1, ";
                    sConSQL += "'' as Rua2, ";
                    sConSQL += "loca_enc_ins as Loca, ";
                    sConSQL += "codp_enc_ins as Cpos, ";
                    sConSQL += "'PT' as PaisConta, ";
                    sConSQL += "* ";
                    sConSQL += "from inscricao";
                }

                System.Data.DataTable table = this._ligacao.Execute(sConSQL);            

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    contrib = table.Rows[i]["Contribuinte"].ToString().Trim();
                    nome = table.Rows[i]["Nome"].ToString().Trim();

                    if (this._software == SAFT.TipoSoftware._ENSINO3)
                    {
                        // When the alias Nome (enc_ins) is empty, the name falls back to nome_ins,
                        // which is reachable only because the query also selects *.
                        if (nome == "")
                        {
                            nome = table.Rows[i]["nome_ins"].ToString().Trim();
                        }
                    }
                            
                    // Any tax number that contains "99999" anywhere, such as "299999001", is
                    // replaced by the fixed number and the fixed name below, whatever the row
                    // held.
                    if (contrib.Contains("99999"))
                    {
                        contrib = "999999990";
                        nome = "Consumidor Final";

                    }

                    // _ENSINO3 always uses PT. The other two types translate the row's code into
                    // iso_pais through the paises table.
                    if (this._software == SAFT.TipoSoftware._ENSINO3)
                    {
                        PaisConta = "PT";
                    }
                    else if (this._software == SAFT.TipoSoftware._CONTAB)
                    {
                        PaisConta = this._ligacao.GetDescricao("paises", "cod_pais", table.Rows[i]["PaisConta"].ToString().Trim(), "iso_pais");
                    }
                    else if (this._software == SAFT.TipoSoftware._GADMN3)
                    {
                        PaisConta = this._ligacao.GetDescricao("paises", "cod_pais", table.Rows[i]["PaisConta"].ToString().Trim(), "iso_pais");
                    }


                    if (fornecedores_)
                    {
                        Fornecedor f = new Fornecedor(this);

                        // Dots are removed from the code, so "21.1.001" becomes "211001".
                        // LoadInvoiceDoc strips dots the same way when it matches an invoice's
                        // account to NumeroDeCliente, so both steps must change together.
                        f.NumeroDeFornecedor = table.Rows[i]["Codigo"].ToString().Replace(".", "").Trim();
                        // Every layout selects the constant 'Desconhecido' as Conta, so this code
                        // never comes from the database.
                        f.CodigoDaConta = table.Rows[i]["Conta"].ToString().Trim();
                        f.NIFFornecedor = contrib;
                        f.NomeFornecedor = nome;
                        f.Contacto = "";

                        // Rua2 fills the door-number field and is also appended after Rua1 in the
                        // full address.
                        f.MoradaSede.NumeroPorta = table.Rows[i]["Rua2"].ToString().Trim();
                        f.MoradaSede.Rua = table.Rows[i]["Rua1"].ToString().Trim();
                        f.MoradaSede.MoradaCompleta = table.Rows[i]["Rua1"].ToString().Trim() + " " + table.Rows[i]["Rua2"].ToString().Trim();
                        f.MoradaSede.Cidade = table.Rows[i]["Loca"].ToString().Trim();
                        f.MoradaSede.CodigoPostal = table.Rows[i]["Cpos"].ToString().Trim();
                        f.MoradaSede.Distrito = "";
                        f.MoradaSede.País = PaisConta;

                        // The warehouse address takes the same value as the head-office address;
                        // there is no separate source for it.
                        f.MoradaArmazém = f.MoradaSede;
                        f.Telefone = table.Rows[i]["Telefone"].ToString().Trim();
                        f.FAX = table.Rows[i]["Fax"].ToString().Trim();
                        f.EMail = table.Rows[i]["Mail"].ToString().Trim();
                        f.PaginaWeb = "";
                        f.AutoFacturacao = 0;

                        MasterFiles.Fornecedores.Add(f);
                    }
                    else
                    {
                        Cliente c = new Cliente(this);

                        // Same dot stripping as for suppliers. This is the key that invoice
                        // loading uses to find the customer.
                        c.NumeroDeCliente = table.Rows[i]["Codigo"].ToString().Replace(".", "").Trim();
                        c.CodigoDaConta = table.Rows[i]["Conta"].ToString().Trim();
                        c.NIFCliente = contrib;
                        c.NomeCliente = nome;
                        c.Contacto = "";

                        c.MoradaSede.NumeroPorta = table.Rows[i]["Rua2"].ToString().Trim();
                        c.MoradaSede.Rua = table.Rows[i]["Rua1"].ToString().Trim();
                        c.MoradaSede.MoradaCompleta = table.Rows[i]["Rua1"].ToString().Trim() + " " + table.Rows[i]["Rua2"].ToString().Trim();
                        c.MoradaSede.Cidade = table.Rows[i]["Loca"].ToString().Trim();
                        c.MoradaSede.CodigoPostal = table.Rows[i]["Cpos"].ToString().Trim();
                        c.MoradaSede.Distrito = "";
                        c.MoradaSede.País = PaisConta;

                        c.MoradaArmazém = c.MoradaSede;
                        c.Telefone = table.Rows[i]["Telefone"].ToString().Trim();
                        c.FAX = table.Rows[i]["Fax"].ToString().Trim();
                        c.EMail = table.Rows[i]["Mail"].ToString().Trim();
                        c.PaginaWeb = "";
                        c.AutoFacturacao = 0;

                        MasterFiles.Clientes.Add(c);
                    }
                }
            }
            catch (Exception)
            {
                // The error goes up to CarregarDeSigla, which reports it and returns false.
                throw;
            }

            return result;
        }

        /// <summary>
        /// Fills MasterFiles.Produtos from the _GADMN3 article tables or the _ENSINO3 rubricas
        /// table. Each row's columns are aliased to one shared set of names first. LoadLinhasDoc
        /// later matches invoice lines against CodigoDoProduto, so the code read here must equal
        /// the line's article code.
        /// </summary>
        private bool LoadProduct()
        {
            bool result = true;
            String sConSQL = "";
            try
            {
                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    // The aliases codigo and descricao are read below as Codigo and Descricao.
                    // DataRow column lookup ignores case when only one column matches, so this
                    // works.
                    sConSQL += "select  ";
                    sConSQL += "cod_art as codigo, ";
                    sConSQL += "nome_art as descricao, ";
                    // The article's type is mapped in SQL: E becomes P, S stays S, and anything
                    // else, including null, becomes O.
                    sConSQL += "case tips_art when 'E' then 'P' when 'S' then 'S' else 'O' end as Tipo,  ";
                    // The product number is the barcode, unless the barcode is empty, in which
                    // case the article code is used.
                    sConSQL += "case cbar_art when '' then cod_art else cbar_art END as Numero, ";
                    // The group is the product description, then the family description, then an
                    // empty string, whichever is the first non-null.
                    sConSQL += "isnull(isnull(des_pro,des_fam),'') as Grupo ";
                    sConSQL += "from artigos left join produtos on prod_art = cod_pro left join familias on fami_art = cod_fam order by cod_art ";
                }

                
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    sConSQL += "select  ";
                    // isnull turns missing values into empty strings, so the ToString calls below
                    // never see a null column.
                    sConSQL += "isnull(cod_rub,'') as Codigo,  ";
                    sConSQL += "isnull(des_rub,'') as Descricao, ";
                    sConSQL += "isnull(abv_rub,'') as Numero, ";
                    sConSQL += "'' as Grupo, ";
                    sConSQL += "'S' as Tipo ";
                    sConSQL += "from rubricas ";
                }

                System.Data.DataTable table = this._ligacao.Execute(sConSQL);
                             

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    Produto p = new Produto(this);
                    p.TipoDeProduto = table.Rows[i]["Tipo"].ToString().Trim();
                    p.CodigoDoProduto = table.Rows[i]["Codigo"].ToString().Trim();
                    p.GrupoDeProdutos = table.Rows[i]["Grupo"].ToString().Trim();
                    p.Descrição = table.Rows[i]["Descricao"].ToString().Trim();
                    p.CodigoDoNumeroDeProduto = table.Rows[i]["Numero"].ToString().Trim();

                    MasterFiles.Produtos.Add(p);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// _GADMN3 gets one tax table for each VAT zone, holding that zone's rates ordered by band
        /// and start date. _ENSINO3 gets one table holding a single exempt 0% rate, and the other
        /// types get none. A rate that is not numeric makes double.Parse throw, and the error
        /// reaches CarregarDeSigla.
        /// </summary>
        private bool LoadTaxTable()
        {
            bool result = true;
            String sConSQL = "";
            try
            {
                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    System.Data.DataTable table = this._ligacao.Execute("select * from zonas_iva");
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        TabelaDeTaxas tt = new TabelaDeTaxas(this);
                        // The zone code is put into the query without quotes, so the comparison
                        // works only when the code is numeric text.
                        System.Data.DataTable sqrtax = this._ligacao.Execute("select * from taxas_iva where zona_iva = " + table.Rows[i]["cod_ziva"].ToString().Trim() + " order by escal_iva, data_init_iva");

                        for (int j = 0; j < sqrtax.Rows.Count; j++)
                        {
                            String escal_iva = sqrtax.Rows[j]["escal_iva"].ToString().Trim();
                            double perc_iva = double.Parse(sqrtax.Rows[j]["taxa_iva"].ToString().Trim());

                            TiposDeTaxas tx = new TiposDeTaxas(this);
                            tx.TipoTaxa = "IVA";
                            tx.Regiao = "PT";
                            // Bands 1 to 5 map to ISE, RED, NOR, INT and OUT; for example, "3"
                            // gives NOR. Any other band leaves CodigoTaxa unset. LoadLinhasDoc
                            // uses the same mapping for invoice lines.
                            switch (escal_iva)
                            {
                                case "1":
                                    tx.CodigoTaxa = "ISE";
                                    break;
                                case "2":
                                    tx.CodigoTaxa = "RED";
                                    break;
                                case "3":
                                    tx.CodigoTaxa = "NOR";
                                    break;
                                case "4":
                                    tx.CodigoTaxa = "INT";
                                    break;
                                case "5":
                                    tx.CodigoTaxa = "OUT";
                                    break;
                            }


                            tx.Descrição = sqrtax.Rows[j]["desc_iva"].ToString().Trim();
                            tx.Percentagem = perc_iva;

                            tt.TipoDeTaxa.Add(tx);
                        }

                        this.MasterFiles.Taxas.Add(tt);
                    }
                }

                // COLOCADO O IVA A ISENTO
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    
                    // The single exempt entry matches the band 1 and 0% that LoadLinhasDoc assigns
                    // to every _ENSINO3 line.
                    TabelaDeTaxas tt = new TabelaDeTaxas(this);
                    TiposDeTaxas tx = new TiposDeTaxas(this);
                    tx.TipoTaxa = "IVA";
                    tx.Regiao = "PT";
                    tx.CodigoTaxa = "ISE";
                    tx.Descrição = "Isenta";
                    tx.Percentagem = 0;

                    tt.TipoDeTaxa.Add(tx);

                    this.MasterFiles.Taxas.Add(tt);
                
                
                }

            
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }



        /// <summary>
        /// Fills only the ledger-entry totals and the list of journals for the period. The period
        /// is reduced to its start and end months, which go into the filters as plain numbers:
        /// "2012-01-01" to "2012-03-31" gives mes_mov between '1' and '3'. The year of either bound
        /// plays no part in these filters.
        /// </summary>
        private bool LoadGeneralLedgerEntries()
        {

            bool result = true;
            String sConSQL = "";
            try
            {
                // The entry count is read as text and parsed, so an empty result throws and goes
                // up from the catch to CarregarDeSigla.
                int entr = int.Parse( this._ligacao.GetDescricaoX(@"select count(*) as contagem from movimentos where mes_mov >= '" + DateTime.Parse(this._inicio).Month
                    + "' and mes_mov <= '" + DateTime.Parse(this._fim).Month + "' and tipo_mov = 'POC'", "contagem").ToString());

                // isnull(sum(...),0) returns 0 when no movement matches, so the parse receives a
                // number even for an empty period.
                double deb = double.Parse(this._ligacao.GetDescricaoX(@"select isnull(sum(valor_mov),0) as soma from movimentos where dbc_mov = 'D' and mes_mov >= '" + DateTime.Parse(this._inicio).Month
                    + "' and mes_mov <= '" + DateTime.Parse(this._fim).Month + "' and tipo_mov = 'POC'", "soma").ToString());

                double crd = double.Parse(this._ligacao.GetDescricaoX(@"select isnull(sum(valor_mov),0) as soma from movimentos where dbc_mov = 'C' and mes_mov >= '" + DateTime.Parse(this._inicio).Month
                    + "' and mes_mov <= '" + DateTime.Parse(this._fim).Month + "' and tipo_mov = 'POC'", "soma").ToString());

                // Credits and debits are summed separately by dbc_mov, C or D, and stored
                // unchanged.
                this.GeneralLedgerEntries.CréditoTotal = crd;
                this.GeneralLedgerEntries.DébitoTotal = deb;
                this.GeneralLedgerEntries.NumeroDeEntradas = entr;

                // distinct lists each journal once, however many movements it has in the period.
                // Journals with no POC movement in the range are left out.
                System.Data.DataTable table = this._ligacao.Execute(@"select distinct cod_dir,des_dir from diarios inner join movimentos on cod_dir = diario_mov where tipo_mov = 'POC' and  mes_mov >= '" + DateTime.Parse(this._inicio).Month
                    + "' and mes_mov <= '" + DateTime.Parse(this._fim).Month + "' order by cod_dir");

                // A new list replaces whatever the constructor gave, so journals from an earlier
                // call are dropped.
                this.GeneralLedgerEntries.Diários = new System.Collections.Generic.List<Journal>();
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    Journal j = new Journal(this);
                    j.Descrição = table.Rows[i]["des_dir"].ToString().Trim();
                    j.Numero = table.Rows[i]["cod_dir"].ToString().Trim();
                    this.GeneralLedgerEntries.Diários.Add(j);
                }


            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Only sales invoices are loaded as source documents; no other document kind is filled
        /// here.
        /// </summary>
        private bool LoadSourceDocuments()
        {

            bool result = true;

            //Funcao preenche os documentos de venda.
            LoadSalesInvoice();

            return result;
        }

        /// <summary>
        /// Builds one SalesInvoices block holding a document count and debit and credit totals for
        /// the period, adds it to SourceDocuments.Vendas, and then fills its invoices. _GADMN3
        /// compares dates with the bounds as given, while _ENSINO3 strips the dashes first, so
        /// "2012-01-31" becomes "20120131".
        /// </summary>
        private bool LoadSalesInvoice()
        {

            bool result = true;

            long contador = 0;
            double Tcrd = 0, Tdeb = 0;
            String sConSQL = "", sConSQL2 = "";

            if (this._software == SAFT.TipoSoftware._GADMN3)
            {
                sConSQL = "select count(*) as cnt ";
	            sConSQL += "from cabec_doc inner join documentos ";
                sConSQL += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sConSQL += "inner join lanc_contas on codc_doc = cod_lanc ";
                sConSQL += "where veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + this._inicio;
                sConSQL += "' and data_cdoc <= '" + this._fim + "' and car_doc in ('1','2','3','5')";  
                
                // Totals come from vvcabec_doc and only count states N and S, while the count
                // query above reads cabec_doc with no state filter. The two figures can therefore
                // cover different sets of documents.
                sConSQL2 = "select dbc_lanc as dc, Sum(liq1_cdoc) + sum(liq2_cdoc) + sum(liq3_cdoc) + sum(liq4_cdoc) + sum(liq5_cdoc) as total ";
                sConSQL2 += "from vvcabec_doc inner join documentos ";
                sConSQL2 += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sConSQL2 += "inner join lanc_contas on codc_doc = cod_lanc ";
                sConSQL2 += "where (estado_cdoc = 'N' or estado_cdoc= 'S') and veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + this._inicio;
                sConSQL2 += "' and data_cdoc <= '" + this._fim + "' and car_doc in ('1','2','3','5') group by dbc_lanc";
            }
            if (this._software == SAFT.TipoSoftware._ENSINO3)
            {
                sConSQL = "Select count(*) as cnt from recibos where data_rec >= '" + this._inicio.Replace("-", "") + "' and data_rec <= '" + this._fim.Replace("-", "") + "'";

                // dc_doc is selected twice; the loop below reads the copy aliased dc. Payment
                // values are summed as absolute values, so negative payments still add to the
                // total.
                sConSQL2 = "select dc_doc ,sum(abs(valor_pag)) as total, dc_doc as dc ";
                sConSQL2 += "from vpagamentos inner join recibos ";
                sConSQL2 += "on id_rec = idrec_pag inner join documentos on seq_rec = doc_doc ";
                sConSQL2 += "where (estado_rec = 'N' or estado_rec= 'S') and data_rec >= '" + this._inicio.Replace("-", "");
                sConSQL2 += "' and data_rec <= '" + this._fim.Replace("-", "") + "' and tipo_doc in ('1','2','3','5') group by dc_doc ";                

            }          

            DataTable conteudo = this._ligacao.Execute(sConSQL);
            DataTable conteudo2 = this._ligacao.Execute(sConSQL2);


            // An empty count result leaves contador at 0.
            if (conteudo.Rows.Count > 0)
            {
                contador = long.Parse(conteudo.Rows[0]["cnt"].ToString());
            }
            // Rows whose dc is c, in any case, add to Tcrd, and rows whose dc is d add to Tdeb;
            // any other value is ignored. Rows (C, 100.5) and (D, 20) give Tcrd 100.5 and Tdeb 20.
            for (int i = 0; i < conteudo2.Rows.Count; i++)
            {
                if (conteudo2.Rows[i]["dc"].ToString().Trim().ToLower() == "c")
                {
                    Tcrd += double.Parse(conteudo2.Rows[i]["total"].ToString());
                }
                else if (conteudo2.Rows[i]["dc"].ToString().Trim().ToLower() == "d")
                {
                    Tdeb += double.Parse(conteudo2.Rows[i]["total"].ToString());
                }
            }


            SalesInvoices sinvs = new SalesInvoices(this);
            // The debit sum goes into CréditoTotal and the credit sum into DébitoTotal. With the
            // totals above, CréditoTotal is 20 and DébitoTotal is 100.5. This matches
            // LoadInvoiceDoc, which also turns a document's c into debit lines and its d into
            // credit lines.
            sinvs.CréditoTotal = double.Parse(Tdeb.ToString());
            sinvs.DébitoTotal = double.Parse(Tcrd.ToString());
            // The count goes from long to int through its text form, so a count above int.MaxValue
            // throws OverflowException.
            sinvs.NumeroDeRegistos = int.Parse(contador.ToString());
            
            // The block is added before its invoices are loaded. LoadInvoices fills the same
            // object that is already in the list.
            this.SourceDocuments.Vendas.Add(sinvs);

            //Preenche a secção das facturas
            LoadInvoices(sinvs);

            return result;
        }

        /// <summary>
        /// Selects the ids of the period's sales documents in counter, type and number order, and
        /// builds one InvoiceFAC per id through LoadInvoiceDoc. Invoices are added in that query
        /// order, and an error in any one of them stops the whole load.
        /// </summary>
        private bool LoadInvoices(SalesInvoices documentos_)
        {
            bool result = true;

            String sConSQL = "";
            if (this._software == SAFT.TipoSoftware._GADMN3)
            {
                sConSQL = "select id_cdoc as id from cabec_doc inner join documentos ";
                sConSQL += "on veco_doc = veco_cdoc and doc_doc = tdoc_cdoc ";
                sConSQL += "inner join lanc_contas on codc_doc = cod_lanc ";
                sConSQL += "where veco_cdoc = 'V' and mov_lanc = 'S' and data_cdoc >= '" + this._inicio;
                sConSQL += "' and data_cdoc <= '" + this._fim + "' and car_doc in ('1','2','3','5') order by balcao_cdoc, tdoc_cdoc, nume_cdoc";

            }
            else
            {
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    sConSQL = "SELECT id_rec as id from recibos inner join documentos on seq_rec = doc_doc  ";
                    sConSQL += "where data_rec >= '" + this._inicio.Replace("-", "") + "' and data_rec <= '" + this._fim.Replace("-", "") + "' and tipo_doc in ('1','2','3','5') ";
                    sConSQL += "order by balcao_rec,seq_rec,recibo_rec  ";
                    
                }
            
            }

            DataTable lista = this._ligacao.Execute(sConSQL);

            for (int i = 0; i < lista.Rows.Count; i++)
            {
                InvoiceFAC docc = new InvoiceFAC(this);
                // The id is passed on as text and pasted unquoted into the follow-up queries, so
                // it must be numeric.
                LoadInvoiceDoc(docc, lista.Rows[i]["id"].ToString());


                documentos_.Documentos.Add(docc);
            }

            return result;
        }

        /// <summary>
        /// Carrega os dados de uma factura passando o ID.
        /// </summary>
        private bool LoadInvoiceDoc(InvoiceFAC documento_, String id_)
        {
            bool result = true;
            // Reads one document header by id. It derives the entry type, country, VAT, net and
            // gross totals and the payment condition, copies the header fields and fills the lines
            // through LoadLinhasDoc. Every read uses Rows[0], so an id with no row throws, and the
            // error reaches CarregarDeSigla.
            String sConSQL = "";
            if (this._software == SAFT.TipoSoftware._GADMN3)            
            {
                sConSQL = "select  ";
                sConSQL += "tdoc_cdoc as Tdoc, ";
                sConSQL += "balcao_cdoc as Balcao, ";
                sConSQL += "nume_cdoc as Numero, ";
                sConSQL += "estado_cdoc as Estado, ";
                sConSQL += "hash_cdoc as Hash, ";
                sConSQL += "hashcontrol_cdoc as HashControl, ";
                sConSQL += "descestado_cdoc as DesEstado, ";
                sConSQL += "oper1_cdoc as Operador, ";
                sConSQL += "data_cdoc as Data, ";
                sConSQL += "datacarga_cdoc as DataCarga, ";
                sConSQL += "car_doc as Car, ";
                sConSQL += "dtact_cdoc as Dtact, ";
                sConSQL += "conta_cdoc as Conta, ";
                sConSQL += "rua1_cdoc as Rua1, ";
                sConSQL += "rua2_cdoc as Rua2, ";
                sConSQL += "loca_cdoc as Loca, ";
                sConSQL += "cpos_cdoc as Cpos, ";
                sConSQL += "codc_doc as DC,";
                sConSQL += "total_cdoc as Total,";
                sConSQL += "vdesc_cdoc as Desconto,";
                sConSQL += "cpag_cdoc as Condicoes,";
                sConSQL += "iva1_cdoc,";
                sConSQL += "iva2_cdoc,";
                sConSQL += "iva3_cdoc,";
                sConSQL += "iva4_cdoc,";
                sConSQL += "iva5_cdoc,";
                sConSQL += "liq1_cdoc,";
                sConSQL += "liq2_cdoc,";
                sConSQL += "liq3_cdoc,";
                sConSQL += "liq4_cdoc,";
                sConSQL += "liq5_cdoc,";
                sConSQL += "dtven_cdoc as Vencimento ";
                sConSQL += "from vvcabec_doc inner join documentos on veco_doc = veco_cdoc and tdoc_cdoc = doc_doc ";
                sConSQL += "inner join contas on conta_cdoc = conta_conta where id_cdoc = " + id_;
            }
            else
            {
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    sConSQL = "select  ";
                    sConSQL += "ass_doc as Tdoc, ";
                    sConSQL += "balcao_rec as Balcao, ";
                    sConSQL += "recibo_rec as Numero, ";
                    sConSQL += "estado_rec as Estado, ";
                    sConSQL += "hash_rec as Hash, ";
                    sConSQL += "hascontrol_rec as HashControl, ";
                    sConSQL += "descestado_rec as DesEstado, ";
                    sConSQL += "uti_alt_rec as Operador, ";
                    sConSQL += "data_rec as Data, ";
                    sConSQL += "data_rec as DataCarga, ";
                    sConSQL += "tipo_doc as Car, ";
                    sConSQL += "dtact_rec as Dtact, ";
                    sConSQL += "ins_rec as Conta, ";
                    sConSQL += "rua1_rec as Rua1, ";
                    sConSQL += "rua2_rec as Rua2, ";
                    sConSQL += "loca_rec as Loca, ";
                    sConSQL += "cpos_rec as Cpos, ";
                    sConSQL += "dc_doc as DC,";
                    sConSQL += "total_rec as Total,";
                    sConSQL += "'0' as Desconto,";
                    sConSQL += "'' as Condicoes,";
                    sConSQL += "data_rec as Vencimento ";

                    sConSQL += "from recibos inner join documentos on seq_rec = doc_doc left join inscricao on (ins_rec=cod_ins)  where id_rec = " + id_;
                }
            }

            DataTable conteudo = this._ligacao.Execute(sConSQL);

            String pais = "", dc = "";
            double iva = 0, liq = 0, total = 0;
            String Condicoes = "";

            // The entry type of the document's posting code is inverted: c becomes d, and anything
            // else, including d or empty, becomes c. A posting code with dbc_lanc "d" therefore
            // gives "c", and LoadLinhasDoc then writes credit lines.
            if (this._software == SAFT.TipoSoftware._GADMN3)
            {
                //Obter a descricao do tipo de conta(d/c)
                dc = this._ligacao.GetDescricao("lanc_contas", "cod_lanc", conteudo.Rows[0]["DC"].ToString().Trim(), "dbc_lanc");
                if (dc.Trim().ToLower() == "c")
                {
                    dc = "d";
                }
                else
                {
                    dc = "c";
                }

                // Obtem o código do Pais igual (PT).
                pais = this._ligacao.GetDescricaoX("select iso_pais from paises left join contas on pais_conta = cod_pais where conta_conta = '" + conteudo.Rows[0]["Conta"].ToString().Trim().Replace("'", "''") + "'", "iso_pais").ToString().Trim();

                //Obtem o somatório das taxas de impostos e da liquidez
                for (int f = 1; f <= 5; f++)
                {
                    iva += double.Parse(conteudo.Rows[0]["iva" + f + "_cdoc"].ToString().Trim());
                    liq += double.Parse(conteudo.Rows[0]["liq" + f + "_cdoc"].ToString().Trim());
                }
                // "total" finds the Total alias because DataRow column names are matched without
                // regard to case.
                total = double.Parse(conteudo.Rows[0]["total"].ToString().Trim());

                //Obtem a descrição da condicao de pagamento
                Condicoes = this._ligacao.GetDescricao("cond_pag", "cod_pag", conteudo.Rows[0]["Condicoes"].ToString().Trim(), "des_pag").Trim();
            
            }
            else
            {
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    // _ENSINO3 takes the entry type from the document type's dc_doc and applies
                    // the same inversion as above. It carries no VAT, so net and gross are both
                    // total_rec, and the payment condition is a fixed text.
                    dc = conteudo.Rows[0]["DC"].ToString().Trim();
                    if (dc.Trim().ToLower() == "c")
                    {
                        dc = "d";
                    }
                    else
                    {
                        dc = "c";
                    }
                    pais = "PT";
                    iva = 0;

                    liq = double.Parse(conteudo.Rows[0]["total"].ToString().Trim());
                    total = liq;
                    Condicoes = "Pronto Pagamento";
                }
            }

            
                      
            // The sale number is the document type with slashes removed, a space, the counter, a
            // slash and the number. Tdoc "FT/", Balcao "1" and Numero "25" give "FT 1/25".
            documento_.NumeroVenda = conteudo.Rows[0]["Tdoc"].ToString().Trim().Replace("/", "") + " " + conteudo.Rows[0]["Balcao"].ToString().Trim() + "/" + conteudo.Rows[0]["Numero"].ToString().Trim(); //Número da venda.
            // The customer is matched on the account with dots stripped, the same key LoadCustomer
            // built. List.Find returns null when no customer matches, so Cliente can be null.
            documento_.Cliente = MasterFiles.Clientes.Find(c => c.NumeroDeCliente == conteudo.Rows[0]["Conta"].ToString().Replace(".", "").Trim()); //Cliente da factura.
            documento_.CodigoHash = conteudo.Rows[0]["Hash"].ToString().Trim(); //Código do hash da factura.
            documento_.HashControlo = conteudo.Rows[0]["HashControl"].ToString().Trim(); //Código do hash de controle da factura.
            // The period is the month of the document date, parsed with the current culture;
            // "2012-03-15" gives 3.
            documento_.Periodo = Int32.Parse( DateTime.Parse(conteudo.Rows[0]["Data"].ToString().Trim()).Month.ToString()); //Periodo contabilistico da factura
            documento_.DataDocumento = conteudo.Rows[0]["Data"].ToString().Trim(); //Data de emissão do documento.
            // Car 1 gives VD, 3 gives NC and 5 gives ND. Every other value, including 2 from the
            // queried set, falls to FT.
            switch (conteudo.Rows[0]["Car"].ToString().Trim())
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

            }//Tipo de documento
            documento_.AutoFacturacao = 0;//Se é uma factura de autofacturação(0 ou 1) //CampoObrigatorio
            documento_.DataSistema = conteudo.Rows[0]["Dtact"].ToString().Trim(); //Data atualização do documento(yyyy-MM-dd).
            documento_.EstadoDocumento.EstadoDocumento = conteudo.Rows[0]["Estado"].ToString().Trim();
            documento_.EstadoDocumento.RazaoMudancaStatus = conteudo.Rows[0]["DesEstado"].ToString().Trim();
            documento_.Operador = conteudo.Rows[0]["Operador"].ToString().Trim();

            //Conta do armazem
            ShippingPointStructure shipping = new ShippingPointStructure(this);
            shipping.MoradaPostal.NumeroPorta = conteudo.Rows[0]["Rua2"].ToString().Trim();
            shipping.MoradaPostal.Rua = conteudo.Rows[0]["Rua1"].ToString().Trim();
            shipping.MoradaPostal.MoradaCompleta = conteudo.Rows[0]["Rua1"].ToString().Trim() + " " + conteudo.Rows[0]["Rua2"].ToString().Trim();
            shipping.MoradaPostal.Cidade = conteudo.Rows[0]["Loca"].ToString().Trim();
            shipping.MoradaPostal.CodigoPostal = conteudo.Rows[0]["Cpos"].ToString().Trim();
            shipping.MoradaPostal.Distrito = "";
            // pais is read back by LoadLinhasDoc as the tax region of every line, through
            // MoradaDe.
            shipping.MoradaPostal.País = pais;
            documento_.MoradaDe = shipping;
            documento_.MoradaPara = shipping;

            // Each line copies this value as its shipping date, so it must be set before
            // LoadLinhasDoc runs.
            documento_.DataInicioTransporte = conteudo.Rows[0]["DataCarga"].ToString().Trim(); //Data e hora do inicio do transporte(yyyy-MM-ddThh:mm:ss)

            //Preenche as linhas das facturas
            LoadLinhasDoc(documento_, id_, dc);

            documento_.Totais.IVA = iva; //Total do IVA sobre o documento.
            documento_.Totais.TotalAPagar = total; //Total do documento(inclue o IVA).

            // The net total goes through text and back to double.
            documento_.Totais.Total = double.Parse("" + liq); //Total liquidez da venda.
            // An empty discount is read as 0; _ENSINO3 always selects '0'.
            documento_.Totais.Pagamento.Desconto = double.Parse(conteudo.Rows[0]["Desconto"].ToString().Trim() == "" ? "0" : conteudo.Rows[0]["Desconto"].ToString().Trim()); //Total dos descontos aplicados em todas as linhas das faturas.
            documento_.Totais.Pagamento.Data = conteudo.Rows[0]["Vencimento"].ToString().Trim(); //Data de Vencimento

            documento_.Totais.Pagamento.DescriçãoDoDesconto = Condicoes; //Descrição da condição de pagamento.





            return result;
        }


        /// <summary>
        /// Carrega as linhas do documento apartir do ID
        /// </summary>
        /// <param name="documento_">Documento com os dados da factura</param>
        /// <param name="IDDoc_">ID do documento</param>
        /// <param name="DC_">tipo de movimento(DEBITO/CREDITO)</param>
        private bool LoadLinhasDoc(InvoiceFAC documento_, String IDDoc_, String DC_)
        {
            // Adds one LineFAC per row to the document, in query order. _GADMN3 reads the stored
            // lines. _ENSINO3 turns each payment into one line: quantity 1, unit UN, price and
            // total both valor_pag, band 1 and 0%. DC_ is the value LoadInvoiceDoc has already
            // inverted.
            bool result = true;

            String sConSQL = "";
            if (this._software == SAFT.TipoSoftware._GADMN3)
            {
                sConSQL = "select ";
                sConSQL += "id_lind as ID, ";
                sConSQL += "arti_lind as Codigo, ";
                sConSQL += "descr_lind as Descricao, ";
                sConSQL += "qtdfact_lind as QTD, ";
                sConSQL += "unid_lind as UNID, ";
                sConSQL += "prcfact_lind as Valor, ";
                sConSQL += "total_lind as Total, ";
                sConSQL += "escal_lind as Escalao, ";
                sConSQL += "piva_lind as Percentagem, ";
                sConSQL += "vdesc_lind as Desconto, ";
                sConSQL += "motisencao_lind as Motivo, ";
                sConSQL += "'IVA' as TipoTaxa ";
                sConSQL += "from linhas_doc where id_cdoc_lind = " + IDDoc_ + " order by seq_lind asc ";            
            }
            else
            {
                if (this._software == SAFT.TipoSoftware._ENSINO3)
                {

                    sConSQL = "select ";
                    sConSQL += "ident_pag as ID, ";
                    sConSQL += "rubr_pag as Codigo, ";
                    sConSQL += "des_rub_agd as Descricao, ";
                    sConSQL += "'1' as QTD, ";
                    sConSQL += "'UN' as UNID, ";
                    sConSQL += "valor_pag as Valor, ";
                    sConSQL += "valor_pag as Total, ";
                    sConSQL += "'1' as Escalao, ";
                    sConSQL += "'0' as Percentagem, ";
                    sConSQL += "'0' as Desconto, ";
                    sConSQL += "'' as Motivo, ";
                    sConSQL += "'IVA' as TipoTaxa ";
                    sConSQL += "from vpagamentos where idrec_pag = " + IDDoc_ + " order by rubr_pag asc ";             


                }
            }
            DataTable conteudo = this._ligacao.Execute(sConSQL);           

            for (int i = 0; i < conteudo.Rows.Count; i++)
            {
                LineFAC l = new LineFAC(this, documento_);

                // Line numbers restart at 1 for each document and follow the query's order.
                l.NumeroLinha = i + 1; //Número sequêncial da linha dos documentos


                //ID dos documentos de origem.
                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    // This finds the documents a line was transformed from, keeping only those
                    // with a non-empty hash.
                    String sconsqlac = "select tdoc_cdoc, nume_cdoc, balcao_cdoc,data_cdoc FROM cabec_doc, vtransformdocs WHERE hash_cdoc <> '' AND id_dest_tfd = " + conteudo.Rows[i]["ID"].ToString().Trim() + " and id_cdoc_orig_tfd = id_cdoc";
                    DataTable consultaac = this._ligacao.Execute(sconsqlac);
                    for (int ac = 0; ac < consultaac.Rows.Count; ac++)
                    {
                        OrderReferencesFAC or = new OrderReferencesFAC(this);

                        or.Origem = consultaac.Rows[ac]["tdoc_cdoc"].ToString().Trim().Replace("/", "") + " " + consultaac.Rows[ac]["balcao_cdoc"].ToString().Trim() + "/" + consultaac.Rows[ac]["nume_cdoc"].ToString().Trim();
                        or.Data = consultaac.Rows[ac]["data_cdoc"].ToString().Trim();
                        // Each matching origin overwrites Encomenda, so when a line has several
                        // origins, only the last row is kept.
                        l.Encomenda = or;
                    }
                }
            


                //Percorre os produtos e verifica se o código de produtos é igual ao código do artigo.
                for (int p = 0; p < MasterFiles.Produtos.Count; p++)
                {
                    if (conteudo.Rows[i]["Codigo"].ToString().Trim() == MasterFiles.Produtos[p].CodigoDoProduto)
                    {
                        l.CodigoProduto =MasterFiles.Produtos[p]; //Código do produto obtido da secção MasterFiles.
                        
                    }

                }
                
                l.DescricaoProduto = conteudo.Rows[i]["Descricao"].ToString().Trim(); //Descrição do produto.
                l.Quantidade = double.Parse(conteudo.Rows[i]["QTD"].ToString());
                l.UnidadeDeMedida = conteudo.Rows[i]["UNID"].ToString().Trim();
                l.PreçoUnitario = double.Parse(conteudo.Rows[i]["Valor"].ToString());
                l.DataEnvioMercadoria = documento_.DataInicioTransporte;
                l.Descrição = conteudo.Rows[i]["Descricao"].ToString().Trim();


                // A c entry type puts the line total in Crédito and zeroes Débito; any other value
                // does the reverse.
                if (DC_.Trim().ToLower() == "c")
                {
                    l.Crédito = double.Parse(conteudo.Rows[i]["Total"].ToString());
                    l.Débito = 0;
                }
                else
                {
                    l.Crédito = 0;
                    l.Débito = double.Parse(conteudo.Rows[i]["Total"].ToString());
                }


                l.Taxa.TipoDeTaxa = "IVA";
                l.Taxa.Percentagem = double.Parse(conteudo.Rows[i]["Percentagem"].ToString());
                // Bands map as in LoadTaxTable: "2" gives RED. A band outside 1 to 5 leaves
                // CodigoDaTaxa unset.
                switch (conteudo.Rows[i]["Escalao"].ToString().Trim())
                {
                    case "1":
                        l.Taxa.CodigoDaTaxa = "ISE";
                        break;
                    case "2":
                        l.Taxa.CodigoDaTaxa = "RED";
                        break;
                    case "3":
                        l.Taxa.CodigoDaTaxa = "NOR";
                        break;
                    case "4":
                        l.Taxa.CodigoDaTaxa = "INT";
                        break;
                    case "5":
                        l.Taxa.CodigoDaTaxa = "OUT";
                        break;
                }
                // The tax region copies the country set on MoradaDe in LoadInvoiceDoc, which must
                // already be assigned when this runs.
                l.Taxa.RegionTaxa = documento_.MoradaDe.MoradaPostal.País;

                if (this._software == SAFT.TipoSoftware._GADMN3)
                {
                    // The alias Motivo is read here as motivo, which DataRow's case-insensitive
                    // lookup accepts. The code is then turned into its text through isencao_iva.
                    l.MotivoIsenção = this._ligacao.GetDescricao("isencao_iva", "cod_iseniva", conteudo.Rows[i]["motivo"].ToString().Trim(), "mensao_iseniva");
                }
                else if (this._software == SAFT.TipoSoftware._ENSINO3)
                {
                    l.MotivoIsenção = "Dec. Lei 9999/2010";                
                }
                
                
                // The discount is kept as text, exactly as the row gives it, with no parsing.
                l.Desconto = conteudo.Rows[i]["Desconto"].ToString().Trim(); //Percentagem de descontos aplicados ao produto
                

                // Lines are added to the document passed in, which LoadInvoices then adds to the
                // sales block.
                documento_.Linhas.Add(l);
            }

            return result;
        }

        
        
    }
}
