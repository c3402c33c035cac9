/*
 * Copies rows from a table on one database connection into a table on another, matching the rows
 * by chosen destination key columns. Setting either table reads its column names with an empty
 * query and rebuilds a map that pairs columns with equal names. Callers then add keys, criteria,
 * fixed values and identity columns, each checked against the destination columns. Sincronizar
 * reads the source and can first delete from the destination. For each source row it finds or
 * creates a destination row, copies the mapped columns, fills identities and fixed values, and
 * writes the changes back through a data adapter. Events report the start, progress, each synced
 * row and an empty table name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using MySql.Data.MySqlClient;

namespace Belsavo
{
    class Sincronizacao
    {
		#region Eventos do métodos
		public delegate void Ev_sincConcluida(object sender);
		public delegate void Ev_sincErroRegisto(object sender, double numero_, string descricao_);
		public delegate void Ev_sincInicializada(object sender);
		/// <summary>
		/// Progress passes a percentage, the 1-based position of the row and the total number of
		/// source rows.
		/// </summary>
		public delegate void Ev_sincProgressoMudado(object sender, double valor_, int posicao_, int total_);
		public delegate void Ev_sincRegistoSinc(object sender, System.Data.DataRow origem_, System.Data.DataRow destino_);
		public delegate void Ev_sincSelInicialConcluida(object sender);
		public delegate void Ev_sincTDesInvalida(object sender, string tabelaDestino_);
		public delegate void Ev_sincTOriInvalida(object sender, string tabelaOrigem_);

		public event Ev_sincInicializada _evSincronizacaoInicializada;
		public event Ev_sincConcluida _evSincronizacaoConcluida;
		public event Ev_sincTOriInvalida _evTabelaOrigemInvalida;
		public event Ev_sincTDesInvalida _evTabelaDestinoInvalida;
	    public event Ev_sincProgressoMudado _evProgressoMudado;
		/// <summary>
		/// Raised for each copied row, with the source row and the destination row after
		/// identities, fixed values and null removal.
		/// </summary>
		public event Ev_sincRegistoSinc _evRegistoSincronizado;
		public event Ev_sincErroRegisto _evErroDeRegisto;
		public event Ev_sincSelInicialConcluida _evSeleccaoInicialConcluida;
		#endregion

		#region Variáveis Internas
		/// <summary>
		/// The default constructor takes both connections from the application-wide connection
		/// object.
		/// </summary>
		private IxnorenSQL _ligacaoOrigem;
		private IxnorenSQL _ligacaoDestino;
		private string _xTabelaO = "";
		private string _xTabelaD = "";
		private string _xFiltro = "";
		private bool _validarTiposDados = false;

		/// <summary>
		/// Sorted column names of the source table, filled by MudaTabelaOrigem and used only to
		/// check manual column pairs.
		/// </summary>
		private ArrayList _xCols_O = new ArrayList();
		/// <summary>
		/// Sorted column names of the destination table. Keys, identities, fixed values, criteria
		/// and column pairs are all checked against this list.
		/// </summary>
		private ArrayList _xCols_D = new ArrayList();
		/// <summary>
		/// Destination key column names. They build the match filter and the PrimaryKey of the
		/// in-memory destination copy.
		/// </summary>
		private ArrayList _xChaves = new ArrayList();
		private ArrayList _xIdentitis = new ArrayList();
		/// <summary>
		/// Column map keyed by destination column, with the source column as value. For automatic
		/// pairs both names are equal, so the key order does not matter there.
		/// </summary>
		private Dictionary<string, string> _xColunas = new Dictionary<string, string>();
		/// <summary>
		/// Criteria keyed by destination column, with a comparison operator as the value.
		/// </summary>
		private Dictionary<string, string> _xCriterios = new Dictionary<string, string>();
		/// <summary>
		/// Fixed text values keyed by destination column. They overwrite whatever the copy put in
		/// those columns.
		/// </summary>
		private Dictionary<string, string> _xFixos = new Dictionary<string, string>();

		private double _xTmpProgress = 0.0;
		/// <summary>
		/// Number of source rows in the current run, used as the progress denominator.
		/// </summary>
		private int _xRegistos = 0;
		/// <summary>
		/// Both constructors set this to true, so new rows are copied unless a caller turns it off.
		/// </summary>
		private bool _xCopiaNovos = false;
		private bool _xActualizaExistentes = true;
		private bool _validaRemovidos = false;
		private bool _xLimpaPreviamenteODestino = false;
		/// <summary>
		/// Appended directly after the table name in the Delete statement with no space between
		/// them, so it must supply its own leading space and WHERE.
		/// </summary>
		private string _xFiltroParaApagar = "";

		#endregion

		#region métodos Construtores
		public Sincronizacao()
		{ 
			_xTmpProgress = 0.0;
			_xRegistos = 0;
			_xCopiaNovos = true;
			_xActualizaExistentes = true;
			_xLimpaPreviamenteODestino = false;
			_xFiltroParaApagar = "";
			_validarTiposDados = false;
			_ligacaoOrigem = Aplicacao._me._SQL._ligacao1;
			_ligacaoDestino = Aplicacao._me._SQL._ligacao2;		
		}

		/// <summary>
		/// The connections are assigned before the tables because setting a table queries its
		/// connection for the column list.
		/// </summary>
		public Sincronizacao(
			IxnorenSQL origem_, 
			IxnorenSQL destino_, 
			string tabelaOrigem_, 
			string tabelaDestino_, 
			GrupoDeSincs Grupo_)
		{
			_xTmpProgress = 0.0;
			_xRegistos = 0;
			_xCopiaNovos = true;
			_xActualizaExistentes = true;
			_xLimpaPreviamenteODestino = false;
			_xFiltroParaApagar = "";
			_validarTiposDados = false;
			_ligacaoOrigem = origem_;
			_ligacaoDestino = destino_;
			SetTabelaOrigem(tabelaOrigem_);
			// Setting the source first does not pair any columns yet, because ComparaColunas does
			// nothing while the destination name is empty. Setting the destination then builds the
			// map.
			SetTabelaDestino(tabelaDestino_);
			_Grupo = Grupo_;
		}
		#endregion
		
		#region métodos Internos
			#region Propriedades Getter e Setter
			private GrupoDeSincs _Grupo;
			public string GetNomeGrupoSinc() { return _Grupo.GetNome(); }
			public GrupoDeSincs GetGrupoSinc() { return _Grupo; }

			public void SetCopiaNovos(bool CopiaNovos_) { _xCopiaNovos = CopiaNovos_; }
			public bool GetCopiaNovos() { return _xCopiaNovos; }

			public void SetActualizaExistentes(bool ActualizaExistentes_) { _xActualizaExistentes = ActualizaExistentes_; }
			public bool GetActualizaExistentes() { return _xActualizaExistentes; }

			public void SetLimpaPreviamente(bool LimpaPreviamenteODestino_) { _xLimpaPreviamenteODestino = LimpaPreviamenteODestino_; }
			public bool GetLimpaPreviamente() { return _xLimpaPreviamenteODestino; }

			public void SetValidaRemovidos(bool validaRemovidos_) { _validaRemovidos = validaRemovidos_; }
			public bool GetValidaRemovidos() { return _validaRemovidos; }

			public void SetLimpaPreviamenteFiltro(string FiltroParaApagar_) { _xFiltroParaApagar = FiltroParaApagar_; }
			public string GetLimpaPreviamenteFiltro() { return _xFiltroParaApagar; }

			public void SetFiltroNaOrigem(string filtro_) { _xFiltro = filtro_; }
			public string GetFiltroNaOrigem() { return _xFiltro; }

			public void SetLigacaoOrigem(IxnorenSQL origem_) { _ligacaoOrigem = origem_; }
			public IxnorenSQL GetLigacaoOrigem() { return _ligacaoOrigem; }

			public void SetLigacaoDestino(IxnorenSQL destino_) { _ligacaoDestino = destino_; }
			public IxnorenSQL GetLigacaoDestino() { return _ligacaoDestino; }

			public int GetColunas() { return _xColunas.Count; }

			#region adiciona campos com identity na base de dados e atribui valores fixos a um campo
			/// <summary>
			/// Accepts only a destination column that is not already listed, so the destination
			/// table must be set first. Each copied row gets the next number for this column, and
			/// it is also used when the column is a key in the match filter.
			/// </summary>
			public bool AdicinarIdentity(string colunaDestino_)
			{
				bool ret = false;
				if (!(_xIdentitis.Contains(colunaDestino_) || !_xCols_D.Contains(colunaDestino_)))
				{
					_xIdentitis.Add(colunaDestino_);
					ret = true;
				}
				return ret;
			}

			public bool RemoverIdentity(string colunaDestino_)
			{
				bool ret = false;
				int indice = _xIdentitis.IndexOf(colunaDestino_);
				if (indice >= 0)
				{
					_xIdentitis.RemoveAt(indice);
					ret = true;
				}
				return ret;
			}

			public void ClearIdentitys() { _xIdentitis.Clear(); }
			#endregion
			#region redefinir valor para um campo de destino, parecido com o AS, mas como valor fixo
			/// <summary>
			/// Uses the same rule as identities: the column must be in the destination and must not
			/// already have a fixed value. The value is written into every copied row after the
			/// column copy, and it is used as the key value when the column is a key.
			/// </summary>
			public bool AdicionarValorFixo(string colunaDestino_, string valor_)
			{
				bool ret = false;
				if (!(!_xCols_D.Contains(colunaDestino_) || _xFixos.ContainsKey(colunaDestino_)))
				{
					_xFixos.Add(colunaDestino_, valor_);
					ret = true;
				}
				return ret;
			}

			public void RemoverFixo(string colunaDeDestino_)
			{ _xFixos.Remove(colunaDeDestino_); }

			public void ClearValorFixo() { _xFixos.Clear(); }
			#endregion
			#region Tabela de origem
			public string GetTabelaOrigem() { return _xTabelaO; }
			public void SetTabelaOrigem(string valor_)
			{
				// Because of short-circuit evaluation, the schema query runs only when the trimmed
				// name differs from the current one. A failed query leaves the previous table and
				// column map unchanged.
				if (!(valor_.Trim() == _xTabelaO || !MudaTabelaOrigem(valor_.Trim())))
				{
					_xTabelaO = valor_.Trim(); 
					// The map is rebuilt without type checking here, whatever _validarTiposDados
					// holds, and any manual pairs are lost.
					ComparaColunas(false);
				}
			}

			private bool MudaTabelaOrigem(string nome_)
			{
				bool ret = false;
				try
				{
					// The false condition returns no rows but still carries the column schema. If
					// the query throws, the previous column list stays in place and the method
					// returns false.
					System.Data.DataTable tab = _ligacaoOrigem.Execute("select * from " + nome_ + " where 1 = 0");
					_xCols_O.Clear();
					for (int i = 0; i < tab.Columns.Count; i++)
					{
						_xCols_O.Add(tab.Columns[i].ColumnName);
					}
					_xCols_O.Sort();
					ret = true;
				}
				catch (Exception)
				{
					ret = false;
				}
				return ret;
			}

		#endregion
			#region Tabela de destino
			public string GetTabelaDestino() { return _xTabelaD; }
			public void SetTabelaDestino(string valor_)
			{
				if (!(valor_.Trim() == _xTabelaD || !MudaTabelaDestino(valor_.Trim())))
				{
					_xTabelaD = valor_.Trim();
					ComparaColunas(false);
				}				
			}

			private bool MudaTabelaDestino(string nome_)
			{
				bool ret = false;
				try
				{
					System.Data.DataTable tab = _ligacaoDestino.Execute("select * from " + nome_ + " where 1 = 0");
					_xCols_D.Clear();
					for (int i = 0; i < tab.Columns.Count; i++)
					{
						_xCols_D.Add(tab.Columns[i].ColumnName);
					}
					_xCols_D.Sort();
					ret = true;
				}
				catch (Exception)
				{
					ret = false;
				}
				return ret;
			}

			#region Colunas das tabelas
			/// <summary>
			/// Runs only when both table names are set, although the map is cleared as soon as the
			/// destination is set. Each source column is paired with the first destination column
			/// of exactly the same name. With type checking on, a source Id of Int32 and a
			/// destination Id of Int64 are left unpaired, while a Nome column that is String on
			/// both sides is kept.
			/// </summary>
			public void ComparaColunas(bool validarTiposDados_)
			{
				if (_xTabelaD != "")
				{
					_xColunas.Clear();
					if (!(_xTabelaO == "" || _xTabelaD == ""))
					{
						System.Data.DataTable tabO = _ligacaoOrigem.Execute("select * from " + _xTabelaO + " where 1 = 2");
						System.Data.DataTable tabD = _ligacaoDestino.Execute("select * from " + _xTabelaD + " where 1 = 2");

						for (int col_o = 0; col_o < tabO.Columns.Count; col_o++)
						{
							for (int col_d = 0; col_d < tabD.Columns.Count; col_d++)
							{
								if (tabO.Columns[col_o].ColumnName == tabD.Columns[col_d].ColumnName)
								{ if (validarTiposDados_) { if (tabO.Columns[col_o].DataType == tabD.Columns[col_d].DataType) { _xColunas.Add(tabO.Columns[col_o].ColumnName, tabD.Columns[col_d].ColumnName); break; } } else { _xColunas.Add(tabO.Columns[col_o].ColumnName, tabD.Columns[col_d].ColumnName); break; } }
							}
						}
					}
				}
			}

			public bool AdicionaRelacaoColunas(string colunaDeOrigem_, string colunaDeDestino_)
			{
				bool ret = false;
				// Returns false when the destination column is already paired. Automatic pairs use
				// the destination name as the key, so such a pair must be removed before it can be
				// replaced.
				if (_xCols_O.Contains(colunaDeOrigem_) && _xCols_D.Contains(colunaDeDestino_))
				{
					if (!_xColunas.ContainsKey(colunaDeDestino_))
					{
						_xColunas.Add(colunaDeDestino_, colunaDeOrigem_);
						ret = true;
					}
				}
				return ret;
			}

			public void RemoverRelacaoColuna(string colunaDeDestino_)
			{ _xColunas.Remove(colunaDeDestino_); }

			public void ClearRelacoesAdicionadas()
			{ ComparaColunas(_validarTiposDados); }

			public void ClearRelacoesALL()
			{ _xColunas.Clear(); }

			#endregion

			#region Camnpos chave da tabela de destino
			/// <summary>
			/// Every key must also have a column pair, because the filter builder looks the key up
			/// in _xColunas.
			/// </summary>
			public bool AdicionarChave(string colunaDeDestino_)
			{
				bool ret = false;
				if (!(_xChaves.Contains(colunaDeDestino_) || !_xCols_D.Contains(colunaDeDestino_)))
				{
					_xChaves.Add(colunaDeDestino_);
					ret = true;
				}
				return ret;
			}

			public bool RemoverChave(string colunaDeDestino_)
			{
				bool ret = false;
				int indice_ = _xChaves.IndexOf(colunaDeDestino_);
				if (indice_ >= 0)
				{
					_xChaves.RemoveAt(indice_);
					ret = true;
				}
				return ret;
			}

			public int GetNumeroChaves()
			{ return _xChaves.Count; }

			public void ClearChaves()
			{ _xChaves.Clear(); }

			/// <summary>
			/// Replaces the keys with the columns that INFORMATION_SCHEMA.KEY_COLUMN_USAGE lists
			/// for the destination table name. This view covers every constraint type it reports,
			/// and these names are not checked against _xCols_D.
			/// </summary>
			public void ClearChavesAdicionadas()
			{
				_xChaves.Clear();
				System.Data.DataTable chaves = _ligacaoDestino.Execute("select * from INFORMATION_SCHEMA.KEY_COLUMN_USAGE where  table_name = '" + _xTabelaD.Replace("'", "''") + "'");
				foreach (System.Data.DataRow ch in chaves.Rows)
				{ _xChaves.Add(ch["column_name"]); }                
			}
			#endregion

			#region Critério a aplicar na tabela de origem

			public bool AdicionarCriterio(string colunaDeDestino_, string operacao = "=")
			{
				bool ret = false;
				// The duplicate check uses IndiceDaChave, which compares trimmed names, so " Nome"
				// and "Nome" count as the same criterion.
				if (!(IndiceDaChave(_xCriterios, colunaDeDestino_) >= 0 || !_xCols_D.Contains(colunaDeDestino_)))
				{
					_xCriterios.Add(colunaDeDestino_, operacao);
					ret = true;
				}
				return ret;
			}

			/// <summary>
			/// The scan starts at index 0 and returns the last matching index, or -1 when none
			/// matches.
			/// </summary>
			public int IndiceDaChave(Dictionary<string, string> xColunas_, string chave_)
			{
				int ret = -1;
				int i = 0;
				while (i < xColunas_.Count)
				{
					KeyValuePair<string, string> kvp = xColunas_.ElementAt(i);
					if (kvp.Key.Trim() == chave_.Trim())
					{ ret = i; }
					i++;
				}
				return ret;
			}

			public void RemoverCriterio(string colunaDeDestino_)
			{ _xCriterios.Remove(colunaDeDestino_); }

			public void ClearCriterio()
			{ _xCriterios.Clear(); }           

			#endregion
			#endregion
				#endregion
				#region Métodos
				/// <summary>
				/// Runs one full pass. It reads the source, optionally clears the destination, then
				/// matches or creates a destination row for each source row, and can finally delete
				/// destination rows the source no longer has. With an empty source the destination
				/// may still be cleared, but no progress or completion event is raised.
				/// </summary>
				public void Sincronizar()
				{
					if (_xTabelaO != "" && _xTabelaD != "")
					{
						if (_evSincronizacaoInicializada != null)
						{ _evSincronizacaoInicializada(this); }

						System.Data.DataTable tabelaOrigem;
						if (_xFiltro == "")
						{ tabelaOrigem = _ligacaoOrigem.Execute("select * from " + _xTabelaO); }
						else
						{ tabelaOrigem = _ligacaoOrigem.Execute("select * from " + _xTabelaO + " where " + _xFiltro); }
						
						// The adapter type depends on the server type and is cast back accordingly
						// in ActualizaOregistoDeDestino.
						object adapt = _ligacaoDestino.GetAdapter(_xTabelaD, _ligacaoDestino._tipoServer);

						if (_evSeleccaoInicialConcluida != null)
						{ _evSeleccaoInicialConcluida(this); }

						// The deletion runs before the destination snapshot below, so the
						// in-memory copy already reflects the cleared table.
						if (_xLimpaPreviamenteODestino)
						{
							if (_xFiltroParaApagar == "")
							{ _ligacaoDestino.Execute("Delete from " + _xTabelaD); }
							else
							{ _ligacaoDestino.Execute("Delete from " + _xTabelaD + _xFiltroParaApagar); }
						}

						long tmpC = 1;
						// Set to 1 when an existing row is reused and 0 for a new row, so that
						// only new rows are added to the table.
						int linhaExistente = 0;
						if (tabelaOrigem.Rows.Count > 0)
						{
							_xRegistos = tabelaOrigem.Rows.Count;
							// The whole destination table is loaded into memory, and matching is
							// done with DataTable.Select on this copy.
							System.Data.DataTable tmpDest = _ligacaoDestino.Execute("select * from " + _xTabelaD);
							DataColumn[] keyColumn = new DataColumn[_xChaves.Count];
							for (int nr = 0; nr < _xChaves.Count; nr++)
							{ keyColumn[nr] = tmpDest.Columns[_xChaves[nr].ToString()]; }

							// Setting a primary key requires the existing rows to be unique over
							// the key columns, or the assignment throws. Afterwards, adding a new
							// row with a key already present throws ConstraintException.
							tmpDest.PrimaryKey = keyColumn;
							for (int cntO = 0; cntO < tabelaOrigem.Rows.Count; cntO++)
							{
								System.Data.DataRow novo = null;
								System.Data.DataRow[] existe;
								string where = BuscarDestino(tabelaOrigem.Rows[cntO], ref cntO);
								existe = tmpDest.Select(where);
								// A row that is found while updates are off, or missing while
								// copying new rows is off, is skipped with no adapter update and
								// no progress event.
								if (existe.Length > 0)
								{
									if (_xActualizaExistentes)
									{
										novo = existe[0];
										linhaExistente = 1;
									}
									else
									{ tmpC++; continue; }
								}
								else
								{
									if (_xCopiaNovos)
									{
										novo = tmpDest.NewRow();
										linhaExistente = 0;
									}
									else
									{ tmpC++; continue; }
								}

								// For a new row, the destination values in the criteria are the
								// NewRow defaults, usually DBNull, which compare as an empty
								// string.
								if (VerificarCriterios(tabelaOrigem.Rows[cntO], novo))
								{
									if ((MetodoGerais.CopiarLinhaDeRecSetParaRecSet(tabelaOrigem.Rows[cntO], novo, ref _xColunas)))
									{
										CalcularIdentitis(novo);
										CalcularValoresFixos(novo);
										novo = _ligacaoOrigem.RemoverNulos(novo);
										if (linhaExistente == 0)
										{
											tmpDest.Rows.Add(novo);
										}

										if (_evRegistoSincronizado != null)
										{ _evRegistoSincronizado(this, tabelaOrigem.Rows[cntO], novo); }

										if (_evProgressoMudado != null)
										{ _evProgressoMudado(this, (cntO + 1) * 100 / _xRegistos, cntO + 1, _xRegistos); }
									}
								}
								tmpC++;

								// Each processed row is written back before the next one, so the
								// database maximum read for identity columns includes rows copied
								// earlier in this run.
								ActualizaOregistoDeDestino(tmpDest, adapt);
							}

							if (_validaRemovidos)
							{
								// The source is read again without the filter, so destination rows
								// whose source rows fall outside the filter are kept.
								tabelaOrigem = _ligacaoOrigem.Execute("select * from " + _xTabelaO);
								DataColumn[] keyCol = new DataColumn[_xChaves.Count];
								for (int nr = 0; nr < _xChaves.Count; nr++)
								{ keyCol[nr] = tmpDest.Columns[_xChaves[nr].ToString()]; }

								tmpDest.PrimaryKey = keyCol;
								for (int cntD = 0; cntD < tmpDest.Rows.Count; cntD++)
								{
									System.Data.DataRow[] visivel;
									// The filter reads each key's value from the destination row
									// under the mapped source column name, and it skips a key
									// whose source name the destination table lacks.
									string where = BuscarDestino(tmpDest.Rows[cntD], ref cntD);
									visivel = tabelaOrigem.Select(where);
									if (visivel.Length == 0)
									{
										tmpDest.Rows[cntD].Delete();
										ActualizaOregistoDeDestino(tmpDest, adapt);
										// After Update the deleted row leaves the Rows collection,
										// so the index steps back to revisit the row that moved
										// into its place.
										cntD--;
									}
								}
							}

							if (_evProgressoMudado != null)
							{ _evProgressoMudado(this, 100, _xRegistos, _xRegistos); }

							if (_evSincronizacaoConcluida != null)
							{ _evSincronizacaoConcluida(this); }
						}
					}
					else
					{ 
						if (_xTabelaO == "")
						{
							if (_evTabelaOrigemInvalida != null)
							{ _evTabelaOrigemInvalida(this, _xTabelaO); }
						}
						else
						{ 
							if (_evTabelaDestinoInvalida != null)
							{ _evTabelaDestinoInvalida(this, _xTabelaD); }
						}
					}
				}

				/// <summary>
				/// ANDs every criterion, so an empty criteria list passes. A criterion column with
				/// no column pair makes the _xColunas lookup throw KeyNotFoundException.
				/// </summary>
				private bool VerificarCriterios(DataRow ado_o_, DataRow ado_d_)
				{ 
					bool ret = true;
					for (int nr = 0; nr < _xCriterios.Count; nr++)
					{
						string c_d = _xCriterios.ElementAt(nr).Key;
						string op = _xCriterios[c_d];
						string c_o = _xColunas[c_d];
						if (c_d != "" && c_o != "" && op != "")
						{
							ret = ret && ComparaCriterio(ado_o_, ado_d_, c_o, c_d, op);
						}
					}
					return ret;
				}

				/// <summary>
				/// Both values are compared as culture-sensitive text from ToString, so "10" sorts
				/// before "9" and "10" &gt; "9" is false. An unrecognised operator returns false,
				/// which skips the row.
				/// </summary>
				private bool ComparaCriterio(DataRow ad_o_, DataRow ad_d_, string c_o_, string c_d_, string op_)
				{
					bool ret = false;
					string o = ad_o_[c_o_].ToString();
					string d = ad_d_[c_d_].ToString();
					if (op_ == "=")
					{
						if (o == d)
						{ ret = true; }
						else
						{ ret = false; }
					}
					else if (op_ == ">")
					{
						if (String.Compare(o, d) > 0)
						{ ret = true; }
						else
						{ ret = false; }
					}
					else if (op_ == "<")
					{
						if (String.Compare(o, d) < 0)
						{ ret = true; }
						else
						{ ret = false; }
					}
					else if (op_ == "<>")
					{
						if (o != d)
						{ ret = true; }
						else
						{ ret = false; }
					}
					else if (op_ == ">=" || op_ == "=>")
						{
							if (String.Compare(o, d) > 0 || o == d)
							{ ret = true; }
							else
							{ ret = false; }
						}
					else if (op_ == "<=" || op_ == "=<")
						{
							if (String.Compare(o, d) < 0 || o == d)
							{ ret = true; }
							else
							{ ret = false; }
						}
					return ret;
				}

				private string BuscarDestino(System.Data.DataRow ad_, ref int rowActivo_)
				{
					return get_Filtro_select(ad_, ref rowActivo_);
				}
				
				/// <summary>
				/// Builds a DataTable.Select filter from the key columns. For Id (Int32) = 5 and
				/// Code (String) = A, it gives " 1=1  and Id= 5  and Code= 'A' ". It is built also
				/// when updating existing rows is off, so those rows are found and skipped, and
				/// the removal check finds the rows the source still has. With no keys the result
				/// is " 1 = 0 ".
				/// </summary>
				private string get_Filtro_select(System.Data.DataRow ad_, ref int rowActivo_)
				{
					string ret = "";
					if (_xChaves.Count > 0)
					{
						for (int ch = 0; ch < _xChaves.Count; ch++)
						{
							string c_d = _xChaves[ch].ToString();
							string c_o = _xColunas[c_d].ToString();                            
							if (c_d != "" && _xCols_D.Contains(c_d))
							{
								object valor;
								// The value is chosen in order: the next number for an identity
								// column, then a fixed value, then the source row's mapped column.
								if (_xIdentitis.Contains(c_d))
								{ valor = GetProximoNumero(_xTabelaD, c_d, "", _ligacaoDestino, false); }
								else
								{
									if (_xFixos.ContainsKey(c_d)) { valor = _xFixos[c_d]; }
									else
									{
										if (c_o != "") { valor = ad_[c_o]; } else { valor = null; }
									}
								}

								// Only a C# null skips the key. DBNull still goes on to Formata.
								if (valor != null)
								{
									DataRow val = null;
									if (ad_.Table.Columns.Contains(c_o))
									{
										val = ad_;
										// DateTime keys are compared through the CONVERT function
										// of DataColumn expressions, not plain text.
										// DateTime.Parse throws when the value is not a readable
										// date. The type is read from the row's own column.
										if (ad_.Table.Columns[c_o].DataType.Name == "DateTime")
										{
											DateTime date = DateTime.Parse(valor.ToString());
											ret += "and " + string.Format("CONVERT(" + c_d + ", 'System.DateTime')  " + Formata(val, c_o, valor, null).Trim(), "");
										}
										else
										{ ret += " and " + c_d + Formata(val, c_o, valor, null).Trim() + " "; }
									}
								}
							}
						}
					}

					if (ret == "")
					{ ret = " 1 = 0 "; }
					else
					{ ret = " 1=1 " + ret; }

					return ret;
				}
				
				/// <summary>
				/// Reads the column's maximum, treating NULL as "0". With forcaNumerico_ set,
				/// numeric text becomes a double before MetodoGerais.GetSucessor produces the
				/// result. An empty table name returns 1 without a query, and a null connection
				/// falls back to the application's first connection.
				/// </summary>
				private object GetProximoNumero(string nomeTabela_, string nomeCampo_, string filtro_, IxnorenSQL lig_ = null, bool forcaNumerico_ = false)
				{
					object ret = 1;

					if (lig_ == null)
					{ lig_ = Aplicacao._me._SQL._ligacao1; }

					string sql = "Select max(" + nomeCampo_ + ") as maximo from " + nomeTabela_;
					if (filtro_ != "")
					{ sql += " WHERE " + filtro_; }

					if (nomeTabela_ != "")
					{
						System.Data.DataTable t = lig_.Execute(sql);
						if (t.Rows.Count > 0)
						{
							// An aggregate without GROUP BY returns a single row, and the last row
							// read sets the result.
							for (int i = 0; i < t.Rows.Count; i++)
							{
								object tmp;
								if (t.Rows[i]["maximo"] == null || t.Rows[i]["maximo"] == DBNull.Value)
								{ tmp = "0"; }
								else
								{ tmp = t.Rows[i]["maximo"].ToString(); }

								if (forcaNumerico_)
								{
									if (MetodoGerais.IsNumeric(tmp))
									{ tmp = double.Parse(tmp.ToString()); }
								}

								ret = MetodoGerais.GetSucessor(tmp);
							}
						}
						else
						{ ret = 1; }
					}
					return ret;
				}

				/// <summary>
				/// The value passed in takes priority, and the row's own column is used only when
				/// no value is given. A null value yields " is null ". Otherwise getPlica picks the
				/// quote from the column type: Int32 5 gives " = 5" and String A gives " = 'A'".
				/// </summary>
				private string Formata(System.Data.DataRow campo_, string coluna_, object valor_ = null, System.Data.DataRow campoDestino_ = null)
				{
					string ret;
					object val;
					if (valor_ != null || campo_ == null)
					{ val = valor_; }
					else
					{ val = campo_[coluna_]; }
					if (val == null)
					{ return " is null "; }
					else
					{                        
						string ap;
						if (campo_ != null)
						{ ap = getPlica(campo_, coluna_); }
						else
						{ ap = "'"; }
                        
						// Quotes inside the value are doubled, as the filter expression needs.
						string aux = val.ToString().Replace("'", "''");
						ret = " = " + ap + aux + ap;
					}
					return ret;
				}

				/// <summary>
				/// Without a row, the type is taken as Char and so gets a quote. Only the numeric
				/// types tested here return an empty quote.
				/// </summary>
				private string getPlica(System.Data.DataRow campo_, string coluna_)
				{
					System.Type tipo_;
					if (campo_ == null)
					{ tipo_ = System.Type.GetType("System.Char"); }
					else
					{ tipo_ = campo_.Table.Columns[coluna_].DataType; }

					string retornar = "'";
					if (tipo_ == System.Type.GetType("System.Decimal") ||
						tipo_ == System.Type.GetType("System.Double") ||
						tipo_ == System.Type.GetType("System.Int16") ||
						tipo_ == System.Type.GetType("System.Int32") ||
						tipo_ == System.Type.GetType("System.Int64") ||
						tipo_ == System.Type.GetType("System.Single") ||
						tipo_ == System.Type.GetType("System.UInt16") ||
						tipo_ == System.Type.GetType("System.Uint32") ||
						tipo_ == System.Type.GetType("System.UInt64"))
					{ retornar = ""; }
					return retornar;
				}
				
				private void CalcularIdentitis(System.Data.DataRow campo_)
				{
					for (int i = 0; i < _xIdentitis.Count; i++)
					{
						// Forced numeric here, so a text maximum such as "41" is handed to
						// GetSucessor as the number 41.
						object valor = GetProximoNumero(_xTabelaD, _xIdentitis[i].ToString(), "", _ligacaoDestino, true);
						campo_[_xIdentitis[i].ToString()] = valor;
					}
				}

				private void CalcularValoresFixos(System.Data.DataRow campo_)
				{
					for (int i = 0; i < _xFixos.Count; i++)
					{
						// Fixed values are assigned as text, so the DataRow must convert them to
						// the column's type.
						campo_[_xFixos.ElementAt(i).Key] = _xFixos.ElementAt(i).Value;
					}
				}

				private void ActualizaOregistoDeDestino(System.Data.DataTable tabela_, object adapter_)
				{
					// A SQL Server destination uses SqlDataAdapter and any other server type uses
					// MySqlDataAdapter. Update sends every pending insert, change and delete in
					// the table.
					if (_ligacaoDestino._tipoServer == IxnorenSQL.ServerType._SQLServer)
					{
						SqlDataAdapter sda = (SqlDataAdapter)adapter_;
						sda.Update(tabela_);
					}
					else
					{
						MySqlDataAdapter sdb = (MySqlDataAdapter)adapter_;
						sdb.Update(tabela_);
					}						
				}

			#endregion


		#endregion
	}
}
