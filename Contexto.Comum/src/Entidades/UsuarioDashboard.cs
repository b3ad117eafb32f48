/*
 * Flat user view with login data and single-character Master/Ativo flags.
 */
using Newtonsoft.Json;

namespace Contexto.Comum.Entidades
{
    public class UsuarioDashboard
    {
        public int UsuarioID { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        /// <summary>
        /// Read-only and built on each read. Nome "A" and Login "b" give "A - b". A null Nome is
        /// treated as empty, which gives " - b".
        /// </summary>
        public string Usuario { get => Nome + " - " + Login; }
        public string Senha { get; set; }
        public int PerfilID { get; set; }
        public int CodigoGrupo { get; set; }
        public int? CodigoAutenticador { get; set; }
        public char Master { get; set; }
        public char Ativo { get; set; }
    }
}
