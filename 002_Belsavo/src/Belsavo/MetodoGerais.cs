using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MySql.Data.MySqlClient;
using MySql.Data.Types;

namespace Belsavo
{
    class MetodoGerais
    {
        //retorna um código de acordo com as validações de existência e dados de login
        public enum Validacao {vTudoFixe = 0, vÑExisteSigla = 1, vPassIncorrecta = 2, vÑExisteSiglaGA = 3, vAcessoRestrito = 4, vSemLigacao = 5, vSemAcessoAPP = 6}
        /// <summary>
        /// Returns File.Exists directly, false for a missing file or an invalid path.
        /// </summary>
        public static bool FicheiroExiste(string endereco_)
        {
            if (File.Exists(endereco_))
                return true;
            else
                return false;
        }

        //verifica se é numérico
        public static bool IsNumeric(object valor_)
        {
            //converte para string
            valor_ = valor_+"";
            // After the concatenation above the value is always a string, so the else branch is
            // never reached and null becomes the empty string, which is not numeric.
            if (valor_ is string)
            {
                double numero_;
                //se der para fazer o Parse, é numérico
                return Double.TryParse(valor_.ToString(), out numero_);
            }else
                return false;
        }

      //método para buscar o sucessor de um número
      //os valores que recebe podem ser: int, long, double, DateTime, byte, float, decimal
      //no caso de um número retorna um double, no caso de um DateTime retorna o dia seguinte
        public static object GetSucessor(object valor_)
        {
          // Values of other types, including strings, return 1 unchanged. A failure returns 0.
          object retorno_ = 1;
          try
          {
            //tipo Number
            if (    (valor_ is int) || (valor_ is long) || (valor_ is double) || (valor_ is float)
                 || (valor_ is Byte)|| (valor_ is decimal))
            {
              //soma 1 ao número
              retorno_ = Convert.ToDouble(valor_) + 1;
            }else
            //tipo String
            if(valor_ is String)
            {
            }else
            //tipo DateTime
            if (valor_ is DateTime)
            {
              // The date goes through ToString and Parse, so this depends on the current culture
              // giving a text it can read back.
              retorno_ = DateTime.Parse(valor_.ToString()).AddDays(1);
            }
          }
          //Se ocorrer um erro...
          catch(Exception ex)
          {
            retorno_ = 0;
          }
          return retorno_;
        }

        //método responsável por manter o estilo da janela atual. Passando como parâmetros o objeto XtraForm e LookAndFeel
        public static void setMyStyle(DevExpress.XtraEditors.XtraForm f, DevExpress.LookAndFeel.DefaultLookAndFeel lf)
        {
            // If no application instance is active yet, both skins keep what they already had.
            if (Aplicacao._me != null)
            {
                f.LookAndFeel.SkinName = Aplicacao._me._style;
                lf.LookAndFeel.SkinName = Aplicacao._me._style;
            }
        }

