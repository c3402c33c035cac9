/*
 * Holds the settings of one named application, which the constructor fills in from a fixed switch
 * on the name; after that, the public setters or fields can overwrite any value. criarBaseDados
 * later reads _SCRIPTBD and _CharSeparador, cuts the script at the separator and sends each piece
 * to the given connection one at a time. The field initializer for _CharSeparador runs before the
 * constructor body, so the separator is already set when the WSync script is built.
 */
using System;
using System.Windows.Forms;

namespace Belsavo
{
    class clsWFAP
    {
        public string _NomeAplicacao;
        public string _Descricao;
        public string _Prefixo;
        public string _TabelaReferencia;
        public string _SCRIPTBD;
        public string _VBaseDados;
        public bool _multiApp;
        /// <summary>
        /// This separator goes between statements in _SCRIPTBD. Only the WSync case inserts it, and
        /// criarBaseDados splits the script on each of its characters.
        /// </summary>
        public string _CharSeparador="»";
        public int _AcessoNumber;
        public string _BaseDados;
        public bool _UsaSigla;
        public bool _UsaXMLConfigs;
        

        /// <summary>
        /// The name must match a case exactly, including letter case. A name not in the switch
        /// leaves every string field null except the separator, the bools false and _AcessoNumber
        /// 0, the same 0 that SISTEMA sets on purpose.
        /// </summary>
        public clsWFAP(string nome_)
        {
            carregarAplicacao(nome_);
        }

        /// <summary>
        /// The setters only assign. Called after the constructor, they replace the values that
        /// carregarAplicacao loaded.
        /// </summary>
        public void SetNomeAplicacao(string valor_) {
            _NomeAplicacao = valor_;
        }

        public void SetDescricao(string valor_)
        {
            _Descricao = valor_;
        }

        public void SetPrefixo(string valor_)
        {
            _Prefixo = valor_;
        }

        public void SetTabelaRef(string valor_)
        {
            _TabelaReferencia = valor_;
        }
         
        public void SetScriptBD(string valor_)
        {
            _SCRIPTBD = valor_;
        }
        
        public void SetVersaoBD(string valor_)
        {
            _VBaseDados = valor_;
        }

        public void SetMultiApp(bool valor_)
        {
            _multiApp = valor_;
        }

