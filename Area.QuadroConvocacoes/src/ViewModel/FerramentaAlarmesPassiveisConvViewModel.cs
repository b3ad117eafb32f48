using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;

namespace Area.QuadroConvocacoes.ViewModel
{
    /// <summary>
    /// Tipos de alarme que podem gerar convocação, como itens selecionáveis da ferramenta.
    /// </summary>
    public class FerramentaAlarmesPassiveisConvViewModel
    {
        public List<ItemSelecionavel> Data { get; set; }
    }
}
