/*
 * Groups table synchronisations that share an origin and a destination connection, and runs them
 * in sequence. AdicionarSincronizacao builds each Sincronizacao. Before that, it can create a
 * missing destination table from the origin's definition, and it can load the destination's
 * primary key columns as keys. Sincronizar checks both connections and then walks the list in
 * insertion order, raising progress and status events. It validates each entry before running it.
 * _sincActual is shared state: the loop sets it, and ReportaProgresso and Validacoes read it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;

namespace Belsavo
{
    class GrupoDeSincs
    {
        /// <summary>
        /// Group origin connection: it is the default source for new synchronisations, the side
        /// whose table definition is copied, and the server named in progress reports.
        /// </summary>
        private IxnorenSQL _origem;
        private IxnorenSQL _destino;
        /// <summary>
        /// Set only inside the Sincronizar loop, so ReportaProgresso and Validacoes need a
        /// Sincronizar pass to have assigned it first.
        /// </summary>
        public Sincronizacao _sincActual;
        /// <summary>
        /// Holds Sincronizacao objects in the order they were added, which is both the run order
        /// and the numbering in progress reports.
        /// </summary>
        private ArrayList _sincs = new ArrayList();
        
        private String _NomeSincronismo;



        #region defines de Delegates;
        public delegate void Ev_EstadoSincronismo(object sender,string nomeSinc_, string descricao_);
        public delegate void Ev_sincConcluida(object sender);//quando terminar todos os sinc pedidos.. termina
        public delegate void Ev_sincInicializada(object sender);//quando começar a sincronizar
        public delegate void Ev_GeralProgressoMudado(object sender, int actual_, int Total_, string origem_, string destino_, string nomeServerO_, string nomeServerD_);//para controlar a barra
        #endregion delegates

        public event Ev_sincInicializada _evSincronizacaoInicializada;
        public event Ev_sincConcluida _evSincronizacaoConcluida;
        public event Ev_GeralProgressoMudado _evProgressoMudadoGeral;
        public event Ev_EstadoSincronismo _evEstadoSincronismo;

        /// <summary>
        /// Read only when a synchronisation is added, so changing it affects later additions and
        /// not those already in the list.
        /// </summary>
        private bool _ChavesAutomaticas = true;



        #region Setters e Getters

        /// <summary>
        /// Takes both connections from the application's global SQL object, which must already
        /// exist.
        /// </summary>
        public GrupoDeSincs()
        {
            _origem = Aplicacao._me._SQL._ligacao1;
            _destino = Aplicacao._me._SQL._ligacao2;
        }
        public GrupoDeSincs(IxnorenSQL origem_, IxnorenSQL destino_)
        {
            _origem = origem_;
            _destino = destino_;
        }

        public void SetOrigem(IxnorenSQL origem_)
        {
            _origem = origem_;
        }

        public void SetDestino(IxnorenSQL destino_)
        {
            _destino = destino_;
        }

        public IxnorenSQL GetOrigem()
        {
            return _origem;
        }

        public IxnorenSQL GetDestino()
        {
            return _destino;
        }

        public void SetChavesAuto(Boolean valor_)
        {
            _ChavesAutomaticas = valor_;
        }
        /// <summary>
        /// The argument is ignored; the current flag is returned.
        /// </summary>
        public Boolean GetChavesAuto(Boolean valor_)
        {
            return _ChavesAutomaticas;
        }

        public void SetNome(string valor_)
        {
            _NomeSincronismo = valor_;
        }

        public string GetNome()
        {
            return _NomeSincronismo;
        }

        public Sincronizacao GetSincroAtiva()
        {
            return _sincActual;
        }

        public int Count()
        {
            return _sincs.Count;
        }

        #endregion Setters e Getters


        /// <returns>Sincronizacao associada</returns>
        public Sincronizacao AdicionarSincronizacao(String tabelaOrigem_, String tabelaDestino_ = "", IxnorenSQL ligacaoOrigem_ = null, IxnorenSQL ligacaoDestino_ = null)
        {
            // Builds a synchronisation, may create the destination table, optionally loads its
            // keys, and appends it to the list.
            Sincronizacao tojuntar;
            // An empty destination name reuses the origin name, so
            // AdicionarSincronizacao("clientes") syncs "clientes" to "clientes" and triggers the
            // table check below.
            if (tabelaDestino_ == "")
            {
                tabelaDestino_ = tabelaOrigem_;
            }
            // The check ignores case and surrounding spaces. It runs on the group's own
            // connections even when other connections are passed in.
            if (tabelaOrigem_.Trim().ToLower() == tabelaDestino_.Trim().ToLower()) //se ambas as tabelas tiverem o mesmo nome faz-se uma validacao.
            {
                ValidarTabelaDestino(tabelaDestino_.Trim());
            }

            // When a source connection is given, the passed pair is used; otherwise the group's
            // pair is used.
            if (ligacaoOrigem_ != null && tabelaDestino_ != null)
            {
                tojuntar = new Sincronizacao(ligacaoOrigem_, ligacaoDestino_, tabelaOrigem_.Trim(), tabelaDestino_.Trim(), this);
            }
            else
            {
                tojuntar = new Sincronizacao(_origem, _destino, tabelaOrigem_.Trim(), tabelaDestino_.Trim(), this);
            }
            // Keys are read from the destination at add time. A table with no primary key gets no
            // keys and is later rejected by Validacoes.
            if (_ChavesAutomaticas)
            {
                AddChavesAuto(tojuntar, tabelaDestino_.Trim());
            }
            _sincs.Add(tojuntar);

            return tojuntar;
        }

        /// <summary>
        /// Applies only to synchronisations already added; ones added afterwards keep their own
        /// setting. The two methods below behave the same way.
        /// </summary>
        public void SetCopiaNovos(Boolean valor_)
        {
            for (int i = 0; i < _sincs.Count; i++)
            {
                Sincronizacao sinc = (Sincronizacao)_sincs[i];
                sinc.SetCopiaNovos(valor_);
            }
        }

        public void SetActualizaExistentes(Boolean valor_)
        {
            for (int i = 0; i < _sincs.Count; i++)
            {
                Sincronizacao sinc = (Sincronizacao)_sincs[i];
                sinc.SetActualizaExistentes(valor_);
            }
        }

        public void SetLimpaPreviamente(Boolean valor_)
        {
            for (int i = 0; i < _sincs.Count; i++)
            {
                Sincronizacao sinc = (Sincronizacao)_sincs[i];
                sinc.SetLimpaPreviamente(valor_);
            }
        }
        /// <returns>retorna true quando ocorreu um erro</returns>
        public Boolean Sincronizar()
        {
            // True means at least one failure: a dead connection, a rejected table or an
            // exception.
            Boolean erro = false;

            // The start event fires before the connection checks. An early return below therefore
            // leaves listeners with a start but no completion event.
            if (_evSincronizacaoInicializada != null)
            {
                _evSincronizacaoInicializada(this);
            }

            // A failed connection on either side returns at once. Nothing runs and the completion
            // event is not raised.
            if (!_origem.GetEstado())
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "Não foi possivel estabelecer ligação com a origem");
                erro=true;
                return erro;
            }
            if (!_destino.GetEstado())
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "Não foi possivel estabelecer ligação com a destino");
                erro = true;
                return erro;
            }

            try
            {

                // A failed validation only marks the error and moves on to the next entry. An
                // exception, by contrast, ends the loop, and the remaining entries are not run.
                for (int i = 0; i < _sincs.Count; i++)//todas as sincronizações
                {
                    _sincActual = (Sincronizacao)_sincs[i];//escolher sincronizacao

                    // Progress is reported before validation, so rejected entries are still
                    // counted in the bar.
                    ReportaProgresso();//reporta o sincro actual, numero de sinc actual e total de sincs

                    if (Validacoes())
                    {
                        _sincActual.Sincronizar();
                    }
                    else
                    {
                        erro = true;
                    }
                }
                // The final message depends only on whether any entry was rejected, since
                // exceptions go to the catch block instead.
                if (!erro)
                {
                    _evEstadoSincronismo(this, _NomeSincronismo, "Sincronismo finalizado com sucesso.");
                }
                else 
                {
                        _evEstadoSincronismo(this, _NomeSincronismo, "Sincronismo finalizado mas com erro na tabela(s).");
                }
            }
            catch (Exception ex)
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "Ocorreu um erro no sincronismo." + ex.Message);
                erro = true;
            }

            // Reached after the loop or after a caught exception, but not after the early
            // connection returns.
            if (_evSincronizacaoConcluida != null)
            {
                _evSincronizacaoConcluida(this);
            }

            return erro;
        }

        public void ReportaProgresso()
        {
            // The position is the list index plus one, so the third of five entries reports 3 and
            // 5. The server labels always come from the group's connections, even when the entry
            // uses its own.
            sincActual_ProgressoMudadoGeral(this, (_sincs.IndexOf(_sincActual) + 1), _sincs.Count, _sincActual.GetTabelaOrigem(), _sincActual.GetTabelaDestino(), _origem._server + " - " + _origem._basedados, _destino._server + " - " + _destino._basedados);
        }


        /// <summary>
        /// Re-raises the general progress event with this group as sender, discarding sender_.
        /// </summary>
        private void sincActual_ProgressoMudadoGeral(Object sender_, int actual_, int Total_, String origem_, String destino_, String nomeServerO_, String nomeServerD_)
        {
            if (_evProgressoMudadoGeral != null)
            {
                _evProgressoMudadoGeral(this, actual_, Total_, origem_, destino_, nomeServerO_, nomeServerD_);
            }
        }

        /// <summary>valida a tabela de destino. Cria-a se for preciso.
        /// </summary>
        private void ValidarTabelaDestino(String nomeTabela_)
        {
            // The where 1=2 probe returns no rows. Any exception from it is taken to mean the
            // table does not exist.
            Boolean ExisteTabela;
            try
            {
                _destino.Execute("select * from " + nomeTabela_ + " where 1=2");
                ExisteTabela = true;
            }
            catch (Exception)
            {
                ExisteTabela = false;
            }
            if (!ExisteTabela)
            {
                // The definition is read from the origin and run on the destination. Only MySQL
                // and SQL Server origins are handled; other types leave the table absent.
                if (_origem._tipoServer == IxnorenSQL.ServerType._MYSQL)
                {
                    String query_createTable = MYSQLCreateTable(_origem, nomeTabela_);
                    // An empty string means no definition was obtained, so nothing is executed.
                    if (query_createTable != "")
                    {
                        _destino.Execute(query_createTable);
                    }
                }
                else if (_origem._tipoServer == IxnorenSQL.ServerType._SQLServer)
                {
                    String query_createTable;
                    // The text holds a CREATE TABLE, then the » marker, then an optional ALTER
                    // TABLE that adds the primary key. The two parts are executed separately, and
                    // any exception is caught and ignored.
                    try
                    {
                        //ir buscar o create table de origem
                        query_createTable = SQLSERVERCreateTable(_origem, nomeTabela_);
                        if (query_createTable != "")
                        {
                            _destino.Execute(query_createTable.Substring(0, query_createTable.IndexOf("»")));
                        }
                        if (query_createTable.IndexOf('»') != query_createTable.Length)
                        {
                            _destino.Execute(query_createTable.Substring(query_createTable.IndexOf("»") + 1));
                        }
                    }
                    catch (Exception)
                    {
                    } 
                }
            }
        }

        private void ValidarColunas(String nomeTabela_)
        {
            Boolean Diferente;
            // The where 1 = 2 filter fetches only the column schema of each side, with no data.
            DataTable tabela1 = _origem.Execute("select * from " + nomeTabela_ + " where 1 = 2 ");
            DataTable tabela2 = _destino.Execute("select * from " + nomeTabela_ + " where 1 = 2 ");
            if (tabela1.Columns.Count == tabela2.Columns.Count)
            {
                for (int c = 0; c < tabela1.Columns.Count; c++)
                {
                    Diferente = true;
                    for (int c2 = 0; c2 < tabela2.Columns.Count; c2++)
                    {
                        if (tabela1.Columns[c].ColumnName.Trim().ToLower() == tabela2.Columns[c].ColumnName.Trim().ToLower())
                        {
                            Diferente = false;
                            break;
                        }
                    }
                    if (Diferente)
                    {
                    }
                }
            }
        }

        private String SQLSERVERCreateTable(IxnorenSQL ligacao_, String tabela_)
        {

            // Returns an empty string when the table is not found, and the replacements below keep
            // it empty.
            String ret = "";
            // Builds, for the named user table, "create table name (" plus one "  col type [size]
            // [IDENTITY(seed,incr)] [NOT ]NULL ," per column, then ")". When a primary key exists,
            // "ALTER TABLE name ADD CONSTRAINT k PRIMARY KEY (cols)" is appended. The table name
            // has its quotes doubled.
            string QUERY = "select  'create table ' + so.name + ' (' + o.list + ')' + CASE WHEN tc.Constraint_Name IS NULL THEN '' ELSE 'ALTER TABLE ' + so.Name + ' ADD CONSTRAINT ' + tc.Constraint_Name  + ' PRIMARY KEY ' + ' (' + LEFT(j.List, Len(j.List)-1) + ')' END  as RETORNO  from    sysobjects so  cross apply      (SELECT  '  '+column_name+' ' +  data_type + case data_type  when 'sql_variant' then ''  when 'text' then ''  when 'decimal' then '(' + cast(numeric_precision as varchar) + ', ' + cast(numeric_scale as varchar) + ')'  else coalesce('('+case when character_maximum_length = -1 then 'MAX' else cast(character_maximum_length as varchar) end +')','') end + ' ' +  case when exists (  select id from syscolumns  WHERE object_name(ID) = so.Name  and name=column_name  and columnproperty(id,name,'IsIdentity') = 1  ) then  'IDENTITY(' +  cast(ident_seed(so.name) as varchar) + ',' +  cast(ident_incr(so.name) as varchar) + ')'  Else ''  end + ' ' +  (case when IS_NULLABLE = 'No' then 'NOT ' else '' end ) + 'NULL ' +  ','  from information_schema.columns where table_name = so.name  order by ordinal_position  FOR XML PATH('')) o (list)  Left Join      information_schema.table_constraints tc  on  tc.Table_name               = so.Name  AND tc.Constraint_Type  = 'PRIMARY KEY'  cross apply      (select '' + Column_Name + ', '  FROM       information_schema.key_column_usage kcu  WHERE kcu.Constraint_Name = tc.Constraint_Name  Order By  ORDINAL_POSITION  FOR XML PATH('')) j (list)  where   xtype = 'U'  AND name        NOT IN ('dtproperties') and so.name = '" + (tabela_ ?? "").Replace("'", "''") + "'";
            DataTable dt = ligacao_.Execute(QUERY);
            if (dt.Rows.Count > 0)
            {
                ret = dt.Rows[0]["retorno"].ToString();
            }
            // Rewrites the text for the destination: numeric gets a fixed (16,6) precision, image
            // becomes BLOB, and a few named char columns become text.
            ret = ret.Replace("numeric", "numeric (16,6)");
            ret = ret.Replace("image(", "BLOB(");
            // Every column ends with a comma, so the list closes with ",)". Example: "create table
            // t (  a int  NOT NULL ,)ALTER TABLE t ..." becomes "create table t (  a int  NOT NULL
            // )»ALTER TABLE t ...", and » is where ValidarTabelaDestino splits the two statements.
            ret = ret.Replace(",)ALTER", ")»ALTER");
            // Without a primary key, the text just ends in ")»", which leaves an empty second
            // part.
            ret = ret.Replace(",)", ")»");
            ret = ret.Replace(" obs_exp char(400) ", " obs_exp text ");
            // Identity columns seeded and incremented by 1 lose the IDENTITY clause.
            ret = ret.Replace(" IDENTITY(1,1) ", " ");
            ret = ret.Replace(" mensagem char(1000) ", " mensagem text ");
            ret = ret.Replace(" observacoes char(1000) ", " observacoes text ");
            return ret;
        }

        private String MYSQLCreateTable(IxnorenSQL ligacao_ , String tabela_)
        {
            String retorno = "";
            // The table name is placed into the statement as given.
            String QUERY = "SHOW CREATE TABLE " + tabela_;
            DataTable dt = ligacao_.Execute(QUERY);
            if (dt.Rows.Count > 0)
            {
                // SHOW CREATE TABLE returns the definition in its "Create Table" column.
                retorno = dt.Rows[0]["Create Table"].ToString();
            }
            // Backticks and line breaks are removed and int(11) becomes int, so the MySQL text can
            // run on the destination.
            retorno = retorno.Replace("`", "").Replace("int(11)", "int").Replace("\n", "");
            // This keeps the text up to the first "))", where the key list closes the column list,
            // and drops the table options after it. If "))" is absent, the result is an empty
            // string and no CREATE is run.
            int fim_ = retorno.IndexOf("))");
            retorno = fim_ < 0 ? "" : retorno.Substring(0, fim_ + 2); //talvez dê erro se tiver charset
            return retorno;
        }

        private void AddChavesAuto(Sincronizacao sincro_, String tabela_)
        {
            DataTable tabeladachaves;
            // The keys are read on the synchronisation's own destination, which may be a
            // connection passed to AdicionarSincronizacao.
            IxnorenSQL destino_ = sincro_.GetLigacaoDestino();
            if (destino_._tipoServer == IxnorenSQL.ServerType._SQLServer)
            {
                // Key columns come back in key order, so a composite key is added to the
                // synchronisation in the same sequence. The table name has its quotes doubled.
                tabeladachaves = destino_.Execute("SELECT KU.table_name as tablename,column_name as chave FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS AS TC INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KU ON TC.CONSTRAINT_TYPE = 'PRIMARY KEY' AND TC.CONSTRAINT_NAME = KU.CONSTRAINT_NAME and ku.table_name='" + (tabela_ ?? "").Replace("'", "''") + "' ORDER BY KU.TABLE_NAME, KU.ORDINAL_POSITION;");
                if (tabeladachaves.Rows.Count > 0)
                {
                    for (int i = 0; i < tabeladachaves.Rows.Count; i++)
                    {
                        // One key is added per row. With no rows the synchronisation has no keys.
                        sincro_.AdicionarChave(tabeladachaves.Rows[i]["chave"].ToString().Trim());
                    }

                }
            }
            else if (destino_._tipoServer == IxnorenSQL.ServerType._MYSQL)
            {
                // SHOW KEYS returns one row per column of the primary key, in its declared
                // sequence, and each of those columns is added as a key.
                tabeladachaves = destino_.Execute("SHOW KEYS FROM " + tabela_ + " WHERE Key_name = 'PRIMARY'");
                if (tabeladachaves.Rows.Count > 0)
                {
                    for (int i = 0; i < tabeladachaves.Rows.Count; i++)
                    {
                        sincro_.AdicionarChave(tabeladachaves.Rows[i]["Column_name"].ToString().Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Checks the current entry in this order: both table names filled, at least one key, at
        /// least one column. Only the first failing check raises its message, and it returns false.
        /// </summary>
        private Boolean Validacoes()
        {
            Boolean retorno = true;
            if (_sincActual.GetTabelaDestino().Trim() == "" || _sincActual.GetTabelaOrigem().Trim() == "")
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "A tabela de origem (" + _sincActual.GetTabelaOrigem().Trim() + ") ou a de destino (" + _sincActual.GetTabelaDestino().Trim() + ")  não está preenchida.");
                return false;
            }
            // Keys normally come from AddChavesAuto, so a table without a primary key fails here
            // when automatic keys are on.
            if (_sincActual.GetNumeroChaves() == 0)
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "A tabela de origem " + _sincActual.GetTabelaOrigem().Trim() + " não pode ser sincronizada porque não tem chaves primárias.");
                return false;
            }
            // Zero means the synchronisation holds no column mapping between the two tables.
            if (_sincActual.GetColunas() == 0)
            {
                _evEstadoSincronismo(this, _NomeSincronismo, "A tabela de origem (" + _sincActual.GetTabelaOrigem().Trim() + ") e a de destino (" + _sincActual.GetTabelaDestino().Trim() + ")  não relação de colunas.");
             return false;
            }
         



            return retorno;
        }
    }
}
