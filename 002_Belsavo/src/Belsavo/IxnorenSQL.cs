/*
 * Wraps one SQL Server or MySQL database behind a single object. The caller sets the public server
 * fields or passes them to the second conectar overload, opens the shared connection, and then
 * runs queries that come back as DataTables, as cursor-style RecordSet objects, or as forward-only
 * readers on a separate connection. The ServerType in _tipoServer picks the provider branch in the
 * connection and query methods, so it must match the connection that was opened. Several methods
 * record failures in _MensagemErro and _NumeroErro instead of throwing, while Execute,
 * ExecuteComParametro, ExecuteUpdate and the lookups built on them let exceptions reach the
 * caller. Saving goes back through adapters whose insert and update commands a command builder
 * derives from the table's schema.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;

using MySql.Data.MySqlClient;

namespace Belsavo
{
    public class IxnorenSQL
    {
        /// <summary>
        /// Most branches test only for _SQLServer, so any other value, including the 0 of an unset
        /// field, takes the MySQL path. desconectar and GetTabelas test each value explicitly, so
        /// with 0 they do nothing.
        /// </summary>
        public enum ServerType {_SQLServer = 1, _MYSQL = 4 };

        // VARIAVEIS 
        string _MensagemErro;
        /// <summary>
        /// Holds the exception object's GetHashCode, not a server error code, so it only tells one
        /// recorded exception from another.
        /// </summary>
        int _NumeroErro;
        /// <summary>
        /// Seconds, used both as the connection timeout in the connection strings and as
        /// CommandTimeout in Execute and ExecuteComParametro. The second conectar overload
        /// overwrites it, with 3000 when no value is passed.
        /// </summary>
        public int _timeout= 300;
        /// <summary>
        /// Set to true after a query runs. Nothing in this class sets it back to false, so once one
        /// command has run it stays true.
        /// </summary>
        bool _ComandoExecutado;

        //VARIAVEIS ACESSO AO SQLSERVER
        System.Data.SqlClient.SqlConnection Ligacao;
        System.Data.SqlClient.SqlDataReader _DataReader;
        /// <summary>
        /// The reader gets its own connection, so an open reader does not tie up Ligacao, which
        /// Execute and the lookups keep using.
        /// </summary>
        System.Data.SqlClient.SqlConnection LigacaoDataReader;
        System.Data.SqlClient.SqlDataAdapter _Adapter;

      //VARIAVEIS ACESSO MYSQL
        MySql.Data.MySqlClient.MySqlConnection LigacaoMY;
        MySql.Data.MySqlClient.MySqlDataReader _DataReaderMY;
        MySql.Data.MySqlClient.MySqlConnection LigacaoDataReaderMY;
        MySql.Data.MySqlClient.MySqlDataAdapter _AdapterMY; 


       // VARIAVEIS COMUNS
        System.Data.DataTable _DataTable;

        /// <summary>
        /// Read by the parameterless conectar, and again by ExecuteDataReader each time it builds
        /// its own connection string.
        /// </summary>
        public string _server;
        public string _basedados;
        public string _user;
        public string _pass;
        public ServerType _tipoServer;

        /// <summary>
        /// Builds the connection string from the public fields and opens it. It does not call
        /// desconectar first; the new connection object takes the field's place. It returns false
        /// on failure and leaves the message in _MensagemErro.
        /// </summary>
        public bool conectar()
        {
            try
            {
                string _SQL;
                if (_tipoServer == ServerType._SQLServer)
                {
                    // Network Library=DBMSSOCN selects TCP/IP. MultipleActiveResultSets lets more
                    // than one command have open results on this one connection.
                    _SQL = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user + ";Password=" + _pass + ";"
                   + "MultipleActiveResultSets=True;Connection Timeout=" + _timeout + ";";

                    Ligacao = new System.Data.SqlClient.SqlConnection(_SQL);
                    Ligacao.Open();
                }
                else
                {
                    // Convert Zero Datetime=True makes MySQL zero dates come back as
                    // DateTime.MinValue instead of failing the read.
                    _SQL = "Server=" + _server + ";Database=" + _basedados + ";Uid=" + _user + ";Pwd=" + _pass + ";Convert Zero Datetime=True;Connection Timeout=" + _timeout + ";";
                    LigacaoMY = new MySql.Data.MySqlClient.MySqlConnection(_SQL);
                    LigacaoMY.Open();
                }
              
               
                return true;
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
                return false;
            }
        }
        /// <summary>
        /// desconectar runs before _tipoServer is overwritten, so it closes the connection of the
        /// previous server type. Switching from SQL Server to MySQL therefore closes Ligacao and
        /// not LigacaoMY. The parameters are then stored in the fields so later calls reuse them.
        /// </summary>
        public bool conectar(string servidor_, string basedados_, string user_, string pass_,ServerType tipo_=ServerType._SQLServer, int timeout_=3000)
        {
            desconectar();
            _server = servidor_;
            _basedados = basedados_;
            _user = user_;
            _pass = pass_;
            _tipoServer = tipo_; 
            _timeout = timeout_;


            string _SQL = "";
            try
            {
                if (tipo_ == ServerType._SQLServer)
                {
                    _SQL = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user + ";Password=" + _pass + ";"
                     + "MultipleActiveResultSets=True;Connection Timeout=" + _timeout + ";";
                    Ligacao = new System.Data.SqlClient.SqlConnection(_SQL);
                    Ligacao.Open();
                }
                else
                {
                    // Uses the parameters directly. They hold the same values just copied into the
                    // fields.
                    _SQL = "Server=" + servidor_ + ";Database=" + basedados_ + ";Uid=" + user_ + ";Pwd=" + pass_ + ";Convert Zero Datetime=True;Connection Timeout="+_timeout+";";
                    LigacaoMY = new MySql.Data.MySqlClient.MySqlConnection(_SQL);
                    LigacaoMY.Open();
                }
              
                return true;
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
                return false;
            }
        }
        /// <summary>
        /// Closes only the shared connection of the current type; the reader connection is left to
        /// FecharDataReader. If no connection was ever created, Close throws and the exception is
        /// recorded instead of escaping.
        /// </summary>
        public void desconectar()
        {
            try
            {
                if (_tipoServer == ServerType._SQLServer)
                {
                    Ligacao.Close();
                }
            
                if (_tipoServer == ServerType._MYSQL)
                {
                    LigacaoMY.Close();
                }
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
            }
        }

        /// <summary>
        /// Opens a fresh connection for each call and leaves the reader open on it. The caller
        /// reads through GetDataReader or GetMYDataReader and then calls FecharDataReader. An empty
        /// query does nothing; a null one throws inside the try and is recorded.
        /// </summary>
        public void ExecuteDataReader(string myQueryString)
        {
            try
            {
                // Cleared first, so a message from an earlier call does not survive a successful
                // one.
                _MensagemErro = "";

                if (myQueryString.Length > 0)
                {
                    if (_tipoServer == ServerType._SQLServer)
                    {
                        string _SQL = "Network Library=DBMSSOCN;Data Source=" + _server + ";database=" + _basedados + ";User id=" + _user + ";Password=" + _pass + ";"
                        + "Timeout=" + _timeout + ";";

                        // A reader connection left open by an earlier call is closed first.
                        if (LigacaoDataReader != null) LigacaoDataReader.Close();
                        LigacaoDataReader = new System.Data.SqlClient.SqlConnection(_SQL);
                        LigacaoDataReader.Open();
                        System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand(myQueryString, LigacaoDataReader);
                        _DataReader = myCommand.ExecuteReader();
                    }
                    else
                    {
                        string _SQL = "Server=" + _server + ";Database=" + _basedados + ";Uid=" + _user + ";Pwd=" + _pass + ";Connection Timeout=" + _timeout + ";";
                        if (LigacaoDataReaderMY != null) LigacaoDataReaderMY.Close();
                        LigacaoDataReaderMY = new MySql.Data.MySqlClient.MySqlConnection(_SQL);
                        LigacaoDataReaderMY.Open();

                        MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand(myQueryString, LigacaoDataReaderMY);
                        _DataReaderMY = myCommand.ExecuteReader();
                    }
                    _ComandoExecutado = true;
                }
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
            }
        }
        /// <summary>
        /// Closes the reader before its connection. If ExecuteDataReader never succeeded, the null
        /// reader throws and the exception is recorded.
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
                else // mysql
                {
                    _DataReaderMY.Close();
                    LigacaoDataReaderMY.Close();
                }
               
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
            }
        }
        /// <summary>
        /// The result is also kept in _DataTable, where GetDataTable and GetDescricaoX read it.
        /// Each call makes a new table, so a table returned earlier is not changed by later calls.
        /// </summary>
        public System.Data.DataTable Execute(string myQueryString)
        {
            _MensagemErro = "";
            _DataTable = new System.Data.DataTable();
            // An empty query returns an empty table. Any error reaches the caller, since there is
            // no try here.
            if (myQueryString.Length > 0)
            {
                if (_tipoServer == ServerType._SQLServer)
                {
                    SqlCommand myCommand = new SqlCommand(myQueryString, Ligacao);
                    // CommandTimeout is in seconds, the same number used for the connection
                    // timeout.
                    myCommand.CommandTimeout = _timeout;
                    _Adapter = new System.Data.SqlClient.SqlDataAdapter(myCommand);
                    _Adapter.Fill(_DataTable);
                }
                else
                {
                    MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand(myQueryString, LigacaoMY);
                    myCommand.CommandTimeout = _timeout;
                    _AdapterMY = new MySql.Data.MySqlClient.MySqlDataAdapter(myCommand);

                   // https://dev.mysql.com/doc/connector-net/en/connector-net-programming-direct-multiple-resultsets-close.html
                   LigacaoMY.Close();
                   // The shared MySQL connection is closed and reopened before every fill, here
                   // and in ExecuteComParametro, so each fill starts on a freshly opened
                   // connection.
                   LigacaoMY.Open();
                    _AdapterMY.Fill(_DataTable);
                }
               
              
                _ComandoExecutado = true;
            }
            return _DataTable;
        }

        // executa uma consulta com um valor passado como parametro
        internal System.Data.DataTable ExecuteComParametro(string myQueryString, string nomeParametro_, object valorParametro_)
        {
            // Unlike Execute, there is no length check and no try: the query always runs and any
            // error reaches the caller. nomeParametro_ must match the placeholder in the text, for
            // example "@valor".
            _MensagemErro = "";
            if (_tipoServer == ServerType._SQLServer)
            {
                SqlCommand myCommand = new SqlCommand(myQueryString, Ligacao);
                myCommand.CommandTimeout = _timeout;
                // AddWithValue takes the parameter type from the value's runtime type. The value
                // travels apart from the SQL text, not spliced into it.
                myCommand.Parameters.AddWithValue(nomeParametro_, valorParametro_);
                _Adapter = new System.Data.SqlClient.SqlDataAdapter(myCommand);
                _DataTable = new System.Data.DataTable();
                _Adapter.Fill(_DataTable);
            }
            else
            {
                MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand(myQueryString, LigacaoMY);
                myCommand.CommandTimeout = _timeout;
                myCommand.Parameters.AddWithValue(nomeParametro_, valorParametro_);
                _AdapterMY = new MySql.Data.MySqlClient.MySqlDataAdapter(myCommand);
                _DataTable = new System.Data.DataTable();
                LigacaoMY.Close();
                LigacaoMY.Open();
                _AdapterMY.Fill(_DataTable);
            }
            _ComandoExecutado = true;
            return _DataTable;
        }

        // delimita um nome de tabela ou coluna (com ou sem esquema) conforme o servidor
        private string NomeIdentificador(string nome_, ServerType tipo_)
        {
            // Each dot-separated part is quoted on its own by the provider's builder. For example,
            // "dbo.Clientes" becomes "[dbo].[Clientes]" on SQL Server and "`dbo`.`Clientes`" on
            // MySQL. A name that itself contains a dot is split there.
            string[] partes = nome_.Split('.');
            for (int i = 0; i < partes.Length; i++)
            {
                if (tipo_ == ServerType._SQLServer)
                    partes[i] = new System.Data.SqlClient.SqlCommandBuilder().QuoteIdentifier(partes[i]);
                else
                    partes[i] = new MySql.Data.MySqlClient.MySqlCommandBuilder().QuoteIdentifier(partes[i]);
            }
            return string.Join(".", partes);
        }

        /// <summary>
        /// Returns null when the query is empty or when filling fails. The RecordSet's constructor
        /// runs the query, so this method only builds the command and adapter. Unlike Execute, it
        /// sets no CommandTimeout and leaves _DataTable untouched.
        /// </summary>
        public RecordSet Execute2(string myQueryString)
        {
            RecordSet record = null;
            try
            {
                _MensagemErro = "";

                if (myQueryString.Length > 0)
                {
                    if (_tipoServer == ServerType._SQLServer)
                    {
                        SqlCommand myCommand = new SqlCommand(myQueryString, Ligacao);

                        _Adapter = new System.Data.SqlClient.SqlDataAdapter(myCommand);

                        // The RecordSet fills itself in its constructor. A failed query throws
                        // there, so its error is recorded below and null is returned.
                        record = new RecordSet(_Adapter, myCommand);
                    }
                    else
                    {
                        MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand(myQueryString, LigacaoMY);

                        _AdapterMY = new MySql.Data.MySqlClient.MySqlDataAdapter(myCommand);

                        record = new RecordSet(_AdapterMY, myCommand);
                    }
                    _ComandoExecutado = true;
                }
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
            }
            return record;
        }
        /// <summary>
        /// Writes the rows of dt_ back to Nometabela_. The adapter's select returns no rows and
        /// serves only to give the command builder the table's columns. Added rows become inserts
        /// and modified rows become updates. The return is the number of rows affected. Errors are
        /// not caught.
        /// </summary>
        public int ExecuteUpdate(System.Data.DataTable dt_, string Nometabela_)
        {
            int _result = 0;
            if (_tipoServer == ServerType._SQLServer)
            {
                // The condition 1 = 2 is never true, so the select returns the schema with no
                // data.
                SqlCommand myCommand = new SqlCommand("select * from " + NomeIdentificador(Nometabela_, _tipoServer) + " where 1 = 2", Ligacao);
                _Adapter = new System.Data.SqlClient.SqlDataAdapter(myCommand);
                System.Data.SqlClient.SqlCommandBuilder cb = new SqlCommandBuilder(_Adapter);
                _Adapter.InsertCommand = cb.GetInsertCommand();
                // GetUpdateCommand needs a key column in the select's schema. Without one it
                // throws, and here that exception reaches the caller.
                _Adapter.UpdateCommand = cb.GetUpdateCommand();
                _result = _Adapter.Update(dt_);
            }
            else //MYSQL
            {
                MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("select * from " + NomeIdentificador(Nometabela_, _tipoServer) + " where 1 = 2", LigacaoMY);
                _AdapterMY = new MySql.Data.MySqlClient.MySqlDataAdapter(myCommand);
                MySql.Data.MySqlClient.MySqlCommandBuilder cb = new MySql.Data.MySqlClient.MySqlCommandBuilder(_AdapterMY);
                _AdapterMY.InsertCommand = cb.GetInsertCommand();
                _AdapterMY.UpdateCommand = cb.GetUpdateCommand();
                _result = _AdapterMY.Update(dt_);
            }
            // Cleared only after Update has returned, so a failed save leaves the earlier message
            // in place.
            _MensagemErro = "";

            return _result;
        }
      
        /// <summary>
        /// Returns the adapter as object, so the caller must cast it to the provider type chosen by
        /// tipo_. tipo_, not _tipoServer, picks both the provider and the connection. On failure,
        /// null is returned and the error is recorded.
        /// </summary>
        public object GetAdapter(string Nometabela_, ServerType tipo_)
        {
            object myAdapter = null;
            try
            {
                if (tipo_ == ServerType._SQLServer)
                {
                    SqlCommand myCommand = new SqlCommand("select * from " + NomeIdentificador(Nometabela_, tipo_) + " where 1 = 2", Ligacao);
                    System.Data.SqlClient.SqlDataAdapter myAdapter_ = new System.Data.SqlClient.SqlDataAdapter(myCommand);
                    System.Data.SqlClient.SqlCommandBuilder cb = new SqlCommandBuilder(myAdapter_);
                    myAdapter_.InsertCommand = cb.GetInsertCommand();
                    myAdapter_.UpdateCommand = cb.GetUpdateCommand();

                    myAdapter = myAdapter_;
                }
                else //MYSQL
                {
                    MySql.Data.MySqlClient.MySqlCommand myCommand = new MySql.Data.MySqlClient.MySqlCommand("select * from " + NomeIdentificador(Nometabela_, tipo_) + " where 1 = 2", LigacaoMY);
                    MySql.Data.MySqlClient.MySqlDataAdapter myAdapter_ = new MySql.Data.MySqlClient.MySqlDataAdapter(myCommand);
                    MySql.Data.MySqlClient.MySqlCommandBuilder cb = new MySql.Data.MySqlClient.MySqlCommandBuilder(myAdapter_);
                    myAdapter_.InsertCommand = cb.GetInsertCommand();
                    myAdapter_.UpdateCommand = cb.GetUpdateCommand();
                    myAdapter = myAdapter_;
                }
            }
            catch (Exception erro)
            {
                _MensagemErro = erro.Message;
                _NumeroErro = erro.GetHashCode();
            }
            return myAdapter;
            
        }
        /// <summary>
        /// Runs a parameterised lookup of one column by one key value, with the table and column
        /// names quoted through NomeIdentificador. If the connection is not open it returns "". If
        /// nothing matches it also returns "". With several matches, the value of the last row
        /// wins. Query errors reach the caller.
        /// </summary>
        public string GetDescricao(string tabela, string campoPesquisa, string valor, string campodescricao)
        {
            string retorno = "";
            if (_tipoServer == ServerType._SQLServer)
            {

                if (Ligacao.State == System.Data.ConnectionState.Open)
                {
                    ExecuteComParametro("select " + NomeIdentificador(campodescricao, _tipoServer) + " from " + NomeIdentificador(tabela, _tipoServer) + " where " + NomeIdentificador(campoPesquisa, _tipoServer) + " = @valor", "@valor", valor.Trim());
                    foreach (System.Data.DataRow row in _DataTable.Rows)
                    {
                        // The row is indexed by the unquoted column name as given, matching the
                        // column name the query returns.
                        retorno = row[campodescricao].ToString();
                    }
                }
            }
            else
            {
                if (LigacaoMY.State == System.Data.ConnectionState.Open)
                {
                    ExecuteComParametro("select " + NomeIdentificador(campodescricao, _tipoServer) + " from " + NomeIdentificador(tabela, _tipoServer) + " where " + NomeIdentificador(campoPesquisa, _tipoServer) + " = @valor", "@valor", valor.Trim());
                    foreach (System.Data.DataRow row in _DataTable.Rows)
                    {
                        retorno = row[campodescricao].ToString();
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Runs caller-supplied SQL through Execute and returns the text of column Campo from the
        /// last row. It returns null when the connection is not open or no row comes back. The
        /// result, when present, is a string typed as object.
        /// </summary>
        public object GetDescricaoX(string SQL,string Campo)
        {
            object retorno = null;
            if (_tipoServer == ServerType._SQLServer)
            {

                if (Ligacao.State == System.Data.ConnectionState.Open)
                {
                    Execute(SQL);
                    foreach (System.Data.DataRow row in _DataTable.Rows)
                    {
                        retorno = row[Campo].ToString();
                    }
                }
            }
            else
            {
                if (LigacaoMY.State == System.Data.ConnectionState.Open)
                {
                    Execute(SQL);
                    foreach (System.Data.DataRow row in _DataTable.Rows)
                    {
                        retorno = row[Campo].ToString();
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Lists the columns that belong to a unique index of the table, a primary key included,
        /// using SQL Server catalog views. There is no DISTINCT, so a column in two unique indexes
        /// appears twice. A null table name is sent as "".
        /// </summary>
        public List<string> GetChavesTabela(string nomeTabela_)
        {
            List<string> chaves = new List<string>();
            DataTable result =ExecuteComParametro("SELECT col.name FROM  sys.objects AS obj INNER JOIN sys.columns AS col ON col.object_id = obj.object_id INNER JOIN sys.index_columns AS idx_cols ON idx_cols.column_id = col.column_id AND idx_cols.object_id = col.object_id INNER JOIN sys.indexes AS idx ON idx_cols.index_id = idx.index_id AND idx.object_id = col.object_id WHERE (obj.name = @nomeTabela) AND (idx.is_unique = 1)", "@nomeTabela", nomeTabela_ ?? "");
            for (int i = 0; i < result.Rows.Count; i++)
            {
                chaves.Add(result.Rows[i]["name"].ToString().Trim());
            }
            return chaves;
        }

        /// <summary>
        /// The reader from the last ExecuteDataReader on SQL Server, valid until FecharDataReader.
        /// </summary>
        public System.Data.SqlClient.SqlDataReader GetDataReader
        {
            get
            {
                return _DataReader;
            }
        }
        /// <summary>
        /// The reader from the last ExecuteDataReader on MySQL, valid until FecharDataReader.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader GetMYDataReader
        {
            get
            {
                return _DataReaderMY;
            }
        }
        /// <summary>
        /// The table last made by Execute or ExecuteComParametro, or by the lookups that call them.
        /// It is null before any of these has run.
        /// </summary>
        public System.Data.DataTable GetDataTable
        {
            get
            {
                return _DataTable;
            }
        }
        public int GetErrorNumber
        {
            get
            {
                return _NumeroErro;
            }
        }
        /// <summary>
        /// Execute, ExecuteComParametro, ExecuteDataReader, Execute2 and ExecuteUpdate clear this
        /// message. conectar, desconectar, FecharDataReader and GetAdapter only set it on failure,
        /// so after them a message may be left over from an earlier call.
        /// </summary>
        public string GetErrorDescription
        {
            get
            {
                return _MensagemErro;
            }
        }
        /// <summary>
        /// Reads the state of the current type's shared connection. If that connection was never
        /// created, the State access throws to the caller.
        /// </summary>
        public bool GetEstado()
        {
            if (_tipoServer == ServerType._SQLServer)
            {
                if (Ligacao.State == System.Data.ConnectionState.Open)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (LigacaoMY.State == System.Data.ConnectionState.Open)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            
        }
        /// <summary>
        /// True once any query has run on this object. It does not say whether the last one
        /// succeeded.
        /// </summary>
        public bool GetCompleteCommand
        {
            get
            {
                return _ComandoExecutado;
            }
        }

        /// <summary>
        /// Returns null when _tipoServer is neither known value.
        /// </summary>
        public System.Data.DataTable GetTabelas()
        {
            System.Data.DataTable tb = null;
            if (_tipoServer == ServerType._MYSQL)
            {
                tb = Execute("show tables");
                // The SHOW TABLES column is named after the database, so it is renamed to give
                // callers the same column name "tabela" on both servers.
                tb.Columns[0].ColumnName = "tabela";
            }
            else
                if (_tipoServer == ServerType._SQLServer)
            {
                // Objects with xtype 'U' in sysobjects are user tables.
                tb = Execute("select name as tabela from sysobjects where xtype='U' order by name");
                tb.Columns[0].ColumnName = "tabela";
            }
            return tb;
        }
       
        //valores default caso não tenham sido inseridos valores nas celulas
        public DataRow RemoverNulos(DataRow valor_)
        {

            // Fills empty cells of a non-autoincrement column with MetodoGerais.BuscarDefault for
            // that column's type. DBNull.Value's text is "", so database nulls count as empty, as
            // does an empty string. The row is changed in place and returned.
            for (int i = 0; i < valor_.ItemArray.Length; i++)
            {
                if (valor_.Table.Columns[i].AutoIncrement==false)
                    if ((valor_[i] == null || valor_[i].ToString() == ""))
                        valor_[i] = MetodoGerais.BuscarDefault(valor_.Table.Columns[i].DataType);
            }
            return valor_;
        }

        //valores default caso não tenham sido inseridos valores nas celulas
        public  void RemoverNulos( ref DataTable valor_)
        {
            // Applies the single-row overload to every row of the table.
            for (int i = 0; i < valor_.Rows.Count; i++)
            {
                RemoverNulos(valor_.Rows[i]);
            }
        }
        
        public void RemoverNulos(ref DataTable valor_, int rowActivo_)
        {
            // Works on one row by index. Unlike the single-row overload, it tests only for null,
            // not for empty text.
            for (int i = 0; i < valor_.Columns.Count; i++)
            {
                if (valor_.Columns[i].AutoIncrement == false)
                    if (valor_.Rows[rowActivo_][i] == null)
                        valor_.Rows[rowActivo_][i] = MetodoGerais.BuscarDefault(valor_.Columns[i].DataType);
            }
        }
    }
    /// <summary>
    /// Holds one query's rows in memory with a zero-based cursor over them, in the manner of a
    /// classic recordset. Changes made through Fields, AddNew and SaveRow stay in _DataTable until
    /// Update sends them back through the adapter.
    /// </summary>
    public class RecordSet
    {
        /// <summary>
        /// The constructors replace these initial objects. The MySQL constructor sets _Adapter to
        /// null, and GetSQLCommand and Update use that null to pick the provider.
        /// </summary>
        public System.Data.SqlClient.SqlDataAdapter _Adapter = new System.Data.SqlClient.SqlDataAdapter();
        public System.Data.SqlClient.SqlCommand _SqlCommand = new System.Data.SqlClient.SqlCommand();

        public  MySql.Data.MySqlClient.MySqlDataAdapter _AdapterMY = new MySql.Data.MySqlClient.MySqlDataAdapter();
        public MySql.Data.MySqlClient.MySqlCommand _SqlCommandMY = new MySql.Data.MySqlClient.MySqlCommand();
        
        public System.Data.DataTable _DataTable = new System.Data.DataTable();

        /// <summary>
        /// Counted once in the constructor. Rows added later through SaveRow do not change it, so
        /// navigation ignores them.
        /// </summary>
        public int rows;
        public int AbsolutePosition;
        /// <summary>
        /// The constructors do not set this, so it stays false, even for an empty result, until a
        /// Move call runs ValidarEOF.
        /// </summary>
        public bool EOF;


        /// <summary>
        /// Fill runs here, so a failed query throws out of the constructor, and Execute2 records
        /// it.
        /// </summary>
        public RecordSet(System.Data.SqlClient.SqlDataAdapter Adapter_, System.Data.SqlClient.SqlCommand sqlCommand_)
        {
            _Adapter = Adapter_;
            _SqlCommand = sqlCommand_;
            // The builder is created before Fill but generates its commands afterwards, from
            // the schema of the select. Only the commands' errors are kept here.
            System.Data.SqlClient.SqlCommandBuilder cb = new System.Data.SqlClient.SqlCommandBuilder(Adapter_);
            _Adapter.Fill(_DataTable);
            rows = _DataTable.Rows.Count;
            AbsolutePosition = 0;
            try
            {
                // If building a command throws, for example GetUpdateCommand on a select without a
                // key column, the exception is dropped. InsertCommand may already be set, and the
                // rows can still be read.
                _Adapter.InsertCommand = cb.GetInsertCommand();
                _Adapter.UpdateCommand = cb.GetUpdateCommand();
            }
            catch (System.Exception)
            {
            }
        }
        /// <summary>
        /// Same steps as the SQL Server constructor, on the MySQL adapter and builder.
        /// </summary>
        public RecordSet(MySql.Data.MySqlClient.MySqlDataAdapter Adapter_, MySql.Data.MySqlClient.MySqlCommand sqlCommand_)
        {
            _AdapterMY = Adapter_;
            // Null marks this record as MySQL for GetSQLCommand and Update.
            _Adapter = null;
            _SqlCommandMY = sqlCommand_;
            MySql.Data.MySqlClient.MySqlCommandBuilder cb = new MySql.Data.MySqlClient.MySqlCommandBuilder(Adapter_);
            _AdapterMY.Fill(_DataTable);
            rows = _DataTable.Rows.Count;
            AbsolutePosition = 0;

            try
            {
                _AdapterMY.InsertCommand = cb.GetInsertCommand();
                _AdapterMY.UpdateCommand = cb.GetUpdateCommand();
            }
            catch (System.Exception)
            {
            }
        }

        public void MoveFirst()
        {
            AbsolutePosition = 0;
            ValidarEOF();
        }
        /// <summary>
        /// With no rows the position becomes -1, and ValidarEOF then sets EOF because rows is 0.
        /// </summary>
        public void MoveLast()
        {
            AbsolutePosition = rows - 1;
            ValidarEOF();
        }
        /// <summary>
        /// Clamps at 0, so moving back from the first row stays there. EOF ends up true only when
        /// the table is empty.
        /// </summary>
        public void MovePrevious()
        {
            AbsolutePosition-=1;
            if (AbsolutePosition < 0)
            {
                AbsolutePosition = 0;
            }

            ValidarEOF();
        }
        public void MoveNext()
        {
            
            // The position is clamped at the last row, so repeated MoveNext calls stay there.
            // EOF is taken before the clamp, so it turns true on the move past the last row.
            AbsolutePosition += 1;
            ValidarEOF();
            if (AbsolutePosition == rows)
            {
                AbsolutePosition = rows-1;
            }
        }
        public void ValidarEOF()
        {
            // EOF means the cursor has moved past the last row, or that the table is empty.
            // For example, with 3 rows EOF turns true on the MoveNext from position 2.
            if (AbsolutePosition >= rows || rows == 0)
            {
                EOF = true;
            }
            else
            {
                EOF = false;
            }
        }
        /// <summary>
        /// Returns the record's own table, not a copy, so edits made to it are what Update sends.
        /// </summary>
        public System.Data.DataTable datasource()
        {
            return _DataTable;
        }
        public System.Data.DataRowCollection Rows()
        {
            return _DataTable.Rows;
        }
        public System.Data.DataColumnCollection Columns()
        {
            return _DataTable.Columns;
        }
        /// <summary>
        /// The command text of whichever provider's command built this record.
        /// </summary>
        public string GetSQLCommand()
        {
            if (_Adapter != null)
                return _SqlCommand.CommandText;
            else
                return _SqlCommandMY.CommandText;
        }
       
        /// <summary>
        /// Reads the cursor row. With an empty table, Rows[0] or Rows[-1] throws.
        /// </summary>
        public object Fields(string campo_)
        {
            return _DataTable.Rows[AbsolutePosition][campo_];
        }
        public object Fields(int index_)
        {
            return _DataTable.Rows[AbsolutePosition][index_];
        }

        /// <summary>
        /// Changes the cell in memory and marks the row Modified. The database sees it only after
        /// Update.
        /// </summary>
        public void Fields(string campo_, object valor_)
        {
            _DataTable.Rows[AbsolutePosition][campo_] = valor_;
        }
        public void Fields(int index_, object valor_)
        {
            _DataTable.Rows[AbsolutePosition][index_] = valor_;
        }
        /// <summary>
        /// Ignores the cursor: x_index_ is the row and y_index_ the column.
        /// </summary>
        public object Fields(int x_index_, int y_index_)
        {
            return _DataTable.Rows[x_index_][y_index_];
        }

        /// <summary>
        /// Sends added and modified rows through the adapter the constructor prepared and returns
        /// the number of rows affected.
        /// </summary>
        public int Update()
        {
            if (_Adapter!=null)
                return _Adapter.Update(_DataTable);
            else
                return _AdapterMY.Update(_DataTable);
        }
        /// <summary>
        /// The new row has the table's columns but is not in the table until SaveRow adds it.
        /// </summary>
        public System.Data.DataRow AddNew()
        {
            return _DataTable.NewRow();
        }
        /// <summary>
        /// Adds the row with state Added, so the next Update inserts it. rows is not updated, so
        /// the cursor does not reach it.
        /// </summary>
        public void SaveRow(System.Data.DataRow row_)
        {
            _DataTable.Rows.Add(row_);
        }
    }
}
