/*
 * Links a user code to an application code, with a Guid kept as a string.
 */
namespace Contexto.Comum.Entidades
{
    public class VinculoUsuarioAplicativo
    {
        public int Codigo { get; set; }

        public string Guid { get; set; }
        public int CodigoAplicativo { get; set; }
        public int CodigoUsuario { get; set; }
    }
}
