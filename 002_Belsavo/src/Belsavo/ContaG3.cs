/*
 * Holds an account's radical, code, name and taxpayer as mutable strings set by the constructor.
 * Conta is rebuilt on each read by joining radical and code with a dot, so radical "21" and code
 * "1" give "21.1".
 */
namespace Belsavo
{
    public class ContaG3
    {
        public ContaG3(string radical, string codigo, string nome, string contribuinte)
        {
            this.radical = radical;
            this.codigo = codigo;
            this.nome = nome;
            this.contribuinte = contribuinte;
        }

        string radical;
        public string Radical
        {
            get { return radical; }
            set { radical = value; }
        }
        string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }
        public string Conta
        {
            // No null check is made: a null part concatenates as empty, so a null radical with
            // code "7" yields ".7".
            get { return radical + "." + codigo; }
        }
        string contribuinte;
        public string Contribuinte
        {
            get { return contribuinte; }
            set { contribuinte = value; }
        }
        string nome;
        public string Nome
        {
            get { return nome; }
            set { nome = value; }
        }


    }
}
