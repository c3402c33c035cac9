/*
 * Binds one database table, or a select statement used as a view, to a WinForms form with
 * DevExpress controls, and runs a record cycle of view, new, edit, save, delete and cancel over
 * it. Rows are loaded through IxnorenSQL into a BindingSource, and controls whose names match
 * columns are paired with IxnorenCampoClass fields. Callers register toolbar buttons through the
 * SetBT methods, mark key columns with AddChave, then call Inicializar. The shared _Estado field
 * gates behaviour: a control change while viewing switches to edit, and RefreshDataForm copies row
 * values into controls only while viewing. Navigation goes through the grid view when a grid is
 * given, otherwise through the BindingSource, and each ref bool "Antes" event lets a handler
 * cancel its action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Belsavo;

namespace Belsavo
{
	/// <summary>
	/// Fields are held in _Campos in registration order, and that order decides which key control
	/// gets focus on a new record and which field is the fallback.
	/// </summary>
	internal class IxnorenTabela
	{
		private ArrayList _Campos = new ArrayList();

		/// <summary>
		/// Names are added here together with each field in AddCampo, so indices line up with
		/// _Campos; AddCampo uses this list to refuse a second field for the same column.
		/// </summary>
		private ArrayList _NomeCampos = new ArrayList();

		private Dictionary<object, string> _Chaves = new Dictionary<object, string>();

		/// <summary>
		/// Table name used in the default select, in the delete statement and as the target passed
		/// to ExecuteUpdate.
		/// </summary>
		public string _Tabela;

		/// <summary>
		/// When not empty, this replaces "Select * from &lt;table&gt;", and " where " plus the
		/// filter is appended to it, so it must be a full select with no where clause of its own.
		/// </summary>
		public string _View;

		/// <summary>
		/// Defaults to " 1 = 1 " so the generated where clause always has a condition.
		/// </summary>
		public string _Filtro;

		/// <summary>
		/// When true, PerformNovo blanks every field value; PerformDuplicar sets it false only for
		/// the length of its PerformNovo call.
		/// </summary>
		public bool _Limpa;

		public IxnorenSQL _Ligacao;

		public Form _Form;

		public BindingSource _bindingDados;

		/// <summary>
		/// Holds the message of the last constraint or update error raised in PerformGravar.
		/// </summary>
		public string _ErroDescricao;

		public DXValidationProvider _validaErros;

		public IxnorenTabela.Estados _Estado;

		public GridControl _Grelha;

		public GridView _GrelhaView;

		public BarBaseButtonItem btFirst;

		public BarBaseButtonItem btLast;

		public BarBaseButtonItem btPrevious;

		public BarBaseButtonItem btNext;

		public BarBaseButtonItem btPreviousPage;

		public BarBaseButtonItem btNextPage;

		public BarBaseButtonItem btNovo;

		public BarBaseButtonItem btGravar;

		public BarBaseButtonItem btEliminar;

		public BarBaseButtonItem btListagens;

		public BarBaseButtonItem btCancelar;

		public BarBaseButtonItem btDuplicar;

		public BarBaseButtonItem btRefresh;

		public event IxnorenTabela.EvHandlerAntesMudarEstadoObjs _evAntesMudarEstadoObjs;

		public event IxnorenTabela.EvHandlerAntesPerformDisplayData _evAntesPerformDisplayData;

		public event IxnorenTabela.EvHandlerAntesPerformDuplicar _evAntesPerformDuplicar;

		public event IxnorenTabela.EvHandlerAntesPerformEditar _evAntesPerformEditar;

		public event IxnorenTabela.EvHandlerAntesPerformEliminar _evAntesPerformEliminar;

		public event IxnorenTabela.EvHandlerAntesPerformGravar _evAntesPerformGravar;

		public event IxnorenTabela.EvHandlerAntesPerformLimpa _evAntesPerformLimpa;

		public event IxnorenTabela.EvHandlerAntesPerformListagens _evAntesPerformListagens;

		public event IxnorenTabela.EvHandlerAntesPerformNovo _evAntesPerformNovo;

		public event IxnorenTabela.EvHandlerDepoisCancelar _evDepoisCancelar;

		public event IxnorenTabela.EvHandlerDepoisMudarEstadoObjs _evDepoisMudarEstadoObjs;

		public event IxnorenTabela.EvHandlerDepoisPerformDisplayData _evDepoisPerformDisplayData;

		public event IxnorenTabela.EvHandlerDepoisPerformDuplicar _evDepoisPerformDuplicar;

		public event IxnorenTabela.EvHandlerDepoisPerformEditar _evDepoisPerformEditar;

		public event IxnorenTabela.EvHandlerDepoisPerformEliminar _evDepoisPerformEliminar;

		public event IxnorenTabela.EvHandlerDepoisPerformGravar _evDepoisPerformGravar;

		public event IxnorenTabela.EvHandlerDepoisPerformLimpa _evDepoisPerformLimpa;

		public event IxnorenTabela.EvHandlerDepoisPerformNovo _evDepoisPerformNovo;

		/// <summary>
		/// Example: with table "T" and no view, RefreshRECORDS here runs "Select * from T where  1
		/// = 1 ".
		/// </summary>
		public IxnorenTabela(string tabela_, IxnorenSQL ligacao_, Form form_, GridControl grelha_ = null, string view_ = "", string filtro_ = " 1 = 1 ", bool AutoMagnet_ = true)
		{
			this._Tabela = tabela_;
			this._Filtro = filtro_;
			this._Ligacao = ligacao_;
			this._Grelha = grelha_;
			// The BindingSource must exist before RefreshRECORDS, which replaces its DataSource
			// with the loaded table.
			this._bindingDados = new BindingSource();
			if (this._Grelha != null)
			{
				// MainView is cast to GridView, so a grid whose main view is another type throws
				// InvalidCastException here.
				this._GrelhaView = (GridView)this._Grelha.MainView;
				this._GrelhaView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.RowMudado);
			}
			this._Form = form_;
			// WinForms raises a form's KeyDown for keys typed in child controls only when the
			// form's KeyPreview is on.
			this._Form.KeyDown += new KeyEventHandler(this._Form_KeyDown);
			this._View = view_;
			this._Limpa = true;
			this._Estado = IxnorenTabela.Estados._Inicializar;
			// Records are loaded before auto-pairing because AddCampo checks each control name
			// against the columns of the loaded DataTable.
			this.RefreshRECORDS();
			if (AutoMagnet_)
			{
				this.AutoMagnetRecursivo(this._Form.Controls);
			}
		}

		public void SetValidador(DXValidationProvider value_)
		{
			this._validaErros = value_;
		}

		/// <summary>
		/// Each SetBT method stores the button and subscribes a click handler; calling a setter
		/// again adds another subscription and leaves the earlier button subscribed.
		/// </summary>
		public void SetBTFirst(BarBaseButtonItem value_)
		{
			this.btFirst = value_;
			this.btFirst.ItemClick += new ItemClickEventHandler(this.MoveFirst);
		}

		public void SetBTLast(BarBaseButtonItem value_)
		{
			this.btLast = value_;
			this.btLast.ItemClick += new ItemClickEventHandler(this.MoveLast);
		}

		public void SetBTPrevious(BarBaseButtonItem value_)
		{
			this.btPrevious = value_;
			this.btPrevious.ItemClick += new ItemClickEventHandler(this.MovePrev);
		}

		public void SetBTNext(BarBaseButtonItem value_)
		{
			this.btNext = value_;
			this.btNext.ItemClick += new ItemClickEventHandler(this.MoveNext);
		}

		public void SetBTPreviousPage(BarBaseButtonItem value_)
		{
			this.btPreviousPage = value_;
			this.btPreviousPage.ItemClick += new ItemClickEventHandler(this.MovePrevPage);
		}

		public void SetBTNextPage(BarBaseButtonItem value_)
		{
			this.btNextPage = value_;
			this.btNextPage.ItemClick += new ItemClickEventHandler(this.MoveNextPage);
		}

		public void SetBTNovo(BarBaseButtonItem value_)
		{
			this.btNovo = value_;
			this.btNovo.ItemClick += new ItemClickEventHandler(this.PerformNovo);
		}

		public void SetBTGravar(BarBaseButtonItem value_)
		{
			this.btGravar = value_;
			this.btGravar.ItemClick += new ItemClickEventHandler(this.PerformGravar);
		}

		public void SetBTEliminar(BarBaseButtonItem value_)
		{
			this.btEliminar = value_;
			this.btEliminar.ItemClick += new ItemClickEventHandler(this.PerformEliminar);
		}

		/// <summary>
		/// Only stored, with no click handler; Edicao still enables and disables it.
		/// </summary>
		public void SetBTListagens(BarBaseButtonItem value_)
		{
			this.btListagens = value_;
		}

		public void SetBTCancelar(BarBaseButtonItem value_)
		{
			this.btCancelar = value_;
			this.btCancelar.ItemClick += new ItemClickEventHandler(this.PerformCancelar);
		}

		public void SetBTDuplicar(BarBaseButtonItem value_)
		{
			this.btDuplicar = value_;
			this.btDuplicar.ItemClick += new ItemClickEventHandler(this.PerformDuplicar);
		}

		public void SetBTRefresh(BarBaseButtonItem value_)
		{
			this.btRefresh = value_;
			this.btRefresh.ItemClick += new ItemClickEventHandler(this.PerformRefresh);
		}

		/// <summary>
		/// Returns null without hooking anything when the column is already registered or absent
		/// from the current DataTable, so _bindingDados must already hold a DataTable.
		/// </summary>
		public IxnorenCampoClass AddCampo(string nome_, Control objecto_)
		{
			DataTable current = (DataTable)this._bindingDados.DataSource;
			IxnorenCampoClass campo;
			if (this._NomeCampos.Contains(nome_) || !current.Columns.Contains(nome_))
			{
				campo = null;
			}
			else
			{
				campo = new IxnorenCampoClass(nome_, objecto_, this);
				this._Campos.Add(campo);
				this._NomeCampos.Add(nome_);
				campo._Propriedades = this.GetColumnProperties(nome_);
				// Every text change, and for CheckEdit every check-state change, goes to
				// EventoValorMudado, which is how typing in view state starts an edit.
				objecto_.TextChanged += new EventHandler(this.EventoValorMudado);
				// Compares the exact runtime class name, so a class derived from CheckEdit does
				// not get the check-state hook.
				if (objecto_.GetType().Name.ToLower() == "checkedit")
				{
					((CheckEdit)objecto_).CheckStateChanged += new EventHandler(this.EventoValorMudado);
				}
			}
			return campo;
		}

		/// <summary>
		/// Marks every registered field for that column as a key; it must run after the field is
		/// added, and an unknown name is ignored.
		/// </summary>
		public void AddChave(string coluna_)
		{
			int i = 0;
			while (i < this._Campos.Count)
			{
				if (((IxnorenCampoClass)this._Campos[i])._Campo == coluna_)
				{
					((IxnorenCampoClass)this._Campos[i])._Chave = true;
				}
				i++;
			}
		}

		/// <summary>
		/// Must run after fields and keys are registered: it fills the value lists, shows the
		/// current row, and finishes through PerformCancelar so the form opens with editing off.
		/// </summary>
		public void Inicializar()
		{
			this._Estado = IxnorenTabela.Estados._Ver;
			this.PreencherCombos();
			this.RefreshDataForm();
			this.PerformCancelar(null, null);
		}

		/// <summary>
		/// With a grid, moving the focused row also raises FocusedRowChanged, so RowMudado can
		/// refresh the form in addition to the explicit call below.
		/// </summary>
		public void MoveNext(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MoveNext();
			}
			else
			{
				this._GrelhaView.MoveNext();
			}
			this.RefreshDataForm();
		}

		/// <summary>
		/// Without a grid, a page move is a single-record move; MovePrevPage does the same
		/// backwards.
		/// </summary>
		public void MoveNextPage(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MoveNext();
			}
			else
			{
				this._GrelhaView.MoveNextPage();
			}
			this.RefreshDataForm();
		}

		public void MoveFirst(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MoveFirst();
			}
			else
			{
				this._GrelhaView.MoveFirst();
			}
			this.RefreshDataForm();
		}

		public void MoveLast(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MoveLast();
			}
			else
			{
				this._GrelhaView.MoveLast();
			}
			this.RefreshDataForm();
		}

		public void MovePrev(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MovePrevious();
			}
			else
			{
				this._GrelhaView.MovePrev();
			}
			this.RefreshDataForm();
		}

		public void MovePrevPage(object sender = null, EventArgs e = null)
		{
			if (this._Grelha == null)
			{
				this._bindingDados.MovePrevious();
			}
			else
			{
				this._GrelhaView.MovePrevPage();
			}
			this.RefreshDataForm();
		}

		public void PerformNovo(object sender = null, EventArgs e = null)
		{
			// A before-handler sets cancelar to true to stop the whole action, including the
			// after-event.
			bool cancelar = false;
			if (this._evAntesPerformNovo != null)
			{
				this._evAntesPerformNovo(ref cancelar);
			}
			if (!cancelar)
			{
				// The state is set before clearing and copying values so EventoValorMudado ignores
				// the control changes, and so Edicao enables every field control instead of
				// locking keys.
				this._Estado = IxnorenTabela.Estados._Novo;
				bool focoDado = false;
				if (this._Limpa)
				{
					this.Limpar();
				}
				this.Edicao(true);
				for (int i = 0; i < this._Campos.Count; i++)
				{
					// Fields with a defined value list get the first entry as their default.
					// During a duplicate they keep the copied value unless the grid has no rows.
					// A form without a grid always keeps the copied value.
					if (((IxnorenCampoClass)this._Campos[i])._ValoresDefinidos && (this._Limpa || (this._Grelha != null && this._Grelha.MainView.RowCount == 0)))
					{
						((IxnorenCampoClass)this._Campos[i])._Valor = ((IxnorenCampoClass)this._Campos[i]).GetValoresValor(0);
					}
					((IxnorenCampoClass)this._Campos[i]).ClassToForm();
					if (!focoDado && ((IxnorenCampoClass)this._Campos[i])._Chave)
					{
						((IxnorenCampoClass)this._Campos[i])._Controlo.Focus();
						focoDado = true;
					}
				}
				// Without any key field the first registered field gets focus; with no fields
				// registered, _Campos[0] throws ArgumentOutOfRangeException.
				if (!focoDado)
				{
					((IxnorenCampoClass)this._Campos[0])._Controlo.Focus();
				}
				if (this._evDepoisPerformNovo != null)
				{
					this._evDepoisPerformNovo();
				}
			}
		}

		/// <summary>
		/// EventoValorMudado calls this on every control change in view or edit state, so its
		/// events can fire many times during one edit.
		/// </summary>
		public void PerformEditar(object sender = null, EventArgs e = null)
		{
			bool cancelar = false;
			if (this._evAntesPerformEditar != null)
			{
				this._evAntesPerformEditar(ref cancelar);
			}
			if (!cancelar)
			{
				this._Estado = IxnorenTabela.Estados._Editar;
				this.Edicao(true);
				if (this._evDepoisPerformEditar != null)
				{
					this._evDepoisPerformEditar();
				}
			}
		}

		/// <summary>
		/// Edicao runs while _Estado still holds the previous state, which decides whether key
		/// controls stay locked.
		/// </summary>
		public void PerformCancelar(object sender = null, EventArgs e = null)
		{
			IList<Control> controls;
			this.Edicao(false);
			// The transient _Inicializar state keeps control changes made by the after-cancel
			// handler from being read as an edit.
			this._Estado = IxnorenTabela.Estados._Inicializar;
			if (this._evDepoisCancelar != null)
			{
				this._evDepoisCancelar();
			}
			if (this._validaErros != null)
			{
				// Errors are removed one control at a time, re-reading the invalid list until it
				// is empty.
				for (controls = this._validaErros.GetInvalidControls(); controls.Count > 0; controls = this._validaErros.GetInvalidControls())
				{
					this._validaErros.RemoveControlError(controls[0]);
				}
			}
			this._Estado = IxnorenTabela.Estados._Ver;
			// Reloads the current row into the controls, discarding unsaved control edits; on an
			// empty table this lands in new-record state again.
			this.RefreshDataForm();
			if (this._Grelha != null)
			{
				this._Grelha.Focus();
			}
		}

		public void PerformGravar(object sender = null, EventArgs e = null)
		{
			bool cancelar = false;
			if (this._evAntesPerformGravar != null)
			{
				this._evAntesPerformGravar(ref cancelar);
			}
			if (!cancelar)
			{
				// Control contents are copied into the field values before validation and before
				// they are written to the row.
				this.PrepararGravar();
				DataTable dataSource = null;
				bool erro = false;
				if (this._validaErros != null && !this._validaErros.Validate())
				{
					// A failed validation returns silently, leaving the form in its editing state.
					return;
				}
				DataRow item;
				if (this._Estado == IxnorenTabela.Estados._Novo)
				{
					dataSource = (DataTable)this._bindingDados.DataSource;
					item = dataSource.NewRow();
				}
				else
				{
					item = ((DataRowView)this._bindingDados.Current).Row;
				}
				// This loop is outside any try, so an exception raised while assigning a value to
				// a column reaches the caller.
				for (int i = 0; i < this._Campos.Count; i++)
				{
					item[((IxnorenCampoClass)this._Campos[i])._Campo] = ((IxnorenCampoClass)this._Campos[i])._Valor;
				}
				if (this._Estado == IxnorenTabela.Estados._Novo)
				{
					try
					{
						// Rows.Add throws ConstraintException when the new row breaks a constraint
						// of the DataTable, such as a duplicate primary key.
						dataSource.Rows.Add(item);
					}
					catch (ConstraintException constraintException)
					{
						this._ErroDescricao = constraintException.Message;
						MessageBox.Show("O registo não pode ser gravado porque já existe um registo com a mesma chave.");
						erro = true;
					}
				}
				if (!erro)
				{
					try
					{
						// The whole table is passed with the table name, so every pending row
						// change in it goes to this call.
						this._Ligacao.ExecuteUpdate((DataTable)this._bindingDados.DataSource, this._Tabela);
					}
					catch (Exception exception)
					{
						MessageBox.Show(string.Concat("Ocorreu um erro ao gravar registo.\n(", exception.Message, ")"));
						this._ErroDescricao = exception.Message;
						if (this._Estado == IxnorenTabela.Estados._Novo)
						{
							// Rows.Add appended the new row at the end, so the last row is the one
							// this save added.
							dataSource.Rows[dataSource.Rows.Count - 1].Delete();
						}
						erro = true;
					}
					if (!erro)
					{
						this._Estado = IxnorenTabela.Estados._Ver;
						// Success reloads all records before the after-save event, then
						// PerformCancelar turns editing off and shows the current row.
						this.RefreshRECORDS();
						if (this._evDepoisPerformGravar != null)
						{
							this._evDepoisPerformGravar();
						}
						this.PerformCancelar(null, null);
					}
				}
			}
		}

		/// <summary>
		/// The before-delete handler is the only place that can stop the delete, because no prompt
		/// is shown here.
		/// </summary>
		public void PerformEliminar(object sender = null, EventArgs e = null)
		{
			bool cancelar = false;
			if (this._evAntesPerformEliminar != null)
			{
				this._evAntesPerformEliminar(ref cancelar);
			}
			int posicao = 0;
			int _FocusedRowHandle = 0;
			if (!cancelar)
			{
				try
				{
					if (this._Grelha == null)
					{
						posicao = this._bindingDados.Position;
					}
					else
					{
						// The grid's scroll row and focused row handle are saved so the view can
						// return to the same spot after the reload.
						posicao = this._GrelhaView.TopRowIndex;
						_FocusedRowHandle = this._GrelhaView.FocusedRowHandle;
					}
					// The key filter is built from the current row, so the current position
					// decides which record is deleted.
					this._Ligacao.Execute(string.Concat("Delete from ", this._Tabela, " ", this.GetFiltroDasChaves()));
					this.RefreshRECORDS();
					if (this._Grelha == null)
					{
						this._bindingDados.Position = posicao;
					}
					else
					{
						// Restoring the same row handle focuses whichever row now sits at that
						// handle after the deleted row is gone.
						this._GrelhaView.FocusedRowHandle = _FocusedRowHandle;
						this._GrelhaView.TopRowIndex = posicao;
					}
					this.RefreshDataForm();
					if (this._evDepoisPerformEliminar != null)
					{
						this._evDepoisPerformEliminar();
					}
				}
				catch (Exception exception)
				{
					// Any failure here, including a delete or reload error, is reported by message
					// box and the after-delete event is skipped.
					MessageBox.Show(string.Concat("Ocorreu um erro ao eliminar o registo.\n(", exception.Message, ")"));
				}
			}
		}

		public void PerformRefreshForm(object sender = null, EventArgs e = null)
		{
			this.RefreshDataForm();
		}

		public void PerformRefresh(object sender = null, EventArgs e = null)
		{
			this.RefreshRECORDS();
			this.PerformRefreshForm(null, null);
		}

		/// <summary>
		/// Duplicating reuses PerformNovo with clearing off, so the fields keep the current
		/// record's values; the new-record events fire nested inside the duplicate events.
		/// </summary>
		public void PerformDuplicar(object sender = null, EventArgs e = null)
		{
			bool cancelar = false;
			if (this._evAntesPerformDuplicar != null)
			{
				this._evAntesPerformDuplicar(ref cancelar);
			}
			if (!cancelar)
			{
				bool limpa = this._Limpa;
				this._Limpa = false;
				this.PerformNovo(null, null);
				this._Limpa = limpa;
				if (this._evDepoisPerformDuplicar != null)
				{
					this._evDepoisPerformDuplicar();
				}
			}
		}

		/// <summary>
		/// Position is captured first and restored after the new DataTable replaces the old one, so
		/// a reload keeps roughly the same record in view.
		/// </summary>
		public void RefreshRECORDS()
		{
			int topRowIndex = 0;
			int _FocusedRowHandle = 0;
			if (this._Grelha == null)
			{
				topRowIndex = this._bindingDados.Position;
			}
			else
			{
				topRowIndex = this._GrelhaView.TopRowIndex;
				_FocusedRowHandle = this._GrelhaView.FocusedRowHandle;
			}
			// Example: view "Select a, b from T" with the default filter gives "Select a, b from T
			// where  1 = 1 ".
			string sql = (this._View == "" ? string.Concat("Select * from ", this._Tabela, " where ", this._Filtro) : string.Concat(this._View, " where ", this._Filtro));
			this._bindingDados.DataSource = this._Ligacao.Execute(sql);
			if (this._Grelha == null)
			{
				this._bindingDados.Position = topRowIndex;
			}
			else
			{
				// The grid is bound to the BindingSource again each time, then its focused row and
				// scroll row are set back.
				this._Grelha.DataSource = this._bindingDados;
				this._GrelhaView.RefreshData();
				this._GrelhaView.FocusedRowHandle = _FocusedRowHandle;
				this._GrelhaView.TopRowIndex = topRowIndex;
			}
		}

		/// <summary>
		/// Returns "where 1 = 0 " on an empty table, which matches no rows.
		/// </summary>
		private string GetFiltroDasChaves()
		{
			string filtro = "";
			if (((DataTable)this._bindingDados.DataSource).Rows.Count <= 0)
			{
				filtro = "where 1 = 0 ";
			}
			else
			{
				for (int i = 0; i < this._Campos.Count; i++)
				{
					IxnorenCampoClass campo = (IxnorenCampoClass)this._Campos[i];
					if (campo._Chave)
					{
						// Backslashes are doubled and single quotes doubled before the value goes
						// between quotes.
						string valor = Convert.ToString(this.GetValorColuna(campo._Campo.Trim())).Replace("\\", "\\\\").Replace("'", "''");
						filtro = string.Concat(new object[] { filtro, " and  ", campo._Campo, " = '", valor, "' " });
					}
				}
				// Example: keys A=1 and B=x'y give " and  A = '1'  and  B = 'x''y' "; Substring(5)
				// drops " and " and the result is " where  A = '1'  and  B = 'x''y' ". With no key
				// fields the string is empty and Substring(5) throws ArgumentOutOfRangeException.
				filtro = filtro.Substring(5);
				filtro = string.Concat(" where ", filtro);
			}
			return filtro;
		}

		/// <summary>
		/// Blanks every field value to an empty string between the before-clear and after-clear
		/// events.
		/// </summary>
		private void Limpar()
		{
			if (this._evAntesPerformLimpa != null)
			{
				this._evAntesPerformLimpa();
			}
			for (int i = 0; i < this._Campos.Count; i++)
			{
				((IxnorenCampoClass)this._Campos[i])._Valor = "";
			}
			if (this._evDepoisPerformLimpa != null)
			{
				this._evDepoisPerformLimpa();
			}
		}

		/// <summary>
		/// True puts the form in editing mode: navigation, new, delete, listing and the grid are
		/// turned off while save and cancel are turned on; false reverses all of these. The refresh
		/// and duplicate buttons are left alone.
		/// </summary>
		private void Edicao(bool valor_)
		{
			IxnorenCampoClass item;
			if (this.btFirst != null)
			{
				this.btFirst.Enabled = !valor_;
			}
			if (this.btLast != null)
			{
				this.btLast.Enabled = !valor_;
			}
			if (this.btPrevious != null)
			{
				this.btPrevious.Enabled = !valor_;
			}
			if (this.btNext != null)
			{
				this.btNext.Enabled = !valor_;
			}
			if (this.btNextPage != null)
			{
				this.btNextPage.Enabled = !valor_;
			}
			if (this.btPreviousPage != null)
			{
				this.btPreviousPage.Enabled = !valor_;
			}
			if (this.btNovo != null)
			{
				this.btNovo.Enabled = !valor_;
			}
			if (this._Grelha != null)
			{
				this._Grelha.Enabled = !valor_;
			}
			if (this.btListagens != null)
			{
				this.btListagens.Enabled = !valor_;
			}
			if (this.btEliminar != null)
			{
				this.btEliminar.Enabled = !valor_;
			}
			if (this.btGravar != null)
			{
				this.btGravar.Enabled = valor_;
			}
			if (this.btCancelar != null)
			{
				this.btCancelar.Enabled = valor_;
			}
			// In view or edit state only key controls are turned off and other controls keep their
			// state; in any other state every field control is turned on.
			if (this._Estado == IxnorenTabela.Estados._Ver || this._Estado == IxnorenTabela.Estados._Editar)
			{
				for (int j = 0; j < this._Campos.Count; j++)
				{
					item = (IxnorenCampoClass)this._Campos[j];
					if (item._Chave)
					{
						item._Controlo.Enabled = false;
					}
				}
			}
			else
			{
				for (int i = 0; i < this._Campos.Count; i++)
				{
					item = (IxnorenCampoClass)this._Campos[i];
					item._Controlo.Enabled = true;
				}
			}
			// Checkbox dependencies run last, so they can turn controls back off after the loop
			// above turned them on.
			for (int k = 0; k < this._Campos.Count; k++)
			{
				item = (IxnorenCampoClass)this._Campos[k];
				this.validarTodasDependencias(item);
			}
		}

		/// <summary>
		/// Returns the first field registered for the column, or null when there is none.
		/// </summary>
		public IxnorenCampoClass GetCampo(string coluna_)
		{
			for (int i = 0; i < this._Campos.Count; i++)
			{
				if (((IxnorenCampoClass)this._Campos[i])._Campo == coluna_)
				{
					return (IxnorenCampoClass)this._Campos[i];
				}
			}
			return null;
		}

		public void validarTodasDependencias(IxnorenCampoClass aux_)
		{
			this.ValidarDependenciasCheck(aux_);
		}

		/// <summary>
		/// For a CheckEdit field, each dependent control (the dictionary keys) is turned off when
		/// the control's value reads "1" and turned on for any other value.
		/// </summary>
		private void ValidarDependenciasCheck(IxnorenCampoClass campo_)
		{
			if (campo_._Controlo.GetType().Name.ToLower() == "checkedit")
			{
				for (int i = 0; i < campo_._ControlosDependentesDoCheckBox.Count; i++)
				{
					if (campo_.GetValueFromControl().ToString() == "1")
					{
						campo_._ControlosDependentesDoCheckBox.Keys.ElementAt(i).Enabled = false;
					}
					else
					{
						campo_._ControlosDependentesDoCheckBox.Keys.ElementAt(i).Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Reads from the BindingSource's current row; on an empty table Current is null and this
		/// throws NullReferenceException.
		/// </summary>
		public object GetValorColuna(string coluna_)
		{
			return ((DataRowView)this._bindingDados.Current).Row[coluna_];
		}

		/// <summary>
		/// Returns null when the table has no such column.
		/// </summary>
		private DataColumn GetColumnProperties(string coluna_)
		{
			return (this._bindingDados.DataSource as DataTable).Columns[coluna_];
		}

		/// <summary>
		/// For fields with a value list, the items of a standard ComboBox or a DevExpress
		/// ComboBoxEdit are replaced by the list's values in order; other control types are left
		/// unchanged.
		/// </summary>
		private void PreencherCombos()
		{
			int j;
			for (int i = 0; i < this._Campos.Count; i++)
			{
				Console.Write(this._NomeCampos[i]);
				IxnorenCampoClass item = (IxnorenCampoClass)this._Campos[i];
				if (item._ValoresDefinidos)
				{
					string tipoControlo = item._NomeDoControlo.ToLower();
					if (tipoControlo != null)
					{
						if (tipoControlo == "combobox")
						{
							ComboBox combobox = (ComboBox)item._Controlo;
							combobox.Items.Clear();
							for (j = 0; j < item._Valores.Count; j++)
							{
								combobox.Items.Add(item._Valores.ElementAt(j).Value);
							}
						}
						else if (tipoControlo == "comboboxedit")
						{
							ComboBoxEdit comboBoxEdit = (ComboBoxEdit)item._Controlo;
							comboBoxEdit.Properties.Items.Clear();
							for (j = 0; j < item._Valores.Count; j++)
							{
								comboBoxEdit.Properties.Items.Add(item._Valores.ElementAt(j).Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// An empty table switches straight to a new record and returns, so the after-display event
		/// is skipped in that case.
		/// </summary>
		public void RefreshDataForm()
		{
			if (this._evAntesPerformDisplayData != null)
			{
				this._evAntesPerformDisplayData();
			}
			if (((DataTable)this._bindingDados.DataSource).Rows.Count == 0)
			{
				this.PerformNovo(null, null);
				return;
			}
			// Values are pushed into controls only while viewing; during new or edit the controls
			// keep what the user typed.
			if (this._Estado == IxnorenTabela.Estados._Ver)
			{
				// The transient _Inicializar state stops EventoValorMudado from starting an edit
				// while controls are filled.
				this._Estado = IxnorenTabela.Estados._Inicializar;
				for (int i = 0; i < this._Campos.Count; i++)
				{
					((IxnorenCampoClass)this._Campos[i]).RefreshValor();
					((IxnorenCampoClass)this._Campos[i]).ClassToForm();
					this.validarTodasDependencias((IxnorenCampoClass)this._Campos[i]);
					if (((IxnorenCampoClass)this._Campos[i])._Chave)
					{
						((IxnorenCampoClass)this._Campos[i])._Controlo.Enabled = false;
					}
				}
				this._Estado = IxnorenTabela.Estados._Ver;
			}
			if (this._evDepoisPerformDisplayData != null)
			{
				this._evDepoisPerformDisplayData();
			}
		}

		/// <summary>
		/// Copies control contents into field values only in new or edit state; otherwise nothing
		/// is read.
		/// </summary>
		private void PrepararGravar()
		{
			if (this._Estado == IxnorenTabela.Estados._Novo || this._Estado == IxnorenTabela.Estados._Editar)
			{
				for (int i = 0; i < this._Campos.Count; i++)
				{
					((IxnorenCampoClass)this._Campos[i]).FormToClass();
				}
			}
		}

		private void AutoMagnetRecursivo(Control.ControlCollection controls_)
		{
			ArrayList tagsExcluidas = new ArrayList();
			// A control is skipped only when its Tag is a string exactly equal to one of these
			// entries.
			tagsExcluidas.Add("dont touch me");
			tagsExcluidas.Add("não me toques");
			tagsExcluidas.Add("nao me toques");
			tagsExcluidas.Add("naometoques");
			tagsExcluidas.Add("nãometoques");
			tagsExcluidas.Add("no me toques");
			DataTable dataSource = this._bindingDados.DataSource as DataTable;
			for (int i = 0; i < controls_.Count; i++)
			{
				// The control's Name must match a column; its children are still searched even
				// when the control itself is skipped or paired.
				if (!tagsExcluidas.Contains(controls_[i].Tag) && dataSource.Columns.Contains(controls_[i].Name))
				{
					this.AddCampo(controls_[i].Name.Trim(), controls_[i]);
				}
				if (controls_[i].Controls.Count > 0)
				{
					this.AutoMagnetRecursivo(controls_[i].Controls);
				}
			}
		}

		/// <summary>
		/// Changes are ignored during the transient _Inicializar state and in new-record state, so
		/// only a change while viewing or editing calls PerformEditar.
		/// </summary>
		private void EventoValorMudado(object sender = null, EventArgs e = null)
		{
			if (this._Estado != IxnorenTabela.Estados._Inicializar && this._Estado != IxnorenTabela.Estados._Novo)
			{
				this.PerformEditar(null, null);
			}
		}

		private void _Form_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape cancels only while a record is being added or edited.
			if ((this._Estado == IxnorenTabela.Estados._Editar || this._Estado == IxnorenTabela.Estados._Novo) && e.KeyData == Keys.Escape)
			{
				this.PerformCancelar(null, null);
			}
		}

		/// <summary>
		/// Keeps the controls in step with the row the user focuses in the grid.
		/// </summary>
		private void RowMudado(object sender, EventArgs e)
		{
			this.RefreshDataForm();
		}

		/// <summary>
		/// _Inicializar (-1) marks both the starting state and the brief windows in which control
		/// changes must not start an edit.
		/// </summary>
		public enum Estados
		{
			_Inicializar = -1,
			_Ver,
			_Novo,
			_Editar
		}

		public delegate void EvHandlerAntesMudarEstadoObjs(IxnorenTabela.Estados estado_);

		public delegate void EvHandlerAntesPerformDisplayData();

		/// <summary>
		/// Handlers with ref bool set it to true to cancel the action that raises them.
		/// </summary>
		public delegate void EvHandlerAntesPerformDuplicar(ref bool cancelar_);

		public delegate void EvHandlerAntesPerformEditar(ref bool cancelar_);

		public delegate void EvHandlerAntesPerformEliminar(ref bool cancelar_);

		public delegate void EvHandlerAntesPerformGravar(ref bool cancelar_);

		public delegate void EvHandlerAntesPerformLimpa();

		public delegate void EvHandlerAntesPerformListagens(ref bool cancelar_);

		public delegate void EvHandlerAntesPerformNovo(ref bool cancelar_);

		public delegate void EvHandlerDepoisCancelar();

		public delegate void EvHandlerDepoisMudarEstadoObjs(IxnorenTabela.Estados estado_);

		public delegate void EvHandlerDepoisPerformDisplayData();

		public delegate void EvHandlerDepoisPerformDuplicar();

		public delegate void EvHandlerDepoisPerformEditar();

		public delegate void EvHandlerDepoisPerformEliminar();

		public delegate void EvHandlerDepoisPerformGravar();

		public delegate void EvHandlerDepoisPerformLimpa();

		public delegate void EvHandlerDepoisPerformNovo();
	}
}
