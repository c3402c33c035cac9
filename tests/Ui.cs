using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Belsavo.Testes
{
    /// <summary>
    /// The test host is not the program's folder: the files the program reads from its own
    /// folder (Application.StartupPath) are copied there from the build output, once.
    /// </summary>
    static class PastaDoPrograma
    {
        static PastaDoPrograma()
        {
            string origem = AppDomain.CurrentDomain.BaseDirectory;
            string destino = Application.StartupPath;
            foreach (string ficheiro in System.IO.Directory.GetFiles(origem, "*.*", System.IO.SearchOption.AllDirectories))
            {
                string relativo = ficheiro.Substring(origem.Length).TrimStart('/', '\\');
                if (!relativo.StartsWith("Application") && !relativo.StartsWith("1_01")) continue;
                string alvo = System.IO.Path.Combine(destino, relativo);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(alvo));
                System.IO.File.Copy(ficheiro, alvo, true);
            }
        }

        public static void Preparar() { }
    }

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

        /// <summary>
        /// Closes every message box the window opens, keeping its caption, and keeps any error the
        /// window's events raise; both stop when the window closes.
        /// </summary>
        public static List<string> FecharDialogos(Form janela)
        {
            List<string> textos = new List<string>();
            EventHandler fechar = (s, e) =>
            {
                foreach (Form aberta in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (aberta != janela && aberta.Visible && aberta.Modal)
                    {
                        textos.Add(aberta.Text);
                        aberta.Close();
                    }
                }
            };
            System.Threading.ThreadExceptionEventHandler erro = (s, e) => textos.Add(e.Exception.ToString());
            Application.Idle += fechar;
            Application.ThreadException += erro;
            janela.FormClosed += (s, e) =>
            {
                Application.Idle -= fechar;
                Application.ThreadException -= erro;
            };
            return textos;
        }

        /// <summary>A private field of a form, as its designer made it.</summary>
        public static T Campo<T>(object objecto, string nome)
        {
            for (Type tipo = objecto.GetType(); tipo != null; tipo = tipo.BaseType)
            {
                System.Reflection.FieldInfo campo = tipo.GetField(nome, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                if (campo != null) return (T)campo.GetValue(objecto);
            }
            throw new MissingFieldException(nome);
        }
    }
}
