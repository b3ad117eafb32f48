namespace Area.CadastroFormas.Resources {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado destinada a pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Essa classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "12.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CadastroFormasImagens {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CadastroFormasImagens() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Area.CadastroFormas.Resources.CadastroFormasImagens", typeof(CadastroFormasImagens).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAwAAAAJCAYAAAA7KqwyAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAADbSURBVDhPxZItCsMwHIddDjGDYsGC24BmIof0SFEs6BEqKSooMIXntjZzGXInB5Ow8P5GIY4fOUrS/AkBsETKVQwIoSizLENdA/gBWAKIMBMMwzCr64rjOAphWiYA9z0q3/Nc3IbCzy0dZ6ZJsh2AY7U7gLzF1+ICFDZPjlKgBVAAqrSVtEV5JzMATIUVNEGSkADWwipbIU3T2FpmyLlx9a/0BV0va40hx71FxHoAKGAAVB4BerwCAEJTKbf1gARgDQLAWQgA57GapnHTNJ3EuxA+qFIvz00KD/cIbUd4p/BGYCs0NbPNtAB42ODbA7AB7gCeALoFds9rjAKeAK4AggBGADYRwG0S4v/JAR9NRwJ5higRAQAAAABJRU5ErkJggg==" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string Colorwheel {
            get {
                return ResourceManager.GetString("Colorwheel", resourceCulture);
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA4AAAAOCAYAAAAfSC3RAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAADgSURBVDhPpdLLDcMwDANQFuQO2cLooV00WwCj5J5ehF52C/wVScAfwTZykAHMWxpNbQAHYnhLfF+wxekne22b/Z1zK1vP4k8Ocd/zPCcR01IKcd+7rnEcs1JKEbfDuq4kYlqK2M0Y4zzPjzEmCVprS18q3vcliVvDe/9YlvsXY3sETVUAhAAiINJ1RD2BkAKQFQBJILQFgbeQUEXgOfqAzK1J6P0b5N+oAKwnQDwFn/0b/BMdQPYCgLMQwL6AswAAe7AHAMB+ICykEX20UNMYxH0vQIRhIiQSECv7DcDCIH7lHbqOAAAAAElFTkSuQmCC" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string EdformAdicionar {
            get {
                return ResourceManager.GetString("EdformAdicionar", resourceCulture);
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA4AAAAOCAYAAAAfSC3RAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAE5SURBVDhPrZK9SwNBEMX3ojG30U00HIRLpWksxVII+P+ksDttwCr/V2wETwppNWBjERRjIuJNvg6c4ogXvDDs3O69n53ZYfhXWmvY388Uu59zDsvW7bLMgV9Ymy0nSXI6GuEIYK8S7lWBU9gzQt25xhg0AIcIcqmgoZ5DZIjVmKQBmEDItQUJDfUMIj3kiAQ8QMiVBQkFdQkiHeSwCTwpE44sKEgoqD1IaKj7EOkBoYkpSMAKZI8IUfcjV9Z3FilPML+wXkfj/mPc3nnod/P4etkr/XtAfK5Etl69tLp4fbnsof5YqWwdvT3Zb3/on/NU8aW9ggN4Yy2KufNBdDPSqa9bMHhXCU+qwCnsI1psb97i22XexUgAXwxkBFhHgjoAAAAASUVORK5CYII=" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string Edform_Filtrar {
            get {
                return ResourceManager.GetString("Edform_Filtrar", resourceCulture);
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA4AAAAOCAYAAAAfSC3RAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAHlSURBVDhPjZPNSltBGIbnirlXkSK4CWLIpoJLNyHn/NyTRDcVBUnWgpuCBXUthS69FilCCOaHIogLj4iGlnaj6WWUQp/vmxGxop2Fwxw+P92R7zQOdfLP7nuuzapl/5LY5+ZDOl0xXCzuK/4OfVzi/q/RqM1oYf9aEfdHhUI/C53CR4b4CgX9M2j0KQpCxTRa/GuL+8NcLtNnwVBytcrvKBhAXCwuETIFL/GNDeK/4Ma5337fda1HV0HA8D6YuA3xzzJxl0S39prCfQ/gLPINbtaYnESsmQkFAYON4IaEU+LWvl38Pxgbw4+mA2M0G9SmwAE1RS4V5LYBbwk8UgcWWMHrMD6iidKAgYKAwboNiIWDYtY+clWCBMPACD7G+VIG1LN1kTiQHSA0EAYY3n/BH+NsrIRYG8sKEgYHBLzX9w7IWyS81eOsEGF4QMC17gNGixGr57wo2CjxRMEGwch6rgdIwiTBTXELHIZ3AYG74l4woMkyCiFD9C3EC7xQcE3cIDYJ1k/XY2WiZAVVZR2ozqljbaxkBo1m06Ow1HoclyLLWOxYlEKlyAJKswUgE5BWWgCZYQ1YPzmZgV9zr6xWgFwVQaWKoIKFUEGj3YB0ukk6nSJVSkIQxDM5cDNK+FM838T900TRNP0D0PCQqKod3hEAAAAASUVORK5CYII=" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string Edform_Historico {
            get {
                return ResourceManager.GetString("Edform_Historico", resourceCulture);
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA8AAAAOCAYAAADwikbvAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAAGSSURBVDhP3Y89SwNBFEXfWA5DYLPJ6oJgNWUQkbT+BMFKULC22EYIWKa1HP8DdpYSIioIgomKSiQqyWwVzeWiBixt9sL9OB/33d2B/ypU8LwO6jiDXQTrymwpR4gcouzvEwYDNsaofYiI9/Xm7YTxF4/yn81BWRbsiMaVu4imPx+W/J0Y49Qoj6T8B6jmlFnS3f21oeqL6lS8UBpgd2ePZqOhhQrVDv4qgTbm2U6X67MzG6r/sHUbaJGKF2ylKcVkwjSfZ5DnBGNZLCzYUNM82F4A7GlAtYW/TqDOOciyEDhdXsaH/X7IK6HEGIuvkHA3ZRiP4eL8nKenp6o6pj0ZDzMBVlfXbCCRKG+N4/5/mHQTrKj+ludbW+8QdHstC9Tr9aF325V5lVdjjL1m89Rbbb+98FcNhfrpdVCNBuL7vmXL/9cIVYI/VcMDBXE9UfZBnWNgDCelMvXhkCiK2N3BXnUGSwi8HvUyKzqAK+Wyz18tEDRFUZTh0etfA4kVbCb1Svo7IV9RRVEURflTvH+SKd1SeEe6mwAAAABJRU5ErkJggg==" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string Edform_Importar {
            get {
                return ResourceManager.GetString("Edform_Importar", resourceCulture);
            }
        }

        /// <summary>
        ///   Procura uma cadeia de caracteres localizada da forma "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAA4AAAAJCAYAAAA7KqwyAAAAAXNSR0IArs4c6QAAAARnQU1BAACxjwv8YQUAAABVSURBVDhPxZLBCcAwCEV/KusUTuOgXqQDeCz/C4Hy08hJiodXTZMkiLDlSgfNHYJTgW06xyoX4lIkaBIMBAwQg9D9SYm8SSBogd4iJXLKgl9Kl+2lUW5C3JvK+G8H3/K4Ohr/z0oAAAAASUVORK5CYII=" similar a System.Drawing.Bitmap.
        ///</summary>
        internal static string Icon_03 {
            get {
                return ResourceManager.GetString("Icon_03", resourceCulture);
            }
        }
    }
}
