namespace Dominio.VeiculosGenerico.Enumeradores
{
    /// <summary>
    /// Colunas da grade de veículos que o usuário pode mostrar ou esconder; o valor identifica a
    /// coluna para a tela.
    /// </summary>
    public enum ColunasVisiveis
    {
        Tipo = 1,
        Identificador = 2,
        Descricao = 3,
        Placa = 4,
        NumeroSerie = 5,
        Linha = 6,
        Operacao = 7,
        Conectado = 8,
        StatusIgnicao = 9,
        DataHora = 10,
        GrupoControle = 11,
        Velocidade = 12,
        QtdeAlarmesNaoTratados = 13
    }
}
