using System;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// A credit-note reference with its reason. All three text fields start as "".
    /// </summary>
    public class CreditNoteFAC
    {
        private SAFT_PT saft;
        private String CreditNote;
        private String Reference;
        private String Reason;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }


        /// <summary>
        /// Costrutor da classe CreditNote
        /// </summary>
        public CreditNoteFAC(SAFT_PT saft)
        {
            this.saft = saft;
            Reference = "";
            Reason = "";
            CreditNote="";
        }

        /// <summary>
        /// Costrutor da classe CreditNote a partir de um nodo XmlNode
        /// </summary>
        /// <param name="notcred">Nodo CReditNote</param>
        public CreditNoteFAC(XmlNode notcred, SAFT_PT saft)
            : this(saft)
        {
            // Only a CreditNote element is accepted; anything else throws before filling.
            if (notcred.Name != "CreditNote")
                throw new XmlException("Nodulo CreditNote Fornecido não é válido. Nome = " + notcred.Name);
            else
                Belsavo.SAFT.PreencherNode(notcred, this,false);
        }
        /// <summary>
        /// Nota de Crédito
        /// </summary>
        public String NotadeCredito
        {
            get { return CreditNote; }
            set { CreditNote = value; }
        }

        /// <summary>
        /// Guia de Transporte Remetida
        /// </summary>
        public String Referência
        {
            get { return Reference; }
            set { Reference = value; }
        }

        /// <summary>
        /// Razão da Referência
        /// </summary>
        public String Razão
        {
            get { return Reason; }
            set { Reason = value; }
        }

        public override string ToString()
        {
            // Shows the reference, which is "" until filled.
            return Referência;
        }
    }
}
