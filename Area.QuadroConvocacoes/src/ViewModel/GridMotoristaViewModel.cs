using System.Collections.Generic;
using Dominio.Motoristas.ObjetoValor;

namespace Area.QuadroConvocacoes.ViewModel
{
    /// <summary>
    /// Convocações dos motoristas da empresa do usuário, para a grade do quadro.
    /// </summary>
    public class GridMotoristaViewModel
    {
        public IEnumerable<ConvocacaoMotoristaOV> Data { get; set; }
    }
}
