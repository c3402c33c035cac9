/*
 * Holds a credit-note reference and its reason for one SAFT_PT file. It is built empty, or from an
 * element named exactly CreditNote, which is passed to Belsavo.SAFT.PreencherNode after the empty
 * constructor runs.
 */
using System;

using System.Xml;
using Belsavo;

namespace SAFT_PT.v1_03
{
    public class CreditNoteFAC
    {
        private SAFT_PT saft;

        private String CreditNote;
        private String Reference;
        private String Reason;

        // Construtores

        [System.ComponentModel.Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }

        public CreditNoteFAC(SAFT_PT saft)
        {
            this.saft = saft;

            // All three fields start as "", so getters and ToString return "" rather than null on
            // a fresh instance.
            Reference = "";
            Reason = "";
            CreditNote = "";
        }

        public CreditNoteFAC(XmlNode notcred, SAFT_PT saft)
            :
            this(saft)
        {
            // Any other element name throws XmlException naming the node found.
            if (notcred.Name == "CreditNote")
            {
                Belsavo.SAFT.PreencherNode(notcred, this, false);
            }
            else
                throw new XmlException("Nodulo CreditNote Fornecido não é válido. Nome = " + notcred.Name);
        }


        // Get & Sets

        public String NotadeCredito
        {
            get { return CreditNote; }
            set { CreditNote = value; }
        }

        public String Referência
        {
            get { return Reference; }
            set { Reference = value; }
        }

        public String Razão
        {
            get { return Reason; }
            set { Reason = value; }
        }

        public override string ToString()
        {
            // Shows the reference, not the credit-note field.
            return Reference;
        }
    }
}
