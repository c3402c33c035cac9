using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using Belsavo;

namespace SAFT_PT.v1_01
{
    /// <summary>
    /// Classe que armazena as ReferencesFAC
    /// </summary>
    public class ReferencesFAC
    {
        /// <summary>
        /// Holds the CreditNote children of a References element.
        /// </summary>
        private SAFT_PT saft;
        private List<CreditNoteFAC> notasDeCredito;

        [Browsable(false)]
        public SAFT_PT FicheiroSaft
        {
            get { return saft; }
        }


        /// <summary>
        /// Costrutor da classe dos REferences
        /// </summary>
        public ReferencesFAC(SAFT_PT saft)
        {
            this.saft = saft;
           // The list always exists after construction, so callers can add to it without a null
           // check.
           notasDeCredito = new List<CreditNoteFAC>();
        }

        /// <summary>
        /// Costrutor da classe dos REferences a partir de um nodo XmlNode
        /// </summary>
        /// <param name="refs">Nodo invoiceReferences</param>
        public ReferencesFAC(XmlNode refs, SAFT_PT saft)
            : this(saft)
        {
            // Only a References element is accepted; anything else throws.
            if (refs.Name != "References")
                throw new XmlException("Nodulo References Fornecido não é válido. Nome = " + refs.Name);
            else
                foreach (XmlNode no in refs.ChildNodes)
                {
                    // Other child elements are ignored; each CreditNote becomes its own entry in
                    // document order, duplicates included.
                    if (no.Name == "CreditNote")
                    {
                        this.notasDeCredito.Add(new CreditNoteFAC(no,saft));
                    }
                }
        }

        /// <summary>
        /// Lista das NotasDeCredito
        /// </summary>
        public List<CreditNoteFAC> NotasDeCredito
        {
            get { return notasDeCredito; }
            set { notasDeCredito = value; }
        }

    }
}
