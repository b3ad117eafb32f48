/*
 * Ties a terminal, by description and identifier, to a line-table row and an entity group through
 * their integer codes.
 */
namespace Contexto.Terminais.Entidades
{
    public class LinhasTerminais
    {
        public int Codigo { get; set; }

        public string DescricaoTerminal { get; set; }

        public string IdentificadorTerminal { get; set; }

        public int CodigoLinhasTabelas { get; set; }

        public int CodigoGrupoEntidade { get; set; }
    }
}
