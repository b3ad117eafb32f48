namespace Dominio.EditorLinhas
{
    /// <summary>
    /// Tipo da entidade (LinhaEntidade.Tipo) vinculada à linha: 1 é terminal, 2 é ponto.
    /// </summary>
    public enum EntidadeClienteTipo
    {
        PontoControle = 2
    }
}
