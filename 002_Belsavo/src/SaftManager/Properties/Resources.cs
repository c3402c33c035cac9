namespace SaftManager.Properties
{
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Globalization;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("SaftManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static Bitmap cabecalho
        {
            get
            {
                object obj = ResourceManager.GetObject("cabecalho", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Icon CConfigs
        {
            get
            {
                object obj = ResourceManager.GetObject("CConfigs", resourceCulture);
                return (Icon)obj;
            }
        }

        public static Bitmap Clientes
        {
            get
            {
                object obj = ResourceManager.GetObject("Clientes", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap cllipboard
        {
            get
            {
                object obj = ResourceManager.GetObject("cllipboard", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap contas
        {
            get
            {
                object obj = ResourceManager.GetObject("contas", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap Documentos
        {
            get
            {
                object obj = ResourceManager.GetObject("Documentos", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap excel
        {
            get
            {
                object obj = ResourceManager.GetObject("excel", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap fornecedores
        {
            get
            {
                object obj = ResourceManager.GetObject("fornecedores", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_1090
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_1090", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_126
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_126", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_4212
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_4212", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_4410
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_4410", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_4608
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_4608", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap ico_16_9602
        {
            get
            {
                object obj = ResourceManager.GetObject("ico_16_9602", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap movimentos
        {
            get
            {
                object obj = ResourceManager.GetObject("movimentos", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap produtos
        {
            get
            {
                object obj = ResourceManager.GetObject("produtos", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap saftReader
        {
            get
            {
                object obj = ResourceManager.GetObject("saftReader", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap Sair
        {
            get
            {
                object obj = ResourceManager.GetObject("Sair", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap sidebar_saft
        {
            get
            {
                object obj = ResourceManager.GetObject("sidebar_saft", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Bitmap taxas
        {
            get
            {
                object obj = ResourceManager.GetObject("taxas", resourceCulture);
                return (Bitmap)obj;
            }
        }

        public static Icon XML
        {
            get
            {
                object obj = ResourceManager.GetObject("XML", resourceCulture);
                return (Icon)obj;
            }
        }
    }
}
