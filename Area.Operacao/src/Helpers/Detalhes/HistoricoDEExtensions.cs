using System.Collections.Generic;
using Area.Operacao.Models;
using Dominio.Operacao.ObjetoValor;

namespace Area.Operacao.Helpers.Detalhes
{
    /// <summary>
    /// Forma de extensão da conversão do histórico para o modelo da view, sem configuração de
    /// enlace (os pontos não são comparados com os horários previstos).
    /// </summary>
    public static class HistoricoDEExtensions
    {
        public static List<HistoricoModel> processaListaHistorico2Model(this List<HistoricoDE> retorno, double limite, bool invertido = false)
        {
            return HelperDetalhes.processaListaHistorico2Model(retorno, limite, invertido, null);
        }
    }
}
