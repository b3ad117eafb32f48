namespace Contexto.EditorLinhas.Entidades
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// This is a self-referencing application entity. Other applications can be imported into it,
    /// and one can act as its authenticator.
    /// </summary>
    [Serializable()]
    public class AplicativoDalnolia
    {
        /// <summary>
        /// This collection is left out of Json.NET output. The other navigations below are still
        /// serialized.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public virtual System.Collections.Generic.ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }
        /// <summary>
        /// This collection holds instances of the same type. Json.NET's default settings throw if
        /// it leads back to an object already being written.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<AplicativoDalnolia> AplicativosImportados { get; set; }

        /// <summary>
        /// This property is not virtual, so EF does not lazy-load it. It is filled only when loaded
        /// explicitly.
        /// </summary>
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
