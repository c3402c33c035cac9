/*
 * Declares the content panel and progress bar as protected, so subclasses can reach them.
 */
using System.Windows.Forms;

namespace Belsavo
{
    public partial class Wizard : Form
    {
        protected Panel painelPrincipal;
        protected ProgressBar progressBar1;
    }
}
