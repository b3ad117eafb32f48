using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta.Enumeradores;

namespace Dominio.DemandaTarefa
{
    /// <summary>
    /// Valores da coluna TIPO_ACAO dos colaboradores da tarefa, os mesmos de TipoAcoesColadorador.
    /// </summary>
    public static class TarefaColaboradorTipoAcoes
    {
        public const int Inclusao = (int)TipoAcoesColadorador.Inclusao;

        public const int Exclusao = (int)TipoAcoesColadorador.Exclusao;
    }
}
