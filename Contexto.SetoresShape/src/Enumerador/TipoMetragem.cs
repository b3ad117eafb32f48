namespace Contexto.SetoresShape.Enumerador
{
    /// <summary>
    /// Unit of each end of the visible last-positions range; values start at 1, so an unset
    /// column stays null.
    /// </summary>
    public enum TipoMetragem
    {
        Metros = 1,
        Quilometros = 2
    }
}
