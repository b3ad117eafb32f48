using Dominio.Motoristas.ObjetoValor;

namespace Area.QuadroConvocacoes.ViewModel
{
    /// <summary>
    /// Convocações e contexto do filtro do quadro de convocações.
    /// </summary>
    public class FiltroMotoristasViewModel
    {
        public GeralFiltroConvocacao Data { get; set; }
    }
}
