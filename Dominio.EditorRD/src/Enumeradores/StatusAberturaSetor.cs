namespace Dominio.EditorRD.Enumeradores
{
    /// <summary>
    /// Como o setor realizado foi aberto (SETORES_REALIZADOS.STATUS_ABERTURA). Os valores 0 a 3
    /// são as aberturas automáticas (Dominio.Setores.Enumeradores.TipoStatusAbertura); a RD
    /// manual abre o setor com o valor seguinte.
    /// </summary>
    public enum StatusAberturaSetor
    {
        Manual = 4
    }
}
