/*
 * Backs up SQL Server tables into a zip and restores them from it. ExecutarBackup picks the
 * tables, either every base table or a given list, and reads each with SELECT *. It turns binary
 * columns into Base64 text and writes one DataTable XML file per table into a temporary folder. It
 * then writes the manifest, zips the folder and deletes it. ExecutarReposicao unzips into a
 * temporary folder next to the zip and takes table names from the manifest when none are given.
 * For each table it reads the XML, empties the table, decodes the Base64 columns, fits the columns
 * to the current schema and writes the rows through ExecuteUpdate. Both methods share the
 * connection in _ligacao, rebuild _tabelas and _erros on each run, and raise progress and error
 * events as they go.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Belsavo;

namespace Belsavo
{
    /// <summary>
    /// Copies every table of a SQL Server database, or a chosen list, into one XML file per table
    /// inside a temporary folder. It adds a manifest `_ixnorenBackup.xml` and zips the folder. Restore
    /// reverses this, fitting the saved columns to the current table shape.
    /// </summary>
    class IxnorenBackup
    {
        /// <summary>
        /// Opens a new connection of server type _SQLServer, passing 3000 as the last argument;
        /// every later call depends on GetEstado reporting it open.
        /// </summary>
        public IxnorenBackup(string servidor_, string BaseDados_, string user_, string pass_)
        {
            _ligacao = new IxnorenSQL();
            _ligacao.conectar(servidor_, BaseDados_, user_, pass_, IxnorenSQL.ServerType._SQLServer, 3000);
        }

        /// <summary>
        /// Reuses a connection the caller already holds, so its open or closed state is the
        /// caller's to manage.
        /// </summary>
        public IxnorenBackup(IxnorenSQL ligacao_)
        {
            _ligacao = ligacao_;
        }

        #region Eventos
        /// <summary>
        /// index_ is the zero-based table position and total_ the table count. descricao_ names the
        /// stage: "Carregar", "Preparar campos", "Gravar" or "Comprimir" during backup, and "Ler
        /// Dados", "Preparar Colunas" or "Repor" during restore. Handlers run synchronously inside
        /// the loops.
        /// </summary>
        public delegate void ReportProgresso(int index_, int total_, string descricao_, string nome_tabela_);
        public event ReportProgresso _evReportProgresso;
        /// <summary>
        /// tabela_ is empty text for errors not tied to a table, such as a failed connection or a
        /// failed zip.
        /// </summary>
        public delegate void ReportErro(string tabela_, string descricao_);
        public event ReportErro _evReportErro;
        /// <summary>
        /// Raised only by ExecutarBackup, and only when the connection was open.
        /// </summary>
        public delegate void ReportFinalizado();
        public event ReportFinalizado _evReportFinalizado;
        WindowsFormsSynchronizationContext uiCtx = new WindowsFormsSynchronizationContext();
        #endregion

        #region metodos
        /// <summary>
        /// Returns false only when the connection is down. Once it is up the result is true even if
        /// some tables failed, so callers must inspect _erros for per-table failures.
        /// </summary>
        public bool ExecutarBackup(string LocalizacaoDestino_, ArrayList tabelas_ = null)
        {
            if (_ligacao.GetEstado())
            {
                _erros = new Dictionary<string, string>();
                // The folder name has a backslash at both ends and is appended directly. For
                // example, "C:\Bk" and database "Loja" give "C:\Bk\backup_temp_Loja\".
                string destino = @"\backup_temp_" + _ligacao._basedados + @"\";

                if (!System.IO.Directory.Exists(LocalizacaoDestino_ + destino))
                {
                    System.IO.Directory.CreateDirectory(LocalizacaoDestino_ + destino);
                }

                DataTable tabelas = null;

                // Without a list, every base table is read, sorted by name. A given list is used
                // as it stands and kept by reference in _tabelas.
                if (tabelas_ == null)
                {
                    _tabelas = new ArrayList();
                    tabelas = _ligacao.Execute("SELECT table_name FROM INFORMATION_SCHEMA.tables where table_type = 'BASE TABLE' order by table_name");

                    for (int i = 0; i < tabelas.Rows.Count; i++)
                    {
                        _tabelas.Add(tabelas.Rows[i]["table_name"].ToString().Trim());
                    }
                }
                else
                {
                    _tabelas = tabelas_;
                }

                DateTime inicioGeral = DateTime.Now;
                // Starts at DateTime.MinValue and only moves forward. It is written as
                // DBatualizado, so it stays at the minimum if no table reports an update time.
                DateTime atualizadoDB = new DateTime();
                IxnorenXML xmlBackup = new Belsavo.IxnorenXML();
                // Builds the manifest. Its root carries the database name and a tabelas node holds
                // the table count. Restore reads the table names back from the element names of
                // that node's children, so each table node must be named exactly after its table.
                xmlBackup.CriarNovoXML(@"BelsavoBackup");
                xmlBackup.adicionarAtributo("basedados", _ligacao._basedados);
                xmlBackup.subirNivel();
                xmlBackup.adicionarNO("tabelas");
                xmlBackup.adicionarAtributo("registos", Convert.ToString(_tabelas.Count));


                for (int i = 0; i < _tabelas.Count; i++)
                {
                    // The two subirNivel calls in each pass are matched by the two descerNivel
                    // calls at its end. Keep them paired, or later table nodes nest under the
                    // wrong parent.
                    xmlBackup.subirNivel();
                    if (_evReportProgresso != null)
                    {
                        _evReportProgresso(i, _tabelas.Count, "Carregar", _tabelas[i].ToString());
                    }

                    xmlBackup.adicionarNO(_tabelas[i].ToString());
                    xmlBackup.subirNivel();

                    // NomeSQL brackets the name, so names with spaces or reserved words still work
                    // in the query.
                    DataTable BackupTabela = _ligacao.Execute("Select * from " + NomeSQL(_tabelas[i].ToString()));

                    xmlBackup.adicionarNO("registos", Convert.ToString(BackupTabela.Rows.Count));
                    // Reads last_user_update from sys.dm_db_index_usage_stats. A null value
                    // becomes 1901-01-01, which still counts when atualizadoDB is computed; only
                    // an empty result is skipped.
                    string ult_alt = Convert.ToString(_ligacao.GetDescricaoX("SELECT isnull(last_user_update,'1901-01-01 00:00:00') as last_user_update " +
                                                            " FROM sys.dm_db_index_usage_stats WHERE database_id = DB_ID( '" + TextoSQL(_ligacao._basedados) + "') " +
                                                            "AND OBJECT_ID=OBJECT_ID('" + TextoSQL(_tabelas[i].ToString()) + "')", "last_user_update"));
                    if (ult_alt != "")
                    {
                        // Keeps the latest update time across all tables as the database-wide
                        // value.
                        if (DateTime.Parse(ult_alt) > atualizadoDB)
                        {
                            atualizadoDB = DateTime.Parse(ult_alt);
                        }
                    }

                    xmlBackup.adicionarNO("atualizado", ult_alt);
                    xmlBackup.adicionarNO("inicio", DateTime.Now.ToString());
                    // WriteXml uses TableName as the element name of each row.
                    BackupTabela.TableName = _tabelas[i].ToString();

                    if (_evReportProgresso != null)
                    {
                        _evReportProgresso(i, _tabelas.Count, "Preparar campos", _tabelas[i].ToString());
                    }

                    try
                    {
                        // `WriteXml` cannot hold raw byte arrays in a way that restores cleanly.
                        // Each binary column is therefore swapped for a Base64 text column named
                        // `IxnorenBlob_<name>`.
                        for (int k = 0; k < BackupTabela.Columns.Count; k++)
                        {
                            // The Base64 column is appended at the end, and SetOrdinal(k) then
                            // moves it into the removed column's slot. Later columns keep their
                            // positions and the loop goes on at k+1. The new column is a string
                            // column, so it is never converted again when the loop reaches it.
                            if (BackupTabela.Columns[k].DataType == typeof(Byte[]))
                            {
                                BackupTabela.Columns.Add("IxnorenBlob_" + BackupTabela.Columns[k].ColumnName, typeof(string));

                                for (int z = 0; z < BackupTabela.Rows.Count; z++)
                                {
                                    // Null cells are left null in the Base64 column, so they come
                                    // back as null on restore.
                                    if (BackupTabela.Rows[z][k].GetType() != Type.GetType("System.DBNull"))
                                    {
                                        byte[] byteArray = (byte[])BackupTabela.Rows[z][k];
                                        BackupTabela.Rows[z]["IxnorenBlob_" + BackupTabela.Columns[k].ColumnName] = GetString(byteArray);
                                    }
                                }

                                string nomeOriginal = BackupTabela.Columns[k].ColumnName;

                                BackupTabela.Columns.Remove(BackupTabela.Columns[k].ColumnName);
                                BackupTabela.Columns["IxnorenBlob_" + nomeOriginal].SetOrdinal(k);
                            }
                        }

                        if (_evReportProgresso != null)
                        {
                            _evReportProgresso(i, _tabelas.Count, "Gravar", _tabelas[i].ToString());
                        }
                        // Writes the data without a schema, so column types are not stored in the
                        // file, which is why binary data had to become text first.
                        BackupTabela.WriteXml(LocalizacaoDestino_ + destino + @"\" + _tabelas[i].ToString() + ".xml");
                    }

                    catch (Exception ex)
                    {
                        // A failed table does not stop the loop. The error is reported and stored
                        // under the table name, and Dictionary.Add throws if the same name fails
                        // twice in one run.
                        if (_evReportErro != null)
                        {
                            _evReportErro(_tabelas[i].ToString(), (ex.InnerException ?? ex).ToString());
                        }
                        _erros.Add(_tabelas[i].ToString(), (ex.InnerException ?? ex).ToString());
                    }

                    // fim and ficheiroXML are written even for a failed table; the erros section
                    // of the manifest tells which ones failed.
                    xmlBackup.adicionarNO("fim", DateTime.Now.ToString());
                    xmlBackup.adicionarNO("ficheiroXML", _tabelas[i].ToString() + ".xml");
                    xmlBackup.descerNivel();
                    xmlBackup.descerNivel();
                }

                xmlBackup.adicionarNO("DB");
                xmlBackup.subirNivel();
                xmlBackup.adicionarNO("DBinicio", inicioGeral.ToString());
                xmlBackup.adicionarNO("DBfim", DateTime.Now.ToString());
                xmlBackup.adicionarNO("DBatualizado", atualizadoDB.ToString());
                xmlBackup.adicionarNO("pasta", LocalizacaoDestino_);
                xmlBackup.descerNivel();

                // The manifest lists errors only when some table failed.
                if (_erros.Count > 0)
                {
                    xmlBackup.adicionarNO("erros");
                    for (int k = 0; k < _erros.Count; k++)
                    {
                        xmlBackup.subirNivel();
                        xmlBackup.adicionarNO("tabela", _erros.Keys.ElementAt(k));
                        xmlBackup.adicionarNO("erro", _erros.Values.ElementAt(k));
                        xmlBackup.descerNivel();
                    }
                }

                try
                {
                    if (_evReportProgresso != null)
                    {
                        _evReportProgresso(0, _tabelas.Count, "Comprimir", "IxnorenBackup_" + _ligacao._basedados + ".zip");
                    }
                    // The manifest is saved inside the temporary folder, so it ends up in the zip
                    // alongside the table files.
                    xmlBackup.gravarDocumento(LocalizacaoDestino_ + destino + @"\_ixnorenBackup.xml");
                    // The zip is created next to the working folder, as
                    // `IxnorenBackup_<basedados>.zip` in `LocalizacaoDestino_`.
                    Belsavo.IxnorenZIP.Zip_Diretorio(LocalizacaoDestino_ + destino + @"\", LocalizacaoDestino_ + @"\IxnorenBackup_" + _ligacao._basedados + ".zip");
                }
                catch (Exception ex)
                {
                    if (_evReportErro != null)
                    {
                        // Failures while saving the manifest or zipping are reported with an empty
                        // table name.
                        _evReportErro("", (ex.InnerException ?? ex).ToString());
                    }
                    _erros.Add("", (ex.InnerException ?? ex).ToString());
                }

                // The temporary folder is deleted even when zipping failed, so the XML files are
                // then lost. This call is outside any try, so an error here skips the finished
                // event.
                System.IO.Directory.Delete(LocalizacaoDestino_ + destino + @"\", true);

                if (_evReportFinalizado != null)
                {
                    _evReportFinalizado();
                }
                return true;
            }
            else
            {
                if (_evReportErro != null)
                {
                    _evReportErro("", "Não foi possivel estabelecer ligação com o servidor.");
                }
                _erros = new Dictionary<string, string>();
                _erros.Add("", "Não foi possivel estabelecer ligação com o servidor.");
                return false;
            }
        }

        /// <summary>
        /// Returns false when the connection is down or a table fails with a non-SQL exception.
        /// SqlException failures are recorded in _erros but leave the result true.
        /// </summary>
        public bool ExecutarReposicao(string LocalizacaoFicheiro_, ArrayList tabelas_ = null)
        {
            bool sucesso = true;
            if (_ligacao.GetEstado())
            {
                _erros = new Dictionary<string, string>();
                // The work folder is built from the zip's own folder and the current connection's
                // database name, not the name stored in the manifest.
                string origem = System.IO.Path.GetDirectoryName(LocalizacaoFicheiro_) + @"\backup_temp_" + _ligacao._basedados + @"\";
                _tabelas = new ArrayList();

                if (tabelas_ != null)
                {
                    // A given list replaces the empty one, and its names are trimmed wherever they
                    // are used.
                    _tabelas = tabelas_;
                }

                IxnorenXML ixnorenBackup = new IxnorenXML();

                if (!System.IO.Directory.Exists(origem))
                {
                    System.IO.Directory.CreateDirectory(origem);
                }
                IxnorenZIP.UnZip_Ficheiro(LocalizacaoFicheiro_, origem);

                if (tabelas_ == null)
                {
                    // Table names come from the manifest only when no list was passed. A given
                    // list may therefore name any subset, but each name must have its own XML file
                    // in the zip.
                    ixnorenBackup.AbrirXMLExistente(origem + @"\_ixnorenBackup.xml");
                    XmlNode tabelas = ixnorenBackup.documento.SelectSingleNode("//tabelas");

                    for (int i = 0; i < tabelas.ChildNodes.Count; i++)
                    {
                        _tabelas.Add(tabelas.ChildNodes[i].Name.Trim());
                    }
                }

                System.Data.DataSet ds = new DataSet();
                for (int i = 0; i < _tabelas.Count; i++)
                {
                    try
                    {
                        // A fresh DataSet for each table keeps one file's inferred tables apart
                        // from the next.
                        ds = new DataSet();
                        if (_evReportProgresso != null)
                        {
                            _evReportProgresso(i, _tabelas.Count, "Ler Dados", _tabelas[i].ToString());
                        }
                        ds.ReadXml(origem + _tabelas[i].ToString().Trim() + ".xml");
                        // The table is emptied only once its file has been read. If inserting
                        // fails afterwards, the table stays empty.
                        _ligacao.Execute("delete from " + NomeSQL(_tabelas[i].ToString().Trim()));
                        // If reading the file yields no table, the delete has still run and
                        // nothing is inserted.
                        if (ds.Tables.Count > 0)
                        {
                            DataTable DadosBackup = ds.Tables[0];

                            if (_evReportProgresso != null)
                            {
                                _evReportProgresso(i, _tabelas.Count, "Preparar Colunas", _tabelas[i].ToString());
                            }

                            DadosBackup.TableName = _tabelas[i].ToString().Trim();
                            // The current columns, in ordinal order, are what the file's columns
                            // are matched against.
                            DataTable mycolumns = _ligacao.Execute("select column_name from information_schema.columns where table_name = '" + TextoSQL(DadosBackup.TableName) + "' order by ordinal_position");

                            bool existeColuna = false;

                            for (int k = 0; k < DadosBackup.Columns.Count; k++)
                            {
                                // Reverses the Base64 step. For example, `IxnorenBlob_Foto` becomes a
                                // byte[] column `Foto` decoded from the text, placed back at the
                                // same position.
                                if (DadosBackup.Columns[k].ColumnName.Contains("IxnorenBlob_"))
                                {
                                    // The decoded column is appended as byte[] and filled from the
                                    // Base64 text. Invalid Base64 makes GetBytes throw, which the
                                    // general catch records, and the run then returns false.
                                    DadosBackup.Columns.Add(DadosBackup.Columns[k].ColumnName.Replace("IxnorenBlob_", ""), Type.GetType("System.Byte[]"));

                                    for (int z = 0; z < DadosBackup.Rows.Count; z++)
                                    {
                                        if (DadosBackup.Rows[z][k].GetType() != Type.GetType("System.DBNull"))
                                        {
                                            string textoBase64 = (string)DadosBackup.Rows[z][k];
                                            DadosBackup.Rows[z][DadosBackup.Columns[k].ColumnName.Replace("IxnorenBlob_", "")] = GetBytes(textoBase64);
                                        }
                                    }

                                    string nomeOriginal = DadosBackup.Columns[k].ColumnName;

                                    DadosBackup.Columns.Remove(DadosBackup.Columns[k].ColumnName);
                                    // Puts the decoded column back at position k, so the loop
                                    // moves on to the next original column.
                                    DadosBackup.Columns[nomeOriginal.Replace("IxnorenBlob_", "")].SetOrdinal(k);
                                }
                            }

                            // Drops file columns the table no longer has, comparing names without
                            // regard to case and trimming the schema name. k-- makes the loop
                            // check the column that shifted into slot k.
                            for (int k = 0; k < DadosBackup.Columns.Count; k++)
                            {
                                for (int z = 0; z < mycolumns.Rows.Count; z++)
                                {
                                    if (mycolumns.Rows[z]["column_name"].ToString().ToLower().Trim() == DadosBackup.Columns[k].ColumnName.ToLower())
                                    {
                                        existeColuna = true;
                                        break;
                                    }
                                    else
                                    {
                                        existeColuna = false;
                                    }
                                }
                                if (!existeColuna)
                                {
                                    DadosBackup.Columns.RemoveAt(k);
                                    k--;
                                }
                            }

                            // Adds table columns that the file lacks. They are added with the
                            // default string type and no value in any row.
                            for (int z = 0; z < mycolumns.Rows.Count; z++)
                            {
                                for (int k = 0; k < DadosBackup.Columns.Count; k++)
                                {
                                    if (mycolumns.Rows[z]["column_name"].ToString().ToLower().Trim() == DadosBackup.Columns[k].ColumnName.ToLower())
                                    {
                                        existeColuna = true;
                                        break;
                                    }
                                    else
                                    {
                                        existeColuna = false;
                                    }
                                }
                                if (!existeColuna)
                                {
                                    DadosBackup.Columns.Add(mycolumns.Rows[z]["column_name"].ToString());
                                }
                            }


                            if (_evReportProgresso != null)
                            {
                                _evReportProgresso(i, _tabelas.Count, "Repor", _tabelas[i].ToString());
                            }

                            // Hands the fitted table, under its trimmed name, to ExecuteUpdate for
                            // writing into the emptied table.
                            _ligacao.ExecuteUpdate(DadosBackup, _tabelas[i].ToString().Trim());
                        }
                    }

                    catch (System.Data.SqlClient.SqlException sqlex)
                    {
                        string erro = "";
                        // SQL error 208 is given the fixed message for a missing target table;
                        // every other SQL error keeps the server's message.
                        if (sqlex.Number == 208)
                        {
                            erro = "Tabela de destino inexistente.";
                        }
                        else
                        {
                            erro = sqlex.Message;
                        }

                        if (_evReportErro != null)
                        {
                            _evReportErro(_tabelas[i].ToString().Trim(), erro);
                        }
                        _erros.Add(_tabelas[i].ToString().Trim(), erro);
                    }
                    catch (Exception ex)
                    {
                        if (_evReportErro != null)
                        {
                            _evReportErro(_tabelas[i].ToString().Trim(), ex.Message);
                        }
                        _erros.Add(_tabelas[i].ToString().Trim(), ex.Message);
                        // Only here does a per-table failure turn the result to false.
                        sucesso = false;
                    }

                    ds.Clear();
                }
                // Removes the unzipped files. This call is outside any try, so an error here
                // propagates to the caller.
                System.IO.Directory.Delete(origem, true);
            }
            else
            {
                if (_evReportErro != null)
                {
                    _evReportErro("", "Não foi possivel estabelecer ligação com o servidor.");
                }
                _erros = new Dictionary<string, string>();
                _erros.Add("", "Não foi possivel estabelecer ligação com o servidor.");
                sucesso = false;
            }
            return sucesso;
        }

        /// <summary>
        /// Serializes any object into memory with BinaryFormatter and returns the bytes, or null
        /// for a null input.
        /// </summary>
        private byte[] ObjectToByteArray(Object obj)
        {
            if (obj == null)
                return null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bf.Serialize(ms, obj);
            return ms.ToArray();
        }

        /// <summary>
        /// Decodes Base64 text written by GetString, and throws FormatException on text that is not
        /// valid Base64.
        /// </summary>
        public static byte[] GetBytes(string str)
        {

            return Convert.FromBase64String(str);
        }

        /// <summary>
        /// Encodes bytes as Base64 so binary columns survive the XML round trip.
        /// </summary>
        public static string GetString(byte[] arr)
        {
            return Convert.ToBase64String(arr);
        }

        /// <summary>
        /// Quotes an identifier for SQL Server; for example, "Ord]x" becomes "[Ord]]x]". A null
        /// input is returned as it is.
        /// </summary>
        private static string NomeSQL(string nome_)
        {
            if (nome_ == null)
                return nome_;
            return "[" + nome_.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; for example, "d'Ouro" becomes
        /// "d''Ouro".
        /// </summary>
        private static string TextoSQL(string texto_)
        {
            if (texto_ == null)
                return texto_;
            return texto_.Replace("'", "''");
        }

        #endregion

        #region Variaveis Privadas

        string _destino;
        IxnorenSQL _ligacao;
        /// <summary>
        /// Holds the table names of the latest run, either built by the method or the caller's own
        /// list.
        /// </summary>
        ArrayList _tabelas;
        /// <summary>
        /// Replaced at the start of each run and keyed by table name, with the empty key used for
        /// errors not tied to a table.
        /// </summary>
        public Dictionary<string, string> _erros;

        #endregion
    }
}
