namespace Dominio.VeiculosGenerico.Enumeradores
{
    /// <summary>
    /// Imagem do tipo de veículo pedida ao SourceGenerico: em deslocamento, parado (ícone de
    /// parado), parado há muito tempo (ícone escurecido); qualquer outro valor dá o ícone do tipo.
    /// </summary>
    public enum TiposEnumeradorImagem
    {
        Icone = 0,
        Parado = 1,
        ParadoCor = 2,
        ParadoAntigo = 3
    }
}
