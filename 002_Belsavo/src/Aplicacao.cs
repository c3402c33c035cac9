using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace Belsavo
{
    /// <summary>
    /// Guarda a aplicação em curso, criada no arranque do programa
    /// </summary>
    static class Aplicacao
    {
        public static clsAplicacao _me;

        public static clsAplicacao definicoes()
        {
            return _me;
        }
    }

    /// <summary>
    /// Caminhos da aplicação
    /// </summary>
    class clsAplicacaoPaths
    {
        //pasta onde está o executável
        public string _PATHaplicacao;

        public clsAplicacaoPaths()
        {
            _PATHaplicacao = Application.StartupPath;
        }
    }

    /// <summary>
    /// Definições gerais: a aplicação (clsWFAP), os argumentos da linha de comandos e as validações
    /// de utilizador e sigla na base de dados de sistema
    /// </summary>
    class clsAplicacaoGerais
    {
        public clsWFAP _aplicacao;
        public List<string> _Argumentos;

        public clsAplicacaoGerais(string nomeAplicacao_, string[] argumentos_)
        {
            _aplicacao = new clsWFAP(nomeAplicacao_);
            _Argumentos = new List<string>(argumentos_);
        }

        //devolve o valor que segue a flag nos argumentos (ex.: "/opr utilizador"), ou "" se não houver
        public string GetArgumento(string flag_)
        {
            int posicao_ = _Argumentos.IndexOf(flag_);
            if (posicao_ < 0 || posicao_ + 1 >= _Argumentos.Count)
                return "";
            return _Argumentos[posicao_ + 1];
        }

        //lê o ficheiro de configurações (formato do IniToXML) para a ligação principal
        public bool SetINI(string endereco_)
        {
            try
            {
                XmlDocument documento_ = new XmlDocument();
                documento_.XmlResolver = null;
                documento_.Load(endereco_);
                XmlNode definicao_ = documento_.DocumentElement.SelectSingleNode("definicao");
                if (definicao_ == null || definicao_["server"] == null)
                    return false;

                IxnorenSQL ligacao_ = Aplicacao.definicoes()._SQL._ligacao1;
                ligacao_._server = definicao_["server"].InnerText;
                ligacao_._user = definicao_["user"] == null ? "" : definicao_["user"].InnerText;
                // a palavra passe é guardada tal como está no ficheiro
                ligacao_._pass = definicao_["pass"] == null ? "" : definicao_["pass"].InnerText;
                if (definicao_["timeout"] != null)
                    int.TryParse(definicao_["timeout"].InnerText, out ligacao_._timeout);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //valida o utilizador, a palavra passe e o acesso à aplicação na base de dados de sistema
        public MetodoGerais.Validacao validarUser(string user_, string pass_, int acessoNumber_)
        {
            IxnorenSQL sistema_ = Aplicacao.definicoes()._SQL._ligacaoSistema;
            try
            {
                DataTable utilizador_ = sistema_.ExecuteComParametro("select pass_util from utilizadores where cod_util = @valor", "@valor", user_.Trim());
                if (utilizador_.Rows.Count == 0)
                    return MetodoGerais.Validacao.vAcessoRestrito;
                if (utilizador_.Rows[0]["pass_util"].ToString().Trim() != pass_.Trim())
                    return MetodoGerais.Validacao.vPassIncorrecta;

                // o acesso 0 é comum a todas as aplicações
                DataTable acessos_ = sistema_.ExecuteComParametro("select acesso_ac from acessos where cod_util = @valor", "@valor", user_.Trim());
                foreach (DataRow acesso_ in acessos_.Rows)
                {
                    int numero_ = Convert.ToInt32(acesso_["acesso_ac"]);
                    if (numero_ == acessoNumber_ || numero_ == 0)
                        return MetodoGerais.Validacao.vTudoFixe;
                }
                return MetodoGerais.Validacao.vSemAcessoAPP;
            }
            catch (Exception)
            {
                return MetodoGerais.Validacao.vSemLigacao;
            }
        }

        //valida a sigla e a palavra passe; a sigla só é válida até à sua data de validade
        public MetodoGerais.Validacao validarSigla(string sigla_, string pass_, DateTime data_)
        {
            IxnorenSQL sistema_ = Aplicacao.definicoes()._SQL._ligacaoSistema;
            try
            {
                DataTable sigla = sistema_.ExecuteComParametro("select pass_sigla, validade_sigla from siglas where cod_sigla = @valor", "@valor", sigla_.Trim());
                if (sigla.Rows.Count == 0)
                    return MetodoGerais.Validacao.vÑExisteSigla;
                if (sigla.Rows[0]["pass_sigla"].ToString().Trim() != pass_.Trim())
                    return MetodoGerais.Validacao.vPassIncorrecta;
                if (sigla.Rows[0]["validade_sigla"] == DBNull.Value || Convert.ToDateTime(sigla.Rows[0]["validade_sigla"]) < data_)
                    return MetodoGerais.Validacao.vAcessoRestrito;
                return MetodoGerais.Validacao.vTudoFixe;
            }
            catch (Exception)
            {
                return MetodoGerais.Validacao.vSemLigacao;
            }
        }
    }
}
