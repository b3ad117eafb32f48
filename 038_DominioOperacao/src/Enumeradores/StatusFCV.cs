namespace Dominio.Operacao.Enumeradores
{
    public enum StatusFCV
    {
        /// <summary>
        /// Nenhum = 0 is the default for an unset status.
        /// </summary>
        Nenhum 		    = 0,

        Ativa 		    = 1,

        Inativa 		= 2,

        Finalizada 		= 3
    }
}
