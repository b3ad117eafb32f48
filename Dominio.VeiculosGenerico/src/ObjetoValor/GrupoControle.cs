namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**<summary>
        Descrição: Classe de ObjetoValor para grupo de controle
        Modelo de uso: QueryInterface
        </summary>**/

    public class GrupoControle
    {
        /// <summary>
        /// Veiculos are grouped by code and description when building the GrupoControle filter.
        /// </summary>
        public int CodigoGrupoControle { get; set; }
        public int CodigoVeiculo { get; set; }
        public string DescricaoGrupoControle { get; set; }
    }
}
