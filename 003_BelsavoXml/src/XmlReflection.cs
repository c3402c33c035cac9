/*
 * Builds XML elements from object instances by walking an XSD: schema element names select private
 * instance fields of the same name, and the field values become element text. SetCaminhoEsquema
 * must be called first, because it compiles the schema set whose global elements are the starting
 * points. CriarXmlElement(nome, objecto) finds the named element, and ProcurarElementos flattens
 * its content into a list of child declarations. EscreverElemento replaces each xs:choice with one
 * alternative through EscolherCampo, then recurses into complex children and formats simple ones
 * with FormatarValor. All state is static and shared: one XmlDocument owns every created element,
 * and one schema set serves every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Reflection;
using System.Xml.Schema;

namespace Belsavo.Xml
{
    /// <summary>
    /// Esta Classe e a versao 1 do XML Reflection
    /// Tem como objectivo obter informaçao de um Objectos e poder fazer a conversão para um XML Document
    /// Para efectuar esta operação é necessario um XML Schema com dados adicionais
    /// </summary>
    public static class XmlReflection
    {
        /// <summary>
        /// Every element built by this class belongs to this shared document, and none is appended
        /// to it; callers must attach the returned elements themselves.
        /// </summary>
        private static System.Xml.XmlDocument doc;
        /// <summary>
        /// The set holds at most one schema added by SetCaminhoEsquema at a time, plus any schemas
        /// that one pulls in.
        /// </summary>
        private static System.Xml.Schema.XmlSchemaSet conjuntoDeEsquemas;
        /// <summary>
        /// Keeps the most recently added schema so the next SetCaminhoEsquema call can remove it.
        /// </summary>
        private static System.Xml.Schema.XmlSchema esquema;

        static XmlReflection()
        {
            doc = new XmlDocument();
            conjuntoDeEsquemas = new XmlSchemaSet();
        }

        /// <summary>
        /// Define o Nome, Nome Espaço (http://) e o caminho do XML Schema para o guiar na construção
        /// </summary>
        public static void SetCaminhoEsquema(string nspace, string ficheiro)
        {

            // The previous schema is removed before the new one is added, so global element names
            // from an earlier schema do not remain.
            if (conjuntoDeEsquemas.Count > 0)
            {
                //Elimina o anterior esquema
                conjuntoDeEsquemas.Remove(esquema);
            }
            //Adiciona o novo esquema
            conjuntoDeEsquemas.Add(nspace, ficheiro);
            //Obtem as informações do Atual esquema
            foreach (XmlSchema item in conjuntoDeEsquemas.Schemas())
            {
                // When the schema includes or imports others, Schemas() returns several, and only
                // the last one enumerated is kept in esquema.
                esquema = item;
            }
            // A new handler is attached on every call, so after several calls the same handler is
            // subscribed more than once; the first one to run throws.
            conjuntoDeEsquemas.ValidationEventHandler += new ValidationEventHandler(validarSchema);
            // Compile fills GlobalElements and each element's ElementSchemaType, which
            // ProcurarElementos depends on; any schema error aborts here through validarSchema.
            conjuntoDeEsquemas.Compile();
        }

        private static void validarSchema(object sender, ValidationEventArgs args)
        {
            // Only errors stop compilation; warnings are ignored.
            if (args.Severity == XmlSeverityType.Error)
            {
                throw args.Exception;
            }
        }

        /// <summary>
        /// Obtem o XML Document
        /// </summary>
        public static XmlDocument Documento
        {
            // Replacing the document affects only later calls, because elements created before
            // still belong to the old document and cannot be appended to the new one without
            // ImportNode.
            get { return doc; }
            set { doc = value; }
        }

        /// <summary>
        /// Cria um novo XmlElement
        /// </summary>
        /// <param name="nome">Nome do elemento</param>
        /// <param name="valor">Valor do elemento</param>
        /// <returns>Elemento XML</returns>
        public static XmlElement CriarXmlElement(string nome, string valor)
        {
            // CreateElement(nome) creates the element with no namespace, even when the schema
            // declares a target namespace.
            XmlElement ele = doc.CreateElement(nome);
            XmlNode texto = doc.CreateTextNode(valor);
            ele.AppendChild(texto);
            return ele;
        }

        /// <summary>
        /// Cria um novo Elemento Xml
        /// </summary>
        /// <param name="nome">Nome do Elemento</param>
        /// <returns>XmlElement</returns>
        public static XmlElement CriarXmlElement(string nome)
        {
            // The element gets an empty text child rather than no child at all.
            return CriarXmlElement(nome, "");
        }

        /// <summary>
        /// Cria um XmlElement a partir dos campos e propriedades do objecto com o nome igual ao definido no XmlSchema
        /// </summary>
        /// <param name="nome">Nome do Objecto a procurar no XmlSchema</param>
        /// <param name="objecto">Objecto a converter para XmlDocument</param>
        /// <returns></returns>
        public static XmlElement CriarXmlElement(string nome,object objecto)
        {
            // Before SetCaminhoEsquema has run, GlobalElements is empty and this returns null.
            return CriarXmlElement(nome, objecto, conjuntoDeEsquemas.GlobalElements.Values);
        }

        /// <summary>
        /// The collection to search is either the schema's global elements or the parent's field
        /// list; in the second case a nested complex element is found among its siblings, which
        /// gives access to its locally declared content.
        /// </summary>
        private static XmlElement CriarXmlElement(string nome, object objecto, IEnumerable elementos)
        {
            //Procura os Elementos
            List<XmlSchemaObject> campos = ProcurarElementos(nome, elementos);
            XmlElement elemento = CriarXmlElement(nome);
            // When the name is unknown or the complex type has no group content, there are no
            // fields, and null is returned instead of an empty element.
            if (campos.Count > 0)
            {
                //Escreve o Elemento
                return EscreverElemento(elemento, campos, objecto);
            }
            else
                return null;
        }

       

        //Procura no XMLSchema
        private static List<XmlSchemaObject> ProcurarElementos(string nome, IEnumerable elementos)
        {
            List<XmlSchemaObject> campos = new List<XmlSchemaObject>();
            // OfType skips choices, xs:any and nested groups in the collection, so only element
            // declarations can match by name.
            foreach (XmlSchemaElement element in elementos.OfType<XmlSchemaElement>())
            {
                if (!element.QualifiedName.IsEmpty)
                {
                    string nomeelement = element.QualifiedName.Name;
                    // Only the local name is compared, so an element with the same name in another
                    // namespace also matches.
                    if (nomeelement == nome)
                    {
                        #region Complex Types
                        if (element.ElementSchemaType is XmlSchemaComplexType)
                        {
                            XmlSchemaComplexType tipo = element.ElementSchemaType as XmlSchemaComplexType;
                            // Sequence, choice and all particles all derive from
                            // XmlSchemaGroupBase; a type with empty or simple content is not one
                            // of them and yields no fields.
                            if (tipo.ContentTypeParticle is XmlSchemaGroupBase)
                            {
                                XmlSchemaGroupBase sequencia = tipo.ContentTypeParticle as XmlSchemaGroupBase;
                                // Only one level is flattened, e.g. sequence[a, sequence[b, c],
                                // choice[d, e]] becomes [a, b, c, choice[d, e]], with the choice
                                // left for EscreverElemento to resolve.
                                foreach (XmlSchemaObject xso in sequencia.Items)
                                {
                                    //Uma sequencia dentro da sequencia junta os seus elementos
                                    if (xso is XmlSchemaSequence)
                                        campos.AddRange((xso as XmlSchemaSequence).Items.Cast<XmlSchemaObject>());
                                    else
                                        campos.Add(xso);
                                }
                            } 
                        }
                        #endregion
                        #region Simple Types
                        //Ou pode ser um XmlSchemaSimpleType (Valores delimitados)
                        //Este não necessita de sequencia ou escolha nos filhos
                        else if (element.ElementSchemaType is XmlSchemaSimpleType)
                        {
                            // A simple-typed element is its own single field, so the caller looks
                            // up a field of the same name on the object.
                            campos.Add(element);
                       }
                        #endregion
                        // The search stops at the first declaration with the name, so a duplicate
                        // name later in the collection is never used.
                        break;
                    }
                }
            }
            return campos;
        }

        private static XmlElement EscreverElemento(XmlElement elemento, List<XmlSchemaObject> campos, object objecto)
        {
            // A null object gives null, which every caller treats as "append nothing".
            if (objecto != null)
            {
                Type tipo = objecto.GetType();

                //Filtra as Escolhas se existirem!
                bool escolhaEncontrada = true;
                // Replacing a choice changes the list, and a List enumeration cannot go on after
                // that, so the loop breaks and scans again from the start until no choice is left.
                while (escolhaEncontrada)
                {
                    escolhaEncontrada = false;
                    foreach (XmlSchemaObject campo in campos)
                    {
                        if (campo is XmlSchemaChoice)
                        {
                            EscolherCampo(objecto, campos, (campo as XmlSchemaChoice));
                            escolhaEncontrada = true;
                            break;
                        }
                    }
                }
                
                //Escreve no XmlDocument
                foreach (XmlSchemaObject campo in campos)
                {
                    //Procura o elemento pelo nome
                    XmlSchemaElement elem = campo as XmlSchemaElement;
                    //Um item que não é elemento (xs:any) não tem campo
                    if (elem == null) continue;
                    // Only non-public instance fields declared on the runtime type itself are
                    // found; public fields, properties and private fields of base classes are
                    // ignored, and the element is skipped without output.
                    System.Reflection.FieldInfo valor = tipo.GetField(elem.QualifiedName.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (valor != null)
                    {
                        //verifica se e um tipo de array/lista
                        if (elem.RefName.IsEmpty)
                        {
                            IEnumerable elems = conjuntoDeEsquemas.GlobalElements.Values;
                            // Any generic field type is treated as a collection; a value that does
                            // not implement IEnumerable writes nothing.
                            if (valor.FieldType.IsArray || valor.FieldType.IsGenericType)
                            {
                                IEnumerable enumerado = valor.GetValue(objecto) as IEnumerable;
                                if (enumerado != null)
                                {
                                    foreach (object filho in enumerado)
                                    {
                                        //Obtem os filhos para o elemento
                                        elems = (((elem.ElementSchemaType as XmlSchemaComplexType).ContentTypeParticle as XmlSchemaGroupBase).Items);
                                        // Each item is built against the parent's field list, so
                                        // it finds this same local declaration, e.g. a List field
                                        // linha with three items produces three linha elements.
                                        XmlElement elementoFilho = CriarXmlElement(elem.QualifiedName.Name, filho, campos);
                                        if (elementoFilho != null)
                                        {
                                            elemento.AppendChild(elementoFilho);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A fixed value in the schema takes the place of the field's
                                // content, whatever the field holds.
                                if ((elem.ElementSchemaType is XmlSchemaComplexType) && elem.FixedValue != null)
                                {
                                    //Caso o Elemento seja um tipo Complexo com valor fixo
                                    //- Cria um novo Elemento com o valor fixo
                                    elemento.AppendChild(CriarXmlElement(valor.Name, elem.FixedValue));
                                }
                                else if (elem.ElementSchemaType is XmlSchemaComplexType)
                                {
                                    //Caso o Elemento seja um tipo Complexo (tem Filhos) 
                                    //- Cria uma nova Secçao de elementos (Nome Elemento + Elementos)
                                    XmlElement elementoFilho = CriarXmlElement(elem.QualifiedName.Name, valor.GetValue(objecto), campos);
                                    if (elementoFilho != null)
                                    {
                                        elemento.AppendChild(elementoFilho);
                                    }
                                }
                                else
                                {
                                    //Cria um novo Elemento
                                    string texto = FormatarValor(elem, valor.GetValue(objecto));
                                    // FormatarValor returns null for an optional element with no
                                    // usable value, and the element is then omitted.
                                    if (texto != null)
                                    {
                                        elemento.AppendChild(CriarXmlElement(valor.Name, texto));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An element declared by ref is resolved through the schema's global
                            // elements, one global element per collection item.
                            if (valor.FieldType.IsArray || valor.FieldType.IsGenericType)
                            {
                                IEnumerable enumerado = valor.GetValue(objecto) as IEnumerable;
                                if (enumerado != null)
                                {
                                    foreach (object filho in enumerado)
                                    {
                                        //Cria um novo Elemento
                                        XmlElement elementoFilho = CriarXmlElement(elem.QualifiedName.Name, filho);
                                        if (elementoFilho != null)
                                        {
                                            elemento.AppendChild(elementoFilho);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                
                                if (elem.ElementSchemaType is XmlSchemaComplexType)
                                {
                                    //Caso o Elemento seja um tipo Complexo (tem Filhos) 
                                    //- Cria uma nova Secçao de elementos (Nome Elemento + Elementos)
                                    XmlElement elementoFilho = CriarXmlElement(valor.Name, valor.GetValue(objecto));
                                    if (elementoFilho != null)
                                    {
                                        elemento.AppendChild(elementoFilho);
                                    }
                                }
                                else
                                {
                                    //Cria um novo Elemento
                                    string texto = FormatarValor(elem, valor.GetValue(objecto));
                                    if (texto != null)
                                    {
                                        elemento.AppendChild(CriarXmlElement(valor.Name, texto));
                                    }
                                }
                            }
                        }
                    }
                }                
                return elemento;
            }
            else
                return null;
        }

        private static string FormatarValor(XmlSchemaElement elemento, object valor)
        {
            string resultado;
            // Optional elements (minOccurs 0) are left out when empty; required ones always
            // produce text, with fallbacks.
            if (elemento.MinOccurs == 0)
            {
                // Whitespace-only values count as empty, e.g. "  " omits the element.
                if ((valor == null) || (valor.ToString().Trim() == ""))
                {
                    return null;
                }
                else if (elemento.ElementSchemaType.TypeCode == XmlTypeCode.Date)
                {
                    if (valor.GetType() == typeof(DateTime))
                    {
                        // An optional xs:date accepts only a DateTime value; any other type omits
                        // the element instead of being converted.
                        resultado = ((DateTime)valor).ToString("yyyy-MM-dd");
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (elemento.ElementSchemaType.TypeCode == XmlTypeCode.DateTime)
                {
                    if (valor.GetType() == typeof(DateTime))
                    {
                        // The pattern has no time zone or fraction, e.g. 2.5 s past 14:03 on a day
                        // is written as ...T14:03:02.
                        resultado = ((DateTime)valor).ToString("yyyy-MM-ddTHH:mm:ss");
                    }
                    else
                    {
                        return null;
                    }
                }
                else if (elemento.ElementSchemaType.BaseXmlSchemaType.QualifiedName.Name == "string")
                {
                    // Trimming applies only when the base type's name is string, so an xs:token
                    // restriction of xs:string is trimmed but a direct xs:string element is not.
                    resultado = Convert.ToString(valor, CultureInfo.InvariantCulture).Trim();
                }
                else
                {
                    // The invariant culture gives fixed separators, e.g. decimal 3.5 is written
                    // "3.5" even under a culture that uses commas.
                    return Convert.ToString(valor, CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // A required element never returns null, so a missing value is first normalised to
                // the empty literal.
                if ((valor == null) || (valor.ToString().Trim() == ""))
                {
                    // Later, the reference comparison with (object)"" recognises exactly this
                    // assigned literal.
                    valor = "";
                }

                if (elemento.ElementSchemaType.TypeCode == XmlTypeCode.Date)
                {
                    // A required date without a DateTime value falls back to the current date
                    // rather than failing validation.
                    if (valor.GetType() == typeof(DateTime))
                        resultado = ((DateTime)valor).ToString("yyyy-MM-dd");
                    else
                        resultado = DateTime.Now.ToString("yyyy-MM-dd");
                }
                else if (elemento.ElementSchemaType.TypeCode == XmlTypeCode.DateTime)
                {
                    if (valor.GetType() == typeof(DateTime))
                        resultado = ((DateTime)valor).ToString("yyyy-MM-ddTHH:mm:ss");
                    else
                        resultado = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                else
                {
                    // When the runtime type matches the schema type's .NET value type, e.g. a
                    // decimal field for an xs:decimal base, the value is written as invariant
                    // text.
                    if ((elemento.ElementSchemaType.BaseXmlSchemaType.Datatype.ValueType == valor.GetType()))
                    {
                        resultado = Convert.ToString(valor, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        if (elemento.ElementSchemaType.BaseXmlSchemaType.Datatype.ValueType != typeof(string))
                        {
                            // This branch runs only when the value was null or blank and was
                            // replaced above.
                            if (valor == null || valor == (object)"")
                            {
                                MethodInfo metodo = elemento.ElementSchemaType.BaseXmlSchemaType.Datatype.ValueType.GetMethod("Parse", new Type[] { typeof(string) });
                                if (metodo != null)
                                {
                                    try
                                    {
                                        // Parse of an empty string normally throws, e.g.
                                        // Int32.Parse(""), and Invoke wraps that, so the catch
                                        // below usually supplies the result.
                                        resultado = metodo.Invoke(null, new object[] { valor.ToString().Trim() }).ToString();
                                    }
                                    catch (Exception)
                                    {
                                        // A new instance of the value type gives its default, e.g.
                                        // Int32 yields "0", so a required numeric element still
                                        // gets a parsable value.
                                        resultado = elemento.ElementSchemaType.BaseXmlSchemaType.Datatype.ValueType.Assembly.CreateInstance(elemento.ElementSchemaType.BaseXmlSchemaType.Datatype.ValueType.FullName).ToString();
                                    }
                                }
                                else
                                {
                                    // A target type with no static Parse(string) leaves the
                                    // element empty.
                                    resultado = "";
                                }
                            }
                            else
                            {
                                resultado = Convert.ToString(valor, CultureInfo.InvariantCulture);
                            }
                        }
                        else
                        {
                            resultado = Convert.ToString(valor, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            return resultado;
        }

        private static string ValoresNormais(XmlSchemaElement elemento,object valor)
        {
            // A schema default replaces only a null or empty value; without a default, a null
            // value gives null and any other value its ToString.
            if (elemento.DefaultValue != null)
            {
                if (valor == null || valor.ToString() == "")
                {
                    return elemento.DefaultValue;
                }
                else
                {
                    return valor.ToString();
                }
            }
            else
            {
                if (valor == null)
                {
                    return null;
                }
                else
                {
                    return valor.ToString();
                }
            }
        }

        //Procura pela Escolha do maior comprimento no Xml de Saida
        private static XmlSchemaElement EscolherCampo(object objecto, List<XmlSchemaObject> campos, XmlSchemaChoice escolha)
        {
            // The first alternative stays the answer when no field holds a non-empty value.
            XmlSchemaObject esc = escolha.Items[0];
            // Starting from an empty string means a candidate must have at least one character to
            // be chosen.
            object val = "";

            if (campos.Contains(escolha))
            {
                //O campo escolhido fica no lugar da Escolha, para manter a ordem da sequencia
                int posicao = campos.IndexOf(escolha);
                // Alternatives are compared by the length of their field's ToString; ties keep the
                // earlier one, e.g. nif "123" against passaporte "AB12345" chooses passaporte.
                foreach (XmlSchemaElement filho in escolha.Items)
                {
                    System.Reflection.FieldInfo campo = objecto.GetType().GetField(filho.QualifiedName.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (campo != null)
                    {
                        if (campo.GetValue(objecto) != null)
                        {
                            if (campo.GetValue(objecto).ToString().Length > val.ToString().Length)
                            {
                                esc = filho;
                                val = campo.GetValue(objecto);
                            }
                        }
                    }
                }
                // The chosen element takes the choice's index, so the output keeps the sequence
                // order of the schema.
                campos[posicao] = esc;
            }
            // EscreverElemento ignores this return value and relies only on the change made to
            // campos.
            return esc as XmlSchemaElement;
        }
    }
}
