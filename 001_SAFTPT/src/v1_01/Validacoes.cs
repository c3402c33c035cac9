/*
 * Static helpers that normalise text and digit strings before the master-file classes store or
 * return them.
 */
using System;

namespace SAFT_PT.v1_01
{
    class Validacoes
    {
        /// <summary>
        /// Null becomes empty through the concatenation, and blank input takes defeito. The result
        /// is then cut to maxChar and trimmed again, so "AB CD" with maxChar 3 gives "AB".
        /// </summary>
        public static string SAFTPTtextTypeMandatory(int maxChar, object valor, string defeito = "")
        {
            string result = valor + "";
            result = result.Trim();

            if (result.Length == 0)
            {
                result = defeito;
            }
            else
            {
                result = valor.ToString().Trim() + "";
            }

            if(result != "")
            {
                if(result.Length <= maxChar)
                {
                    return result.Trim();
                }
                else
                {
                    return result.Substring(0, maxChar).Trim();
                }
            }
            else
            {
                return "";
            }

            
        }


        /// <summary>
        /// Clamps into the nine-digit range; for example, 12345 gives 100000000.
        /// </summary>
        public static int SAFTPTPortugueseVatNumber(int valor)
        {
            int result = 0;

            if (valor < 100000000)
            {
                result = 100000000;
            }
            else if (valor > 999999999)
            {
                result = 999999990;
            }
            else
            {
                result = valor;
            }

            return result;
        }

        /// <summary>
        /// Keeps, in order, the characters that char.IsDigit accepts. str must not be null.
        /// </summary>
        public static string GetNumberFromStr(string str)
        {
            string valor = "";

            for (int i = 0; i < str.Length; i++)
            {

                if (char.IsDigit(str[i]))
                    valor += str[i];
            }
            return valor;
        }
    }
}
