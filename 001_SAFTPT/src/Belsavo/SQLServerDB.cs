using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace Belsavo
{
    /// <summary>
    /// Permite a comunicação com base em dados MYSQL e SQLServer
    /// </summary>
    public class SQLServerDB
    {
        string _MensagemErro;
        int _NumeroErro = 0;
        bool _ComandoExecutado = false;

        private SqlConnection Ligacao;
        private SqlDataReader _DataReader;
        private SqlConnection LigacaoDataReader;
        private SqlDataAdapter _Adapter = null;

        private DataTable _DataTable;

        public enum ServerType { _SQLServer = 1, _MYSQL = 4 };

        public string _server;
        public string _basedados;
        public string _user;
        public string _pass;
        public int _timeout;
        public ServerType _tipoServer;

        /// <summary>
        /// Faz a ligação a uma base de dados da propriedade.
        /// </summary>
        public bool conectar()
        {
            try
            {
                string Conectionstring;
                if (_tipoServer == ServerType._SQLServer)
                {
                    // The connection string is built by concatenation, so a ';' in any of the
                    // values changes which keys the string contains. MARS lets readers and fills
                    // share this connection.
                    Conectionstring = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user +
                      ";Password=" + _pass + ";MultipleActiveResultSets=True;";
                    Ligacao = new SqlConnection(Conectionstring);
                    Ligacao.Open();
                }
                else
                {
                    // For the MYSQL type, only the string is built; no connection is opened, yet
                    // the method still returns true.
                    Conectionstring = "Server=" + _server + ";Database=" + _basedados + ";Uid=" + _user + ";Pwd=" + _pass + ";";
                }
                return true;
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                // GetHashCode on the exception object is not an error code, so this number differs
                // on every failure.
                _NumeroErro = e.GetHashCode();
                return false;
            }
        }

        /// <summary>
        /// Faz a ligação a uma base de dados passada como argumento.
        /// </summary>
        /// <param name="servidor_">Endereço do servidor</param>
        /// <param name="basedados_">Nome da Base de Dados</param>
        /// <param name="user_">Nome de utilizador</param>
        /// <param name="pass_">Password de ligação</param>
        /// <param name="tipo_">Tipo de Servidor (Predef. SQLServer)</param>
        public bool conectar(string servidor_, string basedados_, string user_, string pass_, ServerType tipo_ = ServerType._SQLServer)
        {
            // Closes any previous connection first. On a fresh instance, Ligacao is null; the
            // resulting exception is caught inside desconectar and recorded as the last error.
            desconectar();
            _server = servidor_;
            _basedados = basedados_;
            _user = user_;
            _pass = pass_;
            _tipoServer = tipo_;

            string Conectionstring="";

            try
            {
                if (tipo_ == ServerType._SQLServer)
                {
                    Conectionstring = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user +
                      ";Password=" + _pass + ";MultipleActiveResultSets=True;";
                    Ligacao = new SqlConnection(Conectionstring);
                    Ligacao.Open();
                }
                else
                {
                    // The MYSQL branch again only builds a string and returns true without
                    // connecting.
                    Conectionstring = "Server=" + servidor_ + ";Database=" + basedados_ + ";Uid=" + user_ + ";Pwd=" + pass_ + ";Allow Zero Datetime=True;Convert Zero Datetime=True;";
                }
                return true;
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
                return false;
            }
        }

        /// <summary>
        /// Termina a ligação com a actual base de dados.
        /// </summary>
        public void desconectar()
        {
            try
            {
                if (_tipoServer == ServerType._SQLServer)
                {
                    // Ligacao is null if no SQL Server connection was ever made; the exception is
                    // caught and stored, not thrown.
                    Ligacao.Close();
                }
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
            }
        }


        /// <summary>
        /// Opens its own separate connection each time, without MARS, so the returned reader does
        /// not tie up Ligacao.
        /// </summary>
        public void ExecuteDataReader(string myQueryString)
        {
            try
            {
                _MensagemErro = "";
                if (myQueryString.Length > 0)
                {
                    if (_tipoServer == ServerType._SQLServer)
                    {
                        string Conectionstring = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user +
                              ";Password=" + _pass + ";";
                        // Any earlier LigacaoDataReader is closed before it is replaced.
                        if (LigacaoDataReader != null) LigacaoDataReader.Close();
                        LigacaoDataReader = new SqlConnection(Conectionstring);
                        LigacaoDataReader.Open();
                        SqlCommand myCommand = new SqlCommand(myQueryString, LigacaoDataReader);
                        _DataReader = myCommand.ExecuteReader();
                    }
                    else
                    {
                        string Conectionstring = "Server=" + _server + ";Database=" + _basedados + ";Uid=" + _user + ";Pwd=" + _pass + ";";
                        // In this branch, LigacaoDataReader is never created, so on first use this
                        // throws and the error is only recorded.
                        LigacaoDataReader.Open();
                    }
                    _ComandoExecutado = true;
                }
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
            }
        }

        /// <summary>
        /// Fecha a ligação, resultado da execução de um comando DataReader
        /// </summary>
        public void FecharDataReader()
        {
            try
            {
                if (_tipoServer == ServerType._SQLServer)
                {
                    _DataReader.Close();
                    LigacaoDataReader.Close();
                }
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
            }
        }

        /// <summary>    
        /// Executa o comando passado como argumento na Ligação actual.
        /// </summary>
        /// <param name="myQueryString">Comando a ser executado.</param>
        public DataTable Execute(string myQueryString)
        {
            _MensagemErro = "";
            _DataTable = new DataTable();
            // A null query throws NullReferenceException here. Exceptions from Fill are not caught
            // in this method, unlike the others.
            if (myQueryString.Length > 0)
            {

                if (_tipoServer == ServerType._SQLServer)
                {
                    SqlCommand myCommand = new SqlCommand(myQueryString, Ligacao);
                    _Adapter = new SqlDataAdapter(myCommand);

                    _Adapter.Fill(_DataTable);
                }
                _ComandoExecutado = true;
            }
            // For an empty query, or the MYSQL type, this returns an empty table.
            return _DataTable;
        }

        public RecordSet Execute2(string myQueryString)
        {
            RecordSet Result = null;
            try
            {
                _MensagemErro = "";
                if (myQueryString.Length > 0)
                {
                    if (_tipoServer == ServerType._SQLServer)
                    {
                        SqlCommand myCommand = new SqlCommand(myQueryString, Ligacao);
                        _Adapter = new SqlDataAdapter(myCommand);
                        // RecordSet fills itself in its constructor, so the query runs here.
                        Result = new RecordSet(_Adapter, myCommand);
                    }
                    _ComandoExecutado = true;
                }
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
            }
            return Result;
        }

        /// <summary>
        /// Actualiza um DataTable na base de dados
        /// </summary>
        /// <param name="dt_">Datatable a actualizar na base de dados</param>
        /// <param name="Nometabela_">Nome da Tabela na base de dados onde será actualizada o DataTable</param>
        public int ExecuteUpdate(DataTable dt_, string Nometabela_)
        {
            // Errors from the builder or Update propagate to the caller; _MensagemErro is cleared
            // only on success.
            int res = 0;
            if (_tipoServer == ServerType._SQLServer)
            {
                // The "1 = 2" filter returns no rows and only the schema, which SqlCommandBuilder
                // needs to generate the commands. Nometabela_ is concatenated into the SQL text.
                SqlCommand myCommand = new SqlCommand("select * from " + Nometabela_ + " where 1 = 2", Ligacao);
                _Adapter = new SqlDataAdapter(myCommand);
                SqlCommandBuilder cb = new SqlCommandBuilder(_Adapter);

                // Only insert and update commands are set, so rows marked Deleted in dt_ make
                // Update fail.
                _Adapter.InsertCommand = cb.GetInsertCommand();
                _Adapter.UpdateCommand = cb.GetUpdateCommand();

                // Returns the number of rows changed. Each row is sent according to its RowState.
                res = _Adapter.Update(dt_);
            }
            _MensagemErro = "";
            return res;
            
        }

        public object GetAdapter(string Nometabela_, ServerType tipo_)
        {
            object Result = null;
            try
            {
                if (tipo_ == ServerType._SQLServer)
                {
                    // Same schema-only trick as ExecuteUpdate. The caller must cast the result to
                    // SqlDataAdapter; it is null on failure or for the MYSQL type.
                    SqlCommand myCommand = new SqlCommand("select * from " + Nometabela_ + " where 1 = 2", Ligacao);
                    SqlDataAdapter Adapter_ = new SqlDataAdapter(myCommand);
                    SqlCommandBuilder cb = new SqlCommandBuilder(Adapter_);

                    Adapter_.InsertCommand = cb.GetInsertCommand();
                    Adapter_.UpdateCommand = cb.GetUpdateCommand();
                    Result = Adapter_;
                }
            }
            catch (Exception e)
            {
                _MensagemErro = e.Message;
                _NumeroErro = e.GetHashCode();
            }
            return Result;
        }

        public string GetDescricao(string tabela, string campoPesquisa, string valor, string campodescricao)
        {
            string Result = "";

            if (_tipoServer == ServerType._SQLServer)
            {
                if (Ligacao.State == System.Data.ConnectionState.Open)
                {
                    _MensagemErro = "";
                    // Only the value is parameterised; the table and column names are inserted
                    // directly into the SQL text.
                    SqlCommand myCommand = new SqlCommand("select " + campodescricao + " from " + tabela + " where " + campoPesquisa + " = @valor", Ligacao);
                    myCommand.Parameters.AddWithValue("@valor", valor.Trim());
                    _Adapter = new SqlDataAdapter(myCommand);
                    _DataTable = new DataTable();
                    _Adapter.Fill(_DataTable);
                    _ComandoExecutado = true;
                    // When several rows match, the last row's value is returned; with none, "".
                    foreach (DataRow row in _DataTable.Rows)
                    {
                        Result = row[campodescricao].ToString();
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Obtem uma descrição a partir de um código e respectivo campo a pesquisar
        /// </summary>
        /// <param name="SQL">Comandro SQL</param>
        /// <param name="Campo">Campo de Resultado</param>
        public object GetDescricaoX(string SQL, string Campo)
        {
            object Result = null;

            if (_tipoServer == ServerType._SQLServer)
            {
                if (Ligacao.State == System.Data.ConnectionState.Open)
                {
                    // Execute may throw here. On an empty SQL string, an empty _DataTable is
                    // read.
                    Execute(SQL);
                    foreach (DataRow row in _DataTable.Rows)
                    {
                        Result = row[Campo].ToString();
                    }
                }
            }
            // This normalises both the no-row case and the no-connection case to "".
            if (Result == null)
            {
                Result = "";
            }
            return Result;
        }

        /// <summary>
        /// DataReader criado na execução de um comando
        /// </summary>
        public SqlDataReader GetDataReader
        {
            get
            {
                return _DataReader;
            }
        }
        /// <summary>
        /// Tabela resultado de comando
        /// </summary>
        public DataTable GetDataTable
        {
            get
            {
                return _DataTable;
            }
        }

        /// <summary>
        /// Numero do Erro Actual.
        /// </summary>
        public int GetErrorNumber
        {
            get
            {
                return _NumeroErro;
            }
        }
        /// <summary>
        /// Mensagem do Erro Actual.
        /// </summary>
        public String GetErrorDescription
        {
            get
            {
                return _MensagemErro;
            }
        }      
        /// <summary>
        /// Estado de uma conexão ao Banco de dados.
        /// </summary>
        /// <returns>Retorna true se a conexão estiver aberta.</returns>
        public bool GetEstado()
        {
            if (_tipoServer == ServerType._SQLServer)
            {
                // Throws NullReferenceException if no SQL Server connection was ever created.
                if (Ligacao.State == ConnectionState.Open)
                {
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Retorna true se o comando foi executado.
        /// </summary>
        public bool GetCompleteCommand
        {
            get
            {
                return _ComandoExecutado;
            }
        }

        public DataTable GetTabelas()
        {
            DataTable result = null;
            // Execute runs nothing for the MYSQL type and returns an empty table with no columns,
            // so renaming its first column throws.
            if (_tipoServer == ServerType._MYSQL)
            {
                result = Execute("show tables");
                result.Columns[0].ColumnName = "tabela";

            }
            else
                if(_tipoServer == ServerType._SQLServer)
                {
                    result = Execute("select name as tabela from sysobjects where xtype='U' order by name");
                    result.Columns[0].ColumnName = "tabela";
                }

            return result;
        }

    }

    /// <summary>
    /// Controla a lista de resultados da execução de um comando SQLServerDB.Execute2
    /// </summary>
    public class RecordSet
    {
        public int rows=0;
        public int AbsolutePosition = 0;
        public bool EOF = false;

        public SqlDataAdapter _Adapter = new SqlDataAdapter();
        public SqlCommand _SqlCommand = new SqlCommand();
        public DataTable _DataTable = new DataTable();

        public RecordSet(SqlDataAdapter Adapter_, SqlCommand sqlCommand_)
        {
            _Adapter = Adapter_;
            _SqlCommand = sqlCommand_;

            // The builder must be attached before the insert and update commands are
            // requested. Commands are generated only when the query has a single base table
            // and a key.
            SqlCommandBuilder cb = new SqlCommandBuilder(Adapter_);

            // A failing query throws here, and Execute2 records its error.
            _Adapter.Fill(_DataTable);
            rows = _DataTable.Rows.Count;
            AbsolutePosition = 0;

            try
            {
                _Adapter.InsertCommand = cb.GetInsertCommand();
                _Adapter.UpdateCommand = cb.GetUpdateCommand();
            }
            catch (Exception)
            {
                // A query the commands cannot be built for is still read; the RecordSet then
                // cannot be saved.
            }
        }

        /// <summary>
        /// Retorna ao primeiro registo da lista.
        /// </summary>
        public void MoveFirst()
        {
            AbsolutePosition = 0;
            ValidarEOF();
        }

        /// <summary>
        /// Avança para o ultimo registo da lista.
        /// </summary>
        public void MoveLast()
        {
            // When the table is empty this gives -1; field access at that position then throws.
            AbsolutePosition = rows - 1;
            ValidarEOF();
        }
        /// <summary>
        /// Retorna ao registo anterior
        /// </summary>
        public void MovePrevious()
        {
            AbsolutePosition--;

            if (AbsolutePosition < 0)
                AbsolutePosition = 0;
            ValidarEOF();
        }
        /// <summary>
        /// Vai para o proximo registo
        /// </summary>
        public void MoveNext()
        {
            AbsolutePosition++;
            ValidarEOF();
            // The position stops at the last row rather than moving past it, while EOF becomes
            // true for the move past the last row.
            if (AbsolutePosition == rows)
            {
                AbsolutePosition = rows - 1;
            }
        }

        public void ValidarEOF()
        {
            // EOF means "moved past the last row" or "no rows", so a loop that stops at EOF
            // before reading reads every row.
            if ((AbsolutePosition >= rows) || (rows == 0))
                EOF = true;
            else
                EOF = false;
        }

        /// <summary>
        /// Retorna uma coleção de registo (Resultados da Pesquisa)
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable datasource()
        {
            return _DataTable;
        }

        /// <summary>
        /// Retorna o numero de linhas de um resultado de pesquisa
        /// </summary>
        /// <returns>DataRowCollection</returns>
        public DataRowCollection Rows()
        {
            return _DataTable.Rows;
        }
        /// <summary>
        /// Retorna o numero de colunas de um resultado de pesquisa
        /// </summary>
        /// <returns>DataRowColumns</returns>
        public DataColumnCollection Columns()
        {
              return _DataTable.Columns;
        }
        /// <summary>
        /// Retorna o valor de um campo actual na pesquisa
        /// </summary>
        /// <param name="campo_">Nome do campo</param>        
        /// <returns>object</returns>
        public object Fields(string campo_)
        {
            // Reads the current row; this throws when the table is empty or the position is out of
            // range.
            return _DataTable.Rows[AbsolutePosition][campo_];
        }

        /// <summary>
        /// Retorna o valor de um campo actual na pesquisa
        /// </summary>
        /// <param name="index_">Index do campo</param>        
        /// <returns>object</returns>
        public object Fields(int index_)
        {
            return _DataTable.Rows[AbsolutePosition][index_];
        }

        /// <summary>
        /// Actualiza o valor do campo indicado apartir do nome
        /// </summary>
        /// <param name="campo_">Nome do Campo</param>
        /// <param name="valor_">Valor do Campo</param>
        public void Fields(string campo_, object valor_)
        {
            _DataTable.Rows[AbsolutePosition][campo_]=valor_;
        }

        /// <summary>
        /// Actualiza o valor do campo indicado apartir de um index
        /// </summary>
        /// <param name="index_">Index do Campo</param>
        /// <param name="valor_">Valor do Campo</param>
        public void Fields(int index_, object valor_)
        {
            _DataTable.Rows[AbsolutePosition][index_] = valor_;
        }

        /// <summary>
        /// Retorna o valor de um campo da pesquisa a partir de dois indexes 
        /// </summary>
        /// <param name="x_index_">Index x</param>
        /// <param name="y_index_">Index y</param>
        /// <returns></returns>
        public object Fields(int x_index_, int y_index_)
        {
            return _DataTable.Rows[x_index_][y_index_];
        }

        /// <summary>
        /// Grava as alterações efectuadas num registo da pesquisa
        /// </summary>
        /// <returns>int</returns>
        public int Update()
        {
            if (_Adapter != null)
            {
                // Sends every pending change in the table. Deleted rows have no delete command and
                // would make this fail.
                return _Adapter.Update(_DataTable);
            }
            return 0;
        }
        /// <summary>
        /// Adiciona uma nova linha a pesquisa
        /// (é necessario fazer AddRow depois)
        /// </summary>
        /// <returns></returns>
        public DataRow AddNew()
        {
            // The returned row is detached; it is only saved once it is passed to SaveRow and
            // Update is called. rows is not updated.
            return _DataTable.NewRow();
        }

        /// <summary>
        /// Salva uma nova linha
        /// </summary>
        /// <param name="row_">Linha a adicionar</param>
        public void SaveRow(DataRow row_)
        {
            _DataTable.Rows.Add(row_);
        }

    }

}
