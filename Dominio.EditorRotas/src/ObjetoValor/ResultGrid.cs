using Aplicacao.Geral.Componente.Filtro;

namespace Dominio.EditorRotas.ObjetoValor
{
    /// <summary>
    /// Uma página do grid com as opções de filtro montadas sobre todo o resultado e a quantidade
    /// total de linhas.
    /// </summary>
    public class ResultGrid<T>
    {
        public T Grid { get; set; }

        public FiltroDalnolia Filtro { get; set; }

        public int Quantidade { get; set; }
    }
}
