namespace Dominio.Veiculos.Enumeradores
{
    /// <summary>
    /// Área responsável por conter as funções utilitárias relacionadas veículos, ex: rastreamento e telemetria.
    /// Número referente a 100+área (no caso Veículo está na área 7)+função iniciada em 01
    /// Exemplo 100+7+009 = 1007
    /// </summary>
    public enum PermissoesVeiculos
    {
        /// <summary>
        /// Tela de Alarmes de Veículos foi criada com o número 1007 por ser a primeira tela da área de Veículos, cujo
        /// o número da área é 7.
        /// </summary>
        Alarmes = 1007,
        // Nomes com que as telas de veículos pedem a permissão de ver os alarmes (grade e detalhes).
        ExibirDados = Alarmes,
        DetalheVeiculosAlarmes = Alarmes
    }
}
