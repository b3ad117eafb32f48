using System.Collections.Generic;
using Dominio.Comum.ObjetoValor;

namespace Dominio.EditorRD.ObjetoValor
{
    /// <summary>
    /// Opções dos filtros do grid: frotas, placas e setores que o usuário pode ver, como texto e
    /// como itens selecionáveis com o código.
    /// </summary>
    public class RDItemFiltro
    {
        public List<string> Frota { get; set; }

        public List<string> Placa { get; set; }

        public List<string> Setor { get; set; }

        public List<ItemSelecionavel> FrotaCod { get; set; }

        public List<ItemSelecionavel> PlacaCod { get; set; }

        public List<ItemSelecionavel> SetorCod { get; set; }
    }
}
