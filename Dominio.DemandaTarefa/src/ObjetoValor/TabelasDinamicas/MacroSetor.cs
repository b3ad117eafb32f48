/*
 * Holds a macro setor's code and description together with a CodigoGrupo value.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas
{
    public class MacroSetor
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int Codigo { get; set; }
    }
}
