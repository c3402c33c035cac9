/*
 * A column value moves through one shared field, _Valor: RefreshValor loads it from the table,
 * ClassToForm writes it into the control, and FormToClass reads the control back into it. When
 * AddValor pairs exist, every conversion goes through that map, whose keys are stored values and
 * whose values are what the control shows. GetValorDefinido maps stored to shown, and
 * GetChaveDefinido maps shown to stored. ClassToForm needs _Valor non-null, and _Propriedades set
 * for textedit and campocontrolo controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Belsavo;
using DevExpress.Data;
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using System.Data.Odbc;

namespace Belsavo
{
    /// <summary>
    /// Links one database column of a IxnorenTabela to a form control, and copies values between
    /// the column and the control based on the control's type name.
    /// </summary>
    class IxnorenCampoClass
    {
        /// <summary>
        /// Only the column name, control and table are set here; _Chave, _Valor and _Propriedades
        /// keep their defaults until the caller assigns them.
        /// </summary>
        public IxnorenCampoClass(string campo_, Control controlo_,IxnorenTabela xTabela_)
        {
            _Campo = campo_;
            _Controlo = controlo_;
            _xTabela = xTabela_;
        }

        public string _Campo;
        public bool _Chave;
        public object _Valor;
        public Control _Controlo;
        public IxnorenTabela _xTabela;
        public DataColumn _Propriedades;


        //criar valores de troca nos checkedit
        public Dictionary<object, object> _Valores = new Dictionary<object, object>();

        //para os controlo dependentes do checkedit
        public Dictionary<Control, bool> _ControlosDependentesDoCheckBox = new Dictionary<Control, bool>();

        


        public string _NomeDoControlo
        {
            // Matching uses the exact runtime type name, lower-cased, so a subclass of TextEdit
            // with another name falls to the default branches below.
            get { return _Controlo.GetType().Name.ToLower(); }
        }
        
        public bool _ValoresDefinidos
        {
            // A single AddValor call switches ClassToForm and GetValueFromControl to the map for
            // every control type.
            get { if (_Valores.Count > 0) return true; else return false; }
        }



        #region Funções e Procedimentos

        // query retorna colunas obrigatorias =>> Codigo e Descrição
        public void SetLista(IxnorenSQL ligacao_,string query_)
        {
        }






        public void AddValor(object valorDB_, object LayoutApresentar_)
        {
            // Dictionary.Add throws ArgumentException if the stored value was already added.
            _Valores.Add(valorDB_, LayoutApresentar_);
        }
        public object GetValoresValor(int index_)
        {
            // The index counts through the dictionary's enumeration; an index past the end throws
            // ArgumentOutOfRangeException.
            return _Valores.ElementAt(index_).Key;
        }
        public object GetValoresCampo(int index_)
        {
            return _Valores.ElementAt(index_).Value;
        }

        public void AddDependenciaDoCheckBox(object controlo_, bool estadoEnable_)
        {
            // The cast throws if the object is not a Control, and adding the same control twice
            // throws.
            _ControlosDependentesDoCheckBox.Add((Control)controlo_, estadoEnable_);
        }




        public object GetValorDefinido(object nvalor_)
        {
            if (_ValoresDefinidos)
            {
                bool v = false;

                for (int a = 0; a < _Valores.Count; a++)
                {
                    // Both sides are trimmed and lower-cased. With the pair "S" to "Sim", the
                    // input "s " returns "Sim".
                    if (_Valores.ElementAt(a).Key.ToString().Trim().ToLower() == nvalor_.ToString().ToLower().Trim())
                    {
                        nvalor_ = _Valores.ElementAt(a).Value;
                        v = true; break;
                    }
                }

                // A value not in the map becomes an empty string, not the input. _Valor keeps
                // the stored value.
                if (!v)
                    nvalor_ = "";
            }
            else
                _Valor = nvalor_;

            return nvalor_;
        }

        /// <summary>
        /// Reverse lookup against the shown values, and it writes the matched key into _Valor as a
        /// side effect. With "S" to 1 and "N" to 0, GetChaveDefinido(1) compares "1" with "1" and
        /// sets _Valor to "S".
        /// </summary>
        public object GetChaveDefinido(object nvalor_)
        {
            if (_ValoresDefinidos)
            {
                bool v = false;

                for (int a = 0; a < _Valores.Count; a++)
                {
                    if (_Valores.ElementAt(a).Value.ToString().Trim().ToLower() == nvalor_.ToString().ToLower().Trim())
                    {
                        _Valor = _Valores.ElementAt(a).Key;
                        v = true; break;
                    }
                }

                if (!v)
                    _Valor = "";
            }
            else
                _Valor = nvalor_;


            return _Valor;
        }

        /// <summary>
        /// Call this before ClassToForm so the control shows the table's current value.
        /// </summary>
        public void RefreshValor()
        {
            _Valor = _xTabela.GetValorColuna(_Campo);
        }

        public void ClassToForm()
        {
            if (_ValoresDefinidos)
            {
                switch (_NomeDoControlo.ToLower())
                {
                    case "checkedit":
                        ((DevExpress.XtraEditors.CheckEdit)this._Controlo).Checked = MetodoGerais.GetBooleano(GetValorDefinido(_Valor.ToString()).ToString().Trim(), false); break;
                    default:
                        _Controlo.Text = GetValorDefinido(_Valor.ToString()).ToString().Trim(); break;
                }
            }
            else
            switch (_NomeDoControlo.ToLower())
            {
                case "checkedit":
                    ((DevExpress.XtraEditors.CheckEdit)this._Controlo).Checked = MetodoGerais.GetBooleano(_Valor,false); break;
                case "textedit":
                    // DataColumn.MaxLength is -1 when the column has no limit, so the editor's
                    // limit is changed only for limited columns.
                    if (_Propriedades.MaxLength > -1)
                    ((DevExpress.XtraEditors.TextEdit)_Controlo).Properties.MaxLength = _Propriedades.MaxLength;
                    _Controlo.Text = _Valor.ToString().Trim(); break;
                case "calcedit":
                    // An empty value becomes 0 first; other non-numeric text makes decimal.Parse
                    // throw.
                    if (_Valor.ToString() == "") _Valor = 0;
                    ((DevExpress.XtraEditors.CalcEdit)this._Controlo).EditValue = decimal.Parse(_Valor.ToString());break;
                case "dateedit":
                    // An empty value becomes 1901-01-01, which is converted like any other value.
                    if (_Valor.ToString() == "") _Valor = "1901-01-01 00:00:00";
                    // A value that does not convert is ignored, and the editor keeps its previous
                    // date.
                    try
                    {
                        ((DevExpress.XtraEditors.DateEdit)this._Controlo).DateTime = Convert.ToDateTime(_Valor);
                    }
                    catch (Exception)
                    {
                    }break;
                // Setting Text on CampoControlo also looks up and shows the matching description.
                case "campocontrolo":
                    ((Belsavo.CampoControlo)this._Controlo).Text = _Valor.ToString().Trim(); 
                    if (_Propriedades.MaxLength > -1)
                        ((Belsavo.CampoControlo)this._Controlo)._MaxLength = _Propriedades.MaxLength;
                    break;
                default:
                    _Controlo.Text = _Valor.ToString().Trim(); break;
            }
        }
        public void FormToClass()
        {
            // With a map, GetChaveDefinido has already set _Valor to the same result.
            _Valor = GetValueFromControl();
        }

        /// <summary>
        /// A checkbox yields the ints 1 or 0 and a calculator its Value. Any other control, dates
        /// included, yields trimmed text, unlike ClassToForm, which converts dates.
        /// </summary>
        public object GetValueFromControl()
        {
            object v=null;

            if (_ValoresDefinidos)
            {
                switch (_NomeDoControlo.ToLower())
                {
                    case "checkedit":
                        if (((DevExpress.XtraEditors.CheckEdit)this._Controlo).Checked)
                        {
                            // The checked state is looked up among the shown values to find the
                            // stored key; an unmatched state gives "".
                            v = GetChaveDefinido(1); break;
                        }
                        else
                        {
                            v = GetChaveDefinido(0); break;
                        }
                       
                    default:
                        v = GetChaveDefinido(_Controlo.Text); break;
                }
            }
            else
                switch (_NomeDoControlo.ToLower())
                {
                    case "checkedit":
                        if (((DevExpress.XtraEditors.CheckEdit)this._Controlo).Checked)
                        {
                            v = 1; break;
                        }
                        else
                        {
                            v = 0; break;
                        }
                    case "textedit":
                        v = _Controlo.Text.Trim(); break;
                    case "calcedit":
                        v = ((DevExpress.XtraEditors.CalcEdit)this._Controlo).Value; break;
                    case "campocontrolo":
                        v = ((Belsavo.CampoControlo)this._Controlo).Text.Trim(); break;
                    default:
                        v = _Controlo.Text.Trim(); break;
                }

            return v;
        }
        #endregion
    }
}
