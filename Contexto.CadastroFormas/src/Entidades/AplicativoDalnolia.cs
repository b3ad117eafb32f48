/*
 * Describes an application entry with display data (icon, color, URL, port), string flags and
 * nullable authenticator codes. It links the entry to its user assignments, to other applications
 * it imports, and to an authenticating application of the same type.
 */
namespace Contexto.CadastroFormas.Entidades
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class AplicativoDalnolia
    {
        /// <summary>
        /// Newtonsoft.Json skips this collection when serializing, so JSON output of an application
        /// does not include its user assignments.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public virtual System.Collections.Generic.ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }
        public virtual System.Collections.Generic.ICollection<AplicativoDalnolia> AplicativosImportados { get; set; }

        public AplicativoDalnolia AplicativoAutenticador { get; set; }

        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Apagado { get; set; }
        public string PermitirTodosUsuarios { get; set; }
        public string Icone { get; set; }
        public string Cor { get; set; }
        public string Url { get; set; }
        public string Autenticador { get; set; }
        public Nullable<int> TipoAcesso { get; set; }
        public Nullable<int> CodigoAutenticadorImportacao { get; set; }
        public Nullable<int> CodigoAutenticadorExterno { get; set; }
        public string Porta { get; set; }
        public string FlagAppSistema { get; set; }
        public string FlagAppSilverlight { get; set; }
    }
}