        /// <summary>
        /// Copies into each destination column named by a key the source column named by its value.
        /// A failure on one field is written to the console and the loop goes on, so the result is
        /// always true even when some fields were not copied.
        /// </summary>
        public static bool CopiarLinhaDeRecSetParaRecSet(System.Data.DataRow recOrigem_, System.Data.DataRow recDestino_, ref Dictionary<string, string> camposAPassar_)
        {
            bool bRet = true;
            
            for (int i = 0; i < camposAPassar_.Count; i++)
            {
                string campoDestino_ = camposAPassar_.ElementAt(i).Key;
                string campoOrigem_ = camposAPassar_.ElementAt(i).Value;
                object valor = recOrigem_[campoOrigem_];
                try
                {
	                //Se o campo de destino for de texto, retira os espaços finais e ajusta o tamanho
	                object defeitoCampoDestino_ = BuscarDefault(recDestino_.Table.Columns[campoDestino_].DataType);
	                // BuscarDefault returns a single space only for String and Char, so this
	                // branch runs just for text destinations. A null source value would throw here
	                // and that field is skipped.
	                if ((defeitoCampoDestino_.ToString() == " "))
	                {
                        valor = valor.ToString().TrimEnd();
                        //verifica se o campo do destino é menor que o do origem e vai buscar o correto automaticamente.
                        if (valor.ToString().Length > recDestino_.Table.Columns[campoDestino_].MaxLength && recDestino_.Table.Columns[campoDestino_].MaxLength > 0)
                            valor = valor.ToString().Substring(0, recDestino_.Table.Columns[campoDestino_].MaxLength);
	                }
	
	                if (recDestino_.Table.Columns[campoDestino_].DataType.FullName == "MySql.Data.Types.MySqlDateTime")
	                {
	                    // A MySqlDateTime column is filled from a formatted text. IxnorenSQL's MySQL
	                    // connections return DateTime, so only a table built elsewhere reaches this;
	                    // a source value that is not a boxed DateTime fails the cast and is skipped.
	                    recDestino_[campoDestino_] = new MySqlDateTime(((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss"));
	                }
	                else
	                {
		                recDestino_[campoDestino_] = valor;
	                } 
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Campo não existe no destino (" + campoDestino_ + ").");
                }
            }
            return bRet;
        }

        /// <summary>
        /// Gives a placeholder default per column type: a space for text, 0 for numbers, 1901-01-01
        /// for dates, and an empty string for Byte and SByte. Any other type also gets 0. Callers
        /// compare the result by its text, so its exact value matters.
        /// </summary>
        public static object BuscarDefault(Type tipo_)
        {
            object retorno_ = null;

            if ((tipo_ == Type.GetType("System.String")) || (tipo_ == Type.GetType("System.Char")))
            {
                retorno_ = " ";
            } else if ((tipo_ == Type.GetType("System.Decimal")) || (tipo_ == Type.GetType("System.Double")) || (tipo_ == Type.GetType("System.Int16")) ||
                        (tipo_ == Type.GetType("System.Int32")) || (tipo_ == Type.GetType("System.Int64")) || (tipo_ == Type.GetType("System.Single")) ||
                        (tipo_ == Type.GetType("System.UInt16")) || (tipo_ == Type.GetType("System.Uint32")) || (tipo_ == Type.GetType("System.UInt64")))
            {
                retorno_ = 0;

            }
            else if (tipo_ == Type.GetType("System.DateTime"))
            {
                // Dates default to 1 January 1901 instead of DateTime.MinValue.
                retorno_ = new DateTime(1901, 1, 1);
            } else if(tipo_.FullName == "MySql.Data.Types.MySqlDateTime")
            {
                retorno_ = new MySqlDateTime(1901, 1, 1, 0, 0, 0, 0);
            }else if((tipo_ == Type.GetType("System.Byte")) || (tipo_ == Type.GetType("System.SByte"))){
                retorno_="";
            }else{
                retorno_ = 0;
            }

            return retorno_;
        }

        /// <summary>
        /// Treats "true", "s", "yes", "sim" and the numbers 1 and -1 as true, ignoring case and
        /// surrounding spaces. Anything else, including a null that fails on ToString, gives
        /// defeito_.
        /// </summary>
        public static bool GetBooleano(object valor_, bool defeito_= false)
        {
            bool retorno_=defeito_;
            try
            {
                string texto_=valor_.ToString().Trim().ToLower();

            // The text "ss" skips every check and keeps defeito_.
            if(texto_!="ss")
            {
                //se for numérico
                if(IsNumeric(texto_))
                {
                    //vamos buscar a parte da frente do ponto
                    try
                    {
                    // Keeps only the part before the current culture's decimal separator, so
                    // "1.0" becomes "1", and so does "1,00" under Portuguese. With no separator,
                    // IndexOf returns -1, Substring throws, and the text is left as it is.
                    texto_ = texto_.Substring(0, texto_.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                    }catch (Exception)
                    {}


                    //se o número for 1 ou -1 é verdadeiro, caso contrário é fasle...
                    if((Convert.ToInt32(texto_)==1)||(Convert.ToInt32(texto_)==-1))
                    {
                        retorno_=true;
                    }
                }else
                //caso seja string verificamos...
                if((texto_=="true")|| (texto_=="s")|| (texto_=="yes") || (texto_=="sim"))
                {
                        retorno_=true;
                }
            }
            }catch(Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return retorno_;
        }

    }
}
