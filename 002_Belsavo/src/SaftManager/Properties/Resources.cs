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
                object obj2 = ResourceManager.GetObject("cabecalho", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Icon CConfigs
        {
            get
            {
                object obj2 = ResourceManager.GetObject("CConfigs", resourceCulture);
                return (Icon)obj2;
            }
        }

        public static Bitmap Clientes
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Clientes", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap cllipboard
        {
            get
            {
                object obj2 = ResourceManager.GetObject("cllipboard", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap contas
        {
            get
            {
                object obj2 = ResourceManager.GetObject("contas", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap Documentos
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Documentos", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap excel
        {
            get
            {
                object obj2 = ResourceManager.GetObject("excel", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap fornecedores
        {
            get
            {
                object obj2 = ResourceManager.GetObject("fornecedores", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_1090
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_1090", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_126
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_126", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_4212
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_4212", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_4410
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_4410", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_4608
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_4608", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap ico_16_9602
        {
            get
            {
                object obj2 = ResourceManager.GetObject("ico_16_9602", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap movimentos
        {
            get
            {
                object obj2 = ResourceManager.GetObject("movimentos", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap produtos
        {
            get
            {
                object obj2 = ResourceManager.GetObject("produtos", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap saftReader
        {
            get
            {
                object obj2 = ResourceManager.GetObject("saftReader", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap Sair
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Sair", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap sidebar_saft
        {
            get
            {
                object obj2 = ResourceManager.GetObject("sidebar_saft", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Bitmap taxas
        {
            get
            {
                object obj2 = ResourceManager.GetObject("taxas", resourceCulture);
                return (Bitmap)obj2;
            }
        }

        public static Icon XML
        {
            get
            {
                object obj2 = ResourceManager.GetObject("XML", resourceCulture);
                return (Icon)obj2;
            }
        }
    }
}
