using System;
using System.Windows.Forms;

namespace Belsavo
{
    static class Program
    {
        /// <summary>
        /// Arranque do programa: cria a janela principal e a aplicação, e mostra a janela se o
        /// arranque da aplicação tiver sucesso.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormaSAFT_1_03 janelaPrincipal = new FormaSAFT_1_03();
            Aplicacao._me = new clsAplicacao("SaftManager", janelaPrincipal, args, "Seven Classic");
            if (Aplicacao._me.start())
            {
                Application.Run(janelaPrincipal);
            }
        }
    }

    /// <summary>
    /// Plain record of one sales document: its type, number, customer, date, total and VAT. It has
    /// no validation, and every field can be changed after construction.
    /// </summary>
    public class DocG3
    {
        private string tipo;
        private int numero;
        private string cliente;
        private DateTime data;
        private decimal total;
        private decimal iva;

        public DocG3(string tipo, int numero, string cliente, DateTime data, decimal total, decimal iva)
        {
            this.tipo = tipo;
            this.numero = numero;
            this.cliente = cliente;
            this.data = data;
            this.total = total;
            this.iva = iva;
        }

        public string Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        public int Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        public string Cliente
        {
            get { return cliente; }
            set { cliente = value; }
        }

        public DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        public decimal Total
        {
            get { return total; }
            set { total = value; }
        }

        public decimal Iva
        {
            get { return iva; }
            set { iva = value; }
        }
    }



 /// <summary>
 /// Holds four IxnorenSQL connections that are created empty at startup, so the Set methods can always
 /// disconnect the current one first without checking for null.
 /// </summary>
 class clsAplicacaoSQL
    {
        public IxnorenSQL _ligacao1;
        public IxnorenSQL _ligacao2;
        public IxnorenSQL _ligacao3;
        public IxnorenSQL _ligacaoSistema;

        public clsAplicacaoSQL()
        {
            _ligacao1 = new IxnorenSQL();
            _ligacao2 = new IxnorenSQL();
            _ligacao3 = new IxnorenSQL();
            _ligacaoSistema = new IxnorenSQL();
        }

        //coloca a ligação como a ligação principal da aplicação
        public void SetLigacao(IxnorenSQL valor_)
        {
            // The old connection is closed before it is replaced. If the same instance is passed
            // back in, it ends up disconnected.
            _ligacao1.desconectar();
            _ligacao1 = valor_;
        }

        //coloca a ligação como a ligação principal da aplicação
        public void SetLigacao(string servidor_, string basedados_, string user_, string pass_)
        {
            _ligacao1.desconectar();
            _ligacao1 = new IxnorenSQL();
            // The string overloads always connect as SQL Server with the value 3000 passed to
            // IxnorenSQL. These Set methods differ only in which field they replace.
            _ligacao1.conectar(servidor_, basedados_, user_, pass_, IxnorenSQL.ServerType._SQLServer, 3000);
        }

        //coloca a ligação como a segunda ligação da aplicação
        public void SetLigacao2(IxnorenSQL valor_)
        {
            _ligacao2.desconectar();
            _ligacao2 = valor_;
        }

        //coloca a ligação como a segunda ligação da aplicação
        public void SetLigacao2(string servidor_, string basedados_, string user_, string pass_)
        {
            _ligacao2.desconectar();
            _ligacao2 = new IxnorenSQL();
            _ligacao2.conectar(servidor_, basedados_, user_, pass_, IxnorenSQL.ServerType._SQLServer, 3000);
        }

        //coloca a ligação como a terceira ligação da aplicação
        public void SetLigacao3(IxnorenSQL valor_)
        {
            _ligacao3.desconectar();
            _ligacao3 = valor_;
        }

        //coloca a ligação como a terceira ligação da aplicação
        public void SetLigacao3(string servidor_, string basedados_, string user_, string pass_)
        {
            _ligacao3.desconectar();
            _ligacao3 = new IxnorenSQL();
            _ligacao3.conectar(servidor_, basedados_, user_, pass_, IxnorenSQL.ServerType._SQLServer, 3000);
        }

        //coloca a ligação como a ligação de sistema da aplicação
        public void SetLigacaoSistema(IxnorenSQL valor_)
        {
            _ligacaoSistema.desconectar();
            _ligacaoSistema = valor_;
        }

        //coloca a ligação como a ligação de sistema da aplicação
        public void SetLigacaoSistema(string servidor_, string basedados_, string user_, string pass_)
        {
            _ligacaoSistema.desconectar();
            _ligacaoSistema = new IxnorenSQL();
            _ligacaoSistema.conectar(servidor_, basedados_, user_, pass_, IxnorenSQL.ServerType._SQLServer, 3000);
        }
    }


    //contas da Conta Corrente

    public class ContaGA
    {
        private string radical;

        public ContaGA(string radical, string codigo, string nome, string contribuinte)
        {
            this.radical = radical;
            this.codigo = codigo;
            this.nome = nome;
            this.contribuinte = contribuinte;
        }

        public string Radical
        {
            get { return radical; }
            set { radical = value; }
        }

        private string codigo;

        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        /// <summary>
        /// The full account is the radical and the code joined by a dot, for example "21" and
        /// "1005" give "21.1005". A null part is treated as empty text.
        /// </summary>
        public string Conta
        {
            get {  return radical + "." + codigo; }
        }

        private string contribuinte;

        public string Contribuinte
        {
            get { return contribuinte; }
            set { contribuinte = value; }
        }
        private string nome;

        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }
    }
}