        //Feito hardcoded para reduzir número de classes :(
        private void carregarAplicacao(string nome_)
        {
            // Each case fills only the fields it names, and the rest keep their defaults. For
            // example, SaftManager never sets _SCRIPTBD, so it stays null.
            switch (nome_)
            {
                case "CRM3":
                    _NomeAplicacao = "CRM3";
                    _Descricao = "Análises Gestão Administrativa";
                    _Prefixo = "g3";
                    _TabelaReferencia = "crm_contacto";
                    _SCRIPTBD = "X";
                    _VBaseDados = "1.0";
                    _AcessoNumber = 15;
                    _UsaXMLConfigs = true;
                    _multiApp = true;
                    _UsaSigla = true;
                    break;
                case "WSync":
                    _NomeAplicacao = "WSync";
                    _Descricao = "Belsavo Syncronizer";
                    _Prefixo = "";
                    _TabelaReferencia = "";
                    _VBaseDados = "1.0";
                    _AcessoNumber = -1;
                    _UsaSigla = false;
                    _multiApp = false;
                    _UsaXMLConfigs = false;
                    // _SCRIPTBD is still null here, and C# string concatenation treats null as
                    // empty, so the first += yields just the text. The result is four CREATE TABLE
                    // statements joined by three separators, with none after the last, so the
                    // split gives no empty trailing piece.
                    _SCRIPTBD += "Create Table tabela(";
                    _SCRIPTBD += " codsinc_tab char(6), ";
                    _SCRIPTBD += " nome_tab char(50), ";
                    _SCRIPTBD += " lpd_tab int, ";
                    _SCRIPTBD += " act_tab int, "; //ACT No caso da PostgreSQL é necessário conhecer a chave da tabela para que a actualização seja possível
                    _SCRIPTBD += " nv_tab int, ";
                    _SCRIPTBD += " le_tab int, ";
                    _SCRIPTBD += " filtro_tab char(200), ";
                    _SCRIPTBD += " CONSTRAINT pk_tabela PRIMARY KEY (codsinc_tab,nome_tab)) ";
                    _SCRIPTBD += _CharSeparador;
                    _SCRIPTBD += "Create Table sincronismo(";
                    _SCRIPTBD += " cod_sinc char(6), ";
                    _SCRIPTBD += " codorig_sinc char(6), ";
                    _SCRIPTBD += " coddes_sinc char(6), ";
                    _SCRIPTBD += " datault_sinc datetime, ";
                    _SCRIPTBD += " repet_sinc char(2), ";
                    _SCRIPTBD += " valrepet_sinc int, ";
                    _SCRIPTBD += " horainicio_sinc datetime, ";
                    _SCRIPTBD += " pref_sinc char(30), ";
                    _SCRIPTBD += " CONSTRAINT pk_sincronismo PRIMARY KEY (cod_sinc)) ";
                    _SCRIPTBD += _CharSeparador;
                    _SCRIPTBD += "Create Table ligacao(";
                    _SCRIPTBD += " cod_lig char(6), ";
                    _SCRIPTBD += " ender_lig char(100), ";
                    _SCRIPTBD += " bdd_lig char(50), ";
                    _SCRIPTBD += " user_lig char(50), ";
                    _SCRIPTBD += " pass_lig char(50), ";
                    _SCRIPTBD += " tipo_lig char(1), ";
                    _SCRIPTBD += " CONSTRAINT pk_ligacao PRIMARY KEY (cod_lig)) ";
                    _SCRIPTBD += _CharSeparador;
                    _SCRIPTBD += "Create Table configuracoes(";
                    _SCRIPTBD += " id_config int, ";
                    _SCRIPTBD += " autoinicia_config int, ";
                    _SCRIPTBD += " autominimiza_config int, ";
                    _SCRIPTBD += " CONSTRAINT pk_config PRIMARY KEY (id_config)) ";
                    break;
                case "SaftManager":
                    _NomeAplicacao = "SaftManager";
                    _Descricao = "Belsavo Saft-Manager";
                    _Prefixo = "";
                    _TabelaReferencia = "";
                    _VBaseDados = "1.0";
                    _AcessoNumber = -1;
                    _UsaSigla = false;
                    _multiApp = false;
                    _UsaXMLConfigs = false;
                    break;
                case "GENSIN3":
                    _NomeAplicacao = "GENSIN3";
                    _Descricao = "Gestão Ensino 3";
                    _Prefixo = "e3";
                    _TabelaReferencia = "inscricao";
                    _SCRIPTBD = "X";
                    _VBaseDados = "1.0";
                    _AcessoNumber = 13;
                    _multiApp = true;
                    _UsaSigla = true;
                    _UsaXMLConfigs = true;
                    break;
                case "SISTEMA":
                    _NomeAplicacao = "SISTEMA";
                    _Descricao = "Sistema";
                    _Prefixo = "";
                    _TabelaReferencia = "siglas";
                    _SCRIPTBD = "X";
                    _VBaseDados = "0";
                    _AcessoNumber = 0; //Acesso comum a ambas as aplicações
                    _multiApp = true;
                    _UsaSigla = false;
                    _UsaXMLConfigs = true; //Tem como objectivo organizar as configurações xml no mesmo diretório, mas distintos.
                    break;
            }
        }

        /// <summary>
        /// Every statement runs in order even if an earlier one fails. Each Execute failure is
        /// caught and only its message is written to the console, so the caller is not told that a
        /// table was not created.
        /// </summary>
        public void criarBaseDados(IxnorenSQL ligacao_)
        {
            // For WSync this gives four statements; for "X" it gives one; a null script throws
            // here before any statement runs.
            string[] tabelas= _SCRIPTBD.Split(_CharSeparador.ToCharArray());
            foreach (string tabela in tabelas)
            {
                try
                {
                    // Trim removes the spaces around each piece. ToLower then lowercases the whole
                    // statement, keywords, table names and column names alike, before it is sent;
                    // for an "X" script this sends the single statement "x".
                    ligacao_.Execute(tabela.Trim().ToLower());
                }
                catch (Exception e) { Console.WriteLine(e.Message); }
            }
        }
    }
}
