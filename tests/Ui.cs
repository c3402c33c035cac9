using System;
using System.Threading;
using System.Windows.Forms;

namespace Belsavo.Testes
{
    /// <summary>Runs a piece of window code on its own STA thread, as the program's UI thread.</summary>
    static class Ui
    {
        public static void Correr(Action accao)
        {
            Exception erro = null;
            Thread fio = new Thread(() =>
            {
                try { accao(); }
                catch (Exception e) { erro = e; }
            });
            fio.SetApartmentState(ApartmentState.STA);
            fio.Start();
            if (!fio.Join(TimeSpan.FromSeconds(120)))
                throw new TimeoutException("A janela não terminou.");
            if (erro != null)
                throw new Exception("Erro na janela", erro);
        }
    }
}
