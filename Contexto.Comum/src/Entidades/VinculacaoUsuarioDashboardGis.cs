/*
 * Pairs two user codes under its own Codigo, with a single-character Ativo flag.
 */
namespace Contexto.Comum.Entidades
{
    public class VinculacaoUsuarioDashboardGis
    {
        public int Codigo { get; set; }
        public int CodigoUsuarioDashboard { get; set; }
        public int CodigoUsuarioGiseyes { get; set; }
        public char Ativo { get; set; }
    }
}
