using System;
using System.Windows.Forms;

namespace Belsavo
{
    public partial class FormaSAFT_1_03
    {
        public FormaSAFT_1_03()
        {
            InitializeComponent();
        }
    }
}
