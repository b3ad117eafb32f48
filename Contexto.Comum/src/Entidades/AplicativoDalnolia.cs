/*
 * Serializable application record holding display fields, authenticator and port settings, and
 * links to other applications. Json.NET leaves out the user-application collection, but the
 * self-referencing authenticator and the imported-applications list are still written to JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class AplicativoDalnolia
    {
        public int Codigo { get; set; }

        public string Nome { get; set; }

        public string Apagado { get; set; }

        public string PermitirTodosUsuarios { get; set; }

        public string Icone { get; set; }

        public string Cor { get; set; }

        public string Url { get; set; }

        public string Autenticador { get; set; }

        public int? TipoAcesso { get; set; }

        public int? CodigoAutenticadorImportacao { get; set; }

        public int? CodigoAutenticadorExterno { get; set; }

        public string Porta { get; set; }

        public string FlagAppSistema { get; set; }

        public string FlagAppSilverlight { get; set; }

        /// <summary>
        /// Points to another instance of this same type.
        /// </summary>
        public AplicativoDalnolia AplicativoAutenticador { get; set; }

        /// <summary>
        /// Json.NET skips this collection, so serialized output carries no user-application links.
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }

        public virtual ICollection<AplicativoDalnolia> AplicativosImportados { get; set; }
    }
}
