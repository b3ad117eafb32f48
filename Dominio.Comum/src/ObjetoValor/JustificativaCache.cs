/*
 * Cached justification with its code, group code, description and VisivelPrefeitura flag text.
 */
namespace Dominio.Comum.ObjetoValor
{
    public class JustificativaCache
    {
        public int Codigo { get; set; }

        public int CodigoGrupo { get; set; }

        public string Descricao { get; set; }

        public string VisivelPrefeitura { get; set; }
    }
}
