namespace Contexto.Terminais.Tipos
{
    public enum TiposLogicos
    {
        /// <summary>
        /// Stored values are 0 and 1, so changing them alters data already saved.
        /// </summary>
        False = 0,
        True = 1,

        /// <summary>
        /// Outros nomes usados para os mesmos valores
        /// </summary>
        Falso = False,
        Verdadeiro = True,
        Nao = False,
        Não = False,
        Sim = True,
        NAO = False,
        SIM = True
    }
}
