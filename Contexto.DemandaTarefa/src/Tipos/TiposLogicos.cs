namespace Contexto.DemandaTarefa.Tipos
{
    /// <summary>
    /// Stores a boolean as 0 or 1, so the numbers must stay fixed.
    /// </summary>
    public enum TiposLogicos
    {
        False = 0,

        True = 1,

        // Nomes com que o domínio de demandas e tarefas chama os mesmos valores.
        Nao = False,
        Falso = False,
        Sim = True,
        Verdadeiro = True
    }
}
